using System;

using	Intuit.Spc.Foundations.ComponentSpecific.Proxy;
using	Intuit.Spc.Foundations.Portability;
using	Intuit.Spc.Foundations.Portability.Net;

namespace	Intuit.Spc.Foundations.Component.Proxy
{
	/// <summary> Provides an abstract representation of a node in the network
	/// </summary>
	public abstract class SpcfNode : ISpcfNode
	{
		public SpcfNode() {}

		/// <summary> Creates a node instance. 
		/// 
		/// </summary>
		/// <param name="url">the target url represented by this node
		/// </param>
		/// <returns> initialized node instance
		/// 
		/// </returns>
		/// <throws>  SpcfClassCastException  if the new instance has the wrong type </throws>
		public static ISpcfNode CreateInstance(SpcfUrl url)
		{
			ISpcfNode rc = null;

			SpcfParamValidator.CheckIsNotNull(url, "url");
			
			try 
			{
				// The concrete node is always SpcfNodeImpl; this base class's own URL accessors
				// throw.
				rc = new SpcfNodeImpl();
				if (rc != null)
				{
					rc.URL = url;
				}
			}
			catch (System.InvalidCastException ex) 
			{
				throw new SpcfClassCastException(ex);
			}
			return rc;
		}

		#region ISpcfNode Members

		/// <summary> Retrieves URL</summary>
		virtual public SpcfUrl URL
        {
			get
			{
				// Subclasses must override URL; the base accessors always throw whenever they are
				// read.
				throw new SpcfUnsupportedOperationException("getURL is supported for class SpcfNode");
			}
			set
			{
				throw new SpcfUnsupportedOperationException("setURL is supported for class SpcfNode");
			}
		}
		#endregion
	}	//ENDOF: class SpcfNode
}	//ENDOF: namespace Intuit.Spc.Foundations.Component.Proxy
