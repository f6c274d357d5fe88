/*
 * Natural-number value whose complement must be empty by default and which keeps an accepted key
 * as a 64-bit integer. Building it with prepareUse true runs Prepare, which checks the caller's
 * complement and then hands a fixed complement to the BrabevexNatural preparation. Exists
 * validates the key first and converts and stores it only after that check passes.
 */
using System;
using Brabevex.Context;

namespace Brabevex.Primitive
{
	public class BrabevexAutoNum:BrabevexNatural
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexAutoNum(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexAutoNum(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			// With prepareUse false only the base constructor runs, so no preparation happens
			// here.
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			// complType decides which rule the caller's complement must meet; the base then always
			// receives "V,10" as a filled complement.
			ValidateCompl(compl,complType);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'V,' , '10' , 'FILLED' )+#ENDC#

			base.Prepare("V,10",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{						
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','7')+#ENDC#
			try
			{
				// Zero is accepted, unlike the natural-number check used by BrabevexYear.
				ValidateNumber(keyValue,BRABEVEX_NUMBER_TYPE.NATURAL_ZERO);
			}				
			catch
			{					
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','7','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			brabevexObj = Convert.ToInt64(keyValue);
			return true;
		}	
	}
	
}
