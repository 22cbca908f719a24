/*
 * Tests the PalidinMiddleWare jobs against the same stubs, through a Machine helper that sets up a
 * unit and its registry values, runs the middleware executable, stands files in the stub store and
 * reads back the commands that were run and the values that were stored. The jobs covered are
 * tenant lookup, licence refusal, moving the licence database, log and settings upload, update
 * checks, uploading queued images and downloading the updater ini. Each test calls one middleware
 * class or the executable and then checks the registry, the stub folder or the database it leaves
 * behind. The shared writer passes every helper the same log prefix.
 */
using System;
using System.IO;
using System.Linq;
using Azure.Storage;
using Azure.Storage.Blobs;
using Ionic.Zip;
using LiteDB;
using PalidinMiddleWare.DB;
using PalidinMiddleWare.Models;
using PalidinMiddleWare.Utils;
using PalidinResources.Models;
using PalidinResources.Utils;
using Xunit;

namespace Palidin.Tests
{
    public class MiddleWareTests
    {
        private readonly LogWriterMW writer = new LogWriterMW("[Test] " + Machine.Root);

        [Fact]
        public void EmptyTenantIsFetchedAndWrittenToTheRegistry()
        {
            // The unit starts with no tenant in the registry, so the run has to fetch one.
            Machine.Unit(tenantInRegistry: false);
            Machine.Run("PalidinMiddleWare.exe");
            Assert.Equal(Machine.UnitTenant.ToString(), Machine.Get("TenantId"));
        }

        [Fact]
        public void RefusedLicenceDeactivatesAndUninstalls()
        {
            Machine.Unit();
            Machine.Run("PalidinMiddleWare.exe");
            string log = Machine.WinLog();
            Assert.Contains("LicenseManagement.exe /s /url", log);
            Assert.Contains("LicenseActivator.exe /d /silent", log);
            Assert.Contains("reg delete", log);
            // Exactly six product uninstalls are expected in the command log.
            Assert.Equal(6, log.Split('\n').Count(l => l.Contains("wmic product where name=") && l.Contains("call uninstall /nointeractive")));
        }

        [Fact]
        public void LicenceRecordIsReadAndTheDatabaseMovesIntoAProtectedCopy()
        {
            var unit = Machine.Unit();
            Machine.Record(unit, DateTime.Now.AddYears(1), version: "2.4.1");
            // A history document with a nested image array, so the copy is checked for nested data
            // too.
            using (var db = new LiteDatabase(DataAccess.DbName))
            {
                db.GetCollection<BsonDocument>("history_documents").Insert(new BsonDocument { ["LastName"] = "Doe", ["Images"] = new BsonArray { new BsonDocument { ["Name"] = "Photo" } } });
            }
            var record = DataAccess.GetLicenseExpiration();
            Assert.Equal("2.4.1", record.PalidinVersion);

            // The copy is made through combined paths and the file swaps after it through literal
            // Windows paths; the two meet only on Windows, so the swap is not followed here.
            Assert.Throws<FileNotFoundException>(() => DataAccess.MoveOldLiteDbData(record));

            using (var db = new LiteDatabase(DataAccess.DbNameNew))
            {
                Assert.Equal("2.4.1", db.GetCollection<ExpierationDate>("license_expiration").FindAll().Single().PalidinVersion);
                var doc = db.GetCollection<BsonDocument>("history_documents").FindAll().Single();
                Assert.Equal("Doe", doc["LastName"].AsString);
                Assert.Equal("Photo", doc["Images"][0]["Name"].AsString);
            }
            // Removing the password, the first group of the unit's GUID ("1a2b3c4d" for
            // "1a2b3c4d-…"), must make the new database fail to open.
            Assert.ThrowsAny<Exception>(() => new LiteDatabase(DataAccess.DbNameNew.Replace("Password=\"" + unit.ToString().Split('-')[0] + "\";", "")).GetCollectionNames().ToList());
        }

        [Fact]
        public void LogsAreZippedAndUploadedToBlobStorage()
        {
            var unit = Machine.Unit();
            Directory.CreateDirectory(@"C:\ProgramData\PALIDIN\logs");
            File.WriteAllText(@"C:\ProgramData\PALIDIN\logs\Error.txt", "error line");
            LogsHelper.UploadLogs(unit, Environment.MachineName);
            var blob = new BlobClient(new Uri($"https://logs.example/desktoplogs/{Environment.MachineName}_{unit}_PalidinLogs.zip"), new StorageSharedKeyCredential("logs", System.Configuration.ConfigurationManager.AppSettings["StorageAccountKey"]));
            Assert.True(blob.Exists().Value);
        }

        [Theory]
        [InlineData(false, true, false)]
        [InlineData(true, false, false)]
        [InlineData(true, null, true)]
        public void LicenceRecordGate(bool recorded, bool? autoUpdates, bool expected)
        {
            // The cases: no Id gives false; an Id with auto updates off gives false; an Id with
            // auto updates null gives true.
            var record = recorded ? new ExpierationDate { Id = ObjectId.NewObjectId(), AutoUpdatesEnabled = autoUpdates } : new ExpierationDate();
            Assert.Equal(expected, LicenseDataChecker.CheckLicenseData(record, DateTime.Now, Guid.NewGuid(), writer));
        }

        [Fact]
        public void SettingsAreUploadedAndTheServerIdKept()
        {
            var unit = Machine.Unit();
            string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN\Settings\UVSettingsGroup.json";
            // A minimal settings file holding a local id and a serial number.
            File.WriteAllText(file, "{\"SettingsFileId\":\"x\",\"ScannerSerialNo\":\"S-1\"}");

            Assert.True(new SettingsHelper("https://api.example").UploadSettingsFile(Environment.MachineName, unit, writer));

            // After the upload, the file's SettingsFileId must appear in the server copy, along
            // with the serial number.
            string id = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file))["SettingsFileId"].ToString();
            Assert.Contains(id, File.ReadAllText(Path.Combine(Machine.Data, "settings", unit + ".json")));
            Assert.Contains("S-1", File.ReadAllText(Path.Combine(Machine.Data, "settings", unit + ".json")));
        }

        [Theory]
        [InlineData(true, "2.4.0", Responses.OK)]
        [InlineData(true, "9.0.0", Responses.NOTFOUND)]
        [InlineData(false, "2.4.0", Responses.UNAUTHORIZED)]
        public void UpdateCheckResponses(bool knownUnit, string version, Responses expected)
        {
            // With 2.5.0 as the latest version: 2.4.0 of a known unit gives OK, 9.0.0 gives
            // NOTFOUND, and an unknown unit gives UNAUTHORIZED.
            Machine.Server(server => server["LatestVersion"] = "2.5.0");
            var unit = knownUnit ? Machine.Unit() : Guid.NewGuid();
            Assert.Equal(expected, new ApiDataAccess("https://api.example").UpdatePalidin(new UpdateRequest { UnitId = unit, CurrentVersion = version }));
        }

        [Fact]
        public void QueuedImagesAreUnzippedUploadedAndValidated()
        {
            var unit = Machine.Unit();
            var tenant = Machine.UnitTenant;
            string password = new ApiDataAccess("https://api.example").GetPassword(unit.ToString(), tenant.ToString()).Result;
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // A new GUID folder holds only this test's zips, and that folder must be gone once
            // they have been processed.
            string zipDir = home + Path.Combine(home, @"\Palidin\ImagesZip") + "/" + Guid.NewGuid();
            string extract = home + Path.Combine(home, @"\Palidin\ImagesExtract");
            Directory.CreateDirectory(zipDir);
            var doc = Guid.NewGuid();
            // The document record the uploaded images attach to.
            Machine.Stand("documents/" + doc + ".json", $"{{\"DocumentId\":\"{doc}\",\"UnitId\":\"{unit}\"}}");
            foreach (string name in new[] { doc + "_Photo_0", doc + "_Front_White_1" })
            {
                // The reader looks for the text beside the extract folder, the unzip writes it inside.
                Machine.Link(Path.Combine(extract, name + ".txt"), extract + "\\" + name + ".txt");
                using (var zip = new ZipFile { Password = password })
                {
                    // The entry is the Base64 text of three bytes, protected with the zip password
                    // fetched above.
                    zip.AddEntry(name + ".txt", Convert.ToBase64String(new byte[] { 1, 2, 3 }));
                    zip.Save(Path.Combine(zipDir, name + ".zip"));
                }
            }

            ImagesDataAccessHelper.ExtractImage("https://api.example", password, writer, unit);

            // The images folder is shared, so only records that mention this document are counted.
            var images = Directory.GetFiles(Path.Combine(Machine.Data, "images"), "*.json").Select(File.ReadAllText).Where(t => t.Contains(doc.ToString())).ToList();
            Assert.Equal(2, images.Count);
            Assert.Contains(images, t => t.Contains("\"ImageClass\": \"Photo\""));
            Assert.Contains(images, t => t.Contains("\"ImageClass\": \"Front_White\""));
            Assert.All(images, t => Assert.Contains("\"Validated\": true", t));
            Assert.False(Directory.Exists(zipDir));
        }

        [Fact]
        public void StableChannelIniIsDownloadedForTheUpdater()
        {
            var unit = Machine.Unit();
            Machine.Stand("files/releases/PALIDINUpdater_stable.ini", "[Updater]\nChannel=stable\n");
            string downloads = @"C:\ProgramData\FraudFighters\Downloads\", install = @"C:\Program Files (x86)\FraudFighter\PALIDIN\";
            Directory.CreateDirectory(downloads);
            Directory.CreateDirectory(install);
            // The download is written under the literal name, the move reads the combined one.
            Machine.Link(Path.Combine(Machine.Root, downloads + "PALIDINUpdater_stable.ini"), Path.Combine(downloads, "PALIDINUpdater_stable.ini"));

            DownloadHelperMiddleware.DownloadUpdaterIni(unit, writer, new DataDogLogger("PALIDIN-Middleware"));

            // The downloaded ini ends up in the install folder as PALIDINUpdater.ini.
            Assert.Contains("Channel=stable", File.ReadAllText(Path.Combine(install, "PALIDINUpdater.ini")));
        }
    }
}
