using System;
using System.IO;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Facts about the platform and the process.
    /// </summary>
    public static class SpcfSystem
    {
        /// <summary>
        /// Tells whether this runs on the Java platform.
        /// </summary>
        /// <returns>False: this build runs on .NET.</returns>
        public static bool IsJavaPlatform()
        {
            return false;
        }

        /// <summary>
        /// Ends the process.
        /// </summary>
        /// <param name="exitCode">The process's exit code.</param>
        public static void Exit(int exitCode)
        {
            Environment.Exit(exitCode);
        }

        public static string FileSeparator
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        /// <summary>
        /// Gives the path of a common folder.
        /// </summary>
        /// <param name="directory">The folder.</param>
        /// <returns>Its path, without a trailing separator.</returns>
        public static string GetCommonDirectory(SpcfCommonDirectoryEnum directory)
        {
            return Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
