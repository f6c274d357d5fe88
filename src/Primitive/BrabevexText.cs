/*
 * Free-text value type with no validation of its own: the complement must be empty, Prepare passes
 * "V,0" to BrabevexValueType, and Exists accepts every key.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexText:BrabevexValueType
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexText(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexText(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			// The caller's complType is not used; the complement is always checked as
			// MUST_BE_NULL.
			ValidateCompl(compl,COMPL_TYPE.MUST_BE_NULL);
			
//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'V,' , '0' , 'FILLED' )+#ENDC#

			base.Prepare("V,0",COMPL_TYPE.MUST_BE_FILLED);
//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{			
			// Convert.ToString turns a null key into an empty string, so Exists never returns
			// false and always replaces the stored value.
			brabevexObj=Convert.ToString(keyValue);
			return true;
		}	
	}	
}
