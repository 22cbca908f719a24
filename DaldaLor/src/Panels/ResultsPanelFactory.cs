/*
 * Builds result cards as a RadPanel wrapping a three-column TableLayoutPanel.
 * CreateBaseContentPanel must come first. The later helpers either find the table by its name or
 * take it directly, and they place labels, values and images by row index. Row 0 holds the title,
 * the primary value in column 1 (set by AddPrimaryValue) and the status. Content rows run from 1
 * to the rows count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Builds the result cards: a panel holding a table named "__UVTable" whose first row shows the
    /// title, the primary value and the status; each later row shows a label and its value or image.
    /// </summary>
    public static class ResultsPanelFactory
    {
        /// <summary>
        /// rows counts content rows only, and the table gets one extra for the header. For example,
        /// rows = 4 gives RowCount 5, rows 0 to 4.
        /// </summary>
        public static RadPanel CreateBaseContentPanel(string title, int rows, string status, Color? statusColor = null)
        {
            RadPanel panel = new RadPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(5) };
            TableLayoutPanel table = new TableLayoutPanel
            {
                Name = "__UVTable",
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 3,
                RowCount = rows + 1
            };
            // The columns are label, value and status at 30/50/20 percent. Values and images span
            // columns 1 and 2, so they get 70 percent.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            table.Controls.Add(new Label { Text = title, AutoSize = true, Font = new Font("Segoe UI", 12F, FontStyle.Bold) }, 0, 0);
            // A null statusColor falls back to the system text colour.
            table.Controls.Add(new Label { Text = status, AutoSize = true, Font = new Font("Segoe UI", 12F, FontStyle.Bold), ForeColor = statusColor ?? SystemColors.ControlText }, 2, 0);
            panel.Controls.Add(table);
            return panel;
        }

        /// <summary>The status colours of the transaction report.</summary>
        public static Color MapStatusColor(PalidinAuthResult result)
        {
            // Attention and Caution share one colour. Every other value, including any not listed
            // here, gets the default (240, 150, 0).
            switch (result)
            {
                case PalidinAuthResult.Passed:
                    return Color.FromArgb(30, 190, 30);
                case PalidinAuthResult.Failed:
                    return Color.FromArgb(204, 0, 0);
                case PalidinAuthResult.Attention:
                case PalidinAuthResult.Caution:
                    return Color.FromArgb(129, 186, 90);
                default:
                    return Color.FromArgb(240, 150, 0);
            }
        }

        /// <summary>Adds the label and value in the given row; an empty value adds nothing and returns null.</summary>
        public static Control AddContentValue(RadPanel panel, string label, string value, int row)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // Searches only the panel's direct children. A panel not built by
            // CreateBaseContentPanel gives an empty array, and [0] then throws
            // IndexOutOfRangeException.
            TableLayoutPanel table = (TableLayoutPanel)panel.Controls.Find("__UVTable", false)[0];
            table.Controls.Add(new Label { Text = label, AutoSize = true, ForeColor = Color.Gray }, 0, row);
            // A maximum width of 600 with height 0 makes the auto-sized label wrap long text at
            // 600 pixels while its height grows freely.
            Label valueLabel = new Label { Text = value, AutoSize = true, MaximumSize = new Size(600, 0) };
            table.Controls.Add(valueLabel, 1, row);
            table.SetColumnSpan(valueLabel, 2);
            return valueLabel;
        }

        /// <summary>
        /// Passes straight to AddContentValue, so it follows the same empty-value and row rules.
        /// </summary>
        public static Control AddContentValueDMV(RadPanel panel, string label, string value, int row)
        {
            return AddContentValue(panel, label, value, row);
        }

        public static void AddPrimaryValue(string value, TableLayoutPanel table)
        {
            table.Controls.Add(new Label { Text = value, AutoSize = true, Font = new Font("Segoe UI", 12F) }, 1, 0);
        }

        public static Control AddContentImage(BasicImage image, int row, TableLayoutPanel table)
        {
            // A null image or a null bitmap adds nothing and returns null, just as an empty value
            // does in AddContentValue.
            if (image?.Bmp == null)
            {
                return null;
            }
            // Zoom fits the bitmap into 200 by 130 pixels while keeping its aspect ratio.
            PictureBox picture = new PictureBox { Image = image.Bmp, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(200, 130) };
            table.Controls.Add(picture, 1, row);
            table.SetColumnSpan(picture, 2);
            return picture;
        }
    }

    /// <summary>
    /// A pair shown in a drop-down list: Value is the text, Id the selected value.
    /// </summary>
    public class IdValuePair<TId, TValue>
    {
        public IdValuePair(TId id, TValue value)
        {
            Id = id;
            Value = value;
        }

        public TId Id { get; }
        public TValue Value { get; }
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Suspends the control's layout until the returned object is disposed.
        /// </summary>
        public static IDisposable BeginSuspendlock(this Control control)
        {
            control.SuspendLayout();
            return new LayoutLock(control);
        }

        /// <summary>
        /// Dispose calls ResumeLayout(true), so layout held back during the suspension runs at
        /// once. Each SuspendLayout is matched by one resume, which keeps nested locks balanced.
        /// </summary>
        private sealed class LayoutLock : IDisposable
        {
            private readonly Control control;

            public LayoutLock(Control control)
            {
                this.control = control;
            }

            public void Dispose()
            {
                control.ResumeLayout(true);
            }
        }
    }
}
