/*
 * Finds a provider's Type from an assembly name, a namespace and a class name. It keeps two caches
 * in the thread's cache entry for the namespace: TypeCache, keyed by class name, and
 * ComponentCache, keyed by assembly name. Assemblies are loaded from the server or application
 * path, chosen by side. Failures are recorded on the thread's exception state with a code and then
 * thrown.
 */
using System;
using System.Reflection;

using Brabevex.Context;
using Brabevex.Exception;
using Brabevex.Collections;
using Brabevex.Dal.Ado;

namespace Brabevex.Reflection
{
    public class BrabevexTypeLoader : BrabevexObject
    {
        #region	Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrabevexTypeLoader(BrabevexThreadContext thread)
            : base(thread)
        { }

        #endregion

        #region Public Methods

        public Type GetProviderType(BrabevexProviderInfo pvdInfo, int side)
        {
            return GetProviderType(pvdInfo.AssemblyName, pvdInfo.NameSpace, pvdInfo.ClassName, side);
        }


        public Type GetProviderType(string assemblyName, string nameSpace, string className, int side)
        {
            // The type cache is looked up by class name within the namespace entry only. A cached
            // type is returned whatever assemblyName or side is given.
            BrabevexHashTable typeCache = this.Thread.Cache.GetEntry(nameSpace).TypeCache;

            if (typeCache.Contains(className))
            {
                return typeCache[className] as Type;
            }

            try
            {
                // The type is looked up by its full name, namespace + "." + className.
                Type classType = GetCacheAssembly(nameSpace, assemblyName, side).GetType(nameSpace + "." + className);

                if (classType == null)
                {
                    // Error 24 is recorded only when no error number is set yet, so an earlier
                    // recorded error is kept.
                    if (this.Thread.Exception.Number <= 0)
                    {
                        this.Thread.Exception.Raise("BrabevexGn", 24, "ProviderType not founded.", "[" + assemblyName + "]");
                    }
                    // This is caught just below. Because an error number is now set, it is
                    // rethrown there rather than wrapped.
                    throw new BrabevexLoadException(this.Thread);
                }

                typeCache[className] = classType;
                typeCache = null;

                return classType;
            }
            catch (System.Exception e)
            {
                // Only failures that recorded no error number are wrapped as an unknown exception
                // with code 19. Load errors from GetCacheAssembly have already recorded 24 and are
                // rethrown as they are.
                if (this.Thread.Exception.Number <= 0)
                {
                    BrabevexUnknownException ex = new BrabevexUnknownException(e.Message, e);
                    this.Thread.Exception.Raise("BrabevexGn", 19,
                        "ProviderType not founded.", "[" + nameSpace + "." + className + "]: " + ex.Message,
                        "", null, null, null, "", 0, ex, false);
                    throw ex;
                }

                throw e;
            }
        }

        #endregion

        #region Private Methods

        private Assembly GetCacheAssembly(string nameSpace, string assemblyName, int side)
        {
            Assembly assembly;

            BrabevexHashTable assemblyCache = this.Thread.Cache.GetEntry(nameSpace).ComponentCache;

            if (assemblyCache.Contains(assemblyName))
            {
                assembly = assemblyCache[assemblyName] as Assembly;
            }
            else
            {
                string path;

                // "BRABEVEX" in any case is loaded by bare file name, with no folder in front.
                if (assemblyName.ToUpper() == "BRABEVEX")
                {
                    path = "";
                }
                else
                {
                    // Side 1 means the server path, and any other value means the application
                    // path. The path is joined directly to the file name, so it has to end with a
                    // directory separator.
                    if (side == 1)
                    {
                        path = this.Thread.Session.Application.FullServerPath;
                    }
                    else
                    {
                        path = this.Thread.Session.Application.FullAppPath;
                    }
                }

                try
                {
                    assembly = Assembly.LoadFrom(path + assemblyName + ".dll");
                    // An assembly is cached only after a successful load, so a failed load is
                    // tried again on the next call.
                    assemblyCache[assemblyName] = assembly;
                }
                catch (System.Exception e)
                {
                    BrabevexLoadException ex = new BrabevexLoadException(e.Message, e);
                    this.Thread.Exception.Raise("BrabevexGn", 24, "ProviderType not founded.",
                        "[" + assemblyName + "]: " + ex.Message,
                        "", null, null, null, "", 0, ex, false);
                    throw ex;
                }
            }

            assemblyCache = null;

            return assembly;
        }
        #endregion
    } // BrabevexTypeLoader
} // Brabevex.Reflection
