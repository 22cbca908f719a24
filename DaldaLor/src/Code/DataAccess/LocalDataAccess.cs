/*
 * Stores history documents, export templates and license expiration records in a LiteDB file under
 * the common application data folder. Every method opens the database through DbName for one
 * operation and disposes it afterwards, using shared connection mode so other connections can open
 * the same file. A password is added only when a marker zip exists, and it is derived from a unit
 * GUID read from the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LiteDB;
using Microsoft.Win32;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Properties;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
    public class LocalDataAccess : IDataAccess
    {
        #region Properties and Variables

        private readonly string historyDBFileName = Settings.Default.HistoryDBFileName;

        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilt on every access. PrepareDirectoryAndFilename runs each time, Upgrade=true lets
        /// LiteDB open older file formats, and the presence of C:\ProgramData\PALIDIN\LiteDbZip.zip
        /// decides whether a password is added.
        /// </summary>
        private string DbName {
            get {
                var dbFile = FileName.PrepareDirectoryAndFilename($"{Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)}\\PALIDIN\\Data",
                                                                  historyDBFileName, true);
                if(File.Exists("C:\\ProgramData\\PALIDIN\\LiteDbZip.zip")) {
                    return $"Filename={dbFile.FullName};Upgrade=true;Password=\"{GenerateLiteDBPassword()}\";Connection=Shared;";
                } else {
                    return $"Filename={dbFile.FullName};Upgrade=true;Connection=Shared;";
                }
            }
        }

        private static string GenerateLiteDBPassword()
        {
            // First hyphen-separated group of the GUID text, e.g. 1a2b3c4d-... gives 1a2b3c4d.
            return GetPALIDINUnitKey().ToString().Split('-')[0];
        }
        /// <summary>
        /// Reads PALIDINUnitKey from HKLM Software\SolteTo\PALIDIN. A missing value leaves unitId
        /// at Guid.Empty, while a missing key or a non-GUID value throws. Every exception,
        /// including those two, is rethrown wrapped as "Unable to open registry key".
        /// </summary>
        public static Guid GetPALIDINUnitKey() {
            var unitId = Guid.Empty;
            try {
                using (var localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default)) {
                    using (var key = localKey.OpenSubKey(@"Software\SolteTo\PALIDIN")) {
                        if (key != null) {
                            var val = key.GetValue("PALIDINUnitKey");
                            if (val != null && !Guid.TryParse(val as string, out unitId)) {
                                throw new Exception("Unit ID not valid " + val.ToString());
                            }
                        } else {
                            throw new Exception("Registration key not found Software\\SolteTo\\PALIDIN");
                        }
                    }
                }
            } catch (Exception ex) {
                throw new Exception("Unable to open registry key", ex);
            }
            return unitId;
        }
        #endregion

        bool IDataAccess.InsertTransaction(HistoryDocument d)
        {
            using (var db = new LiteDatabase(DbName))
            {
                db.GetCollection<HistoryDocument>("history_documents")
                  .Insert(d);   
            }
            return true;
        }

        List<HistoryDocument> IDataAccess.GetHistoryDocuments(ExportTemplate template, DateTime start, DateTime end)
        {
            using (var db = new LiteDatabase(DbName))
            {
                var col = db.GetCollection<HistoryDocument>("history_documents");
                // Loads every document and filters in memory with the engine's PassesFilters,
                // using the transaction date, the mapped result and the template's filters.
                return col.FindAll().Where(d => Program.ENGINE.DocumentSettingsBehaviors.PassesFilters(d.TransactionDate,
                                                                         Program.ENGINE.MapResultCodeToPalidin(d.Result),
                                                                         template.Filters, start, end)).ToList();
            }
        }

        bool IDataAccess.DeleteExportTemplateById(string id)
        {
            using (var db = new LiteDatabase(DbName))
            {
                // The id must be in ObjectId string form to build the key.
                var objId = new ObjectId(id);
                var col = db.GetCollection<ExportTemplate>("export_templates");
                // Returns false when no template has that id.
                return col.Delete(objId);
            }
        }

        ExportTemplate IDataAccess.GetExportTemplateById(string id)
        {
            using (var db = new LiteDatabase(DbName))
            {
                var objId = new ObjectId(id);
                var col = db.GetCollection<ExportTemplate>("export_templates");
                // FindById returns null when no template has that id.
                return col.FindById(objId);
            }
        }

        List<ExportTemplate> IDataAccess.GetExportTemplates()
        {
            using (var db = new LiteDatabase(DbName))
            {
                var col = db.GetCollection<ExportTemplate>("export_templates");
                return col.FindAll().ToList();
            }
        }

        int IDataAccess.PurgeTransactionData(int historyNumber, EnumRangeType rtype)
        {
            int c = 0;
            // CalcCutoffDate receives historyNumber negated; DeleteMany then removes documents
            // dated strictly before the cutoff and returns how many it deleted.
            var oldestDay = QUATAVOUtility.CalcCutoffDate(rtype, historyNumber * -1);
            using (var db = new LiteDatabase(DbName))
            {
                c = db.GetCollection<HistoryDocument>("history_documents")
                    .DeleteMany(hd => hd.TransactionDate < oldestDay);  
            }
            return c;
        }

        bool IDataAccess.UpsertExportTemplate(ExportTemplate t)
        {
            using (var db = new LiteDatabase(DbName))
            {
                var col = db.GetCollection<ExportTemplate>("export_templates");
                // Upsert inserts when the id is new and replaces otherwise; true is returned in
                // both cases.
                col.Upsert(t);
                var templates = col.Find(Query.All(nameof(ExportTemplate.Name), Query.Ascending)).ToList();
            }
            return true;
        }

        public bool UpsertExpirationDate(ExpirationDate d)
        {
            using (var db = new LiteDatabase(DbName))
            {
                var col = db.GetCollection<ExpirationDate>("license_expiration");
                // Same insert-or-replace rule as for templates, applied to the license_expiration
                // collection.
                col.Upsert(d);

                var templates = col.Find(Query.All(nameof(ExpirationDate.ExpirationDateValue), Query.Ascending)).ToList();
            }
            return true;
        }

        /// <summary>
        /// Returns the last record in FindAll order, or a new default ExpirationDate when the
        /// collection is empty; exceptions are rethrown unchanged.
        /// </summary>
        public ExpirationDate GetLicenseExpiration() {
            try {
                using(LiteDatabase db = new LiteDatabase(DbName)) {
                    var col = db.GetCollection<ExpirationDate>("license_expiration");                    
                    var resultList = col.FindAll().ToList();

                    if(resultList == null || resultList.Count == 0) {
                        return new ExpirationDate();
                    } else {
                        return resultList.Last();
                    }
                }
            } catch (Exception) {
                throw;
            }
        }
    }
}
