/*
 * Builds a redacted transaction report as a Telerik fixed document. The first page gets a header
 * bar coloured by the overall result, document details, the captured front images with black boxes
 * painted over coordinate regions, biographic fields filtered by the selected report flags, and an
 * alerts table. Vertical position is tracked as a row count times an 18-pixel line height plus a
 * pixel offset, both combined by VP. Sections return either a new row number or an absolute y, and
 * the caller resets the row to 0 when it switches to an offset. The page is created in the
 * constructor, and GeneratePDFCensored draws onto it, adding a second page only when the alerts
 * overflow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Fixed.Model.Editing.Flow;
using Telerik.Windows.Documents.Fixed.Model.Editing.Tables;
using Telerik.Windows.Documents.Fixed.Model.Resources;
using Telerik.WinControls;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Properties;
using DaldaLor.Utils;
using Color = System.Drawing.Color;
using Size = System.Windows.Size;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Windows.FontStyle;
using ImageSource = Telerik.Windows.Documents.Fixed.Model.Resources.ImageSource;

namespace DaldaLor.Code.Documents
{



    /// <summary>
    /// Holds the document, its first page and the layout state for one report. Dispose only drops
    /// these references.
    /// </summary>
    public class TransactionReportCensored : IDisposable
    {
        #region Defaults

        /// <summary>
        /// Target image box size. It stays 0 until AddImages picks the thin or base size, and
        /// ScaleImage reads it, so AddImages must set it before any image is scaled.
        /// </summary>
        private int IMG_WIDTH = 0;
        private int IMG_HEIGHT = 0;
        /// <summary>
        /// Usable width of a row: the page width minus the 50-pixel bar indent on each side.
        /// Blocks, image rows and centering all measure against it.
        /// </summary>
        private readonly double ROW_WIDTH;

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates in Img; the handle is not
        /// released by the managed Bitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject([In] IntPtr hObject);

        /// <summary>
        /// Bars and section titles start at x 50, body text at x 75. The 18-pixel line height is
        /// the unit VP multiplies row numbers by.
        /// </summary>
        private readonly int defaultLeftIndentBar = 50;
        private readonly int defaultLineHeightBar = 25;
        private readonly int defaultLeftIndent = 75;
        private readonly int defaultLineHeight = 18;

        /// <summary>
        /// Font sizes in points: 28 for the header bar and the result lines, 20 for section bars,
        /// 16 for body text and every header label.
        /// </summary>
        private readonly int textSizeHeader = 28;
        private readonly int textSizeSectionTitle = 20;
        private readonly int textSizeBody = 16;

        /// <summary>
        /// Image box sizes. The thin 230x230 box is used when more than four front images are
        /// counted, otherwise the 300x230 base box.
        /// </summary>
        private readonly int IMG_WIDTH_THIN = 230;
        private readonly int IMG_HEIGHT_THIN = 230;
        private readonly int IMG_WIDTH_BASE = 300;
        private readonly int IMG_HEIGHT_BASE = 230;

        /// <summary>
        /// Estimated bottom limit in pixels for the alerts table on page 1; the alert split
        /// compares VP positions against it.
        /// </summary>
        private readonly int MAX_PAGE_HEIGHT = (int)964;

        /// <summary>
        /// Each pair is background colour and text colour for a result status, as chosen by
        /// StatusColor; the text colour is always white.
        /// </summary>
        private readonly Tuple<RgbColor, RgbColor> colors_FAILED = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_FAILED, RgbColors.White);
        private readonly Tuple<RgbColor, RgbColor> colors_ATTENTION = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_ATTENTION, RgbColors.White);
        private readonly Tuple<RgbColor, RgbColor> colors_SUCCESS = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_SUCCESS, RgbColors.White);
        private readonly Tuple<RgbColor, RgbColor> colors_UNKNOWN = new Tuple<RgbColor, RgbColor>(QUATAVOUtility.Color_UNKNOWN, RgbColors.White);
        /// <summary>
        /// Fill colour of the section divider bars (Images, Biographic Information, Alerts), drawn
        /// with black text.
        /// </summary>
        private readonly RgbColor color_DIVIDER = new RgbColor(244, 194, 66);

        #endregion Defaults

        /// <summary>
        /// Position and size of one scaled image before horizontal centering; Row groups images
        /// that share a line so AddImages can centre each line as a unit.
        /// </summary>
        private class ImagePlot
        {
            public ImageSource Image { get; set; }
            /// <summary>
            /// Zero-based index of the image line, counted up each time the next image would
            /// overflow ROW_WIDTH.
            /// </summary>
            public int Row { get; set; }
            /// <summary>
            /// X_orig and Y_orig are the left-aligned page position; the centering pass later adds
            /// a per-row x offset to X_orig.
            /// </summary>
            public int X_orig { get; set; }

            public int Y_orig { get; set; }

            public int X_fin { get; set; }

            public int Y_fin { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }
        }

        //Collect data
        private PalidinAuthResult RESULT { get; set; }
        /// <summary>
        /// The Skipped default is replaced in the constructor. AddDocumentInfo prints a DMV line
        /// only when this value is not Skipped.
        /// </summary>
        private PalidinAuthResult DMVRESULT { get; set; } = PalidinAuthResult.Skipped;

        /// <summary>
        /// Reads both results once, so later changes in the engine do not affect this report. It
        /// also creates the document with its first page and derives ROW_WIDTH from that page's
        /// width.
        /// </summary>
        public TransactionReportCensored()
        {
            // Uses the overridden result rather than a raw one. It drives the header bar colour
            // and the Document Result line.
            RESULT = Program.ENGINE.GetOverriddenResult().OverrideResult;
            DMVRESULT = EnterpriseInfo.AAMVAScanResult;
            document = new RadFixedDocument();
            page = document.Pages.AddPage();
            // Example: a page 612 wide gives ROW_WIDTH = 612 - 2 * 50 = 512.
            ROW_WIDTH = page.Size.Width - this.defaultLeftIndentBar * 2;
        }

        #region Document

        /// <summary>
        /// Draws the coloured title bar at the given row, then the document info block two rows
        /// lower. It returns the row after that block, so callers keep stacking sections from
        /// there. Page 1 and the alerts overflow page both use it.
        /// </summary>
        private int AddHeadersToPage(FixedContentEditor currEditor, int secrow)
        {
            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow));
            // The bar is two line heights tall (50 pixels) and centered. Its fill and text colours
            // come from StatusColor(RESULT).
            DrawBlock(currEditor, StatusColor(RESULT).Item1, StatusColor(RESULT).Item2, "Document Transaction Report Redacted", true, textSizeHeader, defaultLineHeightBar * 2, true, FontWeights.Bold);

            // Skips the two rows the 50-pixel bar occupies.
            secrow += 2;
            currEditor.Position.Translate(defaultLeftIndentBar, VP(secrow));
            // AddDocumentInfo positions its lines as defaultLineHeight * row with no offset, which
            // holds only because this block sits at the top of a page.
            secrow = AddDocumentInfo(currEditor, secrow);

            return secrow;
        }

        /// <summary>
        /// Writes the footer line with the current local date and time and "page X of Y". It is
        /// called after the page count is known.
        /// </summary>
        private void SetPageFooter(FixedContentEditor currEditor, int pageno, int maxPageno)
        {
            string footerText =
                $"PALIDIN Redacted Transaction Report - {DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}  page {pageno} of {maxPageno}";
            // The header is empty and the gap is 0, so the footer text starts at x 75. y 999 is
            // fixed and sits below MAX_PAGE_HEIGHT.
            PlaceTextWithHeader(currEditor, "", footerText, defaultLeftIndent, 999, 0);
        }


        /// <summary>
        /// Lays out the whole report top to bottom on the constructor's page and returns the
        /// document. It adds a second page when the alerts would pass MAX_PAGE_HEIGHT. Position is
        /// a row count until the images, and from then on an absolute offset with the row reset to
        /// 0.
        /// </summary>
        public RadFixedDocument GeneratePDFCensored()
        {
            // With no document loaded in the engine nothing is drawn and null is returned, so
            // callers must check for null.
            if (!Program.ENGINE.HasDocument()) return null;

            // offsetBase stays 0 while positions are pure row counts; it becomes an absolute y
            // once AddImages or AddBiographicInfo return one.
            int offsetBase = 0;
            int rowNum = 1;

            FixedContentEditor e = new FixedContentEditor(page);
            // Header bar plus document info. rowNum now points below the document result lines.
            rowNum = AddHeadersToPage(e, rowNum);

            e.Position.Translate(defaultLeftIndentBar, VP(rowNum, offsetBase));
            DrawBlock(e, color_DIVIDER, RgbColors.Black, "Images", true, textSizeSectionTitle,
                 defaultLineHeightBar, true, FontWeights.Bold);
            rowNum++;

            // A blank row under the Images bar. When RedactionHelper.Coordinates is null the
            // images section stays empty and layout continues from here.
            rowNum++;
            if (RedactionHelper.Coordinates != null)
            {
                // All identifying fields empty and every portrait corner at 0 are taken as no
                // redaction data. A message is shown instead of images, and six rows are reserved
                // so the next section keeps its spacing.
                if (string.IsNullOrEmpty(RedactionHelper.Coordinates.issuingStateCode) && string.IsNullOrEmpty(RedactionHelper.Coordinates.IdType)
                    && RedactionHelper.Coordinates.portraitStartx1 == 0 && RedactionHelper.Coordinates.portraitEndx2 == 0 && RedactionHelper.Coordinates.portraitStarty1 == 0
                    && RedactionHelper.Coordinates.portraitEndy2 == 0)
                {
                    rowNum++;
                    rowNum++;
                    // The header text is drawn at x 275 (75 + 200) with an empty value, so only
                    // the bold message appears.
                    PlaceTextWithHeader(e, "No data was found for this document", "", (defaultLeftIndent + 200), VP(rowNum, offsetBase), 450, allBold: true);
                    rowNum++;
                    rowNum++;
                    rowNum++;
                    rowNum++;
                }
                else
                {
                    // AddImages returns the absolute y below the last image row. That y becomes
                    // the offset, and rowNum is reset so VP(0, offsetBase) lands exactly there.
                    offsetBase = AddImages(e, rowNum);
                    rowNum = 0;
                }
            }

            e.Position.Translate(defaultLeftIndentBar, VP(rowNum, offsetBase));
            DrawBlock(e, color_DIVIDER, RgbColors.Black, "Biographic Information", true, textSizeSectionTitle,
                defaultLineHeightBar, true, FontWeights.Bold);
            rowNum++;
            rowNum++;
            // AddBiographicInfo returns an absolute y again, which replaces offsetBase. The reset
            // of rowNum keeps rows counting from that point.
            offsetBase = AddBiographicInfo(e, rowNum, offsetBase);
            // Resetting here matters because the next VP calls would otherwise add the old row
            // count on top of an offset that already includes it.
            rowNum = 0;

            //ALERT RESULTS
            rowNum++;
            // The Alerts bar is raised by half a line (9 pixels) from its row position.
            e.Position.Translate(defaultLeftIndentBar, VP(rowNum, offsetBase) - defaultLineHeight / 2);
            DrawBlock(e, color_DIVIDER, RgbColors.Black, $"Alerts", true, textSizeSectionTitle, defaultLineHeightBar, true, FontWeights.Bold);

            rowNum++;
            PlaceTextWithHeader(e, $"Name", $"Disposition", defaultLeftIndent - 10, VP(rowNum, offsetBase), 450, allBold: true);
            rowNum++;
            // Page count used in the footers; it becomes 2 only when alerts overflow to a new
            // page.
            int maxRows = 1;

            // When the list is empty, no table is drawn and only the column heading line above
            // remains.
            var allResults = RuleOverrideResultAlerts.AlertResultsList;
            if (allResults.Any())
            {

                var page1 = new List<AlertsResultModel>();
                var page2 = new List<AlertsResultModel>();

                // Absolute y where the table would begin, before the extra row added below.
                int currentTotal = VP(rowNum, offsetBase);
                // Each alert row is estimated at 26 pixels, plus one more for the table header.
                // Example: at y 600 with 20 alerts, 600 + 21 * 26 = 1146 > 964, so the list is
                // split.
                if (currentTotal + (allResults.Count + 1) * 26 > MAX_PAGE_HEIGHT)
                {
                    // Continuing the example: (964 - 600) / 2 / 18 = 182 / 18 = 10 in integer
                    // division, so 10 alerts stay on page 1 and 10 move to page 2.
                    int rowsOnPage1 =
                        (MAX_PAGE_HEIGHT - currentTotal) / 2 / defaultLineHeight;
                    page1.AddRange(allResults.Take(rowsOnPage1));
                    page2.AddRange(allResults.Skip(rowsOnPage1));
                }
                else page1.AddRange(allResults);

                rowNum++;
                // The table starts at x 55 (75 - 20).
                CreateTable2(e, page1, (defaultLeftIndent - 20), VP(rowNum, offsetBase));

                if (page2.Any())
                {
                    // Both footers later read this as "of 2".
                    maxRows = 2;
                    rowNum++;
                    e.Position.Translate(defaultLeftIndentBar, VP(rowNum, offsetBase));

                    // The overflow page gets its own editor. Everything below draws on that page,
                    // while e keeps drawing on page 1.
                    var e2 = new FixedContentEditor(document.Pages.AddPage());

                    rowNum = 1;
                    // The overflow page repeats the header bar and document info block, starting
                    // again from row 1 with no offset.
                    rowNum = AddHeadersToPage(e2, rowNum);
                    // Resetting the offset is needed because the page-1 offset would otherwise
                    // push every page-2 element down.
                    offsetBase = 0;

                    rowNum++;
                    e2.Position.Translate(defaultLeftIndentBar, VP(rowNum, offsetBase) - defaultLineHeight / 2);
                    DrawBlock(e2, color_DIVIDER, RgbColors.Black, $"Alerts", true, textSizeSectionTitle,
                        defaultLineHeightBar, true, FontWeights.Bold);

                    rowNum++;
                    // Draws two empty text blocks. This keeps page 2 at the same vertical spacing
                    // as page 1, whose column heading line sits in this slot.
                    PlaceTextWithHeader(e2, $"", $"", defaultLeftIndent - 20, VP(rowNum, offsetBase), 400, allBold: true);
                    rowNum++;

                    CreateTable2(e2, page2, (defaultLeftIndent - 20), VP(rowNum, offsetBase));
                    rowNum++;

                    // The page-2 footer is written here because e2 goes out of scope after this
                    // block.
                    SetPageFooter(e2, 2, maxRows);
                }
            }
            // The page-1 footer is written last because maxRows is only known after the alert
            // split.
            SetPageFooter(e, 1, maxRows);

            return document;
        }

        /// <summary>
        /// Splits str into pieces of at most maxLength characters, breaking at the last space
        /// inside each window. Each break space is dropped, and a window with no space is cut hard
        /// at maxLength. Example "hello world foo" with 8: "hello", "world", "foo". A null str
        /// throws on str.Length.
        /// </summary>
        public static List<string> SplitByLengthWithoutCuttingWords(string str, int maxLength)
        {
            List<string> output = new List<string>();

            int start = 0;

            // A string that already fits, including the empty string, comes back as a single
            // piece.
            if (str.Length <= maxLength)
            {
                output.Add(str);
                return output;
            }
            while (start < str.Length)
            {
                // end is the exclusive limit of the current window, clamped to the string length.
                int end = start + maxLength <= str.Length ? start + maxLength : str.Length;
                // Searches backwards from end - 1 over the window's characters for a space. In the
                // example's second window (start 6) it finds index 11, giving "world".
                end = str.LastIndexOf(' ', end - 1, end - start);
                // No space in the window makes LastIndexOf return -1 (below start), so the window
                // is cut at its full length, splitting a word.
                if (end < start)
                {
                    end = start + maxLength <= str.Length ? start + maxLength : str.Length;
                }
                output.Add(str.Substring(start, end - start));
                // Steps past the space the piece ended on, so no piece starts with it. After a
                // hard cut, the next piece starts at end.
                start = (end < str.Length && str[end] == ' ') ? end + 1 : end;
            }
            return output;
        }


        /// <summary>
        /// File name for the report, built from the configured naming elements with a ".pdf"
        /// suffix. It throws ApplicationException when no elements are configured.
        /// </summary>
        public string CalculatedReportFileName
        {
            get
            {
                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                    throw new ApplicationException("No Transaction Report naming convention defined.");

                return DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, ".pdf");
            }
        }

        /// <summary>
        /// Same naming convention and same exception on an empty list, but ending in
        /// "_Redacted.pdf".
        /// </summary>
        public string CalculatedReportFileNameCensored
        {
            get
            {
                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                    throw new ApplicationException("No Transaction Report naming convention defined.");

                return DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, "_Redacted.pdf");
            }
        }

        #endregion Document

        #region Drawing

        /// <summary>
        /// Fits an image into a box of IMG_WIDTH by IMG_HEIGHT, or the overrides, keeping its
        /// aspect ratio. The longer side is matched to the box and the result is truncated to whole
        /// pixels.
        /// </summary>
        private Tuple<int, int> ScaleImage(BasicImage img, int? wOvd = null, int? hOvd = null)
        {
            double destW = 0;
            double destH = 0;

            double imgH = hOvd ?? IMG_HEIGHT;
            double imgW = wOvd ?? IMG_WIDTH;

            // Landscape images fit the width. Example: 600x400 into a 300-wide box gives factor 2,
            // so 300x200.
            if (img.Bmp.Size.Width > img.Bmp.Size.Height)
            {
                var factor = img.Bmp.Size.Width / imgW;
                destW = imgW;
                destH = img.Bmp.Size.Height / factor;
            }
            else
            {
                var factor = img.Bmp.Size.Height / imgH;
                destW = img.Bmp.Size.Width / factor;
                destH = imgH;
            }

            // Portrait and square images take the else branch and fit the height. Example: 400x600
            // into 230 high gives factor 2.6087, so 153x230 after truncation.
            return new Tuple<int, int>((int)destW, (int)destH);
        }

        /// <summary>
        /// Draws the biographic fields in two columns of label/value pairs, four rows and an
        /// optional address. Each value is blank when its report flag is unset. It returns the
        /// absolute y where the next section should begin, which is at least 140 pixels below the
        /// start.
        /// </summary>
        private int AddBiographicInfo(FixedContentEditor e, int row, int offsetBase)
        {
            int begRow = row;

            e.Position.Translate(defaultLeftIndentBar, VP(row, offsetBase));

            // Left column values sit at x 215 and the right column at x 615. The 100 gap puts each
            // value 100 pixels right of its label.
            int offx_values = (defaultLeftIndent + 140);

            PlaceTextWithHeader(e, "Name:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.Fullname)) ? DOCGetFieldValue("Full Name", EnumUVFields.Fullname) : string.Empty, offx_values, VP(row, offsetBase), 100);
            PlaceTextWithHeader(e, "Height:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HeightAndWeight)) ? DOCGetFieldValue("Height", EnumUVFields.HeightAndWeight) : string.Empty, offx_values + 400, VP(row, offsetBase), 100);
            row++;
            PlaceTextWithHeader(e, "Birth Date:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth)) ? DOCGetFieldValueDateString("Birth Date", EnumUVFields.DateOfBirth) : string.Empty, offx_values, VP(row, offsetBase), 100);
            PlaceTextWithHeader(e, "Weight:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HeightAndWeight)) ? DOCGetFieldValue("Weight", EnumUVFields.HeightAndWeight) : string.Empty, offx_values + 400, VP(row, offsetBase), 100);
            row++;
            PlaceTextWithHeader(e, "Age:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth)) ? DOCGetAgeString() : string.Empty, offx_values, VP(row, offsetBase), 100);
            PlaceTextWithHeader(e, "Hair Color:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HairAndEye)) ? DOCGetFieldValue("Hair Color", EnumUVFields.HairAndEye) : string.Empty, offx_values + 400, VP(row, offsetBase), 100);
            row++;
            // Gender is never read from the document; the text "Redacted" is always printed.
            PlaceTextWithHeader(e, "Gender:", "Redacted", offx_values, VP(row, offsetBase), 100);
            PlaceTextWithHeader(e, "Eye Color:", (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.HairAndEye)) ? DOCGetFieldValue("Eye Color", EnumUVFields.HairAndEye) : string.Empty, offx_values + 400, VP(row, offsetBase), 100);

            // The address adds rows only when its flag is set and the first address line is
            // non-empty; otherwise the city, state and postal code are skipped as well.
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.Address))
            {
                row++;

                var addressLine1 = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressLine1);
                var addressCity = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressCity);
                var addressState = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressState);
                var addressPostalCode = Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressPostalCode);

                // Built even when parts are missing, so it may be only spaces; the
                // IsNullOrWhiteSpace check below then drops it.
                var addressLine2 = $"{addressCity} {addressState} {addressPostalCode}";
                var firstLine = addressLine1 ?? "";

                if (!string.IsNullOrEmpty(firstLine))
                {
                    var printableLine = firstLine;
                    var nextLine = addressLine2;
                    // A U+2028 line separator inside the first address line splits it. The text
                    // after it becomes the second printed line in place of city, state and postal
                    // code; the +1 below skips the separator's single character.
                    var lineBreakIndex = firstLine.IndexOf("\u2028");
                    if (lineBreakIndex >= 0)
                    {
                        printableLine = firstLine.Substring(0, lineBreakIndex);
                        nextLine = firstLine.Substring(lineBreakIndex + 1);
                    }

                    PlaceTextWithHeader(e, "Address:", printableLine, offx_values, VP(row, offsetBase), 100);
                    row++;

                    if (!string.IsNullOrWhiteSpace(nextLine))
                    {
                        PlaceTextWithHeader(e, $"", nextLine, offx_values, VP(row, offsetBase), 100);
                        row++;
                    }
                }
            }

            // Example: offsetBase 500, begRow 2, no address gives bioEnd 500 + 140 + 36 = 676 and
            // lstRow 500 + (5 - 2 + 1) * 18 = 572.
            var bioEnd = offsetBase + (140 + (begRow * defaultLineHeight));
            var lstRow = offsetBase + ((row - begRow + 1) * defaultLineHeight);

            // The larger value wins, so the section always takes at least the fixed 140-pixel
            // height; in the example the next section starts at 676.
            return Math.Max(bioEnd, lstRow);
        }

        /// <summary>
        /// Returns the named field's value, or an empty string when flag f is not selected in the
        /// report fields.
        /// </summary>
        private string DOCGetFieldValue(string n, EnumUVFields f)
        {
            return (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(f)) ? Program.ENGINE.GetFieldValue(n) : string.Empty;
        }

        /// <summary>
        /// Same flag gate for date fields, formatted as a short date. A missing date yields null,
        /// which DrawBlock treats as no text.
        /// </summary>
        private string DOCGetFieldValueDateString(string n, EnumUVFields f)
        {
            return (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(f)) ? Program.ENGINE.GetFieldValueDate(n)?.ToShortDateString() : string.Empty;
        }

        /// <summary>
        /// Gives "&lt;age&gt; years" from the date of birth when that flag is set and the date
        /// exists, otherwise an empty string.
        /// </summary>
        private string DOCGetAgeString()
        {
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DateOfBirth))
            {
                DateTime? val = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.DateOfBirth);
                if (val.HasValue) return $"{val.Value.Age()} years";
            }

            return string.Empty;
        }

        /// <summary>
        /// Draws the document detail lines from the given row down: capture date, operator, type,
        /// number, dates, custom answers, locator and result. It returns the row two lines below
        /// the last printed line.
        /// </summary>
        private int AddDocumentInfo(FixedContentEditor e, int row)
        {
            string Operator = "<windows user>";

            // The identity is disposed as soon as its name has been read.
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                Operator = identity.Name;
            }

            PlaceTextWithHeader(e, "Capture Date / Operator:",
                $"{Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate)?.ToShortDateString()}  {Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate)?.ToShortTimeString()}   {Operator}",
                defaultLeftIndent,
                (defaultLineHeight * row));
            row++;

            PlaceTextWithHeader(e, "Document Type:", $"{Program.ENGINE.GetFullDocumentTypeString()})",
                defaultLeftIndent, (defaultLineHeight * row));

            row++;
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.DocumentNumber))
                PlaceTextWithHeader(e, "Document Number:", $"{Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber)}",
                defaultLeftIndent, (defaultLineHeight * row));
            else
                PlaceTextWithHeader(e, "Document Number:", $"{string.Empty}",
                defaultLeftIndent, (defaultLineHeight * row));

            row++;
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.ExpirationDate))
                PlaceTextWithHeader(e, "Issue Date:", Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate)?.ToShortDateString(),
                defaultLeftIndent, (defaultLineHeight * row));
            else
                PlaceTextWithHeader(e, "Issue Date:", $"{string.Empty}",
                defaultLeftIndent, (defaultLineHeight * row));

            row++;
            if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.ExpirationDate))
                PlaceTextWithHeader(e, "Expiration Date:", Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate)?.ToShortDateString(),
                defaultLeftIndent, (defaultLineHeight * row));
            else
                PlaceTextWithHeader(e, "Expiration Date:", $"{string.Empty}",
                defaultLeftIndent, (defaultLineHeight * row));

            // Only custom answers marked for display take a row, each with an italic bold label.
            foreach (CustomFieldAnswer item in Program.CustomFieldAnswers)
            {
                if (item.DisplayOnReport)
                {
                    row++;
                    PlaceTextWithHeader(e, $"{item.FieldName}:", item.FieldAnswer,
                        defaultLeftIndent, (defaultLineHeight * row), italics: true);
                }
            }

            row++;
            PlaceTextWithHeader(e, $"Document Locator#:", Program.ENGINE.GetOverriddenResult().DocumentLocator,
                    defaultLeftIndent, (defaultLineHeight * row));
            row++;
            // The result is printed in 28-point bold in its status colour, except Caution, which
            // is printed in black.
            PlaceTextWithHeader(e, $"Document Result:", $"{RESULT}", defaultLeftIndent,
                (defaultLineHeight * row), allBold: true, textColor: (RESULT == PalidinAuthResult.Caution) ? RgbColors.Black : StatusColor(RESULT).Item1, textSizeOverride: textSizeHeader);

            // The DMV line needs all three: a result other than Skipped, an enterprise tenant, and
            // DMV checking enabled. It is preceded by a blank row.
            if (DMVRESULT != PalidinAuthResult.Skipped && TenantDetailsManager.IsEnterprise && EnterpriseInfo.DMVCheckEnabled)
            {
                row++;
                row++;
                PlaceTextWithHeader(e, $"DMV Verification Result:", $"{DMVRESULT}", defaultLeftIndent,
                (defaultLineHeight * row), allBold: true, textColor: (RESULT == PalidinAuthResult.Caution) ? RgbColors.Black : StatusColor(DMVRESULT).Item1, textSizeOverride: textSizeHeader);
            }

            // Two trailing blank rows separate the block from what follows.
            row++;
            row++;
            return row;
        }

        /// <summary>
        /// Collects the front images, paints the redaction boxes on copies, and sizes and wraps
        /// them into lines no wider than ROW_WIDTH. Each line is then drawn centered. Returns the
        /// absolute y just below the last line, including a 10-pixel gap.
        /// </summary>
        private int AddImages(FixedContentEditor e, int row)
        {
            // Converts the starting row to an absolute y; from here on positions are pixels.
            int offset_y = (defaultLineHeight) * row;
            int spacingX = 10;
            int currentRow = 0;
            int imgCnt = 0;

            List<BasicImage> _allBasicImages = new List<BasicImage>();
            List<BasicImage> imagesRedations = new List<BasicImage>();
            // For a US military ID, one embedded resource image labelled White/Front is used
            // instead of the captured images.
            if (Program.ENGINE.IsUSMilitaryId())
            {
                var image_source = GetEmbeddedResource(@"Resources.military_id_text.png");
                _allBasicImages = new List<BasicImage> { new BasicImage(image_source, "White", "Front") };
            }
            else _allBasicImages = Program.ENGINE.GetAllDocumentImages(false).ToList();

            List<ImagePlot> images = new List<ImagePlot>();
            int prevRowMaxHeight = 0;
            int currWidth = 0;
            int currentDocRow = 0;
            int currentIdx = 0;

            // Iterates over a copy so items can be removed from the original list. Only front
            // images under white light remain.
            foreach (var img in _allBasicImages.ToList())
                if (!(img.IsFrontWhite))
                    _allBasicImages.Remove(img);

            foreach (var img in _allBasicImages)
            {
                // Copies the redaction coordinates into a model for each image. These are pixel
                // positions on the captioned bitmap that CensorImage2 paints over.
                var model = new CensorImageModel
                {
                    IdType = RedactionHelper.Coordinates.IdType,
                    issuingStateCode = RedactionHelper.Coordinates.issuingStateCode,
                    portraitStartx1 = RedactionHelper.Coordinates.portraitStartx1,
                    portraitStarty1 = RedactionHelper.Coordinates.portraitStarty1,
                    portraitEndx2 = RedactionHelper.Coordinates.portraitEndx2,
                    portraitEndy2 = RedactionHelper.Coordinates.portraitEndy2,
                    sexStartx1 = RedactionHelper.Coordinates.sexStartx1,
                    sexEndx2 = RedactionHelper.Coordinates.sexEndx2,
                    sexStarty1 = RedactionHelper.Coordinates.sexStarty1,
                    sexEndy2 = RedactionHelper.Coordinates.sexEndy2,
                    smallImageStartx1 = RedactionHelper.Coordinates.smallImageStartx1,
                    smallImageStarty1 = RedactionHelper.Coordinates.smallImageStarty1,
                    smallImageEndx2 = RedactionHelper.Coordinates.smallImageEndx2,
                    smallImageEndy2 = RedactionHelper.Coordinates.smallImageEndy2,
                    other1ImageEndx2 = RedactionHelper.Coordinates.other1ImageEndx2,
                    other1ImageEndy2 = RedactionHelper.Coordinates.other1ImageEndy2,

                    other1ImageStartx1 = RedactionHelper.Coordinates.other1ImageStartx1,
                    other1ImageStarty1 = RedactionHelper.Coordinates.other1ImageStarty1,
                    other2ImageEndx2 = RedactionHelper.Coordinates.other2ImageEndx2,
                    other2ImageEndy2 = RedactionHelper.Coordinates.other2ImageEndy2,

                    other2ImageStartx1 = RedactionHelper.Coordinates.other2ImageStartx1,
                    other2ImageStarty1 = RedactionHelper.Coordinates.other2ImageStarty1,

                    otherImage3x1 = RedactionHelper.Coordinates.otherImage3x1,
                    otherImage3y1 = RedactionHelper.Coordinates.otherImage3y1,
                    otherImage3x2 = RedactionHelper.Coordinates.otherImage3x2,
                    otherImage3y2 = RedactionHelper.Coordinates.otherImage3y2,
                    otherImage4x1 = RedactionHelper.Coordinates.otherImage4x1,
                    otherImage4y1 = RedactionHelper.Coordinates.otherImage4y1,
                    otherImage4x2 = RedactionHelper.Coordinates.otherImage4x2,
                    otherImage4y2 = RedactionHelper.Coordinates.otherImage4y2,
                    otherImage5x1 = RedactionHelper.Coordinates.otherImage5x1,
                    otherImage5y1 = RedactionHelper.Coordinates.otherImage5y1,
                    otherImage5x2 = RedactionHelper.Coordinates.otherImage5x2,
                    otherImage5y2 = RedactionHelper.Coordinates.otherImage5y2,
                    otherImage6x1 = RedactionHelper.Coordinates.otherImage6x1,
                    otherImage6y1 = RedactionHelper.Coordinates.otherImage6y1,
                    otherImage6x2 = RedactionHelper.Coordinates.otherImage6x2,
                    otherImage6y2 = RedactionHelper.Coordinates.otherImage6y2,
                    otherImage7x1 = RedactionHelper.Coordinates.otherImage7x1,
                    otherImage7y1 = RedactionHelper.Coordinates.otherImage7y1,
                    otherImage7x2 = RedactionHelper.Coordinates.otherImage7x2,
                    otherImage7y2 = RedactionHelper.Coordinates.otherImage7y2
                };
                // CensorImage2 returns an image with empty Side and Lighting. Copying them back
                // lets the sort and the front/white checks below still work.
                var _bi = CensorImage2(model, img);
                _bi.Side = img.Side;
                _bi.Lighting = img.Lighting;
                imagesRedations.Add(_bi);
            }

            // Counts front white images only when the front image is selected for the report.
            foreach (var img in imagesRedations)
            {
                if (img.IsFrontWhite && SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.IDFrontImage))
                    imgCnt++;
            }
            // More than four such images switch to the thin 230x230 box so more fit per line.
            if (imgCnt > 4)
            {
                IMG_HEIGHT = IMG_HEIGHT_THIN;
                IMG_WIDTH = IMG_WIDTH_THIN;
            }
            else
            {
                IMG_HEIGHT = IMG_HEIGHT_BASE;
                IMG_WIDTH = IMG_WIDTH_BASE;
            }

            // Images without a bitmap are skipped. The order is by Side, then Lighting, both
            // descending, and fixes the left-to-right, top-to-bottom order.
            foreach (var img in imagesRedations.Where(i => i.Bmp != null).OrderByDescending(i => i.Side).ThenByDescending(i => i.Lighting))
            {
                if (SettingsManager.SETTINGS.SelectedReportFields.HasFlag(EnumUVFields.IDFrontImage) || !img.IsFrontWhite)
                {
                    ImageSource iImg;
                    // The military ID resource is drawn from its plain bitmap, and captured images
                    // from their captioned bitmap.
                    if (Program.ENGINE.IsUSMilitaryId()) Img(img.Bmp, out iImg);
                    else Img(img.BitmapWithCaptionV, out iImg);

                    // Scaled to the box chosen above, since no overrides are passed.
                    var imgScale = ScaleImage(img);

                    // An image that would pass ROW_WIDTH starts a new line. The line moves down by
                    // the tallest image of the previous line plus the 10-pixel gap.
                    if (currWidth + imgScale.Item1 > ROW_WIDTH)
                    {
                        offset_y = offset_y + prevRowMaxHeight + spacingX;
                        prevRowMaxHeight = imgScale.Item2;
                        // Increments the line index and makes it the row for this and the
                        // following images.
                        currentDocRow = currentIdx = currentIdx + 1;
                        currWidth = 0;
                    }
                    else if (prevRowMaxHeight < imgScale.Item2) prevRowMaxHeight = imgScale.Item2;


                    // Stores the left-aligned position only; drawing waits until every image on
                    // the line is known, so the line can be centered.
                    images.Add(new ImagePlot
                    {
                        Image = iImg,
                        Row = currentDocRow,
                        X_orig = defaultLeftIndentBar + currWidth,
                        Y_orig = offset_y,
                        Height = imgScale.Item2,
                        Width = imgScale.Item1
                    });

                    // Advances by the image width plus a 10-pixel gap.
                    currWidth = currWidth + imgScale.Item1 + spacingX;

                    currentRow++;
                }
            }

            int r_center = 0;
            var rows = images.Where(ip => ip.Row == r_center);

            while (rows.Any())
            {
                // Total line width including gaps. Example: 300 and 153 wide images give 300 + 153
                // + 10 = 463.
                int availSpacingX = rows.Sum(i => i.Width) + ((rows.Count() - 1) * spacingX);

                // Half the leftover width shifts the whole line right. With a row width of 512:
                // (512 - 463) / 2 = 24.5.
                double offset_x2 = (ROW_WIDTH - availSpacingX) / 2;
                foreach (var i in rows)
                {
                    {
                        e.Position.Translate(i.X_orig + offset_x2, i.Y_orig);
                        e.DrawImage(i.Image, new Size(i.Width, i.Height));
                    }
                }

                r_center++;
                rows = images.Where(ip => ip.Row == r_center);
            }
            // No images leave offset_y plus the 10-pixel gap.
            return offset_y + prevRowMaxHeight + spacingX;
        }

        /// <summary>
        /// Converts a GDI+ bitmap into a Telerik image source through a WPF BitmapSource, at low
        /// image quality.
        /// </summary>
        private void Img(Bitmap bitmap, out ImageSource s)
        {
            // GetHbitmap allocates a GDI handle that must be released explicitly.
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                s = new ImageSource(bitmapSource, ImageQuality.Low);
            }
            finally
            {
                // Runs even when the conversion throws, so the handle is always released.
                DeleteObject(hBitmap);
            }
        }



        /// <summary>
        /// Draws a label at offsetX and its value at offsetX + overRideGap on the same y. The label
        /// is always body size; only the value takes textColor, textSizeOverride and allBold.
        /// Italic labels occur only when headerBold is true.
        /// </summary>
        private void PlaceTextWithHeader(FixedContentEditor e, string header, string value, int offsetX, int offsetY,
            int overRideGap = 200, bool allBold = false, ColorBase textColor = null, int? textSizeOverride = null, bool headerBold = true, bool italics = false)
        {
            if (textSizeOverride is null) textSizeOverride = textSizeBody;

            e.Position.Translate(offsetX, offsetY);

            // Both blocks are sized ROW_WIDTH wide, so the value block starts at the gap but
            // reaches past the row's right edge.
            if (headerBold) DrawBlock(e, RgbColors.Transparent, RgbColors.Black, header, italics, textSizeBody, defaultLineHeight, false, FontWeights.Bold);
            else DrawBlock(e, RgbColors.Transparent, RgbColors.Black, header, false, textSizeBody, defaultLineHeight, false, FontWeights.Normal);

            // The default 200-pixel gap is the column that lines like those in AddDocumentInfo
            // align their values on.
            e.Position.Translate(offsetX + overRideGap, offsetY);
            var tColor = textColor ?? RgbColors.Black;

            if (!allBold)
            {
                DrawBlock(e, RgbColors.Transparent,
                    tColor, value, italics, textSizeOverride.Value, defaultLineHeight, false, FontWeights.Normal);
            }
            else
            {
                DrawBlock(e, RgbColors.Transparent,
                    tColor, value, italics, textSizeOverride.Value, defaultLineHeight, false, FontWeights.Bold);
            }
        }

        /// <summary>
        /// Same label/value layout as PlaceTextWithHeader, drawing through DrawBlockAlertsPdf and
        /// passing width along to it.
        /// </summary>
        private void PlaceTextWithHeaderAlertsPdf(FixedContentEditor e, string header, string value, int offsetX, int offsetY, double width,
            int overRideGap = 200, bool allBold = false, ColorBase textColor = null, int? textSizeOverride = null, bool headerBold = true, bool italics = false)
        {
            if (textSizeOverride is null) textSizeOverride = textSizeBody;

            e.Position.Translate(offsetX, offsetY);

            if (headerBold) DrawBlockAlertsPdf(e, RgbColors.Transparent, RgbColors.Black, header, italics, textSizeBody, defaultLineHeight, width, false, FontWeights.Bold);
            else DrawBlockAlertsPdf(e, RgbColors.Transparent, RgbColors.Black, header, false, textSizeBody, defaultLineHeight, width, false, FontWeights.Normal);

            e.Position.Translate(offsetX + overRideGap, offsetY);
            var tColor = textColor ?? RgbColors.Black;

            if (!allBold)
            {
                DrawBlockAlertsPdf(e, RgbColors.Transparent,
                    tColor, value, italics, textSizeOverride.Value, defaultLineHeight, width, false, FontWeights.Normal);
            }
            else
            {
                DrawBlockAlertsPdf(e, RgbColors.Transparent,
                    tColor, value, italics, textSizeOverride.Value, defaultLineHeight, width, false, FontWeights.Bold);
            }
        }

        /// <summary>
        /// Draws the alerts as a three-column table (Type, Description, Result) with 1-point black
        /// borders, 5-point padding and a grey header row, placed at the given position.
        /// </summary>
        public void CreateTable2(FixedContentEditor e, List<AlertsResultModel> items, int offsetX, int offsetY)
        {
            var fe_tr = e;
            fe_tr.Position.Translate(offsetX, offsetY);

            var table = new Table();
            Border newBorder = new Border(1, new RgbColor(0, 0, 0));
            table.DefaultCellProperties.Borders = new TableCellBorders(newBorder, newBorder, newBorder, newBorder);
            // The Description column has a preferred width of 575; the other two columns size from
            // their text.
            table.DefaultCellProperties.Padding = new Thickness(5);
            TableRow headerRow = table.Rows.AddTableRow();
            TableCell headerCell = headerRow.Cells.AddTableCell();
            headerCell.Blocks.AddBlock().InsertText("Type");
            headerCell.Background = new RgbColor(235, 236, 238);
            TableCell headerCell2 = headerRow.Cells.AddTableCell();
            headerCell2.Blocks.AddBlock().InsertText("Description");
            headerCell2.PreferredWidth = 575;
            headerCell2.Background = new RgbColor(235, 236, 238);
            TableCell headerCell3 = headerRow.Cells.AddTableCell();
            headerCell3.Blocks.AddBlock().InsertText("Result");
            headerCell3.Background = new RgbColor(235, 236, 238);
            foreach (AlertsResultModel item in items)
            {
                TableRow row = table.Rows.AddTableRow();
                TableCell objCell = row.Cells.AddTableCell();
                objCell.Blocks.AddBlock().InsertText(item.AlertType);
                Block block2 = row.Cells.AddTableCell().Blocks.AddBlock();
                if (!string.IsNullOrEmpty(item.Description))
                {
                    // Long descriptions are cut every 75 characters with a line break between
                    // pieces, so words can be split. Example: 160 characters give pieces 0-74,
                    // 75-149 and 150-159.
                    if (item.Description.Length > 75)
                    {
                        for (int i = 0; i < item.Description.Length; i += 75)
                        {
                            // Math.Min keeps the last piece inside the string.
                            string description = item.Description.Substring(i, Math.Min(75, item.Description.Length - i));
                            block2.InsertText(description);
                            // No line break follows the last piece.
                            if (i + 75 < item.Description.Length)
                            {
                                block2.InsertLineBreak();
                            }
                        }
                    }
                    else
                    {
                        // Short descriptions are padded with spaces to 75 characters. A null or
                        // empty description leaves the cell empty.
                        block2.InsertText(item.Description + new string(' ', Math.Max(0, 75 - item.Description.Length)));
                    }
                }
                row.Cells.AddTableCell().Blocks.AddBlock().InsertText(item.Result.ToString());
            }
            // The table is drawn at the editor's current position, limited to 904 wide.
            fe_tr.DrawTable(table, 904);
        }

        /// <summary>
        /// Turns a row number into a y coordinate: offset + row * 18. Example: VP(3, 100) = 154.
        /// </summary>
        private int VP(int currRow, int offset = 0)
        {
            return (offset + (currRow * defaultLineHeight));
        }

        /// <summary>
        /// Draws one text block at the editor's current position, sized ROW_WIDTH by height.
        /// fillColor is the block background, textColor the text, and the font is Calibri.
        /// </summary>
        private void DrawBlock(FixedContentEditor e, ColorBase fillColor, ColorBase textColor, string title, bool italics, int size,
           double height, bool center, FontWeight weight)
        {
            FontStyle fs = (italics) ? FontStyles.Italic : FontStyles.Normal;
            Block b = new Block();

            // In the Telerik model, text colour is set through the graphic fill colour.
            b.GraphicProperties.FillColor = textColor;
            b.HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment.Left;
            b.TextProperties.FontSize = size;
            // TrySetFont applies Calibri with the given style and weight when that font can be
            // resolved.
            b.TextProperties.TrySetFont(new FontFamily("Calibri"), fs, weight);
            // Centering replaces the left alignment set just above.
            if (center)
            {
                b.HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment.Center;
            }
            b.BackgroundColor = fillColor;

            // A null or empty title inserts no text, and the block is still drawn at its full
            // size.
            if (!string.IsNullOrEmpty(title))
            {
                b.InsertText(title);
            }

            e.DrawBlock(b, new Size(this.ROW_WIDTH, height));
            b = null;
        }

        /// <summary>
        /// Same as DrawBlock with an extra width parameter; the block is still sized ROW_WIDTH by
        /// height.
        /// </summary>
        private void DrawBlockAlertsPdf(FixedContentEditor e, ColorBase fillColor, ColorBase textColor, string title, bool italics, int size,
            double height, double width, bool center, FontWeight weight)
        {
            FontStyle fs = (italics) ? FontStyles.Italic : FontStyles.Normal;
            Block b = new Block();

            b.GraphicProperties.FillColor = textColor;
            b.HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment.Left;
            b.TextProperties.FontSize = size;
            b.TextProperties.TrySetFont(new FontFamily("Calibri"), fs, weight);
            if (center)
            {
                b.HorizontalAlignment = Telerik.Windows.Documents.Fixed.Model.Editing.Flow.HorizontalAlignment.Center;
            }
            b.BackgroundColor = fillColor;

            if (!string.IsNullOrEmpty(title))
            {
                b.InsertText(title);
            }

            e.DrawBlock(b, new Size(this.ROW_WIDTH, height));
            b = null;
        }
        #endregion Drawing

        #region Misc

        private RadFixedDocument document;
        private RadFixedPage page;
        private bool disposedValue;

        /// <summary>
        /// Maps a result to its background and text colours. Caution, Skipped, Unknown and any
        /// other value all share the unknown colours.
        /// </summary>
        private Tuple<RgbColor, RgbColor> StatusColor(PalidinAuthResult status)
        {
            switch (status)
            {
                case PalidinAuthResult.Passed:
                    return colors_SUCCESS;

                case PalidinAuthResult.Failed:
                    return colors_FAILED;

                case PalidinAuthResult.Attention:
                    return colors_ATTENTION;

                case PalidinAuthResult.Caution:
                case PalidinAuthResult.Skipped:
                case PalidinAuthResult.Unknown:
                default:
                    return colors_UNKNOWN;
            }
        }
        #endregion Misc

        /// <summary>
        /// Loads an image embedded in the executing assembly and returns a copy, or null when no
        /// resource has that name.
        /// </summary>
        public Bitmap GetEmbeddedResource(string resourceName)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Prefixes the assembly name, so "Resources.military_id_text.png" becomes "<assembly
            // name>.Resources.military_id_text.png".
            resourceName = FormatResourceName(assembly, resourceName);
            using (var resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                if (resourceStream == null)
                    return null;
                // A GDI+ bitmap read from a stream needs that stream for its whole lifetime.
                // Copying it into a new Bitmap lets the stream and the loaded bitmap be disposed
                // here.
                using (var loaded = new Bitmap(resourceStream))
                {
                    var image = new Bitmap(loaded);
                    resourceStream.Close();
                    return image;
                }
            }
        }
        /// <summary>
        /// Builds the manifest name: assembly name, a dot, then the resource path with spaces
        /// turned into underscores and both slash kinds into dots.
        /// </summary>
        private string FormatResourceName(System.Reflection.Assembly assembly, string resourceName)
        {
            return assembly.GetName().Name + "." + resourceName.Replace(" ", "_")
                .Replace("\\", ".")
                .Replace("/", ".");
        }

        /// <summary>
        /// Paints solid black rectangles over nine regions of a copy of the captioned bitmap:
        /// portrait, sex, small image and seven other areas. The result is wrapped in a new image
        /// with empty Side and Lighting.
        /// </summary>
        public BasicImage CensorImage2(CensorImageModel model, BasicImage basicImage)
        {
            try
            {
                // The source image's captioned bitmap is copied first, so painting does not change
                // the source image.
                using (Bitmap bitmap = new Bitmap(basicImage.BitmapWithCaptionV))
                {

                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        using (SolidBrush solidBrush = new SolidBrush(Color.Black))
                        {
                            // Min and Abs normalize each region, so start and end may come in
                            // either order. Example: start (300, 40), end (120, 200) gives x 120,
                            // y 40, width 180, height 160.
                            int point1Portx = Math.Min(model.portraitStartx1, model.portraitEndx2);
                            int point2Porty = Math.Min(model.portraitStarty1, model.portraitEndy2);
                            int widthPort = Math.Abs(model.portraitEndx2 - model.portraitStartx1);
                            int heightPort = Math.Abs(model.portraitEndy2 - model.portraitStarty1);
                            // A region whose start and end coincide gives a zero-size rectangle,
                            // which paints nothing.
                            Rectangle portraitRectangle = new Rectangle(point1Portx, point2Porty, widthPort, heightPort);
                            graphics.FillRectangle(solidBrush, portraitRectangle);


                            // The sex region uses the same normalization as the portrait.
                            int point1Sexx = Math.Min(model.sexStartx1, model.sexEndx2);
                            int point2Sexy = Math.Min(model.sexStarty1, model.sexEndy2);
                            int widthSex = Math.Abs(model.sexEndx2 - model.sexStartx1);
                            int heightSex = Math.Abs(model.sexEndy2 - model.sexStarty1);
                            Rectangle sexRectangle = new Rectangle(point1Sexx, point2Sexy, widthSex, heightSex);
                            graphics.FillRectangle(solidBrush, sexRectangle);


                            // The small image region, normalized the same way.
                            int point1Smallimagex = Math.Min(model.smallImageStartx1, model.smallImageEndx2);
                            int point2Smallimagey = Math.Min(model.smallImageStarty1, model.smallImageEndy2);
                            int widthSmallimage = Math.Abs(model.smallImageEndx2 - model.smallImageStartx1);
                            int heightSmallimage = Math.Abs(model.smallImageEndy2 - model.smallImageStarty1);
                            Rectangle smallimageRectangle = new Rectangle(point1Smallimagex, point2Smallimagey, widthSmallimage, heightSmallimage);
                            graphics.FillRectangle(solidBrush, smallimageRectangle);


                            // The first of the seven other regions. Regions 1 and 2 use start/end
                            // coordinates, while 3 to 7 use x1/y1/x2/y2, with the same
                            // normalization throughout.
                            int point1Other1Imagex = Math.Min(model.other1ImageStartx1, model.other1ImageEndx2);
                            int point2Other1Imagey = Math.Min(model.other1ImageStarty1, model.other1ImageEndy2);
                            int widthOther1Image = Math.Abs(model.other1ImageEndx2 - model.other1ImageStartx1);
                            int heightOther1Image = Math.Abs(model.other1ImageEndy2 - model.other1ImageStarty1);
                            Rectangle Other1ImageRectangle = new Rectangle(point1Other1Imagex, point2Other1Imagey, widthOther1Image, heightOther1Image);
                            graphics.FillRectangle(solidBrush, Other1ImageRectangle);

                            int point1Other2Imagex = Math.Min(model.other2ImageStartx1, model.other2ImageEndx2);
                            int point2Other2Imagey = Math.Min(model.other2ImageStarty1, model.other2ImageEndy2);
                            int widthOther2Image = Math.Abs(model.other2ImageEndx2 - model.other2ImageStartx1);
                            int heightOther2Image = Math.Abs(model.other2ImageEndy2 - model.other2ImageStarty1);
                            Rectangle Other2ImageRectangle = new Rectangle(point1Other2Imagex, point2Other2Imagey, widthOther2Image, heightOther2Image);
                            graphics.FillRectangle(solidBrush, Other2ImageRectangle);

                            int point1Other3Imagex = Math.Min(model.otherImage3x1, model.otherImage3x2);
                            int point2Other3Imagey = Math.Min(model.otherImage3y1, model.otherImage3y2);
                            int widthOther3Image = Math.Abs(model.otherImage3x2 - model.otherImage3x1);
                            int heightOther3Image = Math.Abs(model.otherImage3y2 - model.otherImage3y1);
                            Rectangle Other3ImageRectangle = new Rectangle(point1Other3Imagex, point2Other3Imagey, widthOther3Image, heightOther3Image);
                            graphics.FillRectangle(solidBrush, Other3ImageRectangle);


                            int point1Other4Imagex = Math.Min(model.otherImage4x1, model.otherImage4x2);
                            int point2Other4Imagey = Math.Min(model.otherImage4y1, model.otherImage4y2);
                            int widthOther4Image = Math.Abs(model.otherImage4x2 - model.otherImage4x1);
                            int heightOther4Image = Math.Abs(model.otherImage4y2 - model.otherImage4y1);
                            Rectangle Other4ImageRectangle = new Rectangle(point1Other4Imagex, point2Other4Imagey, widthOther4Image, heightOther4Image);
                            graphics.FillRectangle(solidBrush, Other4ImageRectangle);


                            int point1Other5Imagex = Math.Min(model.otherImage5x1, model.otherImage5x2);
                            int point2Other5Imagey = Math.Min(model.otherImage5y1, model.otherImage5y2);
                            int widthOther5Image = Math.Abs(model.otherImage5x2 - model.otherImage5x1);
                            int heightOther5Image = Math.Abs(model.otherImage5y2 - model.otherImage5y1);
                            Rectangle Other5ImageRectangle = new Rectangle(point1Other5Imagex, point2Other5Imagey, widthOther5Image, heightOther5Image);
                            graphics.FillRectangle(solidBrush, Other5ImageRectangle);


                            int point1Other6Imagex = Math.Min(model.otherImage6x1, model.otherImage6x2);
                            int point2Other6Imagey = Math.Min(model.otherImage6y1, model.otherImage6y2);
                            int widthOther6Image = Math.Abs(model.otherImage6x2 - model.otherImage6x1);
                            int heightOther6Image = Math.Abs(model.otherImage6y2 - model.otherImage6y1);
                            Rectangle Other6ImageRectangle = new Rectangle(point1Other6Imagex, point2Other6Imagey, widthOther6Image, heightOther6Image);
                            graphics.FillRectangle(solidBrush, Other6ImageRectangle);

                            int point1Other7Imagex = Math.Min(model.otherImage7x1, model.otherImage7x2);
                            int point2Other7Imagey = Math.Min(model.otherImage7y1, model.otherImage7y2);
                            int widthOther7Image = Math.Abs(model.otherImage7x2 - model.otherImage7x1);
                            int heightOther7Image = Math.Abs(model.otherImage7y2 - model.otherImage7y1);
                            Rectangle Other7ImageRectangle = new Rectangle(point1Other7Imagex, point2Other7Imagey, widthOther7Image, heightOther7Image);
                            graphics.FillRectangle(solidBrush, Other7ImageRectangle);
                        }
                    }

                    // Side and Lighting are blank here; AddImages copies them back from the source
                    // image.
                    return new BasicImage(bitmap, "", "")
                    {
                        Side = "",
                        Lighting = ""
                    };
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Drops the document and page references once; the flag makes repeated calls do nothing.
        /// The disposing argument is not inspected.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A document returned earlier by GeneratePDFCensored is still held by the caller; only
            // this instance's references are cleared.
            if (!disposedValue)
            {
                document = null;
                page = null;
                disposedValue = true;
            }
        }

        /// <summary>
        /// Public entry point; it forwards to Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion IDisposable Support
    }
}
