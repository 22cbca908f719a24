/*
 * Uploads images that arrive as password-protected zip files grouped in subfolders under the
 * user's Documents folder. Each zip is extracted, the resulting text file is decoded from base64
 * and posted to an API, and the zip and text file are deleted only after validation succeeds. The
 * document id and image class come from the zip file name. PostImage retries posting and
 * validation up to three times. Failures are logged locally and through the shared DataDogLogger
 * and then skipped per file or per subfolder, so one bad image does not stop the batch. Subfolders
 * left without files are removed.
 */
using Ionic.Zip;
using PalidinMiddleWare.DB;
using PalidinResources.Utils;
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace PalidinMiddleWare.Utils
{
    public class ImagesDataAccessHelper
    {

        /// <summary>
        /// One static logger is shared by every method in the class.
        /// </summary>
        private static DataDogLogger loggerDog = new DataDogLogger("PALIDIN-Middleware");
        /// <summary>
        /// Returns nothing and swallows every error. Images that fail stay on disk, so a later call
        /// picks them up again.
        /// </summary>
        public static void ExtractImage(string endpoint, string password, LogWriterMW writer, Guid unitId)
        {
            try
            {
                string IMAGESCOLLECTION = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                //initial folder for all the images zip files
                string IMAGESCOLLECTIONZIP = IMAGESCOLLECTION + System.IO.Path.Combine(IMAGESCOLLECTION, @"\Palidin\ImagesZip");

                //extract folder to delete (temporal extraction content)
                string IMAGESCOLLECTIONEXTRACT = IMAGESCOLLECTION + System.IO.Path.Combine(IMAGESCOLLECTION, @"\Palidin\ImagesExtract");
                // Because the second argument starts with a backslash, Path.Combine returns it
                // unchanged. Each path is therefore the Documents folder plus the suffix, e.g.
                // C:\Users\a\Documents\Palidin\ImagesExtract. Only the extract folder is created.
                // A missing ImagesZip folder makes GetDirectories throw into the outer catch,
                // which ends the run.
                if (!System.IO.Directory.Exists(IMAGESCOLLECTIONEXTRACT))
                {
                    System.IO.Directory.CreateDirectory(IMAGESCOLLECTIONEXTRACT);
                }

                // Get sub directories in folder

                writer.LogWrite("[Uploading Images] Started decompressing of images");
                loggerDog.LogInfo($"[INFO] [Uploading Images] Started decompressing of images");

                // Only subfolders are scanned. Zip files placed directly in ImagesZip are never
                // processed.
                string[] dirs = System.IO.Directory.GetDirectories(IMAGESCOLLECTIONZIP);
                foreach (string dir in dirs)
                {
                    try
                    {
                        // for each file with zip, we be get model from file name only
                        foreach (string fileName in System.IO.Directory.EnumerateFiles(dir, "*.zip"))
                        {
                            // get actual image name from actual zip name
                            string imageName = System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(fileName));
                            try
                            {
                                writer.LogWrite("[Uploading Images] Image: " + imageName);
                                loggerDog.LogInfo("[INFO] [Uploading Images] Image: " + imageName);
                                // The untrimmed name is kept because the extracted text file is
                                // named after the full zip name.
                                string originalImageName = imageName;

                                // Drops the last two characters, then splits on underscores.
                                // Example: "D42_Photo_A1" becomes "D42_Photo_" and splits into
                                // ["D42","Photo",""], giving class "Photo_", which is then
                                // normalized to "Photo". "D42_Finger_2_01" becomes "D42_Finger_2_"
                                // and gives "Finger_2". A name with no underscore throws at index
                                // 1 and lands in the per-file catch.
                                if (imageName.Length > 2)
                                {
                                    imageName = imageName.Remove(imageName.Length - 2);
                                }

                                // splits against underscore
                                string[] imageNameSplit = imageName.Split('_');
                                string documentId = imageNameSplit[0];
                                string imgClass = imageNameSplit[1];
                                string imgClsNum = "";
                                // it is signature/photo/fingerprint 
                                if (imageNameSplit.Length > 2)
                                {
                                    imgClsNum = imageNameSplit[2];
                                }

                                string imgClassId = imgClass + "_" + imgClsNum;
                                if (imgClassId == "Photo_")
                                {
                                    imgClassId = "Photo";
                                }

                                // unzip file name
                                UnzipFile(fileName, password, IMAGESCOLLECTIONEXTRACT);

                                // This is to get the extracted form the file and then set it in the base64.
                                string extractedFileName = IMAGESCOLLECTIONEXTRACT + "\\" + originalImageName + ".txt";

                                // UnzipFile logs errors instead of throwing. A bad archive
                                // therefore surfaces only when <original name>.txt is read below:
                                // the missing file throws and sends this zip to the catch.
                                string zippedFileName = fileName;

                                // To convert string to base64 image
                                byte[] data = System.Convert.FromBase64String(File.ReadAllText(extractedFileName));
                                // The trimmed name passed here is used only in PostImage's log
                                // messages.
                                var uploaded = PostImage(endpoint, documentId, imgClassId, data, writer, imageName, unitId);

                                // uploaded and validated, delete zip file and extracted file
                                if (uploaded)
                                {
                                    // Files are deleted only after a validated upload. Failed zips
                                    // stay in place for a later call.
                                    DeleteZipAndTxtFile(zippedFileName, extractedFileName);
                                }

                                Console.WriteLine();

                            }
                            catch (Exception ex)
                            {
                                // Per-file catch: the loop moves on to the next zip in the same
                                // subfolder.
                                writer.LogWrite("[ExtractImage] Error on Image: " + imageName + ", there was a problem uploading the image, proceeding to the next on the list. Error message: " + ex.Message);
                                loggerDog.LogInfo("[ERROR] [ExtractImage] Error on Image: " + imageName + ", there was a problem uploading the image, proceeding to the next on the list. Error message: " + ex.Message);
                            }
                        }
                        // if there is no zip files to process, delete folder
                        if (System.IO.Directory.GetFiles(dir).Length == 0)
                        {
                            // GetFiles counts only top-level files, so any leftover file keeps the
                            // folder. Nested subfolders do not, and the recursive delete removes
                            // them.
                            System.IO.Directory.Delete(dir, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches enumeration and folder-deletion errors so the remaining
                        // subfolders are still processed.
                        writer.LogWrite("[ExtractImage] Error on subdirectory: " + dir + ", there was a problem uploading the image, proceeding to the next on the list. Error message: " + ex.Message);
                        loggerDog.LogInfo("[ERROR] [ExtractImage] Error on subdirectory: " + dir + ", there was a problem uploading the image, proceeding to the next on the list. Error message: " + ex.Message);

                    }
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                loggerDog.LogError("[ERROR] [ExtractImage] " + ex.Message);
            }

        }

        /// <summary>
        /// Unzip the zip file given for this model
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="password"></param>
        /// <param name="extractPath"></param>
        private static void UnzipFile(String filePath, string password, string extractPath)
        {
            try
            {
                // Password is set before ExtractAll so that it applies to the encrypted entries.
                // DoNotOverwrite leaves any existing file with the same name untouched. Errors are
                // only logged.
                using (Ionic.Zip.ZipFile unzip = Ionic.Zip.ZipFile.Read(filePath))
                {
                    unzip.Password = password;
                    unzip.ExtractAll(extractPath, ExtractExistingFileAction.DoNotOverwrite);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error unzipping file " + filePath + ": " + ex.Message);
                loggerDog.LogError("[ERROR] [Uploading Images] Error unzipping file " + filePath + ": " + ex.Message);

            }
        }

        /// <summary>
        /// This is to post and validate the image through the API.
        /// If post not successfull, will retry until it reach 3 attempts.
        /// </summary>
        public static bool PostImage(string endpoint, string documentId, string imgClass, Byte[] imageBytes, LogWriterMW writer, string fileName, Guid unitId)
        {
            // Each attempt posts the bytes and then validates the returned id. A failure of either
            // step uses up one attempt, and a failed validation re-posts the image. The calls
            // block on .Result, so a faulted task throws out of this method immediately and skips
            // the remaining attempts.
            string createdImageId = "";

            ApiDataAccess api = new ApiDataAccess(endpoint);

            int maxAttempts = 3;
            int currentAttempt = 0;
            while (currentAttempt < maxAttempts)
            {
                createdImageId = api.PostImageByte(documentId, imgClass, imageBytes, unitId).Result.ToString();

                if (String.IsNullOrEmpty(createdImageId))
                {
                    writer.LogWrite($"[Uploading Images] [PostImage] Failed Attempt {currentAttempt + 1} to post image {fileName}.");
                    currentAttempt++;
                }

                else
                {
                    var validatedImage = api.ValidateImageApi(createdImageId).Result.ToString();
                    // An empty result and the literal "Fail" both count as a failed validation.
                    if (String.IsNullOrEmpty(validatedImage) || validatedImage == "Fail")
                    {
                        writer.LogWrite($"[Uploading Images] [PostImage] Failed Attempt {currentAttempt + 1} to validate image {fileName}.");
                        currentAttempt++;
                    }
                    else
                    {
                        writer.LogWrite($"[Uploading Images] [PostImage] Successful Attempt {currentAttempt + 1} to upload image {fileName}.");
                        return true; // Successfully uploaded and validated the image
                    }

                }
            }

            if (currentAttempt >= maxAttempts)
            {
                writer.LogWrite($"[Uploading Images] [PostImage] Max attempts reached without successful image upload {fileName}.");
                loggerDog.LogError($"[ERROR] Max attempts reached without successful image upload {fileName}.");
                return false;
            }
            return false;
        }

        /// <summary>
        /// This is to delete the zip and txt file.
        /// </summary>
        public static void DeleteZipAndTxtFile(string zipPath, string txtPath)
        {
            // The existence checks let this run when either file is already gone.
            if (System.IO.File.Exists(zipPath))
            {
                System.IO.File.Delete(zipPath);
            }

            if (System.IO.File.Exists(txtPath))
            {
                System.IO.File.Delete(txtPath);
            }
        }
    }
}
