/*
 * Checks how a thread's TypeLoader resolves provider classes from assembly, namespace and class
 * names, or from a BrabevexProviderInfo. The last argument selects where to look: with 1 the
 * server resource class is found, and with 2 the test assembly is found under AppUrl. Failures
 * raise code 24 on the thread and throw a BrabevexLoadException. Resolved types are cached, so a
 * repeat request does not depend on the path.
 */
using System;
using System.IO;
using Brabevex.Context;
using Brabevex.Dal.Ado;
using Brabevex.Reflection;
using Xunit;

namespace Brabevex.Tests
{
    public class TypeLoaderTests
    {
        [Fact]
        public void LoadsByNamesFromTheServerPathAndByProviderInfoFromTheAppPath()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            Type server = thread.TypeLoader.GetProviderType("Brabevex.Server.Resource", "Brabevex.Server.Resource", "BrabevexResource", 1);
            Assert.Equal("Brabevex.Server.Resource.BrabevexResource", server.FullName);

            BrabevexProviderInfo pvdInfo = new BrabevexProviderInfo();
            pvdInfo.AssemblyName = "Brabevex.Tests";
            pvdInfo.NameSpace = "Brabevex.Tests";
            pvdInfo.ClassName = "TypeLoaderTests";
            Assert.Equal(typeof(TypeLoaderTests).FullName, thread.TypeLoader.GetProviderType(pvdInfo, 2).FullName);
            // A successful load leaves the thread's exception number at 0.
            Assert.Equal(0, thread.Exception.Number);
        }

        [Fact]
        public void CachedTypeIsReturnedWithoutLoadingAgain()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            Type first = thread.TypeLoader.GetProviderType("Brabevex.Tests", "Brabevex.Tests", "TypeLoaderTests", 2);
            // Moving AppUrl to an empty, never-created directory would break a fresh load. Getting
            // the same Type back therefore proves it came from the cache.
            thread.Session.Application.AppUrl = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Assert.Same(first, thread.TypeLoader.GetProviderType("Brabevex.Tests", "Brabevex.Tests", "TypeLoaderTests", 2));
        }

        [Fact]
        public void MissingAssemblyRaisesCode24()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            Assert.Throws<BrabevexLoadException>(() => thread.TypeLoader.GetProviderType("No.Such.Assembly", "No.Such", "Provider", 1));
            Assert.Equal(24, thread.Exception.Number);
            // For a missing assembly, the description carries the assembly name in brackets,
            // followed by the load error after ": ".
            Assert.StartsWith("The provider type was not found. - [No.Such.Assembly]: ", thread.Exception.FullDescription);
        }

        [Fact]
        public void MissingClassRaisesCode24WithTheAssemblyName()
        {
            BrabevexThreadContext thread = ValueTypeTests.NewThread();
            BrabevexLoadException e = Assert.Throws<BrabevexLoadException>(() => thread.TypeLoader.GetProviderType("Brabevex.Tests", "Brabevex.Tests", "NoSuchClass", 2));
            Assert.Equal(24, thread.Exception.Number);
            // When the assembly loads but the class is absent, the message ends at the bracketed
            // assembly name.
            Assert.Equal("The provider type was not found. - [Brabevex.Tests]", e.Message);
            // The thrown exception is also kept on the thread, so callers can read it without
            // catching.
            Assert.Same(e, thread.Exception.SException);
        }
    }
}
