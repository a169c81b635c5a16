using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Net;
using Intuit.Spc.Foundations.Primary.Serialization;
using Intuit.Spc.Foundations.Component.Proxy;

namespace Intuit.Spc.Foundations.Component.Proxy.Client
{
	/// <summary> Basic REST client implementation.
	/// </summary>
	public abstract class SpcfRestClient : ISpcfRemoteClient
	{
		private ISpcfNode mNode;
		private object mOperation;
		private ISpcfXmlBinderDataInjector mDataInjector;

        /// <summary>
        /// Synchronous invocation of remote service
        /// </summary>
        /// <param name="parameters">Parameters for the invocation of target remote service</param>
        /// <returns>The result of the invoked remote service</returns>
		public abstract object Invoke(object[] parameters);

        /// <summary>
        /// Send message synchronously and return the result if necessary
        /// </summary>
        /// <param name="xml">The message to send to the remote side, can be null</param>
        /// <returns>The response string, can be null</returns>
		public abstract string Send(string xml);

		public SpcfRestClient()
		{
		}
		
		#region ISpcfRemoteClient Members
		/// <summary> Retrieves current proxy node.
		/// 
		/// </summary>
		/// <returns> Current target node represented by this client.
		/// </returns>
		public virtual ISpcfNode Node
		{
			get
			{
				return mNode;
			}
			set
			{
				mNode = value;
			}
		}
		
		/// <summary> Retrieves target url.
		/// 
		/// </summary>
		/// <returns> Target url represented by URL.
		/// </returns>
		public virtual SpcfUrl URL
		{
			get
			{
				// Without a node there is no target, so the URL reads as null instead of throwing.
				if (mNode == null)
					return null;
				return mNode.URL;
			}
			set
			{
                SpcfParamValidator.CheckIsNotNull(value, "url");
				// Setting a URL on a client with no node creates one, so the URL can be set before
				// any node exists.
				if (mNode == null)
				{
					mNode = SpcfNode.CreateInstance(value);
				}
				else
				{
					// With a node present, the URL is written onto that shared node, and other
					// holders of the same node see the change.
					mNode.URL = value;
				}
			}
		}
		
		/// <summary> Retrieves remote operation to be invoked.
		/// 
		/// </summary>
		/// <returns> Remote operation to be invoked.
		/// </returns>
		public virtual object Operation
		{
			get
			{
				return mOperation;
			}
			set
			{
				mOperation = value;
			}
		}
		
		/// <summary> Retrieves data injector attached to current client.
		/// 
		/// </summary>
		/// <returns> Data injector attached to current client.
		/// </returns>
		public virtual ISpcfXmlBinderDataInjector DataInjector
		{
			get
			{
				return mDataInjector;
			}
			set
			{
				mDataInjector = value;
			}
		}
		#endregion
	}
}
