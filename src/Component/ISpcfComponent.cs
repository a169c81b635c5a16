namespace Intuit.Spc.Foundations.Component
{
    /// <summary>
    /// A component that can say whether it is the default one of its type.
    /// </summary>
    public interface ISpcfComponent
    {
        /// <summary>
        /// Tells whether this component is the default one of its type.
        /// </summary>
        /// <returns>True for the default component.</returns>
        bool IsDefault();
    }
}
