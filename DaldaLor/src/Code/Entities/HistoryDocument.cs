/*
 * Holds one transaction history record kept in LiteDB, built from a scanned document. The two main
 * constructors take two different document types. The first reads fields from the document itself;
 * the second reads most fields through Program.ENGINE. The history level sets how much is
 * captured. Count gives an empty record. Basic adds classification, number, issuing state and
 * dates. Detailed adds personal fields chosen by customFields flags, plus images on enterprise
 * tenants. At every level except Count, both constructors then record override alerts and
 * serialize the custom field answers to JSON.
 */
using AssureTec.AssureID.SDK.TransactionDocument;
using LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.DocEngines.AssureId;
using DaldaLor.Code.DocEngines.Veridocs;
using DaldaLor.Code.Enterprise;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;

namespace DaldaLor.Code.Entities
{
    public class HistoryDocument
    {
        /// <summary>
        /// Sets up only the two alert lists; Images already has its own initializer and every other
        /// field stays at its default.
        /// </summary>
        public HistoryDocument()
        {
            Alerts = new List<string>();
            AlertsNP = new List<AlertsNewPortalModel>();
        }
        /// <summary>
        /// Builds the record from an SDK Document and its TransactionInfo. t, doc and
        /// customFieldAnswers are dereferenced on every path except Count.
        /// </summary>
        public HistoryDocument(Document doc, TransactionInfo t, HistoryLevel? level, EnumUVFields customFields, List<CustomFieldAnswer> customFieldAnswers)
        {
            // The alert lists are created before the Count check, so even an empty record has
            // non-null lists.
            Alerts = new List<string>();
            AlertsNP = new List<AlertsNewPortalModel>();

            // level must have a value, since level.Value throws on null. With Count the record
            // stays empty, with no id, date or answers.
            if (level.Value == HistoryLevel.Count)
                return;

            TransactionInfoId = t.Id;
            TransactionDate = t.Timestamp;
            // The locator comes from the engine's current overridden result, not from doc. The
            // engine must therefore still hold this document's result when the constructor runs.
            DocumentLocator = Program.ENGINE.GetOverriddenResult().DocumentLocator;
            // Copies the active profile name as it is at construction time.
            TransactionTypeName = SettingsManager.CURRENT_PROFILE;
            TransactionSource = "Desktop";            
            // Basic captures classification, document number, issuing state and both dates, but no
            // personal fields or images.
            if (level.Value == HistoryLevel.Basic)
            {
                IsGenericType = doc.DocumentInfo.IsGenericType;
                Result = doc.OverriddenResult().OverrideResult.ToString();
                DocumentClassCode = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCode);
                DocumentClassCodeDD = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCodeDD);
                DocumentClassName = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassName);
                DocumentNumber = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber);
                IssuingStateName = doc.GetFieldValue(Program.ENGINE.UVFields.IssuingStateName);
                IssuingStateCode = doc.GetFieldValue(Program.ENGINE.UVFields.IssuingStateCode);
                IssueDate = doc.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate);
                ExpirationDate = doc.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate);

                // At Basic the type name is the cast DocumentObject's Name, while Detailed stores
                // TypeOfIssue in the same property.
                DocumentTypeName = ((DocumentObject)doc.DocumentInfo.DocumentType).Name;
                DocumentTypeIssue = doc.DocumentInfo.DocumentType.Issue;
            }
            // Detailed stores the same classification fields as Basic, but the document number and
            // dates depend on flags. Any field whose flag is clear stays null.
            if (level.Value == HistoryLevel.Detailed)
            {
                IsGenericType = doc.DocumentInfo.IsGenericType;
                Result = doc.OverriddenResult().OverrideResult.ToString();
                DocumentClassCode = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCode);
                DocumentClassCodeDD = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCodeDD);
                DocumentClassName = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentClassName);
                IssuingStateName = doc.GetFieldValue(Program.ENGINE.UVFields.IssuingStateName);
                IssuingStateCode = doc.GetFieldValue(Program.ENGINE.UVFields.IssuingStateCode);

                DocumentTypeName = doc.DocumentInfo.DocumentType.TypeOfIssue;
                DocumentTypeIssue = doc.DocumentInfo.DocumentType.Issue;

                if (customFields.HasFlag(EnumUVFields.DocumentNumber))
                    DocumentNumber = doc.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber);
                if (customFields.HasFlag(EnumUVFields.ExpirationDate))
                    IssueDate = doc.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate);
                if (customFields.HasFlag(EnumUVFields.ExpirationDate))
                    ExpirationDate = doc.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate);
                // The single Fullname flag fills both Surname and FirstName, the latter read from
                // the GivenName field.
                if (customFields.HasFlag(EnumUVFields.Fullname))
                    Surname = doc.GetFieldValue(Program.ENGINE.UVFields.Surname);
                if (customFields.HasFlag(EnumUVFields.Fullname))
                    FirstName = doc.GetFieldValue(Program.ENGINE.UVFields.GivenName);
                if (customFields.HasFlag(EnumUVFields.DateOfBirth))
                    BirthDate = doc.GetFieldValueDate(Program.ENGINE.UVFields.DateOfBirth);
                if (customFields.HasFlag(EnumUVFields.Sex))
                    Sex = doc.GetFieldValue(Program.ENGINE.UVFields.Sex);
                if (customFields.HasFlag(EnumUVFields.HairAndEye))
                    EyeColor = doc.GetFieldValue(Program.ENGINE.UVFields.EyeColor);
                if (customFields.HasFlag(EnumUVFields.HairAndEye))
                    HairColor = doc.GetFieldValue(Program.ENGINE.UVFields.HairColor);
                // A height with a foot mark is reformatted: "5'-10" contains "'", so the dash
                // becomes a space and an inch mark is appended, giving 5' 10". A value without "'"
                // is stored unchanged.
                if (customFields.HasFlag(EnumUVFields.HeightAndWeight))
                {
                    Height = doc.GetFieldValue(Program.ENGINE.UVFields.Height);
                    if (Height.Contains("'"))
                    {
                        Height = Height.Replace("-", " ");
                        Height += "\"";
                    }
                }
                if (customFields.HasFlag(EnumUVFields.HeightAndWeight))
                    Weight = doc.GetFieldValue(Program.ENGINE.UVFields.Weight);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressLine1 = doc.GetFieldValue(Program.ENGINE.UVFields.AddressLine1);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressCity = doc.GetFieldValue(Program.ENGINE.UVFields.AddressCity);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressState = doc.GetFieldValue(Program.ENGINE.UVFields.AddressState);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressPostalCode = doc.GetFieldValue(Program.ENGINE.UVFields.AddressPostalCode);
                // Images are copied only on enterprise tenants. ImagesInUse is raised around the
                // AllImages call and lowered right after it.
                if (TenantDetailsManager.IsEnterprise)
                {
                    SettingsManager.ImagesInUse = true; //Prevents processing during transaction history creation
                    Images.AddRange(doc.AllImages(true));
                    SettingsManager.ImagesInUse = false;
                }
            }

            // Each override attention becomes "Name|Disposition"; an attention named A with
            // disposition B is stored as "A|B". An empty override list leaves Alerts empty.
            List<ResultOverrideDescriptor> overrides = doc.OverriddenResult().OVERRIDE_ATTENTIONS;
            if (overrides.Any())
            {
                Alerts.AddRange(overrides.Select(a => $"{a.Name}|{a.Disposition}"));
            }

            // If any answer is Invalid, all answers are kept. Otherwise only those with
            // SaveToDatabase are kept. With three answers and one Invalid, all three are
            // serialized. With none Invalid and two flagged for saving, two are serialized. An
            // empty list leaves CustomFieldAnswersJSON null.
            if (customFieldAnswers.Count() > 0)
            {
                List<CustomFieldAnswer> answerList = new List<CustomFieldAnswer>();
                if (customFieldAnswers.Any(a => a.Invalid))
                    answerList = customFieldAnswers.ToList();
                else
                    answerList = customFieldAnswers.Where(a => a.SaveToDatabase).ToList();

                CustomFieldAnswersJSON = JsonConvert.SerializeObject(answerList);
            }
        }

        /// <summary>
        /// Builds the record from a UnifiedIdentificationDocument. Apart from the scan date,
        /// result, alerts and images, every value is read from Program.ENGINE, which must currently
        /// hold this document's results.
        /// </summary>
        public HistoryDocument(Engine.SDK.UnifiedIdentificationDocument.Document doc, HistoryLevel? level, EnumUVFields customFields, List<CustomFieldAnswer> customFieldAnswers)
        {
            Alerts = new List<string>();
            AlertsNP = new List<AlertsNewPortalModel>();
            if (level.Value == HistoryLevel.Count)
                return;

            // No transaction object exists on this path, so the id is an empty string rather than
            // null, and the date is the scan start time.
            TransactionInfoId = string.Empty;
            TransactionDate = doc.ScanDetails.ScanStarted;

            DocumentLocator = Program.ENGINE.GetOverriddenResult().DocumentLocator;
            TransactionTypeName = SettingsManager.CURRENT_PROFILE;
            TransactionSource = "Desktop";

            if (level.Value == HistoryLevel.Basic)
            {
                Result = doc.OverriddenResult().OverrideResult.ToString();
                DocumentClassCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCode);
                // Here the discriminator value is looked up by its literal field name instead of
                // through UVFields.
                DocumentClassCodeDD = Program.ENGINE.GetFieldValue("Discriminator Number");
                DocumentClassName = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassName);
                DocumentNumber = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber);
                IssuingStateName = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.IssuingStateName);
                IssuingStateCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.IssuingStateCode);
                IssueDate = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate);
                ExpirationDate = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate);

                // Type name and issue come from engine helpers instead of from the document's type
                // object.
                DocumentTypeName = Program.ENGINE.GetDocumentTypeName();
                DocumentTypeIssue = Program.ENGINE.GetDocumentTypeIssue();
            }
            if (level.Value == HistoryLevel.Detailed)
            {
                // The flag handling and height reformatting below follow the same rules as in the
                // first constructor, with Program.ENGINE as the source of every field.
                Result = doc.OverriddenResult().OverrideResult.ToString();
                DocumentClassCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCode);
                DocumentClassCodeDD = Program.ENGINE.GetFieldValue("Discriminator Number");
                DocumentClassName = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassName);
                IssuingStateName = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.IssuingStateName);
                IssuingStateCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.IssuingStateCode);

                DocumentTypeName = Program.ENGINE.GetDocumentTypeName();
                DocumentTypeIssue = Program.ENGINE.GetDocumentTypeIssue();

                if (customFields.HasFlag(EnumUVFields.DocumentNumber))
                    DocumentNumber = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber);
                if (customFields.HasFlag(EnumUVFields.ExpirationDate))
                    IssueDate = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate);
                if (customFields.HasFlag(EnumUVFields.ExpirationDate))
                    ExpirationDate = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate);
                if (customFields.HasFlag(EnumUVFields.Fullname))
                    Surname = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Surname);
                if (customFields.HasFlag(EnumUVFields.Fullname))
                    FirstName = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.GivenName);
                if (customFields.HasFlag(EnumUVFields.DateOfBirth))
                    BirthDate = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.DateOfBirth);
                if (customFields.HasFlag(EnumUVFields.Sex))
                    Sex = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Sex);
                if (customFields.HasFlag(EnumUVFields.HairAndEye))
                    EyeColor = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.EyeColor);
                if (customFields.HasFlag(EnumUVFields.HairAndEye))
                    HairColor = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.HairColor);
                if (customFields.HasFlag(EnumUVFields.HeightAndWeight))
                {
                    Height = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Height);
                    if (Height.Contains("'"))
                    {
                        Height = Height.Replace("-", " ");
                        Height += "\"";
                    }
                }
                if (customFields.HasFlag(EnumUVFields.HeightAndWeight))
                    Weight = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Weight);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressLine1 = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressLine1);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressCity = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressCity);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressState = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressState);
                if (customFields.HasFlag(EnumUVFields.Address))
                    AddressPostalCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressPostalCode);
                if (TenantDetailsManager.IsEnterprise)
                {
                    SettingsManager.ImagesInUse = true; //Prevents processing during transaction history creation
                    Images.AddRange(doc.AllImages(true));
                    SettingsManager.ImagesInUse = false;
                }
            }
            // Unlike the first constructor, alerts here pair the attention's Description, not its
            // Name, with the Disposition.
            List<ResultOverrideDescriptor> overrides = doc.OverriddenResult().OVERRIDE_ATTENTIONS;
            if (overrides.Any())
                Alerts.AddRange(overrides.Select(a => $"{a.Description}|{a.Disposition}"));

            // Uses the same answer filtering as the first constructor: all answers if any is
            // Invalid, otherwise only those marked SaveToDatabase.
            if (customFieldAnswers.Count() > 0)
            {
                List<CustomFieldAnswer> answerList = new List<CustomFieldAnswer>();
                if (customFieldAnswers.Any(a => a.Invalid))
                    answerList = customFieldAnswers.ToList();
                else
                    answerList = customFieldAnswers.Where(a => a.SaveToDatabase).ToList();

                CustomFieldAnswersJSON = JsonConvert.SerializeObject(answerList);
            }
        }

        /// <summary>
        /// LiteDB key of the stored record. No constructor sets it.
        /// </summary>
        public ObjectId Id { get; set; }
        public string TransactionInfoId { get; set; }
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// Read-only alias of TransactionDate; BsonIgnore keeps it out of the stored document.
        /// </summary>
        [BsonIgnore]
        public DateTime TransactionTime
        {
            get
            {
                return TransactionDate;
            }
        }
        public string Result { get; set; }
        public string DocumentClassCode { get; set; }
        public string DocumentClassCodeDD { get; set; }
        public string DocumentClassName { get; set; }
        public string DocumentNumber { get; set; }
        public string IssuingStateName { get; set; }
        public string IssuingStateCode { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// Stored under the key LastName, so renaming the property does not change existing
        /// records.
        /// </summary>
        [BsonField("LastName")]
        public string Surname { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// Stored under the key DateOfBirth rather than the property name.
        /// </summary>
        [BsonField("DateOfBirth")]
        public DateTime? BirthDate { get; set; }
        public string Sex { get; set; }
        public string EyeColor { get; set; }
        public string HairColor { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string AddressPostalCode { get; set; }
        public List<string> Alerts { get; set; }
        /// <summary>
        /// The setter is internal, and only the SDK Document constructor sets this value; the other
        /// path leaves it false.
        /// </summary>
        public bool IsGenericType { get; internal set; }
        /// <summary>
        /// Initialized at declaration so the constructors can AddRange into it. It is filled only
        /// at Detailed level on enterprise tenants.
        /// </summary>
        public List<BasicImage> Images { get; set; } = new List<BasicImage>();
        /// <summary>
        /// Holds the filtered custom field answers as a JSON array, or null when no answers were
        /// given.
        /// </summary>
        public string CustomFieldAnswersJSON { get; set; }
        public string DocumentLocator { get; set; }
        public string TransactionTypeName { get; set; }
        public string TransactionSource { get; set; }
        /// <summary>
        /// No constructor here sets this id, so it stays null unless assigned elsewhere.
        /// </summary>
        public Guid? PalidinDocumentId { get; set; }
        public string DocumentTypeName { get; set; }
        public string DocumentTypeIssue { get; set; }
        /// <summary>
        /// Created empty by every constructor; nothing here adds to it.
        /// </summary>
        public List<AlertsNewPortalModel> AlertsNP { get; set; }
    }
}
