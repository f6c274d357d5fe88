namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    
    /// <summary>
    /// The BrabevexAlphaNum object provides all methods to represent and to execute operations with an alphanumeric value, you can access this object by the alpha reference (a global type) in the BRABEVEX.NET Message Language.
    /// </summary>
    public class BrabevexAlphaNum : BrabevexString
    {
        /// <summary>
        /// Constructor of the BrabevexAlphaNum object.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        ///<para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexAlphaNum(string compl, BrabevexThreadContext thread) : 
                this(compl, true, thread)
        {
        }
        
        /// <summary>
        /// Constructor of the BrabevexAlphaNum object. This constructor is used by the <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others. For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexAlphaNum(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // Unlike BrabevexWord, the compl is passed to the base class without the appended
            // defaults.
            if (prepareUse)
            {
                this.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
            }
        }
        
        /// <summary>
        /// Method to prepare the object instance
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="complType">Flag that identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type. </param>
        ///<remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by the Brabevex to create a generic instance of the type.
        ///<para>After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</para></remarks>
        protected new void Prepare(string compl, COMPL_TYPE complType)
        {
            // The caller's complType is passed on, whereas BrabevexWord forces MUST_BE_FILLED.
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
                // ALPHANUM is the character rule applied. Any exception it throws becomes a false
                // result.
                this.ValidateChrStream(keyValue, BRABEVEX_STREAM_TYPE.ALPHANUM);
            }
            catch 
            {
                return false;
            }
            // The text form is stored only after validation passes.
            brabevexObj = Convert.ToString(keyValue);
            return true;
        }
    }
}
