/*
 * Shows one centred label in a window without a close box. Text changes and closing both go
 * through OnUiThread, so a worker thread can drive the window while the UI thread shows it.
 */
using System;
using System.Windows.Forms;

namespace DaldaLor.Forms
{
    /// <summary>
    /// A wait window shown while dependencies download and install. Its methods may be called from
    /// any thread.
    /// </summary>
    public class frmFakeLoadingScreen : Form
    {
        private readonly Label lblText = new Label { Name = "lblText", Text = "Loading...", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public frmFakeLoadingScreen()
        {
            Text = "PALIDIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(400, 100);
            Controls.Add(lblText);
        }

        public void ChangeLoadingScreenText(string text)
        {
            OnUiThread(() => lblText.Text = text);
        }

        public void ClosePopup()
        {
            OnUiThread(Close);
        }

        /// <summary>
        /// A call from another thread blocks in Invoke until the UI thread has run the action. A
        /// call on the UI thread runs the action directly.
        /// </summary>
        private void OnUiThread(Action action)
        {
            // Checked first so that a call arriving after the window has closed and been disposed
            // is dropped instead of being invoked.
            if (IsDisposed)
                return;
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }
    }
}
