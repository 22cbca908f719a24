/*
 * Fills a container with result panels for the loaded document's authentication alerts, at most
 * once per control instance. SetResults reads fields, alerts and the overridden result from the
 * shared Program.ENGINE, and may add an extra expiry alert. It then adds one panel per alert,
 * grouped by result as Passed, Attention, Caution, Failed. A single "All Passed" placeholder is
 * added when there are no alerts at all, or when a Skipped or Unknown alert exists but none of
 * those four results do. Both panel builders need ResultsPanelFactory to supply a base panel
 * holding a table named "__UVTable".
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;

namespace DaldaLor.Panels
{
    public partial class ResultsAuthentication : UserControl
    {
        /// <summary>
        /// Set only after a successful fill, so repeat calls add no duplicate panels. It stays
        /// false when no document is loaded, which lets a later call still fill.
        /// </summary>
        private bool hasResults;

        List<PalidinResultField> RESULT_FIELDS;
        IEnumerable<PalidinAlert> RESULT_ALERTS;
        RuleOverrideResult RESULTS;

        public ResultsAuthentication()
        {
            this.InitializeComponent();
            this.hasResults = false;
        }

        public void SetResults(bool showPassAuthInDetails)
        {
            if (this.hasResults || !Program.ENGINE.HasDocument())
                return;

            using (this.BeginSuspendlock())
            {
                this.RESULT_FIELDS = Program.ENGINE.GetDocumentFields();
                this.RESULT_ALERTS = Program.ENGINE.GetDocumentAlerts(showPassAuthInDetails);
                this.RESULTS = Program.ENGINE.GetOverriddenResult();

                string docEngine = QUATAVOUtility.GetDocEngine();

                // The expiry alert is added only when an overridden attention is named "Document
                // Expired" and the doc engine name, lower-cased, equals "veridocs".
                if (RESULTS.OVERRIDE_ATTENTIONS != null && RESULTS.OVERRIDE_ATTENTIONS.Any() && RESULTS.OVERRIDE_ATTENTIONS.Any(item => item.Name == "Document Expired") && docEngine.ToLower() == "veridocs")
                {
                    var docExpiredAlert = new PalidinAlert
                    {
                        Result = PalidinAuthResult.Attention,
                        DisplayName = "Document Expired",
                        Description = "The document has expired.",
                        Information = "Please check the document validity.",
                        Actions = "Contact the issuer for more information.",
                        ReferenceImage = null,
                        Disposition = "Expired Document",
                        Name = "Document Expired"
                    };
                    // Append returns a new sequence rather than changing the old one, so the
                    // result must be stored back into RESULT_ALERTS before the grouping loops
                    // below read it.
                    this.RESULT_ALERTS = this.RESULT_ALERTS.Append(docExpiredAlert);
                }

                bool bShowPanel = false;
                bool bHasResults = false;

                // This loop adds no panel. It only records that a Skipped or Unknown alert exists,
                // for the placeholder check further down.
                foreach (var alert in this.RESULT_ALERTS.Where(a => a.Result == PalidinAuthResult.Skipped || a.Result == PalidinAuthResult.Unknown))
                    bShowPanel = true;

                // Each loop enumerates RESULT_ALERTS again and adds its group to the container, so
                // controls are added in the order Passed, Attention, Caution, Failed.
                foreach (var alert in this.RESULT_ALERTS.Where(a => a.Result == PalidinAuthResult.Passed))
                {
                    this.pnlContentContainer.Controls.Add(this.CreateAuthenticationPanel(alert));
                    bHasResults = true;
                }

                foreach (var alert in this.RESULT_ALERTS.Where(a => a.Result == PalidinAuthResult.Attention))
                {
                    this.pnlContentContainer.Controls.Add(this.CreateAuthenticationPanel(alert));
                    bHasResults = true;
                }

                foreach (var alert in this.RESULT_ALERTS.Where(a => a.Result == PalidinAuthResult.Caution))
                {
                    this.pnlContentContainer.Controls.Add(this.CreateAuthenticationPanel(alert));
                    bHasResults = true;
                }

                foreach (var alert in this.RESULT_ALERTS.Where(a => a.Result == PalidinAuthResult.Failed))
                {
                    this.pnlContentContainer.Controls.Add(this.CreateAuthenticationPanel(alert));
                    bHasResults = true;
                }

                // For example, [Skipped] gives bShowPanel true and bHasResults false, so the
                // placeholder is added. [Skipped, Failed] adds no placeholder, and an empty alert
                // list always adds one.
                if (this.RESULT_ALERTS.ToList().Count() == 0 || (!bHasResults && bShowPanel))
                {
                    this.pnlContentContainer.Controls.Add(this.CreateAuthenticationPanel());
                }
            }
            // Reached only when a document exists, after all panels have been added.
            this.hasResults = true;
        }

        /// <summary>
        /// Builds one alert panel. The header shows DisplayName, the status text is the enum name,
        /// and the colour comes from MapStatusColor. Description, Information and Actions go to
        /// rows 2 to 4, and the reference image, if any, goes to row 1 of the table.
        /// </summary>
        Telerik.WinControls.UI.RadPanel CreateAuthenticationPanel(PalidinAlert alert)
        {
            string status = alert.Result.ToString();
            Telerik.WinControls.UI.RadPanel panel = ResultsPanelFactory.CreateBaseContentPanel(alert.DisplayName,3, status, ResultsPanelFactory.MapStatusColor(alert.Result));
            // Searches only the panel's direct children. First throws if the factory did not add a
            // child named "__UVTable".
            TableLayoutPanel table = (TableLayoutPanel)panel.Controls.Find("__UVTable", false).First();

            List<Control> controls = new List<Control>();

            var control = ResultsPanelFactory.AddContentValue(panel, "Authentication test", alert.Description, 2);
            if (control != null)
                controls.Add(control);
            control = ResultsPanelFactory.AddContentValue(panel, "Authentication details", alert.Information, 3);
            if (control != null)
                controls.Add(control);
            control = ResultsPanelFactory.AddContentValue(panel, "Possible actions", alert.Actions, 4);
            if (control != null)
                controls.Add(control);
            if (alert.ReferenceImage != null)
            {
                control = ResultsPanelFactory.AddContentImage(alert.ReferenceImage, 1, table);
                if (control != null)
                    controls.Add(control);
            }

            // Setting AutoSize to false and then true makes the property actually change, even if
            // it was already true, so the panel's size is worked out again with the new rows.
            panel.AutoSize = false;
            panel.AutoSize = true;
            return panel;
        }

        /// <summary>
        /// Placeholder panel with an "All Passed" header in the Passed colour. Row 2 holds the
        /// message, and rows 3 and 4 get empty values.
        /// </summary>
        Telerik.WinControls.UI.RadPanel CreateAuthenticationPanel()
        {
            Telerik.WinControls.UI.RadPanel panel = ResultsPanelFactory.CreateBaseContentPanel("", 1, "All Passed", ResultsPanelFactory.MapStatusColor(PalidinAuthResult.Passed));
            TableLayoutPanel table = (TableLayoutPanel)panel.Controls.Find("__UVTable", false).First();

            List<Control> controls = new List<Control>();

            var control = ResultsPanelFactory.AddContentValue(panel, "", "No Failed Alerts Found", 2);
            if (control != null)
                controls.Add(control);
            control = ResultsPanelFactory.AddContentValue(panel, "", "", 3);
            if (control != null)
                controls.Add(control);
            control = ResultsPanelFactory.AddContentValue(panel, "", "", 4);
            if (control != null)
                controls.Add(control);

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
            // components belongs to the designer part of this partial class and is null when no
            // designer components were created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Instance Fields
        protected static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion
    }
}
