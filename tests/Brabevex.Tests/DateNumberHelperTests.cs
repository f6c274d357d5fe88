/*
 * Tests the static date, number, IP and color helpers, and the thread-bound value types. The value
 * types report a failed check through the number on their thread's Exception instead of throwing.
 * Each assert is a worked example of a formatting or arithmetic rule.
 */
using System;
using System.Drawing;
using Brabevex.Primitive;
using Xunit;

namespace Brabevex.Tests
{
    public class DateNumberHelperTests
    {
        [Fact]
        public void DateTimeSqlFormatsAndDifferences()
        {
            DateTime vl = new DateTime(2024, 3, 5, 14, 30, 7);
            // FIRST and LAST write an unpadded date with midnight or 23:59:59, while COMPLETE pads
            // every part and keeps the real time.
            Assert.Equal("'2024-3-5 00:00:00'", BrabevexDateTime.FormatSql(vl, BrabevexDateTime.BRABEVEX_HOUR_TYPE.FIRST));
            Assert.Equal("'2024-03-05 14:30:07'", BrabevexDateTime.FormatSql(vl, BrabevexDateTime.BRABEVEX_HOUR_TYPE.COMPLETE));
            Assert.Equal("'2024-3-5 23:59:59'", BrabevexDateTime.FormatSql(vl, BrabevexDateTime.BRABEVEX_HOUR_TYPE.LAST));
            Assert.Equal("'2024-03-05 14:30:07'", BrabevexDateTime.FormatSqlComplete(vl));

            // 36 hours count as 1 day, so part days are dropped; swapping the arguments flips the
            // sign.
            Assert.Equal(1, BrabevexDateTime.DaysDifference(vl.AddHours(36), vl));
            Assert.Equal(-1, BrabevexDateTime.DaysDifference(vl, vl.AddHours(36)));
            // From Jan 31 to Feb 28 is not yet a whole month, so the result is 0. From Nov 15 to
            // Feb 20 is 3 months, because the end day is past the start day.
            Assert.Equal(0, BrabevexDateTime.MonthDiff(new DateTime(2024, 1, 31), new DateTime(2024, 2, 28)));
            Assert.Equal(3, BrabevexDateTime.MonthDiff(new DateTime(2023, 11, 15), new DateTime(2024, 2, 20)));
        }

        [Fact]
        public void DateAgeYearMonthAndNullDate()
        {
            bool isBirthday = true;
            DateTime birth = new DateTime(2000, 5, 10);
            // GetAge counts a year only once the birthday is reached, and it sets the ref flag
            // only on the exact day: May 9 gives 22 and false, while May 10 gives 23 and true.
            Assert.Equal(22, BrabevexDate.GetAge(birth, new DateTime(2023, 5, 9), ref isBirthday));
            Assert.False(isBirthday);
            Assert.Equal(23, BrabevexDate.GetAge(birth, new DateTime(2023, 5, 10), ref isBirthday));
            Assert.True(isBirthday);
            Assert.Equal(22, BrabevexDate.GetAge(birth, new DateTime(2023, 4, 30), ref isBirthday));
            Assert.Equal(23, BrabevexDate.GetAge(birth, new DateTime(2023, 6, 1), ref isBirthday));

            // ToYearMonth packs the date as year*100+month, so any day of March 2024 gives 202403.
            // BrabevexYearMonth.ToDate goes back to the first of the month.
            Assert.Equal(202403, BrabevexDate.ToYearMonth(new DateTime(2024, 3, 31)));
            Assert.Equal(DateTime.MinValue, BrabevexDate.NULL_DATE);
            Assert.Equal(new DateTime(2023, 7, 1), BrabevexYearMonth.ToDate(202307));
        }

        [Fact]
        public void TimeCountAddAndCompare()
        {
            // Minutes carry into hours: 45+30 is 75 minutes, which gives 4:15. Minutes are always
            // written with two digits.
            Assert.Equal("4:15", BrabevexTimeCount.Add("1:45", "2:30"));
            Assert.Equal("1:08", BrabevexTimeCount.Add("1:05", "0:03"));
            // Times are compared as numbers, so 10:00 comes after 9:59 even though the text 10:00
            // would sort before it.
            Assert.True(BrabevexTimeCount.Compare("10:00", "9:59") > 0);
            Assert.True(BrabevexTimeCount.Compare("9:05", "9:10") < 0);
            Assert.Equal(0, BrabevexTimeCount.Compare("9:05", "9:05"));

            BrabevexTimeCount count = new BrabevexTimeCount(ValueTypeTests.NewThread());
            // Bare digits are read with the last two as minutes, so 130 becomes 1:30. An invalid
            // minute count fails with exception number 25.
            count.Load("130");
            Assert.Equal("1:30", count.PsFormat());
            Assert.False(count.Exists("1:75"));
            Assert.Equal(25, count.Thread.Exception.Number);
        }

        [Fact]
        public void NumberIntegerIpAndColorHelpers()
        {
            // FormatSql drops trailing zeros and keeps at most six decimals, rounding 1.23456789
            // to 1.234568.
            Assert.Equal("12.5", BrabevexNumber.FormatSql(12.50m));
            Assert.Equal("1.234568", BrabevexNumber.FormatSql(1.23456789m));
            Assert.Equal(0, BrabevexNumber.NullToZero(null));
            Assert.Equal("x", BrabevexNumber.NullToZero("x"));
            // The remainder keeps the sign of the dividend, as the C# % operator does, so -7 and 3
            // give -1.
            Assert.Equal(-1, BrabevexInteger.Remainder(-7, 3));

            // Each part must lie from 0 to 255, and 256 throws BrabevexInvalidFormatException.
            BrabevexIP.ValidateIPRange("0");
            BrabevexIP.ValidateIPRange("255");
            Assert.Throws<BrabevexInvalidFormatException>(() => BrabevexIP.ValidateIPRange("256"));
            BrabevexIP ip = new BrabevexIP(ValueTypeTests.NewThread());
            // A three-part address fails with number 43. Failed Exists checks, including one with
            // a part of 256, leave the loaded value unchanged.
            ip.Load("192.0.2.10");
            Assert.False(ip.Exists("192.0.2"));
            Assert.Equal(43, ip.Thread.Exception.Number);
            Assert.False(ip.Exists("192.0.2.256"));
            Assert.Equal("192.0.2.10", ip.Vl);

            // The comparison is numeric, so -5 is less than 3.
            BrabevexNumber number = new BrabevexNumber("V,6,2", ip.Thread);
            Assert.Equal(-1, number.Compare("-5", "3"));
            Assert.Equal(1, number.Compare("3", "-5"));

            // A color can be a known name, r,g,b, or r,g,b,a. In the text the alpha comes last,
            // while Color.FromArgb takes it first.
            Assert.Equal(Color.Red.ToArgb(), BrabevexColor.From("Red").ToArgb());
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), BrabevexColor.From("255,0,0").ToArgb());
            Assert.Equal(Color.FromArgb(128, 255, 0, 0), BrabevexColor.From("255,0,0,128"));
        }
    }
}
