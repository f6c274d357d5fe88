using System;

using Brabevex.Context;
using Brabevex.Primitive;

namespace Brabevex.Example
{
    /// <summary>
    /// Starts as a caller does, loads a few values into value types, one bad value, and reads one
    /// message text. Its one optional argument is the address of the resource web service, such
    /// as http://127.0.0.1:8085/; given it, the messages are read through that service.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            BrabevexSessionContext session = new BrabevexSessionContext();
            if (args.Length > 0)
            {
                session.Application.FullEventProcessingPath = args[0];
            }
            BrabevexThreadContext thread = new BrabevexThreadContext(session);

            Show(new BrabevexWord("V,20", thread), "hello");
            Show(new BrabevexNumber("V,10,2", thread), "1234.5");
            Show(new BrabevexDate(thread), "2024-03-05");
            Show(new BrabevexEMail(thread), "ana@example.org");

            try
            {
                new BrabevexWord("V,20", thread).Load("two words");
            }
            catch (BrabevexInvalidFormatException)
            {
                Console.WriteLine("bad value: error " + thread.Exception.Number + ": " + thread.Exception.FullDescription);
            }

            Console.WriteLine("message 8: " + thread.ResourceManager.GetValue("BrabevexGn", "8"));

            thread.Dispose();
            session.Dispose();
        }

        private static void Show(BrabevexValueType value, string text)
        {
            value.Load(text);
            Console.WriteLine(value.GetType().Name + ": PsFormat " + value.PsFormat() + ", EKey " + value.EKey);
        }
    }
}
