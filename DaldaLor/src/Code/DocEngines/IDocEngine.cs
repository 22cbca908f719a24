/*
 * Declares the engine identifiers the unit stores and the abstract contract a document engine
 * fills. As Sentinel implements it, SetupEngineSession subscribes to the reader and opens it, and
 * scan events fill the engine's current document. The field, alert, image and result members read
 * that document, and ClearCompletedDocument drops it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;

namespace DaldaLor.Code
{
    /// <summary>
    /// The document engines the unit can run. The registry keeps ToString() of a value, so each
    /// name stays a value of its own.
    /// </summary>
    public enum enumEngines
    {
        Sentinel,
        Veridocs,
        /// <summary>
        /// ACUANT and VERIDOCS spell names that DependencyHelper.ValidateEngine accepts, so their
        /// ToString() maps to AT0 and VS2.
        /// </summary>
        ACUANT,
        VERIDOCS,
        enumAcukwik,
        enumVeridocs,
        Factiva
    }
}

namespace DaldaLor.Code.DocEngines
{
    /// <summary>
    /// A document engine as the program drives it (Program.ENGINE): session, scan results, fields,
    /// alerts, images, samples and history.
    /// </summary>
    public abstract class IDocEngine
    {
        /// <summary>
        /// The field names under which this engine reports each value; GetFieldValue and the
        /// reports look fields up by them.
        /// </summary>
        public abstract PalidinFields UVFields { get; }
        public abstract DocumentSettingsBehaviors DocumentSettingsBehaviors { get; }
        public abstract enumEngines EngineType { get; }

        public abstract void SetupEngineSession();
        public abstract void UnsubscribeEngineSession();
        public abstract void RestServ();
        public abstract void StartServ();
        public abstract void StopServ();
        public abstract bool ValidateExpDate();
        public abstract void ClearCompletedDocument();
        public abstract void CancelDocumentFlip();
        public abstract void CloseSession();
        public abstract void ContinueAfterFlip();
        public abstract bool CheckForWIS1000();
        public abstract string GetEngineName();
        public abstract string GetEngineLibraryVersion();
        public abstract string GetEngineServiceVersion();
        public abstract string GetLicenseKey();
        public abstract string GetEngineVersionLabels();
        /// <summary>
        /// Maps the engine's numeric result code; in Sentinel any code it does not list gives
        /// Unknown.
        /// </summary>
        public abstract PalidinAuthResult MapResultCodeToPalidin(int engineResult);
        public abstract PalidinAuthResult MapResultCodeToPalidinAlerts(int engineResult);
        /// <summary>
        /// Parses a result by member name, the text that ToString() of a PalidinAuthResult gives.
        /// </summary>
        public abstract PalidinAuthResult MapResultCodeToPalidin(string strResult);
        public abstract void OpenSession();
        public abstract void RefreshReaderStatus();
        public abstract bool DocumentHasChip();
        public abstract bool GetIsSampleAvailable();
        public abstract void SaveSample(Stream fileStream);
        public abstract void SaveSampleManual(string fileName);
        public abstract RuleOverrideResult GetOverriddenResult();
        /// <summary>
        /// Returns true when nothing needs writing or the write succeeded; in Sentinel a
        /// Count-level call and a call without a document both return true without writing.
        /// </summary>
        public abstract bool InsertTransaction(HistoryLevel? level, EnumUVFields customFields, List<CustomFieldAnswer> customFieldAnswers);
        public abstract List<PalidinResultField> GetDocumentFields();
        public abstract IEnumerable<string> GetDocumentEFFields();
        public abstract byte[] GetFieldValueBytes(string name);
        public abstract string GetDocumentTypeName();
        public abstract string GetDocumentTypeIssue();
        public abstract string GetFieldValue(string fieldName);
        public abstract DateTime? GetFieldValueDate(string fieldName);
        /// <summary>
        /// An empty dateFormat selects the engine's default format.
        /// </summary>
        public abstract string GetFieldValueDateString(string fieldName, string dateFormat = "");
        public abstract bool HasDocument();
        public abstract List<PalidinAlert> GetDocumentAlerts(bool includePassingAlerts);
        public abstract List<PalidinAlert> GetDocumentChipAletrs();
        public abstract List<BasicImage> GetAllDocumentImages(bool includePortraits);
        public abstract BasicImage PortraitImage();
        public abstract List<PalidinDocRegion> GetDocumentRegions();
        public abstract bool IsUSMilitaryId();
        public abstract string GetFullDocumentTypeString();
        public abstract PalidinDocumentDataSource MapDocumentRegionSourceToPalidin(int sourceCode);
        /// <summary>
        /// In Sentinel the key given is returned unless the tenant had to be looked up by the
        /// licence key, which then replaces it.
        /// </summary>
        public abstract string GetDocEngineKey(string key, TenantDetails details, NLog.Logger logger, string machineName, string doc_engine);
        public abstract DateTime GetLicenseExpirationDate();
    }
}
