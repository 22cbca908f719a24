/*
 * Gathers one document transaction. It holds the AssureID document class and result, the extracted
 * identity, physical and address fields, and the organization, location, user, flow, unit and
 * tenant it belongs to. Face match and liveness outcomes are kept as strings. Alerts and images
 * are carried as lists but are left out of database mapping.
 */
using System;
using System.Collections.Generic;
using AssureTec.AssureID.SDK.TransactionDocument;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DaldaLor.Code.NewModels
{
    public class DocumentRequestNewModel
    {
        public Guid DocumentId { get; set; }
        public DocumentClass Class { get; set; }
        public string DocumentClassCode { get; set; }
        public string IdentificationNumber { get; set; }
        public string DocumentClassName { get; set; }
        public string DocumentNumber { get; set; }
        public string IssuingStateName { get; set; }
        public string IssuingStateCode { get; set; }
        /// <summary>
        /// IssueDate, ExpirationDate and BirthDate are non-nullable, so a missing value reads as
        /// DateTime.MinValue, unlike the nullable dates further down.
        /// </summary>
        public DateTime IssueDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime BirthDate { get; set; }

        public string Sex { get; set; }
        public string EyeColor { get; set; }
        public string HairColor { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string AddressPostalCode { get; set; }
        public AuthenticationResult Result { get; set; }
        public string OrganizationId { get; set; }
        public Guid Locationid { get; set; }
        public string UserId { get; set; }
        public Guid FlowId { get; set; }
        public Guid UnitId { get; set; }
        public Guid TenantId { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string TransactionSource { get; set; }
        public string FaceMatchResult { get; set; }
        public string LivenessResult { get; set; }
        public string LivenessScore { get; set; }
        public DateTime? PIIExpirationDate { get; set; }
        public bool PIICleared { get; set; }
        /// <summary>
        /// Custom field answers are held as one JSON string rather than a typed list.
        /// </summary>
        public string CustomFieldAnswersJSON { get; set; }
        public DateTime? WebHookSentSuccesDate { get; set; }
        public string ExternalTransactionId { get; set; }

        /// <summary>
        /// NotMapped keeps Alerts and Images out of this entity's database columns, so they are not
        /// saved as part of the document row.
        /// </summary>
        [NotMapped]
        public List<AlertsNewPortalModel> Alerts { get; set; }

        [NotMapped]
        public List<PalidinImagesRequestModel> Images { get; set; }
    }
}
