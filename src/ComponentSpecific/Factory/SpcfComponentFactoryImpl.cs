#region

using System;
using System.IO;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Component.Proxy.Client;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;

using Spring.Context.Support;
using Spring.Core.IO;
using Spring.Objects.Factory.Xml;
using Spring.Objects.Factory.Support;

#endregion

namespace Intuit.Spc.Foundations.ComponentSpecific.Factory
{
    public class SpcfComponentFactoryImpl : SpcfComponentFactory
    {
        /// <summary>
        /// Null after the parameterless constructor or after DoReset. AssertInit then makes every
        /// lookup throw.
        /// </summary>
        private AbstractApplicationContext mPlatformSpecific;

        public SpcfComponentFactoryImpl() : base()
        {
        }

        public SpcfComponentFactoryImpl(SpcfFile configFile) : base()
        {
            SpcfParamValidator.CheckIsNotNull(configFile, "configFile");
            try
            {
                String[] configLocations = { "file://" + configFile.Path };
                mPlatformSpecific = new XmlApplicationContext(configLocations);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
        }
        /// <summary>
        /// Disposes the wrapped context when this object is collected.
        /// </summary>
        ~SpcfComponentFactoryImpl()
        {
            DoReset();
        }

        public SpcfComponentFactoryImpl(Stream configStream)
        {
            SpcfParamValidator.CheckIsNotNull(configStream, "configStream");
            try
            {
                GenericApplicationContext ctx = new GenericApplicationContext();
                // The reader registers definitions into ctx through its IObjectDefinitionRegistry
                // view.
                XmlObjectDefinitionReader reader = new XmlObjectDefinitionReader(ctx as IObjectDefinitionRegistry);
                reader.LoadObjectDefinitions(new InputStreamResource(configStream, String.Empty));
                // Refresh must come after the definitions are loaded, because it is what makes
                // them usable from the context.
                ctx.Refresh();
                // Assigned only after a successful refresh, so a failure leaves the field null.
                mPlatformSpecific = ctx;
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
        }

        /// <summary>
        /// Wraps an existing context, which this factory then disposes on reset.
        /// </summary>
        [CLSCompliant(false)]
        public SpcfComponentFactoryImpl(AbstractApplicationContext platformSpecific)
            : base()
        {
            SpcfParamValidator.CheckIsNotNull(platformSpecific, "platformSpecific");
            mPlatformSpecific = platformSpecific;
        }

        /// <summary>
        /// See SpcfComponentFactory.
        /// </summary>
        /// <typeparam name="T">Component type.</typeparam>
        /// <param name="name">Component name.</param>
        /// <returns>The component.</returns>
        /// <exception cref="SpcfComponentNotFoundException">If the component does not exist.</exception>
        public override T GetComponent<T>(String name) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");
            try
            {
                Object component = mPlatformSpecific.GetObject(name);
                // A component that is not a T raises InvalidCastException here. It is not caught
                // in this method, so it propagates unchanged.
                return (T)component;
            }
            catch (Spring.Objects.Factory.NoSuchObjectDefinitionException e)
            {
                throw new SpcfComponentNotFoundException(e);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
        }

        /// <summary>
        /// See SpcfComponentFactory.
        /// </summary>
        /// <typeparam name="T">Component type.</typeparam>
        /// <param name="name">Component name.</param>
        /// <param name="requiredType">Required type.</param>
        /// <returns>The component.</returns>
        /// <exception cref="SpcfComponentNotFoundException">If the component does not exist.</exception>
        /// <exception cref="SpcfComponentTypeMismatchException">If the component’s type 
        /// (actual) does not match the type (required) of the given component.</exception>
        public override T GetComponent<T>(String name, Type requiredType) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");
            SpcfParamValidator.CheckIsNotNull(requiredType, "requiredType");
            try
            {
                // Spring checks requiredType itself. The cast to T can still fail if T differs
                // from requiredType.
                Object component = mPlatformSpecific.GetObject(name, requiredType);
                return (T)component;
            }
            catch (Spring.Objects.Factory.NoSuchObjectDefinitionException e)
            {
                throw new SpcfComponentNotFoundException(e);
            }
            catch (Spring.Objects.Factory.ObjectNotOfRequiredTypeException e)
            {
                throw new SpcfComponentTypeMismatchException(e);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
        }

        /// <summary>
        /// See SpcfComponentFactory.
        /// </summary>
        /// <typeparam name="T">Component type.</typeparam>
        /// <param name="requiredType">Require type.</param>
        /// <returns>Component Map</returns>
        /// <exception cref="SpcfComponentFactoryException">If fail to get the components.</exception>
        public override SpcfMap<String, T> GetComponentsOfType<T>(Type requiredType) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNull(requiredType, "requiredType");
            System.Collections.IDictionary componentMap = null;
            try
            {
                // Returns a dictionary from object names to instances.
                componentMap = mPlatformSpecific.GetObjectsOfType(requiredType);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
            // The conversion runs outside the try, so a value that is not a T fails with
            // InvalidCastException rather than a factory exception.
            SpcfMap<String, T> map = SpcfFactory.Instance.CreateHashMap<String, T>(componentMap.Count);
            foreach (System.Collections.DictionaryEntry de in componentMap)
            {
                map.Add((String)de.Key, (T)de.Value);
            }
            return map;
        }

        /// <summary>
        /// <see cref="SpcfComponentFactory.GetDefaultComponentOfType"/>
        /// </summary>
        public override T GetDefaultComponentOfType<T>(Type requiredType) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNull(requiredType, "requiredType");
            T defaultComponent = default(T);
            SpcfMap<String, T> map = this.GetComponentsOfType<T>(requiredType);
            // With no matching components the method returns default(T).
            if (map.Size > 0)
            {
                SpcfCollection<String> componentKeys = map.KeyList;
                foreach (String componentKey in componentKeys)
                {
                    T component = map.GetItem(componentKey);
                    if (this.IsDefaultComponent(component))
                    {
                        if (defaultComponent == null)
                        {
                            defaultComponent = component;
                        }
                        else
                        {
                            // For example, if two components of the type both report IsDefault,
                            // the second one found triggers this.
                            throw new SpcfComponentFactoryException("More than one default component exist.");
                        }
                    }
                }
            }
            return defaultComponent;
        }

        /// <summary>
        /// <see cref="SpcfComponentFactory.ContainsComponent"/>
        /// </summary>
        public override bool ContainsComponent(String name) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");
            try
            {
                return mPlatformSpecific.ContainsObject(name);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
        }

        /// <summary>
        /// <see cref="SpcfComponentFactory.GetComponentType"/>
        /// </summary>
        public override Type GetComponentType(String name) 
        {
            AssertInit();
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");
            try
            {
                // A missing name can appear as a NullReferenceException, which is also mapped to
                // SpcfComponentNotFoundException below.
                return mPlatformSpecific.GetType(name);
            }
            catch (Spring.Objects.Factory.NoSuchObjectDefinitionException e)
            {
                throw new SpcfComponentNotFoundException(e);
            }
            catch (Spring.Objects.ObjectsException e)
            {
                throw new SpcfComponentFactoryException(e);
            }
            catch (System.NullReferenceException e)
            {
                throw new SpcfComponentNotFoundException(e);
            }
        }

        public override T GetRemoteComponent<T>(String name, ISpcfNode node)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");
            Object result = default(T);
            try
            {
                // GetComponent performs the initialization check and validates the name again.
                result = GetComponent<T>(name);
                if (result != null)
                {
                    // A component that is not an ISpcfRemoteProxy, or a failed cast to T inside
                    // GetComponent, ends in SpcfClassCastException.
                    ISpcfRemoteProxy proxy = (ISpcfRemoteProxy)result;
                    // Sets the node on the object Spring returned. If that definition is a
                    // singleton, every holder of it sees the new node.
                    proxy.Node = node;
                }
            }
            catch(InvalidCastException )
            {
                throw new SpcfClassCastException();
            }
            return (T)result;
        }

        /// <summary>
        /// Get factory for specific platform.
        /// There is no specific way, except it is platform specific.
        /// </summary>
        /// <returns>Factory for specific platform.</returns>
        [CLSCompliant(false)]
        public AbstractApplicationContext ToSpecific()
        {
            // Null when uninitialized or reset.
            return mPlatformSpecific;
        }

        private void AssertInit()
        {
            if (mPlatformSpecific == null)
            {
                throw new SpcfComponentFactoryException("Component factory is not initialized!");
            }
        }

        /// <summary>
        /// Check if the specified component is the default component.
        /// </summary>
        /// <param name="component">The specified component to be checked</param>
        /// <returns>True if the specified component is the default component.</returns>
        private bool IsDefaultComponent(object component)
        {
            Boolean isDefault = false;
            // Any object that is not an ISpcfComponent is never treated as default.
            if( component is Intuit.Spc.Foundations.Component.ISpcfComponent )
            {
                isDefault = ((Intuit.Spc.Foundations.Component.ISpcfComponent)component).IsDefault();
            }
            return isDefault;
        }
        protected override void DoReset() 
        {
            // Safe to call repeatedly: after the first call the field is null and nothing is
            // disposed again.
            if (mPlatformSpecific != null)
            {
                mPlatformSpecific.Dispose();
            }
            mPlatformSpecific = null;
        }
    }
}
