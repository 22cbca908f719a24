using System.Configuration;

namespace DaldaLor.Properties
{
    /// <summary>The program's file names and the scanner service's former location.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("__QUATAVOHistoryDB.db")]
        public string HistoryDBFileName => (string)this[nameof(HistoryDBFileName)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("UVSettings.json")]
        public string SettingsFileName => (string)this[nameof(SettingsFileName)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("UVSettingsGroup.json")]
        public string SettingsFileNameGroup => (string)this[nameof(SettingsFileNameGroup)];

        [ApplicationScopedSetting]
        [DefaultSettingValue(@"C:\Program Files (x86)\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe")]
        public string Sentinel_Location => (string)this[nameof(Sentinel_Location)];
    }

    internal static class Resources
    {
        /// <summary>Blank placeholder for a document without a portrait.</summary>
        internal static System.Drawing.Bitmap NoPhoto
        {
            get
            {
                var bmp = new System.Drawing.Bitmap(240, 300);
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.Clear(System.Drawing.Color.White);
                return bmp;
            }
        }

        /// <summary>
        /// Base address FrmAbout hands to the licence and dependency calls: the default enterprise
        /// endpoint of TenantDetailsManager.
        /// </summary>
        internal static string seloApiKey => "https://api.example";
    }
}
