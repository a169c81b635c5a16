namespace Intuit.Spc.Foundations.Primary.Serialization
{
    /// <summary>
    /// Supplies data to a <see cref="SpcfXmlBinder"/> while it binds; a remote client hands its
    /// own on to the binder.
    /// </summary>
    public interface ISpcfXmlBinderDataInjector
    {
    }
}
