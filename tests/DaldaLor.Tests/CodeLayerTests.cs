/*
 * Tests the settings, profile, licx, result-override and filter rules by calling them directly,
 * with no forms open. Group puts a fresh settings group into SettingsManager's static TOPSETTINGS
 * and CURRENT_PROFILE, and most tests start by calling it, so these tests share static state. The
 * "DaldaLor" collection keeps them from running at the same time as the other classes in that
 * collection. Scan builds bare Document objects carrying OCR dates, which OverriddenResult judges.
 * The licx test writes and deletes a real file in the base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.DocEngines.Veridocs;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// The jobs of DaldaLor's Code and Utils layers that run without the forms: history database,
    /// settings profiles, licx, result override rules, and the rules they rest on.
    /// </summary>
    [Collection("DaldaLor")]
    public class CodeLayerTests
    {
        /// <summary>
        /// The licx test writes this file and then deletes it, and GetPALIDINTenantDetails reflects
        /// both states, so this is the file it reads. It is left deleted afterwards.
        /// </summary>
        static readonly string Licx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PALIDIN.licx");

        /// <summary>
        /// Each named profile gets a description of its name plus " profile", so Group("Base
        /// Profile", "Night") gives "Night profile" for the second. The first name becomes current,
        /// so SettingsManager.SETTINGS then returns that profile's settings.
        /// </summary>
        static UVSettingsGroup Group(params string[] profiles)
        {
            var group = new UVSettingsGroup();
            foreach (var p in profiles) group.Update(p, new UVSettings { ProfileDescription = p + " profile" });
            // The group replaces the static one in memory only. Nothing reaches disk until a test
            // calls Save or RemoveProfile.
            SettingsManager.TOPSETTINGS = group;
            SettingsManager.CURRENT_PROFILE = profiles[0];
            return group;
        }

        /// <summary>
        /// Builds a document with the engine's result. Each date is added as a single OCR-sourced
        /// entry, and a null date leaves that list empty.
        /// </summary>
        static Document Scan(DocumentResult result, DateTime? expires = null, DateTime? born = null)
        {
            var doc = new Document { Result = result };
            if (expires.HasValue) doc.ExpirationDates.Add(new DocumentDate(DataSource.Ocr, expires.Value));
            if (born.HasValue) doc.DatesOfBirth.Add(new DocumentDate(DataSource.Ocr, born.Value));
            return doc;
        }

        [Fact]
        public void Settings_ProfileGroupSavesAndLoads_SyncedValuesReachEveryProfile()
        {
            Group("Base Profile", "Night");
            var settings = SettingsManager.SETTINGS;
            settings.EnablePopup = true;                 // [SyncSetting]
            settings.ReportAutoCollect = true;           // per profile
            // Only the current profile's settings are handed to Save. The asserts below show that
            // the whole group is written, that the synced EnablePopup is copied to Night, and that
            // ReportAutoCollect is not.
            UVSettingMgr.Save(settings, true);

            var loaded = UVSettingMgr.LoadGroup();
            // The group read back from disk carries a LastLocalEditDate, although Group never set
            // one.
            Assert.NotNull(loaded.LastLocalEditDate);
            Assert.Equal(new[] { "Base Profile", "Night" }, loaded.ProfileList.Select(p => p.ProfileName));
            Assert.True(loaded.Get("Night").EnablePopup);
            Assert.False(loaded.Get("Night").ReportAutoCollect);
            // Night's description comes from Group and was never saved on its own, so it shows
            // that the whole group was written.
            Assert.Equal("Night profile", loaded.Get("Night").ProfileDescription);
            Assert.True(loaded.Get("Base Profile").ReportAutoCollect);
        }

        [Fact]
        public void Profiles_BaseProfileCannotBeRemoved_OthersAreRemovedAndSaved()
        {
            Group("Base Profile", "Night");
            // Both the base profile and a name that is not in the group are refused with
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => UVDBMgr.RemoveProfile(new ScanProfile { ProfileName = "Base Profile" }));
            Assert.Throws<ArgumentOutOfRangeException>(() => UVDBMgr.RemoveProfile(new ScanProfile { ProfileName = "Missing" }));
            // Group never saved to disk, so a group loaded with only Base Profile left shows that
            // RemoveProfile saved the group itself.
            UVDBMgr.RemoveProfile(new ScanProfile { ProfileName = "Night" });
            Assert.Equal(new[] { "Base Profile" }, UVSettingMgr.LoadGroup().ProfileList.Select(p => p.ProfileName));
        }

        [Fact]
        public void Licx_ReadsTenant_ReplacesUnknownEndpoint_AndMissingFileMeansBase()
        {
            var tenant = Guid.NewGuid();
            // A fresh tenant id, the enterprise edition and an endpoint that differs from the one
            // the program expects.
            File.WriteAllText(Licx, $"{{\"TenantId\":\"{tenant}\",\"Edition\":\"{KeyStrings.ENTERPRISE_EDITION}\",\"EnterpriseEndpoint\":\"https://elsewhere.example\"}}");
            // The loaded details go into the static TenantDetails, which the TenantId,
            // EnterpriseEndpoint and IsEnterprise properties below read.
            TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
            Assert.Equal(tenant, TenantDetailsManager.TenantId);
            // The endpoint read back is the fixed one asserted here, not the one written in the
            // file.
            Assert.Equal("https://api.example", TenantDetailsManager.EnterpriseEndpoint);
            Assert.True(TenantDetailsManager.IsEnterprise);

            File.Delete(Licx);
            // With no file present, the reload falls back to base edition.
            TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
            Assert.Equal(KeyStrings.BASE_EDITION, TenantDetailsManager.TenantDetails.Edition);
            Assert.False(TenantDetailsManager.IsEnterprise);
        }

        /// <summary>
        /// The override branches that SentinelTests' scans through the program do not reach: an
        /// expiry beyond the accepted range, an age at the limit, a failure under the Pass setting.
        /// </summary>
        [Fact]
        public void ResultOverride_ExpiredBeyondTheAcceptedRange_AgeAtTheLimit_FailedUnderPass()
        {
            Group("Base Profile");
            var s = SettingsManager.SETTINGS;
            s.AcceptExpiredId = true;
            s.ExpiredIdAcceptRange = 5;
            // The document expired 10 days ago and the accepted range is 5, so 10 > 5 and an
            // engine Pass becomes Failed. ExpiredIdAcceptRangeType is left at its default here.
            Assert.Equal(PalidinAuthResult.Failed, Scan(DocumentResult.Passed, DateTime.Today.AddDays(-10)).OverriddenResult().OverrideResult);

            // These settings are added on top of the expired-ID ones, which stay on for the rest
            // of the test.
            s.ReportOnAgeLimit = true; s.ReportAgeLimitValue = 21; s.ReportAgeAsStatus = EnumSettingsFilters.FailedResult;
            // A person born exactly 21 years ago today is at the limit, not under it, so the
            // failing age status does not apply and the result stays Passed.
            Assert.Equal(PalidinAuthResult.Passed, Scan(DocumentResult.Passed, null, DateTime.Today.AddYears(-21)).OverriddenResult().OverrideResult);

            s.ReportAttentionResultsAsPassOrFail = EnumStatusSetting.Pass;
            // The Pass setting for attention results does not turn an engine Failed into Passed.
            Assert.Equal(PalidinAuthResult.Failed, Scan(DocumentResult.Failed).OverriddenResult().OverrideResult);
        }

        [Fact]
        public void Filters_NoneLetsAllThrough_FlagsPickResults_DatesBound()
        {
            var rules = new DocumentSettingsBehaviors();
            var now = DateTime.Now;
            // With None as the filter, any result passes as long as the date falls inside the
            // from–to window.
            Assert.True(rules.PassesFilters(now, PalidinAuthResult.Failed, EnumSettingsFilters.None, now.AddDays(-1), now.AddDays(1)));
            // Caution counts under the AttentionResult flag.
            Assert.True(rules.PassesFilters(now, PalidinAuthResult.Caution, EnumSettingsFilters.AttentionResult, now.AddDays(-1), now.AddDays(1)));
            // With several flags, a result has to match one of them, and Passed matches neither.
            Assert.False(rules.PassesFilters(now, PalidinAuthResult.Passed, EnumSettingsFilters.AttentionResult | EnumSettingsFilters.FailedResult, now.AddDays(-1), now.AddDays(1)));
            // A date two days back lies before the window's start, so even None rejects it.
            Assert.False(rules.PassesFilters(now.AddDays(-2), PalidinAuthResult.Failed, EnumSettingsFilters.None, now.AddDays(-1), now.AddDays(1)));
            // The false flag stops the report before any result filter is looked at.
            Assert.False(rules.ShouldTakeReport(now, PalidinAuthResult.Passed, false, EnumSettingsFilters.None));
            // The UnClassified flag takes in Unknown results.
            Assert.True(rules.ShouldTakeSample(now, PalidinAuthResult.Unknown, true, EnumSettingsFilters.UnClassified));
        }
    }
}
