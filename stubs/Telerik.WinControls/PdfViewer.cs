// Stands in for Telerik WinControls' PDF viewer, which is a renderer: the viewer holds the document
// it is given and shows its size, prints through a PrintDocument, and its navigator raises the
// events of its Save and Print buttons.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// No PDF content is drawn or printed: Print adds no page drawing to the PrintDocument it is
    /// given, unlike Telerik, which prints the document's pages.
    /// </summary>
    public class RadPrintDocument : PrintDocument
    {
        public object AssociatedObject { get; set; }
    }

    public class RadPdfViewer : Control, ISupportInitialize, IThemedControl
    {
        public string ThemeName { get; set; }
        public byte[] Document { get; private set; }

        public void LoadDocument(Stream stream)
        {
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            Document = copy.ToArray();
            Text = "PDF document, " + Document.Length + " bytes";
            Invalidate();
        }

        public void Print(bool showPrinterSettings, RadPrintDocument printDocument)
        {
            if (showPrinterSettings)
            {
                using (var dialog = new PrintDialog { Document = printDocument })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            printDocument.Print();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPdfViewerNavigator : FlowLayoutPanel, ISupportInitialize, IThemedControl
    {
        public RadPdfViewerNavigator()
        {
            Controls.Add(SaveButton);
            Controls.Add(PrintButton);
        }

        public string ThemeName { get; set; }
        /// <summary>
        /// Stored only; the buttons do nothing with the viewer, unlike Telerik.
        /// </summary>
        public RadPdfViewer AssociatedViewer { get; set; }
        public bool ShowPrintPreview { get; set; }
        public Button SaveButton { get; } = new Button { Text = "Save", AutoSize = true };
        public Button PrintButton { get; } = new Button { Text = "Print", AutoSize = true };
        public void BeginInit() { }
        public void EndInit() { }
    }
}
