namespace DaldaLor.Panels
{
    partial class ResultsTransactionReport
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radPdfViewerNavigator1 = new Telerik.WinControls.UI.RadPdfViewerNavigator();
            this.pdfXactReport = new Telerik.WinControls.UI.RadPdfViewer();
            ((System.ComponentModel.ISupportInitialize)(this.radPdfViewerNavigator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfXactReport)).BeginInit();
            this.SuspendLayout();
            // 
            // radPdfViewerNavigator1
            // 
            this.radPdfViewerNavigator1.AssociatedViewer = this.pdfXactReport;
            this.radPdfViewerNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radPdfViewerNavigator1.Location = new System.Drawing.Point(0, 0);
            this.radPdfViewerNavigator1.Name = "radPdfViewerNavigator1";
            this.radPdfViewerNavigator1.Size = new System.Drawing.Size(800, 38);
            this.radPdfViewerNavigator1.TabIndex = 0;
            // 
            // pdfXactReport
            // 
            this.pdfXactReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfXactReport.Location = new System.Drawing.Point(0, 38);
            this.pdfXactReport.Name = "pdfXactReport";
            this.pdfXactReport.Size = new System.Drawing.Size(800, 562);
            this.pdfXactReport.TabIndex = 1;
            // 
            // ResultsTransactionReport
            // 
            this.Controls.Add(this.pdfXactReport);
            this.Controls.Add(this.radPdfViewerNavigator1);
            this.Name = "ResultsTransactionReport";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.radPdfViewerNavigator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfXactReport)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
