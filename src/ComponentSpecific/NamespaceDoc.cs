namespace Intuit.Spc.Foundations.ComponentSpecific
{
    /// <summary>
    /// The namespace Intuit.Spc.Foundations.ComponentSpecific.NamespaceDoc is used to provide documentation for the namespace Intuit.Spc.Foundations.ComponentSpecific
    /// and is intentionally unused.
    /// </summary>
    class NamespaceDoc
    {
    }
}
