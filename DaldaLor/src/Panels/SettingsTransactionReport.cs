/*
 * Loads the transaction-report settings from SettingsManager.SETTINGS and
 * SettingsManager.TOPSETTINGS into the panel's controls, then writes each user change back into
 * those shared objects and persists it at once with UVSettingMgr.Save. The Load handler fills
 * every control first and only then attaches the change handlers, so restoring values does not
 * re-save them. The toggles also drive which other controls are enabled: the name-pattern button,
 * the All/Filter radio buttons, the five filter check boxes, the password box and the purge
 * controls. The redacted-report toggles check several front-image settings through
 * SettingsDataManagement and may warn the user and revert the toggle.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DaldaLor.Code;
using DaldaLor.Code.Enums;
using DaldaLor.Forms;
using DaldaLor.Utils;

using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace DaldaLor.Panels
{
    public partial class SettingsTransactionReport : UserControl
    {
        public SettingsTransactionReport()
        {
            // InitializeComponent creates the controls and sets most toggles, radio buttons,
            // filter boxes and the password box to Enabled only when its test-settings check
            // passes.
            InitializeComponent();
        }

        /// <summary>
        /// Loads the saved report settings into the controls and only then attaches the change
        /// handlers, so filling the page does not save or prompt. The purge handlers are attached
        /// after the saved purge values are restored.
        /// </summary>
        private void SettingsTransactionReport_Load(object sender, EventArgs e)
        {
            // Returning here leaves every change handler unattached, so the page shows designer
            // defaults and no edit on it saves anything.
            if (SettingsManager.SETTINGS == null)
                return;
            // Replaces the RadOpenFolderDialog type set in the designer with the folder browse
            // dialog before the saved paths are shown.
            radSaveToLocation.DialogType = BrowseEditorDialogType.FolderBrowseDialog;
            radSaveToLocationCensored.DialogType = BrowseEditorDialogType.FolderBrowseDialog;
            radSaveToLocation.Value = SettingsManager.TOPSETTINGS.ReportSaveToPath;
            radSaveToLocationCensored.Value = SettingsManager.TOPSETTINGS.ReportSaveToPathCensored;
            tglEnableXactReports.Value = SettingsManager.SETTINGS.EnableReportCollection;
            tglEnableXactReportsCensored.Value = SettingsManager.SETTINGS.EnableReportCollectionCensored;
            tglXactReportAutoCollect.Value = SettingsManager.SETTINGS.ReportAutoCollect;
            tglXactReportAutoCollectCensored.Value = SettingsManager.SETTINGS.ReportAutoCollectCensored;

            // A nonzero ReportFilters means filtered mode, and each flag maps to one check box.
            // For example, FailedResult | PassResult turns on radFilterIDs and checks only
            // chkFailed and chkPassed. Zero selects radAll and leaves the boxes unchecked.
            if (SettingsManager.SETTINGS.ReportFilters != 0)
            {
                radFilterIDs.ToggleState = ToggleState.On;
                chkGenericUntrained.Checked = SettingsManager.SETTINGS.ReportFilters.HasFlag(EnumSettingsFilters.Generic);
                chkIDUnclassified.Checked = SettingsManager.SETTINGS.ReportFilters.HasFlag(EnumSettingsFilters.UnClassified);
                chkFailed.Checked = SettingsManager.SETTINGS.ReportFilters.HasFlag(EnumSettingsFilters.FailedResult);
                chkAttention.Checked = SettingsManager.SETTINGS.ReportFilters.HasFlag(EnumSettingsFilters.AttentionResult);
                chkPassed.Checked = SettingsManager.SETTINGS.ReportFilters.HasFlag(EnumSettingsFilters.PassResult);
            }
            else
            {
                radAll.ToggleState = ToggleState.On;
            }

            // These are the same four assignments as above. No handlers are attached yet, so
            // repeating them saves nothing.
            tglEnableXactReports.Value = SettingsManager.SETTINGS.EnableReportCollection;
            tglEnableXactReportsCensored.Value = SettingsManager.SETTINGS.EnableReportCollectionCensored;
            tglXactReportAutoCollect.Value = SettingsManager.SETTINGS.ReportAutoCollect;
            tglXactReportAutoCollectCensored.Value = SettingsManager.SETTINGS.ReportAutoCollectCensored;

            tglEncrypt.Value = SettingsManager.SETTINGS.UseEncryptedPDF;
            txtPassword.Value = SettingsManager.SETTINGS.PdfPassword;

            // At load, the name-pattern button depends on the two "allow reports" settings. The
            // toggle handlers below use their own conditions, which also consider the auto-save
            // settings.
            if (SettingsManager.SETTINGS.EnableReportCollection || SettingsManager.SETTINGS.EnableReportCollectionCensored)
            {
                btnSaveNaming.Enabled = true;
            }
            else
            {
                btnSaveNaming.Enabled = false;
            }

            radSaveToLocation.ValueChanged += RadSaveToLocation_ValueChanged;
            radSaveToLocationCensored.ValueChanged += RadSaveToLocationCensored_ValueChanged;
            tglEnableXactReports.ValueChanged += TglEnableXactReports_ValueChanged;
            tglEnableXactReportsCensored.ValueChanged += TglEnableXactReportsCensored_ValueChanged;
            tglXactReportAutoCollect.ValueChanged += TglReportAutoCollect_ValueChanged;
            tglXactReportAutoCollectCensored.ValueChanged += TglReportAutoCollectCensored_ValueChanged;
            radAll.ToggleStateChanged += RadAll_ToggleStateChanged;
            chkIDUnclassified.ToggleStateChanged += ChkIDUnclassified_ToggleStateChanged;
            chkGenericUntrained.ToggleStateChanged += ChkGenericUntrained_ToggleStateChanged;
            chkFailed.ToggleStateChanged += ChkFailed_ToggleStateChanged;
            chkAttention.ToggleStateChanged += ChkAttention_ToggleStateChanged;
            chkPassed.ToggleStateChanged += ChkPassed_ToggleStateChanged;

            tglEncrypt.ValueChanged += TglEncrypt_ValueChanged;
            // Both Leave and LostFocus run the same save. A single focus change can therefore
            // write the password and save the settings twice.
            txtPassword.Leave += TxtPassword_Leave;
            txtPassword.LostFocus += TxtPassword_Leave;

            // The list binds to anonymous objects. It shows the enum member name (Value) and uses
            // its integer (Id) as SelectedValue.
            listTransactionsPurge.DisplayMember = "Value";
            listTransactionsPurge.ValueMember = "Id";

            listTransactionsPurge.DataSource = Enum.GetValues(typeof(EnumRangeType)).Cast<EnumRangeType>()
                .Select(v => new { Id = (int)v, Value = v.ToString() })
                .ToList();

            // These handlers are attached after the values are restored, so restoring them does
            // not save the settings during load.
            listTransactionsPurge.Text = SettingsManager.SETTINGS.PurgeDocsTransactionTimeLapse;
            // The spin editor's designer maximum is 365, so a larger saved number cannot be shown
            // as is.
            spinTransactionNumberUntil.Value = SettingsManager.SETTINGS.PurgeDocsTransactionTimeNum;
            tglPurgeTransactions.Value = SettingsManager.SETTINGS.TransactionPurgeToggle;
            // The purge number and period are editable only while the purge toggle is on.
            spinTransactionNumberUntil.Enabled = tglPurgeTransactions.Value;
            listTransactionsPurge.Enabled = tglPurgeTransactions.Value;

            tglPurgeTransactions.ValueChanged += TglPurgeTransaction_ValueChanged;
            listTransactionsPurge.SelectedValueChanged += SelectTransactionPurgeTime;
            spinTransactionNumberUntil.ValueChanged += SelectTransactionPurgeTime;

            // An empty Text means the saved period matched no list entry, so the entry whose Id is
            // 0 is selected if the enum has one. SelectedValueChanged is already attached here, so
            // a change in selection can run SelectTransactionPurgeTime and save.
            if (listTransactionsPurge.Text == "")
            {
                listTransactionsPurge.SelectedValue = 0;
            }

        }

        private void BtnSaveNaming_Click(object sender, EventArgs e)
        {
            // Opens the name-pattern dialog modally. Nothing on this panel is updated after it
            // closes.
            FrmNamePattern f = new FrmNamePattern();
            f.ShowDialog();
        }

        /// <summary>
        /// Shared by both purge controls. It always reads both of them, whatever the sender, so the
        /// saved pair stays consistent.
        /// </summary>
        private void SelectTransactionPurgeTime(object sender, EventArgs e)
        {
            var periodToPurge = "";
            decimal numberToPurge = new decimal();

            numberToPurge = spinTransactionNumberUntil.Value;
            // The period is stored as the displayed text, which is the enum member name, not its
            // integer Id.
            periodToPurge = listTransactionsPurge.Text;

            SettingsManager.SETTINGS.PurgeDocsTransactionTimeLapse = periodToPurge;
            // The cast truncates any fraction, so a spin value of 7.6 would be saved as 7.
            SettingsManager.SETTINGS.PurgeDocsTransactionTimeNum = (int)numberToPurge;

            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        /// <summary>
        /// Enables or disables the purge number and period together, then saves the toggle's state.
        /// </summary>
        private void TglPurgeTransaction_ValueChanged(object sender, EventArgs e)
        {
            bool isEnabled = tglPurgeTransactions.Value;

            spinTransactionNumberUntil.Enabled = isEnabled;
            listTransactionsPurge.Enabled = isEnabled;

            SettingsManager.SETTINGS.TransactionPurgeToggle = isEnabled;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
           }
        private void RadSaveToLocation_ValueChanged(object sender, EventArgs e)
        {
            // Each typed or browsed change to the path is stored immediately, with no check that
            // the folder exists.
            SettingsManager.TOPSETTINGS.ReportSaveToPath = radSaveToLocation.Value;
            radSaveToLocation.DialogType = BrowseEditorDialogType.FolderBrowseDialog;
            radSaveToLocation.ReadOnly = false;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        private void RadSaveToLocationCensored_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = radSaveToLocationCensored.Value;
            radSaveToLocation.DialogType = BrowseEditorDialogType.FolderBrowseDialog;
            radSaveToLocation.ReadOnly = false;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        /// <summary>
        /// Stores both paths at once, the same values the two ValueChanged handlers store
        /// individually.
        /// </summary>
        public void RadSaveTransRepLocBtnd(object sender, EventArgs e)
        {
            SettingsManager.TOPSETTINGS.ReportSaveToPath = radSaveToLocation.Value;
            SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = radSaveToLocationCensored.Value;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        private void TglEnableXactReports_ValueChanged(object sender, EventArgs e)
        {
            SettingsManager.SETTINGS.EnableReportCollection = tglEnableXactReports.Value;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);

            // The button stays enabled if either the manual or the automatic full report is on.
            // For example, with reports off but auto-save on, it remains enabled.
            if (SettingsManager.SETTINGS.EnableReportCollection || SettingsManager.SETTINGS.ReportAutoCollect)
            {
                btnSaveNaming.Enabled = true;
            }
            else
            {
                btnSaveNaming.Enabled = false;
            }
        }

        private void TglEnableXactReportsCensored_ValueChanged(object sender, EventArgs e)
        {
            bool isOn = tglEnableXactReportsCensored.Value;
            SettingsManager.SETTINGS.EnableReportCollectionCensored = tglEnableXactReportsCensored.Value;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);

            // This branch also runs when the toggle is switched off while redacted auto-save is
            // on. In that case isOn is false, so answering No at the prompt sets the toggle back
            // on.
            if (SettingsManager.SETTINGS.EnableReportCollectionCensored || SettingsManager.SETTINGS.ReportAutoCollectCensored)
            {
                btnSaveNaming.Enabled = true;

                // prompt user to alert them to front image settings being off if redacted report auto or manaul print
                SettingsDataManagement sdm = new SettingsDataManagement();

                // The prompt appears when any of the three front-image checks reports its setting
                // as off. Answering Yes turns the front-image result on through
                // SettingsDataManagement.
                if (sdm.IsChkFrontImageResultOff() || sdm.IsAgeOff() || sdm.IsNameOff())
                {
                    DialogResult dialogResult = MessageBox.Show("In order for this function to perform optimally redacted reports require the front image data setting toggled on.\n\nDo you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Yes)
                    {
                        sdm.TurnOnFrontImageResult();
                    }
                    else
                    {
                        // The handler is detached while the toggle is reverted, and the name
                        // pattern button is updated here instead.
                        tglEnableXactReportsCensored.ValueChanged -= TglEnableXactReportsCensored_ValueChanged;
                        tglEnableXactReportsCensored.Value = !isOn;
                        tglEnableXactReportsCensored.ValueChanged += TglEnableXactReportsCensored_ValueChanged;
                        SettingsManager.SETTINGS.EnableReportCollectionCensored = !isOn;
                        UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                        btnSaveNaming.Enabled = SettingsManager.SETTINGS.EnableReportCollectionCensored || SettingsManager.SETTINGS.ReportAutoCollectCensored;

                    }
                }
            }
            else
            {
                btnSaveNaming.Enabled = false;
            }
        }

        private void TglEncrypt_ValueChanged(object sender, EventArgs e)
        {
            // The encryption flag is saved before the password box is enabled or disabled. Turning
            // encryption off keeps the stored password.
            SettingsManager.SETTINGS.UseEncryptedPDF = tglEncrypt.Value;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);

            txtPassword.Enabled = tglEncrypt.Value;
        }

        /// <summary>
        /// Each of the five check-box handlers passes its own flag to SetReportFilterFlag, which
        /// adds or removes it and saves.
        /// </summary>
        private void ChkIDUnclassified_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            SetReportFilterFlag(sender as RadCheckBox, EnumSettingsFilters.UnClassified);
        }

        private void ChkGenericUntrained_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            SetReportFilterFlag(sender as RadCheckBox, EnumSettingsFilters.Generic);
        }

        private void ChkPassed_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            SetReportFilterFlag(sender as RadCheckBox, EnumSettingsFilters.PassResult);
        }

        private void ChkAttention_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            SetReportFilterFlag(sender as RadCheckBox, EnumSettingsFilters.AttentionResult);
        }

        private void ChkFailed_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            SetReportFilterFlag(sender as RadCheckBox, EnumSettingsFilters.FailedResult);
        }

        private void RadAll_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Clearing a checked box raises that box's handler, so its flag is removed and saved.
            // Boxes that are already clear raise no event.
            if (radAll.ToggleState == ToggleState.On)
            {
                chkAttention.Checked = false;
                chkFailed.Checked = false;
                chkGenericUntrained.Checked = false;
                chkIDUnclassified.Checked = false;
                chkPassed.Checked = false;
            }

            // This also runs when radAll turns off. radFilterIDs has no handler of its own, and
            // choosing it with no boxes checked leaves ReportFilters at 0, which Load reads back
            // as All Transactions.
            SetFiltersEnabled();
        }

        private void TglReportAutoCollect_ValueChanged(object sender, EventArgs e)
        {
            bool isOn = tglXactReportAutoCollect.Value;

            SettingsManager.SETTINGS.ReportAutoCollect = isOn;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            // The All and Filter radio buttons follow the full auto-save toggle, while
            // SetFiltersEnabled ties the check boxes to either auto-save toggle.
            radAll.Enabled = isOn;
            radFilterIDs.Enabled = isOn;
            SetFiltersEnabled();

            // Unlike the handler for the "allow reports" toggle, this sets the name-pattern button
            // from EnableReportCollection alone.
            if (SettingsManager.SETTINGS.EnableReportCollection)
            {
                btnSaveNaming.Enabled = true;
            }
            else
            {
                btnSaveNaming.Enabled = false;
            }
        }

        private void TglReportAutoCollectCensored_ValueChanged(object sender, EventArgs e)
        {
            bool isOn = tglXactReportAutoCollectCensored.Value;

            SettingsManager.SETTINGS.ReportAutoCollectCensored = isOn;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);

            // The warning appears only when redacted auto-save is being turned on.
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored)
            {
                // prompt user to alert them to front image settings being off if redacted report auto or manaul print
                SettingsDataManagement sdm = new SettingsDataManagement();

                if (sdm.IsChkFrontImageResultOff() || sdm.IsAgeOff() || sdm.IsNameOff())
                {
                    DialogResult dialogResult = MessageBox.Show("In order for this function to perform optimally redacted reports require the front image data setting toggled on.\n\nDo you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Yes)
                    {
                        sdm.TurnOnFrontImageResult();
                    }
                    else
                    {
                        // The handler stays attached while reverting, so this line re-enters the
                        // method with isOn false. That nested call saves false and skips the
                        // prompt; the next two lines then store and save the same value again.
                        tglXactReportAutoCollectCensored.Value = !isOn;
                        SettingsManager.SETTINGS.ReportAutoCollectCensored = !isOn;
                        UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables the five filter boxes together, based on the full and redacted
        /// auto-save toggles.
        /// </summary>
        private void SetFiltersEnabled()
        {
            // One auto-save toggle on is enough. For example, full auto-save off and redacted
            // auto-save on still enables all five boxes.
            var isOn = tglXactReportAutoCollect.Value || tglXactReportAutoCollectCensored.Value;

            chkIDUnclassified.Enabled = isOn;
            chkGenericUntrained.Enabled = isOn;
            chkFailed.Enabled = isOn;
            chkAttention.Enabled = isOn;
            chkPassed.Enabled = isOn;
        }

        private void SetReportFilterFlag(RadCheckBox sender, EnumSettingsFilters setFlag)
        {
            if (sender.Checked)
            {
                // Setting a flag that is already set, or clearing one that is already clear,
                // leaves the value unchanged but still saves. For example, Generic | FailedResult
                // with Failed unchecked becomes Generic.
                SettingsManager.SETTINGS.ReportFilters = SettingsManager.SETTINGS.ReportFilters | setFlag;
            }
            else
            {
                SettingsManager.SETTINGS.ReportFilters = SettingsManager.SETTINGS.ReportFilters & ~setFlag;
            }

            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        private void TxtPassword_Leave(object sender, EventArgs e)
        {
            // Saves the box's Text on every focus loss, even if the value has not changed.
            SettingsManager.SETTINGS.PdfPassword = txtPassword.Text;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        private void BtnShow_Click(object sender, EventArgs e)
        {
            // Checks the stored path rather than the editor's value. Directory.Exists returns
            // false for a null or empty path, so an unset path shows the message.
            if (Directory.Exists(SettingsManager.TOPSETTINGS.ReportSaveToPath))
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    Arguments = string.Format("\"{0}\"", SettingsManager.TOPSETTINGS.ReportSaveToPath),
                    FileName = "explorer.exe"
                };
                System.Diagnostics.Process.Start(startInfo);
            }
            else
            {
                MessageBox.Show(string.Format("{0} Directory does not exist!",
                    SettingsManager.TOPSETTINGS.ReportSaveToPath));
            }
        }

        private void BtnShowCensored_Click(object sender, EventArgs e)
        {
            // Same steps as BtnShow_Click, applied to the stored redacted-report path.
            if (Directory.Exists(SettingsManager.TOPSETTINGS.ReportSaveToPathCensored))
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    Arguments = string.Format("\"{0}\"", SettingsManager.TOPSETTINGS.ReportSaveToPathCensored),
                    FileName = "explorer.exe"
                };
                System.Diagnostics.Process.Start(startInfo);
            }
            else
            {
                MessageBox.Show(string.Format("{0} Directory does not exist!",
                    SettingsManager.TOPSETTINGS.ReportSaveToPathCensored));
            }
        }
    }
}
