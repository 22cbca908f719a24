/*
 * Builds a FileInfo for a file in a folder, creating the folder when it is missing and, unless
 * told otherwise, choosing a name that does not collide with an existing file.
 * PrepareDirectoryAndFilename handles the folder and any error, and NextFileName picks the name
 * and may delete a file whose path it reuses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NLog;

namespace DaldaLor.Code
{
    /// <summary>
    /// Prepares a file path in a folder, as the middleware's DataAccess does for its own files.
    /// </summary>
    public static class FileName
    {
        /// <summary>
        /// Any file in the folder whose name begins with the base name, with any extension, counts.
        /// If one was created within five seconds of now, it is deleted and its path is returned.
        /// Otherwise a bracketed number is added until the name is free: report.pdf, then
        /// report(1).pdf, then report(2).pdf.
        /// </summary>
        private static FileInfo NextFileName(string filename)
        {
            int number = 1;
            string directoryName = Path.GetDirectoryName(filename);
            string numberedName = Path.GetFileNameWithoutExtension(filename) + "({0})";
            string extension = Path.GetExtension(filename);
            string searchPattern = Path.GetFileNameWithoutExtension(filename) + "*";
            IEnumerable<string> collection = Directory.EnumerateFiles(directoryName, searchPattern);
            if (collection.Any())
            {
                string recentFile = filename;
                bool recentFileFound = false;
                foreach (string item in collection)
                {
                    if (Math.Abs((File.GetCreationTimeUtc(item) - DateTime.UtcNow).TotalSeconds) < 5.0)
                    {
                        recentFile = item;
                        recentFileFound = true;
                        break;
                    }
                }
                if (recentFileFound)
                {
                    File.Delete(recentFile);
                    return new FileInfo(recentFile);
                }
            }
            while (File.Exists(filename))
            {
                filename = Path.Combine(directoryName, string.Format(numberedName, number++) + extension);
            }
            return new FileInfo(filename);
        }

        /// <summary>
        /// An empty fileName only makes sure the folder exists and returns null. For a folder that
        /// already exists, the name goes through NextFileName unless doNotSuffix is set; a folder
        /// created here is new, so the plain name is returned. Any exception is logged and gives
        /// null, so callers must handle null.
        /// </summary>
        public static FileInfo PrepareDirectoryAndFilename(string filePath, string fileName, bool doNotSuffix = false)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    return null;
                }
                string filename = Path.Combine(filePath, fileName);
                if (Directory.Exists(filePath))
                {
                    if (doNotSuffix)
                    {
                        return new FileInfo(filename);
                    }
                    return NextFileName(filename);
                }
                Directory.CreateDirectory(filePath);
                return new FileInfo(filename);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("file").Error(ex, "[PrepareDirectoryAndFilename] Error creating directory or file: " + ex.Message);
                return null;
            }
        }
    }
}
