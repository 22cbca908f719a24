using Telerik.WinControls.Themes;
using Telerik.WinControls;
using DaldaLor.Panels;

namespace DaldaLor
{
    partial class MainForm2 : global::Telerik.WinControls.UI.ShapedForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            this.radTitleBar1 = new Telerik.WinControls.UI.RadTitleBar();
            this.rpvTop = new Telerik.WinControls.UI.RadPageView();
            this.pvpHomeParent = new Telerik.WinControls.UI.RadPageViewPage();
            this.comboBoxFlow = new System.Windows.Forms.ComboBox();
            this.lblUnitIdAbout = new Telerik.WinControls.UI.RadLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblEventMessages = new Telerik.WinControls.UI.RadLabel();
            this.lblScannerStatus = new Telerik.WinControls.UI.RadLabel();
            this.pvpResultsParent = new Telerik.WinControls.UI.RadPageViewPage();
            this.rpvResults = new Telerik.WinControls.UI.RadPageView();
            this.pvpResultsMain = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsImages = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsBiographic = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsDMV = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsAuthentication = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsChip = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsReport = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpResultsReportCensored = new Telerik.WinControls.UI.RadPageViewPage();
            this.pvpSettingsParent = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.btnAbout = new Telerik.WinControls.UI.RadButton();
            this.ddlSettingsProfile = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.rpvSettings = new Telerik.WinControls.UI.RadPageView();
            this.pvpSettingsGeneral = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsGeneral1 = new DaldaLor.Panels.SettingsGeneral();
            this.pvpSettingsSampling = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsSampleCollection1 = new DaldaLor.Panels.SettingsSampleCollection();
            this.pvpSettingsReport = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsTransactionReport1 = new DaldaLor.Panels.SettingsTransactionReport();
            this.roundRectShape1 = new Telerik.WinControls.RoundRectShape(this.components);
            this.pvpSettingsAuth = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsAuth1 = new DaldaLor.Panels.SettingsAuth();
            this.pvpSettingsExpired = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsExpired1 = new DaldaLor.Panels.SettingsExpired();
            this.pvpAgeVerification = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsAgeVerification1 = new DaldaLor.Panels.SettingsAgeVerification();
            this.pvpSettingsPopup = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsPopup1 = new DaldaLor.Panels.SettingsPopup();
            this.pvpSettingsDisplay = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsDisplay1 = new DaldaLor.Panels.SettingsDisplay();
            this.pvpExportsParent = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsExports1 = new DaldaLor.Panels.SettingsExports();
            this.pvpSupportParent = new Telerik.WinControls.UI.RadPageViewPage();
            this.supportPanel = new DaldaLor.Panels.SupportPanel();
            this.pvpDataManagement = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsDataManagement1 = new DaldaLor.Panels.SettingsDataManagement();
            this.pvpCustomFields = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsCustomFields1 = new DaldaLor.Panels.SettingsCustomFields();
            this.pvpEnterprise = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsEnterprise1 = new DaldaLor.Panels.SettingsEnterprise();
            this.pvpScanProfiles = new Telerik.WinControls.UI.RadPageViewPage();
            this._settingsProfiles1 = new DaldaLor.Panels.SettingsProfiles();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.lblExceptionMessage = new Telerik.WinControls.UI.RadLabelElement();
            this.lblVersion = new Telerik.WinControls.UI.RadLabel();
            this.lblAssureVersion = new Telerik.WinControls.UI.RadLabel();
            this.lblExpDate = new Telerik.WinControls.UI.RadLabel();
            this.lblMachineName = new Telerik.WinControls.UI.RadLabel();
            this.lblUnitId = new Telerik.WinControls.UI.RadLabel();
            this.lblAcuLicenseKeyAbout = new Telerik.WinControls.UI.RadLabel();
            this.telerikMetroBlueTheme1 = new Telerik.WinControls.Themes.TelerikMetroBlueTheme();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.backgroundWorkerSample = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerReport = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpvTop)).BeginInit();
            this.rpvTop.SuspendLayout();
            this.pvpHomeParent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pvpResultsParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rpvResults)).BeginInit();
            this.rpvResults.SuspendLayout();
            this.pvpSettingsParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlSettingsProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpvSettings)).BeginInit();
            this.rpvSettings.SuspendLayout();
            this.pvpSettingsGeneral.SuspendLayout();
            this.pvpSettingsSampling.SuspendLayout();
            this.pvpSettingsReport.SuspendLayout();
            this.pvpSettingsAuth.SuspendLayout();
            this.pvpSettingsExpired.SuspendLayout();
            this.pvpAgeVerification.SuspendLayout();
            this.pvpSettingsPopup.SuspendLayout();
            this.pvpSettingsDisplay.SuspendLayout();
            this.pvpSupportParent.SuspendLayout();
            this.pvpDataManagement.SuspendLayout();
            this.pvpCustomFields.SuspendLayout();
            this.pvpEnterprise.SuspendLayout();
            this.pvpScanProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAssureVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExpDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMachineName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnitId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAcuLicenseKeyAbout)).BeginInit();
            this.SuspendLayout();
            // 
            // radTitleBar1
            // 
            this.radTitleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radTitleBar1.Location = new System.Drawing.Point(0, 0);
            this.radTitleBar1.Name = "radTitleBar1";
            this.radTitleBar1.Size = new System.Drawing.Size(1123, 65);
            this.radTitleBar1.TabIndex = 3;
            this.radTitleBar1.Text = "radTitleBar1";
            // 
            // rpvTop
            // 
            this.rpvTop.BackColor = System.Drawing.SystemColors.Control;
            this.rpvTop.Controls.Add(this.pvpHomeParent);
            this.rpvTop.Controls.Add(this.pvpResultsParent);
            this.rpvTop.Controls.Add(this.pvpSettingsParent);
            this.rpvTop.Controls.Add(this.pvpExportsParent);
            this.rpvTop.Controls.Add(this.pvpSupportParent);
            this.rpvTop.DefaultPage = this.pvpHomeParent;
            this.rpvTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rpvTop.ItemHeight = 30;
            this.rpvTop.Location = new System.Drawing.Point(0, 65);
            this.rpvTop.Name = "rpvTop";
            this.rpvTop.SelectedPage = this.pvpHomeParent;
            this.rpvTop.Size = new System.Drawing.Size(1123, 672);
            this.rpvTop.TabIndex = 4;
            this.rpvTop.ThemeName = "TelerikMetroBlue";
            this.rpvTop.SelectedPageChanging += new Telerik.WinControls.UI.RadPageViewCancelEventHandler(this.RpvTop_SelectedPageChanging);
            this.rpvTop.SelectedPageChanged += new System.EventHandler(this.RpvTop_SelectedPageChanged);
            // 
            // pvpHomeParent
            // 
            this.pvpHomeParent.BackColor = System.Drawing.Color.White;
            this.pvpHomeParent.Controls.Add(this.comboBoxFlow);
            this.pvpHomeParent.Controls.Add(this.lblUnitIdAbout);
            this.pvpHomeParent.Controls.Add(this.tableLayoutPanel1);
            this.pvpHomeParent.ItemSize = new System.Drawing.SizeF(97F, 34F);
            this.pvpHomeParent.Location = new System.Drawing.Point(5, 39);
            this.pvpHomeParent.Name = "pvpHomeParent";
            this.pvpHomeParent.Size = new System.Drawing.Size(1113, 628);
            this.pvpHomeParent.Text = "Home";
            // 
            // comboBoxFlow
            // 
            this.comboBoxFlow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxFlow.DropDownWidth = 25;
            this.comboBoxFlow.FormattingEnabled = true;
            this.comboBoxFlow.Location = new System.Drawing.Point(934, 473);
            this.comboBoxFlow.Name = "comboBoxFlow";
            this.comboBoxFlow.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFlow.TabIndex = 10;
            this.comboBoxFlow.Visible = false;
            this.comboBoxFlow.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFlow_SelectedIndexChanged);
            // 
            // lblUnitIdAbout
            // 
            this.lblUnitIdAbout.Location = new System.Drawing.Point(784, 475);
            this.lblUnitIdAbout.Name = "lblUnitIdAbout";
            this.lblUnitIdAbout.Size = new System.Drawing.Size(114, 18);
            this.lblUnitIdAbout.TabIndex = 9;
            this.lblUnitIdAbout.Text = "Unit ID: {0}";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblEventMessages, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblScannerStatus, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(609, 301);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblEventMessages
            // 
            this.lblEventMessages.AutoSize = false;
            this.lblEventMessages.BackColor = System.Drawing.Color.White;
            this.lblEventMessages.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEventMessages.Font = new System.Drawing.Font("Arial", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEventMessages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(55)))), ((int)(((byte)(111)))));
            this.lblEventMessages.Location = new System.Drawing.Point(3, 34);
            this.lblEventMessages.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblEventMessages.Name = "lblEventMessages";
            this.lblEventMessages.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            // 
            // 
            // 
            this.lblEventMessages.RootElement.BackColor = System.Drawing.Color.White;
            this.lblEventMessages.RootElement.Font = new System.Drawing.Font("Arial", 14.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEventMessages.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(55)))), ((int)(((byte)(111)))));
            this.lblEventMessages.Size = new System.Drawing.Size(600, 30);
            this.lblEventMessages.TabIndex = 4;
            this.lblEventMessages.Text = "Insert a document to begin scanning";
            // 
            // lblScannerStatus
            // 
            this.lblScannerStatus.AutoSize = false;
            this.lblScannerStatus.BackColor = System.Drawing.Color.White;
            this.lblScannerStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScannerStatus.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblScannerStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(55)))), ((int)(((byte)(111)))));
            this.lblScannerStatus.Location = new System.Drawing.Point(3, 62);
            this.lblScannerStatus.Margin = new System.Windows.Forms.Padding(3, 28, 0, 0);
            this.lblScannerStatus.Name = "lblScannerStatus";
            this.lblScannerStatus.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            // 
            // 
            // 
            this.lblScannerStatus.RootElement.BackColor = System.Drawing.Color.White;
            this.lblScannerStatus.RootElement.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblScannerStatus.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(55)))), ((int)(((byte)(111)))));
            this.lblScannerStatus.Size = new System.Drawing.Size(600, 25);
            this.lblScannerStatus.TabIndex = 7;
            this.lblScannerStatus.Text = "This Device Has Been Deactivated";
            this.lblScannerStatus.Visible = false;
            // 
            // pvpResultsParent
            // 
            this.pvpResultsParent.Controls.Add(this.rpvResults);
            this.pvpResultsParent.ItemSize = new System.Drawing.SizeF(77F, 34F);
            this.pvpResultsParent.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsParent.Name = "pvpResultsParent";
            this.pvpResultsParent.Size = new System.Drawing.Size(1113, 628);
            this.pvpResultsParent.Text = "Results";
            // 
            // rpvResults
            // 
            this.rpvResults.BackColor = System.Drawing.SystemColors.Control;
            this.rpvResults.Controls.Add(this.pvpResultsMain);
            this.rpvResults.Controls.Add(this.pvpResultsImages);
            this.rpvResults.Controls.Add(this.pvpResultsBiographic);
            this.rpvResults.Controls.Add(this.pvpResultsDMV);
            this.rpvResults.Controls.Add(this.pvpResultsAuthentication);
            this.rpvResults.Controls.Add(this.pvpResultsChip);
            this.rpvResults.Controls.Add(this.pvpResultsReport);
            this.rpvResults.Controls.Add(this.pvpResultsReportCensored);
            this.rpvResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvResults.ItemHeight = 30;
            this.rpvResults.Location = new System.Drawing.Point(0, 0);
            this.rpvResults.Name = "rpvResults";
            this.rpvResults.SelectedPage = this.pvpResultsMain;
            this.rpvResults.Size = new System.Drawing.Size(1113, 628);
            this.rpvResults.TabIndex = 1;
            this.rpvResults.ThemeName = "TelerikMetroBlue";
            this.rpvResults.SelectedPageChanging += new Telerik.WinControls.UI.RadPageViewCancelEventHandler(this.RpvResults_SelectedPageChanging);
            // 
            // pvpResultsMain
            // 
            this.pvpResultsMain.ItemSize = new System.Drawing.SizeF(152F, 34F);
            this.pvpResultsMain.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsMain.Name = "pvpResultsMain";
            this.pvpResultsMain.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsMain.Text = "Document Results";
            // 
            // pvpResultsImages
            // 
            this.pvpResultsImages.ItemSize = new System.Drawing.SizeF(68F, 34F);
            this.pvpResultsImages.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsImages.Name = "pvpResultsImages";
            this.pvpResultsImages.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsImages.Text = "Images";
            // 
            // pvpResultsBiographic
            // 
            this.pvpResultsBiographic.ItemSize = new System.Drawing.SizeF(105F, 34F);
            this.pvpResultsBiographic.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsBiographic.Name = "pvpResultsBiographic";
            this.pvpResultsBiographic.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsBiographic.Text = "Biographic";
            // 
            // pvpResultsDMV
            // 
            this.pvpResultsDMV.ItemSize = new System.Drawing.SizeF(132F, 34F);
            this.pvpResultsDMV.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsDMV.Name = "pvpResultsDMV";
            this.pvpResultsDMV.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsDMV.Text = "ID Field Details";
            // 
            // pvpResultsAuthentication
            // 
            this.pvpResultsAuthentication.ItemSize = new System.Drawing.SizeF(118F, 34F);
            this.pvpResultsAuthentication.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsAuthentication.Name = "pvpResultsAuthentication";
            this.pvpResultsAuthentication.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsAuthentication.Text = "Document Results";
            // 
            // pvpResultsChip
            // 
            this.pvpResultsChip.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.pvpResultsChip.ItemSize = new System.Drawing.SizeF(63F, 34F);
            this.pvpResultsChip.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsChip.Name = "pvpResultsChip";
            this.pvpResultsChip.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsChip.Text = "Chip Data";
            // 
            // pvpResultsReport
            // 
            this.pvpResultsReport.ItemSize = new System.Drawing.SizeF(121F, 34F);
            this.pvpResultsReport.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsReport.Name = "pvpResultsReport";
            this.pvpResultsReport.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsReport.Text = "Transaction Report";
            // 
            // pvpResultsReportCensored
            // 
            this.pvpResultsReportCensored.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.pvpResultsReportCensored.ItemSize = new System.Drawing.SizeF(161F, 34F);
            this.pvpResultsReportCensored.Location = new System.Drawing.Point(5, 39);
            this.pvpResultsReportCensored.Name = "pvpResultsReportCensored";
            this.pvpResultsReportCensored.Size = new System.Drawing.Size(1103, 584);
            this.pvpResultsReportCensored.Text = "Redacted Report";
            // 
            // pvpSettingsParent
            // 
            this.pvpSettingsParent.Controls.Add(this.radPanel1);
            this.pvpSettingsParent.Controls.Add(this.rpvSettings);
            this.pvpSettingsParent.ItemSize = new System.Drawing.SizeF(87F, 34F);
            this.pvpSettingsParent.Location = new System.Drawing.Point(5, 39);
            this.pvpSettingsParent.Name = "pvpSettingsParent";
            this.pvpSettingsParent.Size = new System.Drawing.Size(1113, 628);
            this.pvpSettingsParent.Text = "Settings";
            // 
            // radPanel1
            // 
            this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.radPanel1.Controls.Add(this.btnAbout);
            this.radPanel1.Controls.Add(this.ddlSettingsProfile);
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radPanel1.Location = new System.Drawing.Point(5, 560);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(1105, 67);
            this.radPanel1.TabIndex = 1;
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImageAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAbout.Location = new System.Drawing.Point(998, 3);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(104, 57);
            this.btnAbout.TabIndex = 5;
            this.btnAbout.Text = "ABOUT";
            this.btnAbout.Click += new System.EventHandler(this.BtnAbout_Click);
            // 
            // ddlSettingsProfile
            // 
            this.ddlSettingsProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ddlSettingsProfile.Location = new System.Drawing.Point(99, 25);
            this.ddlSettingsProfile.Name = "ddlSettingsProfile";
            this.ddlSettingsProfile.Size = new System.Drawing.Size(277, 20);
            this.ddlSettingsProfile.TabIndex = 6;
            this.ddlSettingsProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ddlSettingsProfile.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.DdlSettingsProfile_SelectedIndexChanged);
            // 
            // radLabel1
            // 
            this.radLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radLabel1.Location = new System.Drawing.Point(3, 27);
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Size = new System.Drawing.Size(90, 16);
            this.radLabel1.TabIndex = 3;
            this.radLabel1.Text = "Active Profile";
            // 
            // rpvSettings
            // 
            this.rpvSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rpvSettings.BackColor = System.Drawing.SystemColors.Control;
            this.rpvSettings.Controls.Add(this.pvpSettingsGeneral);
            this.rpvSettings.Controls.Add(this.pvpSettingsSampling);
            this.rpvSettings.Controls.Add(this.pvpSettingsReport);
            this.rpvSettings.Controls.Add(this.pvpSettingsAuth);
            this.rpvSettings.Controls.Add(this.pvpSettingsExpired);
            this.rpvSettings.Controls.Add(this.pvpAgeVerification);
            this.rpvSettings.Controls.Add(this.pvpSettingsPopup);
            this.rpvSettings.Controls.Add(this.pvpSettingsDisplay);
            this.rpvSettings.Controls.Add(this.pvpDataManagement);
            this.rpvSettings.Controls.Add(this.pvpCustomFields);
            this.rpvSettings.Controls.Add(this.pvpEnterprise);
            this.rpvSettings.Controls.Add(this.pvpScanProfiles);
            this.rpvSettings.ItemHeight = 26;
            this.rpvSettings.Location = new System.Drawing.Point(1, 0);
            this.rpvSettings.Name = "rpvSettings";
            this.rpvSettings.SelectedPage = this.pvpSettingsGeneral;
            this.rpvSettings.Size = new System.Drawing.Size(1109, 630);
            this.rpvSettings.TabIndex = 2;
            this.rpvSettings.ThemeName = "TelerikMetroBlue";
            this.rpvSettings.SelectedPageChanging += new Telerik.WinControls.UI.RadPageViewCancelEventHandler(this.RpvSettings_SelectedPageChanging);
            // 
            // pvpSettingsGeneral
            // 
            this.pvpSettingsGeneral.BackColor = System.Drawing.Color.White;
            this.pvpSettingsGeneral.Controls.Add(this._settingsGeneral1);
            this.pvpSettingsGeneral.ItemSize = new System.Drawing.SizeF(63F, 24F);
            this.pvpSettingsGeneral.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsGeneral.Name = "pvpSettingsGeneral";
            this.pvpSettingsGeneral.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsGeneral.Text = "General";
            // 
            // _settingsGeneral1
            // 
            this._settingsGeneral1.BackColor = System.Drawing.Color.White;
            this._settingsGeneral1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsGeneral1.Location = new System.Drawing.Point(0, 0);
            this._settingsGeneral1.Name = "_settingsGeneral1";
            this._settingsGeneral1.Size = new System.Drawing.Size(1099, 596);
            this._settingsGeneral1.TabIndex = 0;
            // 
            // pvpSettingsSampling
            // 
            this.pvpSettingsSampling.BackColor = System.Drawing.Color.White;
            this.pvpSettingsSampling.Controls.Add(this._settingsSampleCollection1);
            this.pvpSettingsSampling.ItemSize = new System.Drawing.SizeF(109F, 24F);
            this.pvpSettingsSampling.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsSampling.Name = "pvpSettingsSampling";
            this.pvpSettingsSampling.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsSampling.Text = "Sample";
            // 
            // _settingsSampleCollection1
            // 
            this._settingsSampleCollection1.AccessibleRole = System.Windows.Forms.AccessibleRole.Application;
            this._settingsSampleCollection1.BackColor = System.Drawing.Color.White;
            this._settingsSampleCollection1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsSampleCollection1.Location = new System.Drawing.Point(0, 0);
            this._settingsSampleCollection1.Name = "_settingsSampleCollection1";
            this._settingsSampleCollection1.Size = new System.Drawing.Size(1099, 596);
            this._settingsSampleCollection1.TabIndex = 0;
            // 
            // pvpSettingsReport
            // 
            this.pvpSettingsReport.BackColor = System.Drawing.Color.White;
            this.pvpSettingsReport.Controls.Add(this._settingsTransactionReport1);
            this.pvpSettingsReport.ItemSize = new System.Drawing.SizeF(124F, 24F);
            this.pvpSettingsReport.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsReport.Name = "pvpSettingsReport";
            this.pvpSettingsReport.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsReport.Text = "Transaction Report";
            // 
            // _settingsTransactionReport1
            // 
            this._settingsTransactionReport1.BackColor = System.Drawing.Color.White;
            this._settingsTransactionReport1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsTransactionReport1.Location = new System.Drawing.Point(0, 0);
            this._settingsTransactionReport1.Name = "_settingsTransactionReport1";
            this._settingsTransactionReport1.Size = new System.Drawing.Size(1099, 596);
            this._settingsTransactionReport1.TabIndex = 0;
            // 
            // pvpSettingsAuth
            // 
            this.pvpSettingsAuth.Controls.Add(this._settingsAuth1);
            this.pvpSettingsAuth.ItemSize = new System.Drawing.SizeF(54F, 24F);
            this.pvpSettingsAuth.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsAuth.Name = "pvpSettingsAuth";
            this.pvpSettingsAuth.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsAuth.Text = "Authentication";
            // 
            // _settingsAuth1
            // 
            this._settingsAuth1.BackColor = System.Drawing.Color.White;
            this._settingsAuth1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsAuth1.Location = new System.Drawing.Point(0, 0);
            this._settingsAuth1.Name = "_settingsAuth1";
            this._settingsAuth1.Size = new System.Drawing.Size(1099, 596);
            this._settingsAuth1.TabIndex = 0;
            // 
            // pvpSettingsExpired
            // 
            this.pvpSettingsExpired.BackColor = System.Drawing.Color.White;
            this.pvpSettingsExpired.Controls.Add(this._settingsExpired1);
            this.pvpSettingsExpired.ItemSize = new System.Drawing.SizeF(55F, 24F);
            this.pvpSettingsExpired.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsExpired.Name = "pvpSettingsExpired";
            this.pvpSettingsExpired.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsExpired.Text = "Expiration";
            // 
            // _settingsExpired1
            // 
            this._settingsExpired1.BackColor = System.Drawing.Color.White;
            this._settingsExpired1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsExpired1.Location = new System.Drawing.Point(0, 0);
            this._settingsExpired1.Name = "_settingsExpired1";
            this._settingsExpired1.Size = new System.Drawing.Size(1099, 596);
            this._settingsExpired1.TabIndex = 0;
            // 
            // pvpAgeVerification
            // 
            this.pvpAgeVerification.BackColor = System.Drawing.Color.White;
            this.pvpAgeVerification.Controls.Add(this._settingsAgeVerification1);
            this.pvpAgeVerification.ItemSize = new System.Drawing.SizeF(136F, 24F);
            this.pvpAgeVerification.Location = new System.Drawing.Point(5, 29);
            this.pvpAgeVerification.Name = "pvpAgeVerification";
            this.pvpAgeVerification.Size = new System.Drawing.Size(1099, 596);
            this.pvpAgeVerification.Text = "Verification & Error";
            // 
            // _settingsAgeVerification1
            // 
            this._settingsAgeVerification1.BackColor = System.Drawing.Color.White;
            this._settingsAgeVerification1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsAgeVerification1.Location = new System.Drawing.Point(0, 0);
            this._settingsAgeVerification1.Name = "_settingsAgeVerification1";
            this._settingsAgeVerification1.Size = new System.Drawing.Size(1099, 596);
            this._settingsAgeVerification1.TabIndex = 0;
            // 
            // pvpSettingsPopup
            // 
            this.pvpSettingsPopup.BackColor = System.Drawing.Color.White;
            this.pvpSettingsPopup.Controls.Add(this._settingsPopup1);
            this.pvpSettingsPopup.ItemSize = new System.Drawing.SizeF(82F, 24F);
            this.pvpSettingsPopup.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsPopup.Name = "pvpSettingsPopup";
            this.pvpSettingsPopup.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsPopup.Text = "Notification";
            // 
            // _settingsPopup1
            // 
            this._settingsPopup1.BackColor = System.Drawing.Color.White;
            this._settingsPopup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsPopup1.Location = new System.Drawing.Point(0, 0);
            this._settingsPopup1.Name = "_settingsPopup1";
            this._settingsPopup1.Size = new System.Drawing.Size(1099, 596);
            this._settingsPopup1.TabIndex = 0;
            // 
            // pvpSettingsDisplay
            // 
            this.pvpSettingsDisplay.BackColor = System.Drawing.Color.White;
            this.pvpSettingsDisplay.Controls.Add(this._settingsDisplay1);
            this.pvpSettingsDisplay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pvpSettingsDisplay.ItemSize = new System.Drawing.SizeF(127F, 24F);
            this.pvpSettingsDisplay.Location = new System.Drawing.Point(5, 29);
            this.pvpSettingsDisplay.Name = "pvpSettingsDisplay";
            this.pvpSettingsDisplay.Size = new System.Drawing.Size(1099, 596);
            this.pvpSettingsDisplay.Text = "Document Details";
            // 
            // _settingsDisplay1
            // 
            this._settingsDisplay1.BackColor = System.Drawing.Color.White;
            this._settingsDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsDisplay1.Location = new System.Drawing.Point(0, 0);
            this._settingsDisplay1.Name = "_settingsDisplay1";
            this._settingsDisplay1.Size = new System.Drawing.Size(1099, 596);
            this._settingsDisplay1.TabIndex = 0;
            // 
            // pvpExportsParent
            // 
            this.pvpExportsParent.Controls.Add(this._settingsExports1);
            this.pvpExportsParent.ItemSize = new System.Drawing.SizeF(62F, 34F);
            this.pvpExportsParent.Location = new System.Drawing.Point(5, 39);
            this.pvpExportsParent.Name = "pvpExportsParent";
            this.pvpExportsParent.Size = new System.Drawing.Size(1113, 628);
            this.pvpExportsParent.Text = "Exports";
            // 
            // _settingsExports1
            // 
            this._settingsExports1.BackColor = System.Drawing.Color.White;
            this._settingsExports1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsExports1.Location = new System.Drawing.Point(0, 0);
            this._settingsExports1.Name = "_settingsExports1";
            this._settingsExports1.Size = new System.Drawing.Size(1099, 596);
            this._settingsExports1.TabIndex = 0;
            // 
            // pvpSupportParent
            // 
            this.pvpSupportParent.Controls.Add(this.supportPanel);
            this.pvpSupportParent.ItemSize = new System.Drawing.SizeF(62F, 34F);
            this.pvpSupportParent.Location = new System.Drawing.Point(5, 39);
            this.pvpSupportParent.Name = "pvpSupportParent";
            this.pvpSupportParent.Size = new System.Drawing.Size(1113, 628);
            this.pvpSupportParent.Text = "Support";
            // 
            // supportPanel
            // 
            this.supportPanel.BackColor = System.Drawing.Color.White;
            this.supportPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.supportPanel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.supportPanel.Location = new System.Drawing.Point(0, 0);
            this.supportPanel.Name = "supportPanel";
            this.supportPanel.Size = new System.Drawing.Size(1113, 628);
            this.supportPanel.TabIndex = 0;
            // 
            // pvpDataManagement
            // 
            this.pvpDataManagement.BackColor = System.Drawing.Color.White;
            this.pvpDataManagement.Controls.Add(this._settingsDataManagement1);
            this.pvpDataManagement.ItemSize = new System.Drawing.SizeF(150F, 24F);
            this.pvpDataManagement.Location = new System.Drawing.Point(5, 29);
            this.pvpDataManagement.Name = "pvpDataManagement";
            this.pvpDataManagement.Size = new System.Drawing.Size(1099, 596);
            this.pvpDataManagement.Text = "Data Management";
            // 
            // _settingsDataManagement1
            // 
            this._settingsDataManagement1.BackColor = System.Drawing.Color.White;
            this._settingsDataManagement1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsDataManagement1.Location = new System.Drawing.Point(0, 0);
            this._settingsDataManagement1.Name = "_settingsDataManagement1";
            this._settingsDataManagement1.Size = new System.Drawing.Size(1099, 596);
            this._settingsDataManagement1.TabIndex = 0;
            // 
            // pvpCustomFields
            // 
            this.pvpCustomFields.BackColor = System.Drawing.Color.White;
            this.pvpCustomFields.Controls.Add(this._settingsCustomFields1);
            this.pvpCustomFields.ItemSize = new System.Drawing.SizeF(113F, 24F);
            this.pvpCustomFields.Location = new System.Drawing.Point(5, 29);
            this.pvpCustomFields.Name = "pvpCustomFields";
            this.pvpCustomFields.Size = new System.Drawing.Size(1099, 596);
            this.pvpCustomFields.Text = "Custom Fields";
            // 
            // _settingsCustomFields1
            // 
            this._settingsCustomFields1.BackColor = System.Drawing.Color.White;
            this._settingsCustomFields1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsCustomFields1.Location = new System.Drawing.Point(0, 0);
            this._settingsCustomFields1.Name = "_settingsCustomFields1";
            this._settingsCustomFields1.Size = new System.Drawing.Size(1099, 596);
            this._settingsCustomFields1.TabIndex = 0;
            // 
            // pvpEnterprise
            // 
            this.pvpEnterprise.BackColor = System.Drawing.Color.White;
            this.pvpEnterprise.Controls.Add(this._settingsEnterprise1);
            this.pvpEnterprise.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.pvpEnterprise.ItemSize = new System.Drawing.SizeF(100F, 24F);
            this.pvpEnterprise.Location = new System.Drawing.Point(5, 29);
            this.pvpEnterprise.Name = "pvpEnterprise";
            this.pvpEnterprise.Size = new System.Drawing.Size(1099, 596);
            this.pvpEnterprise.Text = "Enterprise";
            // 
            // _settingsEnterprise1
            // 
            this._settingsEnterprise1.BackColor = System.Drawing.Color.White;
            this._settingsEnterprise1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsEnterprise1.Location = new System.Drawing.Point(0, 0);
            this._settingsEnterprise1.Name = "_settingsEnterprise1";
            this._settingsEnterprise1.Size = new System.Drawing.Size(1099, 596);
            this._settingsEnterprise1.TabIndex = 0;
            // 
            // pvpScanProfiles
            // 
            this.pvpScanProfiles.BackColor = System.Drawing.Color.White;
            this.pvpScanProfiles.Controls.Add(this._settingsProfiles1);
            this.pvpScanProfiles.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.pvpScanProfiles.ItemSize = new System.Drawing.SizeF(109F, 24F);
            this.pvpScanProfiles.Location = new System.Drawing.Point(5, 29);
            this.pvpScanProfiles.Name = "pvpScanProfiles";
            this.pvpScanProfiles.Size = new System.Drawing.Size(1099, 596);
            this.pvpScanProfiles.Text = "Scan Profiles";
            // 
            // _settingsProfiles1
            // 
            this._settingsProfiles1.BackColor = System.Drawing.Color.White;
            this._settingsProfiles1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsProfiles1.Location = new System.Drawing.Point(0, 0);
            this._settingsProfiles1.Name = "_settingsProfiles1";
            this._settingsProfiles1.Size = new System.Drawing.Size(1099, 596);
            this._settingsProfiles1.TabIndex = 0;
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.lblExceptionMessage});
            this.radStatusStrip1.Controls.Add(this.lblAssureVersion);
            this.radStatusStrip1.Controls.Add(this.lblExpDate);
            this.radStatusStrip1.Controls.Add(this.lblVersion);
            this.radStatusStrip1.Controls.Add(this.lblMachineName);
            this.radStatusStrip1.Controls.Add(this.lblUnitId);
            this.radStatusStrip1.Controls.Add(this.lblAcuLicenseKeyAbout);
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 737);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(1123, 44);
            this.radStatusStrip1.SizingGrip = false;
            this.radStatusStrip1.TabIndex = 5;
            this.radStatusStrip1.Text = "radStatusStrip1";
            // 
            // lblExceptionMessage
            // 
            this.lblExceptionMessage.Bounds = new System.Drawing.Rectangle(3, 3, 1101, 38);
            this.lblExceptionMessage.Font = new System.Drawing.Font("Arial", 10.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExceptionMessage.StretchVertically = true;
            this.lblExceptionMessage.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.lblExceptionMessage.GetChildAt(0).GetChildAt(2))).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(55)))), ((int)(((byte)(111)))));
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.White;
            this.lblVersion.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(761, 10);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(28, 16);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text = "v5.2";
            // 
            // lblAssureVersion
            // 
            this.lblAssureVersion.BackColor = System.Drawing.Color.White;
            this.lblAssureVersion.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssureVersion.Location = new System.Drawing.Point(510, 10);
            this.lblAssureVersion.Name = "lblAssureVersion";
            this.lblAssureVersion.Size = new System.Drawing.Size(237, 16);
            this.lblAssureVersion.TabIndex = 6;
            this.lblAssureVersion.Text = "AssureID vx.x.x   Library vx.x.x.x";
            // 
            // lblExpDate
            // 
            this.lblExpDate.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpDate.Location = new System.Drawing.Point(50, 29);
            this.lblExpDate.Name = "lblExpDate";
            this.lblExpDate.Size = new System.Drawing.Size(666, 16);
            this.lblExpDate.TabIndex = 7;
            this.lblExpDate.Text = "Lic. Expiration: Mon dd,yyyy      Device: QUATAVO351520100009";
            // 
            // lblMachineName
            // 
            this.lblMachineName.BackColor = System.Drawing.Color.White;
            this.lblMachineName.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMachineName.Location = new System.Drawing.Point(889, 10);
            this.lblMachineName.Name = "lblMachineName";
            this.lblMachineName.Size = new System.Drawing.Size(97, 16);
            this.lblMachineName.TabIndex = 8;
            this.lblMachineName.Text = "machine1";
            // 
            // lblUnitId
            // 
            this.lblUnitId.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnitId.Location = new System.Drawing.Point(712, 29);
            this.lblUnitId.Name = "lblUnitId";
            this.lblUnitId.Size = new System.Drawing.Size(114, 16);
            this.lblUnitId.TabIndex = 8;
            this.lblUnitId.Text = "Unit Id.: 999-555-777";
            this.lblUnitId.Visible = false;
            // 
            // lblAcuLicenseKeyAbout
            // 
            this.lblAcuLicenseKeyAbout.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcuLicenseKeyAbout.Location = new System.Drawing.Point(865, 29);
            this.lblAcuLicenseKeyAbout.Name = "lblAcuLicenseKeyAbout";
            this.lblAcuLicenseKeyAbout.Size = new System.Drawing.Size(53, 16);
            this.lblAcuLicenseKeyAbout.TabIndex = 11;
            this.lblAcuLicenseKeyAbout.Text = "Unknown";
            this.lblAcuLicenseKeyAbout.Visible = false;
            // 
            // backgroundWorkerSample
            // 
            this.backgroundWorkerSample.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerSample_DoWork);
            this.backgroundWorkerSample.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerSample_RunWorkerCompleted);
            // 
            // backgroundWorkerReport
            // 
            this.backgroundWorkerReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerReport_DoWork);
            this.backgroundWorkerReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerReport_RunWorkerCompleted);
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1123, 781);
            this.Controls.Add(this.rpvTop);
            this.Controls.Add(this.radStatusStrip1);
            this.Controls.Add(this.radTitleBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1125, 794);
            this.Name = "MainForm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VeriScan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm2_FormClosing);
            this.Load += new System.EventHandler(this.MainForm2_Load);
            this.Shown += new System.EventHandler(this.MainForm2_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.rpvTop)).EndInit();
            this.rpvTop.ResumeLayout(false);
            this.pvpHomeParent.ResumeLayout(false);
            this.pvpHomeParent.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pvpResultsParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rpvResults)).EndInit();
            this.rpvResults.ResumeLayout(false);
            this.pvpSettingsParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlSettingsProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpvSettings)).EndInit();
            this.rpvSettings.ResumeLayout(false);
            this.pvpSettingsGeneral.ResumeLayout(false);
            this.pvpSettingsSampling.ResumeLayout(false);
            this.pvpSettingsReport.ResumeLayout(false);
            this.pvpSettingsAuth.ResumeLayout(false);
            this.pvpSettingsExpired.ResumeLayout(false);
            this.pvpAgeVerification.ResumeLayout(false);
            this.pvpSettingsPopup.ResumeLayout(false);
            this.pvpSettingsDisplay.ResumeLayout(false);
            this.pvpSupportParent.ResumeLayout(false);
            this.pvpDataManagement.ResumeLayout(false);
            this.pvpCustomFields.ResumeLayout(false);
            this.pvpEnterprise.ResumeLayout(false);
            this.pvpScanProfiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAssureVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExpDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMachineName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblUnitId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAcuLicenseKeyAbout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// The main container
        /// </summary>
        private Telerik.WinControls.UI.RadTitleBar radTitleBar1;

        /// <summary>
        /// The RPV top
        /// </summary>
        private Telerik.WinControls.UI.RadPageView rpvTop;

        /// <summary>
        /// The PVP results parent
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpResultsParent;

        /// <summary>
        /// The PVP settings parent
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsParent;

        /// <summary>
        /// The PVP collect parent
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpExportsParent;

        /// <summary>
        /// The rpv results
        /// </summary>
        public Telerik.WinControls.UI.RadPageView rpvResults;

        /// <summary>
        /// The pvps the results main
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsMain;

        /// <summary>
        /// The pvp results images
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsImages;

        /// <summary>
        /// The pvp results biographic
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsBiographic;

        /// <summary>
        /// The pvp results dmv
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsDMV;

        /// <summary>
        /// The pvp results authentication
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsAuthentication;

        /// <summary>
        /// The pvp results chip
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsChip;

        /// <summary>
        /// The pvp results report
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsReport;

        /// <summary>
        /// The pvp results redacted report
        /// </summary>
        public Telerik.WinControls.UI.RadPageViewPage pvpResultsReportCensored;

        /// <summary>
        /// The PVP home parent
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpHomeParent;

        /// <summary>
        /// The radStatusStrip1
        /// </summary>
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;

        /// <summary>
        /// The LBL exception message
        /// </summary>
        private Telerik.WinControls.UI.RadLabelElement lblExceptionMessage;

        /// <summary>
        /// The settings panel
        /// </summary>
        private Telerik.WinControls.UI.RadPageView rpvSettings;

        /// <summary>
        /// The PVP settings general
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsGeneral;

        /// <summary>
        /// The PVP settings authentication
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsAuth;

        /// <summary>
        /// The PVP settings exceptions
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsExpired;

        /// <summary>
        /// The PVP age verification
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpAgeVerification;

        /// <summary>
        /// The PVP settings popup
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsPopup;

        /// <summary>
        /// The PVP settings display
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsDisplay;

        /// <summary>
        /// The PVP settings collection
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsSampling;

        /// <summary>
        /// The PVP settings report
        /// </summary>
        private Telerik.WinControls.UI.RadPageViewPage pvpSettingsReport;

        private SettingsAuth _settingsAuth1;
        private SettingsExpired _settingsExpired1;
        private SettingsAgeVerification _settingsAgeVerification1;

        private Telerik.WinControls.UI.RadPageViewPage pvpCustomFields;

        private SettingsCustomFields _settingsCustomFields1;
        private SettingsPopup _settingsPopup1;
        private SettingsDisplay _settingsDisplay1;
        private SettingsSampleCollection _settingsSampleCollection1;
        private SettingsTransactionReport _settingsTransactionReport1;
        private RoundRectShape roundRectShape1;
        private SettingsExports _settingsExports1;
        private Telerik.WinControls.UI.RadPageViewPage pvpSupportParent;
        private SupportPanel supportPanel;
        private global::Telerik.WinControls.UI.RadLabel lblVersion;
        private global::Telerik.WinControls.UI.RadLabel lblAssureVersion;
        private global::Telerik.WinControls.UI.RadLabel lblExpDate;
        private global::Telerik.WinControls.UI.RadLabel lblMachineName;
        private TelerikMetroBlueTheme telerikMetroBlueTheme1;

        private RadThemeManager radThemeManager1;
        private global::Telerik.WinControls.UI.RadLabel lblScannerStatus;
        private global::Telerik.WinControls.UI.RadLabel lblEventMessages;
        private global::Telerik.WinControls.UI.RadLabel lblUnitId;
        private global::Telerik.WinControls.UI.RadLabel lblUnitIdAbout;
        private global::Telerik.WinControls.UI.RadLabel lblAcuLicenseKeyAbout;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSample;
        private System.ComponentModel.BackgroundWorker backgroundWorkerReport;
        private Telerik.WinControls.UI.RadPageViewPage pvpDataManagement;
        private DaldaLor.Panels.SettingsDataManagement _settingsDataManagement1;
        private Telerik.WinControls.UI.RadPageViewPage pvpEnterprise;
        private SettingsEnterprise _settingsEnterprise1;
        private global::Telerik.WinControls.UI.RadPanel radPanel1;
        private DaldaLor.Panels.SettingsGeneral _settingsGeneral1;
        private global::Telerik.WinControls.UI.RadButton btnAbout;
        private Telerik.WinControls.UI.RadDropDownList ddlSettingsProfile;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadPageViewPage pvpScanProfiles;
        private DaldaLor.Panels.SettingsProfiles _settingsProfiles1;
        private System.Windows.Forms.ComboBox comboBoxFlow;
    }
}
