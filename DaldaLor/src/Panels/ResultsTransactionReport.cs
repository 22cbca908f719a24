/*
 * A WinForms panel that shows a transaction report as a PDF in a Telerik viewer and handles the
 * navigator's save and print buttons. SetResults builds a TransactionReport, exports its fixed
 * document through the shared PdfFormatProvider into a memory stream, and loads that stream into
 * the viewer. The report and document it keeps are what a later save writes out, so SetResults
 * should run before the user saves. Printing builds its own report, stream and off-screen viewer
 * and disposes them afterwards. ClearMemory releases the report and the kept stream and drops the
 * provider.
 */
using Telerik.WinControls.UI;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.Entities;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Documents;
using DaldaLor.Utils;
using static DaldaLor.Code.FileName;
using NLog;

namespace DaldaLor.Panels
{
    public partial class ResultsTransactionReport : UserControl
    {
        Logger Logger = LogManager.GetCurrentClassLogger();
        TransactionReport report;
        PdfFormatProvider provider;
        private RadFixedDocument pdf;
        private MemoryStream saveToMS;
        /// <summary>
        /// Read once in the constructor, so a later change to the setting does not reach an
        /// existing panel.
        /// </summary>
        private readonly string savePath;
        /// <summary>
        /// Set to false in the constructor and not changed anywhere else in this class.
        /// </summary>
        private bool hasResults;
        private IContainer components;
        private RadPdfViewerNavigator radPdfViewerNavigator1;
        private RadPdfViewer pdfXactReport;
        public ResultsTransactionReport()
        {
            savePath = SettingsManager.TOPSETTINGS.ReportSaveToPath;
            InitializeComponent();
            provider = new PdfFormatProvider();

            // Turns off print preview on the navigator itself; printing is done by the mouse-down
            // handler below.
            radPdfViewerNavigator1.ShowPrintPreview = false;

            radPdfViewerNavigator1.SaveButton.MouseDown += SaveButton_MouseDown;
            radPdfViewerNavigator1.PrintButton.MouseDown += PrintButton_MouseDown;
            hasResults = false;
        }
        public void ClearMemory()
        {
            // The checks let this run before SetResults or more than once; the stream is disposed
            // but the field keeps its reference.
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
        private void PrintButton_MouseDown(object sender, MouseEventArgs e)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // This assigns the field, so a save made after printing takes its file name from
                // this new report.
                report = new TransactionReport();

                RadPrintDocument printDocument = new RadPrintDocument();
                RadPdfViewer printablePdfViewer = new RadPdfViewer();
                // This local shadows the pdf field, so printing never replaces the document that
                // the save handler writes.
                RadFixedDocument pdf = report.GeneratePDF();
                if (pdf != null)
                {
                    provider.Export(pdf, ms);
                    printablePdfViewer.LoadDocument(ms);
                    // Zero margins leave page placement to the exported PDF layout.
                    printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                    printDocument.AssociatedObject = printablePdfViewer;
                    printablePdfViewer.Print(false, printDocument);
                    }
                    printDocument.Dispose();
                printDocument = null;
                pdf = null;
                printablePdfViewer.Dispose();
                printablePdfViewer = null;
            }
        }
        public void SetResults()
        {
            // Each call builds a new report and a new stream, replacing the previous references.
            report = new TransactionReport();

            pdf = report.GeneratePDF();
            if (pdf != null)
            {
                saveToMS = new MemoryStream();
                provider.Export(pdf, saveToMS);
                // The viewer stays empty when GeneratePDF returns null.
                pdfXactReport.LoadDocument(saveToMS);
            }
        }
        void SaveButton_MouseDown(object sender, MouseEventArgs e)
        {
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
            {
                // Fallback name carrying the current date as year-month-day, used when the report
                // cannot supply its own.
                string filename = string.Format("TransactionReport_{0:yyyy-MM-dd}.pdf", DateTime.Now);
                try
                {
                    // A null report throws here and is caught below, so the dated fallback name is
                    // kept.
                    filename = report.CalculatedReportFileName;
                }
                catch (Exception ex)
                {
                    Logger.Info("Need Report naming convention.");
                }
                saveFileDialog1.InitialDirectory = savePath;
                // Only the Name of the prepared result is used; the folder comes from
                // InitialDirectory.
                saveFileDialog1.FileName = PrepareDirectoryAndFilename(savePath, filename, false).Name;
                saveFileDialog1.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The save is recorded in the database before the file is written by the
                    // presenter.
                    SavedDocuments savedocument = new SavedDocuments()
                    {
                        Path = saveFileDialog1.FileName,
                        CreationDate = DateTime.Now,
                        DocType = "TransactionReport"
                    };
                    PurgeDataAcces purgeDataAcces = new PurgeDataAcces();
                    purgeDataAcces.InsertDocument(savedocument);

                    ((MainForm2)TopLevelControl).Presenter.doPDFSave(pdf, filename, saveFileDialog1.FileName, true);

                }
            }
        }
        /// <summary>
        /// Same flow as SaveButton_MouseDown, but takes the censored file name from the report and
        /// uses a censored fallback name.
        /// </summary>
        void SaveButtonCensored_MouseDown(object sender, MouseEventArgs e)
        {
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
            {
                string filename = string.Format("TransactionReportCensored_{0:yyyy-MM-dd}.pdf", DateTime.Now);
                try
                {
                    filename = report.CalculatedReportFileNameCensored;
                }
                catch (Exception ex)
                {
                    Logger.Info("Need Report naming convention.");
                }
                saveFileDialog1.InitialDirectory = savePath;
                saveFileDialog1.FileName = PrepareDirectoryAndFilename(savePath, filename, false).Name;
                saveFileDialog1.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    SavedDocuments savedocument = new SavedDocuments()
                    {
                        Path = saveFileDialog1.FileName,
                        CreationDate = DateTime.Now,
                        DocType = "TransactionReport"
                    };
                    PurgeDataAcces purgeDataAcces = new PurgeDataAcces();
                    purgeDataAcces.InsertDocument(savedocument);

                    ((MainForm2)TopLevelControl).Presenter.doPDFSave(pdf, filename, saveFileDialog1.FileName, true);

                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is disposed here; ClearMemory releases the
            // report and stream.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
