namespace Brabevex.Context
{
    using System;
    using Brabevex.Dto;
    using Brabevex.Exception;
    using Brabevex.Collections;
    using Brabevex.Reflection;
    using Brabevex.Resource;
    
    /// <summary>
    /// The BrabevexThreadContext object provides all the necessary information for the execution of the thread.
    /// </summary>
    public class BrabevexThreadContext : IDisposable
    {
        /// <summary>
        /// A single context per thread owns the loaders, the resource manager and the exception
        /// objects below. Dispose releases them in a fixed order.
        /// </summary>
        private BrabevexSessionContext brabevexSession;
        
        private BrabevexExceptionInfo brabevexExc;
        
        private BrabevexResource brabevexResourceManager;
        
        private BrabevexExceptionSet brabevexExcSet;
        
        private BrabevexTypeLoader brabevexTypeLoader;
        
        private BrabevexInstanceLoader brabevexInstanceLoader;
        
        private BrabevexHashTable brabevexCustomValue;
        
        private BrabevexCache brabevexCache;
        
        private BrabevexExecutionInfo brabevexExecutionInfo;
        
        ///<summary>
        /// Constructor of the BrabevexThreadContext object.
        ///</summary>
        ///<param name="session">Object with the information of a unit.</param>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product. 
        ///<para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexThreadContext(BrabevexSessionContext session)
        {
            brabevexSession = session;
            // The loaders are created before the resource manager because the resource manager's
            // constructor takes the type loader.
            brabevexTypeLoader = new BrabevexTypeLoader(this);
            brabevexInstanceLoader = new BrabevexInstanceLoader(this);
            // The exception objects are chained: the exception info takes the resource manager,
            // and the exception set takes the info. The construction order must follow this chain.
            brabevexResourceManager = new BrabevexResource(brabevexSession, brabevexTypeLoader);
            brabevexExc = new BrabevexExceptionInfo(brabevexResourceManager);
            brabevexExcSet = new BrabevexExceptionSet(brabevexExc);
            // The initial capacity is 20. The table is replaced wholesale through the CustomValue
            // setter and is not disposed here.
            brabevexCustomValue = new BrabevexHashTable(20);
            brabevexCache = new BrabevexCache();
            brabevexExecutionInfo = new BrabevexExecutionInfo();
        }
        
        /// <summary>
        /// Destructor of the BrabevexThreadContext object.
        /// </summary>
        ~BrabevexThreadContext()
        {
            // The finalizer runs the same Dispose logic. The null checks there make a repeated
            // call harmless.
            Dispose();
        }
        
        /// <summary>
        /// Disposal method of the BrabevexThreadContext object.
        /// </summary>
        /// <remarks>You should never call this method; it is an internal method of the Brabevex product.</remarks>
        public virtual void Dispose()
        {
            // The session is only dereferenced here, not disposed, because it is passed in by the
            // caller.
            brabevexSession = null;
            if ((brabevexResourceManager != null))
            {
                // After Dispose each owned member is null, so code that reads the properties after
                // disposal gets null.
                brabevexResourceManager.Dispose();
                brabevexResourceManager = null;
            }
            if ((brabevexExc != null))
            {
                brabevexExc.Dispose();
                brabevexExc = null;
            }
            if ((brabevexExcSet != null))
            {
                brabevexExcSet.Dispose();
                brabevexExcSet = null;
            }
            if ((brabevexTypeLoader != null))
            {
                brabevexTypeLoader.Dispose();
                brabevexTypeLoader = null;
            }
            if ((brabevexInstanceLoader != null))
            {
                brabevexInstanceLoader.Dispose();
                brabevexInstanceLoader = null;
            }
            if ((brabevexCache != null))
            {
                // Only the cache is disposed with an argument (true). The other members use a
                // parameterless Dispose.
                brabevexCache.Dispose(true);
                brabevexCache = null;
            }
            // Finalization is suppressed after an explicit Dispose, so the cleanup does not run a
            // second time.
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Reference to the BrabevexSessionContext object of this instance.
        /// </summary>
        public BrabevexSessionContext Session
        {
            // Session and SessionContext return the same field.
            get
            {
                return brabevexSession;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexSessionContext object of this instance.
        /// </summary>
        public BrabevexSessionContext SessionContext
        {
            get
            {
                return brabevexSession;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexResource object (the resource manager) of this instance.
        /// </summary>
        public BrabevexResource ResourceManager
        {
            get
            {
                return brabevexResourceManager;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexExceptionInfo object of this instance.
        /// </summary>
        public BrabevexExceptionInfo Exception
        {
            get
            {
                return brabevexExc;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexExceptionSet object of this instance.
        /// </summary>
        public BrabevexExceptionSet ExceptionSet
        {
            get
            {
                return brabevexExcSet;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexTypeLoader object of this instance.
        /// </summary>
        public BrabevexTypeLoader TypeLoader
        {
            get
            {
                return brabevexTypeLoader;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexInstanceLoader object of this instance.
        /// </summary>
        public BrabevexInstanceLoader InstanceLoader
        {
            get
            {
                return brabevexInstanceLoader;
            }
        }
        
        /// <summary>
        /// Reference to the BrabevexHashTable object of this instance that can be used to pass application values from an app event to a stored procedure.
        /// </summary>
        public BrabevexHashTable CustomValue
        {
            get
            {
                return brabevexCustomValue;
            }
            // Replacing the table drops any values already stored for the thread.
            set
            {
                brabevexCustomValue = value;
            }
        }
        
        /// <summary>
        /// A reference to the BrabevexCache object of this instance.
        /// </summary>
        public BrabevexCache Cache
        {
            get
            {
                return brabevexCache;
            }
        }
        
        /// <summary>
        /// A reference to the BrabevexExecutionInfo object of this instance.
        /// </summary>
        public BrabevexExecutionInfo ExecutionInfo
        {
            get
            {
                return brabevexExecutionInfo;
            }
        }
    }
}
