/*
 * Manages the local LiteDB history database in the ProgramData data folder and the registry value
 * its password comes from. DbName and DbNameNew build connection strings, and
 * GenerateLiteDBPassword derives the password from the unit key read by GetPALIDINUnitKey. The
 * presence of LiteDbZip.zip is the switch: before it exists, DbName opens the database without a
 * password. MoveOldLiteDbData copies the old contents into a password-protected file, archives the
 * old folder into that zip and moves the new file into the old one's place; after that, DbName
 * adds the password. So MoveOldLiteDbData must run before any code opens the database through
 * DbName expecting the password.
 */
using Ionic.Zip;
using LiteDB;
using Microsoft.Win32;
using PalidinMiddleWare.Utils;
using PalidinResources.Models;
using PalidinResources.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PalidinMiddleWare.DB
{
    public static class DataAccess
    {
        private static readonly string historyDBFileName = "__QUATAVOHistoryDB.db";

        private static readonly string appDataFolder = "C:\\ProgramData\\PALIDIN\\Data";

        private static LogWriter writer = new LogWriter("");

        /// <summary>
        /// Recomputed on every read. The file name never gets a suffix, and whether the password is
        /// included is decided per call from whether the zip exists.
        /// </summary>
        public static string DbName
        {
            get
            {
                FileInfo fileInfo = PrepareDirectoryAndFilename(appDataFolder, historyDBFileName, true);
                if (System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\LiteDbZip.zip"))
                {
                    return "Filename=" + fileInfo.FullName + ";Upgrade=true;Password=\"" + GenerateLiteDBPassword() + "\";Connection=Shared;";
                }
                return "Filename=" + fileInfo.FullName + ";Upgrade=true;Connection=Shared;";
            }
        }

        /// <summary>
        /// Connection string for the migration target __QUATAVOHistoryDB2.db, which always carries
        /// the password.
        /// </summary>
        public static string DbNameNew
        {
            get
            {
                FileInfo fileInfo = PrepareDirectoryAndFilename(appDataFolder, "__QUATAVOHistoryDB2.db", true);
                return "Filename=" + fileInfo.FullName + ";Upgrade=true;Password=\"" + GenerateLiteDBPassword() + "\";Connection=Shared;";
            }
        }

        /// <summary>
        /// Returns the first name that does not exist, appending (n) after the full name including
        /// any extension. For example, if a.db and a.db(1) exist, the result is a.db(2). Nothing is
        /// created on disk.
        /// </summary>
        public static FileInfo GetFileName(string path, string name)
        {
            string text = path + "\\" + name;
            int num = 0;
            while (System.IO.File.Exists(text))
            {
                num++;
                text = string.Format("{0}\\{1}({2})", path, name, num);
            }
            return new FileInfo(text);
        }

        /// <summary>
        /// Returns the last stored license_expiration record. It returns a new empty
        /// ExpierationDate when there are no records, or when opening or reading fails, for example
        /// when the file has a password but DbName supplied none.
        /// </summary>
        public static PalidinResources.Models.ExpierationDate GetLicenseExpiration()
        {
            try
            {
                using (LiteDatabase liteDatabase = new LiteDatabase(DbName))
                {
                    List<PalidinResources.Models.ExpierationDate> list = liteDatabase.GetCollection<PalidinResources.Models.ExpierationDate>("license_expiration").FindAll().ToList();
                    if (list == null || list.Count == 0)
                    {
                        liteDatabase.Dispose();
                        return new PalidinResources.Models.ExpierationDate();
                    }
                    liteDatabase.Dispose();
                    return list.Last();
                }
            }
            catch (Exception ex)
            {
                writer.LogWrite("[GetLicenseExpiration] Trying to acces protected data base without password. Error: " + ex.Message);
                return new PalidinResources.Models.ExpierationDate();
            }
        }

        /// <summary>
        /// Picks a name for a new file based on filename. If any file whose name starts with the
        /// same base was created within the last five seconds, it is deleted and its name reused.
        /// Otherwise it counts up: with report.db and report(1).db present, the result is
        /// report(2).db.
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
                    // Compares the absolute age in seconds, so a creation time slightly in the
                    // future also counts as recent.
                    if (Math.Abs((System.IO.File.GetCreationTimeUtc(item) - DateTime.UtcNow).TotalSeconds) < 5.0)
                    {
                        recentFile = item;
                        recentFileFound = true;
                        break;
                    }
                }
                if (recentFileFound)
                {
                    System.IO.File.Delete(recentFile);
                    return new FileInfo(recentFile);
                }
            }
            while (System.IO.File.Exists(filename))
            {
                filename = Path.Combine(directoryName, string.Format(numberedName, number++) + extension);
            }
            return new FileInfo(filename);
        }

        /// <summary>
        /// Returns the target FileInfo while making sure the folder exists. An empty fileName only
        /// creates the folder and returns null. A missing folder is created and the plain name
        /// returned, since nothing there can clash. An existing folder gives the plain name when
        /// doNotSuffix is set, and otherwise a free name from NextFileName. Any exception is logged
        /// and gives null.
        /// </summary>
        private static FileInfo PrepareDirectoryAndFilename(string filePath, string fileName, bool doNotSuffix = false)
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
                writer.LogWrite("[PrepareDirectoryAndFilename] Error creating directory or file: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses the first hyphen-separated group of the unit key's default string form, that is its
        /// first eight hex digits. Exceptions from the registry read propagate to the caller.
        /// </summary>
        private static string GenerateLiteDBPassword()
        {
            return GetPALIDINUnitKey().ToString().Split('-')[0];
        }

        /// <summary>
        /// Runs only while LiteDbZip.zip is absent, making it a one-time migration; once it
        /// finishes the zip exists and later calls do nothing.
        /// </summary>
        public static void MoveOldLiteDbData(PalidinResources.Models.ExpierationDate licExp)
        {
            if (!System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\LiteDbZip.zip"))
            {
                using (LiteDatabase liteDatabase = new LiteDatabase(DbName))
                {
                    ILiteCollection<PalidinResources.Entities.ExpirationDate> collection = liteDatabase.GetCollection<PalidinResources.Entities.ExpirationDate>("license_expiration");
                    ILiteCollection<PalidinResources.Entities.HistoryDocument> collection2 = liteDatabase.GetCollection<PalidinResources.Entities.HistoryDocument>("history_documents");
                    ILiteCollection<PalidinResources.Entities.ExportTemplate> collection3 = liteDatabase.GetCollection<PalidinResources.Entities.ExportTemplate>("export_templates");
                    ILiteCollection<PalidinResources.Entities.SavedDocuments> collection4 = liteDatabase.GetCollection<PalidinResources.Entities.SavedDocuments>("saved_documents");
                    IEnumerable<PalidinResources.Entities.ExpirationDate> value = collection.FindAll();
                    IEnumerable<PalidinResources.Entities.HistoryDocument> value2 = collection2.FindAll();
                    IEnumerable<PalidinResources.Entities.ExportTemplate> value3 = collection3.FindAll();
                    IEnumerable<PalidinResources.Entities.SavedDocuments> value4 = collection4.FindAll();
                    using (LiteDatabase liteDatabase2 = new LiteDatabase(DbNameNew))
                    {
                        ILiteCollection<PalidinResources.Entities.ExpirationDate> collection5 = liteDatabase2.GetCollection<PalidinResources.Entities.ExpirationDate>("license_expiration");
                        ILiteCollection<PalidinResources.Entities.HistoryDocument> collection6 = liteDatabase2.GetCollection<PalidinResources.Entities.HistoryDocument>("history_documents");
                        ILiteCollection<PalidinResources.Entities.ExportTemplate> collection7 = liteDatabase2.GetCollection<PalidinResources.Entities.ExportTemplate>("export_templates");
                        ILiteCollection<PalidinResources.Entities.SavedDocuments> collection8 = liteDatabase2.GetCollection<PalidinResources.Entities.SavedDocuments>("saved_documents");
                        try
                        {
                            // A failed insert is only logged; the file move, archive and delete
                            // below still run.
                            collection5.Insert(value);
                            collection6.Insert(value2);
                            collection7.Insert(value3);
                            collection8.Insert(value4);
                        }
                        catch (Exception ex)
                        {
                            writer.LogWrite("There was an exception while copying the content of the old liteDb to the new one - " + ex.Message);
                        }
                        liteDatabase2.Dispose();
                    }
                    liteDatabase.Dispose();
                }
                // The new file is moved one folder up so the zip of the Data folder below holds
                // the old database but not the new one.
                System.IO.File.Move("C:\\ProgramData\\PALIDIN\\Data\\__QUATAVOHistoryDB2.db", "C:\\ProgramData\\PALIDIN\\__QUATAVOHistoryDB.db");
                using (ZipFile zipFile = new ZipFile())
                {
                    // The archive uses the same password as the new database.
                    zipFile.Password = GenerateLiteDBPassword();
                    zipFile.AddDirectory("C:\\ProgramData\\PALIDIN\\Data\\");
                    zipFile.Save("C:\\ProgramData\\PALIDIN\\LiteDbZip.zip");
                }
                // The old database is deleted only after it has been archived. The new file then
                // takes its name, and DbName opens it from now on with the password.
                System.IO.File.Delete("C:\\ProgramData\\PALIDIN\\Data\\__QUATAVOHistoryDB.db");
                System.IO.File.Move("C:\\ProgramData\\PALIDIN\\__QUATAVOHistoryDB.db", "C:\\ProgramData\\PALIDIN\\Data\\__QUATAVOHistoryDB.db");
            }
        }

        /// <summary>
        /// Reads the unit key value from HKLM. A missing key, a value that is not a GUID string, or
        /// a registry failure throws an Exception wrapping the cause. A missing value returns
        /// Guid.Empty.
        /// </summary>
        public static Guid GetPALIDINUnitKey()
        {
            Guid result = Guid.Empty;
            try
            {
                using (RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                {
                    using (RegistryKey registryKey2 = registryKey.OpenSubKey("Software\\SolteTo\\PALIDIN", writable: false))
                    {
                        if (registryKey2 != null)
                        {
                            object value = registryKey2.GetValue("PALIDINUnitKey");
                            // value as string is null for a non-string value, so TryParse fails
                            // and the throw below runs.
                            if (value != null && !Guid.TryParse(value as string, out result))
                            {
                                throw new Exception("Unit ID not valid " + value);
                            }
                        }
                        else
                        {
                            throw new Exception("Registration key not found Software\\SolteTo\\PALIDIN");
                        }
                    }
                }
            }
            catch (Exception innerException)
            {
                // Also wraps the exceptions thrown just above, so callers get one message with the
                // real cause as InnerException.
                throw new Exception("Unable to open registry key", innerException);
            }
            return result;
        }
    }
}
