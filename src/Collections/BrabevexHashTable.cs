using System;
using System.Collections;

namespace Brabevex.Collections
{
    /// <summary>
    /// Hashtable whose keys compare case-insensitively through BrabevexCultureComparer, and that
    /// can be disposed, which empties it.
    /// </summary>
    public class BrabevexHashTable : Hashtable, IDisposable
    {
        /// <summary>
        /// Constructor with the initial capacity.
        /// </summary>
        public BrabevexHashTable(int capacity) : base(capacity, new BrabevexCultureComparer())
        {
        }

        /// <summary>
        /// Empties the table.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empties the table when disposing is true.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Clear();
            }
        }
    }
}
