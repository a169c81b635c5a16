/*
 * Sends REST calls to a node's URL and returns the response text. Invoke serializes at most one
 * parameter to XML with SpcfXmlBinder and passes it to Send. For GET only, the raw response string
 * is returned. Send issues an HttpWebRequest using Operation as the method, restricted to GET,
 * PUT, POST or DELETE. It adds Basic authorization from the current principal's id, writes UTF-8
 * text/xml bodies for PUT and POST, and accepts only 2xx statuses. When the server replies with an
 * error, Send tries to read the body as a serialized exception and throw it. Operation and Node
 * come from base-class state and must be set before calling either method.
 */
#region

using System;
using System.IO;
using System.Net;
using System.Text;
using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Component.Proxy.Client;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Net;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Portability.Util;
using Intuit.Spc.Foundations.Primary.Serialization;
using Intuit.Spc.Foundations.Primary.Xml;

#endregion

namespace Intuit.Spc.Foundations.ComponentSpecific.Proxy.Client
{
    public class SpcfRestClientImpl : SpcfRestClient
    {
        // HTTP headers .
        private const String ContentTypeHeader = "Content-type";
        /// <summary>
        /// Content type set on every request body.
        /// </summary>
        private const String XmlMimeType = "text/xml";
        public SpcfRestClientImpl() : base() {}

        /// <summary>
        /// <see cref="ISpcfRemoteProxy::invoke"/>
        /// </summary>
        public override Object Invoke(Object[] parameters)
        {
            Object result = null;
            try
            {
                result = null;
                String parametersXml = null;
                // A non-string Operation fails this cast, and the final catch rethrows it as
                // SpcfRemoteProxyException.
                String operation = (String)Operation;
                if (operation == null)
                {
                    throw new SpcfRemoteProxyException("no operation is set for SpcfRestClient invoke");
                }
                // With null or empty parameters parametersXml stays null. That suits GET and
                // DELETE, but makes PUT and POST fail in Send.
                if( parameters != null && (parameters.Length != 0) )
                {
                    if (parameters.Length != 1)
                    {
                        throw new SpcfRemoteProxyException("SpcfRestClient invoke does not take more than one parameter");
                    }
                    SpcfXmlBinder binder = SpcfXmlBinder.CreateInstance();
                    SpcfStringBuilder sb = SpcfStringBuilder.CreateInstance();
                    SpcfXmlWriter xmlWriter = SpcfXmlWriter.CreateInstance(sb);
                    xmlWriter.Settings.Indented = true;
                    // Passes the base class's DataInjector to the binder for this serialization.
                    binder.DataInjector = DataInjector;
                    binder.Serialize(xmlWriter, parameters[0], null, SpcfXmlDefaultNamespaceResolver.CreateInstance());
                    parametersXml = sb.ToString();
                    // A parameter that serializes to an empty string is rejected before any
                    // request is made.
                    if (parametersXml == null || parametersXml.Equals(""))
                    {
                        throw new SpcfRemoteProxyException("no XML associated with input object");
                    }
                }
                // now send the request via (e.g.) HttpURLConnection
                String resultXml = Send(parametersXml);
                // only unmarshal stuff for GET method
                if (operation.Equals("GET"))
                {
                    if (resultXml == null || resultXml.Equals(""))
                    {
                        throw new SpcfRemoteProxyException("no XML associated result object");
                    }
                    // The XML text is returned as-is, not deserialized into an object.
                    result = resultXml;
                }
                return result;
            }
            catch (SpcfValidationException e)
            {
                // rethrow it immediately.
                throw e;
            }
            catch (SpcfRemoteProxyException e)
            {
                // rethrow it immediately.
                throw e;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped, keeping the original message.
                throw new SpcfRemoteProxyException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Send the XML to the URL of the node, using the operation as HTTP method.
        /// </summary>
        public override String Send(String xml)
        {
            try
            {
                String result = null;

                String operation = (String)Operation;
                ISpcfNode node = Node;
                if (operation == null)
                {
                    throw new SpcfRemoteProxyException("no operation is set for SpcfRestClient invoke");
                }
                else
                {
                    // The comparisons are case-sensitive, so "get" is reported as unsupported.
                    if (!operation.Equals("GET") && !operation.Equals("PUT")
                        && !operation.Equals("POST") && !operation.Equals("DELETE"))
                    {

                        throw new SpcfRemoteProxyException("unsupported operation: " + operation);
                    }
                }
                if (node == null)
                {
                    throw new SpcfRemoteProxyException("no node is set for SpcfRestClient invoke");
                }
                SpcfUrl url = node.URL;
                if (url == null)
                {
                    throw new SpcfRemoteProxyException("no url is set for node for SpcfRestClient invoke");
                }
                String surl = url.ToString();
                // Create a request using a URL that can receive a post 

                Stream os = null;
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(surl);
                request.Method = operation;

                // make sure to set the http principal
                SpcfPrincipal principal = SpcfPrincipal.Current;
                if (principal != null && principal.IsAuthenticated())
                {
                    String realmId = principal.CurrentRealm.RealmId;
                    String id = principal.Id;
                    if (id != null && !id.Equals(""))
                    {
                        // Only the id is encoded, with no colon or password. For example, id "u1"
                        // gives "Basic dTE=". Non-ASCII characters become '?' under ASCII
                        // encoding.
                        byte[] encodeBytes = Encoding.ASCII.GetBytes(id);
                        String idEncoded = Convert.ToBase64String(encodeBytes);
                        request.Headers.Add("Authorization", "Basic " + idEncoded);
                    }
                }

                // send data for non GET or DELETE operations.
                if (!operation.Equals("GET") && !operation.Equals("DELETE"))
                {
                    if (xml == null || xml.Equals(""))
                    {
                        throw new SpcfRemoteProxyException("empty input for operation: " + operation);
                    }
                    // All our request are xml.
                    request.ContentType = XmlMimeType;
                    byte[] byte_data = Encoding.UTF8.GetBytes(xml);
                    // Length is the UTF-8 byte count, not the character count. For example, "é"
                    // counts as 2 bytes.
                    request.ContentLength = byte_data.Length;
                    os = request.GetRequestStream();
                    os.Write(byte_data, 0, byte_data.Length);
                    // perform cleanup.
                    os.Close();
                }

                // we should now have the response object 
                HttpWebResponse responseObject = (HttpWebResponse)request.GetResponse();
                StreamReader responseReader = new StreamReader(responseObject.GetResponseStream(), Encoding.UTF8);
                String responseString = responseReader.ReadToEnd();
                int responseCode = (int)(responseObject.StatusCode);
                // The status code is read before closing. The check below covers any non-2xx
                // status that arrives without an exception.
                responseObject.Close();
                if (responseCode < 200 || responseCode >= 300)
                {
                    throw new SpcfRemoteProxyException("HTTP error encountered (" + responseCode + ") for " + operation
                        + " to " + url.ToString() + ". Details: " + responseString);
                }

                result = responseString;
                return result;
            }
            catch (WebException webExcep)
            {
                // read the error.  
                WebResponse errorResponse = webExcep.Response;
                // No response exists for failures such as connection errors or timeouts, so only
                // the WebException is wrapped.
                if (errorResponse == null)
                {
                    throw new SpcfRemoteProxyException(webExcep.Message, webExcep);
                }
                StreamReader responseReader = new StreamReader(errorResponse.GetResponseStream(), Encoding.UTF8);
                String responseString = responseReader.ReadToEnd();
                errorResponse.Close();

                // The error body is expected to be an XML-serialized exception.
                SpcfMemoryStream curStream = new SpcfMemoryStream(SpcfStringUtil.GetBytes(responseString));
                SpcfReader curResponsReader = SpcfReader.CreateInstance(curStream);
                SpcfXmlReader binderReader = SpcfXmlReader.CreateInstance(new SpcfXmlReaderSettings(), curResponsReader);
                SpcfXmlBinder binder = SpcfXmlBinder.CreateInstance();
                Exception ex = null;
                try
                {
                    // A body that fails to deserialize, or whose result is not an Exception, falls
                    // into the catch below.
                    ex = (Exception)(binder.Deserialize(binderReader, null, SpcfXmlDefaultNamespaceResolver.CreateInstance()));
                }
                catch (Exception)
                {
                    // deserialization did not succeed
                    throw new SpcfRemoteProxyException(webExcep.Message, webExcep);
                }
                if (ex == null)
                {
                    throw new SpcfRemoteProxyException(webExcep.Message, webExcep);
                }
                // Thrown from inside the catch block, so it leaves Send unwrapped rather than
                // reaching the general catch below.
                throw ex;
            }
            catch (Exception e)
            {
                // Errors raised inside the try block, including its own SpcfRemoteProxyException,
                // are wrapped again here with the same message.
                throw new SpcfRemoteProxyException(e.Message, e);
            }
        }
    }
}
