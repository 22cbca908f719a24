/*
 * Builds the expiration page by adding one row per setting through the base panel's AddCheck,
 * AddNumber and AddChoice helpers. Each row gets the property name, a label, a starting value read
 * from the current settings, and a setter that writes the edited value back.
 */
using System;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Expiration settings: accepting expired IDs within a range, and reporting IDs that expire
    /// within a range with a chosen status.
    /// </summary>
    public class SettingsExpired : BaseSettingPanel
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Starting values come from this one snapshot, but every setter reads
            // SettingsManager.SETTINGS again, so a write lands on whatever object is current when
            // it runs.
            var s = SettingsManager.SETTINGS;
            AddCheck(nameof(s.AcceptExpiredId), "Accept expired IDs", s.AcceptExpiredId, v => SettingsManager.SETTINGS.AcceptExpiredId = v);
            AddNumber(nameof(s.ExpiredIdAcceptRange), "Expired for at most", s.ExpiredIdAcceptRange, v => SettingsManager.SETTINGS.ExpiredIdAcceptRange = v);
            // The choice setter hands back an untyped value, so each lambda casts it to the
            // property's enum type.
            AddChoice(nameof(s.ExpiredIdAcceptRangeType), "Period", s.ExpiredIdAcceptRangeType, v => SettingsManager.SETTINGS.ExpiredIdAcceptRangeType = (EnumRangeType)v);
            AddCheck(nameof(s.ReportExpiringId), "Report IDs about to expire", s.ReportExpiringId, v => SettingsManager.SETTINGS.ReportExpiringId = v);
            AddNumber(nameof(s.ExpiringIdReportRange), "Expiring within", s.ExpiringIdReportRange, v => SettingsManager.SETTINGS.ExpiringIdReportRange = v);
            AddChoice(nameof(s.ExpiringIdReportRangeType), "Period", s.ExpiringIdReportRangeType, v => SettingsManager.SETTINGS.ExpiringIdReportRangeType = (EnumRangeType)v);
            AddChoice(nameof(s.ExpiringIdReportStatusValue), "Report them as", s.ExpiringIdReportStatusValue, v => SettingsManager.SETTINGS.ExpiringIdReportStatusValue = (EnumSettingsFilters)v);
        }
    }
}
