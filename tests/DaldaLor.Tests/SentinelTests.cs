/*
 * Starts the real program once, on its own STA thread, and scans documents by dropping folders
 * holding document.txt and PNG images into the reader folder it watches. The tests then check the
 * result tabs, the LiteDB history database and the zipped samples. Every touch of the UI goes
 * through Ui, which invokes on the main form's thread, and Get reads the form's private fields by
 * reflection. All tests share the one program and its current settings. Each test changes settings
 * in memory, and some put them back at the end so later scans are not affected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Panels;
using DaldaLor.Utils;
using LiteDB;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using Telerik.WinControls.UI;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// Scans through the Sentinel engine: a document placed in the AssureID stand-in's reader
    /// folder, behind the activation an installer and a successful activation leave, reaches the
    /// result tabs, the history database and the sample folder.
    /// </summary>
    [Collection("DaldaLor")]
    public class SentinelTests
    {
        /// <summary>
        /// The GUID suffix gives each test run its own reader and sample folders under the temp
        /// path.
        /// </summary>
        static readonly string Reader = Path.Combine(Path.GetTempPath(), "palidin-reader-" + Guid.NewGuid().ToString("N"));
        static readonly string Samples = Path.Combine(Path.GetTempPath(), "palidin-samples-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The program's history database. The tests open it alongside the running program, so
        /// History connects in shared mode.
        /// </summary>
        static readonly string HistoryDb = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN\Data", "__QUATAVOHistoryDB.db");
        /// <summary>
        /// Set once by Program_ and then reused; it is internal so that other test classes can
        /// drive the same form.
        /// </summary>
        internal static MainForm2 main;

        /// <summary>
        /// Finds public or private instance fields declared on the object's own type. A private
        /// field declared on a base type is not found.
        /// </summary>
        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Control.Invoke runs f on the form's thread, blocks until it returns, and hands back an
        /// object, which is cast to T.
        /// </summary>
        static T Ui<T>(Func<T> f) => (T)main.Invoke(f);

        /// <summary>
        /// Polls every 50 ms until the condition holds or the time runs out (30 s by default). The
        /// final Assert checks once more, so a condition that comes true right at the deadline
        /// still passes.
        /// </summary>
        static void Wait(Func<bool> until, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end) Thread.Sleep(50);
            Assert.True(until(), "timed out");
        }

        /// <summary>
        /// Depth first: each control comes before its own descendants.
        /// </summary>
        internal static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// The program, started once through Program.Main behind activation (the registry values,
        /// tenant file, AssureID library and settings an installer and activation leave: a BASE unit
        /// on the ACUANT engine), its reader connected.
        /// </summary>
        internal static void Program_()
        {
            // Only the first call starts the program. Later calls only reset the settings below.
            if (main == null)
            {
                // Points the engine's reader at this run's temp folder.
                Environment.SetEnvironmentVariable("ASSURETEC_READER", Reader);
                AssureTec.AssureID.SDK.LicenseInfo.DeviceMaintenanceExpiration = DateTime.Today.AddYears(1);
                Directory.CreateDirectory(Reader);
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY).Close();
                QUATAVOUtility.SetZENVILIXUnitKey(Guid.NewGuid());
                QUATAVOUtility.SetTenantIdRegistry(Guid.NewGuid());
                QUATAVOUtility.SetZENVILIXEngineKey(enumEngines.ACUANT);
                TenantDetailsManager.WriteTenantFile(new TenantDetails { Edition = KeyStrings.BASE_EDITION });
                // An empty file at LIBRARY_PATH; only its presence is set up here.
                File.WriteAllText(KeyStrings.LIBRARY_PATH, "");
                var group = new UVSettingsGroup { SampleSaveToPath = Samples };
                // The assignment inside the call makes the default profile current and also names
                // the profile being added.
                group.Update(SettingsManager.CURRENT_PROFILE = SettingsManager.DefaultProfileName, new UVSettings());
                // Saved before Main starts, so the program loads this group.
                UVSettingMgr.Save(group, false);

                // Forms already open are noted here so the Except below picks only the form the
                // new Main creates.
                var before = Application.OpenForms.OfType<MainForm2>().ToList();
                // Main is private and static, so it is reached by reflection. The thread is a
                // background thread so it does not keep the test process alive.
                var ui = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)) { IsBackground = true };
                // WinForms needs an STA thread, and the apartment can only be set before Start.
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                // The assignment inside the lambda stores the first new visible MainForm2 as soon
                // as one appears.
                Wait(() => (main = Application.OpenForms.OfType<MainForm2>().Except(before).FirstOrDefault(f => f.Visible)) != null);
                // Scans are only placed once the status label reports the scanner ready.
                Wait(() => Ui(() => Get<RadLabel>(main, "lblScannerStatus").Text) == "Scanner Status : Ready");
            }
            var s = SettingsManager.SETTINGS;
            // Casting -1 sets every flag bit, so every field is shown and kept in history.
            s.SelectedDisplayFields = (EnumUVFields)(-1);
            s.TransactionHistorySaveLevel = HistoryLevel.Detailed;
            s.ShowPassAuthInDetails = true;
            s.HistoryFields = (EnumUVFields)(-1);
            // Reports are named after the document number, which Number makes unique to each scan.
            s.ReportNamingElements = new List<string> { "Document Number" };
        }

        /// <summary>
        /// Places a document in the reader: document.txt with these fields and alerts, a front,
        /// a portrait and (when asked) a back image.
        /// </summary>
        static void Place(string fields, string alerts, bool back = false)
        {
            // The document is built outside the reader and then moved in whole. Both folders sit
            // under the temp path, so the reader sees a complete folder.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Image names keep their spaces in document.txt; the files use underscores, so "Front
            // White" maps to Front_White.png.
            var images = back ? new[] { "Front White", "Back White", "Photo" } : new[] { "Front White", "Photo" };
            foreach (var image in images)
                using (var bmp = new Bitmap(80, 50))
                    bmp.Save(Path.Combine(folder, image.Replace(' ', '_') + ".png"), ImageFormat.Png);
            // Sections in order: [Document], [Fields], [Alerts], [Images]. Each image line maps a
            // name to its file, for example "Photo = Photo.png".
            File.WriteAllText(Path.Combine(folder, "document.txt"),
                "[Document]\nName = Utopia Driver License\nTypeOfIssue = Driver License\nIssue = 2017\n" +
                "[Fields]\n" + fields + "\n[Alerts]\n" + alerts + "\n[Images]\n" +
                string.Join("\n", images.Select(i => i + " = " + i.Replace(' ', '_') + ".png")) + "\n");
            Directory.Move(folder, Path.Combine(Reader, Path.GetFileName(folder)));
        }

        /// <summary>A document number of its own, which names the scan's history record and sample.</summary>
        static string Number() => "D" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// Besides the printed fields, a Barcode2D-sourced surname and a chip DG1 line are added.
        /// The first scan test looks for both on the biographic and chip tabs.
        /// </summary>
        static string Fields(DateTime expires, DateTime born, string number) =>
            $"Full Name = JOHN DOE\nSurname = DOE\nGiven Name = JOHN\nDocument Number = {number}\n" +
            $"Birth Date = {born:yyyy-MM-dd}\nExpiration Date = {expires:yyyy-MM-dd}\nIssue Date = 2017-04-03\n" +
            "Sex = M\nSurname @Barcode2D = DOE\nDG1 @Chip = P<UTODOE<<JOHN";

        /// <summary>
        /// An alert line has a name, then a result, a short status and a text separated by bars.
        /// </summary>
        const string Passing = "Visible Pattern = Passed | Verified | The pattern is present.";

        /// <summary>
        /// The field or alert panels of a result tab lie one under another at a readable width, each
        /// inside the scroll range of their scrollable area, so the last can be brought into view.
        /// </summary>
        static void OneUnderAnother(List<Control> tab)
        {
            // Single asserts that the tab holds exactly one scrollable area.
            var area = tab.OfType<RadScrollablePanel>().Single().PanelContainer;
            // DisplayRectangle of the container is its full scroll area, not just its visible
            // part, so panels beyond the visible part still count as inside.
            var (range, panels) = Ui(() => (area.DisplayRectangle, area.Controls.Cast<Control>().Select(c => c.Bounds).OrderBy(b => b.Top).ToList()));
            Assert.True(panels.Count > 1);
            Assert.All(panels, b => Assert.True(b.Width >= 300 && range.Contains(b), b + " outside " + range));
            // After sorting by Top, Zip pairs each panel with the next one down. A lower panel
            // starting at or below the upper one's bottom means no two overlap.
            Assert.All(panels.Zip(panels.Skip(1), (upper, lower) => lower.Top >= upper.Bottom), Assert.True);
        }

        /// <summary>Scans a document and waits until its results are on the Document Results tab.</summary>
        static ResultsGeneral Scan(string fields, string alerts = Passing, bool back = false)
        {
            // The current panel is kept so that a new scan can be told apart from the last scan's
            // results.
            var before = Ui(() => Get<ResultsGeneral>(main, "generalResultsPanel"));
            Place(fields, alerts, back);
            // A different panel object whose status starts with "Result:" means this document's
            // result is shown. Status calls Ui again from inside, and Invoke on the form's own
            // thread runs the call directly.
            Wait(() => Ui(() => Get<ResultsGeneral>(main, "generalResultsPanel") != before && Status(Get<ResultsGeneral>(main, "generalResultsPanel")).StartsWith("Result:")));
            return Ui(() => Get<ResultsGeneral>(main, "generalResultsPanel"));
        }

        static string Status(ResultsGeneral panel) => Ui(() => Get<RadLabel>(panel, "lblStatus").Text);

        static List<HistoryDocument> History(string number)
        {
            // A new connection for each query sees what the program has written up to now. The
            // shared connection mode lets the running program keep the file open at the same time.
            using (var db = new LiteDatabase($"Filename={HistoryDb};Connection=Shared"))
                return db.GetCollection<HistoryDocument>("history_documents").Find(d => d.DocumentNumber == number).ToList();
        }

        [Fact]
        public void Scan_ReachesEveryResultTab_History_AndTheSampleFolder()
        {
            Program_();
            // Samples are written only for this test and the filter test below, both into this
            // run's sample folder.
            SettingsManager.SETTINGS.SampleAutoCollect = true;
            var number = Number();
            var results = Scan(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), number),
                Passing + "\nPhoto Printing = Passed | Verified | The photo is printed.\nMRZ Checksum = Passed | Verified | The check digits match.");

            Assert.Equal("Result: Passed", Status(results));
            string Label(string name) => Ui(() => Get<RadLabel>(results, name).Text);
            Assert.Equal("JOHN DOE", Label("lblFullName"));
            Assert.Equal(new DateTime(1980, 4, 3).ToShortDateString(), Label("lblBirthDate"));
            // The expiry date is shown in the short date format.
            Assert.Equal(DateTime.Today.AddYears(3).ToString("d"), Label("lblDateExpired"));
            // The document type label joins the Name and Issue values from the [Document] section.
            Assert.Equal("Utopia Driver License (2017)", Label("lblDocumentType"));

            var tabs = Ui(() => Get<RadPageView>(main, "rpvResults"));
            // Selects the page, waits until its content control has been added, then lists every
            // control inside it.
            List<Control> Tab(string name)
            {
                var page = Ui(() => Get<RadPageViewPage>(main, name));
                Ui(() => tabs.SelectedPage = page);
                Wait(() => Ui(() => page.Controls.Count == 1));
                return Ui(() => All(page).ToList());
            }
            string Texts(List<Control> controls) => Ui(() => string.Join("|", controls.Select(c => c.Text)));
            Assert.Contains(number, Texts(Tab("pvpResultsBiographic")));
            Assert.Contains("Barcode2D", Texts(Tab("pvpResultsBiographic")));
            Assert.Contains("Visible Pattern", Texts(Tab("pvpResultsAuthentication")));
            OneUnderAnother(Tab("pvpResultsBiographic"));
            OneUnderAnother(Tab("pvpResultsAuthentication"));
            // The document has no back image, so only the front and the portrait appear.
            Assert.Equal(2, Tab("pvpResultsImages").OfType<PictureBox>().Count());
            Assert.Equal(new object[] { "DG1 Machine readable zone" }, Ui(() => Tab("pvpResultsChip").OfType<ListBox>().Single().Items.Cast<object>().ToArray()));

            // History and the sample are written after the result is shown, so the test waits for
            // both.
            Wait(() => History(number).Count == 1 && File.Exists(Path.Combine(Samples, number + ".sample")));
            var stored = History(number).Single();
            Assert.Equal("Passed", stored.Result);
            Assert.Equal("DOE", stored.Surname);
            Assert.Equal(new DateTime(1980, 4, 3), stored.BirthDate);
            Assert.Equal("Driver License", stored.DocumentTypeName);
            Assert.False(string.IsNullOrEmpty(stored.TransactionInfoId));
            // The sample is a zip that holds the scanned document.txt.
            using (var zip = ZipFile.OpenRead(Path.Combine(Samples, number + ".sample")))
                Assert.Contains("document.txt", zip.Entries.Select(e => e.Name));
            // The program has removed the placed folder from the reader after reading it.
            Assert.Empty(Directory.GetDirectories(Reader));
        }

        [Fact]
        public void ResultOverride_ExpiredExpiringAgeAndAttentionRules_ReachTheResultAndHistory()
        {
            Program_();
            var s = SettingsManager.SETTINGS;
            DateTime adult = new DateTime(1980, 4, 3), valid = DateTime.Today.AddYears(3);
            var expired = Number();

            // With no override settings on, a document that expired 10 days ago fails and carries
            // a single Document Expired attention.
            Assert.Equal("Result: Failed", Status(Scan(Fields(DateTime.Today.AddDays(-10), adult, expired))));
            Assert.Equal("Document Expired", Program.ENGINE.GetOverriddenResult().OVERRIDE_ATTENTIONS.Single().Name);
            Wait(() => History(expired).Count == 1);
            Assert.Equal("Failed", History(expired).Single().Result);

            s.AcceptExpiredId = true;
            s.ExpiredIdAcceptRange = 30;
            s.ExpiredIdAcceptRangeType = EnumRangeType.Days;
            // 10 days past expiry is inside the 30-day accepted range, so the result is Attention
            // rather than Failed.
            Assert.Equal("Result: Attention", Status(Scan(Fields(DateTime.Today.AddDays(-10), adult, Number()))));

            s.ReportExpiringId = true;
            s.ExpiringIdReportRange = 30;
            s.ExpiringIdReportRangeType = EnumRangeType.Days;
            s.ExpiringIdReportStatusValue = EnumSettingsFilters.FailedResult;
            // Expiry 10 days ahead falls within the 30-day reporting range, and the status is set
            // to fail. Accepting expired IDs stays on and has no effect here.
            Assert.Equal("Result: Failed", Status(Scan(Fields(DateTime.Today.AddDays(10), adult, Number()))));

            s.ReportOnAgeLimit = true;
            s.ReportAgeLimitValue = 21;
            s.ReportAgeAsStatus = EnumSettingsFilters.AttentionResult;
            // Born 18 years ago is under the limit of 21, so the age status Attention applies. The
            // expiry three years away lies outside the expiring range.
            Assert.Equal("Result: Attention", Status(Scan(Fields(valid, DateTime.Today.AddYears(-18), Number()))));

            const string attention = Passing + "\nBirth Date Crosscheck = Attention | Mismatch | The printed and barcode dates differ.";
            s.ReportAttentionResultsAsPassOrFail = EnumStatusSetting.Pass;
            // The crosscheck alert alone makes the scan an attention result. Pass and Fail then
            // turn it into Passed and Failed respectively.
            Assert.Equal("Result: Passed", Status(Scan(Fields(valid, adult, Number()), attention)));
            s.ReportAttentionResultsAsPassOrFail = EnumStatusSetting.Fail;
            Assert.Equal("Result: Failed", Status(Scan(Fields(valid, adult, Number()), attention)));
            // The program and its settings stay shared with later tests, so every rule turned on
            // here is turned off again.
            s.ReportOnAgeLimit = s.ReportExpiringId = s.AcceptExpiredId = false;
            s.ReportAttentionResultsAsPassOrFail = EnumStatusSetting.None;
        }

        [Fact]
        public void SampleFilter_SavesOnlyTheResultsItNames()
        {
            Program_();
            SettingsManager.SETTINGS.SampleAutoCollect = true;
            SettingsManager.SETTINGS.SampleFilters = EnumSettingsFilters.FailedResult;

            string passed = Number(), failed = Number();
            Scan(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), passed));
            // One failing alert makes this scan Failed.
            Scan(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), failed), "Visible Pattern = Failed | Missing | The pattern is absent.");
            // The passed document was scanned first, so waiting for the failed one's sample also
            // gives the earlier sample time to appear before its absence is checked.
            Wait(() => File.Exists(Path.Combine(Samples, failed + ".sample")));
            Assert.False(File.Exists(Path.Combine(Samples, passed + ".sample")));
            SettingsManager.SETTINGS.SampleFilters = EnumSettingsFilters.None;
        }

        [Fact]
        public void FlowChosenOnHome_IsPostedWithTheNextDocument()
        {
            Program_();
            // The unit key is the one Program_ wrote to the registry; the tenant and flow ids are
            // fresh.
            Guid unit = QUATAVOUtility.GetZENVILIXUnitKey(), tenant = Guid.NewGuid(), ageCheck = Guid.NewGuid();
            // Put stores a unit record linking this unit to the new tenant, and a tenant record
            // with two flows, the second with its own id.
            ApiJobsTests.Put(new { UnitId = unit, TenantId = tenant }, "units", unit + ".json");
            ApiJobsTests.Put(new { TenantId = tenant, Flows = new[] { new { WorkflowId = Guid.Empty, FlowName = "Doc Auth" }, new { WorkflowId = ageCheck, FlowName = "Age Check" } } }, "tenants", tenant + ".json");
            var details = TenantDetailsManager.TenantDetails;
            // An enterprise tenant is needed for the flow selector. The previous details are
            // restored in finally.
            TenantDetailsManager.TenantDetails = new TenantDetails { Edition = KeyStrings.ENTERPRISE_EDITION, TenantId = tenant, EnterpriseEndpoint = "https://api.example" };
            try
            {
                var flows = Get<ComboBox>(main, "comboBoxFlow");
                Assert.Equal(new[] { "Doc Auth", "Age Check" }, Ui(() =>
                {
                    // SetupFlowSelector fills the combo with the tenant's flow names in the order
                    // they are listed.
                    main.SetupFlowSelector();
                    return flows.Items.Cast<string>().ToArray();
                }));
                Ui(() => flows.SelectedIndex = 1);
                var number = Number();
                // Any message box raised during the scan is answered OK.
                ApiJobsTests.Answer(_ => DialogResult.OK, () => Scan(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), number)));
                var documents = Path.Combine(Environment.GetEnvironmentVariable("PALIDIN_STUB_DATA"), "documents");
                // Posted documents land as files in the documents folder under PALIDIN_STUB_DATA.
                // The one holding both this unit id and this document number belongs to this scan.
                Wait(() => Directory.GetFiles(documents).Select(File.ReadAllText).Any(d => d.Contains(unit.ToString()) && d.Contains(number)));
                var posted = Directory.GetFiles(documents).Select(File.ReadAllText).Single(d => d.Contains(unit.ToString()) && d.Contains(number));
                Assert.Contains("\"FlowId\": \"" + ageCheck + "\"", posted);
            }
            finally
            {
                TenantDetailsManager.TenantDetails = details;
                // The chosen flow is cleared so that later scans do not post with it.
                FlowSettingsManager.CurrentFlowId = Guid.Empty;
            }
        }

        /// <summary>Waits for the flip prompt and answers it with the named button.</summary>
        static void AnswerFlip(string button)
        {
            // The flip prompt is a form the main form exposes; it must be visible before a button
            // can be clicked.
            Wait(() => Ui(() => main.DocumentFlipForm != null && main.DocumentFlipForm.Visible));
            // BeginInvoke posts the click and returns at once, so the test thread is not held
            // while the click's handler runs. Find searches direct children only.
            main.BeginInvoke((Action)(() => main.DocumentFlipForm.Controls.Find(button, false).OfType<Button>().Single().PerformClick()));
        }

        [Fact]
        public void SecondSide_ContinueAddsTheBack_CancelShowsNoResults()
        {
            Program_();
            // With duplex capture off, a document with a back image brings up the flip prompt that
            // this test answers.
            SettingsManager.SETTINGS.EnableDuplexCapture = false;
            string continued = Number(), cancelled = Number();

            // Scan runs on a pool thread so that this thread is free to answer the flip prompt.
            // Scan's UI reads still go through Ui to the form's thread.
            var scanned = System.Threading.Tasks.Task.Run(() => Scan(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), continued), Passing, back: true));
            AnswerFlip("btnContinue");
            scanned.GetAwaiter().GetResult();
            // After Continue the engine holds the front, back and portrait images, in that order.
            Assert.Equal(new[] { "Front", "Back", "Photo" }, Program.ENGINE.GetAllDocumentImages(true).Select(i => i.Side));
            Wait(() => History(continued).Count == 1);

            var before = Ui(() => Get<ResultsGeneral>(main, "generalResultsPanel"));
            // Place is called directly because after Cancel no "Result:" status is expected for
            // Scan to wait on.
            Place(Fields(DateTime.Today.AddYears(3), new DateTime(1980, 4, 3), cancelled), Passing, back: true);
            AnswerFlip("btnCancel");
            // Waits both for the results panel to be replaced and for the cancelled-flip flag to
            // be cleared again.
            Wait(() => Ui(() => Get<ResultsGeneral>(main, "generalResultsPanel") != before) && !EngineSettingsManager.DocumentCancelledFlip);
            Assert.False(Ui(() => Get<RadPageViewPage>(main, "pvpResultsParent").Enabled));
            // The half-second pause gives any late history write time to land before the check
            // that nothing was stored.
            Thread.Sleep(500);
            Assert.Empty(History(cancelled));
        }
    }
}
