/*
 * Tests the context classes. Application and session contexts take the culture name, and the
 * application derives its URLs and remote-tier flags from AppUrl and the event path. Session
 * custom values are copied into a keyed DataTable. BrabevexHashTable matches keys without regard
 * to case, and disposing or finalizing a context must leave shared objects alone. The tests that
 * change the thread culture or depend on garbage collection undo or isolate that state themselves.
 */
using System;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using Brabevex.Collections;
using Brabevex.Context;
using Brabevex.Flow;
using Xunit;

namespace Brabevex.Tests
{
    /// <summary>A culture with no numeric id of its own, which reports the custom placeholder.</summary>
    public sealed class UnnumberedCulture : CultureInfo
    {
        public UnnumberedCulture() : base("en-US")
        {
        }

        /// <summary>
        /// Only the numeric id is changed; the culture name stays en-US, and the contexts must
        /// still report that name.
        /// </summary>
        public override int LCID
        {
            get { return 4096; }
        }
    }

    public class ContextTests
    {
        [Fact]
        public void ContextsTakeTheCultureNameEvenWithoutANumericId()
        {
            // CurrentCulture belongs to the thread, and test runner threads are reused, so the
            // culture is put back in the finally block even when an assert fails.
            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new UnnumberedCulture();
                BrabevexApplicationContext app = new BrabevexApplicationContext();
                Assert.Equal("en-US", app.AppCulture);
                Assert.Equal("en-US", new BrabevexSessionContext(app).UserCulture);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        /// <summary>
        /// NoInlining keeps the session inside its own frame, so no reference to it outlives this
        /// call and GC.Collect in the caller can reclaim it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AbandonSessionSharing(BrabevexSessionFilter filters, BrabevexHashTable customValue)
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            session.Filters = filters;
            session.CustomValue = customValue;
        }

        [Fact]
        public void FinalizedSessionLeavesSharedPartsAlone()
        {
            BrabevexSessionFilter filters = new BrabevexSessionFilter();
            BrabevexHashTable customValue = new BrabevexHashTable(4);
            customValue["Branch"] = 7;
            AbandonSessionSharing(filters, customValue);
            // The collection and the wait run any finalizer of the abandoned session. The asserts
            // then show that it did not clear the filter table or the hash table it was only
            // given.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.NotNull(filters.BrabevexFilterTable);
            Assert.Single(customValue);
        }

        [Fact]
        public void ApplicationPathsFollowTheAppUrl()
        {
            BrabevexApplicationContext app = new BrabevexApplicationContext();
            // With '/' as separator the joined paths read as URL segments. ResPath X/ goes between
            // bin/ and Resx/, while Skin sits under bin/ and Report sits under the app root.
            app.DIR_SEP = '/';
            app.AppUrl = "http://apps.brabevex.test/erp/";
            app.ResPath = "X/";
            Assert.Equal("http://apps.brabevex.test/erp/", app.FullAppPath);
            Assert.Equal("http://apps.brabevex.test/erp/bin/", app.FullServerPath);
            Assert.Equal("http://apps.brabevex.test/erp/bin/X/Resx/", app.FullResPath);
            Assert.Equal("http://apps.brabevex.test/erp/bin/Skin/", app.FullSkinPath);
            Assert.Equal("http://apps.brabevex.test/erp/Report/", app.FullOnlineRptExpPath);
            Assert.Equal("http://apps.brabevex.test/erp/", app.FullEventProcessingPath);
            Assert.Equal("http://apps.brabevex.test/erp/", app.FullObjectServerUrl);
            Assert.True(app.UseRemoteClientTiers);
            Assert.True(app.UseRemoteServerTiers);

            // FullObjectServerUrl follows FullEventProcessingPath until it is given its own value,
            // and after that it keeps that value.
            app.FullEventProcessingPath = "https://events.brabevex.test/";
            Assert.Equal("https://events.brabevex.test/", app.FullObjectServerUrl);
            app.FullObjectServerUrl = "https://objects.brabevex.test/";
            Assert.Equal("https://objects.brabevex.test/", app.FullObjectServerUrl);
        }

        [Fact]
        public void LocalAppUsesTheBaseDirectoryUntilEventsGoRemote()
        {
            // With no AppUrl, FullAppPath is the process base directory and no tier is remote.
            // Setting only the event path makes the server tiers remote but leaves the client
            // tiers local.
            BrabevexApplicationContext app = new BrabevexApplicationContext();
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, app.FullAppPath);
            Assert.False(app.UseRemoteClientTiers);
            Assert.False(app.UseRemoteServerTiers);

            app.FullEventProcessingPath = "http://events.brabevex.test/";
            Assert.False(app.UseRemoteClientTiers);
            Assert.True(app.UseRemoteServerTiers);
        }

        [Fact]
        public void CustomValuesTableIsFilledFromTheHashTable()
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            session.CustomValue["Branch"] = 7;
            session.CustomValue["Region"] = "South";
            DataTable table = BrabevexSessionContext.MountCustomValuesTable();
            // The stale Old row shows that filling clears the table first; the return value is the
            // number of rows written.
            table.Rows.Add("Old", 1);

            Assert.Equal(2, BrabevexSessionContext.FillCustomValuesTable(table, session.CustomValue));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(7, table.Rows.Find("Branch")["Vl"]);
            Assert.Null(table.Rows.Find("Old"));
            // The key column is the primary key: Rows.Find works on it, and a second Branch row
            // raises ConstraintException.
            Assert.Throws<ConstraintException>(() => table.Rows.Add("Branch", 8));
        }

        [Fact]
        public void HashTableKeysAreCaseInsensitive()
        {
            // Keys that differ only in case reach the same entry, so the second write replaces the
            // first.
            BrabevexHashTable table = new BrabevexHashTable(4);
            table["Key"] = 1;
            table["KEY"] = 2;
            Assert.Single(table);
            Assert.Equal(2, table["key"]);
            Assert.True(table.Contains("kEy"));
            // Dispose empties the table rather than making it unusable, so it still enumerates
            // afterwards.
            table.Dispose();
            Assert.Empty(table);
        }

        [Fact]
        public void DisposedThreadLeavesItsPartsNull()
        {
            // Dispose sets every part of the thread context to null, and none of them is left
            // holding a disposed object.
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            thread.Dispose();
            Assert.Null(thread.Session);
            Assert.Null(thread.ResourceManager);
            Assert.Null(thread.Exception);
            Assert.Null(thread.ExceptionSet);
            Assert.Null(thread.TypeLoader);
            Assert.Null(thread.InstanceLoader);
            Assert.Null(thread.Cache);
        }
    }
}
