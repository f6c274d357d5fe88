namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    
    /// <summary>
    /// The BrabevexNatural object provides all methods to represent and to execute operations with an integer value, this type of value is a positive integer value. You can access this object by the natural reference (a global type) in the BRABEVEX.NET Message Language.
    /// <para>For example: </para><br>
    /// define age: natural;<br></br>
    /// age = 22;<br>
    /// <p></p>Similarly to BrabevexNumber and BrabevexInteger, this type converts all internal values to a <see langword="decimal"/> format value; that will internally treat all the goals gtype. This type differs from BrabevexInteger type because it validates the value after converting it. For example, after assigning a value to a natural instance and converting it to a decimal type, Brabevex validates if this converted value is >= 1.
    /// </summary>
    public class BrabevexNatural : BrabevexNaturalZero
    {
        /// <summary>
        /// Constructor of the BrabevexNatural object.
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexNatural(string compl, BrabevexThreadContext thread) : 
                this(compl, true, thread)
        {
        }
        
        /// <summary>
        /// Constructor of BrabevexNatural object. This constructor is used by the <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the max length allowed.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others.For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexNatural(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // Preparation is inherited unchanged down the integer chain. Only the rule used in
            // Exists differs.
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
            // The chain ends in BrabevexNumber at level 1, so the precision check never runs for this
            // type.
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
                // This uses the NATURAL rule instead of NATURAL_ZERO. On failure the previous
                // stored value is kept.
                this.ValidateNumber(keyValue, BRABEVEX_NUMBER_TYPE.NATURAL);
            }
            catch 
            {
                return false;
            }
            // The short, int or decimal storage is chosen by MaxLength, as for BrabevexInteger.
            brabevexObj = ConvertToIf(keyValue);
            return true;
        }
    }
}
