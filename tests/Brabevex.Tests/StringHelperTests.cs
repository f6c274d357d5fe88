/*
 * Pins down the index conventions and edge cases of the BrabevexString helpers. These cover field
 * extraction, substring and search, padding, case and SQL quoting, list joining, and character
 * clean-up. Positions are 0-based throughout, while field numbers in ExtractStr are 1-based.
 */
using Brabevex.Primitive;
using Xunit;

namespace Brabevex.Tests
{
    public class StringHelperTests
    {
        [Fact]
        public void ExtractStrReturnsTheFieldAndItsStart()
        {
            int initial = 0;
            // Fields are counted from 1, and initial receives the 0-based start of the field. In
            // "a;bb;c", field 2 starts at index 2 and field 3 starts at index 5.
            Assert.Equal("a", BrabevexString.ExtractStr("a;bb;c", 1, ";", ref initial));
            Assert.Equal(0, initial);
            Assert.Equal("bb", BrabevexString.ExtractStr("a;bb;c", 2, ";", ref initial));
            Assert.Equal(2, initial);
            Assert.Equal("c", BrabevexString.ExtractStr("a;bb;c", 3, ";", ref initial));
            Assert.Equal(5, initial);
            // A trailing separator yields an empty third field starting at the end of the string,
            // which is index 5.
            Assert.Equal("", BrabevexString.ExtractStr("a;bb;", 3, ";", ref initial));
            Assert.Equal(5, initial);
            Assert.Equal("", BrabevexString.ExtractStr("a;bb;c", 4, ";", ref initial));
            // Asking past the last field returns an empty string and sets initial to -1.
            Assert.Equal(-1, initial);
            Assert.Equal("abc", BrabevexString.ExtractStr("abc", 1, ";", ref initial));
            Assert.Equal(0, initial);
        }

        [Fact]
        public void MidInStrLenAndFillStr()
        {
            // The start is 0-based: index 2 of "abcdef" is 'c'. A length past the end is clipped,
            // and a start past the end gives "".
            Assert.Equal("cd", BrabevexString.Mid("abcdef", 2, 2));
            Assert.Equal("ef", BrabevexString.Mid("abcdef", 4, 10));
            Assert.Equal("", BrabevexString.Mid("abc", 5, 1));
            // The search starts at index 2 and finds the second 'a' at index 3; not found gives
            // -1.
            Assert.Equal(3, BrabevexString.InStr(2, "abcabc", "a"));
            Assert.Equal(-1, BrabevexString.InStr(0, "", "a"));
            Assert.Equal(0, BrabevexString.Len(null));

            // The default pads on the right with spaces. With true, the fill goes on the left;
            // when the input is too long, true keeps the rightmost characters and false the
            // leftmost.
            Assert.Equal("ab  ", BrabevexString.FillStr("ab", 4));
            Assert.Equal("00ab", BrabevexString.FillStr("ab", 4, '0', true));
            Assert.Equal("abc", BrabevexString.FillStr("abcdef", 3, ' ', false));
            Assert.Equal("def", BrabevexString.FillStr("abcdef", 3, ' ', true));
        }

        [Fact]
        public void CaseSqlAndListConversions()
        {
            Assert.Equal("Ab Cd", BrabevexString.UCaseLCase("aB cD"));
            Assert.Equal("O Rei Leão", BrabevexString.UCaseLCase("o rei leão"));
            // Each word is capitalized and the rest lowered, even across 1500 characters.
            Assert.Equal("Ab C" + new string('c', 1500), BrabevexString.UCaseLCase("ab C" + new string('C', 1500)));
            // The value is wrapped in single quotes, with embedded quotes doubled.
            Assert.Equal("'O''Neil'", BrabevexString.FormatSql("O'Neil"));

            string[] items = { "a", "", "c d" };
            string joined = BrabevexString.ConvertArrayToString(items);
            // Empty items survive as adjacent separators, so the round trip returns all three
            // items.
            Assert.Equal("a" + BrabevexString.LIST_SEP + BrabevexString.LIST_SEP + "c d", joined);
            Assert.Equal(items, BrabevexString.ConvertStringToArray(joined));
            // An empty string converts to an empty array, not to one empty item.
            Assert.Empty(BrabevexString.ConvertStringToArray(""));
            string[] longLast = { "a", new string('x', 1500) };
            Assert.Equal(longLast, BrabevexString.ConvertStringToArray(BrabevexString.ConvertArrayToString(longLast)));
        }

        [Fact]
        public void CharacterHelpers()
        {
            // Accents are stripped, and space, slash and parentheses become underscores. The % is
            // dropped, and no underscore is left at either end, as "(x y)" giving "x_y" shows.
            Assert.Equal("Acao_1_2", BrabevexString.GetSimpleString("Ação 1/2%"));
            Assert.Equal("a_b_c", BrabevexString.GetSimpleString("a(b)c"));
            Assert.Equal("x_y", BrabevexString.GetSimpleString("(x y)"));
            Assert.Equal("1 Secao!", BrabevexString.RemoveSupersign("1ª Seção!"));
            Assert.Equal("123", BrabevexString.GetNumber("a1-2b3"));
            // Overlapping matches count: "aa" occurs in "aaa" at index 0 and index 1.
            Assert.Equal(2, BrabevexString.OccursInStr("aa", "aaa"));
            Assert.Equal(0, BrabevexString.OccursInStr("a", ""));
            Assert.Equal("", BrabevexString.NullToStr(null));
            Assert.Null(BrabevexString.BlanckToNull(""));
            Assert.Equal("x", BrabevexString.BlanckToNull("x"));
        }
    }
}
