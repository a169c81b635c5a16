namespace Intuit.Spc.Foundations.Component.Xml
{
    /// <summary>
    /// Resolves links between bound objects; the library's callers pass none.
    /// </summary>
    public interface ISpcfLinkResolver
    {
    }
}
