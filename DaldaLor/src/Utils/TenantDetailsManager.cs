/*
 * Loads, fills in and persists tenant licence details kept as JSON in a licence file beside the
 * executable, and exposes the assigned TenantDetails through static shortcut properties. Reading
 * uses JavaScriptSerializer and falls back to a base-edition record on any error. Writing uses
 * Json.NET and replaces the whole file. RepairEEPALIDINTenantDetails chains read and write, so
 * endpoint and key defaults applied on read get written back. GetSentinelFileVersion tries a
 * 64-bit Program Files path, then a settings-defined or x86 path, and returns a message string if
 * both fail.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Configuration;
using System.IO;
using System.Web.Script.Serialization;
using DaldaLor.Code;

namespace DaldaLor.Utils
{
    /// <summary>
    /// Manager Tenant details.
    /// </summary>
    public static class TenantDetailsManager
    {
        #region Returns the sepecific value
        public static TenantDetails TenantDetails { get; set; }
        public static TenantDetails AppArg_TenantDetail { get; set; }
        public static string LibraryVersion { get; set; }
        /// <summary>
        /// These shortcuts read the TenantDetails property, which must be assigned first.
        /// Enterprise here covers both the enterprise and the on-premise enterprise editions.
        /// </summary>
        public static bool IsEnterprise {
            get
            {
                return TenantDetails.Edition == KeyStrings.ENTERPRISE_EDITION || TenantDetails.Edition == KeyStrings.ENT_ONPREMISE_EDITION;
            }
        }
        public static string EnterpriseEndpoint
        {
            get
            {
                return TenantDetails.EnterpriseEndpoint;
            }
        }
        public static string SubscriptionKey
        {
            get
            {
                return TenantDetails.SubscriptionKey;
            }
        }
        public static Guid? TenantId
            {
            get
            {
                return TenantDetails.TenantId;
            }
        }
        #endregion

        /// <summary>
        /// Reads the licence file, fills gaps and returns a new record without assigning
        /// TenantDetails. Any exception, whether a missing file or unreadable content, is logged as
        /// file-not-found and yields a record with only the base edition set.
        /// </summary>
        public static TenantDetails GetPALIDINTenantDetails()
        {
            var ret = new TenantDetails();
            var logger = LogManager.GetLogger("file");

            string content = string.Empty;
            try
            {
                using (var fs = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PALIDIN.licx"), FileMode.Open, FileAccess.Read))
                {
                    using (var rd = new StreamReader(fs))
                    {
                        content = rd.ReadToEnd();
                        JavaScriptSerializer ser = new JavaScriptSerializer();
                        ret = ser.Deserialize<TenantDetails>(content);
                        // Any endpoint outside the three accepted values, including an empty one,
                        // is replaced by the default, so a successfully read record names one of
                        // them.
                        if (string.IsNullOrEmpty(ret.EnterpriseEndpoint) || (ret.EnterpriseEndpoint != "https://api-uk.example" && ret.EnterpriseEndpoint != "https://api.example" && ret.EnterpriseEndpoint != "https://api-test-us.example"))
                        {
                            ret.EnterpriseEndpoint = "https://api.example";
                            logger.Trace("Endpoint updated");
                        }
                        // An empty key gets a fixed fallback value, so a successfully read record
                        // carries a non-empty key.
                        if (string.IsNullOrEmpty(ret.SubscriptionKey))
                        {
                            ret.SubscriptionKey = "<subscription-key>";
                            logger.Trace("Suscription Key updated");
                        }

                    }
                }
            }
            catch (Exception ex)            {
                
               
                logger.Debug(ex, "PALIDIN.licx file not found.");
                ret = new TenantDetails() { Edition = KeyStrings.BASE_EDITION };
            }

            logger.Trace(string.Format("Tenant Details : {0}/{1}", ret.Edition, ret.TenantId));
            return ret;
        }

        /// <summary>
        /// Applies the enterprise edition and the given tenant id to the current file contents and
        /// rewrites the file. Write exceptions propagate, so true is the only value returned.
        /// </summary>
        public static bool RepairEEPALIDINTenantDetails(Guid tenantId)
        {
            var ret = GetPALIDINTenantDetails();
            ret.TenantId = tenantId;
            ret.Edition = KeyStrings.ENTERPRISE_EDITION;
            return WriteTenantFile(ret);
        }


        public static bool WriteTenantFile(TenantDetails model)
        {
            // FileMode.Create truncates any existing file, and FileShare.Read lets readers open it
            // during the write; the serialized JSON replaces the whole previous content.
            using (FileStream tenantstream = new FileStream(FileName.PrepareDirectoryAndFilename(System.AppDomain.CurrentDomain.BaseDirectory, "PALIDIN.licx", true).FullName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter tenantwriter = new StreamWriter(tenantstream, System.Text.Encoding.Default))
                {
                    var result = JsonConvert.SerializeObject(model);
                    tenantwriter.Write(result);

                }
            }
            return true;
        }
        /// <summary>
        /// Saves the Last used PALIDIN Tenant details.
        /// </summary>
        /// <returns></returns>
        public static bool SavePALIDINTenantDetails(TenantDetails model, Logger logger)
        {
            // Same write as WriteTenantFile, but failures are logged through the caller's logger
            // and reported as false instead of thrown.
            try
            {
                using (FileStream tenantstream = new FileStream(FileName.PrepareDirectoryAndFilename(System.AppDomain.CurrentDomain.BaseDirectory, "PALIDIN.licx", true).FullName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    using (StreamWriter tenantwriter = new StreamWriter(tenantstream, System.Text.Encoding.Default))
                    {
                        var result = JsonConvert.SerializeObject(model);
                        tenantwriter.Write(result);

                    }
                }
                return true;
            }
            catch (Exception ex)
                        {
                logger.Error(ex, "Error Registering TenantID");
                return false;
            }
        }

        /// <summary>
        /// Gets the file version of the Sentinel service executable.
        /// </summary>
        public static string GetSentinelFileVersion ()
        {
            // Reads the version from the assembly metadata of the service executable under the
            // 64-bit Program Files folder. GetAssemblyName throws for a missing or non-.NET file,
            // and that triggers the legacy lookup.
            try
            {
                // get from assureTec service
                var value = System.Reflection.AssemblyName.GetAssemblyName(GetSentinelFileLocationSetting()).Version.ToString();
                return value;
            }
            catch (Exception)
            {
                // fall back to the legacy location
                var value = GetSentinelFileVersionLegacy();
                return value;
            }

        }

        private static string GetSentinelFileLocationSetting()
        {
            // %ProgramW6432% expands to the 64-bit Program Files folder whatever the process
            // bitness.
            return  Environment.ExpandEnvironmentVariables("%ProgramW6432%") + @"\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";
        }

        private static string GetSentinelFileVersionLegacy()
        {
            try
            {
                // get from assureTec service
                var value = System.Reflection.AssemblyName.GetAssemblyName(GetSentinelFileLocationLegacy()).Version.ToString();
                return value;
            }
            catch (Exception)
            {
                // Returns a message in place of a version, so callers get a string either way and
                // must compare text to detect failure.
                return "Cannot read Sentinel location";
            }

        }

        private static string GetSentinelFileLocationLegacy()
        {
            // Takes the default value of the Sentinel_Location setting, not a value changed at run
            // time. When no such property exists, it falls back to the x86 Program Files folder.
            foreach (SettingsProperty property in Properties.Settings.Default.Properties)
            {
                if (property.Name == "Sentinel_Location")
                {
                    return property.DefaultValue.ToString();
                }
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";
        }
    }
}
