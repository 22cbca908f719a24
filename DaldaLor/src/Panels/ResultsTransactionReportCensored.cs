/*
 * Shows a generated redacted transaction report in an embedded PDF viewer, and lets the user print
 * it or save it. SetResults builds the report, exports its PDF through the shared provider into
 * the saveToMS stream, and loads that stream into the viewer. The print handler generates a fresh
 * copy and prints it through a hidden viewer. The save handler records the chosen path through
 * PurgeDataAcces and passes the document from SetResults to the main form's presenter. Saving
 * therefore expects SetResults to have run first. ClearMemory releases the report, provider and
 * stream.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Documents;
using DaldaLor.Code.Entities;
using DaldaLor.Utils;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using NLog;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Redacted transaction report panel
    /// </summary>
    public partial class ResultsTransactionReportCensored : UserControl
    {
        /// <summary>
        /// Used only to note, at Info level, that the report could not supply a file name when
        /// saving.
        /// </summary>
        private NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Report generator
        /// </summary>
        private TransactionReportCensored report;

        /// <summary>
        /// Telerik PDF Document to display
        /// </summary>
        private PdfFormatProvider provider;
        /// <summary>
        /// Set by SetResults and later passed unchanged to the presenter when saving. It stays null
        /// if SetResults never ran or the report produced no PDF.
        /// </summary>
        private RadFixedDocument pdf;
        /// <summary>
        /// Kept as a field rather than disposed after loading into the viewer. It is released in
        /// ClearMemory.
        /// </summary>
        private MemoryStream saveToMS;

        /// <summary>
        /// File Locations
        /// </summary>
        private readonly string savePath;

        private bool hasResults;

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPdfViewerNavigator radPdfViewerNavigator1;
        private Telerik.WinControls.UI.RadPdfViewer pdfXactReport;

        /// <summary>
        /// Redacted transaction report panel
        /// </summary>
        public ResultsTransactionReportCensored()
        {
            // Read once per instance, so a later change to the setting does not affect a panel
            // that already exists.
            savePath = SettingsManager.TOPSETTINGS.ReportSaveToPathCensored;

            InitializeComponent();

            provider = new PdfFormatProvider();

            // Print preview is turned off, so printing goes only through the MouseDown handler
            // below.
            radPdfViewerNavigator1.ShowPrintPreview = false;

            // These handlers run this panel's own save and print logic from the navigator's
            // built-in buttons.
            this.radPdfViewerNavigator1.SaveButton.MouseDown += new MouseEventHandler(SaveButtonCensored_MouseDown);
            this.radPdfViewerNavigator1.PrintButton.MouseDown += new MouseEventHandler(this.PrintButton_MouseDown);
            hasResults = false;
        }

        /// <summary>
        /// Releases the report and stream and drops the provider. The provider is created only in
        /// the constructor, so SetResults or a print must not follow this call on the same
        /// instance.
        /// </summary>
        public void ClearMemory()
        {
            if (report != null)
            {
                report.Dispose();
            }
            report = null;
            provider = null;

            if (saveToMS != null)
            {
                saveToMS.Dispose();
            }   
        }

        /// <summary>
        /// Prints a freshly generated report without touching the on-screen document. The PDF is
        /// exported into a local stream and loaded into an off-screen viewer, which becomes the
        /// print document's associated object. The print document and viewer are disposed whether
        /// or not a PDF was produced.
        /// </summary>
        private void PrintButton_MouseDown(object sender, MouseEventArgs e)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // This overwrites the report field, so a later save takes its file name from the
                // report created by the most recent print or SetResults call.
                report = new TransactionReportCensored();

                var printDocument = new RadPrintDocument();
                var viewer = new RadPdfViewer();

                RadFixedDocument pdf = report.GeneratePDFCensored();

                // When generation returns null, nothing is printed and only the cleanup below
                // runs.
                if (pdf != null)
                {
                    provider.Export(pdf, ms);

                    viewer.LoadDocument(ms);

                    // Zero margins are set so the exported pages are printed without added page
                    // borders.
                    printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);

                    printDocument.AssociatedObject = viewer;
                    viewer.Print(false, printDocument);
                }

                printDocument.Dispose();
                printDocument = null;
                pdf = null;
                viewer.Dispose();
                viewer = null;
            }
        }

        /// <summary>
        /// Must run before saving, because the save handler passes the pdf field produced here to
        /// the presenter.
        /// </summary>
        public void SetResults()
        {
            report = new TransactionReportCensored();
            pdf = report.GeneratePDFCensored();

            if (pdf != null)
            {
                // A new stream is created on each call and stored so that ClearMemory can dispose
                // it.
                saveToMS = new MemoryStream();

                provider.Export(pdf, saveToMS);
                pdfXactReport.LoadDocument(saveToMS);
            }
        }

        /// <summary>
        /// Save the document then run after save action.
        /// </summary>
        private void SaveButtonCensored_MouseDown(object sender, MouseEventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {

                // This is the fallback name, with today's date formatted as yyyy-MM-dd. It is kept
                // if the report cannot provide a name, including when report is null because
                // neither SetResults nor a print has run.
                string filename = String.Format("TransactionReportRedacted_{0:yyyy-MM-dd}.pdf", DateTime.Now);

                try
                {
                    filename = report.CalculatedReportFileNameCensored;
                }
                catch {
                    Logger.Info("Need Report naming convention.");
                }
                


                dlg.InitialDirectory = savePath;
                // Only the Name part of the prepared result is used as the suggested file name.
                // The folder comes from savePath above.
                dlg.FileName = FileName.PrepareDirectoryAndFilename(savePath, filename, false).Name;

                dlg.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";

                // If the dialog is cancelled, nothing is recorded or written.
                if (dlg.ShowDialog() == DialogResult.OK)
                {

                    // The saved-document record is inserted before the presenter writes the PDF.
                    // The presenter is reached by casting TopLevelControl to MainForm2, so the
                    // panel must be hosted in that form.
                    var savedDocs = new SavedDocuments();
                    savedDocs.Path = dlg.FileName;
                    savedDocs.CreationDate = DateTime.Now;
                    savedDocs.DocType = "TransactionReportCensored";

                    PurgeDataAcces service = new PurgeDataAcces();
                    service.InsertDocument(savedDocs, null);

                    ((MainForm2)this.TopLevelControl).Presenter.doPDFSaveCensored(pdf, filename, dlg.FileName, true);
                }
            }
        }

        /// <summary>
        /// Disposes only the designer components. The report and stream are released through
        /// ClearMemory, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
