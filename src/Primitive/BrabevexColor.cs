/*
 * Turns a text value into a System.Drawing color. A value with no comma is treated as a color
 * name, such as "Red". A comma-separated value is read as red, green and blue fields, with an
 * optional fourth field for alpha.
 */
using System;
using System.Drawing;

using Brabevex.Context;

namespace Brabevex.Primitive
{
    public class BrabevexColor
    {
        #region	static methods

        public static System.Drawing.Color From(string vl)
        {
            if (vl.IndexOf(",") < 0)
            {
                return System.Drawing.Color.FromName(vl);
            }
            else
            {
                // The fields are taken by position: 1 to 3 are red, green and blue, and 4 is
                // alpha. Each one must convert to an integer, or Convert.ToInt32 throws.
                string rStr = BrabevexString.ExtractStr(vl, 1, ",");
                string gStr = BrabevexString.ExtractStr(vl, 2, ",");
                string bStr = BrabevexString.ExtractStr(vl, 3, ",");
                string aStr = BrabevexString.ExtractStr(vl, 4, ",");

                // With no fourth field, the three-argument FromArgb gives an opaque color, so
                // "255,0,0" is solid red. "255,0,0,128" is the same red at alpha 128, because
                // alpha is passed first.
                if (aStr.Length == 0)
                {
                    return System.Drawing.Color.FromArgb(
                        System.Convert.ToInt32(rStr),
                        System.Convert.ToInt32(gStr),
                        System.Convert.ToInt32(bStr));
                }
                else
                {
                    return System.Drawing.Color.FromArgb(
                        System.Convert.ToInt32(aStr),
                        System.Convert.ToInt32(rStr),
                        System.Convert.ToInt32(gStr),
                        System.Convert.ToInt32(bStr));
                }
            }
        }
        #endregion
    } // BrabevexColor
} // Brabevex.Primitive
