/*
 * Builds a multi-section PDF transaction report for the document currently held by Program.ENGINE
 * and returns it as a RadFixedDocument. GeneratePDF lays the report out from top to bottom. It
 * draws a status-coloured header with document details, then an Images section, then Biographic
 * Information, then an Alerts table. Vertical positions combine a row counter, at
 * defaultLineHeight pixels per row through VP, with a pixel offset that each section returns for
 * the next one. AddImages sets IMG_WIDTH and IMG_HEIGHT, which ScaleImage uses when no size is
 * passed, so image scaling depends on that call running first. Alerts that do not fit on the first
 * page move to a second page with a repeated header, and footers are written last, once the page
 * count is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using Telerik.Windows.Documents.Fixed.Model.Resources;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using Bitmap = System.Drawing.Bitmap;
using FontFamily = System.Windows.Media.FontFamily;
using HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment;
using Size = System.Windows.Size;

namespace DaldaLor.Code.Documents
{
    public class TransactionReport : IDisposable
    {
        /// <summary>
        /// Default box for ScaleImage. Both stay 0 until AddImages picks the thin or base size from
        /// how many images are selected.
        /// </summary>
        int IMG_WIDTH;
        int IMG_HEIGHT;

        /// <summary>
        /// Usable drawing width: the page width minus the bar indent on both sides. Every DrawBlock
        /// call and the image row-wrapping and centering use it.
        /// </summary>
        readonly double ROW_WIDTH;

        private RadFixedDocument document;
        private RadFixedPage page;
        private bool disposedValue;

        /// <summary>
        /// Frees the GDI bitmap handle that Img gets from Bitmap.GetHbitmap, which the garbage
        /// collector does not release.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Overall result, read once in the constructor. It picks the header bar colour and the
        /// "Document Result" line.
        /// </summary>
        PalidinAuthResult RESULT { get; set; }

        /// <summary>
        /// Separate verification result, also read once in the constructor. The report shows it
        /// only when it is not Skipped and the enterprise check applies.
        /// </summary>
        PalidinAuthResult DMVRESULT { get; set; } = PalidinAuthResult.Skipped;


        /// <summary>
        /// Indent and row height for the full-width coloured bars (header and section dividers);
        /// the header bar uses twice this height.
        /// </summary>
        readonly int defaultLeftIndentBar = 50;
        readonly int defaultLineHeightBar = 25;


        /// <summary>
        /// Indent and row height for ordinary text rows. VP multiplies row numbers by
        /// defaultLineHeight, so one row is 18 pixels.
        /// </summary>
        readonly int defaultLeftIndent = 75;
        readonly int defaultLineHeight = 18;


        readonly int textSizeHeader = 28;
        readonly int textSizeSectionTitle = 20;
        readonly int textSizeBody = 16;

        /// <summary>
        /// Image box used when more than four images are selected, so more of them fit on a row.
        /// </summary>
        readonly int IMG_WIDTH_THIN = 230;
        readonly int IMG_HEIGHT_THIN = 230;

        readonly int IMG_WIDTH_BASE = 300;
        readonly int IMG_HEIGHT_BASE = 230;

        /// <summary>
        /// Lowest Y the first-page alerts table may reach before alerts spill onto a second page.
        /// </summary>
        readonly int MAX_PAGE_HEIGHT = 964;

        /// <summary>
        /// Each pair holds a background colour in Item1 and the text colour in Item2 (always
        /// white). StatusColor chooses the pair from a result value.
        /// </summary>
        readonly Tuple<RgbColor, RgbColor> colors_FAILED = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_FAILED, RgbColors.White);
        readonly Tuple<RgbColor, RgbColor> colors_ATTENTION = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_ATTENTION, RgbColors.White);
        readonly Tuple<RgbColor, RgbColor> colors_SUCCESS = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_SUCCESS, RgbColors.White);
        readonly Tuple<RgbColor, RgbColor> colors_UNKNOWN = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_UNKNOWN, RgbColors.White);
        /// <summary>
        /// Background of the "Images", "Biographic Information" and "Alerts" divider bars, which
        /// use black text.
        /// </summary>
        readonly RgbColor color_DIVIDER = new RgbColor(244, 194, 66);

        /// <summary>
        /// Captures both results and creates the document with its first page. ROW_WIDTH must be
        /// computed here because it is readonly and depends on the page size.
        /// </summary>
        public TransactionReport()
        {
            RESULT = Program.ENGINE.GetOverriddenResult().OverrideResult;
            DMVRESULT = EnterpriseInfo.AAMVAScanResult;

            document = new RadFixedDocument();
            page = document.Pages.AddPage();
            ROW_WIDTH = page.Size.Width - (defaultLeftIndentBar * 2);

        }
        /// <summary>
        /// Placement of one image for AddImages. The first pass fills the row index, origin and
        /// scaled size, and the centering pass then reads them back to draw each row.
        /// </summary>
        class ImagePlot
        {
            public ImageSource Image { get; set; }
            public int Row { get; set; }
            public int X_orig { get; set; }
            public int Y_orig { get; set; }
            public int X_fin { get; set; }
            public int Y_fin { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }
        }

        /// <summary>
        /// Draws the report title bar at row secrow, followed by the document info block. It
        /// returns the next free row, so callers can continue below it; GeneratePDF uses this for
        /// the first page and again for the overflow alerts page.
        /// </summary>
        private int AddHeadersToPage(FixedContentEditor currEditor, int secrow)
        {

            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, 0));

            // The title bar is two bar-heights tall and coloured by the overall result, which is
            // why secrow then advances by two rows.
            DrawBlock(currEditor, StatusColor(RESULT).Item1, StatusColor(RESULT).Item2, "Document Transaction Report", true, textSizeHeader, defaultLineHeightBar * 2, true, System.Windows.FontWeights.Bold);
            secrow = secrow + 2;

            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, 0));

            secrow = AddDocumentInfo(currEditor, secrow);

            return secrow;
        }
        /// <summary>
        /// Writes the footer line with the current date and time and "page X of Y" at a fixed Y of
        /// 999. An empty header with a gap of 0 places the text at the left indent.
        /// </summary>
        private void SetPageFooter(FixedContentEditor currEditor, int pageno, int maxPageno)
        {
            String footerText = string.Format("PALIDIN Transaction Report - {0} {1}  page {2} of {3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), pageno, maxPageno);
            PlaceTextWithHeader(currEditor, "", footerText, defaultLeftIndent, 999, 0);

        }
        /// <summary>
        /// Returns null when the engine holds no document. Otherwise it lays out all sections on
        /// page one and, if needed, a second page for the remaining alerts. Positions combine
        /// secrow (rows) with offsetBase (pixels): after images and biographic info, secrow resets
        /// to 0 and the pixel offset returned by each section carries the vertical position
        /// forward.
        /// </summary>
        public RadFixedDocument GeneratePDF()
        {
            if (Program.ENGINE.HasDocument() == false)
            {
                return null;
            }

            int offsetBase = 0;

            int secrow = 1;
            FixedContentEditor currEditor = new FixedContentEditor(this.page);

            secrow = AddHeadersToPage(currEditor, secrow);

            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, offsetBase));

            DrawBlock(currEditor, color_DIVIDER, RgbColors.Black, "Images", true, textSizeSectionTitle, defaultLineHeightBar, true, System.Windows.FontWeights.Bold);

            secrow++;
            secrow++;

            // AddImages returns an absolute pixel Y rather than a row, so secrow is zeroed next
            // and offsetBase carries the position.
            offsetBase = AddImages(currEditor, secrow);

            secrow = 0;

            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, offsetBase));

            DrawBlock(currEditor, color_DIVIDER, RgbColors.Black, "Biographic Information", true, textSizeSectionTitle, defaultLineHeightBar, true, System.Windows.FontWeights.Bold);

            secrow++;
            secrow++;

            offsetBase = AddBiographicInfo(currEditor, secrow, offsetBase);
            secrow = 0;

            secrow++;

            // The Alerts bar is raised half a row (9 pixels) to tighten the gap after the
            // biographic block.
            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, offsetBase) - (defaultLineHeight / 2));

            DrawBlock(currEditor, color_DIVIDER, RgbColors.Black, "Alerts", true, textSizeSectionTitle, defaultLineHeightBar, true, System.Windows.FontWeights.Bold);

            secrow++;

            // Draws header and value blocks with empty text and transparent backgrounds at the
            // alerts position, so nothing visible is added.
            PlaceTextWithHeader(currEditor, "", "", defaultLeftIndent - 20, VP(secrow, offsetBase), 450, true, null, null, true, false);

            // Total page count for the footers. It becomes 2 only when alerts overflow.
            var pageMax = 1;
            //Create Table for Alerts
            var attentionPrinted = RuleOverrideResultAlerts.AlertResultsList;
            if (attentionPrinted.Any())
            {
                var attentionsFirstPage = new List<AlertsResultModel>();
                var newListAfterSeeLines = new List<AlertsResultModel>();

                var tableTop = VP(secrow, offsetBase);
                // Estimates the table height as about 26 pixels per row, counting the header row
                // as one extra. For example, with tableTop 700 and 15 alerts, 700 + 16 × 26 = 1116
                // exceeds 964, so the list is split.
                if (tableTop + (attentionPrinted.Count + 1) * 26 > MAX_PAGE_HEIGHT)
                {
                    // Integer arithmetic: (964 - 700) / 2 / 18 = 7 alerts stay on page one and the
                    // rest go to page two. If tableTop is already past 964, aux is negative: Take
                    // then yields nothing and Skip yields every alert, so the whole list moves to
                    // page two.
                    var aux = (MAX_PAGE_HEIGHT - tableTop) / 2 / defaultLineHeight;

                    attentionsFirstPage.AddRange(attentionPrinted.Take(aux));
                    newListAfterSeeLines.AddRange(attentionPrinted.Skip(aux));
                }
                else
                {
                    attentionsFirstPage.AddRange(attentionPrinted);
                }

                secrow++;

                // The table is drawn even when attentionsFirstPage is empty, in which case only
                // the header row appears.
                CreateTable2(currEditor, attentionsFirstPage, defaultLeftIndent - 20, VP(secrow, offsetBase));

                if (newListAfterSeeLines.Any())
                {
                    pageMax = 2;

                    secrow++;

                    currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow, offsetBase));

                    // The second page gets its own editor. All remaining alerts go there in one
                    // table, and the list is not split again.
                    var newPageAlert = document.Pages.AddPage();

                    FixedContentEditor currEditorAlerts = new FixedContentEditor(newPageAlert);

                    secrow = 1;
                    // Page two repeats the title bar and document info before its Alerts section,
                    // starting from row 1 with no pixel offset.
                    secrow = AddHeadersToPage(currEditorAlerts, secrow);
                    offsetBase = 0;
                    secrow = secrow + 1;

                    currEditorAlerts.Position.Translate(defaultLeftIndentBar, VP(secrow, offsetBase) - (defaultLineHeight / 2));
                    DrawBlock(currEditorAlerts, color_DIVIDER, RgbColors.Black, "Alerts", true, textSizeSectionTitle, defaultLineHeightBar, true, System.Windows.FontWeights.Bold);
                    secrow = secrow + 1;

                    PlaceTextWithHeader(currEditorAlerts, "", "", defaultLeftIndent - 20, VP(secrow, offsetBase), 400, true, null, null, true, false);

                    secrow = secrow + 1;

                    CreateTable2(currEditorAlerts, newListAfterSeeLines, defaultLeftIndent - 20, VP(secrow, offsetBase));
                    
                    secrow = secrow + 1;
                    // Page two's footer can be written straight away, since pageMax is already 2
                    // here.
                    SetPageFooter(currEditorAlerts, 2, pageMax);
                }
            }
            // Page one's footer is written last because "page 1 of N" needs pageMax, which is only
            // known after the alert split.
            SetPageFooter(currEditor, 1, pageMax);
            return document;
        }


        /// <summary>
        /// Splits text into pieces of at most maxLength characters, breaking at the last space in
        /// each window and dropping that space. Null or empty input gives an empty list. For "aaa
        /// bbb ccc" with a maxLength of 5, the result is "aaa", "bbb", "ccc".
        /// </summary>
        public static List<string> SplitByLengthWithoutCuttingWords(string str, int maxLength)
        {
            List<string> values = new List<string>();

            if (!string.IsNullOrEmpty(str))
            {
                var startIndex = 0;
                if (str.Length <= maxLength)
                {
                    values.Add(str);
                    return values;
                }

                while (startIndex < str.Length)
                {
                    int endIndex = startIndex + maxLength > str.Length ? str.Length : startIndex + maxLength;
                    // Searches backward from endIndex - 1 through the current window only, so a
                    // space before startIndex is never found.
                    int i = str.LastIndexOf(' ', endIndex - 1, endIndex - startIndex);
                    // When the window has no space, or the rest already fits, the whole remainder
                    // is taken as the last piece. That piece can be longer than maxLength when a
                    // single word is.
                    if (i == -1 || str.Length - startIndex <= maxLength)
                    {
                        values.Add(str.Substring(startIndex));
                        break;
                    }
                    else
                        values.Add(str.Substring(startIndex, i - startIndex));

                    startIndex = i + 1;
                }
                return values;
            }

            return values;
        }
        /// <summary>
        /// Like SplitByLengthWithoutCuttingWords, except that a window without a space is cut hard
        /// at maxLength. For "abcdefgh ij" with a maxLength of 5, the result is "abcde", "fgh",
        /// "ij".
        /// </summary>
        public static List<string> SplitByLengthWithoutCuttingWords2(string str, int maxLength)
        {
            List<string> values = new List<string>();

            if (!string.IsNullOrEmpty(str))
            {
                var startIndex = 0;
                if (str.Length <= maxLength)
                {
                    values.Add(str);
                    return values;
                }

                while (startIndex < str.Length)
                {
                    int endIndex = startIndex + maxLength > str.Length ? str.Length : startIndex + maxLength;
                    int i = str.LastIndexOf(' ', endIndex - 1, endIndex - startIndex);
                    // A value of -1 (no space found) also satisfies this test, so both cases cut
                    // at endIndex and move on without consuming a character.
                    if (i < startIndex)
                    {
                        values.Add(str.Substring(startIndex, endIndex - startIndex));
                        startIndex = endIndex;
                        continue;
                    }
                    values.Add(str.Substring(startIndex, i - startIndex));

                    startIndex = i + 1;

                }
                return values;
            }
            return values;
        }

        /// <summary>
        /// Estimates printed lines for a list of alerts by splitting each description at 60
        /// characters on word boundaries. An alert with a null or empty description adds 0.
        /// </summary>
        public int SeeLinesPerAttention(List<AlertsResultModel> attentions)
        {

            int lines = 0;


            foreach (var att in attentions)
            {

                var dtTest = SplitByLengthWithoutCuttingWords(att.Description, 60);
                var val = dtTest.Count;
                lines = lines + val;
            }

            return lines;
        }

        /// <summary>
        /// Builds the report file name from the configured naming elements with a ".pdf" suffix. It
        /// throws ApplicationException when no elements are configured.
        /// </summary>
        public string CalculatedReportFileName
        {
            get {
                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                {
                    throw new ApplicationException("No Transaction Report naming convention defined.");
                }

                return DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, ".pdf");
            }
            
        }


        /// <summary>
        /// Same naming rule as CalculatedReportFileName, but with a "_Redacted.pdf" suffix, and the
        /// same exception when nothing is configured.
        /// </summary>
        public string CalculatedReportFileNameCensored
        {
            get {
                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                {
                    throw new ApplicationException("No Transaction Report naming convention defined.");
                }

                return DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, "_Redacted.pdf");
            }

        }


        /// <summary>
        /// Fits a bitmap into a box while keeping its aspect ratio, and truncates the result to
        /// whole pixels. Without overrides, the box is IMG_WIDTH × IMG_HEIGHT as set by AddImages.
        /// A 1200×800 image in a 300-wide box scales by 4 to 300×200, and a 600×900 image in a
        /// 230-high box becomes 153×230.
        /// </summary>
        private Tuple<int, int> ScaleImage(BasicImage img, int? wOvd = null, int? hOvd = null)
        {
            double w = 0, h = 0;

            double height = hOvd ?? IMG_HEIGHT;
            double width = wOvd ?? IMG_WIDTH;

            // Landscape images are fitted to the width and everything else to the height. Square
            // images go to the height branch.
            if(img.Bmp.Size.Width > img.Bmp.Size.Height)
            {
                var scale = img.Bmp.Size.Width / width;

                w = width;
                h = img.Bmp.Size.Height / scale;
            } else
            {
                var scale = img.Bmp.Size.Height / height;

                w = img.Bmp.Size.Width / scale;
                h = height;
            }

            return new Tuple<int, int>((int)w, (int)h);
        }


        /// <summary>
        /// Draws the optional portrait on the left and two columns of labelled fields to its right,
        /// starting at row row below offsetBase. It returns the pixel Y just below whichever is
        /// taller, the 140-pixel portrait area or the text rows. Each field shows an empty value
        /// when its report flag is off.
        /// </summary>
        int AddBiographicInfo(FixedContentEditor e, int row, int offsetBase)
        {
            int requestedRow = row;

            e.Position.Translate(defaultLeftIndentBar, VP(row, offsetBase));

            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.PortraitImage))
            {
                BasicImage portraitImage = null;
                if (Program.ENGINE.IsUSMilitaryId())
                {
                    portraitImage = new BasicImage(GetEmbeddedResource("Resources.military_id_text.png"), "White", "Front");
                }
                else
                {
                    portraitImage = Program.ENGINE.PortraitImage();
                }

                var portraitBMP = portraitImage.Bmp;

                // Any failure while converting or drawing the portrait is caught, so the text
                // fields are still drawn without the image.
                try {
                    ImageSource source;
                    
                    this.Img(portraitImage.Bmp, out source);

                    // Fits the portrait into a 140×140 box. The text column starts 140 pixels
                    // right of the left indent to leave room for it.
                    var dims = ScaleImage(portraitImage, 140 /* Max constraints */, 140);

                    e.DrawImage(source, new Size(dims.Item1, dims.Item2));
                }
                catch(Exception) { }
            }

            // The left text column is at X 215 and the right column is 400 pixels further, at 615.
            // Each label is followed by its value 100 pixels to the right.
            int offsetX = defaultLeftIndent + 140;

            PlaceTextWithHeader(e, "Name:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.Fullname) ? DOCGetFieldValue("Full Name", EnumUVFields.Fullname) : string.Empty, offsetX, VP(row, offsetBase), 100, false, null, null, true);
            PlaceTextWithHeader(e, "Height:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HeightAndWeight)  ? DOCGetFieldValue("Height", EnumUVFields.HeightAndWeight) : string.Empty, offsetX + 400, VP(row, offsetBase), 100, false, null, null, true);

            row++;

            PlaceTextWithHeader(e, "Birth Date:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth)    ? DOCGetFieldValueDateString("Birth Date", EnumUVFields.DateOfBirth) : string.Empty, offsetX, VP(row, offsetBase), 100, false, null, null, true);
            PlaceTextWithHeader(e, "Weight:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HeightAndWeight) ? DOCGetFieldValue("Weight", EnumUVFields.HeightAndWeight) : string.Empty, offsetX + 400, VP(row, offsetBase), 100, false, null, null, true);

            row++;

            PlaceTextWithHeader(e, "Age:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth)          ? DOCGetAgeString()                                  : string.Empty, offsetX, VP(row, offsetBase), 100, false, null, null, true);
            PlaceTextWithHeader(e, "Hair Color:",SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HairAndEye)       ? DOCGetFieldValue("Hair Color", EnumUVFields.HairAndEye) : string.Empty, offsetX + 400, VP(row, offsetBase), 100, false, null, null, true);

            row++;

            PlaceTextWithHeader(e, "Gender:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.Sex)              ? DOCGetFieldValue("Sex", EnumUVFields.Sex) :  string.Empty, offsetX, VP(row, offsetBase), 100, false, null, null, true);
            PlaceTextWithHeader(e, "Eye Color:", SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HairAndEye)      ? DOCGetFieldValue("Eye Color", EnumUVFields.HairAndEye) : string.Empty, offsetX + 400, VP(row, offsetBase), 100, false, null, null, true);


            // When the address flag is on, up to two address lines are added below the four fixed
            // rows, each taking a row.
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.Address))
            {
                row++;

                var address1 = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressLine1);
                var address2_city = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressCity);
                var address2_state = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressState);
                var address2_postal = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressPostalCode);
                var address2 = address2_city + " " + address2_state + " " + address2_postal;

                string addr = address1 ?? "";

                if (!string.IsNullOrEmpty(addr))
                {
                    string customAddr1 = addr;
                    string customAddr2 = address2;

                    // If line one contains a U+2028 line separator, the text before it becomes the
                    // first printed line and the text after it replaces the city/state/postal
                    // line.
                    int splitAt = addr.IndexOf("\u2028");
                    if (splitAt >= 0)
                    {
                        customAddr1 = addr.Substring(0, splitAt);
                        customAddr2 = addr.Substring(splitAt + 1);
                    }

                    PlaceTextWithHeader(e, "Address:", customAddr1, offsetX, VP(row, offsetBase), 100, false, null, null, true);

                    row++;

                    // The assembled "city state postal" line is at least two spaces, so it counts
                    // as whitespace and is skipped when all three parts are empty.
                    if (!string.IsNullOrWhiteSpace(customAddr2))
                    {
                        PlaceTextWithHeader(e, "", customAddr2, offsetX, VP(row, offsetBase), 100, false, null, null, true);
                        row++;
                    }
                }
            }

            // For example, with offsetBase 500, requestedRow 2 and no address, row ends at 5.
            // portraitBottom is 500 + 140 + 36 = 676 and textBottom is 500 + 4 × 18 = 572, so 676
            // is returned. The portrait allowance is counted whether or not a portrait was drawn.
            int portraitBottom = offsetBase + 140 + requestedRow * defaultLineHeight;
            int textBottom = offsetBase + (row - requestedRow + 1) * defaultLineHeight;

            return Math.Max(portraitBottom, textBottom);
        }

        /// <summary>
        /// Reads a named field, or returns an empty string when the report flag f is off.
        /// </summary>
        string DOCGetFieldValue(string n, EnumUVFields f)
        {
            if (!SettingsManager.SETTINGS.SelectedReportFields.HasFlag(f))
                return string.Empty;

            return Program.ENGINE.GetFieldValue(n);
        }

        /// <summary>
        /// Returns the field's date in short date form. It returns empty when flag f is off, and
        /// null when the engine has no date for it.
        /// </summary>
        string DOCGetFieldValueDateString(string n, EnumUVFields f)
        {
            if (!SettingsManager.SETTINGS.SelectedReportFields.HasFlag(f))
                return string.Empty;

            var val = Program.ENGINE.GetFieldValueDate(n);
            return val?.ToShortDateString();
 
        }

        /// <summary>
        /// Returns "N years" from the date of birth, or an empty string when the flag is off or no
        /// date exists.
        /// </summary>
        string DOCGetAgeString()
        {
            if (!SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth))
                return string.Empty;

            

            var val = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.DateOfBirth);
            if (val != null)
                return string.Format("{0} years", val.Value.Age());

            return string.Empty;
        }

        /// <summary>
        /// Writes the document detail lines from row row onward and returns the next free row. This
        /// includes a two-row gap at the end, which separates this block from the next section. Y
        /// positions here are plain row × 18 with no pixel offset.
        /// </summary>
        int AddDocumentInfo(FixedContentEditor e, int row)
        {
            string user = "<windows user>";
            using (WindowsIdentity wi = WindowsIdentity.GetCurrent())
            {
                user = wi.Name;
            }

            // Requires a transaction date: reading .Value on a missing date throws
            // InvalidOperationException.
            PlaceTextWithHeader(e, "Capture Date / Operator:", Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).Value.ToShortDateString() + "  " + Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).Value.ToShortTimeString() + "   " + user, defaultLeftIndent, defaultLineHeight * row, 200);
            row++;

            PlaceTextWithHeader(e, "Document Type:", Program.ENGINE.GetFullDocumentTypeString() + ")", defaultLeftIndent, defaultLineHeight * row, 200);
            row++;

         

            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DocumentNumber))
            {
                PlaceTextWithHeader(e, "Document Number:", Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber), defaultLeftIndent, defaultLineHeight * row, 200);
                row++;
                PlaceTextWithHeader(e, "Identification Number:", Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCodeDD), defaultLeftIndent, defaultLineHeight * row, 200);
            } else
            {
                PlaceTextWithHeader(e, "Document Number:", string.Empty, defaultLeftIndent, defaultLineHeight * row, 200);
                row++;
                PlaceTextWithHeader(e, "Identification Number:", string.Empty, defaultLeftIndent, defaultLineHeight * row, 200);
            }
            row++;

            // Both the issue date and the expiration date are gated by the ExpirationDate flag. A
            // missing date prints null, which DrawBlock treats as no text.
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.ExpirationDate))
                PlaceTextWithHeader(e, "Issue Date:", Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate)?.ToShortDateString(), defaultLeftIndent, defaultLineHeight * row, 200);
            else
                PlaceTextWithHeader(e, "Issue Date:", string.Empty, defaultLeftIndent, defaultLineHeight * row, 200);

            row++;

            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.ExpirationDate))
                PlaceTextWithHeader(e, "Expiration Date:", Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate)?.ToShortDateString(), defaultLeftIndent, defaultLineHeight * row, 200);
            else
                PlaceTextWithHeader(e, "Expiration Date:", string.Empty, defaultLeftIndent, defaultLineHeight * row, 200);

            // Each custom answer marked for the report adds a row, printed in italics.
            foreach (CustomFieldAnswer answer in Program.CustomFieldAnswers)
            {
                if (answer.DisplayOnReport)
                {
                    row++;
                    PlaceTextWithHeader(e, answer.FieldName + ":", answer.FieldAnswer, defaultLeftIndent, defaultLineHeight * row, 200, false, null, null, true, true);
                }
            }


            row++;
            PlaceTextWithHeader(e, "Document Locator#:", Program.ENGINE.GetOverriddenResult().DocumentLocator, defaultLeftIndent, defaultLineHeight * row, 200);

            row++;
            // The result is printed bold at header size. Caution prints in black; other results
            // use the background colour of their status pair.
            PlaceTextWithHeader(e, "Document Result:", RESULT.ToString(), defaultLeftIndent, defaultLineHeight * row, 200, true, RESULT == PalidinAuthResult.Caution? RgbColors.Black : this.StatusColor(RESULT).Item1, textSizeHeader);


            // The verification line appears only when a result exists and both the enterprise
            // tenant and the check are enabled. It leaves one blank row above it.
            if (DMVRESULT != PalidinAuthResult.Skipped && TenantDetailsManager.IsEnterprise && EnterpriseInfo.DMVCheckEnabled)
            {
                row++;
                row++;

                PlaceTextWithHeader(e, "DMV Verification Result:", DMVRESULT.ToString(), defaultLeftIndent, defaultLineHeight * row, 200, true, RESULT == PalidinAuthResult.Caution ? RgbColors.Black : this.StatusColor(DMVRESULT).Item1, textSizeHeader);

            }

            // Two blank rows separate this block from the next section.
            row++;
            row++;

            return row;
        }

        /// <summary>
        /// Lays out the selected document images in wrapped rows starting at pixel Y row × 18. Each
        /// row is centered within ROW_WIDTH, and the pixel Y below the last row plus padding is
        /// returned. It also sets IMG_WIDTH and IMG_HEIGHT, which ScaleImage uses for every image
        /// here. With no images, it returns row × 18 + 10.
        /// </summary>
        int AddImages(FixedContentEditor e, int row)
        {
            var calcBaseRow = defaultLineHeight * row;
            var padding = 10;
            var activeRow = 0;
            var currX = 0;
            var imgCount = 0;
            List<BasicImage> allImages = null;

            // Military IDs show a single embedded placeholder image instead of the captured
            // images.
            if (Program.ENGINE.IsUSMilitaryId())
            {
                var militaryIdImage = GetEmbeddedResource("Resources.military_id_text.png");

                allImages = new List<BasicImage>()
                {
                    new BasicImage(militaryIdImage, "White", "Front")
                };
            } else {
                allImages = Program.ENGINE.GetAllDocumentImages(false).ToList();
            }

            var imagesToPlot = new List<ImagePlot>();
            var currMaxHeight = 0;
            var currRow = 0;
            var tempImgCount = 0;

            // Counts the images the settings allow, including any whose bitmap is null. The count
            // decides the box size: more than four selects the thinner 230×230 box instead of
            // 300×230.
            foreach (BasicImage img in allImages)
            {
                if (img.IsFrontWhite)
                {
                    if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.IDFrontImage))
                        tempImgCount++;
                }
                else
                {
                    if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.OtherImages))
                        tempImgCount++;
                }
            }

            // The size must be chosen before the layout loop below calls ScaleImage, because
            // ScaleImage reads these fields.
            if (tempImgCount > 4)
            {
                IMG_HEIGHT = IMG_HEIGHT_THIN;
                IMG_WIDTH = IMG_WIDTH_THIN;
            }
            else
            {
                IMG_HEIGHT = IMG_HEIGHT_BASE;
                IMG_WIDTH = IMG_WIDTH_BASE;
            }

            // Skips images without a bitmap and orders the rest by Side and then Lighting, both
            // descending. This order decides the order of images from left to right and row to
            // row.
            foreach (BasicImage img in allImages.Where(i => i.Bmp != null).OrderByDescending(i => i.Side).ThenByDescending(i => i.Lighting))
            {
                // Together, the two tests keep front-white images only when IDFrontImage is set,
                // and all other images only when OtherImages is set.
                if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.IDFrontImage) || !img.IsFrontWhite)
                {
                    if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.OtherImages) || img.IsFrontWhite)
                    {
                        ImageSource source;

                        if (Program.ENGINE.IsUSMilitaryId())
                        {
                            this.Img(img.Bmp, out source);
                        }
                        else
                        {
                            this.Img(img.BitmapWithCaptionV, out source);
                        }

                        var dims = ScaleImage(img);
                        var w = dims.Item1;
                        var h = dims.Item2;

                        // Wraps to a new row when the image would pass ROW_WIDTH. The new row
                        // starts below the tallest image of the previous row plus 10 pixels of
                        // padding. For example, after two 300-wide images currX is 620, so a third
                        // wraps whenever 920 exceeds ROW_WIDTH.
                        if (currX + w > ROW_WIDTH)
                        {
                            calcBaseRow = calcBaseRow + currMaxHeight + padding;

                            currMaxHeight = h;
                            activeRow = currRow = currRow + 1;
                            currX = 0;
                        }
                        else if (currMaxHeight < h)
                            currMaxHeight = h;



                        imagesToPlot.Add(new ImagePlot()
                        {
                            Image = source,
                            Row = activeRow,
                            X_orig = defaultLeftIndentBar + currX,
                            Y_orig = calcBaseRow,
                            Height = h,
                            Width = w
                        });

                        currX = currX + w + padding;
                        imgCount++;

                    }
                }
            }

            // Now we have everything loaded, draw them centered

            var r_center = 0;
            // Rows are numbered consecutively from 0, so the loop stops at the first row index
            // that has no images.
            var imgRow = imagesToPlot.Where(ip => ip.Row == r_center);

            while (imgRow.Any())
            {
                // A row's width is its image widths plus 10 pixels between neighbours. Half of the
                // leftover width is added to every X_orig, and X_orig already includes the left
                // indent, so the row is centered in the band from 50 to 50 + ROW_WIDTH. Two
                // 300-wide images give 610.
                var totalWidth = imgRow.Sum(i => i.Width) + ((imgRow.Count() - 1) * padding);
                var additive = (ROW_WIDTH - totalWidth) / 2;

                foreach(var img in imgRow)
                {
                    e.Position.Translate(img.X_orig + additive, img.Y_orig);
                    e.DrawImage(img.Image, new Size(img.Width, img.Height));
                }

                r_center++;
                imgRow = imagesToPlot.Where(ip => ip.Row == r_center);
            }


            // currMaxHeight holds the tallest image of the last row, so this is the bottom of the
            // image area plus padding.
            return calcBaseRow + currMaxHeight + padding;
        }

        /// <summary>
        /// Converts a GDI+ bitmap into a PDF image source by copying it through an HBITMAP into a
        /// WPF BitmapSource, stored at low image quality.
        /// </summary>
        void Img(System.Drawing.Bitmap bitmap, out ImageSource s)
        {
            // GetHbitmap creates an unmanaged GDI object. The finally block deletes it even when
            // the conversion throws.
            var handle = bitmap.GetHbitmap();
            try
            {
                BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                     handle,
                     IntPtr.Zero,
                    Int32Rect.Empty,
                     System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                s = new ImageSource(bs, ImageQuality.Low);
            }
            finally
            {
                DeleteObject(handle);
            }
        }

        /// <summary>
        /// Draws a label at (offsetX, offsetY) in body size, then its value overRideGap pixels to
        /// the right. textSizeOverride, textColor and allBold affect only the value. The label is
        /// italic only when headerBold is true, and both blocks have a transparent background.
        /// </summary>
        private void PlaceTextWithHeader(FixedContentEditor e, string header, string value, int offsetX, int offsetY, int overRideGap = 200, bool allBold = false, ColorBase textColor = null, int? textSizeOverride = null, bool headerBold = true, bool italics = false)
        {
            if (textSizeOverride == null)
                textSizeOverride = textSizeBody;

            e.Position.Translate(offsetX, offsetY);


            // Without headerBold, the label is drawn in normal weight and never italic, whatever
            // italics says.
            if (headerBold)
                DrawBlock(e, RgbColors.Transparent, RgbColors.Black, header, italics, textSizeBody, defaultLineHeight, false, FontWeights.Bold);
            else
                DrawBlock(e, RgbColors.Transparent, RgbColors.Black, header, false, textSizeBody, defaultLineHeight, false, FontWeights.Normal);

            // A gap of 0 puts the value over the label's position, which SetPageFooter uses with
            // an empty label.
            e.Position.Translate(offsetX + overRideGap, offsetY);

            if (!allBold)
                DrawBlock(e, RgbColors.Transparent, textColor ?? RgbColors.Black, value, italics, textSizeOverride.Value, defaultLineHeight, false, FontWeights.Normal);
            else
                DrawBlock(e, RgbColors.Transparent, textColor ?? RgbColors.Black, value, italics, textSizeOverride.Value, defaultLineHeight, false, FontWeights.Bold);


        }

        /// <summary>
        /// Same layout and styling rules as PlaceTextWithHeader, but each block is drawn through
        /// DrawBlockAlertsPdf with the given width passed along.
        /// </summary>
        private void PlaceTextWithHeaderAlertsPdf(FixedContentEditor e, string header, string value, int offsetX, int offsetY, double width, int overRideGap = 200, bool allBold = false, ColorBase textColor = null, int? textSizeOverride = null, bool headerBold = true, bool italics = false)
        {
            if (textSizeOverride == null)
                textSizeOverride = textSizeBody;

            e.Position.Translate(offsetX, offsetY);


            if (headerBold)
                DrawBlockAlertsPdf(e, RgbColors.Transparent, RgbColors.Black, header, italics, textSizeBody, defaultLineHeight, width, false, FontWeights.Bold);
            else
                DrawBlockAlertsPdf(e, RgbColors.Transparent, RgbColors.Black, header, false, textSizeBody, defaultLineHeight, width, false, FontWeights.Normal);

            e.Position.Translate(offsetX + overRideGap, offsetY);

            if (!allBold)
                DrawBlockAlertsPdf(e, RgbColors.Transparent, textColor ?? RgbColors.Black, value, italics, textSizeOverride.Value, defaultLineHeight, width, false, FontWeights.Normal);
            else
                DrawBlockAlertsPdf(e, RgbColors.Transparent, textColor ?? RgbColors.Black, value, italics, textSizeOverride.Value, defaultLineHeight, width, false, FontWeights.Bold);


        }

        /// <summary>
        /// Draws an alerts table at (offsetX, offsetY) with a grey header row (Type, Description,
        /// Result) and one row per alert. The table is laid out within an available width of 904.
        /// </summary>
        public void CreateTable2(FixedContentEditor e, List<AlertsResultModel> items, int offsetX, int offsetY)
        {
            var fce = e;

            fce.Position.Translate(offsetX, offsetY);
            var table = new Table();

            
            // Every cell gets a 1-point black border on all sides and 5 units of padding.
            var Border = new Border(1, new RgbColor(0, 0, 0));

            //Border Color-Size and padding
            table.DefaultCellProperties.Borders = new TableCellBorders(Border, Border, Border, Border);
            table.DefaultCellProperties.Padding = new Thickness(5);

            var headerrow = table.Rows.AddTableRow();

            //Setting Header Background and Column width
            var headerCell1 = headerrow.Cells.AddTableCell();
            headerCell1.Blocks.AddBlock().InsertText("Type");
            headerCell1.Background = new RgbColor(235, 236, 238);

            var headerCell2 = headerrow.Cells.AddTableCell();
            headerCell2.Blocks.AddBlock().InsertText("Description");
            // Only the Description column gets a preferred width. Type and Result size from their
            // content.
            headerCell2.PreferredWidth = 575;
            headerCell2.Background = new RgbColor(235, 236, 238);

            var headerCell3 = headerrow.Cells.AddTableCell();
            headerCell3.Blocks.AddBlock().InsertText("Result");
            headerCell3.Background = new RgbColor(235, 236, 238);

            //Adding Data to Table Rows
            foreach (var item in items)
            {
                var row = table.Rows.AddTableRow();
                var Type = row.Cells.AddTableCell().Blocks.AddBlock();
                Type.InsertText(item.AlertType);

                var Desc = row.Cells.AddTableCell().Blocks.AddBlock();

                if (!string.IsNullOrEmpty(item.Description))
                {
                    // Long descriptions are cut every 75 characters with line breaks between the
                    // pieces, and words may be split. A 160-character text gives pieces of 75, 75
                    // and 10 characters with two line breaks. A null or empty description leaves
                    // the cell empty.
                    if (item.Description.Length > 75)
                    {
                        for (int i = 0; i < item.Description.Length; i += 75)
                        {
                            string chunk = item.Description.Substring(i, Math.Min(75, item.Description.Length - i));
                            Desc.InsertText(chunk);

                            if (i + 75 < item.Description.Length)
                                Desc.InsertLineBreak();
                        }
                    } else
                    {
                        // Shorter descriptions are padded with spaces to 75 characters, so they
                        // take the same text length as a full line.
                        Desc.InsertText(item.Description + new string(' ', Math.Max(0, 75 - item.Description.Length)));
                    }
                    
                }


                var result = row.Cells.AddTableCell().Blocks.AddBlock();
                result.InsertText(item.Result.ToString());
            }

            fce.DrawTable(table, 904);
        }

       

        /// <summary>
        /// Converts a row number to a pixel Y under offset: VP(3, 100) = 100 + 3 × 18 = 154.
        /// </summary>
        private int VP(int currRow, int offset = 0)
        {
            return offset + (currRow * defaultLineHeight);
        }

        /// <summary>
        /// Draws one text block ROW_WIDTH wide and height tall at the editor's current position, in
        /// Calibri with the given style, weight and size. It is left-aligned unless center is set.
        /// fillColor paints the block background and textColor paints the glyphs.
        /// </summary>
        private void DrawBlock(FixedContentEditor e, ColorBase fillColor, ColorBase textColor, string title, bool italics, int size, double height, bool center, FontWeight weight)
        {
            var oblique = italics ? FontStyles.Italic : FontStyles.Normal;
            var block = new Block();
            // In the block's graphic properties, FillColor is the text colour. The background is
            // set separately below.
            block.GraphicProperties.FillColor = textColor;
            block.HorizontalAlignment = HorizontalAlignment.Left;
            block.TextProperties.FontSize = size;
            // TrySetFont does not throw when Calibri cannot be used, and the block keeps its
            // default font.
            block.TextProperties.TrySetFont(new FontFamily("Calibri"), oblique, weight);

            if (center == true)
                block.HorizontalAlignment = HorizontalAlignment.Center;

            block.BackgroundColor = fillColor;
            // With an empty title, only the background is painted, which is how empty headers and
            // spacer blocks draw nothing visible.
            if (!string.IsNullOrEmpty(title))
                block.InsertText(title);

            // The width is always ROW_WIDTH, whatever the caller's X position.
            e.DrawBlock(block, new Size(ROW_WIDTH, height));

            block = null;
        }

        /// <summary>
        /// Same drawing as DrawBlock: a ROW_WIDTH × height block with the same font, alignment and
        /// colour handling.
        /// </summary>
        private void DrawBlockAlertsPdf(FixedContentEditor e, ColorBase fillColor, ColorBase textColor, string title, bool italics, int size, double height, double width, bool center, FontWeight weight)
        {
            var oblique = italics ? FontStyles.Italic : FontStyles.Normal;
            var block = new Block();
            block.GraphicProperties.FillColor = textColor;
            block.HorizontalAlignment = HorizontalAlignment.Left;
            block.TextProperties.FontSize = size;
            block.TextProperties.TrySetFont(new FontFamily("Calibri"), oblique, weight);

            if (center == true)
                block.HorizontalAlignment = HorizontalAlignment.Center;

            block.BackgroundColor = fillColor;
            if (!string.IsNullOrEmpty(title))
                block.InsertText(title);

            e.DrawBlock(block, new Size(ROW_WIDTH, height));

            block = null;
        }

        /// <summary>
        /// Maps a result to its colour pair. Passed, Failed and Attention have their own pairs, and
        /// every other value, including Caution and Skipped, gets the unknown pair.
        /// </summary>
        private Tuple<RgbColor, RgbColor> StatusColor(PalidinAuthResult status)
        {
            switch (status)
            {
                case PalidinAuthResult.Passed:
                    return this.colors_SUCCESS;
                case PalidinAuthResult.Failed:
                    return this.colors_FAILED;
                case PalidinAuthResult.Attention:
                    return this.colors_ATTENTION;
                case PalidinAuthResult.Unknown:
                case PalidinAuthResult.Skipped:
                case PalidinAuthResult.Caution:
                default:
                    return this.colors_UNKNOWN;
            }
        }

        /// <summary>
        /// Loads an embedded image from this assembly, using the name as built by
        /// FormatResourceName. It returns null when no resource has that name.
        /// </summary>
        public Bitmap GetEmbeddedResource(string resourceName)
        {
            var currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            resourceName = FormatResourceName(currentAssembly, resourceName);

            using (System.IO.Stream resFilestream = currentAssembly.GetManifestResourceStream(resourceName))
            {
                if (resFilestream == null)
                {
                    return null;
                }

                Bitmap image;
                // The bitmap is copied into a new one because a GDI+ bitmap loaded from a stream
                // needs that stream kept open. The copy stays usable after the stream is disposed.
                using (Bitmap loaded = new System.Drawing.Bitmap(resFilestream))
                {
                    image = new System.Drawing.Bitmap(loaded);
                }
                resFilestream.Close();

                return image;
            }
        }

        /// <summary>
        /// Prefixes the assembly name and normalises the path: spaces become underscores and both
        /// slash kinds become dots. "Resources/my img.png" becomes
        /// "&lt;assembly&gt;.Resources.my_img.png".
        /// </summary>
        private string FormatResourceName(System.Reflection.Assembly assembly, string resourceName)
        {
            return assembly.GetName().Name + "." + resourceName.Replace(" ", "_").Replace("\\", ".").Replace("/", ".");
        }

        /// <summary>
        /// Drops the references to the document and page. disposedValue makes later calls do
        /// nothing, and both values of disposing take the same path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                document = null;
                page = null;

                disposedValue = true;
            }
        }
        /// <summary>
        /// Public disposal entry point. It runs the same clean-up as Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
