/*
 * String word type whose complement is required, since the short constructor prepares with
 * MUST_BE_FILLED. Prepare validates the caller's complement, extends it with fixed trailing
 * settings and passes the result to BrabevexWord. Exists accepts any key that passes a generic
 * character-stream check and stores it as text.
 */
using System;
using Brabevex.Context;

namespace Brabevex.Primitive
{
	public class BrabevexSWord:BrabevexWord
	{		
//*#+ BrabevexGlobalNamespace:SetCustomizableCSharpNameSpace(Tulle.Primitive)+#ENDC#==
		public BrabevexSWord(string compl,BrabevexThreadContext thread):this(compl,true,thread)
		{
		}
//*#+ BrabevexGlobalNamespace:BeginSourcePiece(Constructor)+#ENDC#

		public BrabevexSWord(string compl,bool prepareUse,BrabevexThreadContext thread):base(compl,false,thread)
		{
			// Passing prepareUse false skips both the complement check and the base preparation.
			if(prepareUse)
				Prepare(compl,COMPL_TYPE.MUST_BE_FILLED);
		}

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#

		protected void Prepare(string compl,COMPL_TYPE complType)
		{
			ValidateCompl(compl,complType);
			
//*#+ BrabevexGlobalNamespace:AddSourcePiece(PrepareBody)+#ENDC#
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('STRINGSTART','STREAM','STRINGCOMPL',false,'C,' , '0,false,false' , 'FILLED' )+#ENDC#
			compl += ",0,false,false";
			// The complement reaches the base with ",0,false,false" appended, so a complement "x"
			// arrives as "x,0,false,false".
			base.Prepare(compl,COMPL_TYPE.MUST_BE_FILLED);

//*#+ BrabevexGlobalNamespace:AddSourcePiece(Methods)+#ENDC#
		}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#

//*#+ BrabevexGlobalNamespace:AppendSourceFile(..\tulle_elementos\Primitive\BrabevexWord.cs)+#ENDC#

		public override bool Exists(object keyValue)
		{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('TRYSTART','VALIDATIONS','ENDVALIDATION','CATCH1','SHORT','3')+#ENDC#
			try
			{
				// On a failed stream check this returns false and leaves brabevexObj unchanged.
				ValidateChrStream(keyValue,BRABEVEX_STREAM_TYPE.GENERIC);
			}
			catch
			{
//*#+ BrabevexGlobalNamespace:GenerateValidationStatements('CATCH2','SHORT','3','RETURNFALSE','FALSE')+#ENDC#
				return false;
			}
//*#+ BrabevexGlobalNamespace:AddSourcePiece(ExistsBody)+#ENDC#
			brabevexObj = Convert.ToString(keyValue);
			return true;
		}	
	}		
}
