/*
 * Holds one scan's history record as LiteDB stores it: transaction details, the read document and
 * holder fields, alerts, images and custom field answers. Most values are plain strings as the
 * scan produced them. Images and portal alerts stay as raw BSON documents, so their shape isn't
 * fixed by this class.
 */
using System;
using System.Collections.Generic;
using LiteDB;

namespace PalidinResources.Entities
{
    /// <summary>
    /// One scan's history record as stored in the history database; images and portal alerts are
    /// kept as the stored documents.
    /// </summary>
    public class HistoryDocument
    {
        /// <summary>
        /// LiteDB fills an empty ObjectId on insert.
        /// </summary>
        public ObjectId Id { get; set; }
        public string TransactionInfoId { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Result { get; set; }
        public string DocumentClassCode { get; set; }
        public string DocumentClassCodeDD { get; set; }
        public string DocumentClassName { get; set; }
        public string DocumentNumber { get; set; }
        public string IssuingStateName { get; set; }
        public string IssuingStateCode { get; set; }
        /// <summary>
        /// The nullable dates stay null when the document gives no such date.
        /// </summary>
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Sex { get; set; }
        public string EyeColor { get; set; }
        public string HairColor { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string AddressPostalCode { get; set; }
        /// <summary>
        /// Plain alert texts, unlike the structured portal alerts in AlertsNP.
        /// </summary>
        public List<string> Alerts { get; set; }
        public bool IsGenericType { get; set; }
        public List<BsonDocument> Images { get; set; }
        /// <summary>
        /// The answers are kept as one JSON string, not as separate fields.
        /// </summary>
        public string CustomFieldAnswersJSON { get; set; }
        public string DocumentLocator { get; set; }
        public string TransactionTypeName { get; set; }
        public string TransactionSource { get; set; }
        /// <summary>
        /// Null when the scan has no such ID.
        /// </summary>
        public Guid? PalidinDocumentId { get; set; }
        public string DocumentTypeName { get; set; }
        public string DocumentTypeIssue { get; set; }
        public List<BsonDocument> AlertsNP { get; set; }
    }
}
