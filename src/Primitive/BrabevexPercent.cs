/*
 * A percentage number type. The value is stored as a decimal fraction, such as 0.15, while the key
 * text holds the number of percent, such as "15". Preparation always applies a fixed "V,20,10"
 * complement to the number base, whatever complement the caller gave. Exists and LoadByEKey are
 * the ways in, and EKey and PsFormat are the ways out.
 */
using System;

using Brabevex.Context;
using Brabevex.Exception;

namespace Brabevex.Primitive
{
    public class BrabevexPercent : BrabevexNumber
    {
        #region	Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrabevexPercent(BrabevexThreadContext thread)
            : this("", true, thread)
        { }

        /// <summary>
        /// Constructor of BrabevexPercent.
        /// </summary>
        /// <param name="compl">Complement string.</param>
        public BrabevexPercent(string compl, bool prepareUse, BrabevexThreadContext thread)
            : base(compl, false, thread)
        {
            if (prepareUse)
            {
                Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
            }
        }
        #endregion

        #region	Public Interface

        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            // The caller's complement is only checked against MUST_BE_NULL. The format sent to the
            // base is always the fixed "V,20,10".
            this.ValidateCompl(compl, COMPL_TYPE.MUST_BE_NULL);
            base.Prepare("V,20,10", COMPL_TYPE.MUST_BE_FILLED);
        }

        public override bool Exists(object keyValue)
        {
            try
            {
                // Any exception from the check counts as "not a number": false is returned and the
                // stored value is left unchanged.
                this.ValidateNumber(keyValue, BRABEVEX_NUMBER_TYPE.DECIMAL);
            }
            catch
            {
                return false;
            }

            // Stored as decimal, so every digit that the "V,20,10" format allows is kept.
            brabevexObj = Convert.ToDecimal(keyValue);
            return true;
        }

        public override string LoadByEKey(string eK)
        {
            object vl;
            try
            {
                // The key is in percent, so "15" loads 0.15. Text that does not parse as a decimal
                // is passed to Load as the raw string. Either way eK itself is returned.
                vl = Convert.ToDecimal(eK) / 100;
            } catch
            {
                vl = eK;
            }
            this.Load(vl);
            return eK;
        }

        public override string PsFormat()
        {
            if (brabevexObj == null)
            {
                return "";
            }

            // The "P" format multiplies by 100 and adds the culture's percent sign, so 0.15 shows
            // as about "15.00 %".
            return Convert.ToDecimal(brabevexObj).ToString("P");
        }

        #endregion

        #region	Public Interface for Attributes

        public override string EKey
        {
            get
            {
                if (this.brabevexObj == null)
                {
                    return "";
                }

                // Reverse of LoadByEKey: 0.15 gives "15".
                return Convert.ToString(Convert.ToDecimal(brabevexObj) * 100);
            }
        }

        #endregion
    } // BrabevexPercent
} // Brabevex.Primitive
