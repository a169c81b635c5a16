/*
 * Installs the process-wide component factory and event manager, and rethrows their failures as
 * SpcfAppContextException. The file and stream constructors build a Spring-backed
 * SpcfComponentFactoryImpl and make it SpcfComponentFactory.Instance. The parameterless
 * constructor leaves the current instance alone. The write-only properties replace the global
 * factory or event manager afterwards. Managed components are gathered only when the installed
 * factory is exactly SpcfComponentFactoryImpl, by querying its underlying Spring object factory
 * for ISpcfManaged singletons.
 */
#region

using System;
using Intuit.Spc.Foundations.Component.Context;
using Intuit.Spc.Foundations.Component.Event;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Managed;
using Intuit.Spc.Foundations.ComponentSpecific.Factory;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;
using Spring.Context;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Support;
using Spring.Context.Support;
using Spring.Core.IO;
using Spring.Objects.Factory.Xml;

#endregion

namespace Intuit.Spc.Foundations.ComponentSpecific.Context
{
    public class SpcfAppContextImpl : SpcfAppContext
    {
        /// <summary>
        /// Leaves SpcfComponentFactory.Instance as it is, so the factory can be set later through
        /// ComponentFactory.
        /// </summary>
        public SpcfAppContextImpl()
        {
        }

        public SpcfAppContextImpl(SpcfFile configFile)
        {
            try
            {
                // Replaces the global factory. Errors from building the factory and from the
                // setter are both rethrown as SpcfAppContextException.
                SpcfComponentFactory.Instance = new SpcfComponentFactoryImpl(configFile);
            }
            catch (SpcfComponentFactoryException e)
            {
                throw new SpcfAppContextException(e);
            }
        }

        public SpcfAppContextImpl(System.IO.Stream configStream)
        {
            try
            {
                SpcfComponentFactory.Instance = new SpcfComponentFactoryImpl(configStream);
            }
            catch (SpcfComponentFactoryException e)
            {
                throw new SpcfAppContextException(e);
            }
        }

        protected override SpcfList<ISpcfManaged> DoGetManagedComponentsFromComponentFactory()
        {
            // Stays empty when no factory is installed, when it is another type, or when it has no
            // Spring context.
            SpcfList<ISpcfManaged> components = SpcfCollectionsUtil.EmptyList<ISpcfManaged>();

            // Currently, only defaul implmentation of component factory has this capability. 
            ISpcfComponentFactory componentFactory = SpcfComponentFactory.Instance;
            // An exact type comparison, so subclasses of SpcfComponentFactoryImpl also yield an
            // empty list.
            if (componentFactory != null && componentFactory.GetType().Equals(typeof(SpcfComponentFactoryImpl)))
            {
                // Get all singletons in the context. Note the default object definition implementation defaults to singleton
                AbstractApplicationContext specificFactory = ((SpcfComponentFactoryImpl)componentFactory).ToSpecific();
                if (specificFactory != null)
                {
                    // Searches this object factory and its ancestors. The two false flags leave
                    // out prototype-scoped objects and factory objects.
                    System.Collections.IDictionary dict = ObjectFactoryUtils.ObjectsOfTypeIncludingAncestors(specificFactory.ObjectFactory, typeof(ISpcfManaged), false, false);
                    System.Collections.ICollection values = dict.Values;
                    // Sized to the dictionary count, which can be one more than the final size
                    // when the context itself is skipped.
                    components = SpcfArrayList<ISpcfManaged>.CreateInstance<ISpcfManaged>(dict.Count);
                    foreach (ISpcfManaged component in values)
                    {
                        // The context itself may be one of the factory's singletons: it is not its own component.
                        if (!ReferenceEquals(component, this))
                        {
                            components.Add(component);
                        }
                    }
                }
            }
            return components;
        }

        /// <summary>
        /// Write-only. Replacing the global factory affects every later lookup in the process.
        /// </summary>
        public virtual ISpcfComponentFactory ComponentFactory
        {
            set
            {
                try
                {
                    SpcfComponentFactory.Instance = value;
                }
                catch (SpcfComponentFactoryException e)
                {
                    throw new SpcfAppContextException(e);
                }
            }
        }

        /// <summary>
        /// Write-only. Replaces the global event manager, and setter failures are rethrown as
        /// SpcfAppContextException.
        /// </summary>
        public virtual ISpcfAppEventManager EventManager
        {
            set
            {
                try
                {
                    SpcfAppEventManager.Instance = value;
                }
                catch (SpcfAppEventManagerException e)
                {
                    throw new SpcfAppContextException(e);
                }
            }
        }
    }
}
