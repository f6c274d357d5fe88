namespace Brabevex.Primitive
{
    using System;
    using Brabevex.Context;
    using Brabevex;
    
    /// <summary>
    /// The BrabevexIP object provides means to represent and execute operations with a IP value, you can access this object from the ip reference (a global type) in the BRABEVEX.NET Message Language.
    /// </summary>
    public class BrabevexIP : BrabevexWord
    {
        /// <summary>
        /// Constructor of the BrabevexIP object.
        /// </summary>
        /// <param name="thread">Object with the execution information of a thread.</param>
        /// <remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexIP(BrabevexThreadContext thread) : 
                this("", true, thread)
        {
        }
        
        /// <summary>
        /// Constructor of the BrabevexIP object. <p></p>This constructor is used by the <see cref="Brabevex.Context.BrabevexAppDomain"/> object to cache prepared *.Gtypes native compiled.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="prepareUse">For some objects, there is a duality between preparing a type to use as a generic domain or to use as a field, a memory variable, and others. For these objects, this flag could be informed in the cases that they need to be prepared to use as a generic domain.</param>
        /// <param name="thread">Object with the execution information of a thread.</param>
        /// <remarks>You should never call this constructor; it is an internal constructor of the Brabevex product.
        /// <para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexIP(string compl, bool prepareUse, BrabevexThreadContext thread) : 
                base(compl, false, thread)
        {
            // An ip takes no compl of its own. The public single-argument constructor passes "" so
            // that the MUST_BE_NULL check passes.
            if (prepareUse)
            {
                this.Prepare(compl, COMPL_TYPE.MUST_BE_NULL);
            }
        }
        
        /// <summary>
        /// Method to prepare the object instance.
        /// </summary>
        /// <param name="compl">Structure that represents the maximum length to allow.</param>
        /// <param name="complType">Flag that identifies if the compl argument is mandatory or not. This information is based on the nature of each Gtype type. </param>
        /// <remarks>As mentioned in the constructor documentation, the creation of a Brabevex object caches your reference for maximum performance. For technical reasons, the constructor is separated from the prepare method, and should be called internally by the Brabevex to create a generic instance of the type.
        /// After creating the object, you can prepare it for use through this method and internal use in the Brabevex structure, as it converts the structure of the compl to the internal compl needed to implement the Gtype object. Additionally, it checks the validity of the informed structure.</remarks>
        protected void Prepare(string compl, COMPL_TYPE complType)
        {
            // This rejects any compl the caller supplies. The fixed "V,50" below is what actually
            // sets the length.
            this.ValidateCompl(compl, complType);
            base.Prepare("V,50", COMPL_TYPE.MUST_BE_FILLED);
        }
        
        /// <summary>
        /// Function to determine how to handle a variable before assigning a value of this Gtype type to it.
        /// </summary>
        /// <param name="keyValue">Value that will be assigned.</param>
        /// <returns>Returns true when the entry arguments are correct, such as delimitation and type, otherwise returns false.</returns>
        /// <remarks>This method also verifies if the value to assign contains information such as the maximum size allowed and type.</remarks>
        public override bool Exists(object keyValue)
        {
            string[] ipArray;
            try
            {
                // Splitting with a limit of 4 keeps any extra dots in the last part. "1.2.3.4.5"
                // gives "4.5" as the fourth part, which the integer check then rejects. Fewer than
                // four parts makes the indexing below throw.
                ipArray = Convert.ToString(keyValue).Split(".".ToCharArray(), 4);
                // Each octet is checked as an integer first, so ValidateIPRange only converts text
                // that has already passed the number check.
                this.ValidateNumber(ipArray[0], BRABEVEX_NUMBER_TYPE.INTEGER);
                ValidateIPRange(ipArray[0]);
                this.ValidateNumber(ipArray[1], BRABEVEX_NUMBER_TYPE.INTEGER);
                ValidateIPRange(ipArray[1]);
                this.ValidateNumber(ipArray[2], BRABEVEX_NUMBER_TYPE.INTEGER);
                ValidateIPRange(ipArray[2]);
                this.ValidateNumber(ipArray[3], BRABEVEX_NUMBER_TYPE.INTEGER);
                ValidateIPRange(ipArray[3]);                
            }
            catch (System.Exception e)
            {
                // Brabevex exceptions are raised as they are. Any other exception, such as an index
                // error from a short address, is wrapped as BrabevexInvalidFormatException so that
                // both cases report message 43.
                if (e is BrabevexException)
                {
                    Thread.Exception.Raise("BrabevexGn", 43, e);
                }
                else
                {
                    Thread.Exception.Raise("BrabevexGn", 43, new BrabevexInvalidFormatException(e.Message, e));
                }
                return false;
            }
            // The address is stored only after every part has passed, so a rejected value never
            // replaces the current one.
            brabevexObj = Convert.ToString(keyValue);
            return true; 
        }
        
        /// <summary>
        /// Function to validation range in a number of IP.
        /// </summary>
        /// <param name="vl">Value that will be Validated.</param>
        /// <remarks>This method Validate range of figures.</remarks>
        public static void ValidateIPRange(string vl)
        {
            // Each part must lie between 0 and 255 inclusive. For example "256" throws and "0"
            // passes.
            int number = Convert.ToInt32(vl);
            if ((number < 0) || (number > 255))
                throw new BrabevexInvalidFormatException("Invalid Range");
        }
    }
}
