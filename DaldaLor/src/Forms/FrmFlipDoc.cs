using System;
using System.Windows.Forms;

namespace DaldaLor.Forms
{
    /// <summary>
    /// Asks for the document to be turned over. Continue or Cancel raises its event and closes the
    /// dialog; the form is kept and shown again for the next flip.
    /// </summary>
    public class FrmFlipDoc : Form
    {
        public event EventHandler ContinueDocumentFlip;
        public event EventHandler CancelDocumentFlip;

        public FrmFlipDoc()
        {
            Text = "Flip Document";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(360, 110);
            var btnContinue = new Button { Name = "btnContinue", Text = "Continue", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(170, 70) };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(260, 70) };
            btnContinue.Click += (s, e) => ContinueDocumentFlip?.Invoke(this, EventArgs.Empty);
            btnCancel.Click += (s, e) => CancelDocumentFlip?.Invoke(this, EventArgs.Empty);
            Controls.Add(new Label { Text = "Turn the document over and place it on the scanner, then press Continue.", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(336, 50) });
            Controls.Add(btnContinue);
            Controls.Add(btnCancel);
        }
    }
}
