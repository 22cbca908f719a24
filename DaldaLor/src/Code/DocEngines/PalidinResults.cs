using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using Engine.SDK.UnifiedIdentificationDocument.Classes;

namespace DaldaLor.Code.DocEngines
{
    /// <summary>One alert of a scan, as the result panels, reports and uploads show it.</summary>
    public class PalidinAlert
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Information { get; set; }
        public string Actions { get; set; }
        public string Disposition { get; set; }
        public PalidinAuthResult Result { get; set; }
        public BasicImage ReferenceImage { get; set; }
    }

    /// <summary>One field the engine read, with where it was read from.</summary>
    public class PalidinResultField
    {
        public PalidinResultField() { }

        public PalidinResultField(Detail detail)
        {
            DisplayName = detail.Name;
            DataSource = detail.DataSource.ToString();
            Value = detail.Value;
        }

        public string DisplayName { get; set; }
        public string DataSource { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The image region of a field; no region data gives no bitmap.</summary>
    public class PalidinDocRegion
    {
        public PalidinDocRegion(Detail detail)
        {
            Name = detail.Name;
            if (detail.RegionData != null && detail.RegionData.Length > 0)
                using (var ms = new System.IO.MemoryStream(detail.RegionData))
                    Bitmap = new Bitmap(ms);
        }

        public string Name { get; set; }
        public Bitmap Bitmap { get; set; }
    }

    public static class DateTimeExtensions
    {
        /// <summary>Whole years from the date to today.</summary>
        public static int Age(this DateTime birthDate)
        {
            var today = DateTime.Today;
            int age = today.Year - birthDate.Year;
            if (birthDate.Date > today.AddYears(-age)) age--;
            return age;
        }
    }
}

namespace DaldaLor.Code
{
    /// <summary>
    /// A document image by side ("Front", "Back", "Photo" or a field name) and lighting
    /// ("White", "Infrared", ...).
    /// </summary>
    public class BasicImage : IDisposable
    {
        public BasicImage(Bitmap bmp, string lighting, string side)
        {
            Bmp = bmp;
            Lighting = lighting;
            Side = side;
        }

        public Bitmap Bmp { get; set; }
        public string Side { get; set; }
        public string Lighting { get; set; }
        public string Name => Side;
        public bool IsFrontWhite => Side == "Front" && Lighting == "White";

        /// <summary>A copy of the image with its side and lighting written under it.</summary>
        public Bitmap BitmapWithCaptionV
        {
            get
            {
                var captioned = new Bitmap(Bmp.Width, Bmp.Height + 30);
                using (var g = Graphics.FromImage(captioned))
                using (var font = new Font(FontFamily.GenericSansSerif, 12))
                {
                    g.Clear(Color.White);
                    g.DrawImage(Bmp, 0, 0, Bmp.Width, Bmp.Height);
                    g.DrawString($"{Side} {Lighting}".Trim(), font, Brushes.Black, 5, Bmp.Height + 5);
                }
                return captioned;
            }
        }

        public void Dispose()
        {
            Bmp?.Dispose();
        }
    }

    /// <summary>An attention that the settings rules add to a result.</summary>
    public class ResultOverrideDescriptor
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Disposition { get; set; }
        public PalidinAuthResult Result { get; set; }
    }

    /// <summary>
    /// A scan's result after the settings rules: an expired document fails unless it is accepted
    /// within the accepted range; an expiring document and a holder under the age limit get the
    /// status the settings give them; Attention becomes Passed or Failed where the settings say
    /// so. The worse result wins. DocumentLocator is computed from the scan id.
    /// </summary>
    public class RuleOverrideResult
    {
        public PalidinAuthResult OverrideResult { get; set; }
        public List<ResultOverrideDescriptor> OVERRIDE_ATTENTIONS { get; set; } = new List<ResultOverrideDescriptor>();
        public string DocumentLocator { get; set; }

        public RuleOverrideResult(PalidinAuthResult engineResult, DateTime? expirationDate, DateTime? birthDate, Guid scanId)
        {
            var s = SettingsManager.SETTINGS;
            OverrideResult = engineResult;
            DocumentLocator = QUATAVOUtility.GenerateDocumentLocator(scanId.ToString());
            if (expirationDate.HasValue && expirationDate.Value < DateTime.Now)
            {
                bool accepted = s.AcceptExpiredId && (!s.ExpiredIdAcceptRange.HasValue ||
                    expirationDate.Value >= QUATAVOUtility.CalcCutoffDate(s.ExpiredIdAcceptRangeType, -s.ExpiredIdAcceptRange.Value));
                Add("Document Expired", "The document has expired.", "Expired Document", accepted ? PalidinAuthResult.Attention : PalidinAuthResult.Failed);
            }
            else if (expirationDate.HasValue && s.ReportExpiringId && s.ExpiringIdReportRange.HasValue &&
                expirationDate.Value <= QUATAVOUtility.CalcCutoffDate(s.ExpiringIdReportRangeType, s.ExpiringIdReportRange.Value))
                Add("Document Expiring", "The document expires soon.", "Expiring Document", FromFilter(s.ExpiringIdReportStatusValue));
            if (birthDate.HasValue && s.ReportOnAgeLimit && s.ReportAgeLimitValue.HasValue && birthDate.Value.Age() < s.ReportAgeLimitValue.Value)
                Add("Age Limit", $"The holder is under {s.ReportAgeLimitValue.Value} years.", "Under Age Limit", FromFilter(s.ReportAgeAsStatus));
            if (OverrideResult == PalidinAuthResult.Attention && s.ReportAttentionResultsAsPassOrFail == EnumStatusSetting.Pass)
                OverrideResult = PalidinAuthResult.Passed;
            else if (OverrideResult == PalidinAuthResult.Attention && s.ReportAttentionResultsAsPassOrFail == EnumStatusSetting.Fail)
                OverrideResult = PalidinAuthResult.Failed;
        }

        private void Add(string name, string description, string disposition, PalidinAuthResult result)
        {
            OVERRIDE_ATTENTIONS.Add(new ResultOverrideDescriptor { Name = name, Description = description, Disposition = disposition, Result = result });
            if (result == PalidinAuthResult.Failed || (result == PalidinAuthResult.Attention && OverrideResult == PalidinAuthResult.Passed))
                OverrideResult = result;
        }

        private static PalidinAuthResult FromFilter(EnumSettingsFilters status)
        {
            if (status.HasFlag(EnumSettingsFilters.FailedResult)) return PalidinAuthResult.Failed;
            if (status.HasFlag(EnumSettingsFilters.PassResult)) return PalidinAuthResult.Passed;
            return PalidinAuthResult.Attention;
        }
    }

    /// <summary>The alert rows of the last result shown, which the reports print.</summary>
    public static class RuleOverrideResultAlerts
    {
        public static List<AlertsResultModel> AlertResultsList { get; set; }
    }
}
