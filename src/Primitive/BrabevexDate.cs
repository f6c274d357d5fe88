/*
 * A date-only value type built on BrabevexDateTime. It shows its stored object as a short date,
 * both as its key and in its display format. It also gives static helpers for the empty date, a
 * person's age on a given day, and a year-month number.
 */
using System;

using Brabevex.Context;
using Brabevex.Exception;

namespace Brabevex.Primitive
{
    public class BrabevexDate : BrabevexDateTime
    {
        #region	Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrabevexDate(BrabevexThreadContext thread)
            : this("", true, thread)
        { }

        /// <summary>
        /// Constructor of BrabevexDate.
        /// </summary>
        /// <param name="compl">Complement string.</param>
        public BrabevexDate(string compl, bool prepareUse, BrabevexThreadContext thread)
            : base(compl, false, thread)
        {
            // The base is built with prepareUse false, so preparation runs here once. The default
            // constructor passes an empty complement and true.
            if (prepareUse)
            {
                Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
            }
        }
        #endregion

        #region	Public Interface

        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            base.Prepare(compl, complType);
        }

        public override bool Exists(object keyValue)
        {
            return base.Exists(keyValue);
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

                // The "d" format is the current culture's short date pattern, so the key text
                // depends on culture.
                return Convert.ToDateTime(brabevexObj).ToString("d");
            }
        }

        #endregion

        public override string PsFormat()
        {
            if (brabevexObj == null)
            {
                return "";
            }

            return Convert.ToDateTime(brabevexObj).ToString("d");
        }

        #region static methods

        public static DateTime NULL_DATE
        {
            get {
                // Return null DateTime = 01/01/0001 00:00:00
                return Convert.ToDateTime(null);
            }
        }

        /// <summary>
        /// Age in whole years on refDate, e.g. born 2000-05-10 gives 22 on 2023-05-09 and 23 on
        /// 2023-05-10.
        /// </summary>
        public static int GetAge(DateTime birthDate, DateTime refDate, ref bool isBirthday)
        {
            int birthDay, birthMonth, birthYear;
            int refDay, refMonth, refYear;
            int age = 0;
            isBirthday = false;

            // get the date parts
            birthDay = birthDate.Day;
            birthMonth = birthDate.Month;
            birthYear = birthDate.Year;

            refDay = refDate.Day;
            refMonth = refDate.Month;
            refYear = refDate.Year;

            // Cases are chosen by month, then by day. If refDate is earlier than birthDate, the
            // result is negative. For a birth on 2000-02-29, 2023-02-28 takes the same-month,
            // earlier-day branch and gives 22, and 2023-03-01 takes the later-month branch and
            // gives 23. isBirthday is set only on an exact day and month match, so such a birth is
            // never flagged in a non-leap year.
            if ((refDay == birthDay) & (refMonth == birthMonth))
            {
                isBirthday = true;
                age = refYear - birthYear;
            }
            else if ((refMonth == birthMonth) & (refDay < birthDay))
            {
                age = refYear - birthYear - 1;
            }
            else if ((refMonth == birthMonth) & (refDay > birthDay))
            {
                age = refYear - birthYear;
            }
            else if (refMonth < birthMonth)
            {
                age = refYear - birthYear - 1;
            }
            else if (refMonth > birthMonth)
            {
                age = refYear - birthYear;
            }

            return age;
        }

        public static int ToYearMonth(DateTime dateVl)
        {
            // The year is padded to four digits and the month to two before joining, so 2023-05-09
            // gives "202305" and then 202305.
            return Convert.ToInt32(dateVl.Year.ToString("0000") + dateVl.Month.ToString("00"));
        }

        #endregion
    } // BrabevexDate
} // Brabevex.Primitive
