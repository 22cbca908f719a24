/*
 * Builds the general settings page from the base panel's row helpers, each given a property name,
 * a label, a starting value and a setter. Rows bind to SettingsManager.SETTINGS, except the
 * scanner threshold, which reads and writes SettingsManager.TOPSETTINGS.
 */
using System;
using DaldaLor.Presenters;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// General settings: user rights, auto-clear, capture options, start-up, auto-update and the
    /// scanner usage threshold.
    /// </summary>
    public class SettingsGeneral : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Starting values come from this snapshot; the setters read SettingsManager.SETTINGS
            // again when they run.
            var s = SettingsManager.SETTINGS;
            AddCheck(nameof(s.AllowAnyUserToModify), "Allow any user to modify settings", s.AllowAnyUserToModify, v => SettingsManager.SETTINGS.AllowAnyUserToModify = v);
            AddCheck(nameof(s.EnableAutoClearTransactionResult), "Clear the results automatically", s.EnableAutoClearTransactionResult, v => SettingsManager.SETTINGS.EnableAutoClearTransactionResult = v);
            AddNumber(nameof(s.AutoClearTransactionResult), "Clear the results after (seconds)", s.AutoClearTransactionResult, v => SettingsManager.SETTINGS.AutoClearTransactionResult = v);
            AddCheck(nameof(s.EnableContactlessChipCapture), "Read the contactless chip", s.EnableContactlessChipCapture, v => SettingsManager.SETTINGS.EnableContactlessChipCapture = v);
            // The duplex flag is compared with true, so an unset value shows as unchecked; the
            // auto-update row below does the same.
            AddCheck(nameof(s.EnableDuplexCapture), "Scan both sides (duplex)", s.EnableDuplexCapture == true, v => SettingsManager.SETTINGS.EnableDuplexCapture = v);
            AddCheck(nameof(s.PromptRetryOnScanFail), "Prompt to retry when a scan fails", s.PromptRetryOnScanFail, v => SettingsManager.SETTINGS.PromptRetryOnScanFail = v);
            // Besides storing the flag, this setter applies it to Windows start-up through a new
            // MainPresenter each time it runs.
            AddCheck(nameof(s.LaunchAtWindowsStartup), "Launch at Windows start-up", s.LaunchAtWindowsStartup, v =>
            {
                SettingsManager.SETTINGS.LaunchAtWindowsStartup = v;
                new MainPresenter().SetWindowsStartup(v);
            });
            AddCheck(nameof(s.EnableAutoUpdate), "Update automatically", s.EnableAutoUpdate == true, v => SettingsManager.SETTINGS.EnableAutoUpdate = v);
            // The usage warning reads the threshold from the settings group, as the save paths.
            AddNumber(nameof(s.ScannerUsageThreshold), "Scans before re-calibration", SettingsManager.TOPSETTINGS.ScannerUsageThreshold, v => SettingsManager.TOPSETTINGS.ScannerUsageThreshold = v);
        }
    }
}
