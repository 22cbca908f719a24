/*
 * Fills a container with one panel per distinct field display name of the loaded document, at most
 * once per instance. Names missing from UVGlobals.PanelOrder are added first, in the order they
 * are met. Names that are listed follow, by descending order value. Each panel lists one row per
 * distinct data source for that name and, for the Factiva engine, the region image with the same
 * name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;

namespace DaldaLor.Panels
{
    public partial class ResultsBiographicDynamic : UserControl
    {
        private bool hasResults;

        List<PalidinResultField> RESULT_FIELDS;
        List<PalidinDocRegion> RESULT_REGIONS;

        public ResultsBiographicDynamic()
        {
            this.InitializeComponent();
            this.hasResults = false;
        }

        private void ResultsBiographicDynamic_Load(object sender, System.EventArgs e)
        {

        }

        public void SetResults()
        {
            if (this.hasResults || !Program.ENGINE.HasDocument())
                return;

            this.RESULT_FIELDS = Program.ENGINE.GetDocumentFields();

            // Regions are fetched only for Factiva. CreateBiographicPanel reads RESULT_REGIONS
            // under the same check, so other engines never touch it.
            if (Program.ENGINE.EngineType == enumEngines.Factiva)
            {
                this.RESULT_REGIONS = Program.ENGINE.GetDocumentRegions();
            }

            // Ensure Display Names are Loaded
            var panelNames = RESULT_FIELDS.Select(f => f.DisplayName).Distinct().ToList();
            foreach (var pn in panelNames.Where(pn => !UVGlobals.PanelOrder.ContainsKey(pn)))
            {
                pnlContentContainer.Controls.Add(this.CreateBiographicPanel(pn));
            }

            // Example: PanelOrder {A:1, B:5} with names [A, B, C] adds C, then B, then A.
            foreach (var pn in UVGlobals.PanelOrder.Where(pn => panelNames.Contains(pn.Key)).OrderByDescending(o => o.Value))
            {
                var panel = pn.Key;
                pnlContentContainer.Controls.Add(this.CreateBiographicPanel(panel));
                // OrderByDescending buffers the filtered entries before the loop body runs, so
                // removing a name here does not change which panels get added.
                panelNames.Remove(panel);
            }

            this.hasResults = true;
        }

        Telerik.WinControls.UI.RadPanel CreateBiographicPanel(string fName)
        {
            // A lazy query, evaluated again by Count and by the foreach below.
            var dataSources = RESULT_FIELDS.Where(f => f.DisplayName == fName).Select(f => f.DataSource).Distinct();
            Telerik.WinControls.UI.RadPanel panel = ResultsPanelFactory.CreateBaseContentPanel(fName, dataSources.Count(), "");
            TableLayoutPanel table = (TableLayoutPanel)panel.Controls.Find("__UVTable", false).First();

            string age = Program.ENGINE.GetFieldValue(fName);
            if (!string.IsNullOrEmpty(age))
                ResultsPanelFactory.AddPrimaryValue(age, table);

            List<Control> controls = new List<Control>();
            // Rows are numbered from 1 in source order, and the region image takes the next row.
            // With two sources, the values use rows 1 and 2 and the image uses row 3.
            int i = 1;
            foreach (var src in dataSources)
            {
                try
                {
                    // Shows the value of the first field that matches both source and name. An
                    // exception for one source skips it and moves on to the next.
                    var control = ResultsPanelFactory.AddContentValue(panel, src.ToString(), RESULT_FIELDS.FirstOrDefault(f => f.DataSource == src && f.DisplayName == fName)?.Value?.ToString(),i++);
                    if (control != null)
                        controls.Add(control);
                }
                catch (Exception) { continue; }
            }

            if (Program.ENGINE.EngineType == enumEngines.Factiva)
            {
                var reg = RESULT_REGIONS.FirstOrDefault(r => r.Name == fName);
                if (reg != null)
                    controls.Add(ResultsPanelFactory.AddContentImage(new BasicImage(reg.Bitmap, "White", fName), i, table));
            }

            // Same AutoSize false-then-true change as the other results panels, so the size is
            // worked out again after rows are added.
            panel.AutoSize = false;
            panel.AutoSize = true;
            return panel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
