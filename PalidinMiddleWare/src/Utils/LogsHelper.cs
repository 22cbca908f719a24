/*
 * Collects PALIDIN log files into a staging folder, zips it to
 * C:\ProgramData\PALIDIN\<machine>_<unitId>_PalidinLogs.zip and uploads the zip to Azure Blob
 * Storage with a shared-key credential. UploadLogs drives the order: delete any previous zip and
 * staging folder, copy and zip, upload, then clean up again. Most errors are caught and written to
 * the middleware log, so callers get no failure signal.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;
using System.Net.Http;
using Azure;
using Azure.Storage;
using Azure.Storage.Blobs;
using System.Security.Cryptography;
using Azure.Storage.Blobs.Models;
using System.Xml.XPath;
using RestSharp;

namespace PalidinMiddleWare.Utils
{
    internal class LogsHelper
    {
        /// <summary>
        /// Staging folder shared by ZipLogs, CopyFiles and DeleteLogs. The latter two repeat the
        /// literal rather than using this field.
        /// </summary>
        private static string startPathPL = @"C:\ProgramData\PALIDIN\LogsToAzure";
        /// <summary>
        /// The static initializer constructs this writer once, which appends one empty log entry
        /// the first time the class is used.
        /// </summary>
        private static LogWriterMW writer = new LogWriterMW("");

        /// <summary>
        /// Copies files from logs folder to LogsToAzure and zips them
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="machineName"></param>
        public static void ZipLogs(Guid unitId, string machineName)
        {
            // CopyFiles catches its own errors, so zipping goes ahead with whatever was copied.
            // CreateFromDirectory throws if the zip already exists, which is why UploadLogs calls
            // DeleteLogs first.
            try
            {
                /*Zip Logs*/
                CopyFiles();
                // The zip holds the folder's contents, not the folder itself.
                ZipFile.CreateFromDirectory(startPathPL, $@"C:\ProgramData\PALIDIN\{machineName}_{unitId}_PalidinLogs.zip");
            }
            catch (Exception ex)
            {
                writer.LogWrite("An error ocurred while zipping the logs: " + ex.Message);
            }
        }
        /// <summary>
        /// Cleans log files to send, to avoid not clean folder errors or any stuck file
        /// </summary>
        public static void DeleteLogs(Guid unitId, string machineName)
        {
            //If zip file exists delete it to send a new one
            if (File.Exists($@"C:\ProgramData\PALIDIN\{machineName}_{unitId}_PalidinLogs.zip"))
            {
                File.Delete($@"C:\ProgramData\PALIDIN\{machineName}_{unitId}_PalidinLogs.zip");
            }

            //If Logs to Azure folder exists delete it to send a new one
            if (Directory.Exists(@"C:\ProgramData\PALIDIN\LogsToAzure"))
            {
                // This method has no try/catch, so a locked file throws to the caller.
                // DeleteDirectory is used so that read-only files are cleared before deletion.
                DeleteDirectory(@"C:\ProgramData\PALIDIN\LogsToAzure");
            }
        }

        /// <summary>
        /// Copies the files from logs folder
        /// </summary>
        private static void CopyFiles()
        {
            // File.Copy is called without overwrite. A leftover staging file with the same name
            // throws and aborts every copy after it, so the staging folder is expected to have
            // been cleared by DeleteLogs.
            string folderPath = @"C:\ProgramData\PALIDIN\LogsToAzure";
            try
            {
                Directory.CreateDirectory(folderPath);

                //Copy simple txt
                string Trace = @"C:\ProgramData\PALIDIN\logs\Trace.txt";
                string Warn = @"C:\ProgramData\PALIDIN\logs\Warn.txt";
                string Info = @"C:\ProgramData\PALIDIN\logs\Info.txt";
                // This is the file LogWriterMW appends to. Windows paths ignore case, so "logs"
                // and "Logs" are the same folder.
                string MiddleWareLog = @"C:\ProgramData\PALIDIN\logs\MiddleWareLog.txt";
                string ResourcesLog = @"C:\ProgramData\PALIDIN\logs\ResourcesLog.txt";
                string Debug = @"C:\ProgramData\PALIDIN\logs\Debug.txt";
                string Error = @"C:\ProgramData\PALIDIN\logs\Error.txt";
                string Fatal = @"C:\ProgramData\PALIDIN\logs\Fatal.txt";

                //Copy installers logs
                string retriveLibraryInstallLogName = "LIBRARY_INSTALL_";
                // These prefixes, together with the literal patterns below, find timestamped
                // installer and updater logs.
                string retriveEngineInstallLogName = "ENGINE_INSTALL_";
                string retriveDriversInstallLogName = "DRIVERS_INSTALL_";

                //Copy updater logs
                string retriveLibraryUpdaterLogName = "LIBRARY_UPDATER_";
                string retriveEngineUpdaterLogName = "ENGINE_UPDATER_";
                string retriveDriversUpdaterLogName = "DRIVERS_UPDATER_";

                //Copy simple Txt
                if (File.Exists(Trace))
                {
                    File.Copy(Trace, folderPath + @"\Trace.txt");
                }
                if (File.Exists(Warn))
                {
                    File.Copy(Warn, folderPath + @"\Warn.txt");
                }
                if (File.Exists(Info))
                {
                    File.Copy(Info, folderPath + @"\Info.txt");
                }
                if (File.Exists(MiddleWareLog))
                {
                    File.Copy(MiddleWareLog, folderPath + @"\MiddleWareLog.txt");
                }
                if (File.Exists(ResourcesLog))
                {
                    File.Copy(ResourcesLog, folderPath + @"\ResourcesLog.txt");
                }
                if (File.Exists(Debug))
                {
                    File.Copy(Debug, folderPath + @"\Debug.txt");
                }
                if (File.Exists(Error))
                {
                    File.Copy(Error, folderPath + @"\Error.txt");
                }
                if (File.Exists(Fatal))
                {
                    File.Copy(Fatal, folderPath + @"\Fatal.txt");
                }


                //Copy Installers Logs
                string startPath = @"C:\ProgramData\PALIDIN\logs";
                // For each prefix only one file is copied, whichever GetFiles lists first. It is
                // renamed without its suffix, e.g. LIBRARY_INSTALL_x.log becomes
                // LIBRARY_INSTALL.txt.
                var checkIsLibraryInstallLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveLibraryInstallLogName + "*").Any();
                string libraryInstallFile = Directory.GetFiles(startPath, "LIBRARY_INSTALL_*").FirstOrDefault();

                var checkIsEngineInstallLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveEngineInstallLogName + "*").Any();
                string engineInstallFile = Directory.GetFiles(startPath, "ENGINE_INSTALL_*").FirstOrDefault();

                var checkIsDriversInstallLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveDriversInstallLogName + "*").Any();
                string driversInstallFile = Directory.GetFiles(startPath, "DRIVERS_INSTALL_*").FirstOrDefault();

                //Copy Updater Logs
                var checkIsLibraryUpdaterLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveLibraryUpdaterLogName + "*").Any();
                string libraryUpdaterFile = Directory.GetFiles(startPath, "LIBRARY_UPDATER_*").FirstOrDefault();

                var checkIsEngineUpdaterLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveEngineUpdaterLogName + "*").Any();
                string engineUpdaterFile = Directory.GetFiles(startPath, "ENGINE_UPDATER_*").FirstOrDefault();

                var checkIsDriversUpdaterLogExisted = Directory.GetFiles(@"C:\ProgramData\PALIDIN\logs", retriveDriversUpdaterLogName + "*").Any();
                string driversUpdaterFile = Directory.GetFiles(startPath, "DRIVERS_UPDATER_*").FirstOrDefault();

                //Copy Installers logs
                if (checkIsLibraryInstallLogExisted)
                {
                    File.Copy(libraryInstallFile, folderPath + @"\LIBRARY_INSTALL.txt");
                }
                if (checkIsEngineInstallLogExisted)
                {
                    File.Copy(engineInstallFile, folderPath + @"\ENGINE_INSTALL.txt");
                }
                if (checkIsDriversInstallLogExisted)
                {
                    File.Copy(driversInstallFile, folderPath + @"\DRIVERS_INSTALL.txt");
                }


                //Copy Updater logs
                if (checkIsLibraryUpdaterLogExisted)
                {
                    File.Copy(libraryUpdaterFile, folderPath + @"\LIBRARY_UPDATER.txt");
                }
                if (checkIsEngineUpdaterLogExisted)
                {
                    File.Copy(engineUpdaterFile, folderPath + @"\ENGINE_UPDATER.txt");
                }
                if (checkIsDriversUpdaterLogExisted)
                {
                    File.Copy(driversUpdaterFile, folderPath + @"\DRIVERS_UPDATER.txt");
                }

            }
            catch (Exception ex)
            {
                // One failure skips all copies after it.
                writer.LogWrite("An error ocurred while coping the logs: " + ex.Message);
            }

        }

        public static void UploadLogs(Guid unitId, String machineName)
        {
            try
            {
                // The storage account name and key come from the application's config file.
                var accountName = System.Configuration.ConfigurationManager.AppSettings["StorageAccountName"];
                var accountKey = System.Configuration.ConfigurationManager.AppSettings["StorageAccountKey"];
                StorageSharedKeyCredential credential = new StorageSharedKeyCredential(accountName, accountKey);
                // 4 × 1024 × 1024 = 4,194,304 bytes. Zips up to that size go in a single request.
                // Larger ones are staged in blocks of that size, e.g. a 10 MiB zip goes up as 4, 4
                // and 2 MiB blocks.
                BlobUploadOptions uploadOptions = new BlobUploadOptions()
                {
                    TransferOptions = new Azure.Storage.StorageTransferOptions()
                    {
                        // Set the maximum size of a block to upload to a blob during an upload.
                        MaximumTransferSize = 4L * 1024L * 1024L,

                        // Set the amount of data to upload in the initial request to avoid chunking.
                        // If set to null, the initial request will be the entire file to upload,
                        // allowing server-side deduplication for identical blobs.
                        InitialTransferSize = 4L * 1024L * 1024L
                    }
                };


                // The first cleanup lets ZipLogs and CopyFiles start from an empty state.
                DeleteLogs(unitId, machineName);
                ZipLogs(unitId, machineName);
                // The blob name matches the local zip name, so each machine and unit pair maps to
                // one blob.
                BlobClient blob = new BlobClient(new Uri($@"https://logs.example/desktoplogs/" + machineName + "_" + unitId + "_PalidinLogs.zip"), credential);

                // The whole zip is read into memory before uploading.
                var stream = new MemoryStream(System.IO.File.ReadAllBytes($@"C:\ProgramData\PALIDIN\{machineName}_{unitId}_PalidinLogs.zip"));
                blob.Upload(stream, uploadOptions);
                stream.Close();

                // If the upload throws, this cleanup is skipped. The local zip and staging folder
                // then remain until the next call's first DeleteLogs.
                DeleteLogs(unitId, machineName);

            }
            catch (Exception ex)
            {
                writer.LogWrite("Error uploading logs: " + ex.Message);
            }
        }
        /// <summary>
        /// Depth first: files are set to Normal so read-only files can be deleted, subfolders are
        /// emptied recursively, and then the now-empty folder is removed with a non-recursive
        /// delete.
        /// </summary>
        public static void DeleteDirectory(string target_dir)
        {
            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(target_dir, false);
        }
    }
}
