using System;
using System.Drawing;
using System.Windows.Forms;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Results → Images: every image of the current document, portraits included, each with its
    /// caption.
    /// </summary>
    public class ResultsImages2 : UserControl
    {
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { Name = "flow", Dock = DockStyle.Fill, AutoScroll = true };

        public ResultsImages2()
        {
            Controls.Add(flow);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var img in Program.ENGINE.GetAllDocumentImages(true))
            {
                flow.Controls.Add(new PictureBox { Image = img.BitmapWithCaptionV, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(480, 360) });
            }
        }
    }
}
