namespace DaldaLor.Panels
{
    partial class SettingsDataManagement
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpReportExpired = new Telerik.WinControls.UI.RadGroupBox();
            this.radCountOnly = new Telerik.WinControls.UI.RadRadioButton();
            this.radBasic = new Telerik.WinControls.UI.RadRadioButton();
            this.radAdvanced = new Telerik.WinControls.UI.RadRadioButton();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.pnlAutoDelete = new Telerik.WinControls.UI.RadGroupBox();
            this.tglDoHistoryPurges = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.spinClearHistory = new Telerik.WinControls.UI.RadSpinEditor();
            this.ddlHistoryRangeType = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.lblSelectAll = new Telerik.WinControls.UI.RadLabel();
            this.radLabel17 = new Telerik.WinControls.UI.RadLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkFullNameResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.chkAgeResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.chkExDateResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.chkSexResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.chkAddressResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.chkDocNumberResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.chkHeightWeightResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.chkHairEyeResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.chkNationalityResult = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            this.chkPortraitImageResult = new Telerik.WinControls.UI.RadCheckBox();
            this.lblPortrait = new Telerik.WinControls.UI.RadLabel();
            this.chkFrontImageResult = new Telerik.WinControls.UI.RadCheckBox();
            this.lblFront = new Telerik.WinControls.UI.RadLabel();
            this.chkOtherImagesResult = new Telerik.WinControls.UI.RadCheckBox();
            this.lblOtherImg = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportExpired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCountOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBasic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAutoDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglDoHistoryPurges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinClearHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlHistoryRangeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSelectAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFullNameResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAgeResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExDateResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSexResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddressResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDocNumberResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeightWeightResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHairEyeResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNationalityResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPortraitImageResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPortrait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFrontImageResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFront)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOtherImagesResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOtherImg)).BeginInit();
            this.grpReportExpired.SuspendLayout();
            this.pnlAutoDelete.SuspendLayout();
            this.radPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radLabel4
            // 
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.radLabel4.Location = new System.Drawing.Point(15, 16);
            this.radLabel4.Size = new System.Drawing.Size(260, 29);
            this.radLabel4.Text = "Data Management Settings";
            this.radLabel4.Name = "radLabel4";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(560, 16);
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Name = "pictureBox1";
            this.toolTip1.SetToolTip(this.pictureBox1, "Hover over the controls on this page to get detailed information");
            // 
            // grpReportExpired
            // 
            this.grpReportExpired.Controls.Add(this.radCountOnly);
            this.grpReportExpired.Controls.Add(this.radBasic);
            this.grpReportExpired.Controls.Add(this.radAdvanced);
            this.grpReportExpired.Controls.Add(this.radLabel9);
            this.grpReportExpired.HeaderText = "Transaction History";
            this.grpReportExpired.Location = new System.Drawing.Point(15, 60);
            this.grpReportExpired.Size = new System.Drawing.Size(577, 115);
            this.grpReportExpired.Name = "grpReportExpired";
            // 
            // radCountOnly
            // 
            this.radCountOnly.Location = new System.Drawing.Point(15, 25);
            this.radCountOnly.Size = new System.Drawing.Size(120, 20);
            this.radCountOnly.Text = "Count only";
            this.radCountOnly.Name = "radCountOnly";
            // 
            // radBasic
            // 
            this.radBasic.Location = new System.Drawing.Point(15, 52);
            this.radBasic.Size = new System.Drawing.Size(120, 20);
            this.radBasic.Text = "Basic";
            this.radBasic.Name = "radBasic";
            // 
            // radAdvanced
            // 
            this.radAdvanced.Location = new System.Drawing.Point(15, 79);
            this.radAdvanced.Size = new System.Drawing.Size(120, 20);
            this.radAdvanced.Text = "Detailed";
            this.radAdvanced.Name = "radAdvanced";
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(150, 25);
            this.radLabel9.Size = new System.Drawing.Size(410, 75);
            this.radLabel9.Text = "Count only keeps the number of scans. Basic keeps each transaction and its result. Detailed also keeps the fields chosen below.";
            this.radLabel9.Name = "radLabel9";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(15, 185);
            this.radLabel5.Size = new System.Drawing.Size(300, 18);
            this.radLabel5.Text = "Automatic deletion of transaction history";
            this.radLabel5.Name = "radLabel5";
            // 
            // pnlAutoDelete
            // 
            this.pnlAutoDelete.Controls.Add(this.tglDoHistoryPurges);
            this.pnlAutoDelete.Controls.Add(this.radLabel2);
            this.pnlAutoDelete.Controls.Add(this.spinClearHistory);
            this.pnlAutoDelete.Controls.Add(this.ddlHistoryRangeType);
            this.pnlAutoDelete.Controls.Add(this.radLabel10);
            this.pnlAutoDelete.HeaderText = "";
            this.pnlAutoDelete.Location = new System.Drawing.Point(15, 208);
            this.pnlAutoDelete.Size = new System.Drawing.Size(577, 60);
            this.pnlAutoDelete.Name = "pnlAutoDelete";
            // 
            // tglDoHistoryPurges
            // 
            this.tglDoHistoryPurges.Location = new System.Drawing.Point(15, 22);
            this.tglDoHistoryPurges.Size = new System.Drawing.Size(60, 20);
            this.tglDoHistoryPurges.OffText = "";
            this.tglDoHistoryPurges.OnText = "";
            this.tglDoHistoryPurges.Name = "tglDoHistoryPurges";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(85, 24);
            this.radLabel2.Size = new System.Drawing.Size(160, 18);
            this.radLabel2.Text = "Delete history older than";
            this.radLabel2.Name = "radLabel2";
            // 
            // spinClearHistory
            // 
            this.spinClearHistory.Location = new System.Drawing.Point(250, 20);
            this.spinClearHistory.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.spinClearHistory.Size = new System.Drawing.Size(60, 24);
            this.spinClearHistory.Name = "spinClearHistory";
            // 
            // ddlHistoryRangeType
            // 
            this.ddlHistoryRangeType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ddlHistoryRangeType.Location = new System.Drawing.Point(320, 20);
            this.ddlHistoryRangeType.NullText = "choose...";
            this.ddlHistoryRangeType.Size = new System.Drawing.Size(100, 24);
            this.ddlHistoryRangeType.Name = "ddlHistoryRangeType";
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(430, 24);
            this.radLabel10.Size = new System.Drawing.Size(130, 18);
            this.radLabel10.Text = "(oldest first)";
            this.radLabel10.Name = "radLabel10";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radLabel7);
            this.radPanel1.Controls.Add(this.lblSelectAll);
            this.radPanel1.Controls.Add(this.radLabel17);
            this.radPanel1.Controls.Add(this.tableLayoutPanel1);
            this.radPanel1.Location = new System.Drawing.Point(15, 280);
            this.radPanel1.Size = new System.Drawing.Size(577, 300);
            this.radPanel1.Name = "radPanel1";
            // 
            // radLabel7
            // 
            this.radLabel7.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.radLabel7.Location = new System.Drawing.Point(10, 8);
            this.radLabel7.Size = new System.Drawing.Size(300, 20);
            this.radLabel7.Text = "Fields kept in Detailed history";
            this.radLabel7.Name = "radLabel7";
            // 
            // lblSelectAll
            // 
            this.lblSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSelectAll.ForeColor = System.Drawing.Color.FromArgb(116, 52, 147);
            this.lblSelectAll.Location = new System.Drawing.Point(470, 8);
            this.lblSelectAll.Size = new System.Drawing.Size(90, 20);
            this.lblSelectAll.Text = "Select all";
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.Click += new System.EventHandler(this.LblSelectAll_Click);
            // 
            // radLabel17
            // 
            this.radLabel17.Location = new System.Drawing.Point(10, 30);
            this.radLabel17.Size = new System.Drawing.Size(550, 18);
            this.radLabel17.Text = "Unchecked fields are left out of each saved transaction.";
            this.radLabel17.Name = "radLabel17";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.chkFullNameResult, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radLabel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkAgeResult, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radLabel3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkExDateResult, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.radLabel6, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkSexResult, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.radLabel11, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkAddressResult, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.radLabel12, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.chkDocNumberResult, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.radLabel13, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.chkHeightWeightResult, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.radLabel14, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkHairEyeResult, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.radLabel15, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkNationalityResult, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.radLabel16, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.chkPortraitImageResult, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblPortrait, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkFrontImageResult, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblFront, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.chkOtherImagesResult, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblOtherImg, 3, 5);
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 55);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(550, 235);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // chkFullNameResult
            // 
            this.chkFullNameResult.Size = new System.Drawing.Size(20, 20);
            this.chkFullNameResult.Name = "chkFullNameResult";
            // 
            // radLabel1
            // 
            this.radLabel1.Size = new System.Drawing.Size(220, 20);
            this.radLabel1.Text = "Full name";
            this.radLabel1.Name = "radLabel1";
            // 
            // chkAgeResult
            // 
            this.chkAgeResult.Size = new System.Drawing.Size(20, 20);
            this.chkAgeResult.Name = "chkAgeResult";
            // 
            // radLabel3
            // 
            this.radLabel3.Size = new System.Drawing.Size(220, 20);
            this.radLabel3.Text = "Date of birth and age";
            this.radLabel3.Name = "radLabel3";
            // 
            // chkExDateResult
            // 
            this.chkExDateResult.Size = new System.Drawing.Size(20, 20);
            this.chkExDateResult.Name = "chkExDateResult";
            // 
            // radLabel6
            // 
            this.radLabel6.Size = new System.Drawing.Size(220, 20);
            this.radLabel6.Text = "Expiration date";
            this.radLabel6.Name = "radLabel6";
            // 
            // chkSexResult
            // 
            this.chkSexResult.Size = new System.Drawing.Size(20, 20);
            this.chkSexResult.Name = "chkSexResult";
            // 
            // radLabel11
            // 
            this.radLabel11.Size = new System.Drawing.Size(220, 20);
            this.radLabel11.Text = "Sex";
            this.radLabel11.Name = "radLabel11";
            // 
            // chkAddressResult
            // 
            this.chkAddressResult.Size = new System.Drawing.Size(20, 20);
            this.chkAddressResult.Name = "chkAddressResult";
            // 
            // radLabel12
            // 
            this.radLabel12.Size = new System.Drawing.Size(220, 20);
            this.radLabel12.Text = "Address";
            this.radLabel12.Name = "radLabel12";
            // 
            // chkDocNumberResult
            // 
            this.chkDocNumberResult.Size = new System.Drawing.Size(20, 20);
            this.chkDocNumberResult.Name = "chkDocNumberResult";
            // 
            // radLabel13
            // 
            this.radLabel13.Size = new System.Drawing.Size(220, 20);
            this.radLabel13.Text = "Document number";
            this.radLabel13.Name = "radLabel13";
            // 
            // chkHeightWeightResult
            // 
            this.chkHeightWeightResult.Size = new System.Drawing.Size(20, 20);
            this.chkHeightWeightResult.Name = "chkHeightWeightResult";
            // 
            // radLabel14
            // 
            this.radLabel14.Size = new System.Drawing.Size(220, 20);
            this.radLabel14.Text = "Height and weight";
            this.radLabel14.Name = "radLabel14";
            // 
            // chkHairEyeResult
            // 
            this.chkHairEyeResult.Size = new System.Drawing.Size(20, 20);
            this.chkHairEyeResult.Name = "chkHairEyeResult";
            // 
            // radLabel15
            // 
            this.radLabel15.Size = new System.Drawing.Size(220, 20);
            this.radLabel15.Text = "Hair and eye color";
            this.radLabel15.Name = "radLabel15";
            // 
            // chkNationalityResult
            // 
            this.chkNationalityResult.Size = new System.Drawing.Size(20, 20);
            this.chkNationalityResult.Name = "chkNationalityResult";
            // 
            // radLabel16
            // 
            this.radLabel16.Size = new System.Drawing.Size(220, 20);
            this.radLabel16.Text = "Nationality and birth place";
            this.radLabel16.Name = "radLabel16";
            // 
            // chkPortraitImageResult
            // 
            this.chkPortraitImageResult.Size = new System.Drawing.Size(20, 20);
            this.chkPortraitImageResult.Name = "chkPortraitImageResult";
            // 
            // lblPortrait
            // 
            this.lblPortrait.Size = new System.Drawing.Size(220, 20);
            this.lblPortrait.Text = "Portrait image";
            this.lblPortrait.Name = "lblPortrait";
            // 
            // chkFrontImageResult
            // 
            this.chkFrontImageResult.Size = new System.Drawing.Size(20, 20);
            this.chkFrontImageResult.Name = "chkFrontImageResult";
            // 
            // lblFront
            // 
            this.lblFront.Size = new System.Drawing.Size(220, 20);
            this.lblFront.Text = "Front image";
            this.lblFront.Name = "lblFront";
            // 
            // chkOtherImagesResult
            // 
            this.chkOtherImagesResult.Size = new System.Drawing.Size(20, 20);
            this.chkOtherImagesResult.Name = "chkOtherImagesResult";
            // 
            // lblOtherImg
            // 
            this.lblOtherImg.Size = new System.Drawing.Size(220, 20);
            this.lblOtherImg.Text = "Other images";
            this.lblOtherImg.Name = "lblOtherImg";
            // 
            // SettingsDataManagement
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.grpReportExpired);
            this.Controls.Add(this.radLabel5);
            this.Controls.Add(this.pnlAutoDelete);
            this.Controls.Add(this.radPanel1);
            this.Name = "_settingsDataManagement";
            this.Size = new System.Drawing.Size(844, 599);
            this.Load += new System.EventHandler(this.SettingsGeneral_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportExpired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCountOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBasic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAutoDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglDoHistoryPurges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinClearHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlHistoryRangeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSelectAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFullNameResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAgeResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExDateResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSexResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddressResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDocNumberResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeightWeightResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHairEyeResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNationalityResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPortraitImageResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPortrait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFrontImageResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFront)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOtherImagesResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOtherImg)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.radPanel1.ResumeLayout(false);
            this.pnlAutoDelete.ResumeLayout(false);
            this.grpReportExpired.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
