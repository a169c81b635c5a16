namespace Intuit.Spc.Foundations.Component
{
    /// <summary>
    /// A component that can say whether it is the default one of its type.
    /// </summary>
    public interface ISpcfComponent
    {
        bool IsDefault();
    }
}
