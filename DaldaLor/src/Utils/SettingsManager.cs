/*
 * Holds application-wide settings state in static members: the settings folder, configured file
 * names, the loaded settings group and the active profile name. The last two decide which profile
 * settings SETTINGS returns.
 */
using System;
using System.IO;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Presenters;

namespace DaldaLor.Utils
{
    /// <summary>
    /// Manager application settings.
    /// </summary>
    public static class SettingsManager
    {
        public static string AppSettingsFolder =
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN" + @"\Settings";

        public static string AppSettingFileName_Orig = Properties.Settings.Default.SettingsFileName;
        public static string AppSettingFileName_Group = Properties.Settings.Default.SettingsFileNameGroup;

        public const string DefaultProfileName = "Base Profile";

        public static UVSettingsGroup TOPSETTINGS { get; set; }

        /// <summary>
        /// While TOPSETTINGS is null, each read returns a new empty UVSettings, so changes made to
        /// it are not kept. Otherwise it looks up CURRENT_PROFILE in the group.
        /// </summary>
        public static UVSettings SETTINGS
        {
            get
            {
                if (TOPSETTINGS == null)
                {
                    return new UVSettings();
                }

                return TOPSETTINGS.Get(CURRENT_PROFILE);
            }
        }

        public static string CURRENT_PROFILE { get; set; } = DefaultProfileName;

        public static bool ImagesInUse { get; set; }

        /// <summary>
        /// True only for a non-empty path naming an existing file; a directory path returns false.
        /// </summary>
        public static bool ValidateFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            else
            {
                if (File.Exists(path))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
