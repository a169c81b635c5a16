namespace Intuit.Spc.Foundations.Portability.Security
{
    /// <summary>
    /// A role that a principal holds.
    /// </summary>
    public class SpcfRole
    {
        private readonly string mName;

        public SpcfRole(string name)
        {
            mName = name;
        }

        public virtual string Name
        {
            get { return mName; }
        }
    }
}
