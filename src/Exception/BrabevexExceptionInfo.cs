using Brabevex.Resource;

namespace Brabevex.Exception
{
    /// <summary>
    /// Holds the last coded error raised on a thread: its number, the text read from the named
    /// resource under that number, and its complement.
    /// </summary>
    public class BrabevexExceptionInfo
    {
        private BrabevexResource brabevexResourceManager;
        private int brabevexNumber = 0;
        private string brabevexDescription = "";
        private string brabevexDescCompl = "";
        private System.Exception brabevexSException = null;

        /// <summary>
        /// True while a Raise reads its text. Reading it can load the resource provider, whose
        /// failure raises again on this thread; that inner error is not recorded.
        /// </summary>
        private bool brabevexRaising = false;

        public BrabevexExceptionInfo(BrabevexResource resourceManager)
        {
            brabevexResourceManager = resourceManager;
        }

        public void Dispose()
        {
            brabevexResourceManager = null;
            brabevexSException = null;
        }

        /// <summary>
        /// Number of the last error raised; 0 until an error is raised.
        /// </summary>
        public int Number
        {
            get { return brabevexNumber; }
        }

        /// <summary>
        /// Text of the last error, read from its resource.
        /// </summary>
        public string Description
        {
            get { return brabevexDescription; }
        }

        /// <summary>
        /// The description, then " - " and the complement when there is one.
        /// </summary>
        public string FullDescription
        {
            get { return GetFullDescription(brabevexDescription, brabevexDescCompl); }
        }

        /// <summary>
        /// Exception that goes with the last error.
        /// </summary>
        public System.Exception SException
        {
            get { return brabevexSException; }
            set { brabevexSException = value; }
        }

        public static string GetFullDescription(string description, string descCompl)
        {
            if ((descCompl != null) && (descCompl.Length > 0))
            {
                return description + " - " + descCompl;
            }
            return description;
        }

        public void Raise(string resName, int number)
        {
            Raise(resName, number, "", "", null);
        }

        public void Raise(string resName, int number, string descCompl)
        {
            Raise(resName, number, "", descCompl, null);
        }

        /// <summary>
        /// Records the error with the exception, whose message becomes the complement.
        /// </summary>
        public void Raise(string resName, int number, System.Exception e)
        {
            Raise(resName, number, "", e.Message, e);
        }

        /// <summary>
        /// Records the error; description is the text used when the resource has no such key.
        /// </summary>
        public void Raise(string resName, int number, string description, string descCompl)
        {
            Raise(resName, number, description, descCompl, null);
        }

        /// <summary>
        /// Records the error with its exception. The values between descCompl and e, and the last
        /// flag, are taken from callers that pass them and are not used.
        /// </summary>
        public void Raise(string resName, int number, string description, string descCompl,
            string extraText, object extraValue1, object extraValue2, object extraValue3,
            string extraName, int extraNumber, System.Exception e, bool extraFlag)
        {
            Raise(resName, number, description, descCompl, e);
        }

        private void Raise(string resName, int number, string description, string descCompl, System.Exception e)
        {
            if (brabevexRaising)
            {
                return;
            }

            string comment = "";
            bool descFounded = false;

            brabevexNumber = number;
            brabevexSException = e;
            brabevexRaising = true;
            brabevexResourceManager.GetValue(resName, number.ToString(), ref description,
                ref descCompl, ref comment, ref descFounded);
            brabevexRaising = false;
            brabevexDescription = description;
            brabevexDescCompl = descCompl;
        }
    }
}
