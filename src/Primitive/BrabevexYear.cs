/*
 * Year value built on BrabevexNatural: Exists accepts only keys that pass the natural-number check
 * and stores them as a 16-bit integer. Prepare validates the caller's complement according to
 * complType and then passes "V,4" to the base as a filled complement.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexYear:BrabevexNatural
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		
		public BrabevexYear(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexYear(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			// The short constructor passes prepareUse true with MUST_BE_NULL, so a year built that
			// way requires an empty complement.
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#

		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			ValidateCompl(compl,complType);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'S,','UNS,4','FILLED')+#ENDC#
			base.Prepare("V,4",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{		
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','2')+#ENDC#
			try
			{
				// Any validation failure returns false here without storing a value, so brabevexObj
				// keeps its previous content.
				ValidateNumber(keyValue,BRABEVEX_NUMBER_TYPE.NATURAL);
			}				
			catch
			{					
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','2','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			brabevexObj = Convert.ToInt16(keyValue);
			// Reaching here means the key passed validation and was stored; for example "2024" is
			// kept as the Int16 2024.
			return true;
		}	
	}
}
