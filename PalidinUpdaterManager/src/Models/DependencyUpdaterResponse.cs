/*
 * One dependency file named by the update service: vendor, kind, version and download URL.
 */
using System;

namespace PalidinUpdaterManager.Models
{
    public class DependencyUpdaterResponse
    {
        public DocEngines Vendor { get; set; }
        public DependencyType FileType { get; set; }
        public string Version { get; set; }
        public string DownloadUrl { get; set; }
    }
}
