using System;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Forms;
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
        static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>
        /// Runs the action on the thread of the program's window; returns the message boxes it
        /// showed, each answered OK.
        /// </summary>
        static System.Collections.Generic.List<string> OnWindow(Action<MainForm2> action)
        {
            SentinelTests.Program_();
            var main = SentinelTests.main;
            return ApiJobsTests.Answer(_ => DialogResult.OK, () => main.Invoke((Action)(() => action(main))));
        }

        [Fact]
        public void MainWindow_SwitchesEachResultAndSettingsTab()
        {
            OnWindow(main =>
            {
                var range = SettingsManager.SETTINGS.TransactionHistoryRange;
                SettingsManager.SETTINGS.TransactionHistoryRange = 17;
                // Chip Data shows only for a document with a chip; the report tabs generate their
                // PDF through WPF, which Mono lacks.
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpResultsParent"];
                var results = Find<RadPageView>(main, "rpvResults");
                foreach (var page in results.Pages.Where(p => p.Name != "pvpResultsChip" && !p.Name.StartsWith("pvpResultsReport")).Reverse().ToList())
                {
                    results.SelectedPage = page;
                    Pump();
                    Assert.Same(page, results.SelectedPage);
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
        public void About_ShowsTheVersions()
        {
            string version = null, engine = null;
            OnWindow(main =>
            {
                var t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    var about = Application.OpenForms.OfType<FrmAbout>().FirstOrDefault(f => f.Visible);
                    if (about == null) return;
                    t.Stop();
                    version = Find<RadLabel>(about, "lblVersion").Text;
                    engine = Find<RadLabel>(about, "lblAssureVersion").Text;
                    about.Close();
                };
                t.Start();
                var top = Find<RadPageView>(main, "rpvTop");
                top.SelectedPage = top.Pages["pvpSettingsParent"];
                Pump();
                Find<RadButton>(main, "btnAbout").PerformClick();
                top.SelectedPage = top.Pages["pvpHomeParent"];
            });
            Assert.Equal("PALIDIN v." + Program.RELEASE_VERSION, version);
            Assert.StartsWith("Engine v. ", engine);
        }

        [Fact]
        public void Activation_RejectsAMalformedKey()
        {
            bool open = false;
            var boxes = OnWindow(main =>
            {
                using (var register = new FrmRegister(main))
                {
                    register.Show();
                    Pump();
                    Find<RadMaskedEditBox>(register, "txtTenantId").Text = "12345678-ABCD";
                    Find<RadButton>(register, "btnRegister").PerformClick();
                    open = register.Visible && register.DialogResult == DialogResult.None;
                }
            });
            Assert.Equal(new[] { "Invalid License Key: The number entered is not a valid license key." }, boxes);
            Assert.True(open);
        }
    }
}
