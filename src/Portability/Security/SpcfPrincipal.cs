using System;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Portability.Security
{
    /// <summary>
    /// The user on whose behalf the current thread works: an id, a name, roles and a realm.
    /// </summary>
    public class SpcfPrincipal
    {
        [ThreadStatic]
        private static SpcfPrincipal sCurrent;

        private readonly string mId;
        private readonly string mName;
        private readonly SpcfList<SpcfRole> mRoles;
        private readonly SpcfRealm mCurrentRealm;

        /// <summary>
        /// Makes a principal; set it as <see cref="Current"/> for a thread to work on its behalf.
        /// </summary>
        /// <param name="id">The user's id.</param>
        /// <param name="name">The user's name.</param>
        /// <param name="roles">The roles the user holds.</param>
        /// <param name="currentRealm">The realm the user works in.</param>
        public SpcfPrincipal(string id, string name, SpcfList<SpcfRole> roles, SpcfRealm currentRealm)
        {
            mId = id;
            mName = name;
            mRoles = roles;
            mCurrentRealm = currentRealm;
        }

        /// <summary>
        /// The principal of the current thread; null until one is set.
        /// </summary>
        public static SpcfPrincipal Current
        {
            get { return sCurrent; }
            set { sCurrent = value; }
        }

        public virtual string Id
        {
            get { return mId; }
        }

        public virtual string Name
        {
            get { return mName; }
        }

        public virtual SpcfList<SpcfRole> Roles
        {
            get { return mRoles; }
        }

        public virtual SpcfRealm CurrentRealm
        {
            get { return mCurrentRealm; }
        }

        /// <summary>
        /// Tells whether the principal is authenticated, which it is when it carries an id.
        /// </summary>
        /// <returns>True when it carries an id.</returns>
        public virtual bool IsAuthenticated()
        {
            return !string.IsNullOrEmpty(mId);
        }
    }
}
