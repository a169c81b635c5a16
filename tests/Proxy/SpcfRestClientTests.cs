/*
 * Tests the REST remote client against a real HttpListener on a loopback port. The listener thread
 * records the last request's method, Authorization header, content type and body in fields before
 * it writes the response. Once Send returns, a test can therefore read those fields for its own
 * request. Paths other than /fail reply with 200 and "<reply>" + method + body + "</reply>", so
 * the return value shows the method and body that arrived. /fail replies with 500.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Intuit.Spc.Foundations.Component.Context;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Component.Proxy.Client;
using Intuit.Spc.Foundations.ComponentSpecific.Proxy.Client;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Net;
using Intuit.Spc.Foundations.Portability.Security;
using Intuit.Spc.Foundations.Primary.Serialization;
using Intuit.Spc.Foundations.Primary.Xml;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Proxy
{
    public class SpcfRestClientTests : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mBaseUrl;
        /// <summary>
        /// These fields are written on the server thread and hold only the most recent request.
        /// </summary>
        private string mMethod;
        private string mBody;
        private string mAuthorization;
        private string mContentType;

        /// <summary>
        /// Serves on a free loopback port: /fail answers 500, any other path echoes the method
        /// and the body.
        /// </summary>
        public SpcfRestClientTests()
        {
            // Binding to port 0 lets the system choose a free port. Stopping the probe releases
            // that port so HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            mBaseUrl = "http://127.0.0.1:" + port + "/";
            mListener.Prefixes.Add(mBaseUrl);
            mListener.Start();
            // A background thread does not keep the test process alive if it is still blocked in
            // GetContext.
            new Thread(Serve) { IsBackground = true }.Start();
            TestSupport.ResetFactoryAndContext();
        }

        public void Dispose()
        {
            // Closing the listener makes GetContext throw, which ends the Serve loop through its
            // catch.
            mListener.Close();
            TestSupport.ResetFactoryAndContext();
            SpcfPrincipal.Current = null;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = mListener.GetContext();
                    mMethod = context.Request.HttpMethod;
                    mAuthorization = context.Request.Headers["Authorization"];
                    mContentType = context.Request.ContentType;
                    // The whole body is read as UTF-8 before the reply is built, because the reply
                    // echoes it.
                    mBody = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    bool fail = context.Request.Url.AbsolutePath == "/fail";
                    context.Response.StatusCode = fail ? 500 : 200;
                    byte[] reply = Encoding.UTF8.GetBytes(fail ? "<error>boom</error>" : "<reply>" + mMethod + mBody + "</reply>");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        private ISpcfRemoteClient Client(string path, string operation)
        {
            // The client is bound to a node at the base URL plus path, so the path decides between
            // an echo and a 500.
            ISpcfRemoteClient client = SpcfRemoteClientManager.CreateInstance(SpcfNode.CreateInstance(SpcfUrl.CreateInstance(mBaseUrl + path)), SpcfProtocolEnum.REST);
            client.Operation = operation;
            return client;
        }

        [Fact]
        public void SendMakesTheRequestAndGivesTheResponse()
        {
            Assert.IsType<SpcfRestClientImpl>(SpcfRemoteClientManager.CreateInstance(SpcfProtocolEnum.REST));
            TestSupport.SetPrincipal("u1", "r1");

            Assert.Equal("<reply>GET</reply>", Client("orders", "GET").Send(null));
            // The expected header is "Basic " plus the Base64 of the principal id alone, with no
            // colon or password.
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("u1")), mAuthorization);
            Assert.Equal("<reply>PUT<a/></reply>", Client("orders", "PUT").Send("<a/>"));
            // When a body is sent, the expected content type is "text/xml".
            Assert.Equal("text/xml", mContentType);

            SpcfPrincipal.Current = null;
            Client("orders", "GET").Send(null);
            // With no principal, no Authorization header is sent.
            Assert.Null(mAuthorization);
        }

        [Fact]
        public void InvokeSendsItsParameterAsBinderXml()
        {
            ISpcfRemoteClient client = Client("orders", "POST");
            TestComponent order = new TestComponent();
            order.Label = "seven";

            // A single parameter is POSTed as SpcfXmlBinder XML, and the test expects null back.
            // Deserializing the recorded body must give back the same Label.
            Assert.Null(client.Invoke(new object[] { order }));
            object sent = SpcfXmlBinder.CreateInstance().Deserialize(SpcfXmlReader.CreateInstance(new SpcfXmlReaderSettings(), SpcfStringReader.CreateInstance(mBody)), null);
            Assert.Equal("seven", Assert.IsType<TestComponent>(sent).Label);

            client.Operation = "GET";
            // With no parameters and GET, Invoke returns the reply text.
            Assert.Equal("<reply>GET</reply>", client.Invoke(new object[0]));
        }

        [Fact]
        public void MissingOrWrongSettingsAndHttpErrorsFail()
        {
            ISpcfRemoteClient client = SpcfRemoteClientManager.CreateInstance(SpcfProtocolEnum.REST);
            // Send fails without an operation, and still fails with an operation but no URL. It
            // works once URL is set.
            Assert.Throws<SpcfRemoteProxyException>(() => client.Send(null));
            client.Operation = "GET";
            Assert.Throws<SpcfRemoteProxyException>(() => client.Send(null));
            client.URL = SpcfUrl.CreateInstance(mBaseUrl);
            Assert.Equal("<reply>GET</reply>", client.Send(null));

            // PATCH, PUT with an empty body, two parameters and a null operation are all refused.
            // A 500 reply is also turned into SpcfRemoteProxyException.
            Assert.Throws<SpcfRemoteProxyException>(() => Client("orders", "PATCH").Send("<a/>"));
            Assert.Throws<SpcfRemoteProxyException>(() => Client("orders", "PUT").Send(""));
            Assert.Throws<SpcfRemoteProxyException>(() => Client("orders", "POST").Invoke(new object[] { 1, 2 }));
            Assert.Throws<SpcfRemoteProxyException>(() => Client("orders", null).Invoke(null));
            Assert.Throws<SpcfRemoteProxyException>(() => Client("fail", "GET").Send(null));
        }

        [Fact]
        public void DefinedClientComesBoundToTheNode()
        {
            SpcfComponentFactory.GetInstance(TestSupport.WriteDefinitions(
                TestSupport.Object("orders", typeof(SpcfRestClientImpl), "singleton=\"false\"><property name=\"Operation\" value=\"GET\"/>")));
            ISpcfNode node = SpcfNode.CreateInstance(SpcfUrl.CreateInstance(mBaseUrl + "orders"));

            // The factory builds the "orders" prototype with the given node. The app context
            // lookup hands out a client bound to that same node.
            ISpcfRemoteClient client = SpcfComponentFactory.Instance.GetRemoteComponent<ISpcfRemoteClient>("orders", node);
            Assert.Same(node, client.Node);
            Assert.Equal("<reply>GET</reply>", client.Send(null));
            Assert.Same(node, SpcfAppContext.Instance.GetRemoteComponent<ISpcfRemoteClient>("orders", node).Node);
        }
    }
}
