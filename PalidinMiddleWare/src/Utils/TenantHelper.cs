/*
 * Stores and reads the tenant GUID as a string value under the enterprise key in HKLM, using the
 * key path and value name from KeyStrings. Neither method throws: failures go to the shared
 * DataDogLogger, and GetTenantID falls back to a fixed GUID string or an empty string.
 */
using Microsoft.Win32;
using PalidinResources.Utils;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace PalidinMiddleWare.Utils
{
    public class TenantHelper
    {
        private static DataDogLogger loggerDog = new DataDogLogger("PALIDIN-Middleware");

        // This function sets the tenantId as LOCAL_MACHINE registry key.
        public static void SetTenantIdRegistry(Guid? tenantId)
        {
            loggerDog.LogInfo($"Setting tenantId on registry {tenantId}");
            Guid resultId = Guid.Empty;
            try
            {
                using (RegistryKey localMachineX64View = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                {
                    // The key is opened writable and must already exist, since it is never
                    // created. Writing under HKLM usually needs elevation. A refused write is
                    // caught and logged below.
                    using (RegistryKey fk = localMachineX64View.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true))
                    {
                        if (fk != null)
                        {
                            // A null tenantId turns into an empty string here. GetTenantID then
                            // treats that as not found and returns its fallback GUID string.
                            fk.SetValue(KeyStrings.TENANT_ID, tenantId.ToString());
                        }
                        else
                        {
                            throw new Exception("Registration key not found");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                loggerDog.LogError("[SetTenantIdRegistry] [UnitName: " + Environment.MachineName + "] - Unable to write tenant id to registry: " + exception.Message);
            }
        }

        // This function gets the tenantId from the LOCAL_MACHINE registry key.
        public static string GetTenantID()
        {
            string id = "";
            try
            {
                using (RegistryKey localMachineX64View = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                {
                    using (RegistryKey fk = localMachineX64View.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                    {
                        if (fk != null)
                        {
                            // A missing value makes GetValue return null, so ToString throws. The
                            // catch then returns the fallback string.
                            id = fk.GetValue(KeyStrings.TENANT_ID).ToString();
                            if (String.IsNullOrEmpty(id))
                            {
                                loggerDog.LogError("Tenant ID not found");
                                return "00000000-0000-0000-0000-000000000000";
                            }
                        }
                        else
                        {
                            // A missing key is only logged, so the method returns the initial
                            // empty string rather than the fallback GUID.
                            loggerDog.LogError("Tenant ID could not be found in registery");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                loggerDog.LogError("Tenant ID could not be found in registery. Error Message: " + e.Message); return "00000000-0000-0000-0000-000000000000";
            }
            return id;
        }
    }
}
