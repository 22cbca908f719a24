using System;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Notification settings: bring the window up on a scan event, and hide it again after a time.
    /// </summary>
    public class SettingsPopup : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var s = SettingsManager.SETTINGS;
            AddCheck(nameof(s.EnablePopup), "Bring the window up", s.EnablePopup, v => SettingsManager.SETTINGS.EnablePopup = v);
            AddChoice(nameof(s.PopupEventTrigger), "When the document is", s.PopupEventTrigger, v => SettingsManager.SETTINGS.PopupEventTrigger = (EnumEventSetting)v);
            AddNumber(nameof(s.PopupAutoHideDuration), "Hide it again after (seconds)", s.PopupAutoHideDuration, v => SettingsManager.SETTINGS.PopupAutoHideDuration = v);
        }
    }
}
