/*
 * Carries two page counts, scanned and required, for a rescan event.
 */
using System;

namespace Engine.SDK.Args
{
    public class RescanEventArgs : EventArgs
    {
        public int PagesScanned { get; set; }
        public int PagesRequired { get; set; }

        public RescanEventArgs() { }
    }
}
