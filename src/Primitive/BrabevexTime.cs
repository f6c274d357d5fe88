/*
 * Time-of-day value built on BrabevexDateTime. Exists turns the key's number into "HH:mm" text,
 * proves it is a valid time by parsing it onto DateTime.MinValue's date, and then keeps the text.
 * PsFormat parses that text back and prints it in the culture's long time pattern.
 */
using System;
using Brabevex.Context;

namespace Brabevex.Primitive
{	
	public class BrabevexTime:BrabevexDateTime
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexTime(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexTime(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#

		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			base.Prepare(compl,complType);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{				
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART_S','16','EXCEPTION_16')+#ENDC#
			try
			{	
				// Formatting an Int32 with "00:00" puts a colon before the last two digits, so 930
				// becomes "09:30" and 1430 becomes "14:30"; 1275 gives "12:75", which the DateTime
				// conversion below rejects.
				keyValue = Convert.ToInt32(BrabevexString.GetNumber(Convert.ToString(keyValue))).ToString("00:00");
				brabevexObj = Convert.ToDateTime(DateTime.MinValue.ToShortDateString()+" "+keyValue);
				
			}
			catch(System.Exception exc)
			{			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH1FULL','ETYPE_TIME','16','RETURNFALSE','FALSE','19')+#ENDC#
				Thread.Exception.Raise("BrabevexGn",16,new BrabevexInvalidFormatException(exc.Message,exc));
				return false;
			}
			// The stored value is the formatted text, not the DateTime parsed above.
			brabevexObj = keyValue;
			return true;
		}
		
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExtraMethods)+#ENDC#
		public override string PsFormat()
		{
			if(brabevexObj==null)
				return "";
			else
				return Convert.ToDateTime(brabevexObj).ToString("T");
		}
	}

}
