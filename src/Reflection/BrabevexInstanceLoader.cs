using Brabevex.Context;

namespace Brabevex.Reflection
{
    /// <summary>
    /// Instance loader of a thread; like BrabevexTypeLoader, a BrabevexObject on the thread
    /// context.
    /// </summary>
    public class BrabevexInstanceLoader : BrabevexObject
    {
        public BrabevexInstanceLoader(BrabevexThreadContext thread)
            : base(thread)
        { }
    }
}
