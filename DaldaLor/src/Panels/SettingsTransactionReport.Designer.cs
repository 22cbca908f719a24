namespace DaldaLor.Panels
{
    partial class SettingsTransactionReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsTransactionReport));
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.btnSaveNaming = new Telerik.WinControls.UI.RadButton();
            this.radSaveToLocation = new Telerik.WinControls.UI.RadBrowseEditor();
            this.radSaveToLocationCensored = new Telerik.WinControls.UI.RadBrowseEditor();
            this.saveTransRepLocBtn = new Telerik.WinControls.UI.RadButton();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5PathCensored = new Telerik.WinControls.UI.RadLabel();
            this.tglEnableXactReports = new Telerik.WinControls.UI.RadToggleSwitch();
            this.tglEnableXactReportsCensored = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabelSwitchCensored = new Telerik.WinControls.UI.RadLabel();
            this.tglXactReportAutoCollect = new Telerik.WinControls.UI.RadToggleSwitch();
            this.tglXactReportAutoCollectCensored = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7Censored = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radAll = new Telerik.WinControls.UI.RadRadioButton();
            this.chkIDUnclassified = new Telerik.WinControls.UI.RadCheckBox();
            this.chkGenericUntrained = new Telerik.WinControls.UI.RadCheckBox();
            this.radFilterIDs = new Telerik.WinControls.UI.RadRadioButton();
            this.chkFailed = new Telerik.WinControls.UI.RadCheckBox();
            this.chkAttention = new Telerik.WinControls.UI.RadCheckBox();
            this.chkPassed = new Telerik.WinControls.UI.RadCheckBox();
            this.tglEncrypt = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.txtPassword = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.btnShow = new Telerik.WinControls.UI.RadButton();
            this.btnShowCensored = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveNaming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSaveToLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSaveToLocationCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveTransRepLocBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5PathCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEnableXactReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEnableXactReportsCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelSwitchCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglXactReportAutoCollect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglXactReportAutoCollectCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7Censored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIDUnclassified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenericUntrained)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radFilterIDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAttention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPassed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEncrypt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowCensored)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).BeginInit();
            this.radGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            this.tglPurgeTransactions = new Telerik.WinControls.UI.RadToggleSwitch();
            ((System.ComponentModel.ISupportInitialize)(this.tglPurgeTransactions)).BeginInit();
            this.radLabel1Delete = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1Delete)).BeginInit();
            this.spinTransactionNumberUntil = new Telerik.WinControls.UI.RadSpinEditor();
            ((System.ComponentModel.ISupportInitialize)(this.spinTransactionNumberUntil)).BeginInit();
            this.listTransactionsPurge = new Telerik.WinControls.UI.RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.listTransactionsPurge)).BeginInit();

            bool testSettingsOn = !string.IsNullOrEmpty(DaldaLor.Utils.SettingsManager.SETTINGS.TurnOnSettingsForTests)
                && DaldaLor.Utils.SettingsManager.SETTINGS.TurnOnSettingsForTests == KeyStrings.SETINGSPASSWORD;

            string enableReportsTip = "Enable this setting to allow user to View, Save and Print Transaction Reports. You can disable this setting, and still enable automatic saving of reports.";
            string enableRedactedReportsTip = "Enable this setting to allow user to View, Save and Print Transaction Reports with Redacted Images. You can disable this setting, and still enable automatic saving of reports.";
            string autoSaveTip = "If you enable automatic saving of transaction reports, PDF files will be generated for scanned documents according to the rules defined here.";
            string autoSaveRedactedTip = "If you enable automatic saving of Redacted transaction reports, PDF files will be generated for scanned documents according to the rules defined here.";
            string encryptTip = "This option enables user to place a password encryption on PDF Transaction Reports. This is a global setting that will place the same password on all PDFs.";
            // 
            // tglPurgeTransactions
            // 
            this.tglPurgeTransactions.Location = new System.Drawing.Point(15, 576);
            this.tglPurgeTransactions.Name = "tglPurgeTransactions";
            this.tglPurgeTransactions.OffText = "";
            this.tglPurgeTransactions.OnText = "";
            this.tglPurgeTransactions.Size = new System.Drawing.Size(60, 18);
            this.tglPurgeTransactions.TabIndex = 27;
            this.tglPurgeTransactions.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglPurgeTransactions, "");
            // 
            // radLabel1Delete
            // 
            this.radLabel1Delete.Location = new System.Drawing.Point(80, 576);
            this.radLabel1Delete.Name = "radLabel1Delete";
            this.radLabel1Delete.Size = new System.Drawing.Size(99, 18);
            this.radLabel1Delete.TabIndex = 26;
            this.radLabel1Delete.Text = "Delete transaction reports after";
            this.toolTip1.SetToolTip(this.radLabel1Delete, "");
            // 
            // spinTransactionNumberUntil
            // 
            this.spinTransactionNumberUntil.Location = new System.Drawing.Point(330, 576);
            this.spinTransactionNumberUntil.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.spinTransactionNumberUntil.Name = "spinTransactionNumberUntil";
            this.spinTransactionNumberUntil.Size = new System.Drawing.Size(46, 24);
            this.spinTransactionNumberUntil.TabIndex = 23;
            this.spinTransactionNumberUntil.TabStop = false;
            this.toolTip1.SetToolTip(this.spinTransactionNumberUntil, "");
            // 
            // listTransactionsPurge
            // 
            this.listTransactionsPurge.AutoSize = false;
            this.listTransactionsPurge.DropDownAnimationEnabled = false;
            this.listTransactionsPurge.DropDownHeight = 75;
            this.listTransactionsPurge.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.listTransactionsPurge.Location = new System.Drawing.Point(390, 576);
            this.listTransactionsPurge.Margin = new System.Windows.Forms.Padding(2);
            this.listTransactionsPurge.Name = "listTransactionsPurge";
            this.listTransactionsPurge.NullText = "choose...";
            this.listTransactionsPurge.Size = new System.Drawing.Size(90, 26);
            this.listTransactionsPurge.TabIndex = 32;
            this.listTransactionsPurge.Text = "Days";
            this.listTransactionsPurge.Enabled = testSettingsOn;
            // 
            // radLabel4
            // 
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.radLabel4.Location = new System.Drawing.Point(15, 16);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(260, 29);
            this.radLabel4.TabIndex = 10;
            this.radLabel4.Text = "Transaction Report Settings";
            this.toolTip1.SetToolTip(this.radLabel4, resources.GetString("radLabel4.ToolTip"));
            // 
            // btnSaveNaming
            // 
            this.btnSaveNaming.AutoSize = true;
            this.btnSaveNaming.Location = new System.Drawing.Point(16, 273);
            this.btnSaveNaming.Name = "btnSaveNaming";
            this.btnSaveNaming.Padding = new System.Windows.Forms.Padding(4);
            this.btnSaveNaming.Size = new System.Drawing.Size(125, 26);
            this.btnSaveNaming.TabIndex = 11;
            this.btnSaveNaming.Text = "View File Name Pattern";
            this.toolTip1.SetToolTip(this.btnSaveNaming, "Edit the rules for generating the name of the Transaction Report and Document Sample files.");
            this.btnSaveNaming.Click += new System.EventHandler(this.BtnSaveNaming_Click);
            // 
            // radSaveToLocation
            // 
            this.radSaveToLocation.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.RadOpenFolderDialog;
            this.radSaveToLocation.Location = new System.Drawing.Point(16, 90);
            this.radSaveToLocation.Name = "radSaveToLocation";
            this.radSaveToLocation.Size = new System.Drawing.Size(350, 20);
            this.radSaveToLocation.TabIndex = 12;
            this.radSaveToLocation.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.RadOpenFolderDialog;
            this.radSaveToLocation.ReadOnly = false;
            // 
            // radSaveToLocationCensored
            // 
            this.radSaveToLocationCensored.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.RadOpenFolderDialog;
            this.radSaveToLocationCensored.Location = new System.Drawing.Point(16, 220);
            this.radSaveToLocationCensored.Name = "radSaveToLocationCensored";
            this.radSaveToLocationCensored.Size = new System.Drawing.Size(350, 20);
            this.radSaveToLocationCensored.TabIndex = 12;
            this.radSaveToLocationCensored.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.RadOpenFolderDialog;
            this.radSaveToLocationCensored.ReadOnly = false;
            // 
            // saveTransRepLocBtn
            // 
            this.saveTransRepLocBtn.Location = new System.Drawing.Point(215, 273);
            this.saveTransRepLocBtn.Name = "saveTransRepLocBtn";
            this.saveTransRepLocBtn.Size = new System.Drawing.Size(125, 32);
            this.saveTransRepLocBtn.TabIndex = 12;
            this.saveTransRepLocBtn.Text = "Save Path";
            this.saveTransRepLocBtn.Click += new System.EventHandler(this.RadSaveTransRepLocBtnd);
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(16, 66);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(148, 18);
            this.radLabel5.TabIndex = 13;
            this.radLabel5.Text = "Save Transaction Reports to:";
            // 
            // radLabel5PathCensored
            // 
            this.radLabel5PathCensored.Location = new System.Drawing.Point(16, 196);
            this.radLabel5PathCensored.Name = "radLabel5PathCensored";
            this.radLabel5PathCensored.Size = new System.Drawing.Size(218, 18);
            this.radLabel5PathCensored.TabIndex = 13;
            this.radLabel5PathCensored.Text = "Save Redacted Transaction Reports to:";
            // 
            // tglEnableXactReports
            // 
            this.tglEnableXactReports.Location = new System.Drawing.Point(16, 25);
            this.tglEnableXactReports.Name = "tglEnableXactReports";
            this.tglEnableXactReports.OffText = "no reports";
            this.tglEnableXactReports.OnText = "allow reports";
            this.tglEnableXactReports.Size = new System.Drawing.Size(60, 18);
            this.tglEnableXactReports.TabIndex = 28;
            this.tglEnableXactReports.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglEnableXactReports, enableReportsTip);
            // 
            // tglEnableXactReportsCensored
            // 
            this.tglEnableXactReportsCensored.Location = new System.Drawing.Point(16, 155);
            this.tglEnableXactReportsCensored.Name = "tglEnableXactReportsCensored";
            this.tglEnableXactReportsCensored.OffText = "no reports";
            this.tglEnableXactReportsCensored.OnText = "allow reports";
            this.tglEnableXactReportsCensored.Size = new System.Drawing.Size(60, 18);
            this.tglEnableXactReportsCensored.TabIndex = 28;
            this.tglEnableXactReportsCensored.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglEnableXactReportsCensored, enableRedactedReportsTip);
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(86, 21);
            this.radLabel6.MaximumSize = new System.Drawing.Size(300, 0);
            this.radLabel6.MinimumSize = new System.Drawing.Size(360, 0);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.RootElement.MaxSize = new System.Drawing.Size(300, 0);
            this.radLabel6.RootElement.MinSize = new System.Drawing.Size(360, 0);
            this.radLabel6.Size = new System.Drawing.Size(360, 18);
            this.radLabel6.TabIndex = 27;
            this.radLabel6.Text = "Allow Transaction Reports to be viewed, printed && saved";
            this.toolTip1.SetToolTip(this.radLabel6, enableReportsTip);
            // 
            // radLabelSwitchCensored
            // 
            this.radLabelSwitchCensored.Location = new System.Drawing.Point(86, 151);
            this.radLabelSwitchCensored.MaximumSize = new System.Drawing.Size(300, 0);
            this.radLabelSwitchCensored.MinimumSize = new System.Drawing.Size(360, 0);
            this.radLabelSwitchCensored.Name = "radLabelSwitchCensored";
            this.radLabelSwitchCensored.RootElement.MaxSize = new System.Drawing.Size(300, 0);
            this.radLabelSwitchCensored.RootElement.MinSize = new System.Drawing.Size(360, 0);
            this.radLabelSwitchCensored.Size = new System.Drawing.Size(360, 18);
            this.radLabelSwitchCensored.TabIndex = 27;
            this.radLabelSwitchCensored.Text = "Allow Redacted Transaction Reports to be viewed, printed && saved";
            this.toolTip1.SetToolTip(this.radLabelSwitchCensored, enableRedactedReportsTip);
            // 
            // tglXactReportAutoCollect
            // 
            this.tglXactReportAutoCollect.Location = new System.Drawing.Point(16, 25);
            this.tglXactReportAutoCollect.Name = "tglXactReportAutoCollect";
            this.tglXactReportAutoCollect.OffText = "do not save";
            this.tglXactReportAutoCollect.OnText = "auto-save reports";
            this.tglXactReportAutoCollect.Size = new System.Drawing.Size(60, 18);
            this.tglXactReportAutoCollect.TabIndex = 30;
            this.tglXactReportAutoCollect.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglXactReportAutoCollect, autoSaveTip);
            // 
            // tglXactReportAutoCollectCensored
            // 
            this.tglXactReportAutoCollectCensored.Location = new System.Drawing.Point(16, 50);
            this.tglXactReportAutoCollectCensored.Name = "tglXactReportAutoCollectCensored";
            this.tglXactReportAutoCollectCensored.OffText = "do not save";
            this.tglXactReportAutoCollectCensored.OnText = "auto-save reports";
            this.tglXactReportAutoCollectCensored.Size = new System.Drawing.Size(60, 18);
            this.tglXactReportAutoCollectCensored.TabIndex = 30;
            this.tglXactReportAutoCollectCensored.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglXactReportAutoCollectCensored, autoSaveRedactedTip);
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(86, 21);
            this.radLabel7.MaximumSize = new System.Drawing.Size(240, 0);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.RootElement.MaxSize = new System.Drawing.Size(240, 0);
            this.radLabel7.Size = new System.Drawing.Size(203, 18);
            this.radLabel7.TabIndex = 29;
            this.radLabel7.Text = "Auto Save Reports";
            this.toolTip1.SetToolTip(this.radLabel7, autoSaveTip);
            // 
            // radLabel7Censored
            // 
            this.radLabel7Censored.Location = new System.Drawing.Point(86, 46);
            this.radLabel7Censored.MaximumSize = new System.Drawing.Size(240, 0);
            this.radLabel7Censored.Name = "radLabel7Censored";
            this.radLabel7Censored.RootElement.MaxSize = new System.Drawing.Size(240, 0);
            this.radLabel7Censored.Size = new System.Drawing.Size(263, 18);
            this.radLabel7Censored.TabIndex = 29;
            this.radLabel7Censored.Text = "Auto Save Redacted Reports";
            this.toolTip1.SetToolTip(this.radLabel7Censored, autoSaveRedactedTip);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.radLabel8);
            this.radGroupBox1.Controls.Add(this.radAll);
            this.radGroupBox1.Controls.Add(this.chkIDUnclassified);
            this.radGroupBox1.Controls.Add(this.chkGenericUntrained);
            this.radGroupBox1.Controls.Add(this.radFilterIDs);
            this.radGroupBox1.Controls.Add(this.tglXactReportAutoCollect);
            this.radGroupBox1.Controls.Add(this.tglXactReportAutoCollectCensored);
            this.radGroupBox1.Controls.Add(this.radLabel7);
            this.radGroupBox1.Controls.Add(this.radLabel7Censored);
            this.radGroupBox1.Controls.Add(this.chkFailed);
            this.radGroupBox1.Controls.Add(this.chkAttention);
            this.radGroupBox1.Controls.Add(this.chkPassed);
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(487, 70);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(340, 332);
            this.radGroupBox1.TabIndex = 31;
            // 
            // radLabel8
            // 
            this.radLabel8.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Italic);
            this.radLabel8.Location = new System.Drawing.Point(51, 134);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(86, 16);
            this.radLabel8.TabIndex = 21;
            this.radLabel8.Text = "select all that apply";
            // 
            // radAll
            // 
            this.radAll.Location = new System.Drawing.Point(24, 74);
            this.radAll.Margin = new System.Windows.Forms.Padding(2);
            this.radAll.Name = "radAll";
            this.radAll.Size = new System.Drawing.Size(98, 18);
            this.radAll.TabIndex = 19;
            this.radAll.Text = "All Transactions";
            this.radAll.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.radAll, autoSaveTip);
            // 
            // chkIDUnclassified
            // 
            this.chkIDUnclassified.Location = new System.Drawing.Point(51, 155);
            this.chkIDUnclassified.Margin = new System.Windows.Forms.Padding(2);
            this.chkIDUnclassified.Name = "chkIDUnclassified";
            this.chkIDUnclassified.Size = new System.Drawing.Size(173, 18);
            this.chkIDUnclassified.TabIndex = 13;
            this.chkIDUnclassified.Text = "IDs that could not be classified";
            this.chkIDUnclassified.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.chkIDUnclassified, autoSaveTip);
            // 
            // chkGenericUntrained
            // 
            this.chkGenericUntrained.Location = new System.Drawing.Point(51, 184);
            this.chkGenericUntrained.Margin = new System.Windows.Forms.Padding(2);
            this.chkGenericUntrained.Name = "chkGenericUntrained";
            this.chkGenericUntrained.Size = new System.Drawing.Size(142, 18);
            this.chkGenericUntrained.TabIndex = 14;
            this.chkGenericUntrained.Text = "Generic or untrained IDs";
            this.chkGenericUntrained.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.chkGenericUntrained, autoSaveTip);
            // 
            // radFilterIDs
            // 
            this.radFilterIDs.Location = new System.Drawing.Point(24, 110);
            this.radFilterIDs.Margin = new System.Windows.Forms.Padding(2);
            this.radFilterIDs.Name = "radFilterIDs";
            this.radFilterIDs.Size = new System.Drawing.Size(147, 18);
            this.radFilterIDs.TabIndex = 20;
            this.radFilterIDs.Text = "Only Transactions Where:";
            this.radFilterIDs.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.radFilterIDs, autoSaveTip);
            // 
            // chkFailed
            // 
            this.chkFailed.Location = new System.Drawing.Point(51, 213);
            this.chkFailed.Margin = new System.Windows.Forms.Padding(2);
            this.chkFailed.Name = "chkFailed";
            this.chkFailed.Size = new System.Drawing.Size(83, 18);
            this.chkFailed.TabIndex = 16;
            this.chkFailed.Text = "Failed Result";
            this.chkFailed.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.chkFailed, autoSaveTip);
            // 
            // chkAttention
            // 
            this.chkAttention.Location = new System.Drawing.Point(51, 242);
            this.chkAttention.Margin = new System.Windows.Forms.Padding(2);
            this.chkAttention.Name = "chkAttention";
            this.chkAttention.Size = new System.Drawing.Size(101, 18);
            this.chkAttention.TabIndex = 17;
            this.chkAttention.Text = "Attention Result";
            this.chkAttention.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.chkAttention, autoSaveTip);
            // 
            // chkPassed
            // 
            this.chkPassed.Location = new System.Drawing.Point(51, 270);
            this.chkPassed.Margin = new System.Windows.Forms.Padding(2);
            this.chkPassed.Name = "chkPassed";
            this.chkPassed.Size = new System.Drawing.Size(88, 18);
            this.chkPassed.TabIndex = 18;
            this.chkPassed.Text = "Passed Result";
            this.chkPassed.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.chkPassed, autoSaveTip);
            // 
            // tglEncrypt
            // 
            this.tglEncrypt.Location = new System.Drawing.Point(16, 25);
            this.tglEncrypt.Name = "tglEncrypt";
            this.tglEncrypt.OffText = "do not encrypt";
            this.tglEncrypt.OnText = "encrypt PDF";
            this.tglEncrypt.Size = new System.Drawing.Size(60, 18);
            this.tglEncrypt.TabIndex = 32;
            this.tglEncrypt.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.tglEncrypt, encryptTip);
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(86, 21);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(192, 18);
            this.radLabel9.TabIndex = 33;
            this.radLabel9.Text = "Password protect saved Report PDFs ";
            this.toolTip1.SetToolTip(this.radLabel9, encryptTip);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(16, 93);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.NullText = "enter a value";
            this.txtPassword.Size = new System.Drawing.Size(196, 20);
            this.txtPassword.TabIndex = 34;
            this.txtPassword.TabStop = false;
            this.txtPassword.Enabled = testSettingsOn;
            this.toolTip1.SetToolTip(this.txtPassword, encryptTip);
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(16, 74);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(133, 18);
            this.radLabel10.TabIndex = 35;
            this.radLabel10.Text = "PDF Protection Password:";
            this.toolTip1.SetToolTip(this.radLabel10, encryptTip);
            // 
            // radGroupBox2
            // 
            this.radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox2.Controls.Add(this.btnSaveNaming);
            this.radGroupBox2.Controls.Add(this.btnShow);
            this.radGroupBox2.Controls.Add(this.btnShowCensored);
            this.radGroupBox2.Controls.Add(this.radSaveToLocation);
            this.radGroupBox2.Controls.Add(this.radSaveToLocationCensored);
            this.radGroupBox2.Controls.Add(this.saveTransRepLocBtn);
            this.radGroupBox2.Controls.Add(this.tglEnableXactReports);
            this.radGroupBox2.Controls.Add(this.tglEnableXactReportsCensored);
            this.radGroupBox2.Controls.Add(this.radLabel5);
            this.radGroupBox2.Controls.Add(this.radLabel5PathCensored);
            this.radGroupBox2.Controls.Add(this.radLabel6);
            this.radGroupBox2.Controls.Add(this.radLabelSwitchCensored);
            this.radGroupBox2.HeaderText = "";
            this.radGroupBox2.Location = new System.Drawing.Point(15, 70);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.Size = new System.Drawing.Size(466, 334);
            this.radGroupBox2.TabIndex = 36;
            // 
            // btnShow
            // 
            this.btnShow.AutoSize = true;
            this.btnShow.Location = new System.Drawing.Point(372, 90);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(41, 18);
            this.btnShow.TabIndex = 31;
            this.btnShow.Text = "Show...";
            this.btnShow.Click += new System.EventHandler(this.BtnShow_Click);
            // 
            // btnShowCensored
            // 
            this.btnShowCensored.AutoSize = true;
            this.btnShowCensored.Location = new System.Drawing.Point(372, 220);
            this.btnShowCensored.Name = "btnShowCensored";
            this.btnShowCensored.Size = new System.Drawing.Size(41, 18);
            this.btnShowCensored.TabIndex = 31;
            this.btnShowCensored.Text = "Show...";
            this.btnShowCensored.Click += new System.EventHandler(this.BtnShowCensored_Click);
            // 
            // radGroupBox3
            // 
            this.radGroupBox3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox3.Controls.Add(this.txtPassword);
            this.radGroupBox3.Controls.Add(this.tglEncrypt);
            this.radGroupBox3.Controls.Add(this.radLabel9);
            this.radGroupBox3.Controls.Add(this.radLabel10);
            this.radGroupBox3.HeaderText = "";
            this.radGroupBox3.Location = new System.Drawing.Point(15, 410);
            this.radGroupBox3.Name = "radGroupBox3";
            this.radGroupBox3.Size = new System.Drawing.Size(466, 142);
            this.radGroupBox3.TabIndex = 37;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(796, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 38;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, "Hover over the controls on this page to get detailed information");
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            // 
            // SettingsTransactionReport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.radGroupBox3);
            this.Controls.Add(this.radGroupBox2);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.tglPurgeTransactions);
            this.Controls.Add(this.radLabel1Delete);
            this.Controls.Add(this.spinTransactionNumberUntil);
            this.Controls.Add(this.listTransactionsPurge);
            this.Location = new System.Drawing.Point(1, 1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "_settingsTransactionReport";
            this.Size = new System.Drawing.Size(844, 599);
            this.Load += new System.EventHandler(this.SettingsTransactionReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveNaming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSaveToLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSaveToLocationCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveTransRepLocBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5PathCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEnableXactReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEnableXactReportsCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelSwitchCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglXactReportAutoCollect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglXactReportAutoCollectCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7Censored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIDUnclassified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenericUntrained)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radFilterIDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAttention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPassed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglEncrypt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tglPurgeTransactions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinTransactionNumberUntil)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listTransactionsPurge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1Delete)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            this.radGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowCensored)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).EndInit();
            this.radGroupBox3.ResumeLayout(false);
            this.radGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadButton btnSaveNaming;
        private Telerik.WinControls.UI.RadBrowseEditor radSaveToLocation;
        private Telerik.WinControls.UI.RadBrowseEditor radSaveToLocationCensored;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel5PathCensored;
        private Telerik.WinControls.UI.RadToggleSwitch tglEnableXactReports;
        private Telerik.WinControls.UI.RadToggleSwitch tglEnableXactReportsCensored;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabelSwitchCensored;
        private Telerik.WinControls.UI.RadToggleSwitch tglXactReportAutoCollect;
        private Telerik.WinControls.UI.RadToggleSwitch tglXactReportAutoCollectCensored;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel7Censored;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadRadioButton radAll;
        private Telerik.WinControls.UI.RadCheckBox chkIDUnclassified;
        private Telerik.WinControls.UI.RadCheckBox chkGenericUntrained;
        private Telerik.WinControls.UI.RadRadioButton radFilterIDs;
        private Telerik.WinControls.UI.RadCheckBox chkFailed;
        private Telerik.WinControls.UI.RadCheckBox chkAttention;
        private Telerik.WinControls.UI.RadCheckBox chkPassed;
        private Telerik.WinControls.UI.RadToggleSwitch tglEncrypt;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadMaskedEditBox txtPassword;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadButton btnShow;
        private Telerik.WinControls.UI.RadButton btnShowCensored;
        private Telerik.WinControls.UI.RadToggleSwitch tglPurgeTransactions;
        private Telerik.WinControls.UI.RadSpinEditor spinTransactionNumberUntil;
        private Telerik.WinControls.UI.RadDropDownList listTransactionsPurge;
        private Telerik.WinControls.UI.RadLabel radLabel1Delete;
        private Telerik.WinControls.UI.RadButton saveTransRepLocBtn;
    }
}
