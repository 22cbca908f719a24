using System.Windows.Forms;

namespace DaldaLor.Forms
{
    partial class FrmAbout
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.lblAssureVersion = new Telerik.WinControls.UI.RadLabel();
            this.lblVersion = new Telerik.WinControls.UI.RadLabel();
            this.lblUnitId = new Telerik.WinControls.UI.RadLabel();
            this.lblSettingsFile = new Telerik.WinControls.UI.RadLabel();
            this.lblAcuLicenseKeyAbout = new Telerik.WinControls.UI.RadLabel();
            this.lblSettDate = new Telerik.WinControls.UI.RadLabel();
            this.btnUpdate = new Telerik.WinControls.UI.RadButton();
            this.btnUpdateDependencies = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAssureVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnitId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSettingsFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAcuLicenseKeyAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSettDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdateDependencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.lblSettDate);
            this.radGroupBox1.Controls.Add(this.btnUpdate);
            this.radGroupBox1.Controls.Add(this.btnUpdateDependencies);
            this.radGroupBox1.Controls.Add(this.lblSettingsFile);
            this.radGroupBox1.Controls.Add(this.lblAcuLicenseKeyAbout);
            this.radGroupBox1.Controls.Add(this.lblUnitId);
            this.radGroupBox1.Controls.Add(this.lblVersion);
            this.radGroupBox1.Controls.Add(this.lblAssureVersion);
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.radGroupBox1.Name = "radGroupBox1";
            // 
            // 
            // 
            this.radGroupBox1.RootElement.ApplyShapeToControl = true;
            this.radGroupBox1.Size = new System.Drawing.Size(523, 285);
            this.radGroupBox1.TabIndex = 0;
            // 
            // lblAssureVersion
            // 
            this.lblAssureVersion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblAssureVersion.Location = new System.Drawing.Point(24, 52);
            this.lblAssureVersion.Name = "lblAssureVersion";
            this.lblAssureVersion.Size = new System.Drawing.Size(42, 18);
            this.lblAssureVersion.TabIndex = 4;
            this.lblAssureVersion.Text = "version";
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblVersion.Location = new System.Drawing.Point(24, 78);
            this.lblVersion.MinimumSize = new System.Drawing.Size(200, 0);
            this.lblVersion.Name = "lblVersion";
            // 
            // 
            // 
            this.lblVersion.RootElement.MinSize = new System.Drawing.Size(200, 0);
            this.lblVersion.Size = new System.Drawing.Size(200, 18);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text = "version";
            // 
            // lblUnitId
            // 
            this.lblUnitId.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblUnitId.Location = new System.Drawing.Point(24, 110);
            this.lblUnitId.Name = "lblUnitId";
            this.lblUnitId.Size = new System.Drawing.Size(42, 18);
            this.lblUnitId.TabIndex = 9;
            this.lblUnitId.Text = "version";
            // 
            // lblSettingsFile
            // 
            this.lblSettingsFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblSettingsFile.Location = new System.Drawing.Point(24, 140);
            this.lblSettingsFile.Name = "lblSettingsFile";
            this.lblSettingsFile.Size = new System.Drawing.Size(82, 18);
            this.lblSettingsFile.TabIndex = 10;
            this.lblSettingsFile.Text = "Settings File Id:";
            // 
            // lblAcuLicenseKeyAbout
            // 
            this.lblAcuLicenseKeyAbout.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblAcuLicenseKeyAbout.Location = new System.Drawing.Point(24, 140);
            this.lblAcuLicenseKeyAbout.Name = "lblAcuLicenseKeyAbout";
            this.lblAcuLicenseKeyAbout.Size = new System.Drawing.Size(82, 18);
            this.lblAcuLicenseKeyAbout.TabIndex = 10;
            // 
            // lblSettDate
            // 
            this.lblSettDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblSettDate.Location = new System.Drawing.Point(24, 176);
            this.lblSettDate.Name = "lblSettDate";
            this.lblSettDate.Size = new System.Drawing.Size(96, 18);
            this.lblSettDate.TabIndex = 11;
            this.lblSettDate.Text = "Settings File Date:";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(25, 216);
            this.btnUpdate.MinimumSize = new System.Drawing.Size(0, 24);
            this.btnUpdate.Name = "btnUpdate";
            // 
            // 
            // 
            this.btnUpdate.RootElement.MinSize = new System.Drawing.Size(0, 24);
            this.btnUpdate.Size = new System.Drawing.Size(171, 24);
            this.btnUpdate.TabIndex = 58;
            this.btnUpdate.Text = "Update App";
            this.btnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // btnUpdateDependencies
            // 
            this.btnUpdateDependencies.Location = new System.Drawing.Point(295, 216);
            this.btnUpdateDependencies.MinimumSize = new System.Drawing.Size(0, 24);
            this.btnUpdateDependencies.Name = "btnUpdateDependencies";
            // 
            // 
            // 
            this.btnUpdateDependencies.RootElement.MinSize = new System.Drawing.Size(0, 24);
            this.btnUpdateDependencies.Size = new System.Drawing.Size(171, 24);
            this.btnUpdateDependencies.TabIndex = 58;
            this.btnUpdateDependencies.Text = "Update Palidin";
            this.btnUpdateDependencies.Click += new System.EventHandler(this.btnUpdateDependencies_Click);
            // 
            // FrmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 303);
            this.Controls.Add(this.radGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.Padding = new System.Windows.Forms.Padding(9);
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " About PALIDIN Desktop";
            this.Load += new System.EventHandler(this.FrmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAssureVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnitId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSettingsFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAcuLicenseKeyAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSettDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdateDependencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadLabel lblAssureVersion;
        private Telerik.WinControls.UI.RadLabel lblVersion;
        private Telerik.WinControls.UI.RadLabel lblSettingsFile;
        private Telerik.WinControls.UI.RadLabel lblAcuLicenseKeyAbout;
        private Telerik.WinControls.UI.RadLabel lblUnitId;
        private Telerik.WinControls.UI.RadLabel lblSettDate;
        private Telerik.WinControls.UI.RadButton btnUpdate;
        private Telerik.WinControls.UI.RadButton btnUpdateDependencies;
    }
}
