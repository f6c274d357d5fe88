// Stand-in for the resource web service BrabevexResourceSv.asmx, which this repository does not
// hold and which ASP.NET can't host here. It answers the SOAP 1.1 call GetValuesSet that the
// proxy localhost/BrabevexResourceSv.cs makes, reading the resource with the server provider
// Brabevex.Server.Resource.BrabevexResource over <base directory>/bin/Resx/, and returns the
// DataSet as its XML with schema, gzip-compressed and base64-encoded.
// Run: mono ResourceServer.exe http://127.0.0.1:8085/
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Xml;

namespace Brabevex.Stubs.ResourceServer
{
    public class Program
    {
        private const string BrabevexNamespace = "http://www.gardalix.com.br/BrabevexNetServer";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Listening on " + args[0]);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            // Only a POST to a path ending in /BrabevexResourceSv.asmx gets an answer here, and
            // every other request gets 404. ASP.NET, by contrast, answers a GET on an .asmx
            // address with a service help page, or with the WSDL description when ?wsdl is added.
            if ((context.Request.HttpMethod != "POST") || !context.Request.Url.AbsolutePath.EndsWith("/BrabevexResourceSv.asmx"))
            {
                context.Response.StatusCode = 404;
                return;
            }

            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("b", BrabevexNamespace);
            string resName = request.SelectSingleNode("/soap:Envelope/soap:Body/b:GetValuesSet/b:resName", ns).InnerText;
            XmlNode cultureNode = request.SelectSingleNode("/soap:Envelope/soap:Body/b:GetValuesSet/b:sessionCulture", ns);
            string culture = (cultureNode == null) ? "" : cultureNode.InnerText;

            string resPath = AppDomain.CurrentDomain.BaseDirectory + "bin" + Path.DirectorySeparatorChar + "Resx" + Path.DirectorySeparatorChar;
            DataSet resSet = new Brabevex.Server.Resource.BrabevexResource(culture, resPath).GetValuesSet(resName, culture);
            Console.WriteLine("GetValuesSet(" + resName + ", " + culture + ")" + ((resSet == null) ? ": not found" : ""));

            string body;
            if (resSet == null)
            {
                context.Response.StatusCode = 500;
                body = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Resource " + System.Security.SecurityElement.Escape(resName)
                    + " not found.</faultstring></soap:Fault>";
            }
            else
            {
                body = "<GetValuesSetResponse xmlns=\"" + BrabevexNamespace + "\"><GetValuesSetResult>"
                    + ZipDataSet(resSet) + "</GetValuesSetResult></GetValuesSetResponse>";
            }

            byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\""
                + SoapNamespace + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
        }

        /// <summary>
        /// The DataSet's XML with its schema, gzip-compressed and base64-encoded.
        /// </summary>
        private static string ZipDataSet(DataSet resSet)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    resSet.WriteXml(gz, XmlWriteMode.WriteSchema);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
