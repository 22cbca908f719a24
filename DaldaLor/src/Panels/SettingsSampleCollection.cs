using System;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Sample settings: manual and automatic collection, the filters of automatic collection, the
    /// save folder and the purge of old samples.
    /// </summary>
    public class SettingsSampleCollection : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var s = SettingsManager.SETTINGS;
            AddCheck(nameof(s.EnableSampleCollection), "Enable sample collection", s.EnableSampleCollection, v => SettingsManager.SETTINGS.EnableSampleCollection = v);
            AddCheck(nameof(s.SampleAutoCollect), "Save samples automatically", s.SampleAutoCollect, v => SettingsManager.SETTINGS.SampleAutoCollect = v);
            AddFlags(nameof(s.SampleFilters), "Only for (none ticked: all)", () => SettingsManager.SETTINGS.SampleFilters, v => SettingsManager.SETTINGS.SampleFilters = v);
            // The save folder belongs to the settings group, as the report folders do.
            AddText(nameof(s.SampleSaveToPath), "Save samples to", SettingsManager.TOPSETTINGS.SampleSaveToPath, v => SettingsManager.TOPSETTINGS.SampleSaveToPath = v);
            AddCheck(nameof(s.SamplePurgeToggle), "Delete samples after", s.SamplePurgeToggle, v => SettingsManager.SETTINGS.SamplePurgeToggle = v);
            AddNumber(nameof(s.PurgeDocsSampleTimeNum), "Number", s.PurgeDocsSampleTimeNum, v => SettingsManager.SETTINGS.PurgeDocsSampleTimeNum = v);
            // The period is stored as the EnumRangeType member name, as for transaction reports.
            AddChoice(nameof(s.PurgeDocsSampleTimeLapse), "Period", s.PurgeDocsSampleTimeLapse, v => SettingsManager.SETTINGS.PurgeDocsSampleTimeLapse = (string)v, Enum.GetNames(typeof(EnumRangeType)));
        }
    }
}
