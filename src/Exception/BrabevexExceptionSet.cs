namespace Brabevex.Exception
{
    /// <summary>
    /// Set of the coded errors of a thread, kept on its BrabevexExceptionInfo.
    /// </summary>
    public class BrabevexExceptionSet
    {
        private BrabevexExceptionInfo brabevexExc;

        public BrabevexExceptionSet(BrabevexExceptionInfo exc)
        {
            brabevexExc = exc;
        }

        public void Dispose()
        {
            brabevexExc = null;
        }
    }
}
