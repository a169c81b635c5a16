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
        /// This build runs on .NET, never on the Java platform.
        /// </summary>
        public static bool IsJavaPlatform()
        {
            return false;
        }

        public static void Exit(int exitCode)
        {
            Environment.Exit(exitCode);
        }

        public static string FileSeparator
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        /// <summary>
        /// The path of a common folder, without a trailing separator.
        /// </summary>
        public static string GetCommonDirectory(SpcfCommonDirectoryEnum directory)
        {
            return Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
