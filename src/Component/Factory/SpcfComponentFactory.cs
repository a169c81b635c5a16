/*
 * Holds the process-wide component factory and declares the lookup operations that concrete
 * factories implement. The first factory to be stored wins, whether it is set explicitly or
 * created on demand by Instance or GetInstance. Reset discards it, so the next access builds a
 * fresh one.
 */
using System;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;

namespace Intuit.Spc.Foundations.Component.Factory
{
	public abstract class SpcfComponentFactory : ISpcfComponentFactory
	{
		/// <summary>
		/// The getter lazily builds the default implementation under double-checked locking and
		/// wraps creation failures. The setter throws once any factory exists, so it must run
		/// before the first read.
		/// </summary>
		public static ISpcfComponentFactory Instance
		{
			get
			{
				if (sFactory == null)
				{
					lock (SyncObject)
					{
						if (sFactory == null)
						{
							try
							{
								sFactory = new Intuit.Spc.Foundations.ComponentSpecific.Factory.SpcfComponentFactoryImpl();
							}
							catch (Intuit.Spc.Foundations.Portability.Reflect.SpcfClassCreateInstanceException e)
							{
								throw new SpcfComponentFactoryException(e);
							}
						}
					}
				}
				return sFactory;
			}
			
			set
			{
				lock (SyncObject)
				{
					// Checked before the null test, so passing null after a factory exists reports
					// the already-set error.
					if (sFactory != null)
					{
						throw new SpcfComponentFactoryException("A factory instance is already set.");
					}
					Intuit.Spc.Foundations.Portability.SpcfParamValidator.CheckIsNotNull(value, "factory");
					sFactory = value;
				}
			}
		}
		private static readonly System.Object SyncObject = new System.Object();
		private static volatile ISpcfComponentFactory sFactory;
		
		public SpcfComponentFactory()
		{
		}
		
		/// <summary>
		/// The configuration file is used only if no factory exists yet; otherwise the existing
		/// factory is returned and the file is ignored.
		/// </summary>
		public static ISpcfComponentFactory GetInstance(SpcfFile configurationFile)
		{
			if (sFactory == null)
			{
				lock (SyncObject)
				{
					if (sFactory == null)
					{
						try
						{
							sFactory = new Intuit.Spc.Foundations.ComponentSpecific.Factory.SpcfComponentFactoryImpl(configurationFile);
						}
						catch (Intuit.Spc.Foundations.Portability.Reflect.SpcfClassCreateInstanceException e)
						{
							throw new SpcfComponentFactoryException(e);
						}
					}
				}
			}
			return sFactory;
		}
		
		/// <summary>
		/// DoReset runs only for factories derived from this class. Other ISpcfComponentFactory
		/// instances are simply dropped.
		/// </summary>
		public static void  Reset()
		{
			lock (SyncObject)
			{
				if (sFactory != null && sFactory is SpcfComponentFactory)
				{
					((SpcfComponentFactory) sFactory).DoReset();
				}
				sFactory = null;
			}
		}
		
		public abstract bool ContainsComponent(System.String componentName);
		public abstract T GetRemoteComponent<T>(System.String componentName, Intuit.Spc.Foundations.Component.Proxy.ISpcfNode node);
		public abstract T GetDefaultComponentOfType<T>(System.Type componentType);
		public abstract SpcfMap<System.String, T> GetComponentsOfType<T>(System.Type componentType);
		public abstract T GetComponent<T>(System.String componentName);
		public abstract T GetComponent<T>(System.String componentName, System.Type componentType);
		public abstract System.Type GetComponentType(System.String componentName);
		protected abstract void  DoReset();
	}
}
