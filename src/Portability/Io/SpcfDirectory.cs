namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A folder on disk.
    /// </summary>
    public class SpcfDirectory
    {
        private readonly string mPath;

        private SpcfDirectory(string path)
        {
            mPath = path;
        }

        /// <summary>
        /// Creates the folder, and those above it, when missing.
        /// </summary>
        /// <param name="path">The folder's path.</param>
        /// <returns>The folder.</returns>
        public static SpcfDirectory CreateDirectory(string path)
        {
            return new SpcfDirectory(System.IO.Directory.CreateDirectory(path).FullName);
        }

        /// <summary>
        /// The full path.
        /// </summary>
        public virtual string Path
        {
            get { return mPath; }
        }
    }
}
