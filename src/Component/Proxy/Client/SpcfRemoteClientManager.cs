using System;

using	Intuit.Spc.Foundations.Portability;
using	Intuit.Spc.Foundations.Portability.Collections;
using	Intuit.Spc.Foundations.Portability.Reflect;
using	Intuit.Spc.Foundations.Portability.Text;

namespace	Intuit.Spc.Foundations.Component.Proxy.Client
{
	/// <summary>
	/// Provides creation of remote client instances based on the specified registration and
	/// protocol. A remote client registration provides information to this manager so that
	/// it can create an appropriate remote client instance. When a new protocol is supported,
	/// a new mapping of the protocol to the specified remote client implementation is registered.
	/// </summary>
	public class SpcfRemoteClientManager
	{
		/// <summary>
		/// Maps each protocol to a (library, full class name) pair used to create the client by
		/// name.
		/// </summary>
		private static SpcfHashMap<SpcfProtocolEnum, SpcfPair<System.String, System.String>> sRegistration;
		
		public SpcfRemoteClientManager(){}
		
		static SpcfRemoteClientManager()
		{
			sRegistration = SpcfHashMap<object, object>.CreateInstance<SpcfProtocolEnum, SpcfPair<System.String, System.String>>();
			// The REST entry is registered with an empty library, and the class name is resolved
			// from that when the client is created.
			Register(SpcfProtocolEnum.REST, new SpcfPair<System.String, System.String>("", "Intuit.Spc.Foundations.ComponentSpecific.Proxy.Client.SpcfRestClientImpl"));
		}

		/// <summary> Registers a specific remote client implementation with a specified protocol.
		/// 
		/// </summary>
		/// <param name="protocol">the protocol to register
		/// </param>
		/// <param name="classInfo">the implementation class name to be registered with
		/// the specified protocol
		/// 
		/// </param>
		/// <throws>SpcfIllegalArgumentException if protocol or classInfo is null </throws>
		public static void Register(SpcfProtocolEnum protocol, SpcfPair<System.String, System.String> classInfo)
		{
			SpcfParamValidator.CheckIsNotNull(protocol, "protocol");
			SpcfParamValidator.CheckIsNotNull(classInfo, "classInfo");
			// The map is shared and not locked here, and what Add does with an already registered
			// protocol is left to SpcfHashMap.
			sRegistration.Add(protocol, classInfo);
		}
		
		/// <summary> Creates a remote client instance for the specified protocol.
		/// 
		/// </summary>
		/// <param name="protocol">the protocol that the returned interface needs to support
		/// </param>
		/// <returns>a remote client implementing the interface which supports a specified protocol
		/// 
		/// </returns>
		/// <throws> SpcfClassCreateInstanceException if no class is registered for the protocol or creation of the new instance fails</throws>
		public static ISpcfRemoteClient CreateInstance(SpcfProtocolEnum protocol)
		{
			ISpcfRemoteClient rc = null;
			SpcfPair<System.String, System.String> pair = null;
			
			SpcfParamValidator.CheckIsNotNull(protocol, "protocol");
			try
			{
				pair = sRegistration.GetItem(protocol);
				// An unregistered protocol is reported as a creation failure instead of returning
				// null.
				if (pair == null)
				{
					throw new SpcfClassCreateInstanceException("no class register for protocol: " + protocol.ToString());
				}
				System.String library = pair.KeyItem;
				System.String fullClassName = pair.ValueItem;
				// The registered class must implement ISpcfRemoteClient; a wrong type becomes
				// SpcfClassCastException.
				rc = (ISpcfRemoteClient) SpcfClass.CreateInstanceFromName(library, fullClassName);
			}
			catch (System.InvalidCastException ex)
			{
				throw new SpcfClassCastException(ex);
			}
			return rc;
		}
		
		/// <summary> Initializes a remote client instance for the specified protocol.
		/// 
		/// </summary>
		/// <param name="node">the node of representing the endpoint
		/// </param>
		/// <param name="protocol">the protocol that the returned interface needs to support 
		/// </param>
		/// <returns>a remote client implementing the interface which supports a specified protocol
		/// 
		/// </returns>
		/// <throws>SpcfClassCreateInstanceException  creation or instantiation of the new instance failed</throws>
		public static ISpcfRemoteClient CreateInstance(ISpcfNode node, SpcfProtocolEnum protocol)
		{
			ISpcfRemoteClient rc = null;
		    // Creation failures propagate as exceptions; the node is attached only to a client
		    // that was created.
		    rc = CreateInstance(protocol);
			if (rc != null)
			{
				// The node is stored as given, and a null node is not rejected here.
				rc.Node = node;
			}
			return rc;
		}
	}
}
