/*
 * Loads the two naming-element lists from the shared settings into two text boxes, joined with ",
 * ". On OK it splits the edited text back into lists, stores both on SettingsManager.SETTINGS and
 * saves them through UVSettingMgr. Each button sets DialogResult, so the caller learns the outcome
 * from ShowDialog.
 */
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Utils;

namespace DaldaLor.Forms
{
    /// <summary>
    /// Edits the file-name patterns of the full and redacted reports: the naming elements in
    /// order, separated by commas. OK saves both lists to the current profile; Cancel keeps them.
    /// </summary>
    public class FrmNamePattern : Form
    {
        private readonly TextBox txtPattern = new TextBox { Name = "txtPattern", Location = new System.Drawing.Point(12, 30), Width = 400 };
        private readonly TextBox txtPatternCensored = new TextBox { Name = "txtPatternCensored", Location = new System.Drawing.Point(12, 85), Width = 400 };

        public FrmNamePattern()
        {
            Text = "Report File Name";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(424, 150);
            var btnOk = new Button { Name = "btnOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(247, 115) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(337, 115) };
            // This handler runs before the form closes with OK. Cancel has no handler, so pressing
            // it or Esc leaves the settings untouched.
            btnOk.Click += (s, e) =>
            {
                SettingsManager.SETTINGS.ReportNamingElements = Split(txtPattern.Text);
                SettingsManager.SETTINGS.ReportNamingElementsCensored = Split(txtPatternCensored.Text);
                UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            };
            // Split trims each piece, so text joined with ", " and left unedited comes back as the
            // same list.
            txtPattern.Text = string.Join(", ", SettingsManager.SETTINGS.ReportNamingElements);
            txtPatternCensored.Text = string.Join(", ", SettingsManager.SETTINGS.ReportNamingElementsCensored);
            Controls.AddRange(new Control[] { new Label { Text = "Report file name (for example: Result, Surname, Issuing State Name)", Location = new System.Drawing.Point(12, 10), AutoSize = true },
                txtPattern, new Label { Text = "Redacted report file name", Location = new System.Drawing.Point(12, 65), AutoSize = true }, txtPatternCensored, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Splits on commas, trims each piece and drops empty ones, keeping order and duplicates.
        /// For example, "Result, , Surname " gives ["Result", "Surname"], and blank text gives an
        /// empty list.
        /// </summary>
        private static System.Collections.Generic.List<string> Split(string text)
        {
            return text.Split(',').Select(e => e.Trim()).Where(e => e != "").ToList();
        }
    }
}
