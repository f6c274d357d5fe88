using System.Data;

namespace Brabevex.EVLADEX.Server
{
    /// <summary>
    /// Resource provider that BrabevexResource loads and asks for the values of a resource.
    /// </summary>
    public interface IBrabevexResourceSv
    {
        /// <summary>
        /// Returns a DataSet whose first table holds the columns name, value and comment, or null
        /// when the resource does not exist.
        /// </summary>
        DataSet GetValuesSet(string resName, string culture);
    }
}
