namespace DaldaLor.Panels
{
    partial class ResultsDMV
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.Primitives.FillPrimitive fillPrimitive1 = new Telerik.WinControls.Primitives.FillPrimitive();
            this.PanelContainer = new Telerik.WinControls.UI.RadScrollablePanelContainer();
            this.pnlContentContainer = new Telerik.WinControls.UI.RadScrollablePanel();
            this.roundRectShape1 = new Telerik.WinControls.RoundRectShape(this.components);
            this.radWaitingBar1 = new Telerik.WinControls.UI.RadWaitingBar();
            this.rotatingRingsWaitingBarIndicatorElement1 = new Telerik.WinControls.UI.RotatingRingsWaitingBarIndicatorElement();
            ((System.ComponentModel.ISupportInitialize)(this.PanelContainer)).BeginInit();
            this.PanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContentContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelContainer
            // 
            this.PanelContainer.Controls.Add(this.pnlContentContainer);
            this.PanelContainer.Location = new System.Drawing.Point(3, 3);
            this.PanelContainer.Name = "PanelContainer";
            this.PanelContainer.Size = new System.Drawing.Size(296, 495);
            this.PanelContainer.TabIndex = 0;
            this.PanelContainer.Text = "radScrollablePanelContainer1";
            // 
            // pnlContentContainer
            // 
            fillPrimitive1.BackColor = System.Drawing.Color.White;
            this.pnlContentContainer.BackgroundElement.Children.Add(fillPrimitive1);
            this.pnlContentContainer.BackgroundElement.ShapeType = this.roundRectShape1;
            this.pnlContentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContentContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContentContainer.Name = "pnlContentContainer";
            // 
            // 
            // 
            this.pnlContentContainer.PanelContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContentContainer.PanelContainer.Name = "PanelContainer";
            this.pnlContentContainer.PanelContainer.Size = new System.Drawing.Size(292, 491);
            this.pnlContentContainer.Size = new System.Drawing.Size(294, 493);
            this.pnlContentContainer.TabIndex = 2;
            this.pnlContentContainer.Text = "radScrollablePanel1";
            ((Telerik.WinControls.UI.RadScrollablePanelElement)(this.pnlContentContainer.GetChildAt(0))).ViewportMargin = new System.Windows.Forms.Padding(1);
            // 
            // radWaitingBar1
            // 
            this.radWaitingBar1.BackColor = System.Drawing.Color.White;
            this.radWaitingBar1.Location = new System.Drawing.Point(0, 0);
            this.radWaitingBar1.Name = "radWaitingBar1";
            this.radWaitingBar1.TabIndex = 1;
            this.radWaitingBar1.Text = "radWaitingBar1";
            // 
            // rotatingRingsWaitingBarIndicatorElement1
            // 
            this.rotatingRingsWaitingBarIndicatorElement1.Name = "rotatingRingsWaitingBarIndicatorElement1";
            ((Telerik.WinControls.UI.RadWaitingBarElement)(this.radWaitingBar1.GetChildAt(0))).SeparatorIndex = 0;
            ((Telerik.WinControls.UI.RadWaitingBarElement)(this.radWaitingBar1.GetChildAt(0))).WaitingIndicatorSize = new System.Drawing.Size(100, 100);
            ((Telerik.WinControls.UI.RadWaitingBarContentElement)(this.radWaitingBar1.GetChildAt(0).GetChildAt(0))).ContentIndex = 0;
            // 
            // ResultsDMV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(302, 501);
            this.Controls.Add(this.radWaitingBar1);
            this.Controls.Add(this.PanelContainer);
            this.Name = "ResultsDMV";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "Details for Document Auth and TX Profile";
            ((System.ComponentModel.ISupportInitialize)(this.PanelContainer)).EndInit();
            this.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContentContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadScrollablePanelContainer PanelContainer;
        private Telerik.WinControls.UI.RadScrollablePanel pnlContentContainer;
        private Telerik.WinControls.RoundRectShape roundRectShape1;
        private Telerik.WinControls.UI.RadWaitingBar radWaitingBar1;
        private Telerik.WinControls.UI.RotatingRingsWaitingBarIndicatorElement rotatingRingsWaitingBarIndicatorElement1;
    }
}
