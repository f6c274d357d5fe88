/*
 * Caches reflection data per namespace. BrabevexCache maps a namespace name to a
 * BrabevexCacheEntry and creates the entry on its first request. Each entry creates its hash
 * tables for components, type definitions, types and containers the first time each is read.
 * Disposing an entry disposes the instance, container, type, type definition and component tables,
 * in that order, then the base object.
 */
using System;


using Brabevex.Collections;
using Primitive = Brabevex.Primitive;

namespace Brabevex.Reflection
{
    /// <summary>
    /// <p>This class define the cacheControl used in the brabevex framework. </p>
    /// <p>
    /// Each namespace has its own cache entry, holding the caches of components,
    /// type definitions, types and containers.
    /// </p>
    /// </summary>
    public class BrabevexCache : BrabevexHashTable
    {
        #region Constructors
        /// <summary>
        /// The internal constructor lets only code in this assembly create the cache, which starts
        /// with capacity 50.
        /// </summary>
        internal BrabevexCache() : base(50) { }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a node from cache
        /// </summary>
        /// <param name="nameSpace">Node name</param>
        /// <returns>the desired node entry</returns>
        public BrabevexCacheEntry GetEntry(string nameSpace)
        {
            // A name already present returns its stored entry. A missing name gets a new empty
            // entry that is stored before it is returned, so repeated calls with that name share
            // one entry.
            if (this.Contains(nameSpace))
                return this[nameSpace] as BrabevexCacheEntry;

            BrabevexCacheEntry entry = new BrabevexCacheEntry();
            this[nameSpace] = entry;

            return entry;
        }
        #endregion
    }

    public class BrabevexCacheEntry : BrabevexObject
    {
        internal BrabevexHashTable components = null;
        internal BrabevexHashTable typeDefs = null;
        internal BrabevexHashTable types = null;
        internal BrabevexHashTable containers = null;
        /// <summary>
        /// Unlike the other tables, instances has no lazy getter. It is disposed only if something
        /// in the assembly has set it.
        /// </summary>
        internal BrabevexHashTable instances = null;

        #region Constructors
        internal BrabevexCacheEntry() : base(null) { }
        #endregion

        #region Destructors
        public override void Dispose()
        {
            if (instances != null)
            {
                // Each table is disposed and its reference cleared, so a later property read
                // builds a new empty table rather than returning the disposed one.
                instances.Dispose(true);
                instances = null;
            }

            if (containers != null)
            {
                containers.Dispose(true);
                containers = null;
            }

            if (types != null)
            {
                types.Dispose(true);
                types = null;
            }

            if (typeDefs != null)
            {
                typeDefs.Dispose(true);
                typeDefs = null;
            }

            if (components != null)
            {
                components.Dispose(true);
                components = null;
            }

            base.Dispose();
        }
        #endregion

        #region Properties
        internal BrabevexHashTable ComponentCache
        {
            get
            {
                // The component table starts at capacity 20, while the type definition, type and
                // container tables start at 100.
                if (components == null)
                    components = new BrabevexHashTable(20);
                return components;
            }
        }

        /// <summary>
        /// <p>Used to get the Type definition cache.</p>
        /// </summary>
        public BrabevexHashTable TypeDefinitionCache
        {
            get
            {
                if (typeDefs == null)
                    typeDefs = new BrabevexHashTable(100);
                return typeDefs;
            }
        }

        internal BrabevexHashTable TypeCache
        {
            get
            {
                if (types == null)
                    types = new BrabevexHashTable(100);
                return types;
            }
        }

        public BrabevexHashTable ContainerCache
        {
            get
            {
                if (containers == null)
                    containers = new BrabevexHashTable(100);
                return containers;
            }
        }

        #endregion
    }
}
