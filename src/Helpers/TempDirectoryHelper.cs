using System;
using IO = System.IO;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Provides a random temporary directory
    /// </summary>
    public class TempDirectoryHelper : IDisposable
    {
        readonly string tempPath;

        /// <summary>
        /// Creates a randomly named directory within the current users temp directory
        /// </summary>
        public TempDirectoryHelper()
        {
            //create temp directory
            tempPath = IO.Path.GetTempPath();
            // The random name makes a clash with other instances or existing entries unlikely.
            tempPath = IO.Path.Combine(tempPath, IO.Path.GetRandomFileName());
            IO.Directory.CreateDirectory(tempPath);
        }

        /// <summary>
        /// "Disposes" the temporary directory: The created temporary directory is deleted. Any errors are ignored by this method.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Recursive, so files left inside do not block deletion; any failure, including a
                // repeated Dispose, is swallowed so Dispose never throws.
                IO.Directory.Delete(tempPath, true);
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// The absolute path to the created directory
        /// </summary>
        public string DirectoryPath
        {
            get { return tempPath; }
        }

    }
}
