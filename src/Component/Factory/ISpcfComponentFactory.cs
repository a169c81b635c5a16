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
        /// <summary>
        /// Tells whether a component is defined under the name.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        /// <returns>True when it is defined.</returns>
        bool ContainsComponent(String componentName);

        /// <summary>
        /// The named component, a remote proxy, bound to the node.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        /// <param name="node">The node that the proxy calls.</param>
        /// <returns>The proxy.</returns>
        T GetRemoteComponent<T>(String componentName, ISpcfNode node);

        /// <summary>
        /// The one component of the type that says it is the default, or default(T).
        /// </summary>
        /// <param name="componentType">The components' type.</param>
        /// <returns>The default component, or default(T) when there is none.</returns>
        T GetDefaultComponentOfType<T>(Type componentType);

        /// <summary>
        /// Gives the components of a type.
        /// </summary>
        /// <param name="componentType">The components' type.</param>
        /// <returns>Each component of the type under its name.</returns>
        SpcfMap<String, T> GetComponentsOfType<T>(Type componentType);

        /// <summary>
        /// Gives the named component.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        /// <returns>The component.</returns>
        T GetComponent<T>(String componentName);

        /// <summary>
        /// Gives the named component, which must be of the given type.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        /// <param name="componentType">The type it must have.</param>
        /// <returns>The component.</returns>
        T GetComponent<T>(String componentName, Type componentType);

        /// <summary>
        /// Gives the type of the named component.
        /// </summary>
        /// <param name="componentName">The component's name.</param>
        /// <returns>Its type.</returns>
        Type GetComponentType(String componentName);
    }
}
