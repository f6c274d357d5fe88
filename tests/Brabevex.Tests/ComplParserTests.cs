/*
 * Checks how BrabevexComplParser.MountCompl turns complement strings into a BrabevexCompl. The
 * string holds a length-type letter, a length, a precision and an optional pair of space and
 * accentuation flags. Malformed strings make MountCompl return false instead of throwing.
 */
using Brabevex.Primitive.Parser;
using Xunit;

namespace Brabevex.Tests
{
    public class ComplParserTests
    {
        [Fact]
        public void AcceptsEmptyAndFullComplements()
        {
            BrabevexCompl compl;
            // An empty complement is accepted and falls back to no length, with both space and
            // accentuation allowed.
            Assert.True(new BrabevexComplParser().MountCompl("", out compl));
            Assert.Empty(compl.Length);
            Assert.True(compl.AllowSpace && compl.AllowAccentuation);

            // In V,20,4 the second field gives both MaxLength and the single Length entry, and the
            // third gives Precision.
            Assert.True(new BrabevexComplParser().MountCompl("V,20,4", out compl));
            Assert.Equal(20, compl.MaxLength);
            Assert.Equal(4, compl.Precision);
            Assert.Equal(new[] { "20" }, compl.Length);
            Assert.Equal(BrabevexCompl.LENGTH_TYPE.VARIABLE, compl.LengthType);

            // The fourth and fifth fields are, in that order, the space flag and the accentuation
            // flag.
            Assert.True(new BrabevexComplParser().MountCompl("F,6,0,false,true", out compl));
            Assert.Equal(BrabevexCompl.LENGTH_TYPE.FIXED, compl.LengthType);
            Assert.False(compl.AllowSpace);
            Assert.True(compl.AllowAccentuation);

            // A length of zero is kept as no length at all, the same as an empty complement.
            Assert.True(new BrabevexComplParser().MountCompl("V,0", out compl));
            Assert.Empty(compl.Length);

            int min, max;
            // A single number sets the minimum and leaves the maximum at 0.
            BrabevexCompl.GetLimits("12", out min, out max);
            Assert.Equal(12, min);
            Assert.Equal(0, max);
        }

        /// <summary>
        /// Each case breaks one rule: a missing length, a non-numeric length, a type of two
        /// letters, a flag that is not a boolean, a space flag without its accentuation flag, and a
        /// number with trailing text.
        /// </summary>
        [Theory]
        [InlineData("V")]
        [InlineData("V,x")]
        [InlineData("VV,10")]
        [InlineData("V,10,2,maybe,true")]
        [InlineData("V,10,2,false")]
        [InlineData("V,10x")]
        public void RefusesMalformedComplements(string text)
        {
            BrabevexCompl compl;
            Assert.False(new BrabevexComplParser().MountCompl(text, out compl));
        }
    }
}
