namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    using Brabevex;
    
    /// <summary>
    /// The BrabevexPassword object provides the necessary structure to represent and execute a password type that inherits from a string type and works based on senseless symbols. To use this type, we suggest this code: <br>
    ///     define psw: password[V,10];<br>
    ///     <br>       
    /// psw = "staff";</br> When this sentence is executed, a string is created that could be represented with the following symbols:<br>
    ///                                                                                                                         ******.</br>
    /// <p></p>In the example mentioned above, the string "staff" was assigned later to the psw variable. It is important to say that the object internally treats both symbols (******) and value (staff).<br></br>
    /// </summary>
    public class BrabevexPassword : BrabevexWord
    {
        /// <summary>
        /// Constructor of the BrabevexPassword object.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="thread">Object with the execution information of a thread.</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexPassword(string compl, BrabevexThreadContext thread) : 
                this(compl, true, thread)
        {
        }
        
        /// <summary>
        /// Constructor of the BrabevexPassword object. This constructor is used by the <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others. For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread.</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para> If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexPassword(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // A password takes no compl of its own. Any compl passed in fails the MUST_BE_NULL
            // check during preparation.
            if (prepareUse)
            {
                this.Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
            }
        }
        
        /// <summary>
        /// Method to prepare the object instance.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="complType">Flag that identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type</param>
        ///<remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by the Brabevex to create a generic instance of the type.
        ///<para>After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</para></remarks>
        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            // The caller's compl is only checked, never used. The length is always fixed by
            // "V,35".
            this.ValidateCompl(compl, complType);
            // BrabevexWord.Prepare appends ",0,false,true" to this value, because "V,35" does not
            // contain "false".
            base.Prepare("V,35", COMPL_TYPE.MUST_BE_FILLED);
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
                // A password is validated with the same generic character check as a word. The
                // fixed length set in Prepare is the only difference.
                this.ValidateChrStream(keyValue, BRABEVEX_STREAM_TYPE.GENERIC);
            }
            catch 
            {
                // A failed check returns false and keeps the previous value.
                return false;
            }
            // The plain text of the password is stored. Any masking with symbols is not done in
            // this class.
            brabevexObj = Convert.ToString(keyValue);
            return true;
        }
    }
}
