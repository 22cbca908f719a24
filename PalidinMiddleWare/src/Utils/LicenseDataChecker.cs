/*
 * Gives two startup checks for a unit. CheckLicenseData reports whether a license expiration
 * record exists and allows auto updates. GetPALIDINUnitKey reads the unit GUID from HKLM and
 * throws on any problem. Both methods log through the optional writer and the shared
 * DataDogLogger.
 */
using System;
using LiteDB;
using PalidinResources.Models;
using PalidinResources.Utils;
using static System.Net.Mime.MediaTypeNames;

namespace PalidinMiddleWare.Utils
{

    public static class LicenseDataChecker
    {

        private static DataDogLogger loggerDog = new DataDogLogger("PALIDIN-Middleware");
        //Returns false when the license data is not set or auto updates are disabled, otherwise true
        public static bool CheckLicenseData(ExpierationDate data, DateTime today, Guid unitKey, LogWriterMW writer = null)
        {
            // A null writer is replaced by one whose constructor immediately appends a "---" entry
            // to the middleware log.
            if (writer == null)
            {
                writer = new LogWriterMW("---");
            }

            // A record with no Id counts the same as a missing record.
            if (data == null || data.Id == null)
            {
                writer.LogWrite($"[Error] License expiration not set for {unitKey}");
                loggerDog.LogError($"[Error] [CheckLicenseData] [UnitId: {unitKey}] License expiration not set");
                return false;
            }

            //Check AutoUpdates
            if (data.AutoUpdatesEnabled == false)
            {
                writer.LogWrite($"[Log] AutoUpdates are disabled");
                loggerDog.LogError($"[Error] [CheckLicenseData] [UnitId: {unitKey}] Auto Updates are disabled");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the unit key from the registry
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public static Guid GetPALIDINUnitKey(LogWriterMW writer = null)
        {
            // When the key exists but has no PALIDINUnitKey value, the method returns Guid.Empty
            // without error.
            Guid result = System.Guid.Empty;

            try
            {

                // RegistryView.Default follows the process's bitness, so a 32-bit process reads
                // the WOW6432Node view despite the variable's name.
                using (Microsoft.Win32.RegistryKey localMachineX64View = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Default))
                {


                    using (Microsoft.Win32.RegistryKey fk = localMachineX64View.OpenSubKey(@"Software\SolteTo\PALIDIN", false))
                    {
                        if (fk != null)
                        {
                            object keyvalue = fk.GetValue("PALIDINUnitKey");
                            // A non-string value, such as a DWORD, becomes null through "as
                            // string", fails TryParse and throws.
                            if (keyvalue != null) // the registry key exists              
                                if (!Guid.TryParse((keyvalue as string), out result))
                                    throw new Exception("Unit ID not valid " + keyvalue.ToString());
                        }

                        else
                        {
                            writer?.LogWrite("Registry key is NULL in GetPALIDINUnitKey");
                            loggerDog.LogInfo($"[INFO] [GetPALIDINUnitKey] Registry key is NULL in GetPALIDINUnitKey");
                            throw new Exception("Registration key not found PALIDINUnitKey");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writer?.LogWrite("Error in GetPALIDINUnitKey : " + ex.Message);
                loggerDog.LogError($"[ERROR] [GetPALIDINUnitKey] Error in GetPALIDINUnitKey : " + ex.Message);
                // Every failure, including the missing-key and invalid-value cases above, is
                // rethrown as "Unable to open registry key" with the original as the inner
                // exception.
                throw new Exception("Unable to open registry key", ex);
            }
            return result;
        }
    }
}
