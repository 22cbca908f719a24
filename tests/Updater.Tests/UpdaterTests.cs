/*
 * Runs the updater executable on a machine prepared with Machine calls: a unit, its licence
 * record, registry values and files the update server offers. It then checks the updater's log and
 * output, files on disk, registry values and the commands it logged. The cases cover missing
 * licence pieces, the expiry gate, the remote support tool, the engine named by the API, and
 * dependency downloads with their size check.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Palidin.Tests
{
    public class UpdaterTests
    {
        private const string TeamViewer = @"C:\Program Files (x86)\FraudFighter\PALIDIN\TeamViewerQS.exe";

        /// <summary>The dependency files the update server offers an ACUANT unit: a library listed before the drivers.</summary>
        private static void Offer(long driversSize)
        {
            // Earlier library and drivers entries are taken out first, so repeated calls leave one
            // of each; the library, of file type 2, is listed ahead of the drivers, of file type
            // 0.
            Machine.Server(server =>
            {
                var offer = server["Dependencies"] as JArray ?? new JArray();
                foreach (var own in offer.Where(d => d["File"].ToString().StartsWith("library-") || d["File"].ToString().StartsWith("drivers-")).ToList()) offer.Remove(own);
                offer.Add(JObject.Parse("{\"Vendor\":0,\"FileType\":2,\"Version\":\"1.2\",\"File\":\"library-1.2.msi\"}"));
                offer.Add(JObject.Parse("{\"Vendor\":0,\"FileType\":0,\"Version\":\"3.4\",\"File\":\"drivers-3.4.msi\"}"));
                server["Dependencies"] = offer;
            });
            Machine.Stand("files/palidin-updates/library-1.2.msi", "");
            using (var file = File.Create(Path.Combine(Machine.Data, "files", "palidin-updates", "drivers-3.4.msi")))
            {
                // SetLength gives the drivers file the requested size without writing content, so
                // one helper serves both the large and the undersized download.
                file.SetLength(driversSize);
            }
        }

        private static string Log() => File.ReadAllText(@"C:\ProgramData\PALIDIN\Logs\MiddleWareLog.txt");

        [Theory]
        [InlineData("key", "Unit key not found")]
        [InlineData("record", "Error reading license data")]
        [InlineData("licx", "Endpoint not found in licx")]
        public void EachMissingPieceEndsTheRun(string missing, string message)
        {
            var unit = Machine.Unit();
            if (missing == "key") Machine.Set("PALIDINUnitKey", Guid.Empty.ToString());
            if (missing != "record") Machine.Record(unit, DateTime.Now.AddYears(1));
            if (missing == "licx") File.Delete(Path.Combine(Machine.Bin, "PALIDIN.licx"));
            // The log is deleted first so the checks see only this run's lines.
            File.Delete(@"C:\ProgramData\PALIDIN\Logs\MiddleWareLog.txt");

            Machine.Run("PalidinUpdaterManager.exe");

            Assert.Contains(message, Log());
            // Every case must end before the remote support check is reached.
            Assert.DoesNotContain("Checking Team Viewer", Log());
        }

        [Fact]
        public void AllowedRemoteSupportToolIsDownloaded()
        {
            var unit = Machine.Unit();
            // The record expired a day ago, and still the tool must be fetched from the server.
            Machine.Record(unit, DateTime.Now.AddDays(-1));
            Machine.Stand("files/palidin-updates/TeamViewerQS.exe", "quick support");
            File.Delete(TeamViewer);

            Machine.Run("PalidinUpdaterManager.exe");

            Assert.Equal("quick support", File.ReadAllText(TeamViewer));
        }

        [Fact]
        public void DisallowedRemoteSupportToolIsRemoved()
        {
            var unit = Machine.Unit(remoteSupport: false);
            Machine.Record(unit, DateTime.Now.AddDays(-1));
            File.WriteAllText(TeamViewer, "quick support");

            Machine.Run("PalidinUpdaterManager.exe");

            Assert.False(File.Exists(TeamViewer));
            // The running tool must be ended as well as its file removed.
            Assert.Contains("taskkill /F /IM TeamViewerQS.exe", Machine.WinLog());
        }

        [Theory]
        [InlineData(-1, false)]
        [InlineData(365, true)]
        [InlineData(null, true)]
        public void ExpiryGate(int? days, bool runs)
        {
            var unit = Machine.Unit("VERIDOCS");
            // A null day count stores new DateTime(), 0001-01-01. Like a record a year out, it
            // lets the run go on, while one that expired yesterday stops it before the engine API
            // step.
            Machine.Record(unit, days == null ? new DateTime() : DateTime.Now.AddDays(days.Value));

            string output = Machine.Run("PalidinUpdaterManager.exe");

            Assert.Equal(runs, output.Contains("Engine used API: VS2"));
        }

        [Fact]
        public void EngineFromTheApiIsRecordedOnFirstRunAndRuntimesFetched()
        {
            var unit = Machine.Unit("VERIDOCS");
            Machine.Record(unit, DateTime.Now.AddYears(1));
            // Runtime installers put on the server for the first run; the message for the last of
            // them is checked.
            foreach (string runtime in new[] { "aspnetcore-runtime-8.0.19-win-x64", "aspnetcore-runtime-8.0.19-win-x86", "dotnet-runtime-8.0.19-win-x86", "windowsdesktop-runtime-8.0.19-win-x64", "windowsdesktop-runtime-8.0.19-win-x86", "VC_redist.x64", "VC_redist.x86" })
            {
                Machine.Stand("files/palidin-updates/" + runtime + ".exe", "runtime");
            }

            string output = Machine.Run("PalidinUpdaterManager.exe");

            Assert.Equal("VERIDOCS", Machine.Get("DOCENGINE"));
            Assert.Contains("VC_redist.x86.exe found.", output);
        }

        [Theory]
        [InlineData("ACUANT", "VERIDOCS", true)]
        [InlineData("VERIDOCS", "VERIDOCS", false)]
        public void EngineSwitchNeedsAKeyTheLicenceServerRefuses(string registry, string api, bool switches)
        {
            var unit = Machine.Unit(api);
            Machine.Record(unit, DateTime.Now.AddYears(1));
            Machine.Set("DOCENGINE", registry);

            Machine.Run("PalidinUpdaterManager.exe");

            // Registry ACUANT against API VERIDOCS differ, so a switch is tried and fails on the
            // licence key; with both VERIDOCS no switch is tried. Either way the registry keeps
            // its engine.
            Assert.Equal(switches, Log().Contains("Cannot load license key"));
            Assert.Equal(registry, Machine.Get("DOCENGINE"));
            Assert.DoesNotContain("wmic", Machine.WinLog());
        }

        [Fact]
        public void DependenciesAreFetchedInTypeOrderAfterClosingTheProgram()
        {
            var unit = Machine.Unit();
            Machine.Record(unit, DateTime.Now.AddYears(1));
            Machine.Set("DOCENGINE", "ACUANT");
            // 105 MiB passes the size check; the 1024-byte file in the next test does not.
            Offer(105 * 1024 * 1024);

            // With the restart argument the running program is closed first, as the taskkill line
            // shows.
            string output = Machine.Run("PalidinUpdaterManager.exe", "restart");

            Assert.Contains("taskkill /F /IM DaldaLor.exe", Machine.WinLog());
            Assert.Contains("DRIVERS-3.4.msi validated", output);
            Assert.Contains("Starting install: DRIVERS - 3.4", output);
            // Though listed first, the library is not downloaded in this run, while the drivers,
            // of the lower file type, are validated and installed.
            Assert.DoesNotContain("download of: LIBRARY", output);
        }

        [Fact]
        public void UndersizedDownloadStopsTheUpdate()
        {
            var unit = Machine.Unit();
            Machine.Record(unit, DateTime.Now.AddYears(1));
            Machine.Set("DOCENGINE", "ACUANT");
            Offer(1024);

            string output = Machine.Run("PalidinUpdaterManager.exe");

            Assert.Contains("DRIVERS-3.4.msi couldn't be validated", output);
            Assert.DoesNotContain("Starting install", output);
        }
    }
}
