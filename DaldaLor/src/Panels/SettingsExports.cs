/*
 * Lets the user pick a stored export template, edit it in a property grid and write the history
 * documents of its range to a CSV file. The drop-down and grid share the selected object, so grid
 * edits change it in place, and each save or delete reloads the list from the database.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Entities;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Export templates: create, edit, save and delete them, and export the history documents of a
    /// template's range to a CSV file in its folder. Fields is a comma-separated list of history
    /// document properties; empty means every property that is not a list.
    /// </summary>
    public class SettingsExports : UserControl
    {
        private readonly ComboBox cmbTemplates = new ComboBox { Name = "cmbTemplates", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 300 };
        private readonly PropertyGrid grid = new PropertyGrid { Name = "grid", Dock = DockStyle.Fill, ToolbarVisible = false };

        public SettingsExports()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.Add(cmbTemplates);
            void AddButton(string text, EventHandler click)
            {
                var b = new Button { Name = "btn" + text, Text = text, AutoSize = true };
                b.Click += click;
                bar.Controls.Add(b);
            }
            // A new template goes only into the grid, not the list, until it is saved.
            AddButton("New", (s, e) => grid.SelectedObject = new ExportTemplate { CreatedOn = DateTime.Now, ExportFormat = "CSV" });
            AddButton("Save", (s, e) => SaveTemplate());
            AddButton("Delete", (s, e) => DeleteTemplate());
            AddButton("Export", (s, e) => Export());
            // The fill grid is added before the top bar so the bar is docked first and the grid
            // takes the space below it.
            Controls.Add(grid);
            Controls.Add(bar);
            cmbTemplates.SelectedIndexChanged += (s, e) => grid.SelectedObject = cmbTemplates.SelectedItem;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            cmbTemplates.DataSource = UVDBMgr.GetExportTemplates();
        }

        private void SaveTemplate()
        {
            if (grid.SelectedObject is ExportTemplate t)
            {
                t.ModifiedOn = DateTime.Now;
                UVDBMgr.UpsertExportTemplate(t);
                cmbTemplates.DataSource = UVDBMgr.GetExportTemplates();
            }
        }

        private void DeleteTemplate()
        {
            // Templates with no Id, such as a new one never saved, are skipped.
            if (grid.SelectedObject is ExportTemplate t && t.Id != null)
            {
                UVDBMgr.DeleteExportTemplateById(t.Id.ToString());
                cmbTemplates.DataSource = UVDBMgr.GetExportTemplates();
            }
        }

        /// <summary>
        /// The range runs from the last export when RunSinceLastExport is set, else from
        /// DefaultStart, and ends at DefaultEnd or now. A finished export is recorded on the template.
        /// </summary>
        public void Export()
        {
            if (!(grid.SelectedObject is ExportTemplate t))
                return;
            // The ?? binds tighter than ?:, so MinValue only stands in on the DefaultStart branch;
            // with RunSinceLastExport off and no DefaultStart the range starts at
            // DateTime.MinValue, and with no DefaultEnd it ends now.
            var dto = new ExportDTO
            {
                Tid = t.Id?.ToString(),
                Start = t.RunSinceLastExport ? t.LastExportedOn : t.DefaultStart ?? DateTime.MinValue,
                End = t.DefaultEnd ?? DateTime.Now
            };
            var docs = UVDBMgr.GetHistoryDocuments(t, dto.Start, dto.End);
            // A null result stops the export, while an empty list still writes a file holding only
            // the header row.
            if (docs == null)
            {
                MessageBox.Show("The history could not be read.", "Export");
                return;
            }
            // With Fields empty, strings are kept although they are enumerable while other
            // collection properties are dropped; with Fields set, names are trimmed and unknown
            // ones dropped, so "A, Nope" gives column A only.
            var props = string.IsNullOrWhiteSpace(t.Fields)
                ? typeof(HistoryDocument).GetProperties().Where(p => p.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(p.PropertyType)).ToList()
                : t.Fields.Split(',').Select(f => typeof(HistoryDocument).GetProperty(f.Trim())).Where(p => p != null).ToList();
            // Every value is quoted with inner quotes doubled, so He said "hi" becomes "He said
            // ""hi"""; a null value gives "".
            var lines = docs.Select(d => string.Join(",", props.Select(p => "\"" + (p.GetValue(d)?.ToString() ?? "").Replace("\"", "\"\"") + "\"")));
            Directory.CreateDirectory(t.SaveToLocation);
            // The file name is the template name plus a timestamp to the second, and the first
            // line lists the property names.
            File.WriteAllLines(Path.Combine(t.SaveToLocation, $"{t.Name}_{DateTime.Now:yyyyMMddHHmmss}.csv"),
                new[] { string.Join(",", props.Select(p => p.Name)) }.Concat(lines));
            // Recording the end lets the next RunSinceLastExport run start where this one stopped;
            // SaveTemplate stamps and stores t because the grid still holds it.
            t.LastExportedOn = dto.End;
            SaveTemplate();
        }
    }
}
