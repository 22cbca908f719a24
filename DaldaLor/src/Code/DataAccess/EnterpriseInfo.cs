/*
 * Keeps process-wide state for the current document check in static properties that other code
 * sets and reads. Nothing here loads or saves them, so values persist between scans until they are
 * overwritten. DmvLabelInTransRep answers from the stored state id, and DisposeTransaction
 * releases the stored transaction's images.
 */
using AssureTec.AssureID.Engine.Veridocs;
using AssureTec.AssureID.SDK.Common;
using System.Collections.Generic;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;

namespace DaldaLor.Code.DataAccess
{
    static class EnterpriseInfo
    {
        /// <summary>
        /// Starts as Skipped until a scan result is assigned.
        /// </summary>
        public static PalidinAuthResult AAMVAScanResult { get; set; } = PalidinAuthResult.Skipped;

        public static string ZenvilixDocumentId { get; set; }
        public static string LastProcessedDocumentId { get; set; }
        public static string ZenvilixStateId { get; set; }

        public static bool DMVCheckEnabled { get; set; }

        public static List<DMVModel> DMVModels { get; set; }

        public static HistoryDocument Dmv_transaction { get; set; }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match with one of the listed codes, so
        /// "wa" gives false; null or empty returns false before the switch.
        /// </summary>
        public static bool DmvLabelInTransRep()
        {
            if (ZenvilixStateId == null || ZenvilixStateId == "")
            {
                return false;
            }
            switch (ZenvilixStateId)
            {
                case "WA":
                case "OR":
                case "ID":
                case "MT":
                case "WY":
                case "VA":
                case "ND":
                case "SD":
                case "WI":
                case "NC":
                case "MI":
                case "ME":
                case "VT":
                case "DC":
                case "MA":
                case "RI":
                case "CT":
                case "FL":
                case "NJ":
                case "DE":
                case "OH":
                case "MD":
                case "KY":
                case "TN":
                case "MS":
                case "IN":
                case "GA":
                case "MO":
                case "AR":
                case "IE":
                case "NE":
                case "KS":
                case "TX":
                case "CO":
                case "NM":
                case "IL":
                case "HI":
                case "AZ":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Disposes each image but leaves Dmv_transaction and its Images list in place; a null
        /// transaction or a null or empty list does nothing.
        /// </summary>
        public static void DisposeTransaction()
        {
            if (Dmv_transaction != null && Dmv_transaction.Images != null && Dmv_transaction.Images.Count > 0)
            {
                foreach (var image in Dmv_transaction.Images)
                {
                    image.Dispose();
                }

            }
        }
    }
}
