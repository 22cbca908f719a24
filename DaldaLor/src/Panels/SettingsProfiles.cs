/*
 * Manages scan profiles on a settings page, with a profile list docked left and name and
 * description boxes plus three buttons on the right. Picking a list entry copies its name and
 * description into the boxes. Save and remove act on whatever name the box holds, not on the
 * selected entry. Add validates the name, copies the current settings and saves the settings
 * group. Each change goes through Run, which shows a refusal and rebinds the list from the data
 * store.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Presenters;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Scan profiles: add a profile (a copy of the current one), change a description, or remove a
    /// profile. MainForm2 reloads its profile list when this page is left.
    /// </summary>
    public class SettingsProfiles : UserControl
    {
        private readonly SettingsPresenter presenter = new SettingsPresenter();
        private readonly ListBox lstProfiles = new ListBox { Name = "lstProfiles", Dock = DockStyle.Left, Width = 250, DisplayMember = "ProfileName" };
        private readonly TextBox txtName = new TextBox { Name = "txtName", Width = 300 };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Width = 300 };

        public SettingsProfiles()
        {
            var btnAdd = new Button { Name = "btnAdd", Text = "Add Profile", AutoSize = true };
            var btnSave = new Button { Name = "btnSave", Text = "Save Description", AutoSize = true };
            var btnRemove = new Button { Name = "btnRemove", Text = "Remove Profile", AutoSize = true };
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { new Label { Text = "Profile Name", AutoSize = true }, txtName,
                new Label { Text = "Description", AutoSize = true }, txtDescription, btnAdd, btnSave, btnRemove });
            Controls.Add(flow);
            // The list is added after the Fill panel, so WinForms docks it to the left edge first
            // and the panel takes the remaining width.
            Controls.Add(lstProfiles);

            lstProfiles.SelectedIndexChanged += (s, e) =>
            {
                // A null or non-profile selection leaves both boxes as they are.
                if (lstProfiles.SelectedItem is ScanProfile p)
                {
                    txtName.Text = p.ProfileName;
                    txtDescription.Text = p.ProfileDescription;
                }
            };
            btnAdd.Click += BtnAdd_Click;
            // Only the name and description are sent, so the name in the box, even if edited,
            // decides which profile is updated.
            btnSave.Click += (s, e) => Run(() => UVDBMgr.UpdateProfile(new ScanProfile { ProfileName = txtName.Text, ProfileDescription = txtDescription.Text }));
            btnRemove.Click += (s, e) => Run(() => UVDBMgr.RemoveProfile(new ScanProfile { ProfileName = txtName.Text }));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lstProfiles.DataSource = UVDBMgr.GetProfileList();
        }

        /// <summary>
        /// A new profile starts as a copy of the current profile's settings.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // An empty string means the name passed; any other text is shown and nothing is saved.
            string error = presenter.ValidateProfileName(txtName.Text);
            if (error != "")
            {
                MessageBox.Show(error, "Scan Profiles");
                return;
            }
            // The JSON round trip gives the new profile its own copy, so later edits to the
            // current settings don't reach it.
            var profile = JsonConvert.DeserializeObject<UVSettings>(JsonConvert.SerializeObject(SettingsManager.SETTINGS));
            profile.ProfileDescription = txtDescription.Text;
            SettingsManager.TOPSETTINGS.Update(txtName.Text, profile);
            // Saving goes through Run so the list is rebuilt and shows the new profile.
            Run(() => UVSettingMgr.Save(SettingsManager.TOPSETTINGS, true));
        }

        /// <summary>
        /// Runs one profile change, shows its refusal (an unknown or the base profile) as a message
        /// and lists the profiles again.
        /// </summary>
        private void Run(Action change)
        {
            try
            {
                change();
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The refusal text travels in ParamName, not Message. Any other exception type
                // escapes and skips the list refresh.
                MessageBox.Show(ex.ParamName, "Scan Profiles");
            }
            // Clearing DataSource also clears DisplayMember, so it is set again before rebinding;
            // going through null also forces the list to reread even if the same collection comes
            // back.
            lstProfiles.DataSource = null;
            lstProfiles.DisplayMember = "ProfileName";
            lstProfiles.DataSource = UVDBMgr.GetProfileList();
        }
    }
}
