/*
 * Checks how each Brabevex value type parses and validates input, and which code it leaves on the
 * thread when it refuses a value. Types are built from a complement string: "V,n" gives a length,
 * and "V,6,2" gives total digits and decimals. Load either stores the value, read back through Vl,
 * EKey or PsFormat, or throws BrabevexInvalidFormatException and records a number on the thread.
 * Most checks use a fresh thread from NewThread, so one failure cannot leave its number in the
 * next check.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Brabevex.Context;
using Brabevex.Primitive;
using Xunit;

namespace Brabevex.Tests
{
    public class ValueTypeTests
    {
        /// <summary>
        /// A thread on a new session whose application path is the test's base directory: the
        /// test host gives that directory without the final separator that the paths need.
        /// </summary>
        internal static BrabevexThreadContext NewThread()
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            // TrimEnd then append leaves exactly one separator, whether or not the base directory
            // already had one.
            session.Application.AppUrl = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return new BrabevexThreadContext(session);
        }

        /// <summary>Loads a value that must be refused and returns the code raised on the thread.</summary>
        static int Refused(BrabevexValueType type, object value)
        {
            Assert.Throws<BrabevexInvalidFormatException>(() => type.Load(value));
            // The number is read from the type's own thread, the same one passed to its
            // constructor.
            return type.Thread.Exception.Number;
        }

        [Fact]
        public void StringTypesCheckSpacesAccentsClassesAndLength()
        {
            BrabevexWord word = new BrabevexWord("V,10", NewThread());
            word.Load("Ação");
            Assert.Equal("Ação", word.PsFormat());
            // A value with a space is refused by BrabevexWord with 8, while BrabevexString accepts
            // spaces and accents.
            Assert.Equal(8, Refused(word, "two words"));
            // The same accented text that BrabevexWord accepts is refused by BrabevexSWord with
            // 11.
            Assert.Equal(11, Refused(new BrabevexSWord("V,10", NewThread()), "Ação"));

            BrabevexString text = new BrabevexString("V,30", NewThread());
            text.Load("duas palavras, acentuação");
            Assert.Equal("duas palavras, acentuação", text.EKey);
            // Six characters against a limit of 5 gives 6, the same code as other length
            // overflows.
            Assert.Equal(6, Refused(new BrabevexString("V,5", NewThread()), "sixsix"));

            Assert.Equal(3, Refused(new BrabevexAlphaNum("V,10", NewThread()), "ab#1"));
            BrabevexDigitStr digits = new BrabevexDigitStr("V,10", NewThread());
            digits.Load("0042");
            Assert.Equal("0042", digits.EKey);
            // Leading zeros are kept because the digits are held as text; a letter gives 10.
            Assert.Equal(10, Refused(digits, "42a"));
        }

        [Fact]
        public void NumberTypesCheckDigitsPrecisionSignAndZero()
        {
            BrabevexNumber number = new BrabevexNumber("V,6,2", NewThread());
            // 1234.5 fits 6 digits with 2 decimals. A third decimal gives 30, a fifth integer
            // digit gives 40, and non-numeric text gives 1.
            number.Load("1234.5");
            Assert.Equal(1234.5m, number.Vl);
            Assert.Equal(30, Refused(number, "1.234"));
            Assert.Equal(40, Refused(number, "12345"));
            Assert.Equal(1, Refused(number, "abc"));

            BrabevexInteger integer = new BrabevexInteger("V,4", NewThread());
            integer.Load(-42);
            Assert.Equal((short)-42, integer.Vl);
            // A fraction gives 4, and 12345 is five digits against a limit of 4, giving 6.
            Assert.Equal(4, Refused(integer, 2.5m));
            Assert.Equal(6, Refused(integer, 12345));

            BrabevexNaturalZero naturalZero = new BrabevexNaturalZero("V,5", NewThread());
            naturalZero.Load(0);
            Assert.Equal(2, Refused(naturalZero, -1));
            // The natural types differ only at zero: BrabevexNaturalZero accepts 0 and refuses -1
            // with 2, while BrabevexNatural refuses 0 with 5.
            Assert.Equal(5, Refused(new BrabevexNatural("V,5", NewThread()), 0));

            BrabevexPercent percent = new BrabevexPercent(NewThread());
            percent.Load("1234.56789012");
            // The value keeps all eight decimal places.
            Assert.Equal(1234.56789012m, percent.Vl);
        }

        [Fact]
        public void DayMonthAndYearMonthCheckTheirRange()
        {
            BrabevexDay day = new BrabevexDay(NewThread());
            day.Load(31);
            Assert.Equal(15, Refused(day, 32));
            Assert.Equal(17, Refused(new BrabevexMonth(NewThread()), 13));

            BrabevexYearMonth yearMonth = new BrabevexYearMonth(NewThread());
            yearMonth.Load("2024-07");
            Assert.Equal("2024-07", yearMonth.PsFormat());
            // Month 13 gives 17, the same code as BrabevexMonth. "20247" is too short and gives
            // the length code 6.
            Assert.Equal(17, Refused(yearMonth, "202413"));
            Assert.Equal(6, Refused(yearMonth, "20247"));
        }

        [Fact]
        public void DateTimeBooleanAndImageTypes()
        {
            BrabevexDate date = new BrabevexDate(NewThread());
            date.Load("2024-03-05");
            // PsFormat uses the current culture's short date, so the expected text is built the
            // same way.
            Assert.Equal(new DateTime(2024, 3, 5).ToString("d"), date.PsFormat());
            Assert.Equal(12, Refused(date, "2024-13-45"));
            // An impossible date gives 12, while a well-formed but early date gives 39.
            Assert.Equal(39, Refused(date, "1700-01-01"));

            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                // "3/5/2024" reads as March 5 only under en-US, and "12:15 AM" must become 00:15.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                BrabevexDateTime dateTime = new BrabevexDateTime(NewThread());
                dateTime.Load(new DateTime(2024, 3, 5, 14, 30, 5));
                Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 5), dateTime.Vl);
                dateTime.Load("3/5/2024 12:15 AM");
                Assert.Equal(new DateTime(2024, 3, 5, 0, 15, 0), dateTime.Vl);
            }
            finally
            {
                // The culture is restored in finally because CurrentCulture belongs to the thread,
                // which may run other tests afterwards.
                Thread.CurrentThread.CurrentCulture = saved;
            }

            BrabevexTime time = new BrabevexTime(NewThread());
            time.Load("9:30");
            // A single-digit hour is padded to two digits; hour 25 and minute 75 give 16.
            Assert.Equal("09:30", time.EKey);
            Assert.Equal(16, Refused(time, "25:75"));

            BrabevexBoolean boolean = new BrabevexBoolean(NewThread());
            boolean.Load("True");
            Assert.Equal(true, boolean.Vl);
            Assert.Equal(18, Refused(boolean, "maybe"));

            object picture = new object();
            BrabevexImage image = new BrabevexImage(NewThread());
            image.Load(picture);
            // The image keeps the very object it was given, not a copy.
            Assert.Same(picture, image.Vl);
        }

        [Fact]
        public void ComplementMustBeFilledOrEmptyAsTheTypeAsks()
        {
            // One thread is reused here, so each failing constructor overwrites the number read
            // after it.
            BrabevexThreadContext thread = NewThread();
            Assert.Throws<BrabevexInvalidFormatException>(() => new BrabevexWord("", thread));
            Assert.Equal(27, thread.Exception.Number);
            // The extra true argument makes BrabevexDate refuse a complement with 28, while an
            // empty complement for BrabevexWord gives 27.
            Assert.Throws<BrabevexInvalidFormatException>(() => new BrabevexDate("V,10", true, thread));
            Assert.Equal(28, thread.Exception.Number);
            // A non-numeric length in the complement gives 7.
            Assert.Throws<BrabevexInvalidFormatException>(() => new BrabevexString("V,x", thread));
            Assert.Equal(7, thread.Exception.Number);
        }
    }
}
