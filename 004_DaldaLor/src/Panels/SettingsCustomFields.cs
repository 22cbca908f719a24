using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Custom fields of the current profile, one row each. Rows edit the profile's own list, and
    /// every edit, new row or deleted row is saved. Unsupported characters are typed as one string.
    /// </summary>
    public class SettingsCustomFields : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill };

        public SettingsCustomFields()
        {
            Controls.Add(grid);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grid.DataSource = new BindingList<CustomField>(SettingsManager.SETTINGS.CustomFields);
            grid.CellFormatting += (s, a) =>
            {
                if (grid.Columns[a.ColumnIndex].DataPropertyName == nameof(CustomField.UnsupportedCharacters) && a.Value != null)
                {
                    a.Value = string.Concat((System.Collections.Generic.List<string>)a.Value);
                    a.FormattingApplied = true;
                }
            };
            grid.CellParsing += (s, a) =>
            {
                if (grid.Columns[a.ColumnIndex].DataPropertyName == nameof(CustomField.UnsupportedCharacters))
                {
                    a.Value = a.Value.ToString().Select(c => c.ToString()).ToList();
                    a.ParsingApplied = true;
                }
            };
            grid.CellValueChanged += (s, a) => UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            grid.UserDeletedRow += (s, a) => UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }
    }
}
