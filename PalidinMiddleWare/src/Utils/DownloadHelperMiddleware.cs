/*
 * Removes a set of installed components, registry data and folders from a Windows machine, and
 * fetches an updater settings file into the install folder. The uninstall path runs each shell
 * step through ExecuteCommand, which waits for it to finish, so registry deletion, product
 * uninstalls and folder removals happen strictly in order. It then deletes two files, launches a
 * fixed uninstall script with elevation through ExecuteCommand2 and ends the process.
 * DownloadUpdaterIni downloads the stable ini, confirms it exists and exits the process if not,
 * then replaces the installed ini by deleting it and moving the new file in.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using PalidinResources.Utils;

namespace PalidinMiddleWare.Utils
{
    public class DownloadHelperMiddleware
    {
        public static void ExecuteCommand(string command)
        {
            Process proc = new Process();
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = "cmd.exe";
            psi.Arguments = "/c \"" + command + "\"";
            proc.StartInfo = psi;
            // psi and proc.StartInfo are the same object here, so setting the window style after
            // the assignment still takes effect.
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proc.Start();
            proc.WaitForExit();
        }
        /// <summary>
        /// The runas verb requires UseShellExecute to be true and asks Windows for elevation.
        /// Process.Start returns without waiting, so the script keeps running after the caller
        /// moves on. A failed start, such as a declined elevation prompt, is caught and only
        /// written to the console.
        /// </summary>
        public static void ExecuteCommand2(string command)
        {
            try
            {
                string commandPath = @"C:\Program Files (x86)\FraudFighter\PALIDIN\uninstall.cmd";

                // Create a new process start info
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = commandPath,
                    Verb = "runas",  // Ensures the process is run with elevated privileges
                    UseShellExecute = true,  // Required when Verb is set to "runas"
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // Start the process
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error running script: " + ex.Message);
            }
        }

        public static void ExecuteCommandsUninstall()
        {
            try
            {
                // SpecialFolder.Personal resolves to the current user's Documents folder, so this
                // folder is removed along with the fixed paths below.
                string downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Palidin");

                ExecuteCommand(@"reg delete ""HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\SolteTo"" /f");

                string[] productsToUninstall = new string[] { "AssureID Document Library", "AssureID Sentinel", "AssureID Sentinel (x64)", "i-Dentify Document Reader Drivers (x64)", "Document Engine", "TrueAuthentication" };
                // Each name is passed to wmic in turn, and because ExecuteCommand waits, one
                // uninstall finishes before the next starts.
                foreach (string product in productsToUninstall)
                {
                    ExecuteCommand($@"wmic product where name=""{product}"" call uninstall /nointeractive");
                }

                try
                {
                    string[] directoriesToRemove = {
                        @"C:\ProgramData\FraudFighters",
                        @"C:\ProgramData\ABBYY",
                        @"C:\ProgramData\3M",
                        @"C:\Program Files (x86)\Acuant",
                        @"C:\Program Files\Acuant",
                        @"C:\Program Files (x86)\Document Engine",
                        @"C:\Program Files (x86)\Veridocs",
                        @"C:\RalvaZa",
                        @"C:\Palidin",
                        downloadPath,
                        @"C:\ProgramData\AssureTec"
                    };

                    foreach (string directory in directoriesToRemove)
                    {
                        // Only folders that exist are handed to RD /S /Q, which deletes the whole
                        // tree without prompting.
                        if (Directory.Exists(directory))
                        {
                            ExecuteCommand(@"@RD /S /Q """ + directory + @"""");
                        }
                    }

                    // These two files are deleted through the .NET file API rather than through
                    // cmd.
                    if (File.Exists(@"C:\Program Files (x86)\FraudFighter\PALIDIN.licx"))
                    {
                        File.Delete(@"C:\Program Files (x86)\FraudFighter\PALIDIN.licx");
                    }

                    if (File.Exists(@"C:\ProgramData\PALIDIN\Data\__QUATAVOHistoryDB.db"))
                    {
                        File.Delete(@"C:\ProgramData\PALIDIN\Data\__QUATAVOHistoryDB.db");
                    }
                    ExecuteCommand2($@"wmic product where name=""PALIDIN"" call uninstall");
                    // Ends the process with code 0 right after the elevated script is started, so
                    // the caller never regains control. Exceptions from any earlier step in either
                    // try block are caught and dropped.
                    Environment.Exit(0);
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception e)
            {
            }
        }

        public static void DownloadUpdaterIni(Guid unitId, LogWriterMW writer, DataDogLogger logger)
        {
            // Output goes to the console, the local log writer and the remote logger, and each
            // remote message carries the unit id and machine name.
            writer.LogWrite($"[DownloadUpdaterIni] start downloading Stable release .ini");
            string UpdaterInistable = "PALIDINUpdater_stable.ini";
            string downloadPath = @"C:\ProgramData\FraudFighters\Downloads\";

            try
            {
                using (WebClient client = new WebClient())
                {
                    // Only a WebException from the download is handled here. Execution then falls
                    // through, so the existence check below decides whether to continue.
                    try
                    {
                        client.DownloadFile($"https://updates.example/releases/{UpdaterInistable}", downloadPath + UpdaterInistable);
                    }
                    catch (WebException ex)
                    {
                        Console.WriteLine("[ERROR] Error downloading [" + UpdaterInistable + "]");
                        writer.LogWrite("[ERROR] Error downloading [" + UpdaterInistable + "]");
                        writer.LogWrite(ex.Message);
                        logger.LogInfo($"[DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}] Error downloading [{UpdaterInistable}]");
                    }
                    Console.WriteLine($"Finished download of: {UpdaterInistable}");
                    writer.LogWrite($"Finished download of: {UpdaterInistable}");

                    Console.WriteLine($"Validate file {UpdaterInistable} location.");
                    writer.LogWrite($"Validate that download file: {UpdaterInistable}");

                    // If the file is missing the process ends with code 0, so the move step is
                    // never reached in that case.
                    if ((File.Exists(downloadPath + UpdaterInistable)))
                    {
                        Console.WriteLine(UpdaterInistable + " found.");
                        writer.LogWrite(UpdaterInistable + " found.");
                        logger.LogInfo($"[DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}] {UpdaterInistable} found.");
                    }
                    else
                    {
                        Console.WriteLine("[ERROR] " + UpdaterInistable + " was not found, cannot proceed.");
                        writer.LogWrite("[ERROR] " + UpdaterInistable + " not found, cannot proceed with update. Exiting.");
                        logger.LogError($"[ERROR] [DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}] {UpdaterInistable} not found, cannot proceed with update. Exiting.");
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error downloading " + UpdaterInistable);
                writer.LogWrite("[ERROR] Error downloading " + UpdaterInistable);
                writer.LogWrite(ex.Message);
                logger.LogError($"[DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}]  Error downloading {UpdaterInistable}: {ex.Message}");
            }
            // Combine yields the same path as the concatenation used above, because downloadPath
            // already ends with a backslash.
            string sourcePath = System.IO.Path.Combine(downloadPath, UpdaterInistable);
            string destinationPath = System.IO.Path.Combine(@"C:\Program Files (x86)\FraudFighter\PALIDIN\", "PALIDINUpdater.ini");

            try
            {
                // The File.Move overload used here throws if the destination exists, so any old
                // ini is deleted first.
                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }

                // Renames the file to PALIDINUpdater.ini as it moves. A missing source throws and
                // is logged by the catch below instead of stopping the process.
                File.Move(sourcePath, destinationPath);
                Console.WriteLine(".ini File successfully moved and renamed!");
                logger.LogInfo($"[DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}] .ini File successfully moved and renamed. ready to update stable release.");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                writer.LogWrite($"[ERROR] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}] Error moving .ini: {ex.Message}");
                logger.LogError($"[DownloadUpdaterIni] [UnitId: {unitId}] [Unit Name: {Environment.MachineName}]   Error moving .ini: {ex.Message}");
            }
        }
    }
}
