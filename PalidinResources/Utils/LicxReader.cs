using System;
using System.IO;
using Newtonsoft.Json;
using PalidinMiddleWare.Models;

namespace PalidinResources.Utils
{
    public static class LicxReader
    {
        /// <summary>
        /// Reads PALIDIN.licx from the application folder. An endpoint outside the three accepted
        /// values is replaced with the default one; a missing or unreadable file gives empty details.
        /// </summary>
        public static TenantDetails GetPALIDINEndpoint()
        {
            try
            {
                var ret = JsonConvert.DeserializeObject<TenantDetails>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PALIDIN.licx")));
                if (ret.EnterpriseEndpoint != "https://api-uk.example" && ret.EnterpriseEndpoint != "https://api.example" && ret.EnterpriseEndpoint != "https://api-test-us.example")
                {
                    ret.EnterpriseEndpoint = "https://api.example";
                }
                return ret;
            }
            catch (Exception)
            {
                return new TenantDetails();
            }
        }
    }
}
