using System.Data;
using System.Xml;

using Brabevex.EVLADEX.Server;
using Brabevex.Localization;

namespace Brabevex.Server.Resource
{
    /// <summary>
    /// Server resource provider: reads the values of a resource from its .resx file under the
    /// resource path, the file of the most specific culture first.
    /// </summary>
    public class BrabevexResource : IBrabevexResourceSv
    {
        private string brabevexResPath;

        /// <summary>
        /// Constructor with the culture of the session and the resource path, which ends with a
        /// separator.
        /// </summary>
        public BrabevexResource(string culture, string resPath)
        {
            brabevexResPath = resPath;
        }

        /// <summary>
        /// Returns a DataSet whose table, named after the resource, has a row (name, value,
        /// comment) for each data entry of the file; null when there is no file.
        /// </summary>
        public DataSet GetValuesSet(string resName, string culture)
        {
            string fileName = BrabevexCulture.GetLocalizedFile(resName, brabevexResPath, culture, "resx");
            if (fileName.Length == 0)
            {
                return null;
            }

            XmlDocument resx = new XmlDocument();
            resx.Load(fileName);

            DataSet resSet = new DataSet("BrabevexResources");
            DataTable table = resSet.Tables.Add(resName);
            table.Columns.Add("name");
            table.Columns.Add("value");
            table.Columns.Add("comment");

            foreach (XmlElement data in resx.DocumentElement.SelectNodes("data"))
            {
                XmlNode value = data.SelectSingleNode("value");
                XmlNode comment = data.SelectSingleNode("comment");
                table.Rows.Add(data.GetAttribute("name"),
                    (value == null) ? "" : value.InnerText,
                    (comment == null) ? "" : comment.InnerText);
            }

            return resSet;
        }
    }
}
