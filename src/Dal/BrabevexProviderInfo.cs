namespace Brabevex.Dal.Ado
{
    /// <summary>
    /// Names the provider class that BrabevexTypeLoader.GetProviderType loads.
    /// </summary>
    public class BrabevexProviderInfo
    {
        private string brabevexAssemblyName = "";
        private string brabevexNameSpace = "";
        private string brabevexClassName = "";

        /// <summary>
        /// Assembly file name, without ".dll".
        /// </summary>
        public string AssemblyName
        {
            get { return brabevexAssemblyName; }
            set { brabevexAssemblyName = value; }
        }

        public string NameSpace
        {
            get { return brabevexNameSpace; }
            set { brabevexNameSpace = value; }
        }

        public string ClassName
        {
            get { return brabevexClassName; }
            set { brabevexClassName = value; }
        }
    }
}
