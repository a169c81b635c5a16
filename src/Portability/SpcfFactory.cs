using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Makes the portable collections and builders.
    /// </summary>
    public class SpcfFactory
    {
        private static readonly SpcfFactory sInstance = new SpcfFactory();

        private SpcfFactory() { }

        public static SpcfFactory Instance
        {
            get { return sInstance; }
        }

        /// <summary>
        /// Makes an empty list.
        /// </summary>
        /// <returns>The new list.</returns>
        public virtual SpcfArrayList<T> CreateArrayList<T>()
        {
            return SpcfArrayList<T>.CreateInstance<T>();
        }

        /// <summary>
        /// Makes an empty map.
        /// </summary>
        /// <returns>The new map.</returns>
        public virtual SpcfHashMap<K, V> CreateHashMap<K, V>()
        {
            return SpcfHashMap<K, V>.CreateInstance<K, V>();
        }

        /// <summary>
        /// Makes an empty map with room for a number of entries.
        /// </summary>
        /// <param name="capacity">The number of entries it holds before it grows.</param>
        /// <returns>The new map.</returns>
        public virtual SpcfHashMap<K, V> CreateHashMap<K, V>(int capacity)
        {
            return SpcfHashMap<K, V>.CreateInstance<K, V>(capacity);
        }

        /// <summary>
        /// Makes an empty string builder.
        /// </summary>
        /// <returns>The new builder.</returns>
        public virtual SpcfStringBuilder CreateStringBuilder()
        {
            return SpcfStringBuilder.CreateInstance();
        }

        /// <summary>
        /// Makes a string builder that starts with the text.
        /// </summary>
        /// <param name="text">The text it starts with.</param>
        /// <returns>The new builder.</returns>
        public virtual SpcfStringBuilder CreateStringBuilder(string text)
        {
            SpcfStringBuilder builder = SpcfStringBuilder.CreateInstance();
            builder.Append(text);
            return builder;
        }
    }
}
