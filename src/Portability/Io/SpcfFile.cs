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
