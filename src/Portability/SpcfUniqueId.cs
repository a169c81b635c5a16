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
        public static SpcfUniqueId CreateInstance(string value)
        {
            return new SpcfUniqueId(Guid.Parse(value));
        }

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

        public override bool Equals(object other)
        {
            return other is SpcfUniqueId && ((SpcfUniqueId)other).mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue.ToString();
        }
    }
}
