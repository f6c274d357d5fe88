/*
 * Checks that thread contexts read message texts from the "BrabevexGn" resource set found under
 * the application path. The tests cover a raised format error, a direct key lookup, the whole set
 * as a table, the not-found text for a missing key or provider, and the culture fallback for
 * localized file names. Each test builds its own context, so no raised state is shared between
 * tests.
 */
using System;
using System.Data;
using System.IO;
using Brabevex.Context;
using Brabevex.Localization;
using Brabevex.Primitive;
using Xunit;

namespace Brabevex.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void RaisedErrorReadsItsTextFromBrabevexGn()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            // "four" has 4 characters against a limit of 3, so Load throws. The thread keeps code
            // 6, and its description appends " - 4" to the resource text.
            Assert.Throws<BrabevexInvalidFormatException>(() => new BrabevexWord("V,3", thread).Load("four"));
            Assert.Equal(6, thread.Exception.Number);
            Assert.Equal("The length of the value is not allowed. - 4", thread.Exception.FullDescription);
            Assert.Equal("Spaces are not allowed.", thread.ResourceManager.GetValue("BrabevexGn", "8"));
        }

        [Fact]
        public void GetResourceSetReturnsTheTable()
        {
            DataSet resSet = ValueTypeTests.NewThread().ResourceManager.GetResourceSet("BrabevexGn", "");
            DataTable table = resSet.Tables["BrabevexGn"];
            // The table is named after the resource set, and each row pairs a "name" key with its
            // "value" text.
            Assert.Equal(29, table.Rows.Count);
            Assert.Equal("Spaces are not allowed.", table.Select("name = '8'")[0]["value"]);
        }

        [Fact]
        public void MissingKeyGivesTheNotFoundText()
        {
            // A missing key is not an error: the lookup returns this formatted text, with the set
            // name and key filled in.
            Assert.Equal("Resource/Number BrabevexGn/999 not found ()",
                ValueTypeTests.NewThread().ResourceManager.GetValue("BrabevexGn", "999"));
        }

        [Fact]
        public void MissingProviderAssemblyGivesTheNotFoundTextWithTheProviderNote()
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            // The Guid directory is never created, so the provider assembly cannot be found under
            // this AppUrl.
            session.Application.AppUrl = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            BrabevexThreadContext thread = new BrabevexThreadContext(session);

            // Raise still records the number even though its text cannot be loaded.
            thread.Exception.Raise("BrabevexGn", 8);

            Assert.Equal(8, thread.Exception.Number);
            Assert.StartsWith("Resource/Number BrabevexGn/8 not found ()", thread.Exception.FullDescription);
            Assert.Contains("Provider (Brabevex.Server.Resource.BrabevexResource) not found.", thread.Exception.FullDescription);
        }

        [Fact]
        public void LocalizedFileFallsBackFromSpecificToGenericToPlain()
        {
            // The directory ends in a separator because file names are appended to it by
            // concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(dir + "Msg.resx", "");
                // Each step adds a more specific file and expects it to win. With only Msg.resx
                // present, "pt-BR" falls back to the plain file.
                Assert.Equal(dir + "Msg.resx", BrabevexCulture.GetLocalizedFile("Msg", dir, "pt-BR", "resx"));
                File.WriteAllText(dir + "Msg.pt.resx", "");
                Assert.Equal(dir + "Msg.pt.resx", BrabevexCulture.GetLocalizedFile("Msg", dir, "pt-BR", "resx"));
                File.WriteAllText(dir + "Msg.pt-BR.resx", "");
                Assert.Equal(dir + "Msg.pt-BR.resx", BrabevexCulture.GetLocalizedFile("Msg", dir, "pt-BR", "resx"));
                // With no file at all, the result is an empty string rather than a path.
                Assert.Equal("", BrabevexCulture.GetLocalizedFile("Other", dir, "pt-BR", "resx"));
                File.WriteAllText(dir + "Msg.zh.resx", "");
                File.WriteAllText(dir + "Msg.zh-Hant.resx", "");
                // Neither a zh-Hant-TW file exists nor would zh win, because zh-Hant is the
                // longest existing prefix of the culture name.
                Assert.Equal(dir + "Msg.zh-Hant.resx", BrabevexCulture.GetLocalizedFile("Msg", dir, "zh-Hant-TW", "resx"));
            }
            finally
            {
                // Recursive delete in finally removes the files even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
