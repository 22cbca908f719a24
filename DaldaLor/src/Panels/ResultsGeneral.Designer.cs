namespace DaldaLor.Panels
{
    partial class ResultsGeneral
    {
        private System.ComponentModel.IContainer components;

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
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsGeneral));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.panelResultsBiographic = new Telerik.WinControls.UI.RadPanel();
            this.lblDocLocator = new Telerik.WinControls.UI.RadLabel();
            this.lblDocumentType = new Telerik.WinControls.UI.RadLabel();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.labelDmvAttGrid = new Telerik.WinControls.UI.RadLabel();
            this.labelFlowGrid = new Telerik.WinControls.UI.RadLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlFullName = new System.Windows.Forms.Panel();
            this.lblFullName = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblFullAddress = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.pnlBirthDate = new System.Windows.Forms.Panel();
            this.lblBirthDate = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.pnlAge = new System.Windows.Forms.Panel();
            this.lblAge = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.pnlGender = new System.Windows.Forms.Panel();
            this.lblGender = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.pnlHeight = new System.Windows.Forms.Panel();
            this.lblHeight = new Telerik.WinControls.UI.RadLabel();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.pnlWeight = new System.Windows.Forms.Panel();
            this.lblWeight = new Telerik.WinControls.UI.RadLabel();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHair = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.pnlEyes = new System.Windows.Forms.Panel();
            this.lblEyes = new Telerik.WinControls.UI.RadLabel();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.pnlExpireDate = new System.Windows.Forms.Panel();
            this.lblDateExpired = new Telerik.WinControls.UI.RadLabel();
            this.lblExDateCaption = new Telerik.WinControls.UI.RadLabel();
            this.pnlIssued = new System.Windows.Forms.Panel();
            this.lblDateIssued = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.pnlDocumentNumber = new System.Windows.Forms.Panel();
            this.pnlidentNumber = new System.Windows.Forms.Panel();
            this.lblDocNumber = new Telerik.WinControls.UI.RadLabel();
            this.lblIdentNumber = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.identNumbLabel = new Telerik.WinControls.UI.RadLabel();
            this.panelResultsDMV = new Telerik.WinControls.UI.RadPanel();
            this.DMVLabel = new Telerik.WinControls.UI.RadLabel();
            this.gridAttentionMessagesDMV = new Telerik.WinControls.UI.RadGridView();
            this.imgFailedDMV = new System.Windows.Forms.PictureBox();
            this.imgPassedDMV = new System.Windows.Forms.PictureBox();
            this.panelResultsAttention = new Telerik.WinControls.UI.RadPanel();
            this.panelResultsFlow = new Telerik.WinControls.UI.RadPanel();
            this.gridAttentionMessagesFlow = new Telerik.WinControls.UI.RadGridView();
            this.picPicture1 = new System.Windows.Forms.PictureBox();
            this.picPicture2 = new System.Windows.Forms.PictureBox();
            this.imgUnknown = new System.Windows.Forms.PictureBox();
            this.imgFailed = new System.Windows.Forms.PictureBox();
            this.imgPassed = new System.Windows.Forms.PictureBox();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.gridAttentionMessages = new Telerik.WinControls.UI.RadGridView();
            this.imgAttention = new System.Windows.Forms.PictureBox();
            this.DMVLoadingLabel = new Telerik.WinControls.UI.RadLabel();
            this.roundRectShape1 = new Telerik.WinControls.RoundRectShape(this.components);
            this.lblStatus = new Telerik.WinControls.UI.RadLabel();
            this.lblStatusDMV = new Telerik.WinControls.UI.RadLabel();
            this.lblStatusFlow = new Telerik.WinControls.UI.RadLabel();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.radSplitButton1 = new Telerik.WinControls.UI.RadSplitButton();
            this.mnuSaveReport = new Telerik.WinControls.UI.RadMenuItem();
            this.mnuSaveReportCensored = new Telerik.WinControls.UI.RadMenuItem();
            this.mnuSaveSample = new Telerik.WinControls.UI.RadMenuItem();
            this.mnuPrintReport = new Telerik.WinControls.UI.RadMenuItem();
            this.mnuPrintReportCensored = new Telerik.WinControls.UI.RadMenuItem();
            this.dMVCheckBtn = new Telerik.WinControls.UI.RadButton();
            this.mnuDMVCall = new Telerik.WinControls.UI.RadMenuItem();
            this.AttentionDmvGrid = new System.Windows.Forms.DataGridView();
            this.Step = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FlowGrid = new System.Windows.Forms.DataGridView();
            this.Step1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ResultStep1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoadingScreen = new System.Windows.Forms.PictureBox();
            this.LoadingGif = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsBiographic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocLocator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocumentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDmvAttGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFlowGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlowGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlFullName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblFullName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblFullAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            this.pnlBirthDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblBirthDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            this.pnlAge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            this.pnlGender.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblGender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            this.pnlHeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            this.pnlWeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblHair)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            this.pnlEyes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblEyes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            this.pnlExpireDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateExpired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExDateCaption)).BeginInit();
            this.pnlIssued.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateIssued)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            this.pnlDocumentNumber.SuspendLayout();
            this.pnlidentNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblIdentNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.identNumbLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsDMV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DMVLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesDMV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesDMV.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFailedDMV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassedDMV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsAttention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesFlow.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgUnknown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFailed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessages.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgAttention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DMVLoadingLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatusDMV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatusFlow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dMVCheckBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttentionDmvGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingGif)).BeginInit();
            this.SuspendLayout();
            // 
            // panelResultsBiographic
            // 
            this.panelResultsBiographic.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelResultsBiographic.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelResultsBiographic.Controls.Add(this.lblDocLocator);
            this.panelResultsBiographic.Controls.Add(this.lblDocumentType);
            this.panelResultsBiographic.Controls.Add(this.radLabel13);
            this.panelResultsBiographic.Controls.Add(this.labelDmvAttGrid);
            this.panelResultsBiographic.Controls.Add(this.labelFlowGrid);
            this.panelResultsBiographic.Controls.Add(this.FlowGrid);
            this.panelResultsBiographic.Controls.Add(this.gridAttentionMessagesFlow);
            this.panelResultsBiographic.Controls.Add(this.gridAttentionMessagesDMV);
            this.panelResultsBiographic.Controls.Add(this.flowLayoutPanel1);
            this.panelResultsBiographic.Controls.Add(this.panelResultsDMV);
            this.panelResultsBiographic.Controls.Add(this.panelResultsAttention);
            this.panelResultsBiographic.Controls.Add(this.AttentionDmvGrid);
            this.panelResultsBiographic.Controls.Add(this.picPicture1);
            this.panelResultsBiographic.Controls.Add(this.picPicture2);
            this.panelResultsBiographic.Controls.Add(this.LoadingScreen);
            this.panelResultsBiographic.Controls.Add(this.LoadingGif);
            this.panelResultsBiographic.Controls.Add(this.imgAttention);
            this.panelResultsBiographic.Controls.Add(this.imgPassed);
            this.panelResultsBiographic.Controls.Add(this.imgFailed);
            this.panelResultsBiographic.Controls.Add(this.imgUnknown);
            this.panelResultsBiographic.Location = new System.Drawing.Point(-66, 51);
            this.panelResultsBiographic.Name = "panelResultsBiographic";
            this.panelResultsBiographic.RootElement.ControlBounds = new System.Drawing.Rectangle(-68, 51, 200, 100);
            this.panelResultsBiographic.Size = new System.Drawing.Size(841, 618);
            this.panelResultsBiographic.TabIndex = 4;
            // 
            // lblDocLocator
            // 
            this.lblDocLocator.AutoSize = false;
            this.lblDocLocator.BackColor = System.Drawing.Color.Transparent;
            this.lblDocLocator.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblDocLocator.Location = new System.Drawing.Point(0, 0);
            this.lblDocLocator.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblDocLocator.Name = "lblDocLocator";
            this.lblDocLocator.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 100, 18);
            this.lblDocLocator.Size = new System.Drawing.Size(474, 28);
            this.lblDocLocator.TabIndex = 32;
            this.lblDocLocator.Visible = false;
            // 
            // lblDocumentType
            // 
            this.lblDocumentType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDocumentType.AutoSize = false;
            this.lblDocumentType.BackColor = System.Drawing.Color.Transparent;
            this.lblDocumentType.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblDocumentType.Location = new System.Drawing.Point(27, 311);
            this.lblDocumentType.Name = "lblDocumentType";
            this.lblDocumentType.Size = new System.Drawing.Size(406, 32);
            this.lblDocumentType.TabIndex = 1;
            // 
            // radLabel13
            // 
            this.radLabel13.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radLabel13.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel13.Location = new System.Drawing.Point(27, 296);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel13.Size = new System.Drawing.Size(97, 18);
            this.radLabel13.TabIndex = 28;
            this.radLabel13.Text = "Document Type:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlFullName);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.pnlBirthDate);
            this.flowLayoutPanel1.Controls.Add(this.pnlAge);
            this.flowLayoutPanel1.Controls.Add(this.pnlGender);
            this.flowLayoutPanel1.Controls.Add(this.pnlHeight);
            this.flowLayoutPanel1.Controls.Add(this.pnlWeight);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.pnlEyes);
            this.flowLayoutPanel1.Controls.Add(this.pnlExpireDate);
            this.flowLayoutPanel1.Controls.Add(this.pnlIssued);
            this.flowLayoutPanel1.Controls.Add(this.pnlDocumentNumber);
            this.flowLayoutPanel1.Controls.Add(this.pnlidentNumber);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(24, 340);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(415, 275);
            this.flowLayoutPanel1.TabIndex = 30;
            // 
            // pnlFullName
            // 
            this.pnlFullName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlFullName.Controls.Add(this.lblFullName);
            this.pnlFullName.Controls.Add(this.radLabel3);
            this.pnlFullName.Location = new System.Drawing.Point(0, 0);
            this.pnlFullName.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFullName.Name = "pnlFullName";
            this.pnlFullName.Size = new System.Drawing.Size(415, 44);
            this.pnlFullName.TabIndex = 0;
            // 
            // lblFullName
            // 
            this.lblFullName.AutoSize = false;
            this.lblFullName.BackColor = System.Drawing.Color.Transparent;
            this.lblFullName.Font = new System.Drawing.Font("Verdana", 10F);
            this.lblFullName.Location = new System.Drawing.Point(3, 17);
            this.lblFullName.Margin = new System.Windows.Forms.Padding(0);
            this.lblFullName.MinimumSize = new System.Drawing.Size(400, 25);
            this.lblFullName.Name = "lblFullName";
            this.lblFullName.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 400, 25);
            this.lblFullName.RootElement.MinSize = new System.Drawing.Size(400, 25);
            this.lblFullName.Size = new System.Drawing.Size(406, 25);
            this.lblFullName.TabIndex = 3;
            this.lblFullName.TextWrap = false;
            this.lblFullName.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel3
            // 
            this.radLabel3.BackColor = System.Drawing.Color.Transparent;
            this.radLabel3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel3.Location = new System.Drawing.Point(3, 0);
            this.radLabel3.Margin = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel3.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 100, 18);
            this.radLabel3.Size = new System.Drawing.Size(48, 18);
            this.radLabel3.TabIndex = 2;
            this.radLabel3.Text = "Name:";
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel2.Controls.Add(this.lblFullAddress);
            this.panel2.Controls.Add(this.radLabel9);
            this.panel2.Location = new System.Drawing.Point(0, 44);
            this.panel2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(250, 63);
            this.panel2.TabIndex = 41;
            // 
            // lblFullAddress
            // 
            this.lblFullAddress.AutoSize = false;
            this.lblFullAddress.BackColor = System.Drawing.Color.Transparent;
            this.lblFullAddress.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblFullAddress.Location = new System.Drawing.Point(3, 17);
            this.lblFullAddress.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblFullAddress.Name = "lblFullAddress";
            this.lblFullAddress.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 18);
            this.lblFullAddress.RootElement.MinSize = new System.Drawing.Size(100, 0);
            this.lblFullAddress.Size = new System.Drawing.Size(246, 43);
            this.lblFullAddress.TabIndex = 20;
            this.lblFullAddress.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel9
            // 
            this.radLabel9.BackColor = System.Drawing.Color.Transparent;
            this.radLabel9.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel9.Location = new System.Drawing.Point(3, 0);
            this.radLabel9.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel9.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 100, 18);
            this.radLabel9.Size = new System.Drawing.Size(58, 18);
            this.radLabel9.TabIndex = 0;
            this.radLabel9.Text = "Address:";
            // 
            // pnlBirthDate
            // 
            this.pnlBirthDate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlBirthDate.Controls.Add(this.lblBirthDate);
            this.pnlBirthDate.Controls.Add(this.radLabel6);
            this.pnlBirthDate.Location = new System.Drawing.Point(252, 44);
            this.pnlBirthDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlBirthDate.Name = "pnlBirthDate";
            this.pnlBirthDate.Size = new System.Drawing.Size(125, 44);
            this.pnlBirthDate.TabIndex = 32;
            // 
            // lblBirthDate
            // 
            this.lblBirthDate.AutoSize = false;
            this.lblBirthDate.BackColor = System.Drawing.Color.Transparent;
            this.lblBirthDate.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblBirthDate.Location = new System.Drawing.Point(3, 17);
            this.lblBirthDate.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblBirthDate.Name = "lblBirthDate";
            this.lblBirthDate.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 18);
            this.lblBirthDate.RootElement.MinSize = new System.Drawing.Size(100, 0);
            this.lblBirthDate.Size = new System.Drawing.Size(120, 22);
            this.lblBirthDate.TabIndex = 7;
            this.lblBirthDate.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel6
            // 
            this.radLabel6.BackColor = System.Drawing.Color.Transparent;
            this.radLabel6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel6.Location = new System.Drawing.Point(3, 0);
            this.radLabel6.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel6.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel6.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel6.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel6.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel6.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel6.Size = new System.Drawing.Size(68, 18);
            this.radLabel6.TabIndex = 5;
            this.radLabel6.Text = "Birth Date:";
            // 
            // pnlAge
            // 
            this.pnlAge.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlAge.Controls.Add(this.lblAge);
            this.pnlAge.Controls.Add(this.radLabel4);
            this.pnlAge.Location = new System.Drawing.Point(0, 107);
            this.pnlAge.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlAge.Name = "pnlAge";
            this.pnlAge.Size = new System.Drawing.Size(94, 44);
            this.pnlAge.TabIndex = 31;
            // 
            // lblAge
            // 
            this.lblAge.AutoSize = false;
            this.lblAge.BackColor = System.Drawing.Color.Transparent;
            this.lblAge.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblAge.Location = new System.Drawing.Point(3, 17);
            this.lblAge.MinimumSize = new System.Drawing.Size(90, 20);
            this.lblAge.Name = "lblAge";
            this.lblAge.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblAge.RootElement.MinSize = new System.Drawing.Size(90, 20);
            this.lblAge.Size = new System.Drawing.Size(90, 22);
            this.lblAge.TabIndex = 6;
            this.lblAge.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel4
            // 
            this.radLabel4.BackColor = System.Drawing.Color.Transparent;
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel4.Location = new System.Drawing.Point(3, 0);
            this.radLabel4.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel4.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel4.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 0, 18);
            this.radLabel4.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel4.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.radLabel4.Size = new System.Drawing.Size(38, 18);
            this.radLabel4.TabIndex = 13;
            this.radLabel4.Text = "Age:";
            // 
            // pnlGender
            // 
            this.pnlGender.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlGender.Controls.Add(this.lblGender);
            this.pnlGender.Controls.Add(this.radLabel1);
            this.pnlGender.Location = new System.Drawing.Point(96, 107);
            this.pnlGender.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlGender.Name = "pnlGender";
            this.pnlGender.Size = new System.Drawing.Size(84, 44);
            this.pnlGender.TabIndex = 33;
            // 
            // lblGender
            // 
            this.lblGender.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblGender.AutoSize = false;
            this.lblGender.BackColor = System.Drawing.Color.Transparent;
            this.lblGender.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblGender.Location = new System.Drawing.Point(3, 17);
            this.lblGender.MinimumSize = new System.Drawing.Size(60, 20);
            this.lblGender.Name = "lblGender";
            this.lblGender.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblGender.RootElement.MinSize = new System.Drawing.Size(60, 20);
            this.lblGender.Size = new System.Drawing.Size(80, 22);
            this.lblGender.TabIndex = 17;
            this.lblGender.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel1
            // 
            this.radLabel1.BackColor = System.Drawing.Color.Transparent;
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel1.Location = new System.Drawing.Point(3, 0);
            this.radLabel1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel1.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel1.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel1.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel1.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel1.Size = new System.Drawing.Size(54, 18);
            this.radLabel1.TabIndex = 16;
            this.radLabel1.Text = "Gender:";
            // 
            // pnlHeight
            // 
            this.pnlHeight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlHeight.Controls.Add(this.lblHeight);
            this.pnlHeight.Controls.Add(this.radLabel11);
            this.pnlHeight.Location = new System.Drawing.Point(182, 107);
            this.pnlHeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlHeight.Name = "pnlHeight";
            this.pnlHeight.Size = new System.Drawing.Size(94, 44);
            this.pnlHeight.TabIndex = 36;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = false;
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            this.lblHeight.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHeight.Location = new System.Drawing.Point(3, 17);
            this.lblHeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblHeight.RootElement.MinSize = new System.Drawing.Size(0, 20);
            this.lblHeight.Size = new System.Drawing.Size(90, 22);
            this.lblHeight.TabIndex = 26;
            this.lblHeight.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel11
            // 
            this.radLabel11.BackColor = System.Drawing.Color.Transparent;
            this.radLabel11.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel11.Location = new System.Drawing.Point(3, 1);
            this.radLabel11.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel11.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel11.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel11.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 1, 40, 18);
            this.radLabel11.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel11.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel11.Size = new System.Drawing.Size(51, 18);
            this.radLabel11.TabIndex = 22;
            this.radLabel11.Text = "Height:";
            // 
            // pnlWeight
            // 
            this.pnlWeight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlWeight.Controls.Add(this.lblWeight);
            this.pnlWeight.Controls.Add(this.radLabel14);
            this.pnlWeight.Location = new System.Drawing.Point(278, 107);
            this.pnlWeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlWeight.Name = "pnlWeight";
            this.pnlWeight.Size = new System.Drawing.Size(94, 44);
            this.pnlWeight.TabIndex = 37;
            // 
            // lblWeight
            // 
            this.lblWeight.AutoSize = false;
            this.lblWeight.BackColor = System.Drawing.Color.Transparent;
            this.lblWeight.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblWeight.Location = new System.Drawing.Point(3, 17);
            this.lblWeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblWeight.RootElement.MinSize = new System.Drawing.Size(0, 20);
            this.lblWeight.Size = new System.Drawing.Size(90, 22);
            this.lblWeight.TabIndex = 27;
            this.lblWeight.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel14
            // 
            this.radLabel14.BackColor = System.Drawing.Color.Transparent;
            this.radLabel14.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel14.Location = new System.Drawing.Point(3, 0);
            this.radLabel14.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel14.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel14.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel14.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel14.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel14.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel14.Size = new System.Drawing.Size(54, 18);
            this.radLabel14.TabIndex = 23;
            this.radLabel14.Text = "Weight:";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel1.Controls.Add(this.lblHair);
            this.panel1.Controls.Add(this.radLabel5);
            this.panel1.Location = new System.Drawing.Point(0, 151);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(94, 44);
            this.panel1.TabIndex = 34;
            // 
            // lblHair
            // 
            this.lblHair.AutoSize = false;
            this.lblHair.BackColor = System.Drawing.Color.Transparent;
            this.lblHair.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHair.Location = new System.Drawing.Point(3, 17);
            this.lblHair.MinimumSize = new System.Drawing.Size(0, 20);
            this.lblHair.Name = "lblHair";
            this.lblHair.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblHair.RootElement.MinSize = new System.Drawing.Size(0, 20);
            this.lblHair.Size = new System.Drawing.Size(90, 22);
            this.lblHair.TabIndex = 24;
            this.lblHair.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel5
            // 
            this.radLabel5.BackColor = System.Drawing.Color.Transparent;
            this.radLabel5.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel5.Location = new System.Drawing.Point(3, 0);
            this.radLabel5.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel5.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel5.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel5.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel5.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel5.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel5.Size = new System.Drawing.Size(40, 18);
            this.radLabel5.TabIndex = 20;
            this.radLabel5.Text = "Hair:";
            // 
            // pnlEyes
            // 
            this.pnlEyes.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlEyes.Controls.Add(this.lblEyes);
            this.pnlEyes.Controls.Add(this.radLabel10);
            this.pnlEyes.Location = new System.Drawing.Point(96, 151);
            this.pnlEyes.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlEyes.Name = "pnlEyes";
            this.pnlEyes.Size = new System.Drawing.Size(94, 44);
            this.pnlEyes.TabIndex = 35;
            // 
            // lblEyes
            // 
            this.lblEyes.AutoSize = false;
            this.lblEyes.BackColor = System.Drawing.Color.Transparent;
            this.lblEyes.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblEyes.Location = new System.Drawing.Point(3, 17);
            this.lblEyes.MinimumSize = new System.Drawing.Size(0, 20);
            this.lblEyes.Name = "lblEyes";
            this.lblEyes.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 20);
            this.lblEyes.RootElement.MinSize = new System.Drawing.Size(0, 20);
            this.lblEyes.Size = new System.Drawing.Size(90, 22);
            this.lblEyes.TabIndex = 25;
            this.lblEyes.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel10
            // 
            this.radLabel10.BackColor = System.Drawing.Color.Transparent;
            this.radLabel10.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel10.Location = new System.Drawing.Point(3, 0);
            this.radLabel10.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel10.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel10.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel10.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel10.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel10.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel10.Size = new System.Drawing.Size(40, 18);
            this.radLabel10.TabIndex = 21;
            this.radLabel10.Text = "Eyes:";
            // 
            // pnlExpireDate
            // 
            this.pnlExpireDate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlExpireDate.Controls.Add(this.lblDateExpired);
            this.pnlExpireDate.Controls.Add(this.lblExDateCaption);
            this.pnlExpireDate.Location = new System.Drawing.Point(192, 151);
            this.pnlExpireDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlExpireDate.Name = "pnlExpireDate";
            this.pnlExpireDate.Size = new System.Drawing.Size(95, 44);
            this.pnlExpireDate.TabIndex = 38;
            // 
            // lblDateExpired
            // 
            this.lblDateExpired.AutoSize = false;
            this.lblDateExpired.BackColor = System.Drawing.Color.Transparent;
            this.lblDateExpired.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDateExpired.Location = new System.Drawing.Point(3, 17);
            this.lblDateExpired.MinimumSize = new System.Drawing.Size(40, 0);
            this.lblDateExpired.Name = "lblDateExpired";
            this.lblDateExpired.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 94, 18);
            this.lblDateExpired.RootElement.MinSize = new System.Drawing.Size(40, 0);
            this.lblDateExpired.Size = new System.Drawing.Size(93, 22);
            this.lblDateExpired.TabIndex = 9;
            this.lblDateExpired.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // lblExDateCaption
            // 
            this.lblExDateCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblExDateCaption.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblExDateCaption.Location = new System.Drawing.Point(3, 0);
            this.lblExDateCaption.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.lblExDateCaption.MaximumSize = new System.Drawing.Size(0, 18);
            this.lblExDateCaption.MinimumSize = new System.Drawing.Size(40, 18);
            this.lblExDateCaption.Name = "lblExDateCaption";
            this.lblExDateCaption.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.lblExDateCaption.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.lblExDateCaption.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.lblExDateCaption.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.lblExDateCaption.Size = new System.Drawing.Size(54, 18);
            this.lblExDateCaption.TabIndex = 8;
            this.lblExDateCaption.Text = "Expired:";
            // 
            // pnlIssued
            // 
            this.pnlIssued.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlIssued.Controls.Add(this.lblDateIssued);
            this.pnlIssued.Controls.Add(this.radLabel8);
            this.pnlIssued.Location = new System.Drawing.Point(0, 195);
            this.pnlIssued.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlIssued.Name = "pnlIssued";
            this.pnlIssued.Size = new System.Drawing.Size(95, 44);
            this.pnlIssued.TabIndex = 39;
            // 
            // lblDateIssued
            // 
            this.lblDateIssued.AutoSize = false;
            this.lblDateIssued.BackColor = System.Drawing.Color.Transparent;
            this.lblDateIssued.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDateIssued.Location = new System.Drawing.Point(3, 17);
            this.lblDateIssued.MinimumSize = new System.Drawing.Size(40, 18);
            this.lblDateIssued.Name = "lblDateIssued";
            this.lblDateIssued.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 94, 18);
            this.lblDateIssued.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.lblDateIssued.Size = new System.Drawing.Size(93, 22);
            this.lblDateIssued.TabIndex = 11;
            this.lblDateIssued.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel8
            // 
            this.radLabel8.BackColor = System.Drawing.Color.Transparent;
            this.radLabel8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel8.Location = new System.Drawing.Point(3, 0);
            this.radLabel8.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel8.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel8.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel8.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel8.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel8.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel8.Size = new System.Drawing.Size(49, 18);
            this.radLabel8.TabIndex = 10;
            this.radLabel8.Text = "Issued:";
            // 
            // pnlDocumentNumber
            // 
            this.pnlDocumentNumber.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlDocumentNumber.Controls.Add(this.lblDocNumber);
            this.pnlDocumentNumber.Controls.Add(this.radLabel2);
            this.pnlDocumentNumber.Location = new System.Drawing.Point(127, 195);
            this.pnlDocumentNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlDocumentNumber.Name = "pnlDocumentNumber";
            this.pnlDocumentNumber.Size = new System.Drawing.Size(195, 44);
            this.pnlDocumentNumber.TabIndex = 40;
            // 
            // lblDocNumber
            // 
            this.lblDocNumber.AutoSize = false;
            this.lblDocNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblDocNumber.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDocNumber.Location = new System.Drawing.Point(3, 17);
            this.lblDocNumber.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblDocNumber.Name = "lblDocNumber";
            this.lblDocNumber.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 18);
            this.lblDocNumber.RootElement.MinSize = new System.Drawing.Size(100, 0);
            this.lblDocNumber.Size = new System.Drawing.Size(190, 22);
            this.lblDocNumber.TabIndex = 19;
            this.lblDocNumber.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // radLabel2
            // 
            this.radLabel2.BackColor = System.Drawing.Color.Transparent;
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radLabel2.Location = new System.Drawing.Point(3, 0);
            this.radLabel2.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.radLabel2.MaximumSize = new System.Drawing.Size(0, 18);
            this.radLabel2.MinimumSize = new System.Drawing.Size(40, 18);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.radLabel2.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.radLabel2.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.radLabel2.Size = new System.Drawing.Size(114, 18);
            this.radLabel2.TabIndex = 18;
            this.radLabel2.Text = "Document Number:";
            // 
            // pnlidentNumber
            // 
            this.pnlidentNumber.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlidentNumber.Controls.Add(this.lblIdentNumber);
            this.pnlidentNumber.Controls.Add(this.identNumbLabel);
            this.pnlidentNumber.Location = new System.Drawing.Point(127, 195);
            this.pnlidentNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlidentNumber.Name = "pnlidentNumber";
            this.pnlidentNumber.Size = new System.Drawing.Size(195, 44);
            this.pnlidentNumber.TabIndex = 40;
            // 
            // lblIdentNumber
            // 
            this.lblIdentNumber.AutoSize = false;
            this.lblIdentNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblIdentNumber.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblIdentNumber.Location = new System.Drawing.Point(3, 17);
            this.lblIdentNumber.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblIdentNumber.Name = "lblIdentNumber";
            this.lblIdentNumber.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 17, 100, 18);
            this.lblIdentNumber.RootElement.MinSize = new System.Drawing.Size(100, 0);
            this.lblIdentNumber.Size = new System.Drawing.Size(190, 22);
            this.lblIdentNumber.TabIndex = 19;
            this.lblIdentNumber.ThemeName = "QUATAVOMetroBlue-lbls";
            // 
            // identNumbLabel
            // 
            this.identNumbLabel.BackColor = System.Drawing.Color.Transparent;
            this.identNumbLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.identNumbLabel.Location = new System.Drawing.Point(3, 0);
            this.identNumbLabel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.identNumbLabel.MaximumSize = new System.Drawing.Size(0, 18);
            this.identNumbLabel.MinimumSize = new System.Drawing.Size(40, 18);
            this.identNumbLabel.Name = "identNumbLabel";
            this.identNumbLabel.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.identNumbLabel.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.identNumbLabel.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.identNumbLabel.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.identNumbLabel.Size = new System.Drawing.Size(114, 18);
            this.identNumbLabel.TabIndex = 18;
            this.identNumbLabel.Text = "Identification Number:";
            // 
            // panelResultsDMV
            // 
            this.panelResultsDMV.BackColor = System.Drawing.Color.Transparent;
            this.panelResultsDMV.Controls.Add(this.DMVLabel);
            this.panelResultsDMV.Controls.Add(this.gridAttentionMessagesDMV);
            this.panelResultsDMV.Controls.Add(this.imgFailedDMV);
            this.panelResultsDMV.Controls.Add(this.imgPassedDMV);
            this.panelResultsDMV.Location = new System.Drawing.Point(0, 175);
            this.panelResultsDMV.Name = "panelResultsDMV";
            this.panelResultsDMV.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 175, 200, 100);
            this.panelResultsDMV.Size = new System.Drawing.Size(482, 111);
            this.panelResultsDMV.TabIndex = 2;
            this.panelResultsDMV.Visible = false;
            // 
            // DMVLabel
            // 
            this.DMVLabel.BackColor = System.Drawing.Color.Transparent;
            this.DMVLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DMVLabel.Location = new System.Drawing.Point(128, 0);
            this.DMVLabel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.DMVLabel.MinimumSize = new System.Drawing.Size(40, 20);
            this.DMVLabel.Name = "DMVLabel";
            this.DMVLabel.RootElement.ControlBounds = new System.Drawing.Rectangle(128, 0, 100, 20);
            this.DMVLabel.RootElement.MinSize = new System.Drawing.Size(40, 20);
            this.DMVLabel.Size = new System.Drawing.Size(149, 20);
            this.DMVLabel.TabIndex = 29;
            this.DMVLabel.Text = "DMV Result Detail(s):";
            // 
            // gridAttentionMessagesDMV
            // 
            this.gridAttentionMessagesDMV.AutoSizeRows = true;
            this.gridAttentionMessagesDMV.BackColor = System.Drawing.Color.Transparent;
            this.gridAttentionMessagesDMV.EnableHotTracking = false;
            this.gridAttentionMessagesDMV.HideSelection = true;
            this.gridAttentionMessagesDMV.Location = new System.Drawing.Point(128, 26);
            this.gridAttentionMessagesDMV.MasterTemplate.AllowAddNewRow = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowCellContextMenu = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowColumnChooser = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowColumnReorder = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowColumnResize = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowDeleteRow = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowDragToGroup = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowEditRow = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AllowRowResize = false;
            this.gridAttentionMessagesDMV.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.HeaderText = "column1";
            gridViewTextBoxColumn1.MaxWidth = 690;
            gridViewTextBoxColumn1.Name = "Message";
            gridViewTextBoxColumn1.Width = 347;
            gridViewTextBoxColumn1.WrapText = true;
            this.gridAttentionMessagesDMV.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1});
            this.gridAttentionMessagesDMV.MasterTemplate.EnableGrouping = false;
            this.gridAttentionMessagesDMV.MasterTemplate.EnableSorting = false;
            this.gridAttentionMessagesDMV.MasterTemplate.HorizontalScrollState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            this.gridAttentionMessagesDMV.MasterTemplate.ShowColumnHeaders = false;
            this.gridAttentionMessagesDMV.MasterTemplate.ShowFilteringRow = false;
            this.gridAttentionMessagesDMV.MasterTemplate.ShowRowHeaderColumn = false;
            this.gridAttentionMessagesDMV.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridAttentionMessagesDMV.Name = "gridAttentionMessagesDMV";
            this.gridAttentionMessagesDMV.ReadOnly = true;
            this.gridAttentionMessagesDMV.RootElement.ControlBounds = new System.Drawing.Rectangle(128, 26, 240, 150);
            this.gridAttentionMessagesDMV.ShowGroupPanel = false;
            this.gridAttentionMessagesDMV.ShowGroupPanelScrollbars = false;
            this.gridAttentionMessagesDMV.ShowItemToolTips = false;
            this.gridAttentionMessagesDMV.ShowNoDataText = false;
            this.gridAttentionMessagesDMV.ShowRowErrors = false;
            this.gridAttentionMessagesDMV.Size = new System.Drawing.Size(348, 84);
            this.gridAttentionMessagesDMV.TabIndex = 5;
            // 
            // imgFailedDMV
            // 
            this.imgFailedDMV.Image = ((System.Drawing.Image)(resources.GetObject("imgFailedDMV.Image")));
            this.imgFailedDMV.Location = new System.Drawing.Point(10, 5);
            this.imgFailedDMV.Margin = new System.Windows.Forms.Padding(8);
            this.imgFailedDMV.Name = "imgFailedDMV";
            this.imgFailedDMV.Padding = new System.Windows.Forms.Padding(8);
            this.imgFailedDMV.Size = new System.Drawing.Size(100, 100);
            this.imgFailedDMV.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgFailedDMV.TabIndex = 8;
            this.imgFailedDMV.TabStop = false;
            this.imgFailedDMV.Visible = false;
            // 
            // imgPassedDMV
            // 
            this.imgPassedDMV.Image = ((System.Drawing.Image)(resources.GetObject("imgPassedDMV.Image")));
            this.imgPassedDMV.Location = new System.Drawing.Point(10, 5);
            this.imgPassedDMV.Margin = new System.Windows.Forms.Padding(8);
            this.imgPassedDMV.Name = "imgPassedDMV";
            this.imgPassedDMV.Padding = new System.Windows.Forms.Padding(8);
            this.imgPassedDMV.Size = new System.Drawing.Size(100, 100);
            this.imgPassedDMV.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgPassedDMV.TabIndex = 7;
            this.imgPassedDMV.TabStop = false;
            this.imgPassedDMV.Visible = false;
            // 
            // panelResultsAttention
            // 
            this.panelResultsAttention.BackColor = System.Drawing.Color.Transparent;
            this.panelResultsAttention.ForeColor = System.Drawing.Color.Transparent;
            this.panelResultsAttention.Location = new System.Drawing.Point(0, 36);
            this.panelResultsAttention.Name = "panelResultsAttention";
            this.panelResultsAttention.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 36, 200, 100);
            this.panelResultsAttention.Size = new System.Drawing.Size(482, 111);
            this.panelResultsAttention.TabIndex = 3;
            this.panelResultsAttention.Visible = false;
            // 
            // panelResultsFlow
            // 
            this.panelResultsFlow.BackColor = System.Drawing.Color.Transparent;
            this.panelResultsFlow.Controls.Add(this.gridAttentionMessagesFlow);
            this.panelResultsFlow.Location = new System.Drawing.Point(0, 0);
            this.panelResultsFlow.Name = "panelResultsFlow";
            this.panelResultsFlow.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 100);
            this.panelResultsFlow.Size = new System.Drawing.Size(480, 285);
            this.panelResultsFlow.TabIndex = 2;
            this.panelResultsFlow.Visible = false;
            // 
            // gridAttentionMessagesFlow
            // 
            this.gridAttentionMessagesFlow.AutoSizeRows = true;
            this.gridAttentionMessagesFlow.BackColor = System.Drawing.Color.Transparent;
            this.gridAttentionMessagesFlow.EnableHotTracking = false;
            this.gridAttentionMessagesFlow.HideSelection = true;
            this.gridAttentionMessagesFlow.Location = new System.Drawing.Point(128, 26);
            this.gridAttentionMessagesFlow.MasterTemplate.AllowAddNewRow = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowCellContextMenu = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowColumnChooser = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowColumnReorder = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowColumnResize = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowDeleteRow = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowDragToGroup = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowEditRow = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AllowRowResize = false;
            this.gridAttentionMessagesFlow.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.gridAttentionMessagesFlow.MasterTemplate.EnableGrouping = false;
            this.gridAttentionMessagesFlow.MasterTemplate.EnableSorting = false;
            this.gridAttentionMessagesFlow.MasterTemplate.HorizontalScrollState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            this.gridAttentionMessagesFlow.MasterTemplate.ShowColumnHeaders = false;
            this.gridAttentionMessagesFlow.MasterTemplate.ShowFilteringRow = false;
            this.gridAttentionMessagesFlow.MasterTemplate.ShowRowHeaderColumn = false;
            this.gridAttentionMessagesFlow.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.gridAttentionMessagesFlow.Name = "gridAttentionMessagesFlow";
            this.gridAttentionMessagesFlow.ReadOnly = true;
            this.gridAttentionMessagesFlow.RootElement.ControlBounds = new System.Drawing.Rectangle(128, 26, 240, 150);
            this.gridAttentionMessagesFlow.ShowGroupPanel = false;
            this.gridAttentionMessagesFlow.ShowGroupPanelScrollbars = false;
            this.gridAttentionMessagesFlow.ShowItemToolTips = false;
            this.gridAttentionMessagesFlow.ShowNoDataText = false;
            this.gridAttentionMessagesFlow.ShowRowErrors = false;
            this.gridAttentionMessagesFlow.Size = new System.Drawing.Size(348, 84);
            this.gridAttentionMessagesFlow.Width = 348;
            this.gridAttentionMessagesFlow.TabIndex = 5;
            // 
            // picPicture1
            // 
            this.picPicture1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picPicture1.Location = new System.Drawing.Point(543, 421);
            this.picPicture1.Name = "picPicture1";
            this.picPicture1.Size = new System.Drawing.Size(223, 126);
            this.picPicture1.TabIndex = 14;
            this.picPicture1.TabStop = false;
            // 
            // picPicture2
            // 
            this.picPicture2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picPicture2.Location = new System.Drawing.Point(482, 36);
            this.picPicture2.Name = "picPicture2";
            this.picPicture2.Size = new System.Drawing.Size(356, 378);
            this.picPicture2.TabIndex = 15;
            this.picPicture2.TabStop = false;
            // 
            // imgUnknown
            // 
            this.imgUnknown.Image = ((System.Drawing.Image)(resources.GetObject("imgUnknown.Image")));
            this.imgUnknown.Location = new System.Drawing.Point(355, 29);
            this.imgUnknown.Margin = new System.Windows.Forms.Padding(8);
            this.imgUnknown.Name = "imgUnknown";
            this.imgUnknown.Padding = new System.Windows.Forms.Padding(8);
            this.imgUnknown.Size = new System.Drawing.Size(100, 100);
            this.imgUnknown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgUnknown.TabIndex = 28;
            this.imgUnknown.TabStop = false;
            this.imgUnknown.Visible = false;
            // 
            // imgFailed
            // 
            this.imgFailed.Image = ((System.Drawing.Image)(resources.GetObject("imgFailed.Image")));
            this.imgFailed.Location = new System.Drawing.Point(355, 29);
            this.imgFailed.Margin = new System.Windows.Forms.Padding(8);
            this.imgFailed.Name = "imgFailed";
            this.imgFailed.Padding = new System.Windows.Forms.Padding(8);
            this.imgFailed.Size = new System.Drawing.Size(100, 100);
            this.imgFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgFailed.TabIndex = 8;
            this.imgFailed.TabStop = false;
            this.imgFailed.Visible = false;
            // 
            // imgPassed
            // 
            this.imgPassed.Image = ((System.Drawing.Image)(resources.GetObject("imgPassed.Image")));
            this.imgPassed.Location = new System.Drawing.Point(355, 29);
            this.imgPassed.Margin = new System.Windows.Forms.Padding(8);
            this.imgPassed.Name = "imgPassed";
            this.imgPassed.Padding = new System.Windows.Forms.Padding(8);
            this.imgPassed.Size = new System.Drawing.Size(100, 100);
            this.imgPassed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgPassed.TabIndex = 7;
            this.imgPassed.TabStop = false;
            this.imgPassed.Visible = false;
            // 
            // radLabel12
            // 
            this.radLabel12.BackColor = System.Drawing.Color.Transparent;
            this.radLabel12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel12.Location = new System.Drawing.Point(128, 0);
            this.radLabel12.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.radLabel12.MinimumSize = new System.Drawing.Size(40, 20);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.RootElement.ControlBounds = new System.Drawing.Rectangle(128, 0, 100, 20);
            this.radLabel12.RootElement.MinSize = new System.Drawing.Size(40, 20);
            this.radLabel12.Size = new System.Drawing.Size(149, 20);
            this.radLabel12.TabIndex = 29;
            this.radLabel12.Text = "Inspection Result Detail(s):";
            this.radLabel12.Visible = false;
            // 
            // gridAttentionMessages
            // 
            this.gridAttentionMessages.AutoSizeRows = true;
            this.gridAttentionMessages.BackColor = System.Drawing.Color.Transparent;
            this.gridAttentionMessages.EnableHotTracking = false;
            this.gridAttentionMessages.HideSelection = true;
            this.gridAttentionMessages.Location = new System.Drawing.Point(128, 26);
            this.gridAttentionMessages.MasterTemplate.AllowAddNewRow = false;
            this.gridAttentionMessages.MasterTemplate.AllowCellContextMenu = false;
            this.gridAttentionMessages.MasterTemplate.AllowColumnChooser = false;
            this.gridAttentionMessages.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gridAttentionMessages.MasterTemplate.AllowColumnReorder = false;
            this.gridAttentionMessages.MasterTemplate.AllowColumnResize = false;
            this.gridAttentionMessages.MasterTemplate.AllowDeleteRow = false;
            this.gridAttentionMessages.MasterTemplate.AllowDragToGroup = false;
            this.gridAttentionMessages.MasterTemplate.AllowEditRow = false;
            this.gridAttentionMessages.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gridAttentionMessages.MasterTemplate.AllowRowResize = false;
            this.gridAttentionMessages.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn2.HeaderText = "column1";
            gridViewTextBoxColumn2.MaxWidth = 690;
            gridViewTextBoxColumn2.Name = "Message";
            gridViewTextBoxColumn2.Width = 347;
            gridViewTextBoxColumn2.WrapText = true;
            this.gridAttentionMessages.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn2});
            this.gridAttentionMessages.MasterTemplate.EnableGrouping = false;
            this.gridAttentionMessages.MasterTemplate.EnableSorting = false;
            this.gridAttentionMessages.MasterTemplate.HorizontalScrollState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            this.gridAttentionMessages.MasterTemplate.ShowColumnHeaders = false;
            this.gridAttentionMessages.MasterTemplate.ShowFilteringRow = false;
            this.gridAttentionMessages.MasterTemplate.ShowRowHeaderColumn = false;
            this.gridAttentionMessages.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridAttentionMessages.Name = "gridAttentionMessages";
            this.gridAttentionMessages.ReadOnly = true;
            this.gridAttentionMessages.RootElement.ControlBounds = new System.Drawing.Rectangle(128, 26, 240, 150);
            this.gridAttentionMessages.ShowGroupPanel = false;
            this.gridAttentionMessages.ShowGroupPanelScrollbars = false;
            this.gridAttentionMessages.ShowItemToolTips = false;
            this.gridAttentionMessages.ShowNoDataText = false;
            this.gridAttentionMessages.ShowRowErrors = false;
            this.gridAttentionMessages.Size = new System.Drawing.Size(348, 84);
            this.gridAttentionMessages.TabIndex = 5;
            // 
            // imgAttention
            // 
            this.imgAttention.Image = ((System.Drawing.Image)(resources.GetObject("imgAttention.Image")));
            this.imgAttention.Location = new System.Drawing.Point(355, 29);
            this.imgAttention.Margin = new System.Windows.Forms.Padding(0);
            this.imgAttention.Name = "imgAttention";
            this.imgAttention.Size = new System.Drawing.Size(100, 100);
            this.imgAttention.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgAttention.TabIndex = 3;
            this.imgAttention.TabStop = false;
            this.imgAttention.Visible = false;
            // 
            // DMVLoadingLabel
            // 
            this.DMVLoadingLabel.BackColor = System.Drawing.Color.Transparent;
            this.DMVLoadingLabel.Font = new System.Drawing.Font("Segoe UI", 18.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DMVLoadingLabel.Location = new System.Drawing.Point(30, 260);
            this.DMVLoadingLabel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.DMVLoadingLabel.MinimumSize = new System.Drawing.Size(40, 20);
            this.DMVLoadingLabel.Name = "DMVLoadingLabel";
            this.DMVLoadingLabel.RootElement.ControlBounds = new System.Drawing.Rectangle(30, 260, 100, 20);
            this.DMVLoadingLabel.RootElement.MinSize = new System.Drawing.Size(40, 20);
            this.DMVLoadingLabel.Size = new System.Drawing.Size(149, 100);
            this.DMVLoadingLabel.TabIndex = 29;
            this.DMVLoadingLabel.Text = "DMV Verification Processing";
            this.DMVLoadingLabel.Visible = false;
            // 
            // roundRectShape1
            // 
            this.roundRectShape1.Radius = 12;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 22F, System.Drawing.FontStyle.Bold);
            this.lblStatus.Location = new System.Drawing.Point(-68, 0);
            this.lblStatus.MinimumSize = new System.Drawing.Size(40, 40);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RootElement.MinSize = new System.Drawing.Size(40, 40);
            this.lblStatus.Size = new System.Drawing.Size(267, 45);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Validation Results";
            // 
            // lblStatusDMV
            // 
            this.lblStatusDMV.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblStatusDMV.BackColor = System.Drawing.Color.Transparent;
            this.lblStatusDMV.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Bold);
            this.lblStatusDMV.Location = new System.Drawing.Point(-65, 198);
            this.lblStatusDMV.Name = "lblStatusDMV";
            this.lblStatusDMV.RootElement.ControlBounds = new System.Drawing.Rectangle(-57, 198, 100, 18);
            this.lblStatusDMV.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.lblStatusDMV.Size = new System.Drawing.Size(267, 5);
            this.lblStatusDMV.TabIndex = 5;
            this.lblStatusDMV.Visible = false;
            // 
            // lblStatusFlow
            // 
            this.lblStatusFlow.BackColor = System.Drawing.Color.Transparent;
            this.lblStatusFlow.Location = new System.Drawing.Point(27, 224);
            this.lblStatusFlow.Name = "lblStatusFlow";
            this.lblStatusFlow.RootElement.ControlBounds = new System.Drawing.Rectangle(27, 224, 100, 18);
            this.lblStatusFlow.Size = new System.Drawing.Size(35, 13);
            this.lblStatusFlow.TabIndex = 30;
            // 
            // radLabel15
            // 
            this.radLabel15.BackColor = System.Drawing.Color.Transparent;
            this.radLabel15.Location = new System.Drawing.Point(0, 0);
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 100, 18);
            this.radLabel15.TabIndex = 0;
            // 
            // radSplitButton1
            // 
            this.radSplitButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radSplitButton1.AutoSize = true;
            this.radSplitButton1.BackColor = System.Drawing.Color.Transparent;
            this.radSplitButton1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.mnuSaveReport,
            this.mnuSaveReportCensored,
            this.mnuSaveSample,
            this.mnuPrintReport,
            this.mnuPrintReportCensored});
            this.radSplitButton1.Location = new System.Drawing.Point(600, 11);
            this.radSplitButton1.Name = "radSplitButton1";
            this.radSplitButton1.RootElement.ControlBounds = new System.Drawing.Rectangle(617, 11, 110, 24);
            this.radSplitButton1.Size = new System.Drawing.Size(67, 20);
            this.radSplitButton1.TabIndex = 6;
            this.radSplitButton1.Text = "Actions...";
            // 
            // mnuSaveReport
            // 
            this.mnuSaveReport.Name = "mnuSaveReport";
            this.mnuSaveReport.Text = "Save Transaction Report";
            this.mnuSaveReport.Click += new System.EventHandler(this.MnuSaveReport_Click);
            // 
            // mnuSaveReportCensored
            // 
            this.mnuSaveReportCensored.Name = "mnuSaveReportCensored";
            this.mnuSaveReportCensored.Text = "Save Redacted Report";
            this.mnuSaveReportCensored.Click += new System.EventHandler(this.MnuSaveReportCensored_Click);
            // 
            // mnuSaveSample
            // 
            this.mnuSaveSample.Name = "mnuSaveSample";
            this.mnuSaveSample.Text = "Save Sample";
            this.mnuSaveSample.Click += new System.EventHandler(this.MnuSaveSample_Click);
            // 
            // mnuPrintReport
            // 
            this.mnuPrintReport.Name = "mnuPrintReport";
            this.mnuPrintReport.Text = "Print Transaction Report";
            this.mnuPrintReport.Click += new System.EventHandler(this.MnuPrintReport_Click);
            // 
            // mnuPrintReportCensored
            // 
            this.mnuPrintReportCensored.Name = "mnuPrintReportCensored";
            this.mnuPrintReportCensored.Text = "Print Transaction Report Censored";
            this.mnuPrintReportCensored.Click += new System.EventHandler(this.MnuPrintReportCensored_Click);
            // 
            // dMVCheckBtn
            // 
            this.dMVCheckBtn.AutoSize = true;
            this.dMVCheckBtn.BackColor = System.Drawing.Color.Transparent;
            this.dMVCheckBtn.Location = new System.Drawing.Point(586, 11);
            this.dMVCheckBtn.Name = "dMVCheckBtn";
            this.dMVCheckBtn.RootElement.ControlBounds = new System.Drawing.Rectangle(586, 11, 110, 24);
            this.dMVCheckBtn.Size = new System.Drawing.Size(67, 20);
            this.dMVCheckBtn.TabIndex = 7;
            this.dMVCheckBtn.Text = "DMV Verification";
            this.dMVCheckBtn.Visible = false;
            this.dMVCheckBtn.Click += new System.EventHandler(this.MnuDMVCall_Click);
            // 
            // mnuDMVCall
            // 
            this.mnuDMVCall.Text = "";
            // 
            // labelDmvAttGrid
            // 
            this.labelDmvAttGrid.Text = "Results:";
            this.labelDmvAttGrid.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelDmvAttGrid.Location = new System.Drawing.Point(-10, 148);
            this.labelDmvAttGrid.BackColor = System.Drawing.Color.Transparent;
            this.labelDmvAttGrid.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.labelDmvAttGrid.MaximumSize = new System.Drawing.Size(0, 18);
            this.labelDmvAttGrid.MinimumSize = new System.Drawing.Size(40, 18);
            this.labelDmvAttGrid.Name = "labelDmvAttGrid";
            this.labelDmvAttGrid.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelDmvAttGrid.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.labelDmvAttGrid.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.labelDmvAttGrid.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.labelDmvAttGrid.Size = new System.Drawing.Size(68, 18);
            this.labelDmvAttGrid.TabIndex = 5;
            // 
            // AttentionDmvGrid
            // 
            this.AttentionDmvGrid.AllowUserToAddRows = false;
            this.AttentionDmvGrid.AllowUserToDeleteRows = false;
            this.AttentionDmvGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AttentionDmvGrid.ColumnHeadersVisible = false;
            this.AttentionDmvGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Step,
            this.Description,
            this.Result});
            this.AttentionDmvGrid.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.AttentionDmvGrid.Location = new System.Drawing.Point(4, 171);
            this.AttentionDmvGrid.Name = "AttentionDmvGrid";
            this.AttentionDmvGrid.ReadOnly = true;
            this.AttentionDmvGrid.RowHeadersVisible = false;
            this.AttentionDmvGrid.Size = new System.Drawing.Size(470, 119);
            this.AttentionDmvGrid.TabIndex = 31;
            this.AttentionDmvGrid.BackgroundColor = System.Drawing.ColorTranslator.FromHtml("#e3e3e3");
            this.AttentionDmvGrid.DefaultCellStyle.SelectionBackColor = this.AttentionDmvGrid.DefaultCellStyle.BackColor;
            this.AttentionDmvGrid.DefaultCellStyle.SelectionForeColor = this.AttentionDmvGrid.DefaultCellStyle.ForeColor;
            this.AttentionDmvGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.AttentionDmvGrid.MaximumSize = new System.Drawing.Size(470, 119);
            this.Result.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Step
            // 
            this.Step.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Step.HeaderText = "";
            this.Step.Name = "Step";
            this.Step.ReadOnly = true;
            this.Step.Width = 5;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Description.HeaderText = "";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Result
            // 
            this.Result.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Result.HeaderText = "";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Width = 5;
            // 
            // labelFlowGrid
            // 
            this.labelFlowGrid.Text = "Flow Results:";
            this.labelFlowGrid.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelFlowGrid.Location = new System.Drawing.Point(-10, 5);
            this.labelFlowGrid.BackColor = System.Drawing.Color.Transparent;
            this.labelFlowGrid.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.labelFlowGrid.MaximumSize = new System.Drawing.Size(0, 18);
            this.labelFlowGrid.MinimumSize = new System.Drawing.Size(40, 18);
            this.labelFlowGrid.Name = "labelFlowGrid";
            this.labelFlowGrid.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelFlowGrid.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 0, 40, 18);
            this.labelFlowGrid.RootElement.MaxSize = new System.Drawing.Size(0, 18);
            this.labelFlowGrid.RootElement.MinSize = new System.Drawing.Size(40, 18);
            this.labelFlowGrid.Size = new System.Drawing.Size(68, 18);
            this.labelFlowGrid.TabIndex = 5;
            // 
            // FlowGrid
            // 
            this.FlowGrid.AllowUserToAddRows = false;
            this.FlowGrid.AllowUserToDeleteRows = false;
            this.FlowGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FlowGrid.ColumnHeadersVisible = false;
            this.FlowGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Step1,
            this.ResultStep1});
            this.FlowGrid.Location = new System.Drawing.Point(4, 27);
            this.FlowGrid.Name = "FlowGrid";
            this.FlowGrid.ReadOnly = true;
            this.FlowGrid.RowHeadersVisible = false;
            this.FlowGrid.Size = new System.Drawing.Size(342, 114);
            this.FlowGrid.TabIndex = 32;
            this.FlowGrid.Visible = true;
            this.FlowGrid.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.FlowGrid.BackgroundColor = System.Drawing.ColorTranslator.FromHtml("#e3e3e3");
            this.FlowGrid.DefaultCellStyle.SelectionBackColor = this.FlowGrid.DefaultCellStyle.BackColor;
            this.FlowGrid.DefaultCellStyle.SelectionForeColor = this.FlowGrid.DefaultCellStyle.ForeColor;
            // 
            // Step1
            // 
            this.Step1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Step1.HeaderText = "";
            this.Step1.Name = "Step1";
            this.Step1.ReadOnly = true;
            this.Step1.Width = 5;
            // 
            // ResultStep1
            // 
            this.ResultStep1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ResultStep1.HeaderText = "";
            this.ResultStep1.Name = "ResultStep1";
            this.ResultStep1.ReadOnly = true;
            this.ResultStep1.Width = 5;
            // 
            // LoadingScreen
            // 
            this.LoadingScreen.Image = ((System.Drawing.Image)(resources.GetObject("LoadingScreen.Image")));
            this.LoadingScreen.Location = new System.Drawing.Point(0, 0);
            this.LoadingScreen.Name = "LoadingScreen";
            this.LoadingScreen.Size = new System.Drawing.Size(841, 660);
            this.LoadingScreen.TabIndex = 33;
            this.LoadingScreen.TabStop = false;
            this.LoadingScreen.Visible = true;
            this.LoadingScreen.BringToFront();
            // 
            // LoadingGif
            // 
            this.LoadingGif.Image = ((System.Drawing.Image)(resources.GetObject("LoadingGif.Image")));
            this.LoadingGif.Location = new System.Drawing.Point(310, 491);
            this.LoadingGif.Name = "LoadingGif";
            this.LoadingGif.Size = new System.Drawing.Size(150, 95);
            this.LoadingGif.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LoadingGif.TabIndex = 34;
            this.LoadingGif.TabStop = false;
            this.LoadingGif.Visible = true;
            // 
            // ResultsGeneral
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.radSplitButton1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblStatusFlow);
            this.Controls.Add(this.panelResultsBiographic);
            this.Controls.Add(this.dMVCheckBtn);
            this.Controls.Add(this.lblStatusDMV);
            this.Controls.Add(this.DMVLoadingLabel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ResultsGeneral";
            this.Size = new System.Drawing.Size(708, 640);
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsBiographic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocLocator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDmvAttGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFlowGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlowGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlFullName.ResumeLayout(false);
            this.pnlFullName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblFullName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblFullAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            this.pnlBirthDate.ResumeLayout(false);
            this.pnlBirthDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblBirthDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            this.pnlAge.ResumeLayout(false);
            this.pnlAge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            this.pnlGender.ResumeLayout(false);
            this.pnlGender.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblGender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            this.pnlHeight.ResumeLayout(false);
            this.pnlHeight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            this.pnlWeight.ResumeLayout(false);
            this.pnlWeight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblHair)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            this.pnlEyes.ResumeLayout(false);
            this.pnlEyes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblEyes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            this.pnlExpireDate.ResumeLayout(false);
            this.pnlExpireDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateExpired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExDateCaption)).EndInit();
            this.pnlIssued.ResumeLayout(false);
            this.pnlIssued.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateIssued)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            this.pnlDocumentNumber.ResumeLayout(false);
            this.pnlDocumentNumber.PerformLayout();
            this.pnlidentNumber.ResumeLayout(false);
            this.pnlidentNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblDocNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblIdentNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.identNumbLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsDMV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DMVLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesDMV.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesDMV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFailedDMV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassedDMV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsAttention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelResultsFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesFlow.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessagesFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgUnknown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgFailed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPassed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessages.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAttentionMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgAttention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DMVLoadingLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatusDMV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStatusFlow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dMVCheckBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttentionDmvGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlowGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingGif)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Telerik.WinControls.UI.RadPanel panelResultsAttention;
        private Telerik.WinControls.UI.RadPanel panelResultsDMV;
        private Telerik.WinControls.UI.RadPanel panelResultsFlow;
        public Telerik.WinControls.UI.RadGridView gridAttentionMessages;
        public Telerik.WinControls.UI.RadGridView gridAttentionMessagesDMV;
        public Telerik.WinControls.UI.RadGridView gridAttentionMessagesFlow;
        private System.Windows.Forms.PictureBox imgAttention;
        private Telerik.WinControls.UI.RadPanel panelResultsBiographic;
        private Telerik.WinControls.UI.RadLabel lblBirthDate;
        private Telerik.WinControls.UI.RadLabel lblAge;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        public Telerik.WinControls.UI.RadLabel lblFullName;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel lblDocumentType;
        private Telerik.WinControls.UI.RadLabel lblDateExpired;
        private Telerik.WinControls.UI.RadLabel lblExDateCaption;
        private Telerik.WinControls.UI.RadLabel lblDateIssued;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private System.Windows.Forms.PictureBox picPicture1;
        private System.Windows.Forms.PictureBox picPicture2;
        private System.Windows.Forms.PictureBox imgPassed;
        private System.Windows.Forms.PictureBox imgPassedDMV;
        private System.Windows.Forms.PictureBox imgFailed;
        private System.Windows.Forms.PictureBox imgFailedDMV;
        private Telerik.WinControls.UI.RadLabel lblStatus;
        private Telerik.WinControls.UI.RadLabel lblStatusDMV;
        private Telerik.WinControls.UI.RadLabel lblStatusFlow;
        private Telerik.WinControls.UI.RadLabel lblGender;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel identNumbLabel;
        private Telerik.WinControls.UI.RadLabel lblDocNumber;
        private Telerik.WinControls.UI.RadLabel lblIdentNumber;
        private Telerik.WinControls.UI.RadLabel lblWeight;
        private Telerik.WinControls.UI.RadLabel lblHeight;
        private Telerik.WinControls.UI.RadLabel lblEyes;
        private Telerik.WinControls.UI.RadLabel lblHair;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.RoundRectShape roundRectShape1;
        private System.Windows.Forms.PictureBox imgUnknown;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private Telerik.WinControls.UI.RadLabel labelDmvAttGrid;
        private Telerik.WinControls.UI.RadLabel labelFlowGrid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlFullName;
        private System.Windows.Forms.Panel pnlBirthDate;
        private System.Windows.Forms.Panel pnlAge;
        private System.Windows.Forms.Panel pnlGender;
        private System.Windows.Forms.Panel pnlHeight;
        private System.Windows.Forms.Panel pnlWeight;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlEyes;
        private System.Windows.Forms.Panel pnlExpireDate;
        private System.Windows.Forms.Panel pnlIssued;
        private System.Windows.Forms.Panel pnlDocumentNumber;
        private System.Windows.Forms.Panel pnlidentNumber;
        private System.Windows.Forms.Panel panel2;
        private Telerik.WinControls.UI.RadLabel lblFullAddress;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadLabel radLabel15;
        private Telerik.WinControls.UI.RadLabel radLabel14;
        private Telerik.WinControls.UI.RadSplitButton radSplitButton1;
        private Telerik.WinControls.UI.RadButton dMVCheckBtn;
        private Telerik.WinControls.UI.RadMenuItem mnuSaveReport;
        private Telerik.WinControls.UI.RadMenuItem mnuSaveReportCensored;
        private Telerik.WinControls.UI.RadMenuItem mnuSaveSample;
        private Telerik.WinControls.UI.RadLabel radLabel12;
        private Telerik.WinControls.UI.RadLabel DMVLabel;
        private Telerik.WinControls.UI.RadLabel DMVLoadingLabel;
        private Telerik.WinControls.UI.RadMenuItem mnuPrintReport;
        private Telerik.WinControls.UI.RadMenuItem mnuPrintReportCensored;
        private Telerik.WinControls.UI.RadMenuItem mnuDMVCall;
        private Telerik.WinControls.UI.RadLabel lblDocLocator;
        private System.Windows.Forms.DataGridView AttentionDmvGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Step;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridView FlowGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Step1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResultStep1;
        private System.Windows.Forms.PictureBox LoadingScreen;
        private System.Windows.Forms.PictureBox LoadingGif;
    }
}
