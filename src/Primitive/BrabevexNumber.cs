namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    using System.Globalization;
    
    /// <summary>
    /// The BrabevexNumber object provides all methods to represent and to execute operations with a decimal number value. You can access this object by the number reference (a global type) in the BRABEVEX.NET Message Language.
    /// <para>For example: </para><br>
    /// define age: number[N,2,0];<br></br>
    /// age = 22;<br></br>
    /// <p></p>This type converts all values internally to a <see langword="decimal"/>>sharp format value that will internally treat all the values like the goal gtype.
    /// </summary>
    public class BrabevexNumber : BrabevexValueType
    {
        /// <summary>
        /// This format object is shared by all instances and all threads. FormatSql sets its
        /// decimal separator to "." on every call before using it.
        /// </summary>
        private static NumberFormatInfo brabevexSqlInfo = new NumberFormatInfo();
        
        /// <summary>
        /// Constructor of the BrabevexNumber object.
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexNumber(string compl, BrabevexThreadContext thread) : 
                this(compl, true, thread)
        {
        }
        
        /// <summary>
        /// constructor of the BrabevexNumber object. This constructor is used by the  <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others.For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexNumber(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // Construction through this path uses level 0, which requires a nonzero precision in
            // the compl.
            if (prepareUse)
            {
                // Level 0 marks a direct number declaration. Derived types reach the private
                // overload through the protected Prepare, which uses level 1.
                this.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED, 0);
            }
        }
        
        /// <summary>
        /// Method to prepare the object instance
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="complType">Flag identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type.</param>
        ///<remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by Brabevex to create a generic instance of the type.
        ///<para>After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</para></remarks>
        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            // Level 1 skips the precision check, so integer types can be prepared with a precision
            // of 0.
            this.Prepare(compl, complType, 1);
        }
        
        private void Prepare(string compl, COMPL_TYPE complType, int level)
        {
            // The precision check reads brabevexComplStruct, so the base preparation that fills it
            // must run first.
            base.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
            if (((level == 0) 
                        && (brabevexComplStruct.Precision == 0)))
            {
                // At level 0 a precision of 0 raises message 31 with the compl text. For example
                // "N,2,0" fails here while "N,5,2" passes.
                Thread.Exception.Raise("BrabevexGn", 31, brabevexCompl);
            }
        }
        
        /// <summary>
        /// Function to determine how to handle a variable before assigning a value of this Gtype type to it.
        /// </summary>
        /// <param name="keyValue">Value that will be assigned.</param>
        /// <returns>Returns true when the entry arguments are correct, such as delimitation and type, otherwise returns false.</returns>
        /// <remarks>This method also verifies if the value to assign contains information such as the maximum size allowed and type.</remarks>
        public override bool Exists(object keyValue)
        {
            try
            {
                // Validation runs as DECIMAL. On failure the method returns false and the stored
                // value stays as it was.
                this.ValidateNumber(keyValue, BRABEVEX_NUMBER_TYPE.DECIMAL);
            }
            catch 
            {
                return false;
            }
            // The value is stored as a decimal only after validation has passed.
            brabevexObj = Convert.ToDecimal(keyValue);
            return true;
        }
        
        /// <summary>
        /// Function to compare two values.
        /// </summary>
        /// <param name="vl1">Value to be compared.</param>
        /// <param name="vl2">Value to be compared.</param>
        /// <returns>-1 if the first number is lower than the second, otherwise 1.</returns>
        public override int Compare(object vl1, object vl2)
        {
            decimal n1;
            decimal n2;
            // Null or empty values compare as -1, so they sort before any value that reduces to
            // zero or more.
            if (((vl1 == null) 
                        || (vl1.ToString().Length <= 0)))
            {
                n1 = new decimal(-1);
            }
            else
            {
                // Only digits, the negative sign and the currency decimal and group separators of the
                // current culture are kept before conversion, so "-5" compares as -5.
                n1 = Convert.ToDecimal(this.GetComparingNumber(Convert.ToString(vl1)));
            }
            if (((vl2 == null) 
                        || (vl2.ToString().Length <= 0)))
            {
                n2 = new decimal(-1);
            }
            else
            {
                n2 = Convert.ToDecimal(this.GetComparingNumber(Convert.ToString(vl2)));
            }
            // The result is never 0. Equal values return 1, so callers cannot detect equality from
            // this method.
            if ((n1 < n2))
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Returns "" for null or for text with no digits, signs or separators. Passing "" to
        /// Convert.ToDecimal throws.
        /// </summary>
        private string GetComparingNumber(string vl)
        {
            int tam;
            string res = "";
            if ((vl == null))
            {
                vl = "";
            }
            tam = vl.Length;
            for (int x = 0; (x < tam); x++)
            {
                if ((((((Char.IsDigit(vl, x) 
                            || (vl[x].ToString() == NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)) 
                            || (vl[x].ToString() == NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator)) 
                            || (vl[x].ToString() == NumberFormatInfo.CurrentInfo.NegativeSign)) 
                            == true)))
                {
                    res = (res + vl[x]);
                }
            }
            return res;
        }
        
        /// <summary>
        /// Function that converts a null value in a zero-value object.
        /// </summary>
        /// <param name="vl">Value that will be checked.</param>
        /// <returns>Returns a zero value object when the entry value is null, otherwise, returns the value</returns>
        public static object NullToZero(object vl)
        {
            if ((vl == null))
            {
                // Returns a boxed int 0, not a decimal, when the value is null.
                return 0;
            }
            else
            {
                return vl;
            }
        }
        
        /// <summary>
        /// Function to format numbers to TransactSQL type.
        /// </summary>
        /// <param name="vl">Value that will be formatted.</param>
        /// <returns>Returns a number formatted correctly.</returns>
        public static string FormatSql(decimal vl)
        {
            // The separator is reset on every call because the format object is static and shared.
            brabevexSqlInfo.NumberDecimalSeparator = ".";
            // The pattern keeps at most six decimals and drops trailing zeros. For example 12.50
            // becomes "12.5", and 1.23456789 is rounded to "1.234568".
            return vl.ToString("0.######", brabevexSqlInfo);
        }
    }
}
