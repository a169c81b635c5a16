namespace Intuit.Spc.Foundations.Portability.Security
{
    /// <summary>
    /// A realm that a principal works in.
    /// </summary>
    public class SpcfRealm
    {
        private readonly string mRealmId;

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
