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

        public virtual SpcfArrayList<T> CreateArrayList<T>()
        {
            return SpcfArrayList<T>.CreateInstance<T>();
        }

        public virtual SpcfHashMap<K, V> CreateHashMap<K, V>()
        {
            return SpcfHashMap<K, V>.CreateInstance<K, V>();
        }

        public virtual SpcfHashMap<K, V> CreateHashMap<K, V>(int capacity)
        {
            return SpcfHashMap<K, V>.CreateInstance<K, V>(capacity);
        }

        public virtual SpcfStringBuilder CreateStringBuilder()
        {
            return SpcfStringBuilder.CreateInstance();
        }

        public virtual SpcfStringBuilder CreateStringBuilder(string text)
        {
            SpcfStringBuilder builder = SpcfStringBuilder.CreateInstance();
            builder.Append(text);
            return builder;
        }
    }
}
