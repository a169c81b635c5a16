namespace Intuit.Spc.Foundations.Portability.Collections
{
    /// <summary>
    /// Two values held together.
    /// </summary>
    public class SpcfPair<K, V>
    {
        private readonly K mKeyItem;
        private readonly V mValueItem;

        /// <summary>
        /// Holds the two values together.
        /// </summary>
        /// <param name="keyItem">The first value, the key.</param>
        /// <param name="valueItem">The second value.</param>
        public SpcfPair(K keyItem, V valueItem)
        {
            mKeyItem = keyItem;
            mValueItem = valueItem;
        }

        public virtual K KeyItem
        {
            get { return mKeyItem; }
        }

        public virtual V ValueItem
        {
            get { return mValueItem; }
        }
    }
}
