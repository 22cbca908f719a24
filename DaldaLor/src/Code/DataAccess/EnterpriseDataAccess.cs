/*
 * Records a scanned document transaction through the enterprise service instead of a local
 * database. InsertTransaction blocks on the async InsertTransaction2 to create the document record
 * and get its id. It then uploads alert reference images and the document images allowed by the
 * history field settings, trying each document image up to three times. Document images that still
 * fail are written as base64 text into password-protected zip files under the user's Personal
 * folder, and the user sees one combined failure message. A finalize request is sent after the
 * uploads, and every other IDataAccess member throws NotSupportedException.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using RestSharp;
using Telerik.WinControls.UI;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;

#endregion

namespace DaldaLor.Code.DataAccess
{
    /// <summary>
    /// Every IDataAccess member is implemented explicitly, so callers reach those members only
    /// through an IDataAccess reference; InsertTransaction2, Base64IntoTxt and
    /// ConvertBitmapToByteArray are the members callable on the class itself.
    /// </summary>
    public class EnterpriseDataAccess : IDataAccess
    {
        /// <summary>
        /// Second log sink, created once per instance with the given source name; many
        /// InsertTransaction messages are written both here and to Logger.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");
        #region Properties and Variables

        protected NLog.Logger Logger { get; set; } = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs synchronously from start to end. The new document id from InsertTransaction2 keys
        /// every later upload, zip name and the finalize request, and Guid.Parse throws before any
        /// image work if the service returns something that is not a GUID. Always returns true;
        /// upload failures reach the user and the logs, not the return value.
        /// </summary>
        bool IDataAccess.InsertTransaction(Entities.HistoryDocument historyDocument)
        {
            Guid unitId = QUATAVOUtility.GetZENVILIXUnitKey();
            // Composite class name, e.g. type name "Passport" and issue "A" give "Passport (A)".
            historyDocument.DocumentClassName = $"{historyDocument.DocumentTypeName} ({historyDocument.DocumentTypeIssue})";
            // Task.Run moves the async call onto the thread pool, so its awaits do not need the
            // calling thread's context while .Result blocks on it.
            Task<string> newDoc = Task.Run(() => InsertTransaction2(historyDocument));
            Guid newDocId = Guid.Parse(newDoc.Result);
            if (TenantDetailsManager.IsEnterprise)
                EnterpriseInfo.ZenvilixDocumentId = newDocId.ToString();
            // Single-item queue that is drained straight away below, so the alert-image work
            // finishes before any document image is encoded or posted.
            var actionsImg1 = new Queue<Action>();
           
            actionsImg1.Enqueue(() => {
                // alerts comes from the service for this unit and the new document; alertList is
                // the engine's current alert set for the scan and supplies the reference bitmaps.
                List<AlertsNewPortalModel> alerts = ImagesDataAccess.GetAlertList(QUATAVOUtility.GetZENVILIXUnitKey(), newDocId);
                var alertList = Program.ENGINE.GetDocumentAlerts(false);
                RuleOverrideResult docResult = Program.ENGINE.GetOverriddenResult();
                var docEngine = QUATAVOUtility.GetDocEngine();
                var existingExpiredAlert = docResult.OVERRIDE_ATTENTIONS;
                // OVERRIDE_ATTENTIONS may be null; the expired check runs only when it has items.
                if (existingExpiredAlert != null && existingExpiredAlert.Any()) {
                    bool hasExpireData = existingExpiredAlert.Any(item => item.Name == "Document Expired");
                    // With a "Document Expired" override and the veridocs engine (compared in
                    // lower case), a matching alert is added locally with no reference image, so a
                    // service alert of the same name can match it but never uploads an image.
                    if (hasExpireData && docEngine.ToLower() == "veridocs") {
                        var newAlert = new PalidinAlert {
                            Result = PalidinAuthResult.Attention,
                            DisplayName = "Document Expired",
                            Description = "The document has expired.",
                            Information = "Please check the document validity.",
                            Actions = "Contact the issuer for more information.",
                            ReferenceImage = null,
                            Disposition = "Expired Document",
                            Name = "Document Expired"
                        };
                        alertList.Add(newAlert); 
                    }
                }
                
                if (alerts != null) {
                    foreach (var alert in alerts) {
                        // Service alerts are matched to local ones on DisplayName plus
                        // Disposition; when several local alerts match, the first supplies the
                        // image.
                        bool alertExists = alertList
                                               .Any(a => a.DisplayName == alert.DisplayName && a.Disposition == alert.Disposition);

                        if (alertExists) {
                            PalidinAlert existingAlert = alertList.Where(a =>
                                    a.DisplayName == alert.DisplayName && a.Disposition == alert.Disposition)
                                .FirstOrDefault();

                            // Only matched alerts that carry a reference bitmap are uploaded; the
                            // bitmap is copied and encoded as BMP, not PNG as for document images.
                            if(existingAlert.ReferenceImage != null) {
                                if (existingAlert.ReferenceImage.Bmp != null) {
                                    byte[] byteStream3 = ConvertBitmapToByteArray(new Bitmap(existingAlert.ReferenceImage.Bmp));
                                    // Alert images are posted once, with no retry; an empty
                                    // response skips validation without logging.
                                    var response3 = ImagesDataAccess.PostAlertImageByte(newDocId, alert.DisplayName, byteStream3).Result.ToString();
                                    if (!String.IsNullOrEmpty(response3)) {
                                        var response5 = ImagesDataAccess.ValidateImageApiAlert(response3).Result.ToString();
                                        // Only the literal "Fail" counts as a failed validation
                                        // here; any other answer, including empty, takes the
                                        // second branch.
                                        if (response5 == "Fail") {
                                            Logger.Error($"[InsertTransaction] [Alert Image] [{alert.DisplayName}] Failed to validate image.");
                                            dataDog.LogError($"[InsertTransaction] [Alert Image] [{alert.DisplayName}] Failed to validate image.");
                                        } else {
                                            Logger.Error($"[InsertTransaction] [Alert Image] [{alert.DisplayName}] Validated image.");
                                            dataDog.LogError($"[InsertTransaction] [Alert Image] [{alert.DisplayName}] Validated image.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            });
            
            while (actionsImg1.Count > 0) {
                var action = actionsImg1.Dequeue();
                action();
            }

            // The upload closures are queued while each image is encoded and run afterwards in
            // queue order. They share didAnyoneFail, failedImgList and counter through closure
            // capture.
            var actionsImg = new Queue<Action>();
            bool didAnyoneFail = false;
            string userLastName = historyDocument.Surname;
            List<string> failedImgList = new List<string>();
            // Password for the fallback zips, fetched once before any upload by blocking on
            // .Result.
            string zipPw = ImagesDataAccess.GetPassword(QUATAVOUtility.GetZENVILIXUnitKey(), TenantDetailsManager.TenantId.GetValueOrDefault()).Result;

            // counter is shared by all closures, so it numbers fallback zips across image kinds in
            // failure order, e.g. a failed Photo then a failed Front White give suffixes _Photo_0
            // and _Front_White_1.
            int counter = 0;

            // A missing password is only logged; uploads still run, but failed images are then not
            // zipped.
            if (string.IsNullOrEmpty(zipPw)) {
                Logger.Error($"[InsertTransaction] [Password] Failed to get password for zipping images.");
            }

            // Images are uploaded only when the document has any; each kind below is also gated by
            // its own bit in the HistoryFields mask.
            if (historyDocument.Images.Any()) {
                if ((SettingsManager.SETTINGS.HistoryFields & EnumUVFields.PortraitImage) == EnumUVFields.PortraitImage) {
                    // The portrait is the first image named "Photo"; if it has no bitmap it is
                    // skipped without being reported as failed.
                    var portrait = historyDocument.Images.FirstOrDefault(i => i.Name == "Photo");
                    if (portrait != null && portrait.Bmp != null) {
                        // Encoding happens before queueing: PNG bytes for the upload and a base64
                        // copy for the zip fallback. Either value is null if its conversion threw.
                        byte[] byteStream = ConvertImageToByteArray(portrait);
                        string imageBase64 = ConvertImageToBase64(portrait);
                        string imagetId = "";
                        int maxAttempts = 3;
                        int currentAttempt = 0;

                        // imagetId, currentAttempt and maxAttempts are locals of this block, so
                        // this closure owns its own retry state.
                        actionsImg.Enqueue(() => {
                            // An empty image id or a validation result of "Fail" or empty counts
                            // one attempt and retries, up to 3 posts, so three failed attempts
                            // reach the max-attempts branch.
                            while (currentAttempt < maxAttempts) {
                                // With FailImagesForTests set nothing is posted and imagetId stays
                                // empty, so all three attempts fail and the zip fallback path is
                                // exercised.
                                if (!SettingsManager.SETTINGS.FailImagesForTests) {
                                    imagetId = ImagesDataAccess.PostImageByteNew(newDocId, portrait.Name, byteStream).Result.ToString();
                                } else {
                                    dataDog.LogInfo($"[InsertTransaction] [Photo] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}");
                                    Logger.Info($"[InsertTransaction] [Photo] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}"); }

                                if (String.IsNullOrEmpty(imagetId)) {
                                    currentAttempt++;
                                    continue;
                                } else {
                                    string apiValidateImage = ImagesDataAccess.ValidateImageApi(imagetId).Result.ToString();
                                    if (String.IsNullOrEmpty(apiValidateImage) || apiValidateImage == "Fail") {
                                        currentAttempt++;
                                        continue;
                                    } else {
                                        // currentAttempt + 1 is the 1-based attempt number, e.g.
                                        // success after one failed try logs Attempt 2.
                                        Logger.Info($"[InsertTransaction] [Photo] [{userLastName}] Successful Attempt {currentAttempt + 1} to upload image .");
                                        dataDog.LogInfo($"[InsertTransaction] [Photo] [{userLastName}] [DocumentId: {newDocId}] Successful Attempt {currentAttempt + 1} to upload image .");
                                        break;
                                    }
                                }
                            }
                            // Reached only when every attempt failed; the image is then zipped
                            // and reported as failed.
                            if (currentAttempt >= maxAttempts) {
                                Logger.Error($"[InsertTransaction] [Photo] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                dataDog.LogError($"[InsertTransaction] [Photo] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                if (!string.IsNullOrEmpty(zipPw)) {
                                    // Zip name is the document id, the image label and the shared
                                    // counter, e.g. counter 0 gives <id>_Photo_0.
                                    Base64IntoTxt(imageBase64, $"{newDocId}_Photo_{counter}", zipPw.ToString(), newDocId.ToString()); 
                                    counter++;
                                }
                                didAnyoneFail = true;
                                // Each entry carries its own trailing ", ", so the joined list
                                // reads e.g. "Photo, Front White, ".
                                failedImgList.Add("Photo" + ", ");
                            }
                        });
                    }
                }

                // Front image: the first image flagged IsFrontWhite, posted under the fixed name
                // Front_White with the same three-attempt logic as the portrait.
                if ((SettingsManager.SETTINGS.HistoryFields & EnumUVFields.IDFrontImage) == EnumUVFields.IDFrontImage) {
                    var frontWhite = historyDocument.Images.FirstOrDefault(i => i.IsFrontWhite);
                    if (frontWhite != null && frontWhite.Bmp != null) {
                        byte[] byteStream = ConvertImageToByteArray(frontWhite);
                        string imageBase64 = ConvertImageToBase64(frontWhite);
                        string imagetId = "";
                        int maxAttempts = 3;
                        int currentAttempt = 0;

                        actionsImg.Enqueue(() => {
                            while (currentAttempt < maxAttempts) {
                                if (!SettingsManager.SETTINGS.FailImagesForTests) {
                                    imagetId = ImagesDataAccess.PostImageByteNew(newDocId, "Front_White", byteStream).Result.ToString();
                                } else {
                                    dataDog.LogInfo($"[InsertTransaction] [Front White] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}");
                                    Logger.Info($"[InsertTransaction] [Front White] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}"); }

                                if (String.IsNullOrEmpty(imagetId)) {
                                    currentAttempt++;
                                    continue;
                                } else {
                                    string apiValidateImage = ImagesDataAccess.ValidateImageApi(imagetId).Result.ToString();
                                    if (String.IsNullOrEmpty(apiValidateImage) || apiValidateImage == "Fail") {
                                        currentAttempt++;
                                        continue;
                                    } else {
                                        Logger.Info($"[InsertTransaction] [Front White] [{userLastName}] Successful Attempt {currentAttempt + 1} to upload image .");
                                        dataDog.LogInfo($"[InsertTransaction] [Front White] [{userLastName}] [DocumentId: {newDocId}] Successful Attempt {currentAttempt + 1} to upload image .");
                                        break;
                                    }
                                }
                            }
                            if (currentAttempt >= maxAttempts) {
                                Logger.Error($"[InsertTransaction] [Front White] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                dataDog.LogError($"[InsertTransaction] [Front White] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                if (!string.IsNullOrEmpty(zipPw)) {
                                    Base64IntoTxt(imageBase64, $"{newDocId}_Front_White_{counter}", zipPw.ToString(), newDocId.ToString());
                                    counter++;
                                }
                                didAnyoneFail = true;
                                failedImgList.Add("Front White" + ", ");
                            }
                        });
                    }
                }

                if ((SettingsManager.SETTINGS.HistoryFields & EnumUVFields.OtherImages) == EnumUVFields.OtherImages) {
                    // Other images are everything that is neither front-white nor named "Photo"
                    // and has a bitmap; the lazy query is enumerated once by the foreach.
                    var otherImages = historyDocument.Images.Where(i => !i.IsFrontWhite && i.Name != "Photo" && i.Bmp != null);
                    foreach (var img in otherImages) {
                        // Upload name is Side_Lighting, e.g. side Back and lighting UV give
                        // Back_UV; two images with the same side and lighting are posted under the
                        // same name.
                        string imgName = img.Side + "_" + img.Lighting;
                        byte[] byteStream = ConvertImageToByteArray(img);
                        string imageBase64 = ConvertImageToBase64(img);
                        string imagetId = "";
                        int maxAttempts = 3;
                        int currentAttempt = 0;

                        // These locals are declared inside the loop body, so each iteration's
                        // closure captures its own image data and retry counter rather than the
                        // last image's.
                        actionsImg.Enqueue(() => {
                            while (currentAttempt < maxAttempts) {
                                if (!SettingsManager.SETTINGS.FailImagesForTests) {
                                    imagetId = ImagesDataAccess.PostImageByteNew(newDocId, imgName, byteStream).Result.ToString();
                                } else {
                                    dataDog.LogInfo($"[InsertTransaction] [Other_{imgName}] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}");
                                    Logger.Info($"[InsertTransaction] [Other_{imgName}] Testing upload image error. FailImagesForTests: {SettingsManager.SETTINGS.FailImagesForTests}"); 
                                }

                                if (String.IsNullOrEmpty(imagetId)) {
                                    currentAttempt++;
                                    continue;
                                } else {
                                    string apiValidateImage = ImagesDataAccess.ValidateImageApi(imagetId).Result.ToString();
                                    
                                    if (String.IsNullOrEmpty(apiValidateImage) || apiValidateImage == "Fail") {
                                        currentAttempt++;
                                        continue;
                                    } else {
                                        Logger.Info($"[InsertTransaction] [Other_{imgName}] [{userLastName}] [DocumentId: {newDocId}] Successful Attempt {currentAttempt + 1} to upload image.");
                                        dataDog.LogInfo($"[InsertTransaction] [Other_{imgName}] [{userLastName}] [DocumentId: {newDocId}] Successful Attempt {currentAttempt + 1} to upload image.");
                                        break;
                                    }
                                }
                            }
                            if (currentAttempt >= maxAttempts) {
                                Logger.Error($"[InsertTransaction] [Other_{imgName}] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                dataDog.LogError($"[InsertTransaction] [Other_{imgName}] [{userLastName}] [DocumentId: {newDocId}] Max attempts reached without successful image upload.");
                                if (!string.IsNullOrEmpty(zipPw)) {
                                    Base64IntoTxt(imageBase64, $"{newDocId}_{imgName}_{counter}", zipPw.ToString(), newDocId.ToString());
                                    counter++;
                                }
                                didAnyoneFail = true;
                                failedImgList.Add(imgName + ", ");
                            }
                        });
                    }
                }
                // All queued uploads run one after another on this thread once every image has
                // been encoded; the queue is empty afterwards.
                while (actionsImg.Count > 0) {
                    var action = actionsImg.Dequeue();
                    action();
                }
            }
            // Finalize is sent after all uploads, whether or not any of them failed.
            RestRequest req = new RestRequest($"api/documents/xact/finalize/{newDocId}", Method.Post) { RequestFormat = DataFormat.Json };
            DaldaLor.Code.Enterprise.FFDataAPIService.SendFFAPIRequest(req);
            string allFailingImgs = "";
            // Concatenates the entries in failure order; each already ends with ", ".
            foreach (string str in failedImgList) {
                allFailingImgs += str;
            }
            // A single modal dialog covers all failures and is shown only after finalize, naming
            // the surname and the failed images.
            if (didAnyoneFail) {
                MessageBox.Show("Failed to upload " + userLastName + " [" + allFailingImgs + "] images to the cloud, please contact Palidin support: 1-800-555-0100", "There was an error while saving the document pictures", MessageBoxButtons.OK);
            }

            // if censored
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored || SettingsManager.SETTINGS.EnableReportCollectionCensored) {
                // The coordinate notification is sent only when coordinates exist but hold
                // nothing: no state code, no ID type and a zero portrait box.
                if (RedactionHelper.Coordinates != null &&
                    string.IsNullOrEmpty(RedactionHelper.Coordinates.issuingStateCode) &&
                    string.IsNullOrEmpty(RedactionHelper.Coordinates.IdType) &&
                    RedactionHelper.Coordinates.portraitStartx1 == 0 &&
                    RedactionHelper.Coordinates.portraitEndx2 == 0 &&
                    RedactionHelper.Coordinates.portraitStarty1 == 0 &&
                    RedactionHelper.Coordinates.portraitEndy2 == 0
               ) {
                    DocumentRedactedDataAccess documentRedactedDataAccess = new DocumentRedactedDataAccess("");
                    _ = documentRedactedDataAccess.SendEmailNotificationForCoordites(newDocId);
                }
            }

            return true;
        }

        /// <summary>
        /// Creates a NewDocumentsService for the tenant's enterprise endpoint on each call and
        /// returns its string result, which InsertTransaction parses as the new document GUID.
        /// </summary>
        public async Task<string> InsertTransaction2(Entities.HistoryDocument historyDocument)
        {
            NewDocumentsService newDocumentService = new NewDocumentsService(TenantDetailsManager.EnterpriseEndpoint);
            return await newDocumentService.InsertTransaction2(historyDocument);
        }

        /// <summary>
        /// Makes an image to Base 64
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private string ConvertImageToBase64(BasicImage image) {
            // Draws the bitmap into a new Bitmap of the same size, saves it as PNG and
            // base64-encodes the bytes. Any failure is logged to both sinks and yields null.
            try {
                using (MemoryStream img = new MemoryStream()) {
                    Bitmap bitmap = new Bitmap(image.Bmp, new Size(image.Bmp.Width, image.Bmp.Height));
                    bitmap.Save(img, System.Drawing.Imaging.ImageFormat.Png);
                    return Convert.ToBase64String(img.ToArray());
                }
            } catch (Exception e) {
                // Error Handling of MemoryStream
                Logger.Error("Error while trying to convert image to Base64: ", e);
                dataDog.LogError("Error while trying to convert image to Base64: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Converts the image to byteArray
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private byte[] ConvertImageToByteArray(BasicImage image) {
            // Same PNG encoding as ConvertImageToBase64 but returns the raw bytes; on failure the
            // null is passed on to the upload call as it is.
            try {
                using (MemoryStream img = new MemoryStream()) {
                    Bitmap bitmap = new Bitmap(image.Bmp, new Size(image.Bmp.Width, image.Bmp.Height));
                    bitmap.Save(img, System.Drawing.Imaging.ImageFormat.Png);
                    return img.ToArray();
                }
            } catch (Exception e) {
                // Error Handling of MemoryStream  
                Logger.Error("Error while trying to convert image to ByteArray: ", e);
                dataDog.LogError("Error while trying to convert image to ByteArray: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Saves an image locally, and stores it into a password protected zip
        /// </summary>
        /// <param name="base64String">Image's data</param>
        /// <param name="imgName">Image's name</param>
        /// <param name="pw">Password to protect the zip file</param>
        /// <param name="documentId">Document's ID</param>
        public void Base64IntoTxt(string base64String, string imgName, string pw, string documentId) {
            // Environment Variables declaration
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string path = System.IO.Path.Combine(appData, @"\Palidin\Images\" + imgName + ".txt");
            // The same rule applies to both directories: each is appData followed by the rooted
            // relative part.
            string txtPath = appData + System.IO.Path.Combine(appData, @"\Palidin\Images");
            string zipDirPath = appData + System.IO.Path.Combine(appData, @"\Palidin\ImagesZip");
            string txtTempFile = appData + path;

            // If directory of new image type does not exist, create it
            if (!Directory.Exists(txtPath)) {
                Directory.CreateDirectory(txtPath);
            }

            // If directory of zip with images does not exist, create it
            if (!Directory.Exists(zipDirPath)) {
                Directory.CreateDirectory(zipDirPath);
            }

            // Save zip directory path to variable
            string zipPath = zipDirPath + "\\" + documentId;

            // If directory of zip with documentId does not exist, create it
            if (!Directory.Exists(zipPath)) {
                Directory.CreateDirectory(zipPath);
            }

            // Save path of the zip file to zipFilePath as zip
            string zipFilePath = zipPath + System.IO.Path.Combine(appData, @"\" + imgName + ".zip");

            try {
                // Add png image base 64 string to text file into directory for each image
                File.WriteAllText(txtTempFile, base64String);

                // Saves image data into a zip folder,
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile()) {
                    // The password applies to entries added after it is set, so it must come
                    // before AddSelectedFiles.
                    zip.Password = pw;
                    // Selects only <imgName>.txt in the images directory, without recursion, and
                    // stores it at the archive root.
                    zip.AddSelectedFiles(imgName + ".txt", txtPath, "", false);
                    zip.Save(zipFilePath);
                }
                Logger.Error($"[InsertTransaction] Image: {imgName} | Saved at location: {zipFilePath}.");
                //delete txt temp file
                File.Delete(txtTempFile);
                dataDog.LogInfo($"Image failed to upload to Azure, zipped: [{imgName}]");
            } catch (Exception e) {
                // Errors are written only to the console; the caller is not told that zipping
                // failed.
                Console.WriteLine("An error occurred: " + e.Message);
            }
        }
        /// <summary>
        /// Encodes as BMP, unlike the PNG helpers above; used for alert reference images.
        /// </summary>
        public static byte[] ConvertBitmapToByteArray(Bitmap bitmap) {
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            return ms.ToArray();
        }
        /// <summary>
        /// This and the members below throw NotSupportedException on any call in enterprise mode.
        /// </summary>
        List<Entities.HistoryDocument> IDataAccess.GetHistoryDocuments(ExportTemplate template, DateTime start, DateTime end)
        {
            throw new NotSupportedException();
        }

        bool IDataAccess.DeleteExportTemplateById(string id)
        {
            throw new NotSupportedException();
        }

        ExportTemplate IDataAccess.GetExportTemplateById(string id)
        {
            throw new NotSupportedException();
        }

        List<ExportTemplate> IDataAccess.GetExportTemplates()
        {
            throw new NotSupportedException();
        }

        int IDataAccess.PurgeTransactionData(int historyNumber, EnumRangeType rtype)
        {
            throw new NotSupportedException();
        }

        bool IDataAccess.UpsertExportTemplate(ExportTemplate t)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
