/*
 * Drives the main window of the program that the shared test collection starts once, running all
 * work on the window's own thread through Invoke and answering each message box with OK. Most
 * tests move to a tab, operate controls found by name and then go back to the home tab, so the
 * next test starts there. Stored data is put back: the export test works on a history database of
 * its own, the tab test restores the setting it changes, and the custom field test deletes the
 * field it adds.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Entities;
using DaldaLor.Forms;
using DaldaLor.Panels;
using DaldaLor.Utils;
using Telerik.WinControls.UI;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// The main window and the dialogs of the first commit, on the display Xvfb gives, in the program
    /// that SentinelTests starts once through Program.Main behind activation.
    /// </summary>
    [Collection("DaldaLor")]
    public class UiTests
    {
        /// <summary>
        /// Gives the window about 400 ms of message handling, 20 rounds of DoEvents with a 20 ms
        /// sleep, so page loads, layout and timers run before the next check.
        /// </summary>
        static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Searches the whole control tree under root; Single throws on no match or on several, so
        /// a missing or duplicated control name fails the test at the lookup.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>
        /// Runs the action on the thread of the program's window; returns the message boxes it
        /// showed, each answered OK.
        /// </summary>
        static System.Collections.Generic.List<string> OnWindow(Action<MainForm2> action)
        {
            // Makes sure the shared program is running before its main window is taken.
            SentinelTests.Program_();
            var main = SentinelTests.main;
            // Invoke blocks until the action has finished on the window's thread; Answer returns
            // the texts of the boxes shown meanwhile.
            return ApiJobsTests.Answer(_ => DialogResult.OK, () => main.Invoke((Action)(() => action(main))));
        }

        [Fact]
        public void MainWindow_SwitchesEachResultAndSettingsTab()
        {
            OnWindow(main =>
            {
                var range = SettingsManager.SETTINGS.TransactionHistoryRange;
                // An unusual value, so the spin editor check below shows the settings page reads
                // the current setting rather than a default; the old value is set back afterwards.
                SettingsManager.SETTINGS.TransactionHistoryRange = 17;
                // Chip Data shows only for a document with a chip; the report tabs generate their
                // PDF through WPF, which Mono lacks.
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpResultsParent"];
                var results = Find<RadPageView>(main, "rpvResults");
                // The chip page and the report pages are skipped. Going from the last page back
                // means every page, the first one included, is reached as a change from another
                // page.
                foreach (var page in results.Pages.Where(p => p.Name != "pvpResultsChip" && !p.Name.StartsWith("pvpResultsReport")).Reverse().ToList())
                {
                    results.SelectedPage = page;
                    Pump();
                    Assert.Same(page, results.SelectedPage);
                    // Each visited page must hold exactly one control once it is selected.
                    Assert.Single(page.Controls.Cast<Control>());
                }

                top.SelectedPage = top.Pages["pvpSettingsParent"];
                var settings = Find<RadPageView>(main, "rpvSettings");
                foreach (var page in settings.Pages.Reverse().ToList())
                {
                    settings.SelectedPage = page;
                    Pump();
                    Assert.Same(page, settings.SelectedPage);
                    Assert.Single(page.Controls.Cast<Control>());
                }
                Assert.Equal(17, Find<RadSpinEditor>(settings, "spinClearHistory").Value);
                SettingsManager.SETTINGS.TransactionHistoryRange = range;
                top.SelectedPage = top.Pages["pvpHomeParent"];
            });
        }

        [Fact]
        public void About_AndTheStatusStrip_ShowTheVersions()
        {
            string version = null, engine = null, strip = null;
            bool labelsFitTheirText = false;
            OnWindow(main =>
            {
                // If the About click shows the box modally, it does not return until the box
                // closes. The box is therefore read and closed from this timer, which ticks every
                // 200 ms inside whatever message loop is running and stops itself at the first
                // visible box.
                var t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    var about = Application.OpenForms.OfType<FrmAbout>().FirstOrDefault(f => f.Visible);
                    if (about == null) return;
                    t.Stop();
                    version = Find<RadLabel>(about, "lblVersion").Text;
                    engine = Find<RadLabel>(about, "lblAssureVersion").Text;
                    // True only if every label in the box is at least as wide as its text measured
                    // in its own font, so no label cuts its text off.
                    labelsFitTheirText = SentinelTests.All(about).OfType<RadLabel>().All(l => l.Width >= TextRenderer.MeasureText(l.Text, l.Font).Width);
                    about.Close();
                };
                t.Start();
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpSettingsParent"];
                Pump();
                Find<RadButton>(main, "btnAbout").PerformClick();
                top.SelectedPage = top.Pages["pvpHomeParent"];
                // Texts of the strip's visible labels, joined with | so one Contains check can
                // find the version among them.
                strip = string.Join("|", Find<RadStatusStrip>(main, "radStatusStrip1").Controls.OfType<RadLabel>().Where(l => l.Visible).Select(l => l.Text));
            });
            Assert.Equal("PALIDIN v." + Program.RELEASE_VERSION, version);
            Assert.StartsWith("Engine v. ", engine);
            Assert.True(labelsFitTheirText);
            Assert.Contains("PALIDIN v." + Program.RELEASE_VERSION, strip);
        }

        /// <summary>Runs the action on a history database of its own, and puts the machine's back.</summary>
        static void OwnHistory(Action action)
        {
            // The history database file. Moving it aside leaves the action to start on a new one,
            // while .kept holds the machine's copy meanwhile.
            var db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN\Data", "__QUATAVOHistoryDB.db");
            if (File.Exists(db)) File.Move(db, db + ".kept");
            try { action(); }
            finally
            {
                // Removes whatever the action created before the kept file takes its place again;
                // File.Delete does nothing when no file is there.
                File.Delete(db);
                if (File.Exists(db + ".kept")) File.Move(db + ".kept", db);
            }
        }

        [Fact]
        public void Exports_TabExportsTheHistoryRangeOfATemplate()
        {
            // Unique surnames, so the export can be checked for these two records alone.
            string old = "OLD" + Guid.NewGuid().ToString("N"), recent = "NEW" + Guid.NewGuid().ToString("N");
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var boxes = new System.Collections.Generic.List<string>();
            OwnHistory(() => boxes = OnWindow(main =>
            {
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpExportsParent"];
                Pump();
                var page = top.SelectedPage;
                // The new template is the grid's selected object, so setting its properties here
                // is the same as editing them in the grid.
                Find<Button>(page, "btnNew").PerformClick();
                var template = (ExportTemplate)Find<PropertyGrid>(page, "grid").SelectedObject;
                template.Name = "Month";
                template.SaveToLocation = folder;
                template.Fields = "Surname, Result";
                // The range starts 30 days back, so the record from 1 day ago falls inside it and
                // the one from 40 days ago falls outside.
                template.DefaultStart = DateTime.Now.AddDays(-30);
                UVDBMgr.InsertTransaction(new HistoryDocument { TransactionDate = DateTime.Now.AddDays(-40), Surname = old, Result = "Passed" });
                UVDBMgr.InsertTransaction(new HistoryDocument { TransactionDate = DateTime.Now.AddDays(-1), Surname = recent, Result = "Passed" });
                Find<Button>(page, "btnExport").PerformClick();
                top.SelectedPage = top.Pages["pvpHomeParent"];
            }));
            // No message box means the export reported no error.
            Assert.Empty(boxes);
            // The new folder must hold exactly one file, the export.
            var lines = File.ReadAllLines(Directory.GetFiles(folder).Single());
            // The header keeps the field order and drops the space after the comma, while the
            // values are quoted.
            Assert.Equal("Surname,Result", lines[0]);
            Assert.Contains($"\"{recent}\",\"Passed\"", lines);
            Assert.DoesNotContain(lines, l => l.Contains(old));
        }

        [Fact]
        public void CustomFields_PageAddsNamesAndDeletesAFieldOfTheProfile()
        {
            var name = "Locker" + Guid.NewGuid().ToString("N");
            // Reads the current profile's custom field names back through the settings store, not
            // from the grid.
            string[] Saved() => UVSettingMgr.LoadGroup().Get(SettingsManager.CURRENT_PROFILE).CustomFields.Select(f => f.FieldName).ToArray();
            string[] added = null;
            OnWindow(main =>
            {
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpSettingsParent"];
                var settings = Find<RadPageView>(main, "rpvSettings");
                settings.SelectedPage = settings.Pages["pvpCustomFields"];
                Pump();
                var page = settings.SelectedPage;
                var grid = Find<DataGridView>(page, "grid");
                Find<Button>(page, "btnAdd").PerformClick();
                Pump();
                // The add button appends a row, so the last row is the new field.
                var row = grid.Rows[grid.Rows.Count - 1];
                row.Cells[nameof(CustomField.FieldName)].Value = name;
                // Read straight after the cell edit and before any other button, so the edit alone
                // must have stored the name.
                added = Saved();
                // Makes the new row current, so the delete button removes this field and no other.
                grid.CurrentCell = row.Cells[nameof(CustomField.FieldName)];
                Find<Button>(page, "btnDelete").PerformClick();
                top.SelectedPage = top.Pages["pvpHomeParent"];
            });
            Assert.Contains(name, added);
            Assert.DoesNotContain(name, Saved());
        }

        [Fact]
        public void Support_SubmitWithNoScannerLogFolder_ShowsTheErrorAndGivesTheFormBack()
        {
            const string scannerLogs = @"C:\Users\Public\Documents\My AssureID Data\logs";
            // With the scanner log folder gone, the support submission fails and has to report a
            // system error.
            if (Directory.Exists(scannerLogs)) Directory.Delete(scannerLogs, true);
            SentinelTests.Program_();
            var main = SentinelTests.main;
            Control panel = null;
            bool back = false;
            // The wait runs on the test thread between Invoke calls, so the window keeps handling
            // messages while the submission works.
            var boxes = ApiJobsTests.Answer(_ => DialogResult.OK, () =>
            {
                main.Invoke((Action)(() =>
                {
                    var top = Find<RadPageView>(main, "rpvTop");
                    top.SelectedPage = top.Pages["pvpSupportParent"];
                    panel = Find<SupportPanel>(main, "supportPanel");
                    Find<TextBox>(panel, "tb_firstName").Text = "Ann";
                    Find<TextBox>(panel, "tb_lastName").Text = "Lee";
                    Find<MaskedTextBox>(panel, "tb_phone").Text = "5550100123";
                    Find<TextBox>(panel, "tb_Email").Text = "ann@example.org";
                    Find<Button>(panel, "btn_Submit").PerformClick();
                }));
                // Polls every 100 ms for up to 150 rounds, about 15 seconds, until the e-mail box
                // is enabled again and the button reads Submit once more.
                for (int i = 0; i < 150 && !back; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    back = (bool)main.Invoke((Func<bool>)(() => Find<TextBox>(panel, "tb_Email").Enabled && Find<Button>(panel, "btn_Submit").Text == "Submit"));
                }
                main.Invoke((Action)(() => Find<RadPageView>(main, "rpvTop").SelectedPage = Find<RadPageView>(main, "rpvTop").Pages["pvpHomeParent"]));
            });
            Assert.True(back);
            Assert.StartsWith("System Error: ", Assert.Single(boxes));
        }

        [Fact]
        public void Activation_RejectsAMalformedKey()
        {
            bool open = false;
            var boxes = OnWindow(main =>
            {
                using (var register = new FrmRegister(main))
                {
                    // Shown without a modal loop, so the test keeps control and can click and then
                    // inspect the form.
                    register.Show();
                    Pump();
                    Find<RadMaskedEditBox>(register, "txtTenantId").Text = "12345678-ABCD";
                    Find<RadButton>(register, "btnRegister").PerformClick();
                    // A visible form with no dialog result means it stayed open for another try.
                    open = register.Visible && register.DialogResult == DialogResult.None;
                }
            });
            Assert.Equal(new[] { "Invalid License Key: The number entered is not a valid license key." }, boxes);
            Assert.True(open);
        }
    }
}
