namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    
    /// <summary>
    /// The BrabevexInteger object provides all methods to represent and to execute operations with an integer value. You can access this object with int (a global type) in the BRABEVEX.NET Message Language.
    /// <para>For example: </para><br></br>
    /// define age: int;<br></br>
    /// age = 22;<br></br>
    /// <p></p>Similarly to BrabevexNumber, this type converts all the values internally to a <see langword="decimal"/> format value; that will internally treat all the goals gtype.
    /// </summary>
	public class BrabevexInteger : BrabevexNumber
	{
		
        /// <summary>
        /// Constructor of the BrabevexInteger object.
        /// </summary>
        /// <param name="compl">structure that represents the max length allowed.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
		public BrabevexInteger(string compl, BrabevexThreadContext thread) : 
				this(compl, true, thread)
		{
		}
		
        /// <summary>
        /// Constructor of the BrabevexInteger object. This constructor is used by the  <see cref="Brabevex.Context.BrabevexAppDomain"/>  object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">structure that represents the max length allowed.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others.For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
		public BrabevexInteger(string compl, bool prepareUse, BrabevexThreadContext thread) : 
				base(compl, false, thread)
		{
			// Integers are prepared through BrabevexNumber's protected Prepare, which uses level 1,
			// so a zero precision is accepted.
			if (prepareUse)
			{
				this.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
			}
		}
		
        /// <summary>
        /// Method to prepare the object instance
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="complType">Flag identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type.</param>
        ///<remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by Brabevex to create a generic instance of the type.
        ///<para>After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</para></remarks>
		protected new void Prepare(string compl, COMPL_TYPE complType)
		{
			base.Prepare(compl, complType);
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
				// The INTEGER rule is applied before conversion. Any exception from it yields
				// false and leaves the stored value unchanged.
				this.ValidateNumber(keyValue, BRABEVEX_NUMBER_TYPE.INTEGER);
			}
			catch 
			{
                return false;
			}
			// The CLR type stored depends on MaxLength, so code reading brabevexObj may get a short,
			// an int or a decimal.
			brabevexObj = ConvertToIf(keyValue);
			return true;
		}
		
        /// <summary>
        /// Function that converts each value to the object type.
        /// </summary>
        /// <param name="vl">Value that will be converted.</param>
        /// <returns>Returns an object of the type required.</returns>
		public object ConvertToIf(object vl)
		{
            try
            {
                // MaxLength below 5 gives Int16, below 10 gives Int32, and anything larger gives
                // decimal. For example, a max length of 4 stores 9999 as a short.
                int maxLength = brabevexComplStruct.MaxLength;
                if (maxLength < 5)
                    return Convert.ToInt16(vl);
                else if (maxLength < 10)
                    return Convert.ToInt32(vl);
                else
                    return Convert.ToDecimal(vl);
            } 
            catch
            {
                // If the conversion fails, for example on overflow, the original object is
                // returned unconverted instead of throwing.
                return vl;
            }
		}
		
        /// <summary>
        /// Function to get the rest of the division of two values.
        /// </summary>
        /// <param name="x">Dividend value.</param>
        /// <param name="y">Divisor value.</param>
        /// <returns>Returns the value that represents the rest of the division.</returns>
		public static int Remainder(int x, int y)
		{
			// The computation goes through decimal, and the result takes the sign of x. For
			// example, Remainder(-7, 3) gives -1. A y of 0 throws from Decimal.Remainder.
			return Convert.ToInt32(Decimal.Remainder(Convert.ToDecimal(x), Convert.ToDecimal(y)));
		}
	}
}
