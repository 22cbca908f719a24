/*
 * A small dialog, built in code, that lists the stored scan profiles and, when OK is clicked with
 * a profile chosen, makes that profile SettingsManager.CURRENT_PROFILE.
 */
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Utils;

namespace DaldaLor.Forms
{
    /// <summary>
    /// Asks which scan profile applies to the document just scanned. OK makes it the current
    /// profile; closing the dialog otherwise keeps the current one.
    /// </summary>
    public class FrmChooseProfile : Form
    {
        /// <summary>
        /// DropDownList prevents typed text, and DisplayMember shows each ScanProfile by its
        /// ProfileName.
        /// </summary>
        private readonly ComboBox ddlProfiles = new ComboBox { Name = "ddlProfiles", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "ProfileName", Location = new System.Drawing.Point(12, 12), Width = 300 };

        public FrmChooseProfile()
        {
            Text = "Choose Profile";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(330, 80);
            var btnOk = new Button { Name = "btnOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(237, 45) };
            // This handler runs during the click, before ShowDialog returns OK, so the caller sees
            // the new profile at once.
            btnOk.Click += (s, e) =>
            {
                if (ddlProfiles.SelectedItem is ScanProfile p)
                    SettingsManager.CURRENT_PROFILE = p.ProfileName;
            };
            var profiles = UVDBMgr.GetProfileList();
            ddlProfiles.Items.AddRange(profiles.ToArray());
            // When the current profile is not in the list, FirstOrDefault gives null and nothing
            // is selected; OK with nothing selected leaves the current profile unchanged.
            ddlProfiles.SelectedItem = profiles.FirstOrDefault(p => p.ProfileName == SettingsManager.CURRENT_PROFILE);
            Controls.Add(ddlProfiles);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }
}
