/*
 * Decimal value type: Exists checks the key as a decimal number and stores it as System.Decimal,
 * and PsFormat renders the stored value in the current culture's currency format. Prepare
 * validates the caller's complement and then passes the fixed complement "V,20,4" to
 * BrabevexNumber.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexCurrency:BrabevexNumber  
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexCurrency(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexCurrency(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#

		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			ValidateCompl(compl,complType);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'V,' , '20,4' , 'FILLED' )+#ENDC#
			base.Prepare("V,20,4",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{		
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','5')+#ENDC#
			try
			{
				// Any failure in this check returns false with nothing stored; the decimal
				// conversion below runs only after the check passes.
				ValidateNumber(keyValue,BRABEVEX_NUMBER_TYPE.DECIMAL);
			}				
			catch
			{					
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','5','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}	
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			brabevexObj = Convert.ToDecimal(keyValue);
			return true;
		}	
		
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExtraMethods)+#ENDC#
		public override string PsFormat()
		{
			// A null value prints as an empty string; otherwise 1234.5 shows as $1,234.50 under
			// en-US, and the symbol and grouping follow the current culture.
			if(brabevexObj==null)
				return "";
			else
				return Convert.ToDecimal(brabevexObj).ToString("C");
		}
	}
}
