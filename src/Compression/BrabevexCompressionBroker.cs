using System;
using System.Data;
using System.IO;
using System.IO.Compression;

namespace Brabevex.Compression
{
    /// <summary>
    /// Turns the compressed text that the resource web service answers back into its DataSet.
    /// </summary>
    public class BrabevexCompressionBroker
    {
        /// <summary>
        /// Reads a DataSet from its XML with schema, gzip-compressed and base64-encoded.
        /// </summary>
        public static DataSet UnZipDataSet(string zipped)
        {
            DataSet dataSet = new DataSet();
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(zipped)))
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Decompress))
            {
                dataSet.ReadXml(gz, XmlReadMode.ReadSchema);
            }
            return dataSet;
        }
    }
}
