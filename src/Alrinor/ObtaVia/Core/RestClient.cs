/*
 * Sends HTTP GET requests and logs failures instead of throwing, returning the outcome as a bool
 * with the body in an out parameter. One method hands back the raw body text; the generic method
 * picks a data-contract serializer from the response content type and returns the deserialised
 * object. Both close the reader, the stream and the response in a finally block on every path.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Alrinor.ObtaVia.Core
{
    public static class RestClient
    {
        /// <summary>
        /// Returns true only for status 200 with a readable body, and result then holds the whole
        /// body. Any other status, a missing stream or an exception returns false with result left
        /// null.
        /// </summary>
        public static bool SendGetRequest(string requestUriString, string contentType, out string result)
        {
            result = null;

            var req = (HttpWebRequest)WebRequest.Create(requestUriString);
            req.Method = "GET";
            req.ContentType = contentType;
            // A GET carries no body, so the length is fixed at zero; contentType is only sent as a
            // request header.
            req.ContentLength = 0;

            HttpWebResponse response = null;
            Stream resStream = null;
            StreamReader streamReader = null;

            try
            {
                response = (HttpWebResponse)req.GetResponse();
                // GetResponse throws for error statuses, so this check catches success codes other
                // than 200, such as 204, which also count as failure.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    m_log.ErrorFormat("Request {0} returned http-statuscode {1}", requestUriString, response.StatusCode);
                    return false;
                }

                resStream = response.GetResponseStream();
                if (resStream == null)
                {
                    m_log.ErrorFormat("no response for request {0}", requestUriString);
                    return false;
                }

                streamReader = new StreamReader(resStream);
                result = streamReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // An error status arrives as a WebException whose response is closed here; a
                // response already received is closed by the finally block.
                if (ex is WebException webException && webException.Response != null)
                    webException.Response.Close();
                m_log.ErrorFormat("By sending request {0} the following exception occured: {1}", requestUriString, ex);
                return false;
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (resStream != null)
                    resStream.Close();
                if (response != null)
                    response.Close();
            }

            return true;
        }

        /// <summary>
        /// Same request flow as the string overload, but the body is deserialised to T; T must be a
        /// reference type so that null can mark failure.
        /// </summary>
        public static bool SendGetRequest<T>(string requestUriString, string contentType, out T result) where T : class
        {
            result = null;

            var req = (HttpWebRequest)WebRequest.Create(requestUriString);
            req.Method = "GET";
            req.ContentType = contentType; 
            req.ContentLength = 0;

            HttpWebResponse response = null;
            Stream resStream = null;
            StreamReader streamReader = null;

            try
            {
                response = (HttpWebResponse)req.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    m_log.ErrorFormat("Request {0} returned http-statuscode {1}", requestUriString, response.StatusCode);
                    return false;
                }

                resStream = response.GetResponseStream();
                if (resStream == null)
                {
                    m_log.ErrorFormat("no response for request {0}", requestUriString);
                    return false;
                }

                streamReader = new StreamReader(resStream);
                // The check is a case-insensitive substring test, so "application/json;
                // charset=utf-8" picks JSON and "text/xml" picks XML, with JSON tested first. A
                // response without a content type throws here and ends in the catch block.
                if (response.ContentType.ToLower().Contains("json"))
                {
                    result = DeserializeJson<T>(streamReader.ReadToEnd());
                    return true;
                }
                
                if (response.ContentType.ToLower().Contains("xml"))
                {
                    result = DeserializeXml<T>(streamReader.ReadToEnd());
                    return true;
                }

                // Any other content type, such as "text/plain", returns false with result null
                // even though the request itself succeeded.
                return false;
            }
            catch (Exception ex)
            {
                // An error status arrives as a WebException whose response is closed here; a
                // response already received is closed by the finally block.
                if (ex is WebException webException && webException.Response != null)
                    webException.Response.Close();
                m_log.ErrorFormat("By sending request {0} the following exception occured: {1}", requestUriString, ex);
                return false;
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
                if (resStream != null)
                    resStream.Close();
                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// The serializer reads from a stream, so the text is turned back into UTF-8 bytes. A body
        /// that does not match T's data contract throws, and the caller's catch turns that into
        /// false.
        /// </summary>
        private static T DeserializeJson<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }

        private static T DeserializeXml<T>(string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(stream);
            }
        }

        static log4net.ILog m_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
