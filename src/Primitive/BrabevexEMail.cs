using System;
using Brabevex.Context;
using Brabevex.Collections;
using Brabevex.Compression;

namespace Brabevex.Primitive
{
	/// <summary>
	/// Description of BrabevexEMail.
	/// </summary>
	public class BrabevexEMail : BrabevexWord
	{
		#region Builders
		public BrabevexEMail(BrabevexThreadContext thread)
			: this( "", true, thread)
		{
		}

		public BrabevexEMail(string compl, bool prepareUse, BrabevexThreadContext thread) :
			base(compl, false, thread)
		{
			if (prepareUse)
				Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
		}
		#endregion
		#region Prepare methods
		#region protected void Prepare(string compl, COMPL_TYPE complType)
		protected void Prepare(string compl, BrabevexValueType.COMPL_TYPE complType)
		{
			ValidateCompl(compl, complType);
			// "V,50" limits the address to fifty characters.
			base.Prepare("V,50", BrabevexValueType.COMPL_TYPE.MUST_BE_FILLED);
		}
		#endregion
		#endregion
		#region Utility methods
		#region public override bool Exists(object keyValue)
		/// <summary>
		/// Verifies if the value is a valid e-mail address, setting it if true
		/// </summary>
		/// <returns>If true, the value is valid and was setted</returns>
        public override bool Exists(object keyValue)
		{
			try
			{
				ValidateChrStream(keyValue, BrabevexValueType.BRABEVEX_STREAM_TYPE.GENERIC);
			}
			catch
			{
				return false;
			}
			
			// At least one character must come before the "@"; an index of 0 or -1 rejects the
			// value.
			if (Convert.ToString(keyValue).IndexOf("@") <= 0)
			{
				Thread.Exception.Raise("BrabevexGn", 13);
				return false;    
			}
			
			brabevexObj = Convert.ToString(keyValue);
			
			return true;
        }
        #endregion
		#endregion
	}
}
