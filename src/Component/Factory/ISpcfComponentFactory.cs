using System;
using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Factory
{
    /// <summary>
    /// Gives components by name and by type from the component definitions.
    /// </summary>
    public interface ISpcfComponentFactory
    {
        bool ContainsComponent(String componentName);

        /// <summary>
        /// The named component, a remote proxy, bound to the node.
        /// </summary>
        T GetRemoteComponent<T>(String componentName, ISpcfNode node);

        /// <summary>
        /// The one component of the type that says it is the default, or default(T).
        /// </summary>
        T GetDefaultComponentOfType<T>(Type componentType);

        SpcfMap<String, T> GetComponentsOfType<T>(Type componentType);

        T GetComponent<T>(String componentName);

        T GetComponent<T>(String componentName, Type componentType);

        Type GetComponentType(String componentName);
    }
}
