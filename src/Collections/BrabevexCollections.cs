using System;
using System.Collections;
using System.Globalization;

namespace Brabevex.Collections
{
    /// <summary>
    /// Equals defers to x.Equals(y), so string keys match case-sensitively even though the hash
    /// lower-cases them; a null x throws.
    /// </summary>
    public class BrabevexComparer : IEqualityComparer
    {
        public bool Equals(object x, object y)
        {
            return x.Equals(y);
        }
        public int GetHashCode(object obj)
        {
            // Lower-casing keeps "ABC" and "abc" in the same bucket; a null obj throws here.
            return obj.ToString().ToLower().GetHashCode();
        }
    }

    /// <summary>
    /// Implements a IEqualityComparer for
    /// using with Brabevex.Collections.BrabevexHashTable
    /// The comparison is case-insensitive
    /// </summary>
    class BrabevexCultureComparer : System.Collections.IEqualityComparer
    {
        public System.Collections.CaseInsensitiveComparer brabevexComparer;

        /// <summary>
        /// Constructor. Uses the invariant culture
        /// </summary>
        public BrabevexCultureComparer()
        {
            brabevexComparer = System.Collections.CaseInsensitiveComparer.DefaultInvariant;
        }

        /// <summary>
        /// Constructor. Needs a CultureInfo element
        /// </summary>
        public BrabevexCultureComparer(System.Globalization.CultureInfo Culture)
        {
            brabevexComparer = new System.Collections.CaseInsensitiveComparer(Culture);
        }

		/// <summary>
        /// Equals process. Returns true if the two elements are equals,
		/// in a case insensitive way
        /// </summary>
        public new bool Equals(object x, object y)
        {
			// Any failure inside Compare, such as two values of types that cannot be compared,
			// counts as not equal instead of throwing.
			try
			{
				if (brabevexComparer.Compare(x, y) == 0)
                    return true;
                else
                    return false;
			}
			catch
			{
				return false;
			}
        }

        /// <summary>
        /// Returns the hashcode of the param after converting it to
        /// lower case
        /// </summary>
        /// <param name="obj">The string to get the hashcode from</param>
        /// <returns>The hashcode of the lower case string</returns>
        public int GetHashCode(object obj)
        {
            // ToLower uses the current culture, while the default constructor compares with the
            // invariant culture.
            return obj.ToString().ToLower().GetHashCode();
        }
    }
}
