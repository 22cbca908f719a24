/*
 * Collects local log files into a staging folder, zips them and uploads the archive to Azure Blob
 * Storage, then removes the local copies. UploadLogs drives the sequence: DeleteLogs clears
 * leftovers, then ZipLogs calls CopyFiles to fill the staging folder and compresses it, and the
 * zip is read into memory and uploaded. The zip on disk and the blob are both named from the
 * machine name and unit id, so they match. All methods are static and share one logger field,
 * which each entry point reassigns before use.
 */
using System;
using System.IO;
using System.Linq;
using Azure;
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using NLog;
using Telerik.WinControls.Zip.Extensions;

namespace DaldaLor.Utils
{
    class LogsHelper
    {
        #region params
        private static Logger logger;
        /// <summary>
        /// Staging folder that CopyFiles fills and ZipLogs compresses; CopyFiles uses its own
        /// literal for the same path, so the two must stay equal or the zip misses the copies.
        /// </summary>
        static string startPathPL = "C:\\ProgramData\\PALIDIN\\LogsToAzure";
        #endregion
        /// <summary>
        /// Removes the previous zip and the staging folder. A new run needs both gone because
        /// File.Copy without overwrite throws when a target already exists. Both checks skip absent
        /// paths, so on a clean machine nothing happens.
        /// </summary>
        public static void DeleteLogs(Guid unitId, string machineName)
        {
            
            if (File.Exists(string.Format(@"C:\ProgramData\PALIDIN\{0}_{1}_PalidinLogs.zip", machineName, unitId))){
                File.Delete(string.Format(@"C:\ProgramData\PALIDIN\{0}_{1}_PalidinLogs.zip", machineName, unitId));
            }
            if (Directory.Exists(startPathPL))
            {
                DeleteDirectory(startPathPL);
            }
        }

        /// <summary>
        /// Stages the logs and compresses the staging folder into the per-machine zip. Failures are
        /// only logged, so a caller learns of them later: UploadLogs does when reading the missing
        /// zip throws.
        /// </summary>
        public static void ZipLogs(Guid unitId, string machineName)
        {
            logger = LogManager.GetLogger("file");
            try
            {
                CopyFiles();
                ZipFile.CreateFromDirectory(startPathPL, string.Format(@"C:\ProgramData\PALIDIN\{0}_{1}" + @"_PalidinLogs.zip", machineName, unitId));
            }
            catch (Exception ex)
            {
                logger.Warn("An error ocurred while zipping the logs: " + ex.Message);
            }

        }

        /// <summary>
        /// Copies eight fixed log files into the staging folder, plus one matching file for each of
        /// six installer and updater prefixes. One try covers every copy, so the first failure
        /// skips all copies after it and keeps those already made. For example, Directory.GetFiles
        /// throws on a missing logs folder.
        /// </summary>
        private static void CopyFiles()
        {
            logger = LogManager.GetLogger("file");
            var destination = @"C:\ProgramData\PALIDIN\LogsToAzure";
            Directory.CreateDirectory(destination);
            var LogTrace = @"C:\ProgramData\PALIDIN\logs\Trace.txt";
            var LogWarn = @"C:\ProgramData\PALIDIN\logs\Warn.txt";
            var LogInfo = @"C:\ProgramData\PALIDIN\logs\Info.txt";
            var LogMiddleWare = @"C:\ProgramData\PALIDIN\logs\MiddleWareLog.txt";
            var LogResources = @"C:\ProgramData\PALIDIN\logs\ResourcesLog.txt";
            var LogDebug = @"C:\ProgramData\PALIDIN\logs\Debug.txt";
            var LogError = @"C:\ProgramData\PALIDIN\logs\Error.txt";
            var LogFatal = @"C:\ProgramData\PALIDIN\logs\Fatal.txt";

            var LibraryInstall = @"LIBRARY_INSTALL_";
            var EngineInstall = @"ENGINE_INSTALL_";
            var DriversInstall = @"DRIVERS_INSTALL_";
            var LibraryUpdater = @"LIBRARY_UPDATER_";
            var EngineUpdater = @"ENGINE_UPDATER_";
            var DriversUpdater = @"DRIVERS_UPDATER_";
            try
            {
                // Older logs validations
                if (File.Exists(LogTrace))
                {
                    File.Copy(LogTrace, destination + @"\Trace.txt");
                }
                if (File.Exists(LogWarn))
                {
                    File.Copy(LogWarn, destination + @"\Warn.txt");
                }
                if (File.Exists(LogInfo))
                {
                    File.Copy(LogInfo, destination + @"\Info.txt");
                }
                if (File.Exists(LogMiddleWare))
                {
                    File.Copy(LogMiddleWare, destination + @"\MiddleWareLog.txt");
                }
                if (File.Exists(LogResources))
                {
                    File.Copy(LogResources, destination + @"\ResourcesLog.txt");
                }
                if (File.Exists(LogDebug))
                {
                    File.Copy(LogDebug, destination + @"\Debug.txt");
                }
                if (File.Exists(LogError))
                {
                    File.Copy(LogError, destination + @"\Error.txt");
                }
                if (File.Exists(LogFatal))
                {
                    File.Copy(LogFatal, destination + @"\Fatal.txt");
                }
                string path = @"C:\ProgramData\PALIDIN\logs";
                string sourcePath = @"C:\ProgramData\PALIDIN\logs";

                // Each prefix is queried twice with the same folder and pattern, so when the Any
                // flag is true the FirstOrDefault path is non-null. Only the first match in
                // enumeration order is copied, and GetFiles gives no sort guarantee, so which file
                // is taken is not fixed.
                var matchingFilesLibraryInstall = Directory.GetFiles(path, LibraryInstall + "*").Any();
                var copyFilesLibraryInstall = Directory.GetFiles(sourcePath, "LIBRARY_INSTALL_*").FirstOrDefault();

                var matchingFilesEngineInstall = Directory.GetFiles(path, EngineInstall + "*").Any();
                var copyFilesEngineInstall = Directory.GetFiles(sourcePath, "ENGINE_INSTALL_*").FirstOrDefault();

                var matchingFilesDriversInstall = Directory.GetFiles(path, DriversInstall + "*").Any();
                var copyFilesDriversInstall = Directory.GetFiles(sourcePath, "DRIVERS_INSTALL_*").FirstOrDefault();

                var matchingFilesLibraryUpdater = Directory.GetFiles(path, LibraryUpdater + "*").Any();
                var copyFilesLibraryUpdater = Directory.GetFiles(sourcePath, "LIBRARY_UPDATER_*").FirstOrDefault();

                var matchingFilesEngineUpdater = Directory.GetFiles(path, EngineUpdater + "*").Any();
                var copyFilesEngineUpdater = Directory.GetFiles(sourcePath, "ENGINE_UPDATER_*").FirstOrDefault();

                var matchingFilesDriversUpdater = Directory.GetFiles(path, DriversUpdater + "*").Any();
                var copyFilesDriversUpdater = Directory.GetFiles(sourcePath, "DRIVERS_UPDATER_*").FirstOrDefault();

                if (matchingFilesLibraryInstall)
                {
                    // The target is the prefix without its trailing underscore plus .txt, e.g.
                    // LIBRARY_INSTALL_x.log becomes LIBRARY_INSTALL.txt.
                    File.Copy(copyFilesLibraryInstall, destination + @"\LIBRARY_INSTALL.txt");
                }
                if (matchingFilesEngineInstall)
                {
                    File.Copy(copyFilesEngineInstall, destination + @"\ENGINE_INSTALL.txt");
                }
                if (matchingFilesDriversInstall)
                {
                    File.Copy(copyFilesDriversInstall, destination + @"\DRIVERS_INSTALL.txt");
                }
                if (matchingFilesLibraryUpdater)
                {
                    File.Copy(copyFilesLibraryUpdater, destination + @"\LIBRARY_UPDATER.txt");
                }
                if (matchingFilesEngineUpdater)
                {
                    File.Copy(copyFilesEngineUpdater, destination + @"\ENGINE_UPDATER.txt");
                }
                if (matchingFilesDriversUpdater)
                {
                    File.Copy(copyFilesDriversUpdater, destination + @"\DRIVERS_UPDATER.txt");
                }
            }
            catch (Exception ex)
            {
                logger.Warn("An error ocurred while coping the logs: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the full cycle: clear, zip, upload, clear again. Every failure lands in the one
        /// catch and is logged as a warning, not rethrown; a missing zip is one such failure. After
        /// a failed upload the second DeleteLogs is skipped, so local files stay until the next
        /// call clears them first.
        /// </summary>
        public static void UploadLogs(Guid unitId, string machineName)
        {
            logger = LogManager.GetLogger("file");
            try
            {
                logger.Trace("Entered UploadLogs");
                StorageSharedKeyCredential storageCredential =
                new StorageSharedKeyCredential(System.Configuration.ConfigurationManager.AppSettings["StorageAccountName"], System.Configuration.ConfigurationManager.AppSettings["StorageAccountKey"]);

                // With both sizes at 4 MB, an archive up to 4 MB goes up in one request and a
                // larger one in 4 MB blocks; a 10 MB zip is sent as blocks of 4, 4 and 2 MB.
                BlobUploadOptions blobUploadOptionsl = new BlobUploadOptions
                {
                    TransferOptions = new StorageTransferOptions
                    {
                        MaximumTransferSize = 4 * 1024 * 1024, // 4MB
                        InitialTransferSize = 4 * 1024 * 1024 // 4MB
                    }
                };
                DeleteLogs(unitId, machineName);
                logger.Trace("UploadLogs - DeletedLogs finished");
                ZipLogs(unitId, machineName);
                logger.Trace("UploadLogs - ZipLogs finished");
                // The blob name follows the local zip name; Guid.ToString() and the {1} format
                // placeholder both give the default hyphenated form, so the names stay identical.
                Uri blobUri = new Uri("https://logstorage.example/desktoplogs/" + machineName + "_" + unitId.ToString() + @"_PalidinLogs.zip");

                BlobClient blobClient = new BlobClient(blobUri, storageCredential);

                // The whole archive is read into memory before upload, so memory use grows with
                // the zip size.
                MemoryStream memoryStream = new MemoryStream(File.ReadAllBytes(string.Format(@"C:\ProgramData\PALIDIN\{0}_{1}_PalidinLogs.zip", machineName, unitId)));

                blobClient.Upload(memoryStream, blobUploadOptionsl);
                logger.Trace("UploadLogs - UploadLogs finished");
                memoryStream.Close();

                DeleteLogs(unitId, machineName);
                logger.Trace("UploadLogs - DeletedLogs2 finished");
            }
            catch (Exception ex)
            {
                logger.Warn("Error uploading logs: " + ex.Message);
            }

        }

        /// <summary>
        /// Deletes a folder tree depth-first: files, then subfolders recursively, then the
        /// now-empty folder. This order is needed because Directory.Delete with recursive false
        /// throws on a non-empty folder.
        /// </summary>
        public static void DeleteDirectory(string target_dir)
        {
            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                // Clearing attributes such as read-only lets File.Delete succeed on files it would
                // otherwise refuse.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(target_dir, false);
        }

        /// <summary>
        /// Deletes top-level files in the logs folder that were not accessed in the last seven
        /// days; subfolders and their files are left alone.
        /// </summary>
        public static void DeleteOneWeekOldLogs()
        {
            // Process the list of files found in the directory.
            string[] fileEntries = Directory.GetFiles(@"C:\ProgramData\PALIDIN\Logs");
            foreach (string fileName in fileEntries)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // Compares last access time, not last write time, so an old file read recently
                // survives; a file last accessed eight days ago is deleted, one from six days ago
                // is kept.
                if (fileInfo.LastAccessTime < DateTime.Now.AddDays(-7))
                {
                    fileInfo.Delete();
                }
            }
        }
    }
}
