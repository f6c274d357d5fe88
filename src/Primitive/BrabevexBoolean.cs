/*
 * Boolean value type whose complement must be empty. Exists turns the key into a bool with
 * Convert.ToBoolean and stores it. A key that cannot be converted is reported through the thread's
 * exception handler, and Exists then returns false.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{	
	public class BrabevexBoolean:BrabevexValueType
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexBoolean(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexBoolean(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#

		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			// The complement is checked as MUST_BE_NULL whatever complType the caller passes.
			ValidateCompl(compl,COMPL_TYPE.MUST_BE_NULL);
			
//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#

//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'V,' , '5' , 'FILLED' )+#ENDC#

			base.Prepare("V,5",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{							
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART_S','6','EXCEPTION_06')+#ENDC#
			try
			{
				// Convert.ToBoolean accepts a bool, any number (nonzero gives true) and the
				// strings "True" or "False" in any case; a string such as "1" throws
				// FormatException and lands in the catch.
				brabevexObj = Convert.ToBoolean(keyValue);
			}
			catch(System.Exception exc)
			{			
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH1FULL','ETYPE_BOOL','06','RETURNFALSE','FALSE','18')+#ENDC#
				Thread.Exception.Raise("BrabevexGn",18,new BrabevexInvalidFormatException(exc.Message,exc));
				return false;
			}
			return true;
		}	
	}
}
