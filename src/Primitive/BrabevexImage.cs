/*
 * An image value type. Its static Deserialize turns a Base64 string back into a
 * System.Drawing.Image by way of a memory stream. Exists accepts whatever key value it gets as the
 * stored object.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Brabevex.Context;
using Brabevex.Exception;

namespace Brabevex.Primitive
{
    public class BrabevexImage : BrabevexValueType
    {
        #region	static members

        public static System.Drawing.Image Deserialize(string img)
        {
            // Text that is not valid Base64 makes FromBase64String throw.
            byte[] imgIn = System.Convert.FromBase64String(img);

            // 1024 is only the starting capacity, and the stream grows to fit the bytes. It is
            // rewound after writing so FromStream reads from the first byte.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(1024);
            ms.Write(imgIn, 0, imgIn.Length);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            return System.Drawing.Image.FromStream(ms);
        }

        #endregion

        #region	Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrabevexImage(BrabevexThreadContext thread)
            : this("", true, thread)
        { }

        /// <summary>
        /// Constructor of BrabevexImage.
        /// </summary>
        /// <param name="compl">Complement string.</param>
        /// <param name="prepareUse">True if prepare Type.</param>
        public BrabevexImage(string compl, bool prepareUse, BrabevexThreadContext thread)
            : base(compl, false, thread)
        {
            if (prepareUse)
            {
                Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
            }
        }
        #endregion

        #region	Public Interface

        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            base.Prepare(compl, complType);
        }

        public override bool Exists(object keyValue)
        {
            // There is no validation: any value, null included, is stored, and true is returned.
            this.brabevexObj = keyValue;
            return true;
        }
        #endregion
    } // BrabevexImage
} // Brabevex.Primitive
