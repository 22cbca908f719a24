/*
 * On load, adds three setting editors. Each one is keyed by nameof of its property, starts at the
 * current value and writes edits back to SettingsManager.SETTINGS through its lambda.
 */
using System;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Age verification settings: report holders under an age limit with a chosen status.
    /// </summary>
    public class SettingsAgeVerification : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var s = SettingsManager.SETTINGS;
            AddCheck(nameof(s.ReportOnAgeLimit), "Report holders under the age limit", s.ReportOnAgeLimit, v => SettingsManager.SETTINGS.ReportOnAgeLimit = v);
            AddNumber(nameof(s.ReportAgeLimitValue), "Age limit", s.ReportAgeLimitValue, v => SettingsManager.SETTINGS.ReportAgeLimitValue = v);
            // The value handed back is cast to EnumSettingsFilters, so this choice only accepts
            // values of that enum.
            AddChoice(nameof(s.ReportAgeAsStatus), "Report them as", s.ReportAgeAsStatus, v => SettingsManager.SETTINGS.ReportAgeAsStatus = (EnumSettingsFilters)v);
        }
    }
}
