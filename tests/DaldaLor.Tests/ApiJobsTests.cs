/*
 * Runs DaldaLor's enterprise jobs inside the test process against the services and stores that
 * stubs/setup.sh starts. The static constructor loads the stub environment once. Activated writes
 * what an activated unit has: registry values, the tenant file, fresh settings, and the unit and
 * tenant records the stubs serve from PALIDIN_STUB_DATA. Each test then drives the program's
 * forms, presenters and data-access classes, often reaching private members through reflection,
 * and checks the JSON the stubs leave under that folder. Answer dismisses the message boxes a job
 * shows and records their texts. A job that ends its process runs in a child `dotnet test` through
 * Child, and the test takes its child branch when PALIDIN_CHILD_OUT is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Azure.Storage;
using Azure.Storage.Blobs;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Panels;
using DaldaLor.Presenters;
using DaldaLor.Utils;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// DaldaLor's jobs against the enterprise API, blob storage and Windows stand-ins of stubs/
    /// (started by stubs/setup.sh when the environment of stubs/env.sh is missing). Each test
    /// begins behind activation: it lays down what an activation leaves (registry values,
    /// PALIDIN.licx) and the server's record of the unit.
    /// </summary>
    [Collection("DaldaLor")]
    public class ApiJobsTests
    {
        /// <summary>
        /// Found by walking up from the test binaries to the folder that holds stubs/setup.sh;
        /// setup and child runs both work from it.
        /// </summary>
        static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// Read anew on each use, not cached, so it sees the variables the static constructor
        /// copies in.
        /// </summary>
        static string Data => Environment.GetEnvironmentVariable("PALIDIN_STUB_DATA");

        static ApiJobsTests()
        {
            // A child run inherits its parent's environment, which already holds the stub
            // variables, so only the first process runs setup.
            if (Data != null) return;
            // setup.sh writes to stderr so that stdout carries only the `env` listing taken after
            // sourcing env.sh; each NAME=VALUE line of that listing becomes a variable of this
            // process.
            var p = Process.Start(new ProcessStartInfo("bash", "-c \"bash stubs/setup.sh >&2 && . stubs/env.sh && env\"")
            { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true });
            // Splitting at the first '=' keeps any '=' inside a value; lines without '=' are
            // skipped.
            foreach (var line in p.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Contains('=')))
                Environment.SetEnvironmentVariable(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1));
            // Stdout is read to the end before waiting, so a full pipe cannot block the shell
            // while this side waits for it.
            p.WaitForExit();
        }

        /// <summary>
        /// Trimming the trailing '/' makes each step go up one folder: "/r/tests/X/bin/" becomes
        /// "/r/tests/X/bin", whose parent "/r/tests/X" is tried next.
        /// </summary>
        static string FindRoot(string dir) => File.Exists(Path.Combine(dir, "stubs", "setup.sh")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));

        /// <summary>A unit of a tenant, activated on this machine and known to the server.</summary>
        internal static (Guid unit, Guid tenant) Activated(string engine = "ACUANT", bool remoteSupport = true, string engineKey = null)
        {
            // Fresh ids on every call keep each test's records under the stub folder apart, and
            // let a test call this twice to get two separate units.
            Guid unit = Guid.NewGuid(), tenant = Guid.NewGuid();
            // Makes sure the enterprise key exists before the setters below write values into it.
            Registry.LocalMachine.CreateSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY).Close(); // the installer's key
            QUATAVOUtility.SetZENVILIXUnitKey(unit);
            QUATAVOUtility.SetTenantIdRegistry(tenant);
            // The registry engine is ACUANT on every call; the engine argument reaches only the
            // server's unit record written below.
            QUATAVOUtility.SetZENVILIXEngineKey(enumEngines.ACUANT);
            TenantDetailsManager.WriteTenantFile(new TenantDetails { TenantId = tenant, Edition = KeyStrings.ENTERPRISE_EDITION, EnterpriseEndpoint = "https://api.example" });
            // Reloading the file into the static cache is what makes code that reads TenantDetails
            // see this tenant.
            TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
            LicenseSettings.GlobalUnitId = unit;
            // RemoteSupport here is what SupportPanel.TVIsAllowed follows, and DocEngineKey lets
            // an engine key lead back to this unit's tenant.
            Put(new { UnitId = unit, UnitName = Environment.MachineName, TenantId = tenant, Engine = engine, DocEngineKey = engineKey, RemoteSupport = remoteSupport }, "units", unit + ".json");
            // The single flow, with an empty workflow id and the name "Doc Auth", is the workflow
            // name the scan test expects to get back.
            Put(new { TenantId = tenant, ZipPassword = "zip-" + unit, Flows = new[] { new { WorkflowId = Guid.Empty, FlowName = "Doc Auth", Steps = new[] { "Doc Auth." } } } }, "tenants", tenant + ".json");
            // Settings left over from an earlier test are replaced by an empty group.
            Settings();
            return (unit, tenant);
        }

        /// <summary>A fresh settings group in the settings file, loaded as the program loads it.</summary>
        static UVSettingsGroup Settings(string fileId = null)
        {
            var group = new UVSettingsGroup { SettingsFileId = fileId ?? Guid.NewGuid().ToString() };
            // The assignment also sets CURRENT_PROFILE, so the empty UVSettings become the current
            // profile.
            group.Update(SettingsManager.CURRENT_PROFILE = SettingsManager.DefaultProfileName, new UVSettings());
            UVSettingMgr.Save(group, false);
            // Reloading from disk and installing the result as TOPSETTINGS gives the program the
            // state it would have after a start.
            return SettingsManager.TOPSETTINGS = UVSettingMgr.LoadGroup();
        }

        internal static void Put(object o, params string[] path)
        {
            // For example, Put(x, "units", id + ".json") writes
            // $PALIDIN_STUB_DATA/units/<id>.json, creating the folders first.
            var f = Path.Combine(new[] { Data }.Concat(path).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllText(f, JsonConvert.SerializeObject(o));
        }

        static JObject Got(params string[] path)
        {
            var f = Path.Combine(new[] { Data }.Concat(path).ToArray());
            // Null when the stubs wrote no such file, which lets a test assert that nothing was
            // sent.
            return File.Exists(f) ? JObject.Parse(File.ReadAllText(f)) : null;
        }

        /// <summary>
        /// Runs the action while another thread answers each message box with what pick returns
        /// for its text; returns the texts in the order shown (in a child run, also appended to
        /// its output file, as the child may end its process).
        /// </summary>
        internal static List<string> Answer(Func<string, DialogResult> pick, Action action)
        {
            // Shared with the watcher thread and locked on every add; it is read only after the
            // Join below, so returning it needs no lock.
            var seen = new List<string>();
            // HashSet.Add is false for a form already answered, so a box that is still closing is
            // not answered a second time.
            var handled = new HashSet<Form>();
            bool done = false;
            var t = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    Thread.Sleep(100);
                    // ToArray copies the open forms, because closing a box changes the collection.
                    // Boxes are matched by type name, and their message is read through
                    // reflection.
                    foreach (var f in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && handled.Add(f)))
                    {
                        // The text takes the form "caption: message"; if the field cannot be
                        // found, the message part is empty. Callers split at the first ':' to get
                        // the caption.
                        var text = f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f);
                        lock (seen) seen.Add(text);
                        // Written at once, because a child run may end its process before Answer
                        // returns.
                        if (ChildOut != null) File.AppendAllText(ChildOut, text + "\n");
                        var r = pick(text);
                        // Closing runs on the form's own thread, and DialogResult is set before
                        // Close so that the caller showing the box receives r.
                        f.BeginInvoke((Action)(() => { f.DialogResult = r; f.Close(); }));
                    }
                }
            }) { IsBackground = true };
            t.Start();
            // The finally block stops and joins the watcher even when the action throws, so the
            // returned list is complete and no watcher outlives the call.
            try { action(); } finally { Volatile.Write(ref done, true); t.Join(); }
            return seen;
        }

        /// <summary>
        /// Set only by Child; a non-null value tells a test that it is the child run.
        /// </summary>
        static string ChildOut => Environment.GetEnvironmentVariable("PALIDIN_CHILD_OUT");

        /// <summary>
        /// Runs one test of this class in a child test run, for a job that ends its process; returns
        /// the message boxes it showed and the Windows commands it ran.
        /// </summary>
        static (string boxes, string commands) Child(string test)
        {
            // The temp files start empty, so both reads succeed even when the child writes
            // nothing.
            var boxes = Path.GetTempFileName();
            var commands = Path.GetTempFileName();
            // --no-build reuses the current build. The filter matches any test whose full name
            // contains the given name. The child gets the commands file through PALIDIN_WINLOG.
            var p = Process.Start(new ProcessStartInfo("dotnet", $"test \"{Path.Combine(Root, "tests", "DaldaLor.Tests")}\" --no-build --filter FullyQualifiedName~{test}")
            { UseShellExecute = false, EnvironmentVariables = { ["PALIDIN_CHILD_OUT"] = boxes, ["PALIDIN_WINLOG"] = commands } });
            // After three minutes (180000 ms) the child is killed, and whatever it wrote is still
            // read.
            if (!p.WaitForExit(180000)) p.Kill();
            return (File.ReadAllText(boxes), File.ReadAllText(commands));
        }

        // ---- Activation and the licence routes: the stand-in refuses every one ----

        [Fact]
        public void ActivationEndsOnTheRefusedRegistrationLookup()
        {
            // Child branch: it registers, and the registration is expected to end the process.
            if (ChildOut != null)
            {
                var (_, tenant) = Activated();
                using (var register = new DaldaLor.Forms.FrmRegister(null))
                {
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    ((Control)typeof(DaldaLor.Forms.FrmRegister).GetField("txtTenantId", flags).GetValue(register)).Text = tenant.ToString();
                    // BtnRegister_Click_2 is private and runs with the tenant id typed into the
                    // private txtTenantId box.
                    Answer(t => DialogResult.OK, () => typeof(DaldaLor.Forms.FrmRegister).GetMethod("BtnRegister_Click_2", flags).Invoke(register, new object[] { null, EventArgs.Empty }));
                }
                // Reached only if the click returns, so the parent's exact match below fails
                // whenever the process kept running after the one error box.
                File.AppendAllText(ChildOut, "still running\n");
                return;
            }
            var (boxes, _) = Child(nameof(ActivationEndsOnTheRefusedRegistrationLookup));
            Assert.Equal("Error: There was an error retrieving unit license. Please contact support.\n", boxes);
        }

        [Fact]
        public void UnitRegistrationValidationAndRelicenseAreRefused()
        {
            Activated();
            var presenter = new MainPresenter();
            // RestSharp counts the refusal (403) as a request that did not complete.
            Assert.Contains("Cannot access ZENVILIX License Service", Assert.Throws<EnterpriseValidationException>(() => presenter.ValidateEnterpriseRegistration()).Message);
            // RepairUnitEnterpriseRegistration shows a box and then throws; the assertion runs
            // inside Answer so that the box is answered first.
            var seen = Answer(t => DialogResult.OK, () => Assert.Throws<ApplicationException>(() => presenter.RepairUnitEnterpriseRegistration("")));
            Assert.Contains(seen, s => s.Contains("error while processing your license"));
            // With an empty unit key, registering a new unit is refused as well.
            QUATAVOUtility.SetZENVILIXUnitKey(Guid.Empty);
            Assert.Throws<EnterpriseValidationException>(() => presenter.RegisterZENVILIXUnit());
        }

        // ---- Engine name and tenant from the API ----

        [Fact]
        public void EngineNameComesFromTheApiWhenTheRegistryHasNone()
        {
            var (unit, _) = Activated(engine: "VS2");
            // DeleteValue with false does not throw when the value is already absent; with the
            // registry engine gone, CheckEngineByApi has to return the unit record's "VS2".
            Registry.LocalMachine.CreateSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY).DeleteValue(KeyStrings.DOC_ENGINE, false);
            Assert.Equal("VS2", new EngineService("").CheckEngineByApi(unit));
        }

        [Fact]
        public void TenantFoundByEngineKeyIsWrittenToTheTenantFile()
        {
            // A key unique to this run, so only this test's unit carries it.
            var key = "key-" + Guid.NewGuid();
            var (_, tenant) = Activated(engineKey: key);
            // The tenant file is rewritten without a TenantId, so the id checked below can only
            // come from GetTenantId.
            TenantDetailsManager.WriteTenantFile(new TenantDetails { Edition = KeyStrings.ENTERPRISE_EDITION, EnterpriseEndpoint = "https://api.example" });
            TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
            using (var main = new MainForm2())
                main.GetTenantId(key, "Sentinel");
            Assert.Equal(tenant, TenantDetailsManager.GetPALIDINTenantDetails().TenantId);
        }

        [Fact]
        public void EngineKeyOfNoUnitOrOfSeveralTenantsGivesNoTenant()
        {
            var key = "key-" + Guid.NewGuid();
            Activated();
            Assert.Equal(Guid.Empty, QUATAVOUtility.GetRalvaZaCustomerByDocEngineKey(key, "Sentinel")); // 204
            // Two activations with the same key give two units of two tenants, and a lookup by
            // that key again yields no tenant.
            Activated(engineKey: key);
            Activated(engineKey: key);
            Assert.Equal(Guid.Empty, QUATAVOUtility.GetRalvaZaCustomerByDocEngineKey(key, "Sentinel")); // 409
        }

        // ---- Settings and health ----

        [Fact]
        public void UnitSettingsUploadAndDownload_FromTheEnterprisePage()
        {
            var (unit, _) = Activated();
            var page = new SettingsEnterprise();
            // Controls are found by name at any depth, and Single fails unless exactly one
            // matches.
            Button Button(string name) => (Button)page.Controls.Find(name, true).Single();
            page.Controls.Find("txtName", true).Single().Text = "Front desk";
            Assert.Equal(new[] { "Enterprise Settings: Settings uploaded." }, Answer(_ => DialogResult.OK, Button("btnUpload").PerformClick));
            var uploaded = Got("settings", unit + ".json");
            Assert.Equal("Front desk", uploaded["Name"].ToString());
            // The uploaded ID is the local group's SettingsFileId.
            Assert.Equal(uploaded["ID"].ToString(), UVSettingMgr.LoadGroup().SettingsFileId);

            // Changing the SettingsFileId inside the stored JSON makes the server copy count as a
            // different file, which the download then applies.
            var newer = Guid.NewGuid().ToString();
            var group = JObject.Parse(uploaded["JSON"].ToString());
            group["SettingsFileId"] = newer;
            uploaded["JSON"] = group.ToString();
            Put(uploaded, "settings", unit + ".json");
            Assert.Equal(new[] { "Enterprise Settings: New settings applied." }, Answer(_ => DialogResult.OK, Button("btnDownload").PerformClick));
            Assert.Equal(newer, SettingsManager.TOPSETTINGS.SettingsFileId);
        }

        [Fact]
        public void ServerSettingsOfTheSameFileDoNotOverwriteLaterLocalEdits()
        {
            var (unit, _) = Activated();
            var local = Settings();
            UVSettingMgr.Save(local, true);
            // The server copy has the same ID as the local file that was just saved, but its
            // DateAssigned is a day older.
            Put(new { Name = "n", Description = "d", JSON = JsonConvert.SerializeObject(local), DateAssigned = DateTime.Now.AddDays(-1), ID = local.SettingsFileId }, "settings", unit + ".json");
            // For this same-file, older copy the test expects 0 from GetNewSettingsFile.
            Assert.Equal(0, UVSettingMgr.GetNewSettingsFile(unit));
        }

        [Fact]
        public void HealthCheckSendsTheUnitsCountsAndVersions()
        {
            var (unit, _) = Activated();
            // These values set on TOPSETTINGS are what the report carries as ScanCount and
            // ScannerSerialnumber.
            SettingsManager.TOPSETTINGS.TransactionCount = 7;
            SettingsManager.TOPSETTINGS.ScannerSerialNo = "SN-1";
            QUATAVOUtility.SetZENVILIXUnitKey(Guid.NewGuid()); // a unit the service does not know: the report is refused
            UVHealthChecker.DoUnitHealthCheck("lib-1", "eng-1", "", "Sentinel", DateTime.Today);
            // A refused report leaves no LastHealthCheckDate on disk; the accepted one below sets
            // it.
            Assert.Null(UVSettingMgr.LoadGroup().LastHealthCheckDate);
            QUATAVOUtility.SetZENVILIXUnitKey(unit);
            UVHealthChecker.DoUnitHealthCheck("lib-1", "eng-1", "", "Sentinel", DateTime.Today);
            var sent = Got("health", unit + ".json");
            Assert.Equal("7", sent["ScanCount"].ToString());
            Assert.Equal("SN-1", sent["ScannerSerialnumber"].ToString());
            Assert.Equal("eng-1", sent["EngineVersion"].ToString());
            // The report names the device profile by the settings file id.
            Assert.Equal(SettingsManager.TOPSETTINGS.SettingsFileId, sent["DeviceProfileId"].ToString());
            Assert.NotNull(UVSettingMgr.LoadGroup().LastHealthCheckDate);
        }

        // ---- Support tab ----

        [Fact]
        public void SupportTicketIsRegisteredWithTheZippedLogs()
        {
            var (unit, _) = Activated();
            Program.ENGINE = new Sentinel(null, null);
            foreach (var dir in new[] { @"C:\ProgramData\PALIDIN\Logs", @"C:\Users\Public\Documents\My AssureID Data\logs" }) // the program's and the engine's logs
                Directory.CreateDirectory(dir);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (var panel = new SupportPanel())
            {
                // The ticket form's private text boxes are filled through reflection.
                foreach (var field in new Dictionary<string, string> { ["tb_Email"] = "ann@example.org", ["tb_phone"] = "5550100123", ["tb_firstName"] = "Ann", ["tb_lastName"] = "Lee", ["tb_Description"] = "Scanner stops" })
                    ((Control)typeof(SupportPanel).GetField(field.Key, flags).GetValue(panel)).Text = field.Value;
                var boxes = Answer(t => DialogResult.OK, () => typeof(SupportPanel).GetMethod("SubmitTicket", flags).Invoke(panel, null));
                Assert.Equal(new[] { "Ticket Registered: Ticket Registered Succesfully" }, boxes);
            }
            // The tickets folder keeps tickets from other runs, so this picks the one whose unit
            // key matches, and Single requires exactly one.
            var ticket = Directory.GetFiles(Path.Combine(Data, "tickets")).Select(f => JObject.Parse(File.ReadAllText(f))).Single(t => (string)t["PalidinUnitKey"] == unit.ToString());
            Assert.Equal("Scanner stops", ticket["Description"].ToString());
            // Both zips must decode from Base64 to some bytes: one holds the program's logs and
            // the other the engine's.
            Assert.NotEmpty(Convert.FromBase64String(ticket["PalidinLogsZip"].ToString()));
            Assert.NotEmpty(Convert.FromBase64String(ticket["DocAuthEngZip"].ToString()));
        }

        [Fact]
        public void RemoteSupportButtonFollowsTheUnitsPermission()
        {
            Activated(remoteSupport: false);
            // The panel reflects the unit record at the time it is built; the second Activated
            // makes a new unit with the permission set.
            using (var panel = new SupportPanel()) Assert.False(panel.TVIsAllowed);
            Activated(remoteSupport: true);
            using (var panel = new SupportPanel()) Assert.True(panel.TVIsAllowed);
        }

        // ---- Log upload to the blob store ----

        [Fact]
        public void LogsAreZippedAndUploadedToTheBlobStore()
        {
            var (unit, _) = Activated();
            Directory.CreateDirectory(@"C:/ProgramData/PALIDIN/logs"); // Mono maps the program's C:\ paths to this relative folder
            File.WriteAllText(@"C:\ProgramData\PALIDIN\logs\Info.txt", "log line");
            // The zip is named <machine>_<unit>_PalidinLogs.zip, which is also the blob name
            // checked in the desktoplogs container.
            LogsHelper.UploadLogs(unit, Environment.MachineName);
            var blob = new BlobClient(new Uri($"https://logstorage.example/desktoplogs/{Environment.MachineName}_{unit}_PalidinLogs.zip"),
                new StorageSharedKeyCredential(Environment.GetEnvironmentVariable("PALIDIN_LOGSTORAGE_ACCOUNT"), Environment.GetEnvironmentVariable("PALIDIN_LOGSTORAGE_KEY")));
            Assert.True(blob.Exists().Value);
            // The local zip is deleted once it has been uploaded.
            Assert.False(File.Exists($@"C:\ProgramData\PALIDIN\{Environment.MachineName}_{unit}_PalidinLogs.zip"));
        }

        // ---- After a scan (enterprise edition): upload, workflow result, DMV, redaction ----

        /// <summary>
        /// What a scan leaves in the Sentinel engine (its processed document and transaction), with
        /// the unit's settings asking for every image in the history.
        /// </summary>
        static Sentinel Scanned(string state = "CA", string surname = "Doe")
        {
            // The names PalidinFields gives are used as the field keys of the document file below.
            var f = new PalidinFields();
            var dir = Path.Combine(Path.GetTempPath(), "palidin-scan-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Three blank 40x30 bitmaps; only their presence matters to the upload.
            using (var bmp = new Bitmap(40, 30)) { bmp.Save(Path.Combine(dir, "white.png")); bmp.Save(Path.Combine(dir, "uv.png")); bmp.Save(Path.Combine(dir, "photo.png")); }
            // Writes the engine's transaction document, with Document, Fields, Alerts and Images
            // sections; Name and Issue later form the type string "Driver License (2019)".
            File.WriteAllLines(Path.Combine(dir, AssureTec.AssureID.SDK.TransactionDocument.Document.FileName), new[]
            {
                "[Document]", "Name = Driver License", "TypeOfIssue = Driver License", "Issue = 2019",
                "[Fields]", $"{f.DocumentNumber} = D1234567", $"{f.IssuingStateCode} = {state}", $"{f.Surname} = {surname}", $"{f.FirstName} = John",
                $"{f.DateOfBirth} = 1980-01-31", $"{f.AddressState} = {state}",
                "[Alerts]", "Visible Pattern = Attention | Pattern | The pattern is faint.", "Birth Date Valid = Passed | Date | The birth date is valid.",
                "[Images]", "Front White = white.png", "Front UV = uv.png", "Photo = photo.png",
            });
            var engine = new Sentinel(null, null);
            // Setting the private DOCUMENT and TRANSACTION fields puts the engine in the state a
            // finished scan would leave.
            typeof(Sentinel).GetField("DOCUMENT", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(engine, AssureTec.AssureID.SDK.TransactionDocument.Document.Read(dir));
            typeof(Sentinel).GetField("TRANSACTION", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(engine, new AssureTec.AssureID.SDK.TransactionDocument.TransactionInfo { Id = Guid.NewGuid().ToString(), Timestamp = DateTime.Now });
            Program.ENGINE = engine;
            // 2x−1 for a single bit x sets that bit and every lower one: an x of 8 would give 15.
            SettingsManager.SETTINGS.HistoryFields = (EnumUVFields)(2 * (int)EnumUVFields.OtherImages - 1); // every field and image
            return engine;
        }

        /// <summary>The history save of the scan, as MainPresenter's worker makes it; returns the portal's document id.</summary>
        static Guid Save(Sentinel engine, out List<string> boxes)
        {
            // Cleared so the id parsed below comes from this save; if the save sets no id,
            // Guid.Parse(null) throws.
            EnterpriseInfo.ZenvilixDocumentId = null;
            EnterpriseInfo.DMVModels = null;
            boxes = Answer(t => DialogResult.OK, () => engine.InsertTransaction(HistoryLevel.Detailed, SettingsManager.SETTINGS.HistoryFields, new List<CustomFieldAnswer>()));
            return Guid.Parse(EnterpriseInfo.ZenvilixDocumentId);
        }

        static void Append(string file, object record)
        {
            // Stub lists such as dmv.json are JSON arrays that persist between tests, so records
            // are appended rather than replaced.
            var list = File.Exists(Path.Combine(Data, file)) ? JArray.Parse(File.ReadAllText(Path.Combine(Data, file))) : new JArray();
            list.Add(JObject.FromObject(record));
            File.WriteAllText(Path.Combine(Data, file), list.ToString());
        }

        [Fact]
        public void ScannedDocumentIsUploadedWithItsImagesAndItsResultsComeBack()
        {
            var (unit, _) = Activated();
            var engine = Scanned();
            // With the DMV check on and a matching CA record for D1234567, the DMV call below can
            // find John Doe.
            EnterpriseInfo.DMVCheckEnabled = true;
            Append("dmv.json", new { State = "CA", DocumentNumber = "D1234567", FirstName = "John", LastName = "Doe", DateOfBirth = "1980-01-31" });

            var doc = Save(engine, out var boxes);
            Assert.Empty(boxes);
            var stored = Got("documents", doc + ".json");
            Assert.NotNull(stored["Finalized"]);
            // Images reach the server in this order, with underscores in their class names.
            Assert.Equal(new[] { "Photo", "Front_White", "Front_UV" }, stored["Images"].Select(i => i["ImageClass"].ToString()));
            // Each image record the server holds must be marked as validated.
            Assert.All(stored["Images"], i => Assert.True((bool)Got("images", i["ImageId"] + ".json")["Validated"]));

            // The workflow name comes from the tenant record's single flow.
            var flow = new DocumentFlowResultDataAccess("").FlowDocResult(unit, doc, engine.GetOverriddenResult());
            Assert.Equal("Doc Auth", flow.WorkFlowName);
            Assert.Contains(new DocumentFlowResultDataAccess("").GetAuthResultList(doc).AlertList, a => a.AlertName == "Visible Pattern");
            Assert.True(new MainPresenter().DMVApiCall(doc.ToString()));
            Assert.Equal("John", EnterpriseInfo.DMVModels.Single().Profiles.Single().FirstName);
            // A profile with a null first name must still let the DMV call succeed.
            EnterpriseInfo.DMVModels.Single().Profiles.Single().FirstName = null; // a profile without a first name
            Assert.True(new MainPresenter().DMVApiCall(doc.ToString()));
        }

        [Fact]
        public void ImagesThatFailThreeTimesAreReportedAndTheDocumentIsStillFinalized()
        {
            Activated();
            var engine = Scanned(surname: "Roe");
            // Makes every image upload fail; the finally block turns this off again, because
            // SETTINGS outlives the test.
            SettingsManager.SETTINGS.FailImagesForTests = true;
            try
            {
                var doc = Save(engine, out var boxes);
                // The box names the surname and the images that failed.
                Assert.Contains(boxes, b => b.Contains("Failed to upload Roe [Photo, Front White, Front_UV, ]"));
                var stored = Got("documents", doc + ".json");
                Assert.NotNull(stored["Finalized"]);
                Assert.False(stored["Images"]?.HasValues ?? false); // no image reached the server
            }
            finally { SettingsManager.SETTINGS.FailImagesForTests = false; }
        }

        [Fact]
        public void RedactionCoordinatesOfTheStateAndTypeAreFetchedElseTheirLackIsReported()
        {
            Activated();
            SettingsManager.SETTINGS.EnableReportCollectionCensored = true;
            // Random's upper bound is exclusive, so the state runs from "Z10" to "Z98", which
            // keeps this record apart from earlier runs.
            var state = "Z" + new Random().Next(10, 99);
            var engine = Scanned(state);
            // Redaction records are keyed by issuing state and the engine's full document type
            // string.
            Append("redaction.json", new { issuingStateCode = state, IdType = engine.GetFullDocumentTypeString(), portraitStartx1 = 10, portraitStarty1 = 20, portraitEndx2 = 110, portraitEndy2 = 140 });
            var doc = Save(engine, out _);
            Assert.Equal(110, RedactionHelper.Coordinates.portraitEndx2);
            Assert.Null(Got("notifications", doc + ".json"));

            // No record exists for the "Q" state, so the coordinates fall back to 0 and a
            // notification names the missing type.
            doc = Save(Scanned("Q" + state), out _);
            Assert.Equal(0, RedactionHelper.Coordinates.portraitEndx2);
            Assert.Equal("Driver License (2019)", Got("notifications", doc + ".json")["IdType"].ToString());
        }

        // ---- Data management: history purge and the purge of saved reports and samples by age ----

        [Fact]
        public void HistoryPurgeRemovesTransactionsOlderThanTheRange()
        {
            Activated();
            // Base edition is set before purging the local history store.
            TenantDetailsManager.TenantDetails.Edition = KeyStrings.BASE_EDITION;
            IDataAccess local = new LocalDataAccess();
            // The two records sit one day on either side of the 30-day range set below.
            local.InsertTransaction(new HistoryDocument { TransactionInfoId = "old", TransactionDate = DateTime.Now.AddDays(-31) });
            local.InsertTransaction(new HistoryDocument { TransactionInfoId = "new", TransactionDate = DateTime.Now.AddDays(-29) });
            SettingsManager.SETTINGS.DoHistoryPurge = true;
            SettingsManager.SETTINGS.TransactionHistoryRange = 30;
            SettingsManager.SETTINGS.TransactionHistoryRangeType = EnumRangeType.Days;
            new MainPresenter().PurgeHistoryData();
            var db = FileName.PrepareDirectoryAndFilename(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PALIDIN\\Data", Properties.Settings.Default.HistoryDBFileName, true).FullName;
            List<string> left = null;
            // Rereads the history up to 100 times, 100 ms apart, until "old" is gone; the shared
            // connection lets the store be opened alongside the program.
            for (int i = 0; i < 100 && (left == null || left.Contains("old")); i++, Thread.Sleep(100))
                using (var lite = new LiteDB.LiteDatabase($"Filename={db};Connection=Shared;"))
                    left = lite.GetCollection<HistoryDocument>("history_documents").FindAll().Select(h => h.TransactionInfoId).ToList();
            Assert.DoesNotContain("old", left);
            Assert.Contains("new", left);
        }

        [Theory]
        [InlineData("Days", 10)]
        [InlineData("Weeks", 2)]
        [InlineData("Months", 2)]
        [InlineData("Years", 1)]
        public void SavedReportsAndSamplesOlderThanTheirAgeArePurgedAtStart(string lapse, int num)
        {
            Activated();
            // ago(days) is num units back, shifted by days: for Weeks and 2, a days value of −1
            // gives 15 days ago, which is purged, and +1 gives 13 days ago, which is kept.
            Func<int, DateTime> ago = days => lapse == "Days" ? DateTime.Now.AddDays(-num + days) : lapse == "Weeks" ? DateTime.Now.AddDays(-7 * num + days)
                : lapse == "Months" ? DateTime.Now.AddMonths(-num).AddDays(days) : DateTime.Now.AddYears(-num).AddDays(days);
            var purge = new PurgeDataAcces();
            var files = new Dictionary<string, bool>();
            foreach (var type in new[] { "TransactionReport", "TransactionReportCensored", "Sample" })
                foreach (var days in new[] { -1, 1 })
                {
                    var path = Path.Combine(Path.GetTempPath(), $"{type}-{Guid.NewGuid()}.pdf");
                    File.WriteAllText(path, type);
                    purge.InsertDocument(new SavedDocuments { Path = path, DocType = type, CreationDate = ago(days) });
                    // True marks a file expected to be purged.
                    files[path] = days < 0;
                }
            SettingsManager.SETTINGS.TransactionPurgeToggle = SettingsManager.SETTINGS.SamplePurgeToggle = true;
            SettingsManager.SETTINGS.PurgeDocsTransactionTimeLapse = SettingsManager.SETTINGS.PurgeDocsSampleTimeLapse = lapse;
            SettingsManager.SETTINGS.PurgeDocsTransactionTimeNum = SettingsManager.SETTINGS.PurgeDocsSampleTimeNum = num;
            // Building MainForm2 runs the purge at start; the form is disposed at once.
            using (new MainForm2()) { }
            foreach (var file in files)
                Assert.Equal(!file.Value, File.Exists(file.Key));
        }

        // ---- About: Update App and Update dependencies ----

        [Fact]
        public void UpdateAppOfAnInactiveUnitUninstallsThroughCmd()
        {
            if (ChildOut != null)
            {
                Activated();
                using (var about = new DaldaLor.Forms.FrmAbout("", "", "", "", "", ""))
                    Answer(t => t.Contains("INACTIVE") ? DialogResult.Yes : DialogResult.OK, () => typeof(DaldaLor.Forms.FrmAbout)
                        .GetMethod("BtnUpdate_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(about, new object[] { null, EventArgs.Empty }));
                return; // not reached: the uninstall ends the process
            }
            var (boxes, commands) = Child(nameof(UpdateAppOfAnInactiveUnitUninstallsThroughCmd));
            Assert.Contains("This unit is set to INACTIVE", boxes);
            // Each part must appear among the commands the child ran: licence deactivation,
            // registry cleanup and the wmic uninstalls.
            foreach (var part in new[] { "LicenseManagement.exe", "AssureTec.AssureID.LicenseActivator.exe", "/d /silent", "reg delete", "WOW6432Node", "SolteTo", "wmic product where name=", "TrueAuthentication", "call uninstall /nointeractive" })
                Assert.Contains(part, commands);
        }

        [Fact]
        public void UpdateDependenciesAsksTheServerForTheUnitsMissingFiles()
        {
            var (unit, _) = Activated();
            // Versions of 0.1 are below the server's 9.9 entry.
            var model = new DependencyUpdaterModel { UnitId = unit, Vendor = DocEngines.ACUANT, EngineVersion = "0.1", DriversVersion = "0.1", LibraryVersion = "0.1" };
            var file = Path.Combine(Data, "server.json");
            var server = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            if (server["Dependencies"] == null) server["Dependencies"] = new JArray();
            // The ACUANT engine entry is added only when none exists, because server.json persists
            // and would otherwise gain a duplicate on every run.
            if (!server["Dependencies"].Any(d => (int)d["Vendor"] == (int)DocEngines.ACUANT))
                ((JArray)server["Dependencies"]).Add(JObject.FromObject(new { Vendor = (int)DocEngines.ACUANT, FileType = (int)DependencyType.ENGINE, Version = "9.9", File = "engine.msi" }));
            File.WriteAllText(file, server.ToString());
            var offered = new DependenciesDataAccess(Properties.Resources.seloApiKey).GetDependencyFiles(model, LogManager.GetLogger("file"), false).Result;
            // Every ACUANT entry on the server must be offered, in the server's order.
            Assert.Equal(server["Dependencies"].Where(d => (int)d["Vendor"] == (int)DocEngines.ACUANT).Select(d => d["Version"].ToString()), offered.Select(d => d.Version));
        }

        /// <summary>Runs at once what is posted to it and keeps what that throws: where an async void handler leaves its exception.</summary>
        class Catching : SynchronizationContext
        {
            public readonly List<Exception> Errors = new List<Exception>();
            /// <summary>
            /// Runs the callback at once on the calling thread; an exception from an async void
            /// handler is raised through Post, so it lands in Errors instead of ending the process.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { try { d(state); } catch (Exception e) { lock (Errors) Errors.Add(e); } }
        }

        [Fact]
        public void UpdateDependenciesStopsWhenNoRequestOrNoListCanBeHad()
        {
            var (unit, _) = Activated();
            var context = new Catching();
            // an engine the request has no vendor for; a unit the service does not know
            foreach (var (engine, key) in new[] { ("SENTINEL", unit), ("ACUANT", Guid.NewGuid()) })
            {
                // Each case sets its own registry engine and unit key before the form is built.
                Registry.LocalMachine.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true).SetValue(KeyStrings.DOC_ENGINE, engine);
                QUATAVOUtility.SetZENVILIXUnitKey(key);
                using (var about = new DaldaLor.Forms.FrmAbout("", "", "", "", "", ""))
                {
                    // The current context is saved and restored after the click, so the swap to
                    // Catching lasts only for this one form.
                    var ui = SynchronizationContext.Current;
                    SynchronizationContext.SetSynchronizationContext(context);
                    // Exactly one box is expected, and only its caption, the text before the first
                    // ':', is compared.
                    Assert.Equal(new[] { "Update Palidin dependencies" }, Answer(t => DialogResult.Yes, () =>
                    {
                        typeof(DaldaLor.Forms.FrmAbout).GetMethod("btnUpdateDependencies_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(about, new object[] { null, EventArgs.Empty });
                        // Pumps messages for about two seconds (20 × 100 ms), so that the
                        // handler's continuations and its box can run.
                        for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(100); }
                    }).Select(t => t.Substring(0, t.IndexOf(':'))));
                    SynchronizationContext.SetSynchronizationContext(ui);
                }
            }
            // No exception reached the context in either case.
            Assert.Empty(context.Errors);
        }
    }
}
