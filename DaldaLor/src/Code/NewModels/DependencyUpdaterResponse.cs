/*
 * Points to one dependency file: vendor, DependencyType, version string and download URL.
 */
using System;

namespace DaldaLor.Code.NewModels
{
    public class DependencyUpdaterResponse
    {
        public DocEngines Vendor { get; set; }
        public DependencyType FileType { get; set; }
        public string Version { get; set; }
        public string DownloadUrl { get; set; }
    }
}
