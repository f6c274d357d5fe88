using System;
using System.Collections.Generic;

namespace Brabevex.Primitive.Parser
{
    /// <summary>
    /// Data read from a complement such as "V,20,4" by BrabevexComplParser.
    /// </summary>
    public struct BrabevexCompl
    {
        /// <summary>
        /// How a length zone is read: at most its length (VARIABLE) or exactly it (FIXED).
        /// </summary>
        public enum LENGTH_TYPE
        {
            VARIABLE,
            FIXED
        }

        private int brabevexMaxLength;
        private int brabevexPrecision;
        private List<string> brabevexLength;
        private LENGTH_TYPE brabevexLengthType;
        private bool brabevexAllowSpace;
        private bool brabevexAllowAccentuation;

        public int MaxLength
        {
            get { return brabevexMaxLength; }
            set { brabevexMaxLength = value; }
        }

        public int Precision
        {
            get { return brabevexPrecision; }
            set { brabevexPrecision = value; }
        }

        /// <summary>
        /// Length zones; empty when the length is not limited.
        /// </summary>
        public List<string> Length
        {
            get { return brabevexLength; }
            set { brabevexLength = value; }
        }

        public LENGTH_TYPE LengthType
        {
            get { return brabevexLengthType; }
            set { brabevexLengthType = value; }
        }

        public bool AllowSpace
        {
            get { return brabevexAllowSpace; }
            set { brabevexAllowSpace = value; }
        }

        public bool AllowAccentuation
        {
            get { return brabevexAllowAccentuation; }
            set { brabevexAllowAccentuation = value; }
        }

        /// <summary>
        /// Reads a length zone "n" as min n and max 0 (no maximum).
        /// </summary>
        public static void GetLimits(string zone, out int min, out int max)
        {
            min = Convert.ToInt32(zone);
            max = 0;
        }
    }
}
