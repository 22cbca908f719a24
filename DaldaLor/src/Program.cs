using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Forms;
using DaldaLor.Utils;

[assembly: InternalsVisibleTo("DaldaLor.Tests")]

namespace DaldaLor
{
    internal static partial class Program
    {
        public const string RELEASE_VERSION = "2.4";

        /// <summary>The document engine this unit runs (Veridocs or Sentinel).</summary>
        public static IDocEngine ENGINE { get; set; }

        /// <summary>The answers to the custom fields of the current scan.</summary>
        public static List<CustomFieldAnswer> CustomFieldAnswers { get; set; } = new List<CustomFieldAnswer>();

        /// <summary>The last error of the customer lookup, kept for the start-up checks.</summary>
        public static Exception MigrationException { get; set; }

        /// <summary>The theme the designers name, applied to each screen as it opens.</summary>
        public const string ThemeName = "TelerikMetroBlue";

        /// <summary>Set when every custom field of the current scan has been answered.</summary>
        public static bool ValidCustomFields { get; set; }

        /// <summary>Set when a required custom field of the current scan was skipped.</summary>
        public static bool SkippedReqdCustomFields { get; set; }

        /// <summary>
        /// Reads the tenant file and the settings (a first run saves the default settings as the
        /// base profile), builds the main window and runs it. A unit without a unit key or tenant
        /// in the registry is activated first; the activation dialog shows the main window itself.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
            try
            {
                SettingsManager.TOPSETTINGS = UVSettingMgr.LoadGroup();
            }
            catch (ApplicationException)
            {
                SettingsManager.TOPSETTINGS = new UVSettingsGroup();
                UVSettingMgr.Save(UVSettingMgr.Load());
            }
            var main = new MainForm2();
            if (QUATAVOUtility.GetZENVILIXUnitKey() == Guid.Empty || string.IsNullOrEmpty(QUATAVOUtility.GetTenantID()))
            {
                if (new FrmRegister(main).ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            Application.Run(main);
        }
    }
}
