/*
 * Feeds a finished scan, built as an Engine.SDK document, to the program's Veridocs engine through
 * a subclass that only sets the scanned document. Before that, the settings are reset to one
 * default Base profile on a Base edition tenant. One test derives file names from the scan's field
 * values. The other stores the scan in an emptied LiteDB history database at two history levels
 * and reads the stored record back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.DocEngines.Veridocs;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using LiteDB;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// A Veridocs scan as the engine hands it over (an Engine.SDK document), through the program's
    /// own engine class: file naming and the history record of the scan.
    /// </summary>
    [Collection("DaldaLor")]
    public class VeridocsScanTests
    {
        /// <summary>The engine with a finished scan in hand, as after ProcessingComplete.</summary>
        class ScannedVeridocs : Veridocs
        {
            /// <summary>
            /// Nulls go to the base constructor; the engine's methods read the scan from DOCUMENT,
            /// which is set here.
            /// </summary>
            public ScannedVeridocs(Document scan) : base(null, null) { DOCUMENT = scan; }
        }

        static Document Scan()
        {
            // A passed scan with an OCR name, an expiry three years out, a 1980-05-01 birth date
            // and a driver licence classification.
            var doc = new Document { Result = DocumentResult.Passed, ScanDetails = new ScanDetails { ScanID = Guid.NewGuid(), ScanStarted = DateTime.Now } };
            doc.Names.Add(new Name(DataSource.Ocr, "JOHN DOE", "", "JOHN", "", "DOE", "", ""));
            doc.ExpirationDates.Add(new DocumentDate(DataSource.Ocr, DateTime.Today.AddYears(3)));
            doc.DatesOfBirth.Add(new DocumentDate(DataSource.Ocr, new DateTime(1980, 5, 1)));
            doc.ClassificationInfo = new ClassificationInfo { DocumentTypeName = "Driver License", Series = "2020", StateProvinceCode = "CA" };
            return doc;
        }

        static void Settings()
        {
            var group = new UVSettingsGroup();
            group.Update("Base Profile", new UVSettings());
            SettingsManager.TOPSETTINGS = group;
            SettingsManager.CURRENT_PROFILE = "Base Profile";
            TenantDetailsManager.TenantDetails = new TenantDetails { Edition = KeyStrings.BASE_EDITION };
        }

        [Fact]
        public void NamingConvention_JoinsTheScansFieldValues()
        {
            Settings();
            Program.ENGINE = new ScannedVeridocs(Scan());
            // Surname, First Name and Result give DOE, JOHN and Passed, joined with underscores in
            // front of the extension.
            Assert.Equal("DOE_JOHN_Passed.pdf", DocumentSettingsBehaviors.ApplyNamingConvention(new List<string> { "Surname", "First Name", "Result" }, ".pdf"));
            // The scan has no weight, so that field adds nothing and the name is the surname
            // alone.
            Assert.Equal("DOE.vpk", new List<string> { "Surname", "Weight" }.ApplyNamingConvention(".vpk"));
        }

        [Fact]
        public void History_ScanIsStoredAtTheChosenLevel()
        {
            Settings();
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN\Data", "__QUATAVOHistoryDB.db");
            // Starts from no history file, so the collection holds only what these two inserts
            // write.
            File.Delete(file);
            Program.ENGINE = new ScannedVeridocs(Scan());

            Assert.True(Program.ENGINE.InsertTransaction(HistoryLevel.Count, EnumUVFields.Fullname, new List<CustomFieldAnswer>()));
            Assert.True(Program.ENGINE.InsertTransaction(HistoryLevel.Detailed, EnumUVFields.DateOfBirth, new List<CustomFieldAnswer>()));
            using (var db = new LiteDatabase($"Filename={file};Connection=Shared"))
            {
                // After both inserts exactly one document is stored; it keeps the result and birth
                // date, and its surname is null.
                var stored = db.GetCollection<HistoryDocument>("history_documents").FindAll().Single();
                Assert.Equal("Passed", stored.Result);
                Assert.Equal(new DateTime(1980, 5, 1), stored.BirthDate);
                Assert.Null(stored.Surname);
                Assert.Equal("Driver License", stored.DocumentTypeName);
                Assert.False(string.IsNullOrEmpty(stored.DocumentLocator));
            }
        }
    }
}
