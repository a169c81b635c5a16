namespace Intuit.Spc.Foundations.Portability.Io
{
    /// <summary>
    /// A path to a file. Making the object touches nothing on disk.
    /// </summary>
    public class SpcfFile
    {
        private readonly string mPath;

        private SpcfFile(string path)
        {
            mPath = System.IO.Path.GetFullPath(path);
        }

        /// <summary>
        /// Makes the object for a file's path, without creating or emptying the file.
        /// </summary>
        /// <param name="path">The file's path, full or relative to the current folder.</param>
        /// <returns>The file.</returns>
        public static SpcfFile CreateFile(string path)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(path, "path");
            return new SpcfFile(path);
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
