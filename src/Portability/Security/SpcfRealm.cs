namespace Intuit.Spc.Foundations.Portability.Security
{
    /// <summary>
    /// A realm that a principal works in.
    /// </summary>
    public class SpcfRealm
    {
        private readonly string mRealmId;

        /// <summary>
        /// Makes a realm.
        /// </summary>
        /// <param name="realmId">The realm's id.</param>
        public SpcfRealm(string realmId)
        {
            mRealmId = realmId;
        }

        public virtual string RealmId
        {
            get { return mRealmId; }
        }
    }
}
