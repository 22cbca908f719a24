using System;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Document detail settings: the fields shown in the results and printed on the transaction
    /// reports of the current profile.
    /// </summary>
    public class SettingsDisplay : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var s = SettingsManager.SETTINGS;
            AddFlags(nameof(s.SelectedDisplayFields), "Show in the results", () => SettingsManager.SETTINGS.SelectedDisplayFields, v => SettingsManager.SETTINGS.SelectedDisplayFields = v);
            AddFlags(nameof(s.SelectedReportFields), "Print on the reports", () => SettingsManager.SETTINGS.SelectedReportFields, v => SettingsManager.SETTINGS.SelectedReportFields = v);
        }
    }
}
