/*
 * Year-month value held as a six-digit YYYYMM integer. Exists strips an optional hyphen after the
 * year, checks that only digits remain, rejects months outside 1 to 12 through the thread's
 * exception handler and stores the number. PsFormat and ToDate turn the stored integer back into
 * "YYYY-MM" text or into the first day of that month.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexYearMonth:BrabevexNatural
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexYearMonth(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexYearMonth(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		
		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			ValidateCompl(compl,complType);
			
//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'F,' , '6' , 'FILLED' )+#ENDC#
			base.Prepare("F,6",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{			
			string vlYM;
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','6')+#ENDC#
			try
			{
				vlYM=Convert.ToString(keyValue);
				// A hyphen right after the four year digits is cut out, so "2024-05" becomes
				// "202405" before the digit check.
				if(BrabevexString.Mid(vlYM,4,1) == "-")
					keyValue = BrabevexString.Mid(vlYM,0,4)+BrabevexString.Mid(vlYM,5,100);
					
				ValidateChrStream(keyValue,BRABEVEX_STREAM_TYPE.NUMBER);
			}				
			catch
			{					
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','6','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
			// The month is read from the two characters after the year, so "202413" gives 13 and
			// is rejected below.
			int vlM = Convert.ToInt16(BrabevexString.Mid(Convert.ToString(keyValue),4,2));
			if( vlM<1 || vlM>12)
			{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('RAISEEXCEPTION','17')+#ENDC#
				Thread.Exception.Raise("BrabevexGn",17);
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
			else
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			{
				brabevexObj = Convert.ToInt32(keyValue);
				return true;
			}
		}
		
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExtraMethods)+#ENDC#			
		public override string PsFormat()
		{
			// Null prints as an empty string; 202405 prints as "2024-05".
			if(brabevexObj==null)
				return "";
			else
				return Convert.ToInt32(brabevexObj).ToString("0000-00");
		}
		
		public static DateTime ToDate(int yearMonthVl)
		{
			// Formatting with "000000" pads short values, so 202405 gives year 2024 and month 5,
			// and 99912 becomes "099912", which is year 999 and month 12.
			return new DateTime(Convert.ToInt32(yearMonthVl.ToString("000000").Substring(0,4)),Convert.ToInt32(yearMonthVl.ToString("000000").Substring(4,2)),1);
		}
	}
}
