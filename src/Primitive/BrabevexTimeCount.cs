using System;
using Brabevex.Context;
using Brabevex.Collections;
using Brabevex.Compression;

namespace Brabevex.Primitive
{
	/// <summary>
	/// Description of BrabevexTimeCount.
	/// </summary>
	public class BrabevexTimeCount : BrabevexNaturalZero
	{
		#region Builders
		public BrabevexTimeCount(BrabevexThreadContext thread)
			: this( "", true, thread)
		{
		}

		public BrabevexTimeCount(string compl, bool prepareUse, BrabevexThreadContext thread) :
			base(compl, false, thread)
		{
			if (prepareUse)
				Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
		}
		#endregion
		
		#region Prepare methods
		#region protected void Prepare(string compl)
		protected void Prepare(string compl, BrabevexValueType.COMPL_TYPE complType)
		{
			ValidateCompl(compl, complType);
			// "V,8" allows up to eight characters for the stored count.
			base.Prepare("V,8", BrabevexValueType.COMPL_TYPE.MUST_BE_FILLED);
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
			string timeValue, digit;
			short hour=0, minutes=0;
			
			// Get the value
			timeValue = Convert.ToString(keyValue);
			
			// If any value, format h:mm
			if (timeValue.Length > 0)
			{
				// Format the digits as hh:mm
				timeValue = Convert.ToInt32(BrabevexString.GetNumber(timeValue)).ToString("00:00");
			
				// Invalid one char number
				if (timeValue.Length < 4)
				{
					Thread.Exception.Raise("BrabevexGn", 36,"4");
					return false;
				}

				// Has :
				if (timeValue.IndexOf(":") == -1)
				{
					Thread.Exception.Raise("BrabevexGn", 20,"h:mm");
					return false;
				}
			
				digit = BrabevexString.ExtractStr( timeValue, 1, ":" );

				// Get the hour value
				if (digit.Length > 0)
					hour = Convert.ToInt16(digit);

				digit = BrabevexString.ExtractStr( timeValue, 2, ":" );

				// get minutes and check
				if (digit.Length > 0)
				{				
					minutes = Convert.ToInt16(digit);

					// Only minutes are bounded; hours may exceed 23, since this holds a count of
					// time, not a clock time.
					if ( minutes < 0 || minutes > 59 )
					{
						Thread.Exception.Raise("BrabevexGn", 25,timeValue );
						return false;
					}
				}
			}

			// OK! Sets the value to the user andsays it's alright
			brabevexObj = hour.ToString() + ":" + minutes.ToString("00");

			return true;
        }
        #endregion
        #region public override string PsFormat()
		public override string PsFormat()
		{
			if ( brabevexObj == null )
			{
				return "";
			}
			else
			{
				return brabevexObj.ToString();
			}
		}
		#endregion
		#endregion
		#region public static int Compare ( string value1, string value2)
		public static int Compare ( string value1, string value2)
		{
			int retValue = 0;
			
			string[] parts1 = value1.Split( new Char[] { ':'});
			string[] parts2 = value2.Split( new Char[] { ':'});
			
			// Hours and minutes are compared as numbers, so "10:00" sorts after "9:59"; both
			// values need a ":".
			retValue = Convert.ToInt32(parts1[0]).CompareTo(Convert.ToInt32(parts2[0]));
			if ( retValue== 0 )
			{
				retValue = Convert.ToInt32(parts1[1]).CompareTo(Convert.ToInt32(parts2[1]));
			}
			
			return retValue;
		}
		#endregion
		#region public static string Add ( string value1, string value2)
		public static string Add ( string value1, string value2)
		{
			int min= 0;
			int plus= 0;
			string[] parts1 = value1.Split( new Char[] { ':'});
			string[] parts2 = value2.Split( new Char[] { ':'});
			
			// Minutes are added first and the overflow carried into hours: "1:45" plus "2:30" is
			// 75 minutes, giving "4:15".
			min += Convert.ToInt32(parts1[1]) + Convert.ToInt32(parts2[1]);
			if ( min > 59 )
			{
				plus = min / 60;
				min = min % 60;
			}
			plus += Convert.ToInt32(parts1[0]) + Convert.ToInt32(parts2[0]);
			
			return plus + ":" + BrabevexString.FillStr(Convert.ToString(min), 2,'0',true);
		}
		#endregion
	}
}
