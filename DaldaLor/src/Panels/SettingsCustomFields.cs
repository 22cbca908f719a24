/*
 * On load, wraps the settings' CustomFields list in a BindingList and binds the grid to it. Cell
 * edits, Add and Delete therefore change that list in place, and each change is saved with
 * UVSettingMgr.Save. The grid's own add and delete are off, so rows change only through the two
 * buttons. The UnsupportedCharacters list is shown joined into one string and parsed back into one
 * string per character.
 */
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
    /// every edit, added field or deleted field is saved. Unsupported characters are typed as one string.
    /// </summary>
    public class SettingsCustomFields : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        /// <summary>
        /// Null until OnLoad runs. Both buttons use it, so they only work after the control has
        /// loaded.
        /// </summary>
        private BindingList<CustomField> fields;

        public SettingsCustomFields()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            var add = new Button { Name = "btnAdd", Text = "Add", AutoSize = true };
            var delete = new Button { Name = "btnDelete", Text = "Delete", AutoSize = true };
            add.Click += (s, e) =>
            {
                fields.Add(new CustomField());
                UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            };
            delete.Click += (s, e) =>
            {
                if (grid.CurrentRow != null)
                {
                    // The grid is bound directly to fields and BindingList does not sort, so the
                    // grid row index equals the list index.
                    fields.RemoveAt(grid.CurrentRow.Index);
                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                }
            };
            bar.Controls.Add(add);
            bar.Controls.Add(delete);
            Controls.Add(grid);
            Controls.Add(bar);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // BindingList wraps the given list rather than copying it, so Add and RemoveAt change
            // SettingsManager.SETTINGS.CustomFields itself before each save.
            grid.DataSource = fields = new BindingList<CustomField>(SettingsManager.SETTINGS.CustomFields);
            grid.CellFormatting += (s, a) =>
            {
                if (grid.Columns[a.ColumnIndex].DataPropertyName == nameof(CustomField.UnsupportedCharacters) && a.Value != null)
                {
                    // For example, the list ["#", "@"] is displayed as "#@".
                    a.Value = string.Concat((System.Collections.Generic.List<string>)a.Value);
                    a.FormattingApplied = true;
                }
            };
            grid.CellParsing += (s, a) =>
            {
                if (grid.Columns[a.ColumnIndex].DataPropertyName == nameof(CustomField.UnsupportedCharacters))
                {
                    // Each typed character becomes its own entry. For example, "#@" becomes ["#",
                    // "@"], and repeated characters are kept.
                    a.Value = a.Value.ToString().Select(c => c.ToString()).ToList();
                    a.ParsingApplied = true;
                }
            };
            // Fires after a cell edit is committed and parsed, so the saved settings hold the
            // parsed value.
            grid.CellValueChanged += (s, a) => UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }
    }
}
