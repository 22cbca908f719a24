/*
 * Opens each settings page or dialog on the test thread, sets its controls by Name, and reads the
 * settings file back through UVSettingMgr.LoadGroup to see what was saved. Settings writes a fresh
 * group to disk and reloads it first, so each test starts from saved defaults and base edition.
 * Open hosts a page in a shown form and pumps messages, so handlers run before controls are
 * touched. Dialogs that raise message boxes are driven through ApiJobsTests.Answer, called with an
 * answering function and an action, and the tests count the boxes it returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Forms;
using DaldaLor.Panels;
using DaldaLor.Utils;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// The settings pages save what they change into the settings file; the dialogs hand their
    /// answers to the code that shows them.
    /// </summary>
    [Collection("DaldaLor")]
    public class ScreensTests
    {
        /// <summary>
        /// Each profile starts from default UVSettings. Because the group is saved and then loaded
        /// back, TOPSETTINGS is exactly what is on disk, and the first name becomes current. The
        /// tenant is reset to base edition so that an enterprise tenant left by another test does
        /// not carry over.
        /// </summary>
        static void Settings(params string[] profiles)
        {
            var group = new UVSettingsGroup();
            foreach (var p in profiles) group.Update(p, new UVSettings());
            UVSettingMgr.Save(group, false);
            SettingsManager.TOPSETTINGS = UVSettingMgr.LoadGroup();
            SettingsManager.CURRENT_PROFILE = profiles[0];
            TenantDetailsManager.TenantDetails = new TenantDetails { Edition = KeyStrings.BASE_EDITION };
        }

        /// <summary>
        /// Reads from disk on every call, so it shows what a page actually saved rather than what
        /// is held in memory. After a profile is removed it returns null, as the profiles test
        /// asserts.
        /// </summary>
        static UVSettings Saved(string profile) => UVSettingMgr.LoadGroup().Get(profile);

        /// <summary>
        /// A Form is shown as it is; any other control is placed in a new form first.
        /// </summary>
        static T Open<T>(T screen) where T : Control
        {
            var form = screen as Form ?? new Form { Controls = { screen } };
            form.Show();
            Pump();
            return screen;
        }

        static void Pump()
        {
            // Ten rounds of DoEvents with 20 ms sleeps give roughly 200 ms of message processing
            // on the calling thread.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Searches the whole control tree by Name. Single throws when no control or more than one
        /// control has that name, so a renamed control fails the test here.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>
        /// Each page names a checkbox after the UVSettings property it sets. Ticking the box has to
        /// save that property to disk by itself, with no OK button pressed.
        /// </summary>
        [Theory]
        [InlineData(typeof(SettingsGeneral), nameof(UVSettings.PromptRetryOnScanFail))]
        [InlineData(typeof(SettingsSampleCollection), nameof(UVSettings.SampleAutoCollect))]
        [InlineData(typeof(SettingsAuth), nameof(UVSettings.ShowPassAuthInDetails))]
        [InlineData(typeof(SettingsExpired), nameof(UVSettings.AcceptExpiredId))]
        [InlineData(typeof(SettingsAgeVerification), nameof(UVSettings.ReportOnAgeLimit))]
        [InlineData(typeof(SettingsPopup), nameof(UVSettings.EnablePopup))]
        public void SettingsPage_SavesATickedSetting(Type page, string setting)
        {
            Settings("Base Profile");
            Find<CheckBox>(Open((Control)Activator.CreateInstance(page)), setting).Checked = true;
            // The property is read by reflection from the profile as loaded from disk.
            Assert.True((bool)typeof(UVSettings).GetProperty(setting).GetValue(Saved("Base Profile")));
        }

        [Fact]
        public void SettingsTransactionReport_KeepsTheSavedPurge_AndARefusedWarningAsksOnce()
        {
            Settings("Base Profile");
            // A purge of 7 weeks and censored auto-collect are saved before the page opens, so the
            // page loads them.
            SettingsManager.SETTINGS.PurgeDocsTransactionTimeLapse = "Weeks";
            SettingsManager.SETTINGS.PurgeDocsTransactionTimeNum = 7;
            SettingsManager.SETTINGS.ReportAutoCollectCensored = true;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            var page = Open(new SettingsTransactionReport());
            // Opening the page must not overwrite the saved purge number with a control's default
            // value.
            Assert.Equal(7, Saved("Base Profile").PurgeDocsTransactionTimeNum);

            // The answer is No for the first two boxes and Yes from the third on. Single then
            // proves the page asked only once, so a refused warning is not shown again.
            int asked = 0;
            var boxes = ApiJobsTests.Answer(_ => ++asked > 2 ? DialogResult.Yes : DialogResult.No,
                () => Find<RadToggleSwitch>(page, "tglEnableXactReportsCensored").Value = true);
            Assert.Single(boxes);
            // After the No, the censored collection setting on disk stays false.
            Assert.False(Saved("Base Profile").EnableReportCollectionCensored);
        }

        [Fact]
        public void SettingsDataManagement_KeepingRedactedReportsKeepsTheLevelAfterOneWarning()
        {
            Settings("Base Profile");
            // Basic history and kept redacted reports are saved first, so choosing count-only
            // below runs into the warning.
            SettingsManager.SETTINGS.TransactionHistorySaveLevel = HistoryLevel.Basic;
            SettingsManager.SETTINGS.EnableReportCollectionCensored = true;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            var page = Open(new SettingsDataManagement());

            int asked = 0;
            // The warning is answered No once. The asserts show that neither the history level nor
            // the redacted-report setting changed on disk.
            var boxes = ApiJobsTests.Answer(_ => ++asked > 2 ? DialogResult.Yes : DialogResult.No,
                () => Find<RadRadioButton>(page, "radCountOnly").ToggleState = ToggleState.On);
            Assert.Single(boxes);
            Assert.Equal(HistoryLevel.Basic, Saved("Base Profile").TransactionHistorySaveLevel);
            Assert.True(Saved("Base Profile").EnableReportCollectionCensored);
        }

        [Fact]
        public void SettingsGeneral_SavesTheUsageThresholdOfTheUnit()
        {
            Settings("Base Profile");
            // The NumericUpDown is named after the property it edits.
            Find<NumericUpDown>(Open(new SettingsGeneral()), nameof(UVSettings.ScannerUsageThreshold)).Value = 500;
            // The threshold is read from the group itself, not from a profile.
            Assert.Equal(500, UVSettingMgr.LoadGroup().ScannerUsageThreshold);
        }

        [Fact]
        public void SettingsDisplay_AddsOneFieldToTheCurrentProfileOnly()
        {
            // Night is listed first, so it is the current profile.
            Settings("Night", "Base Profile");
            SettingsManager.SETTINGS.SelectedReportFields = EnumUVFields.DocumentNumber;
            // The checkbox name is the flags property and the flag joined by a dot. Ticking it ORs
            // Sex into the flags the profile already has.
            Find<CheckBox>(Open(new SettingsDisplay()), "SelectedReportFields.Sex").Checked = true;
            Assert.Equal(EnumUVFields.DocumentNumber | EnumUVFields.Sex, Saved("Night").SelectedReportFields);
            // The other profile keeps its default with no flags, so the page touches only the
            // current profile.
            Assert.Equal((EnumUVFields)0, Saved("Base Profile").SelectedReportFields);
        }

        [Fact]
        public void SettingsProfiles_AddsACopyOfTheCurrentProfile_AndRemovesIt()
        {
            Settings("Base Profile");
            // EnablePopup is set in memory only. Its appearance in the new profile shows that the
            // copy is taken from the current in-memory settings.
            SettingsManager.SETTINGS.EnablePopup = true;
            var page = Open(new SettingsProfiles());
            Find<TextBox>(page, "txtName").Text = "Night";
            Find<TextBox>(page, "txtDescription").Text = "Night shift";
            Find<Button>(page, "btnAdd").PerformClick();
            Assert.True(Saved("Night").EnablePopup);
            Assert.Equal("Night shift", Saved("Night").ProfileDescription);

            var list = Find<ListBox>(page, "lstProfiles");
            // The list holds ScanProfile items, so selection is by item, not by name.
            list.SelectedItem = list.Items.Cast<ScanProfile>().Single(p => p.ProfileName == "Night");
            Find<Button>(page, "btnRemove").PerformClick();
            Assert.Null(Saved("Night"));
        }

        [Fact]
        public void ChooseProfile_MakesTheChosenProfileCurrent()
        {
            Settings("Base Profile", "Night");
            var dialog = Open(new FrmChooseProfile());
            // Index 1 is Night, the second name in the order the group was built.
            Find<ComboBox>(dialog, "ddlProfiles").SelectedIndex = 1;
            Find<Button>(dialog, "btnOk").PerformClick();
            Assert.Equal("Night", SettingsManager.CURRENT_PROFILE);
        }

        [Fact]
        public void CustomField_AnswersReachTheProgram_AndASkippedRequiredFieldStops()
        {
            Settings("Base Profile");
            var fields = SettingsManager.SETTINGS.CustomFields;
            // Lane is numeric with at most 3 characters and goes onto the transaction report.
            fields.Add(new CustomField { Enabled = true, FieldName = "Lane", CustomFieldType = EnumCustomFieldType.Numeric, MaxFieldLength = 3, StoreCustomFieldOnTransactionReport = true });
            // Disabled, so it never appears in the answers below.
            fields.Add(new CustomField { Enabled = false, FieldName = "Unused" });
            fields.Add(new CustomField { Enabled = true, FieldName = "Badge", Required = true, MaxFieldLength = 10 });

            // CustomFieldAnswers is static on Program, so answers from earlier runs are cleared
            // first.
            Program.CustomFieldAnswers.Clear();
            var dialog = Open(new FrmCustomField(null, fields[0]));
            // "1a" is not numeric. OK then shows exactly one message box, answered OK, and nothing
            // is stored for it.
            Find<TextBox>(dialog, "txtAnswer").Text = "1a";
            var boxes = ApiJobsTests.Answer(_ => DialogResult.OK, () => Find<Button>(dialog, "btnOk").PerformClick());
            Assert.Single(boxes);
            Find<TextBox>(dialog, "txtAnswer").Text = "12";
            Find<Button>(dialog, "btnOk").PerformClick();
            // The answers show that after Lane the same dialog moved on to Badge, passing over the
            // disabled Unused. Skipping the required Badge records an empty answer marked invalid.
            Find<Button>(dialog, "btnSkip").PerformClick();

            Assert.True(Program.SkippedReqdCustomFields);
            Assert.False(Program.ValidCustomFields);
            Assert.Equal(new[] { "Lane=12:False", "Badge=:True" }, Program.CustomFieldAnswers.Select(a => $"{a.FieldName}={a.FieldAnswer}:{a.Invalid}"));
            // StoreCustomFieldOnTransactionReport on the field becomes DisplayOnReport on the
            // answer.
            Assert.True(Program.CustomFieldAnswers[0].DisplayOnReport);

            Program.CustomFieldAnswers.Clear();
            // Opened on Badge alone, the dialog stores a single answer, and a valid required
            // answer leaves ValidCustomFields true.
            dialog = Open(new FrmCustomField(null, fields[2]));
            Find<TextBox>(dialog, "txtAnswer").Text = "B-7";
            Find<Button>(dialog, "btnOk").PerformClick();
            Assert.True(Program.ValidCustomFields);
            Assert.Equal("B-7", Program.CustomFieldAnswers.Single().FieldAnswer);
        }

        /// <summary>
        /// Every row uses a maximum length of 5. "A B" fails Alphabetic unless special characters
        /// are allowed. "#" is listed as unsupported, so "A#" fails. The regex ^[A-Z]+$ rejects
        /// lowercase "ab". "ABCDEF" is six characters, one over the limit.
        /// </summary>
        [Theory]
        [InlineData(EnumCustomFieldType.Alphabetic, false, "", "", "AB", true)]
        [InlineData(EnumCustomFieldType.Alphabetic, false, "", "", "A B", false)]
        [InlineData(EnumCustomFieldType.Alphabetic, true, "", "", "A B", true)]
        [InlineData(EnumCustomFieldType.AlphaNumeric, false, "", "", "A1", true)]
        [InlineData(EnumCustomFieldType.None, false, "#", "", "A#", false)]
        [InlineData(EnumCustomFieldType.None, false, "", "^[A-Z]+$", "ab", false)]
        [InlineData(EnumCustomFieldType.None, false, "", "", "ABCDEF", false)]
        public void CustomField_ChecksItsRules(EnumCustomFieldType type, bool special, string unsupported, string regex, string answer, bool valid)
        {
            // UnsupportedCharacters = { unsupported } adds to the list the field already holds.
            // When the string is empty, DoNotSupportCertainCharacters is false.
            var field = new CustomField
            {
                CustomFieldType = type, SupportSpecialCharacters = special, MaxFieldLength = 5,
                DoNotSupportCertainCharacters = unsupported != "", UnsupportedCharacters = { unsupported },
                UseRegex = regex != "", Regex = regex
            };
            // IsValid is static, so these rules are checked without any dialog.
            Assert.Equal(valid, FrmCustomField.IsValid(field, answer));
        }

        [Fact]
        public void NamePattern_SavesBothPatterns()
        {
            Settings("Base Profile");
            var dialog = Open(new FrmNamePattern());
            // Elements are split on commas and trimmed, so "Surname, First Name,Result" becomes
            // "Surname", "First Name", "Result".
            Find<TextBox>(dialog, "txtPattern").Text = "Surname, First Name,Result";
            Find<TextBox>(dialog, "txtPatternCensored").Text = "Result";
            Find<Button>(dialog, "btnOk").PerformClick();
            var saved = UVSettingMgr.LoadGroup().Get("Base Profile");
            Assert.Equal(new[] { "Surname", "First Name", "Result" }, saved.ReportNamingElements);
            Assert.Equal(new[] { "Result" }, saved.ReportNamingElementsCensored);
        }

        [Fact]
        public void LoadingScreen_TakesTextAndClosesFromAWorkerThread()
        {
            var screen = Open(new frmFakeLoadingScreen());
            var label = Find<Label>(screen, "lblText");
            // The text change and the close both come from a pool thread, not from the thread that
            // created the screen.
            var work = Task.Run(() =>
            {
                screen.ChangeLoadingScreenText("Installing: Engine");
                screen.ClosePopup();
            });
            while (!work.IsCompleted) Pump();
            // Wait rethrows any exception the worker threw.
            work.Wait();
            Assert.Equal("Installing: Engine", label.Text);
            // Closing the screen also disposes it.
            Assert.True(screen.IsDisposed);
        }
    }
}
