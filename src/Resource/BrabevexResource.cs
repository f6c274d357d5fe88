/*
 * Looks up localized string values by resource name and key, caching one DataTable per resource
 * and culture in a DataSet. Every GetValue overload funnels into the private GetValue, which calls
 * FillResourceSet to load the table when it is missing and then selects the row whose name column
 * matches the key. FillResourceSet gets the table either from a remote web service, unzipping the
 * DataSet it returns, or from a provider type loaded through the type loader, created once and
 * then reused. MoveTable renames the fetched table to the cache id and transfers it into the
 * cache. Errors on the lookup path do not propagate; their messages are appended to descCompl
 * instead.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Services;
using Brabevex;
using Brabevex.Reflection;
using Brabevex.Compression;
using Brabevex.Context;
using Brabevex.Resource;
using Brabevex.EVLADEX.Server;

namespace Brabevex.Resource
{
    /// <summary>
    /// Descripción breve de BrabevexResource.
    /// </summary>
    public class BrabevexResource
    {
        #region Atributos

        /// <summary>
        /// Cache of loaded tables, used by the overloads that don't take their own DataSet; it is
        /// created lazily on the first fill, and each table is named after its resource id.
        /// </summary>
        private DataSet brabevexRes;
        private BrabevexSessionContext brabevexSession;
        private BrabevexTypeLoader brabevexTypeLoader;
        /// <summary>
        /// Local provider, created lazily on the first non-remote fill and kept for later calls; it
        /// stays null when remote tiers are used or when creation fails.
        /// </summary>
        private IBrabevexResourceSv brabevexSvProvider;

        #endregion // Atributos

        #region Constructor

        internal BrabevexResource(BrabevexSessionContext session, BrabevexTypeLoader typeLoader)
        {
            brabevexSession = session;
            brabevexTypeLoader = typeLoader;
            brabevexSvProvider = null;
        }

        #endregion // Constructor

        #region Destructor

        /// <summary>
        /// Releases the cached DataSet and drops every reference; the finalizer also runs this, and
        /// afterwards any fill that needs the session ends up as a message in descCompl.
        /// </summary>
        internal void Dispose()
        {
            if (brabevexRes != null)
            {
                brabevexRes.Dispose();
                brabevexRes = null;
            }
            brabevexSession = null;
            brabevexTypeLoader = null;
            brabevexSvProvider = null;
            GC.SuppressFinalize(this); // Refuerzo
        }

        ~BrabevexResource()
        {
            Dispose();
        }

        #endregion // Destructor

        #region Propiedades

        public IBrabevexResourceSv ResourceProvider
        {
            get { return brabevexSvProvider; }
        }

        #endregion // Propiedades

        /// <summary>Obtiene el String correspondiente a un valor.</summary>
        /// <param name="resName">Nombre del recurso</param>
        /// <param name="key">Clave del valor</param>
        /// <returns>Valor obtenido</returns>
        public string GetValue(string resName, string key)
        {
            // Uses the thread's current culture name, so for "es-AR" the table is cached under
            // resName + ".es-AR".
            return GetValue(resName, key, Thread.CurrentThread.CurrentCulture.Name);
        }

		/// <summary>Obtiene el String correspondiente a un valor.</summary>
		/// <param name="resName">Nombre del recurso</param>
		/// <param name="key">Clave del valor</param>
		/// <param name="cultureId">Identificador de la Cultura</param>
		/// <returns>Valor obtenido</returns>
		public string GetValue(string resName, string key, string cultureId)
		{
			// Reads from and fills the shared cache field.
			return GetValue(resName, key, cultureId, ref brabevexRes);
		}
        
        /// <summary>Obtiene el String correspondiente a un valor.</summary>
        /// <param name="resName">Nombre del recurso</param>
        /// <param name="key">Clave del valor</param>
        /// <param name="cultureId">Identificador de la Cultura</param>
        /// <returns>Valor obtenido</returns>
        public string GetValue(string resName, string key, string cultureId, ref DataSet resSet)
        {
            string value = "";
            string comment = "";
            string descCompl = "";
            bool descFounded = false;

            // Passing true fixes the culture to cultureId instead of using the session's user
            // culture.
            GetValue(resName, key, true, cultureId, ref value, ref descCompl, ref comment, ref descFounded, ref resSet);
            return value;
        }

        /// <summary>Obtiene el String correspondiente a un valor.</summary>
        /// <param name="resName">Nombre del recurso</param>
        /// <param name="key">Clave del valor</param>
        /// <param name="description">Valor a obtener/obtenido</param>
        /// <param name="descCompl">Descripción complementaria de la operación</param>
        /// <param name="comment">Comentario</param>
        /// <param name="descFounded">Indica si la clave existe</param>
        public void GetValue(string resName, string key, ref string description,
            ref string descCompl, ref string comment, ref bool descFounded)
        {
            // fixedCulture is false with an empty culture id, so the session's UserCulture drives
            // the fetch and the table is cached under the bare resName.
            GetValue(resName, key, false, "", ref description, ref descCompl, ref comment, ref descFounded);
        }

        internal void GetValue(string resName, string key, bool fixedCulture, string cultureId,
            ref string description, ref string descCompl, ref string comment, ref bool descFounded)
        {
            GetValue(resName, key, fixedCulture, cultureId, ref description, ref descCompl, ref comment, 
                ref descFounded, ref brabevexRes);
        }

        private void GetValue(string resName, string key, bool fixedCulture, string cultureId, 
            ref string description, ref string descCompl, ref string comment, ref bool descFounded,
            ref DataSet resSet)
        {
            // Defaults are set before anything can fail, so a miss or an exception leaves
            // descFounded false and a not-found text that embeds the incoming description, e.g.
            // "Resource/Number Errors/42 not found (...)".
            descFounded = false;
            description = "Resource/Number " + resName + "/" + key + " not found (" + description + ")";
            comment = "";

            try
            {
                string resId;
                DataRow[] rows;

                FillResourceSet(resName, fixedCulture, cultureId, ref resSet, out resId, ref descCompl);

                if ((resSet != null) && resSet.Tables.Contains(resId))
                {
                    // Single quotes in the key are doubled for the DataTable filter expression, so
                    // O'Neil becomes 'O''Neil'; a null key is matched against name ''.
                    rows = resSet.Tables[resId].Select("name = '" + (key ?? "").Replace("'", "''") + "'");
                    if (rows.Length > 0)
                    {
                        // When a key repeats, only the first matching row is used.
                        description = Convert.ToString(rows[0]["value"]);
                        comment = Convert.ToString(rows[0]["comment"]);
                        descFounded = true;
                    }
                    rows = null;
                }
            }
            catch (System.Exception e)
            {
                // The exception is swallowed and its message appended to descCompl, leaving the
                // not-found defaults in place.
                descCompl += e.Message;
            }
        }

        /// <summary>Obtiene un DataSet.</summary>
        /// <param name="resName">Nombre del recurso</param>
        /// <returns>Conjunto de Datos</returns>
        public DataSet GetResourceSet(string resName)
        {
            return GetResourceSet(resName, Thread.CurrentThread.CurrentCulture.Name);
        }

        /// <summary>Obtiene un DataSet.</summary>
        /// <param name="resName">Nombre del recurso</param>
        /// <param name="cultureId">Identificador de la Cultura</param>
        /// <returns>Conjunto de Datos</returns>
        public DataSet GetResourceSet(string resName, string cultureId)
        {
            // A fresh DataSet on every call, so this overload never reads or fills the shared
            // cache and always fetches.
            DataSet resSet = null;
            string resId;
            string descCompl = "";

            // Any error text goes into descCompl, which is discarded here, so on failure the
            // caller gets a DataSet without the table.
            FillResourceSet(resName, true, cultureId, ref resSet, out resId, ref descCompl);

            return resSet;
        }

        private void FillResourceSet(string resName, bool fixedCulture, string cultureId, 
            ref DataSet resSet, out string resId, ref string descCompl)
        {
            // resId defaults to resName; only a fixed, non-empty culture adds the suffix, so
            // "Menu" with "en-US" is cached as "Menu.en-US".
            resId = resName;
            try
            {
                if (resSet == null)
                {
                    resSet = new DataSet("BrabevexResources");
                }

                string culture;
                if (fixedCulture)
                {
                    culture = cultureId;
                    if (cultureId.Length > 0)
                    {
                        resId = resName + "." + cultureId;
                    }
                }
                else
                {
                    // Without a fixed culture the session's user culture is fetched, yet the table
                    // keeps the bare resName as its id.
                    culture = brabevexSession.UserCulture;
                }

                // A table already present under resId is never fetched again.
                if (!resSet.Tables.Contains(resId))
                {
                    if (brabevexSession.Application.UseRemoteServerTiers)
                    {
                        DataSet mySet;
                        localhost.BrabevexResourceSv resSv = new localhost.BrabevexResourceSv();
                        if (brabevexSession.Proxy != null)
                        {
                            resSv.Proxy = brabevexSession.Proxy.WebProxy;
                            resSv.PreAuthenticate = true;
                        }
                        // The service address comes from the application's event-processing path;
                        // the 30000 ms timeout is 30 seconds.
                        resSv.Url = brabevexSession.Application.FullEventProcessingPath + "BrabevexResourceSv.asmx";
                        resSv.Timeout = 30000;
                        // The service returns compressed data, which is unzipped into a DataSet
                        // before its table is moved.
                        mySet = BrabevexCompressionBroker.UnZipDataSet(resSv.GetValuesSet(resName, culture));
                        resSv.Dispose();
                        resSv = null;
                        MoveTable(ref mySet, resSet, resId);
                    }
                    else
                    {
                        string assemblyName;
                        Type servType;
                        object[] myArgs;
                        DataSet tmpSet;

                        // The provider is built only once, and its constructor receives the
                        // culture of that first fill; later fills pass their own culture to
                        // GetValuesSet.
                        if (brabevexSvProvider == null)
                        {
                            myArgs = new object[] { culture, brabevexSession.Application.FullResPath };

                            assemblyName = "Brabevex.Server.Resource.BrabevexResource";

                            try
                            {
                                servType = brabevexTypeLoader.GetProviderType(
                                    "Brabevex.Server.Resource",
                                    "Brabevex.Server.Resource",
                                    "BrabevexResource",
                                    1);
                                // The as cast yields null when the created object does not
                                // implement IBrabevexResourceSv, so the null check below then
                                // skips the fetch.
                                brabevexSvProvider = Activator.CreateInstance(servType, myArgs) as IBrabevexResourceSv;
                            }
                            catch
                            {
                                // On failure a note is appended and the provider stays null, so
                                // the next non-remote fill tries to create it again.
                                descCompl = descCompl + " Provider (" + assemblyName + ") not found.";
                            }
                        }

                        if (brabevexSvProvider != null)
                        {
                            tmpSet = brabevexSvProvider.GetValuesSet(resName, culture);
                            MoveTable(ref tmpSet, resSet, resId);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                descCompl += e.Message;
            }
        }

        /// <summary>
        /// Takes the source's first table, renames it to resId and transfers it; a DataTable cannot
        /// belong to two DataSets, so Remove must come before Add. The source is then disposed and
        /// the caller's reference set to null. Add would throw on a duplicate name, which the
        /// Contains check in FillResourceSet prevents.
        /// </summary>
        private void MoveTable(ref DataSet sourceSet, DataSet targetSet, string resId)
        {
            if (sourceSet != null)
            {
                DataTable dt = sourceSet.Tables[0];
                dt.TableName = resId;
                sourceSet.Tables.Remove(dt);
                targetSet.Tables.Add(dt);
                sourceSet.Dispose();
                sourceSet = null;
            }
        }
    }
}
