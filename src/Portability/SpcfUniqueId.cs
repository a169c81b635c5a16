using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// A globally unique id. Two ids with the same value are equal, though == still compares
    /// references.
    /// </summary>
    public sealed class SpcfUniqueId
    {
        private readonly Guid mValue;

        private SpcfUniqueId(Guid value)
        {
            mValue = value;
        }

        /// <summary>
        /// Parses a GUID in any of its usual forms.
        /// </summary>
        /// <param name="value">The GUID's text.</param>
        /// <returns>The id.</returns>
        public static SpcfUniqueId CreateInstance(string value)
        {
            return new SpcfUniqueId(Guid.Parse(value));
        }

        /// <summary>
        /// Makes a new random id.
        /// </summary>
        /// <returns>The id.</returns>
        public static SpcfUniqueId GenerateRandomUniqueId()
        {
            return new SpcfUniqueId(Guid.NewGuid());
        }

        /// <summary>
        /// The braced form, for example {b5073cb5-32cd-35ee-8428-56d2b318d856}.
        /// </summary>
        public string StandardFormatString
        {
            get { return mValue.ToString("B"); }
        }

        /// <summary>
        /// Compares ids by value.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns>True when it is an id of the same value.</returns>
        public override bool Equals(object other)
        {
            return other is SpcfUniqueId && ((SpcfUniqueId)other).mValue == mValue;
        }

        /// <summary>
        /// Hashes the id's value.
        /// </summary>
        /// <returns>The value's hash.</returns>
        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        /// <summary>
        /// Gives the id without braces.
        /// </summary>
        /// <returns>The form 8-4-4-4-12.</returns>
        public override string ToString()
        {
            return mValue.ToString();
        }
    }
}
