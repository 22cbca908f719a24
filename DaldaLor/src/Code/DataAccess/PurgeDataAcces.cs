/*
 * Reads and writes the saved_documents collection of a LiteDB history database. Each public method
 * opens its own LiteDatabase from a connection string and disposes it before returning, so no
 * connection is held between calls. That string is either the caller's db_name or the DbName
 * default. The default points at the configured file name under the common application data
 * folder. It adds a password only when a fixed zip file exists, and that password is derived from
 * a GUID read from the LocalMachine registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LiteDB;
using Microsoft.Win32;

namespace DaldaLor.Code.DataAccess
{
    public class PurgeDataAcces
    {
        private readonly string historyDBFileName = Properties.Settings.Default.HistoryDBFileName;
        /// <summary>
        /// Rebuilt on every read, so the zip-file check and registry lookup run once per database
        /// open. Connection=Shared lets several LiteDatabase instances open the same file, and
        /// Upgrade=true lets LiteDB convert an older file format.
        /// </summary>
        private string DbName
        {
            get
            {
                FileInfo fi = FileName.PrepareDirectoryAndFilename(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PALIDIN\\Data", historyDBFileName, true);
                if (File.Exists(@"C:\ProgramData\PALIDIN\LiteDbZip.zip"))
                {
                    return "Filename=" + fi.FullName + ";Upgrade=true;Password=\"" + GenerateLiteDBPassword() + "\";Connection=Shared;";
                }
                else
                {
					return "Filename=" + fi.FullName + ";Upgrade=true;Connection=Shared;";
				}
            }
        }

        /// <summary>
        /// Keeps only the text before the first dash of the GUID's default string form, which is
        /// its first eight hex digits.
        /// </summary>
        private static string GenerateLiteDBPassword()
        {
            return GetPALIDINUnitKey().ToString().Split(new char[]{'-'    })[0];
        }

        /// <summary>
        /// A missing subkey or an unparsable value throws, and both are rewrapped in an "Unable to
        /// open registry key" exception that carries the original. A subkey without the value
        /// returns Guid.Empty. A non-string value reaches TryParse as null and so also throws.
        /// </summary>
        public static Guid GetPALIDINUnitKey()
        {
            Guid ret = Guid.Empty;
            string sRegistry = "Software\\SolteTo\\PALIDIN";
            try
            {
                using (RegistryKey lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                {
                    using (RegistryKey key = lm.OpenSubKey(sRegistry, false))
                    {
                        if (key != null)
                        {
                            var regVal = key.GetValue("PALIDINUnitKey");
                            if (regVal != null)
                            {
                                object val = regVal;
                                Guid tempGuid;
                                if (Guid.TryParse(val as string, out tempGuid))
                                {
                                    ret = tempGuid;
                                }
                                else
                                {
                                    throw new Exception("Unit ID not valid " + val.ToString());
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Registration key not found " + sRegistry);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to open registry key", e);
            }
            return ret;
        }

        /// <summary>
        /// Returns true whenever Insert does not throw; errors propagate to the caller.
        /// </summary>
        public bool InsertDocument(Entities.SavedDocuments document, string db_name = null)
        {
            using (var db = new LiteDatabase(string.IsNullOrEmpty(db_name) ? DbName : db_name))
            {
                var documents = db.GetCollection<Entities.SavedDocuments>("saved_documents");
                documents.Insert(document);
            }
            return true;
        }

        public List<Entities.SavedDocuments> GetSavedDocuments(string type, string db_name = null)
        {
            using (var db = new LiteDatabase(string.IsNullOrEmpty(db_name) ? DbName : db_name))
            {
                var collection = db.GetCollection<Entities.SavedDocuments>("saved_documents");
                var result = collection.Find(x => x.DocType == type);
                // Materialises the lazy Find result before the using block disposes the database.
                List<Entities.SavedDocuments> _List = result.ToList();
                return _List;
            }
        }

        public void SetDeletionDate(LiteDB.ObjectId id, DateTime date, string db_name = null)
        {
            using (var db = new LiteDatabase(string.IsNullOrEmpty(db_name) ? DbName : db_name))
            {
                var collection = db.GetCollection<Entities.SavedDocuments>("saved_documents");
                // Expects a document with this id to exist; the whole document is written back
                // with only DeletedDate changed.
                var doc = collection.FindById(id);
                doc.DeletedDate = date;
                collection.Update(doc);
            }
        }

        public bool DeleteSavedDocumentById(ObjectId id, string db_name = null)
        {
            using (var db = new LiteDatabase(string.IsNullOrEmpty(db_name) ? DbName : db_name))
            {
                var collection = db.GetCollection<Entities.SavedDocuments>("saved_documents");
                // False when no document has this id.
                return collection.Delete(id);
            }
        }
    }
}
