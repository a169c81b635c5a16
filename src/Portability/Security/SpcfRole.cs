namespace Intuit.Spc.Foundations.Portability.Security
{
    /// <summary>
    /// A role that a principal holds.
    /// </summary>
    public class SpcfRole
    {
        private readonly string mName;

        /// <summary>
        /// Makes a role.
        /// </summary>
        /// <param name="name">The role's name.</param>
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
