/*
 * A URL value type. It is prepared as a word of up to the fixed "V,200" complement. A value is
 * accepted only when it passes the generic character-stream check.
 */
using System;

using Brabevex.Context;
using Brabevex.Exception;

namespace Brabevex.Primitive
{
    public class BrabevexUrl : BrabevexWord
    {
        #region	Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrabevexUrl(BrabevexThreadContext thread)
            : this("", true, thread)
        { }

        /// <summary>
        /// Constructor of BrabevexUrl.
        /// </summary>
        /// <param name="compl">Complement string.</param>
        /// <param name="prepareUse">True if prepare Type.</param>
        public BrabevexUrl(string compl, bool prepareUse, BrabevexThreadContext thread)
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
            // Unlike BrabevexPercent, this checks the caller's compl against the complType passed
            // in. Both constructors pass MUST_BE_NULL, and the base always gets "V,200".
            this.ValidateCompl(compl, complType);
            base.Prepare("V,200", COMPL_TYPE.MUST_BE_FILLED);
        }

        public override bool Exists(object keyValue)
        {
            try
            {
                // If the check throws, false is returned and the stored value stays as it was. On
                // success the value's string form is stored.
                this.ValidateChrStream(keyValue, BRABEVEX_STREAM_TYPE.GENERIC);
            }
            catch
            {
                return false;
            }

            brabevexObj = Convert.ToString(keyValue);
            return true;
        }

        #endregion
    } // BrabevexUrl
} // Brabevex.Primitive
