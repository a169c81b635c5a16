namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Walks a collection once, front to back.
    /// </summary>
    public interface ISpcfIterator<T>
    {
        bool HasNext();

        T Next();
    }
}
