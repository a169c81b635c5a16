namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Base of the enumerations whose members are told apart by a numeric id.
    /// </summary>
    public abstract class SpcfIdentifierEnum
    {
        /// <summary>
        /// The id of this member.
        /// </summary>
        protected readonly int mId;

        /// <summary>
        /// Makes a member with its id.
        /// </summary>
        /// <param name="id">The member's id.</param>
        protected SpcfIdentifierEnum(int id)
        {
            mId = id;
        }
    }
}
