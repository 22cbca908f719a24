using System;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// The Enterprise settings page: uploads this unit's settings to the enterprise service under
    /// a name and description, or gets the settings file the service assigned to this unit.
    /// </summary>
    public class SettingsEnterprise : UserControl
    {
        private readonly TextBox txtName = new TextBox { Name = "txtName", Width = 300 };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Width = 300 };

        public SettingsEnterprise()
        {
            var btnUpload = new Button { Name = "btnUpload", Text = "Upload Settings", AutoSize = true };
            var btnDownload = new Button { Name = "btnDownload", Text = "Get Unit Settings", AutoSize = true };
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { new Label { Text = "Settings Name", AutoSize = true }, txtName,
                new Label { Text = "Description", AutoSize = true }, txtDescription, btnUpload, btnDownload });
            Controls.Add(flow);

            btnUpload.Click += (s, e) => Run(() => UVSettingMgr.UploadSettingsFile(txtName.Text, txtDescription.Text)
                ? "Settings uploaded." : "Settings upload failed.");
            btnDownload.Click += (s, e) => Run(() =>
            {
                if (UVSettingMgr.GetNewSettingsFile(QUATAVOUtility.GetZENVILIXUnitKey()) != 1)
                    return "No new settings were applied.";
                SettingsManager.TOPSETTINGS = UVSettingMgr.LoadGroup();
                return "New settings applied.";
            });
        }

        /// <summary>
        /// Runs one exchange with the service and shows its outcome, or the error it threw.
        /// </summary>
        private static void Run(Func<string> exchange)
        {
            string message;
            try
            {
                message = exchange();
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            MessageBox.Show(message, "Enterprise Settings");
        }
    }
}
