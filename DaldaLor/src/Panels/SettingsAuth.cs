/*
 * After base.OnLoad, adds five editors in display order. Each is keyed by its setting's nameof
 * name, shows the current value and writes edits straight to the shared settings.
 */
using System;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Authentication settings: sensitivity, how Attention results count, passed alerts in the
    /// details, and the REAL ID and limited-term checks.
    /// </summary>
    public class SettingsAuth : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // s supplies only the names and initial values. The setters read
            // SettingsManager.SETTINGS again on each edit, so they write to whichever settings
            // object is current when the edit happens.
            var s = SettingsManager.SETTINGS;
            AddNumber(nameof(s.AuthenticationSensitivity), "Authentication sensitivity", s.AuthenticationSensitivity, v => SettingsManager.SETTINGS.AuthenticationSensitivity = v);
            // The value handed back is cast to EnumStatusSetting, so this choice only accepts
            // values of that enum.
            AddChoice(nameof(s.ReportAttentionResultsAsPassOrFail), "Report Attention results as", s.ReportAttentionResultsAsPassOrFail, v => SettingsManager.SETTINGS.ReportAttentionResultsAsPassOrFail = (EnumStatusSetting)v);
            AddCheck(nameof(s.ShowPassAuthInDetails), "Show passed checks in the details", s.ShowPassAuthInDetails, v => SettingsManager.SETTINGS.ShowPassAuthInDetails = v);
            AddCheck(nameof(s.CheckRealID), "Check REAL ID", s.CheckRealID, v => SettingsManager.SETTINGS.CheckRealID = v);
            AddCheck(nameof(s.CheckLimitedTerm), "Check limited term", s.CheckLimitedTerm, v => SettingsManager.SETTINGS.CheckLimitedTerm = v);
        }
    }
}
