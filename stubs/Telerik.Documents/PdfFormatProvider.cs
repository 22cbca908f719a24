// Stand-in for Telerik Documents' PDF format provider: writes the fixed document model to PDF
// through PDFsharp (served, MIT). Page content is in DIPs and is scaled to points.
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using Telerik.Windows.Documents.Fixed.Model.Resources;

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export
{
    public enum PdfComplianceLevel { None, PdfA1B, PdfA2B, PdfA3B }

    public class PdfExportSettings
    {
        public bool IsEncrypted { get; set; }
        public string UserPassword { get; set; }
        public PdfComplianceLevel ComplianceLevel { get; set; }
    }
}

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        public PdfExportSettings ExportSettings { get; set; } = new PdfExportSettings();

        public void Export(RadFixedDocument document, Stream output)
        {
            PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            var pdf = new PdfDocument();
            foreach (var page in document.Pages)
            {
                var p = pdf.AddPage();
                p.Width = XUnit.FromPoint(page.Size.Width * 0.75);
                p.Height = XUnit.FromPoint(page.Size.Height * 0.75);
                using (var g = XGraphics.FromPdfPage(p))
                {
                    g.ScaleTransform(0.75);
                    foreach (var d in page.Content)
                    {
                        if (d.Item is Block block)
                            DrawBlock(g, block, d.At.X, d.At.Y, d.Size.Width, d.Size.Height);
                        else if (d.Item is ImageSource image)
                            using (var img = XImage.FromStream(new MemoryStream(image.Png)))
                                g.DrawImage(img, d.At.X, d.At.Y, d.Size.Width, d.Size.Height);
                        else if (d.Item is Table table)
                            DrawTable(g, table, d.At.X, d.At.Y, d.Size.Width);
                    }
                }
            }
            // ComplianceLevel is never read, so no PDF/A output results whatever it is set to,
            // unlike Telerik's provider.
            if (ExportSettings.IsEncrypted)
                pdf.SecuritySettings.UserPassword = ExportSettings.UserPassword;
            pdf.Save(output, false);
        }

        static XColor Color(ColorBase c) => XColor.FromArgb(c.A, c.R, c.G, c.B);

        static XFont Font(Block b) => new XFont(b.TextProperties.Font, b.TextProperties.FontSize,
            (b.TextProperties.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (b.TextProperties.Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular));

        static double LineHeight(Block b) => b.TextProperties.FontSize * 1.2;

        static void DrawBlock(XGraphics g, Block b, double x, double y, double width, double height)
        {
            if (b.BackgroundColor != null && b.BackgroundColor.A != 0)
                g.DrawRectangle(new XSolidBrush(Color(b.BackgroundColor)), x, y, width, height);
            var font = Font(b);
            // Only Center is mapped, so a Right block is drawn left-aligned here; Telerik
            // right-aligns such a block.
            var format = b.HorizontalAlignment == HorizontalAlignment.Center ? XStringFormats.TopCenter : XStringFormats.TopLeft;
            var brush = new XSolidBrush(Color(b.GraphicProperties.FillColor));
            foreach (var line in b.Lines)
            {
                // Lines are never wrapped to the width here, unlike Telerik's block layout, which
                // breaks text to fit the size it is given.
                g.DrawString(line, font, brush, new XRect(x, y, width, LineHeight(b)), format);
                y += LineHeight(b);
            }
        }

        /// <summary>Cells without a preferred width share what the others leave of the table width.</summary>
        static void DrawTable(XGraphics g, Table t, double x, double y, double width)
        {
            var props = t.DefaultCellProperties;
            var first = t.Rows.FirstOrDefault();
            if (first == null) return;
            int free = first.Cells.Count(c => c.PreferredWidth <= 0);
            double rest = width - first.Cells.Sum(c => c.PreferredWidth);
            var widths = first.Cells.Select(c => c.PreferredWidth > 0 ? c.PreferredWidth : rest / System.Math.Max(free, 1)).ToArray();
            // All four sides use the top border's color and thickness here, whereas Telerik draws
            // each side with its own border.
            var pen = props.Borders == null ? null : new XPen(Color(props.Borders.Top.Color), props.Borders.Top.Thickness);
            foreach (var row in t.Rows)
            {
                double h = row.Cells.Max(c => c.Blocks.Sum(b => b.Lines.Count * LineHeight(b))) + props.Padding.Top + props.Padding.Bottom;
                double cx = x;
                for (int i = 0; i < row.Cells.Count && i < widths.Length; i++)
                {
                    var cell = row.Cells[i];
                    if (cell.Background != null)
                        g.DrawRectangle(new XSolidBrush(Color(cell.Background)), cx, y, widths[i], h);
                    if (pen != null)
                        g.DrawRectangle(pen, cx, y, widths[i], h);
                    double by = y + props.Padding.Top;
                    foreach (var b in cell.Blocks)
                    {
                        DrawBlock(g, b, cx + props.Padding.Left, by, widths[i] - props.Padding.Left - props.Padding.Right, 0);
                        by += b.Lines.Count * LineHeight(b);
                    }
                    cx += widths[i];
                }
                y += h;
            }
        }
    }
}
