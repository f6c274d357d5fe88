/*
 * Holds one proxy's host, port and login, with a WebProxy built from them, and probes URLs over
 * HTTP to sort the outcome into a status. VerifyUrl sends a request through the configured proxy,
 * while VerifyUrlWithoutProxy keeps the request's default proxy but clears its credentials. Both
 * hand the request to VerifyHttp, which reads the response and passes any WebException to
 * GetHttpStatus. GetHttpStatus maps the exception to NORMAL, WEB_TIMEOUT or NEED_PROXY, or
 * rethrows it. FillProxySettings reads the system default proxy for a URL into a hash table under
 * the keys Host, Port, UserId, UserPwd and Domain.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

using Brabevex.Collections;

namespace Brabevex.Context
{
	/// <summary>
	/// Description of BrabevexProxyContext.
	/// </summary>
	public class BrabevexProxyContext : IDisposable
	{
		/// <summary>
		/// Every value is fixed here, since the properties have no setters, so the WebProxy always
		/// matches these arguments.
		/// </summary>
		public BrabevexProxyContext(string host, int port, string domain, string userId,string userPwd)
        {
            brabevexHost    = host;
            brabevexPort    = port;
            brabevexDomain  = domain;
            brabevexUserId  = userId;
            brabevexUserPwd = userPwd;

            brabevexWebProxy = new WebProxy(brabevexHost, brabevexPort);
            // The domain is passed as the third NetworkCredential argument, so it is kept apart
            // from the user name.
            brabevexWebProxy.Credentials = new NetworkCredential(brabevexUserId, brabevexUserPwd, brabevexDomain );
        }

		#region Dispose related
		/// <summary>
		/// Dispose method
		/// </summary>
        public virtual void Dispose()
        {
            // Only the reference is dropped. Afterwards the WebProxy property returns null, and
            // VerifyUrl then assigns a null proxy, which sends its request without a proxy.
            if (brabevexWebProxy != null)
                brabevexWebProxy = null;

            GC.SuppressFinalize(this);
        }
		#endregion

		public string Host
        {
            get { return brabevexHost; }
        }

		public int Port
        {
            get { return brabevexPort; }
        }

		public string Domain
        {
            get { return brabevexDomain; }
        }

		public string UserId
        {
            get { return brabevexUserId; }
        }

		public string UserPwd
        {
            get { return brabevexUserPwd; }
        }

		public WebProxy WebProxy
        {
            get { return brabevexWebProxy; }
        }

		/// <summary>
		/// NEED_PROXY uses the HTTP status code 407, Proxy Authentication Required. NORMAL also
		/// stands for a response that arrived without error.
		/// </summary>
		public enum BrabevexHttpStatus
        {
            NORMAL = 0,
            WEB_TIMEOUT = 1,
            NEED_PROXY = 407
        }

		public BrabevexHttpStatus VerifyUrl(string url)
        {
            BrabevexHttpStatus retValue;
            // WebRequest.Create picks the request type from the URL scheme, so an unsupported
            // scheme throws here before anything is sent.
            WebRequest wReq = WebRequest.Create(url);

            wReq.Proxy = this.brabevexWebProxy;

            retValue = VerifyHttp(wReq);

            wReq = null;

            return retValue;
        }

		/// <summary>
		/// Every failure, including a bad URL or missing credentials, is swallowed by the empty
		/// catch, so the table can be left cleared or holding only Host and Port.
		/// </summary>
		public static void FillProxySettings(string url,BrabevexHashTable settings)
        {
            try
            {
                WebRequest wReq = WebRequest.Create(url);
                IWebProxy proxy;

                if (settings == null)
                    settings = new BrabevexHashTable(10);

                // Clearing first keeps keys from an earlier call from surviving. A URL that the
                // proxy bypasses leaves the table empty.
                settings.Clear();

                // The default proxy is read through IWebProxy, since it need not be a WebProxy; a
                // URL that the proxy bypasses has no proxy address.
                proxy = wReq.Proxy;
                Uri address = proxy.IsBypassed(wReq.RequestUri) ? null : proxy.GetProxy(wReq.RequestUri);

                if (address != null)
                {
                    settings["Host"] = address.Host;
                    // Port is stored as an int, while the other values are strings.
                    settings["Port"] = address.Port;

                    NetworkCredential nc;

                    if (proxy != null)
                    {
                        nc = (NetworkCredential)proxy.Credentials;

                        // Credentials are copied only when a user name is set. The password and
                        // domain go in with it.
                        if (nc.UserName != null)
                        {
                            settings["UserId"] = nc.UserName;
                            settings["UserPwd"] = nc.Password;
                            settings["Domain"] = nc.Domain;
                        }
                        nc = null;
                    }
                }

                proxy = null;
                wReq = null;
            }
            catch
            {
            }
        }

		public static BrabevexHttpStatus VerifyUrlWithoutProxy(string url)
        {
            BrabevexHttpStatus retValue;
            WebRequest wReq = WebRequest.Create(url);

            // The request keeps whatever default proxy the system gives, but sends no credentials
            // to it. A proxy that demands a login then answers 407, which comes back as
            // NEED_PROXY.
            wReq.Proxy.Credentials = null;

            retValue = VerifyHttp(wReq);

            wReq = null;

            return retValue;
        }

		public static BrabevexHttpStatus VerifyHttp(WebRequest wReq)
        {
            BrabevexHttpStatus retValue = BrabevexHttpStatus.NORMAL;
            WebResponse wR = null;

            try
            {
                // Only whether GetResponse throws decides the status. Examples: 200 gives NORMAL,
                // 407 gives NEED_PROXY, a timeout gives WEB_TIMEOUT, and 404 is rethrown from
                // GetHttpStatus.
                wR = wReq.GetResponse();

                // If the URL is valid. Read the data from the stream
                Stream StrmDat = wR.GetResponseStream();
                // The body is decoded as UTF-8 whatever charset the server declares, then
                // discarded.
                System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");

                StreamReader SrDat = new StreamReader(StrmDat, encode);
                string retData = SrDat.ReadToEnd();
                SrDat.Close();
                SrDat = null;
            }
            catch (WebException ex)
            {
                // An error status such as 407 carries its own response, which is closed too.
                if (ex.Response != null)
                    ex.Response.Close();
                retValue = BrabevexProxyContext.GetHttpStatus(ex);
            }
            finally
            {
                // The finally block closes the response even when reading the stream throws.
                if (wR != null)
                {
                    wR.Close();
                    wR = null;
                }
            }

            return retValue;
        }

		public static BrabevexHttpStatus GetHttpStatus(System.Exception ex)
        {
            BrabevexHttpStatus retValue = BrabevexHttpStatus.NORMAL;

            // The message text is tested before the exception type. For example, "The remote
            // server returned an error: (407) Proxy Authentication Required." finds 407 past index
            // 0 and gives NEED_PROXY.
            int i = ex.Message.IndexOf("407");

            if (i > 0)
            {
                retValue = BrabevexHttpStatus.NEED_PROXY;
            }
            else if (ex is WebException)
            {
                WebException wEx = ex as WebException;

                if (wEx.Status == WebExceptionStatus.Timeout)
                {
                    retValue = BrabevexHttpStatus.WEB_TIMEOUT;
                }
                else
                {
                    // Any other WebException status, such as a protocol error for 404 or a failed
                    // connection, goes back up to whoever called VerifyHttp.
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }

            return retValue;
        }

		private string brabevexHost;
        private int brabevexPort;
        private string brabevexDomain;
        private string brabevexUserId;
        private string brabevexUserPwd;
        /// <summary>
        /// Set only in the constructor, and nulled by Dispose.
        /// </summary>
        private WebProxy brabevexWebProxy;
	}
}
