// Stand-in for Telerik Documents' fixed document model (RadFixedDocument and its editor), called
// members only. Content is kept per page in DIPs (1/96 inch) and written by PdfFormatProvider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using ImageSource = Telerik.Windows.Documents.Fixed.Model.Resources.ImageSource;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedDocument
    {
        public PageCollection Pages { get; } = new PageCollection();
    }

    public class PageCollection : List<RadFixedPage>
    {
        public RadFixedPage AddPage()
        {
            var page = new RadFixedPage();
            Add(page);
            return page;
        }
    }

    public class RadFixedPage
    {
        /// <summary>Letter size in DIPs.</summary>
        public Size Size { get; set; } = new Size(816, 1056);
        internal List<Drawn> Content { get; } = new List<Drawn>();
    }

    /// <summary>One piece of page content at its position: a block, an image or a table.</summary>
    internal class Drawn
    {
        public Point At;
        public Size Size;
        public object Item;
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.ColorSpaces
{
    public abstract class ColorBase
    {
        public byte A { get; protected set; } = 255;
        public byte R { get; protected set; }
        public byte G { get; protected set; }
        public byte B { get; protected set; }
    }

    public class RgbColor : ColorBase
    {
        public RgbColor(byte r, byte g, byte b) { R = r; G = g; B = b; }
        internal RgbColor(byte a, byte r, byte g, byte b) : this(r, g, b) { A = a; }
    }

    public static class RgbColors
    {
        public static RgbColor White => new RgbColor(255, 255, 255);
        public static RgbColor Black => new RgbColor(0, 0, 0);
        public static RgbColor Transparent => new RgbColor(0, 255, 255, 255);
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Resources
{
    public enum ImageQuality { Low, Medium, High }

    /// <summary>An image held as PNG bytes.</summary>
    public class ImageSource
    {
        /// <summary>
        /// The quality argument is ignored and the image is always kept as lossless PNG, whereas
        /// Telerik's ImageQuality chooses how the image is compressed when the document is
        /// exported.
        /// </summary>
        public ImageSource(BitmapSource source, ImageQuality quality)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                Png = ms.ToArray();
            }
        }

        internal byte[] Png { get; }
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing.Flow
{
    public enum HorizontalAlignment { Left, Center, Right }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing
{
    public class Position
    {
        internal Point At;
        public void Translate(double x, double y) { At = new Point(x, y); }
    }

    public class GraphicProperties
    {
        public ColorBase FillColor { get; set; } = RgbColors.Black;
    }

    public class TextProperties
    {
        public double FontSize { get; set; } = 12;
        internal string Font = "Arial";
        internal bool Italic, Bold;

        /// <summary>
        /// Always returns true in this stub and keeps the family name without checking that the
        /// font can be used, whereas Telerik's TrySetFont returns false when it cannot use the
        /// font.
        /// </summary>
        public bool TrySetFont(FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight)
        {
            Font = fontFamily.Source;
            Italic = fontStyle != FontStyles.Normal;
            Bold = fontWeight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight();
            return true;
        }
    }

    /// <summary>Lines of text; InsertLineBreak starts a new line.</summary>
    public class Block
    {
        internal List<string> Lines { get; } = new List<string> { "" };
        public GraphicProperties GraphicProperties { get; } = new GraphicProperties();
        public TextProperties TextProperties { get; } = new TextProperties();
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public ColorBase BackgroundColor { get; set; }

        public void InsertText(string text) { Lines[Lines.Count - 1] += text; }
        public void InsertLineBreak() { Lines.Add(""); }
    }

    public class FixedContentEditor
    {
        private readonly RadFixedPage page;
        public FixedContentEditor(RadFixedPage page) { this.page = page; }
        public Position Position { get; } = new Position();

        public void DrawImage(ImageSource source, Size size) => Add(source, size);
        public void DrawBlock(Block block, Size size) => Add(block, size);
        public void DrawTable(Table table, double width) => Add(table, new Size(width, 0));

        private void Add(object item, Size size)
        {
            page.Content.Add(new Drawn { At = Position.At, Size = size, Item = item });
        }
    }
}

namespace Telerik.Windows.Documents.Fixed.Model.Editing.Tables
{
    public class Border
    {
        public Border(double thickness, ColorBase color) { Thickness = thickness; Color = color; }
        public double Thickness { get; }
        public ColorBase Color { get; }
    }

    public class TableCellBorders
    {
        public TableCellBorders(Border left, Border top, Border right, Border bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public Border Left { get; }
        public Border Top { get; }
        public Border Right { get; }
        public Border Bottom { get; }
    }

    public class CellProperties
    {
        public TableCellBorders Borders { get; set; }
        public Thickness Padding { get; set; }
    }

    public class Table
    {
        public CellProperties DefaultCellProperties { get; } = new CellProperties();
        public TableRowCollection Rows { get; } = new TableRowCollection();
    }

    public class TableRowCollection : List<TableRow>
    {
        public TableRow AddTableRow() { var r = new TableRow(); Add(r); return r; }
    }

    public class TableRow
    {
        public TableCellCollection Cells { get; } = new TableCellCollection();
    }

    public class TableCellCollection : List<TableCell>
    {
        public TableCell AddTableCell() { var c = new TableCell(); Add(c); return c; }
    }

    public class TableCell
    {
        public BlockCollection Blocks { get; } = new BlockCollection();
        public ColorBase Background { get; set; }
        public double PreferredWidth { get; set; }
    }

    public class BlockCollection : List<Block>
    {
        public Block AddBlock() { var b = new Block(); Add(b); return b; }
    }
}
