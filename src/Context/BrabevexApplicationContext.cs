namespace Brabevex.Context
{
    using System;
    using System.Globalization;
    using System.IO;
    
    /// <summary>
    /// The BrabevexApplicationContext object provides all the necessary information for the execution in the environment of the BrabevexAppDomain object.
    /// </summary>
    public class BrabevexApplicationContext : IDisposable
    {
        private int brabevexRequestType;
        
        private string brabevexAppUrl;
        
        private int brabevexAppId;
        
        private string brabevexAppName;
        
        private string brabevexAppSpc;
        
        private string brabevexAppLabel;
        
        private string brabevexAppAsm;
        
        private string brabevexAppCulture;
        
        private string brabevexAppTitleCompl;
        
        private string brabevexAppClCVersion;
        
        private string brabevexAppCtrl;
        
        private char brabevexDirSep;
        
        private string brabevexEPcUrl;
        
        private int brabevexSelTopLimit;
        
        private string brabevexResPath;
        
        private string brabevexObjServerUrl;
        
        private int brabevexTimeout;
        
        private int brabevexSchLimit;
        
        private bool brabevexADIntegrated;
        
        private bool brabevexDbLog;
        
        ///<summary>
        /// Constructor of the BrabevexApplicationContext object.
        ///</summary>
        ///<remarks>You should never call this constructor; it is an internal constructor of the Brabevex product. 
        ///<para>If you want to use this class for certain, you should go through the <see cref="Brabevex.Context.BrabevexAppDomain"/> object.</para></remarks>
        public BrabevexApplicationContext()
        {
            // The string fields start as "" rather than null, because the path getters below call
            // Length on them directly.
            brabevexAppUrl = "";
            brabevexAppId = 0;
            brabevexAppName = "";
            brabevexAppSpc = "";
            brabevexAppLabel = "";
            brabevexAppAsm = "";
            // The culture name is fixed from the thread's culture when the context is created.
            // Later changes to the thread's culture do not affect it.
            brabevexAppCulture = CultureInfo.CurrentCulture.Name;
            brabevexAppTitleCompl = "";
            brabevexAppClCVersion = "";
            brabevexAppCtrl = "";
            // The request type defaults to 1, the select limit to 200, the scheduler limit to 50
            // and the timeout to -1.
            brabevexRequestType = 1;
            // The default separator is the platform's. Paths built by the getters below use
            // DIR_SEP, which can be overridden.
            brabevexDirSep = Path.DirectorySeparatorChar;
            brabevexEPcUrl = "";
            brabevexSelTopLimit = 200;
            brabevexResPath = "";
            brabevexObjServerUrl = "";
            brabevexTimeout = -1;
            brabevexSchLimit = 50;
            brabevexADIntegrated = false;
            brabevexDbLog = false;
        }
        
        /// <summary>
        /// Destructor of the BrabevexApplicationContext object.
        /// </summary>
        ~BrabevexApplicationContext()
        {
            // There are no owned resources. Dispose only suppresses finalization.
            Dispose();
        }
        
        /// <summary>
        /// Disposal method of the BrabevexApplicationContext object.
        /// </summary>
        /// <remarks>You should never call this method; it is an internal method of the Brabevex product.</remarks>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Access to the request type.
        /// </summary>
        public int RequestType
        {
            get
            {
                return brabevexRequestType;
            }
            set
            {
                brabevexRequestType = value;
            }
        }
        
        /// <summary>
        /// Access to the full path of the event processing.
        /// </summary>
        public string FullEventProcessingPath
        {
            get
            {
                // The fallback chain is: event processing URL, then the app path, then the base
                // directory.
                if ((brabevexEPcUrl.Length > 0))
                {
                    return brabevexEPcUrl;
                }
                else
                {
                    return FullAppPath;
                }
            }
            set
            {
                // Assigning null makes the Length checks in this getter and in
                // UseRemoteServerTiers throw.
                brabevexEPcUrl = value;
            }
        }
        
        /// <summary>
        /// Access to the full path of the object server.
        /// </summary>
        public string FullObjectServerUrl
        {
            get
            {
                // The object server falls back to the event processing path, and through it to the
                // app path.
                if ((brabevexObjServerUrl.Length > 0))
                {
                    return brabevexObjServerUrl;
                }
                else
                {
                    return FullEventProcessingPath;
                }
            }
            set
            {
                brabevexObjServerUrl = value;
            }
        }
        
        /// <summary>
        /// Indicates if we are using remote client tiers.
        /// </summary>
        public bool UseRemoteClientTiers
        {
            get
            {
                string fullPath = FullAppPath;
                // The check is a case-insensitive scheme prefix on the resolved app path. A local
                // base directory therefore always gives false.
                if ((fullPath.StartsWith("HTTP://", StringComparison.OrdinalIgnoreCase) 
                            || fullPath.StartsWith("HTTPS://", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Indicates if we are using remote server tiers.
        /// </summary>
        public bool UseRemoteServerTiers
        {
            get
            {
                // Setting an event processing URL alone is enough to count as remote server tiers,
                // even when the app path is local.
                if ((brabevexEPcUrl.Length > 0))
                {
                    return true;
                }
                else
                {
                    return UseRemoteClientTiers;
                }
            }
        }
        
        /// <summary>
        /// Access to the directory separator character.
        /// </summary>
        public char DIR_SEP
        {
            get
            {
                return brabevexDirSep;
            }
            set
            {
                brabevexDirSep = value;
            }
        }
        
                /// <summary>
        /// Application url.
        /// </summary>
        public string AppUrl
		{
			get 
			{
				return brabevexAppUrl;
			}
			set
			{
				brabevexAppUrl = value;
			}
		}

        /// <summary>
        /// referenced security id in the application
        /// </summary>
        public int AppId 
        {
            get
            {
                return brabevexAppId;
            }
            set
            {
                brabevexAppId = value;
            }
        }
        
        /// <summary>
        /// Referenced security name in the application
        /// </summary>
        public string AppName
        {
            get
            {
                return brabevexAppName;
            }
            set
            {
                brabevexAppName = value;
            }
        }
        
        /// <summary>
        /// Title information for the window of browser.
        /// </summary>
        public string AppTitleComplement
        {
            get
            {
                return brabevexAppTitleCompl;
            }
            set
            {
                brabevexAppTitleCompl = value;
            }
        }
        
        /// <summary>
        /// Access to the spc reference object specified in the application
        /// </summary>
        public string AppSpc
        {
            get
            {
                return brabevexAppSpc;
            }
            set
            {
                brabevexAppSpc = value;
            }
        }

        /// <summary>
        /// Access to the label reference object specified in the application
        /// </summary>
        public string AppLabel
        {
            get
            {
                return brabevexAppLabel;
            }
            set
            {
                brabevexAppLabel = value;
            }
        }
        
        /// <summary>
        /// Access to the assembly referenced object specified in the application
        /// </summary>
        public string AppAsm
        {
            get
            {
                return brabevexAppAsm;
            }
            set
            {
                brabevexAppAsm = value;
            }
        }
        
        /// <summary>
        /// Access to the culture used on the current thread.
        /// </summary>
        public string AppCulture
        {
            get
            {
                return brabevexAppCulture;
            }
            set
            {
                brabevexAppCulture = value;
            }
        }
        
        /// <summary>
        /// Access to the version of the client side framework MO(C).
        /// </summary>
        public string AppClCVersion
        {
            get
            {
                return brabevexAppClCVersion;
            }
            set
            {
                brabevexAppClCVersion = value;
            }
        }

        /// <summary>
        /// Access to the application control information.
        /// </summary>
        public string AppControl
        {
            get
            {
                return brabevexAppCtrl;
            }
            set
            {
                brabevexAppCtrl = value;
            }
        }
        
        /// <summary>
        /// Access to the full path of the application.
        /// </summary>
        public string FullAppPath
        {
            get
            {
                // An empty AppUrl falls back to the process base directory, so all the derived
                // paths become local file paths.
                if ((brabevexAppUrl.Length > 0))
                {
                    return brabevexAppUrl;
                }
                else
                {
                    return AppDomain.CurrentDomain.BaseDirectory;
                }
            }
        }
        
        /// <summary>
        /// Access to the full path of the server.
        /// </summary>
        public string FullServerPath
        {
            get
            {
                // No separator is inserted before "bin", so FullAppPath must end with a separator.
                // For example "C:\app\" gives "C:\app\bin\".
                return FullAppPath + "bin" + DIR_SEP;
            }
        }
        
        /// <summary>
        /// Access to the path of the resources.
        /// </summary>
        public string ResPath
        {
            get
            {
                return brabevexResPath;
            }
            set
            {
                brabevexResPath = value;
            }
        }
        
        /// <summary>
        /// Access to the full path of the resources.
        /// </summary>
        public string FullResPath
        {
            get
            {
                // ResPath is placed between bin and Resx without a separator being added. For
                // example, with ResPath "X\" the result is "...bin\X\Resx\".
                return FullServerPath + brabevexResPath + "Resx" + DIR_SEP;
            }
        }
        
        /// <summary>
        /// Access to the full path of the reports.
        /// </summary>
        public string FullOnlineRptExpPath
        {
            get
            {
                return FullAppPath + "Report" + DIR_SEP;
            }
        }
        
        /// <summary>
        /// Access to the full path of the skin.
        /// </summary>
        public string FullSkinPath
        {
            get
            {
                return FullServerPath + "Skin" + DIR_SEP;
            }
        }
        
        /// <summary>
        /// Access to the top query limit.
        /// </summary>
        public int SelTopLimit
        {
            get
            {
                return brabevexSelTopLimit;
            }
            set
            {
                brabevexSelTopLimit = value;
            }
        }
        
        /// <summary>
        /// Access to the connection timeout.
        /// </summary>
        public int Timeout
        {
            get
            {
                return brabevexTimeout;
            }
            set
            {
                brabevexTimeout = value;
            }
        }
        
        /// <summary>
        /// Access to the Scheduler query limit.
        /// </summary>
        public int SchedulerLimit
        {
            get
            {
                return brabevexSchLimit;
            }
            set
            {
                brabevexSchLimit = value;
            }
        }
        
        /// <summary>
        /// Brabevex Active Directory integration.
        /// </summary>
        public bool ADIntegrated
        {
            get
            {
                return brabevexADIntegrated;
            }
            set
            {
                brabevexADIntegrated = value;
            }
        }
        
        /// <summary>
        /// Enable use of default logging mechanism from ADO.NET (MS applications).
        /// </summary>
        public bool DBLog
        {
            get
            {
                return brabevexDbLog;
            }
            set
            {
                brabevexDbLog = value;
            }
        }
    }
}
