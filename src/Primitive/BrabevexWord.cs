namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    
    /// <summary>
    /// The BrabevexWord object provides all methods to represent and to execute operations with a string value that not has spaces, you can access this object by the reference word (a global type) in the BRABEVEX.NET Message Language.
    /// </summary>
    public class BrabevexWord : BrabevexString
    {
        /// <summary>
        /// Constructor of the BrabevexWord object.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="thread">Object with the execution information of a thread.</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        ///<para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexWord(string compl, BrabevexThreadContext thread) : 
                this(compl, true, thread)
        {
        }
        
        /// <summary>
        /// Constructor of the BrabevexWord object.<p></p> This constructor is used by the <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others. For these objects, this flag could be informed in the cases that they need be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread.</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        ///<para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexWord(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // With prepareUse false the instance stays unprepared, so a caller that caches generic
            // instances must call Prepare itself before using the length rules.
            if (prepareUse)
            {
                this.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
            }
        }
        
        /// <summary>
        /// Method to prepare the object instance.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="complType">Flag that identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type.</param>
        ///<remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by the Brabevex to create a generic instance of the type.
        ///<para>After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</para></remarks>
        protected void Prepare(string compl, BrabevexValueType.COMPL_TYPE complType)
        {
            // The caller's compl is checked before any suffix is appended, so the appended
            // defaults never affect whether the declared structure is accepted.
            this.ValidateCompl(compl, complType);
            // If compl does not already contain "false", the defaults ",0,false,true" are
            // appended. For example "V,20" becomes "V,20,0,false,true". Any compl containing
            // "false" anywhere is passed on unchanged.
            if ((compl.IndexOf("false") < 0))
            {
                compl = (compl + ",0,false,true");
            }
            // The base preparation always runs as MUST_BE_FILLED, whatever complType the caller
            // passed.
            base.Prepare(compl, COMPL_TYPE.MUST_BE_FILLED);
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
                // Any failure in the generic character check, of whatever exception type, becomes
                // a false result and leaves brabevexObj unchanged.
                this.ValidateChrStream(keyValue, BRABEVEX_STREAM_TYPE.GENERIC);
            }
            catch 
            {
                return false;
            }
            // The stored value is assigned only after validation succeeds, so a rejected value
            // never replaces the current one.
            brabevexObj = Convert.ToString(keyValue);
            return true;
        }
    }
}
