using System;
using Brabevex.Context;
using Brabevex.Collections;
using Brabevex.Compression;

namespace Brabevex.Primitive
{
	/// <summary>
	/// Description of BrabevexMonth.
	/// </summary>
	public class BrabevexMonth : BrabevexNatural
	{
		#region Builders
		public BrabevexMonth(BrabevexThreadContext thread)
			: this( "", true, thread)
		{
		}

		public BrabevexMonth(string compl, bool prepareUse, BrabevexThreadContext thread) :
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
			// "V,2" allows at most two digits for the month.
			base.Prepare("V,2", BrabevexValueType.COMPL_TYPE.MUST_BE_FILLED);
		}
		#endregion
		#endregion
		
		#region Utility methods
		#region public override bool Exists(object keyValue)
		/// <summary>
		/// Verifies if the parameter is valid for this attribute, setting it if true
		/// </summary>
		/// <param name="keyValue">Value to be verified</param>
		/// <returns>If true, the value is valid and was setted</returns>
        public override bool Exists(object keyValue)
		{
			try
			{
				ValidateNumber(keyValue, BrabevexValueType.BRABEVEX_NUMBER_TYPE.NATURAL);
			}
			catch
			{
				return false;
			}
			
			// ValidateNumber has already accepted a natural number, so only the upper bound of 12
			// is checked here.
			if (Convert.ToInt16(keyValue) > 12)
			{
				Thread.Exception.Raise("BrabevexGn", 17);
				return false;    
			}
			
			// The value is stored only after both checks pass; a rejected value leaves the
			// previous one.
			brabevexObj = Convert.ToInt16(keyValue);
			
			return true;
        }
        #endregion
		#endregion
	}
}
