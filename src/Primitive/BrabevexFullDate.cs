/*
 * Date value that is only checked as a generic character stream and then kept as text rather than
 * as a DateTime. The complement must be empty, and Prepare always hands "V,21" to
 * BrabevexValueType as a filled complement. BrabevexDateTime reuses this preparation through its
 * own Prepare but replaces Exists with real date parsing.
 */
using System;
using Brabevex.Context;
namespace Brabevex.Primitive
{		
	/// <summary>
	/// Date value checked as a generic character stream and stored as a string; BrabevexDateTime
	/// derives from it.
	/// </summary>
	public class BrabevexFullDate:BrabevexValueType
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexFullDate(BrabevexThreadContext thread):this("",true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexFullDate(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_NULL);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		
		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			// complType is not consulted here: the caller's complement is always checked as
			// MUST_BE_NULL.
			ValidateCompl(compl,COMPL_TYPE.MUST_BE_NULL);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#

//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('BOOLEANSTART','BOOLEANOPERATORS','BOOLEANCOMPARISON',false,'V,' , '21' , 'FILLED' )+#ENDC#
			base.Prepare("V,21",COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
		public override bool Exists(object keyValue)
		{				
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','4')+#ENDC#
			try
			{
				// A key that fails this check makes Exists return false and leaves brabevexObj as
				// it was; on success the key is stored through Convert.ToString.
				ValidateChrStream(keyValue,BRABEVEX_STREAM_TYPE.GENERIC);				
			}
			catch
			{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','4','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			brabevexObj = Convert.ToString(keyValue);
			return true;		
		}	
	}
}
