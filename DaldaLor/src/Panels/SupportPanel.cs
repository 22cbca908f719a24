/*
 * Collects a support request (case type, names, email, phone and description) and sends it to a
 * ticket service through CustomerService, along with version, licence, tenant and machine details
 * and zipped logs. Submit runs SubmitBtn, which locks the inputs and runs SubmitTicket on the UI
 * thread. SubmitTicket first calls CopyFile to mirror the active engine's log folder into a
 * staging folder. It then validates the email and phone, calls ZipLogs to archive the application
 * log folder and that staging folder, reads both archives into the ticket, and deletes them
 * afterwards. The staging paths used by CopyFile and DeleteFiles must equal startPathAL and
 * startPathVL, which are the folders ZipLogs archives. The constructor also uses a remote check to
 * decide whether the remote-support button is shown.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using DaldaLor.Code;
using System.IO;
using DaldaLor.Code.Entities;
using DaldaLor.Code.DataAccess;
using DaldaLor.Utils;
using NLog;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Summary description for SupportPanel.
    /// </summary>
    public class SupportPanel : UserControl
    {        
        private static readonly AssureTec.AssureID.SDK.AssureIDSession AssureSession = new AssureTec.AssureID.SDK.AssureIDSession();        
        /// <summary>
        /// Static, so each new panel reassigns the same shared logger in its constructor.
        /// </summary>
        private static Logger logger;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tb_Email;
        private System.Windows.Forms.TextBox tb_Description;
        private System.Windows.Forms.Button btn_Submit;
        private System.Windows.Forms.Label lbl_Email;
        private System.Windows.Forms.Label lbl_Description;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Button TVBtn;
        private System.Windows.Forms.MaskedTextBox tb_phone;
        private System.Windows.Forms.TextBox tb_firstName;
        private System.Windows.Forms.TextBox tb_lastName;
        private System.Windows.Forms.Label lbl_fName;
        private System.Windows.Forms.Label lbl_lName;
        private System.Windows.Forms.Label lbl_phone;
        internal System.Windows.Forms.Label CaseTypeLabel;
        private System.Windows.Forms.ComboBox CaseTypeCB;

        private readonly string startPathPL = @"C:\ProgramData\PALIDIN\Logs";
        /// <summary>
        /// Both engine paths must match the staging folders that CopyFile fills and DeleteFiles
        /// removes. Otherwise the engine archive would not contain the copied logs.
        /// </summary>
        private readonly string startPathAL = @"C:\Users\Public\Documents\My AssureID Data\Logs2";
        private readonly string startPathVL = @"C:\ProgramData\Veridocs\Logs\Logs2";
        /// <summary>
        /// Readonly, but assigned in the constructor. It stays true when the remote check throws,
        /// so in that case the button remains visible.
        /// </summary>
        public readonly bool TVIsAllowed = true;
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        public SupportPanel()
        {
            InitializeComponent();
            logger = NLog.LogManager.GetLogger("file");

            try
            {
                var s = new UninstallTeamViewerDataAccess("");               
                // The unit key is sent to the check, and its result alone decides whether TVBtn is
                // hidden below.
                TVIsAllowed = s.CheckIfTeamViewerIsAllowed(QUATAVOUtility.GetZENVILIXUnitKey());
            }
            catch (Exception ex)
            {
                logger.Warn("Waring | Failed to validate Team Viewer availability" + ex.Message);
                dataDog.LogWarning("[CheckIfTeamViewerIsAllowed] Failed to validate Team Viewer availability: " + ex.Message);
            }

            if (!TVIsAllowed)
            {
                TVBtn.Visible = false;
            }

            tb_phone.Click += MaskedTextBox_Click;
            // Places the caret after the current text of the phone field before any typing.
            tb_phone.SelectionStart = tb_phone.Text.Length;

            // Submit starts disabled and is enabled only by TextBox1_TextChanged once the first
            // name, last name and email all have content.
            btn_Submit.Enabled = false;

            tb_firstName.TextChanged += new EventHandler(TextBox1_TextChanged);
            tb_lastName.TextChanged += new EventHandler(TextBox1_TextChanged);
            tb_Email.TextChanged += new EventHandler(TextBox1_TextChanged);


        }

        /// <summary>
        /// The first test enables the button only when all three fields hold non-whitespace text.
        /// The second disables it when any field is exactly empty. For whitespace-only input such
        /// as "  ", neither test matches and the button keeps its previous state. Phone and
        /// description are not checked here; the phone is validated at submit.
        /// </summary>
        protected void TextBox1_TextChanged(object sender, EventArgs e)
        {
            if (tb_firstName.Text.Trim().Length > 0 && tb_lastName.Text.Trim().Length > 0 && tb_Email.Text.Trim().Length > 0)
            {
                btn_Submit.Enabled = true;
            }
            if (tb_firstName.Text == "" || tb_lastName.Text == "" || tb_Email.Text == "")
            {
                btn_Submit.Enabled = false;
            }
        }
        /// <summary>
        /// Enables the button when every field is either non-empty or hidden. A hidden field never
        /// blocks submission.
        /// </summary>
        private void BtnSubmitIsEnabled(object sender, EventArgs e)
        {                    
            btn_Submit.Enabled = (tb_firstName.Text != "" || tb_firstName.Visible != true) && (tb_lastName.Text != "" || tb_lastName.Visible != true) && (tb_phone.Text != "" || tb_phone.Visible != true) && (tb_Email.Text != "" || tb_Email.Visible != true) ? true : false;
        }

        /// <summary>
        /// Moves the caret to the end of the typed digits rather than to the click point. Spaces
        /// and colons are removed before counting. For example, after typing "555", the count is 3
        /// and the caret is placed at index 3. When nothing is typed, the caret goes to the start.
        /// </summary>
        private void MaskedTextBox_Click(object sender, EventArgs e)
        {

            if (tb_phone.Text.Replace(" ", "").Replace(":", "").Length == 0)
            {
                tb_phone.Select(0, 0);
                return;
            }

            tb_phone.Select(tb_phone.Text.Replace(" ", "").Replace(":", "").Length, 0);

        }

        /// <summary>
        /// Zips the logs.
        /// </summary>
        /// <param name="palidinLogs">The palidin logs.</param>
        /// <param name="engineLogs">The engine logs.</param>
        private void ZipLogs(string palidinLogs, string engineLogs)
        {
            // Each archive step catches and discards its own exception. If an archive was not
            // created, SubmitTicket's later ReadAllBytes on that name throws and the user sees a
            // System Error message.
            try
            {
                Telerik.WinControls.Zip.Extensions.ZipFile.CreateFromDirectory(startPathPL, "C:\\ProgramData\\PALIDIN\\" + palidinLogs);
            }
            catch (Exception ex)
            {

            }

            // Only the Sentinel and Veridocs engine types produce an engine archive. For any other
            // type, no engine archive is created under the given name.
            if (Program.ENGINE.EngineType == enumEngines.Sentinel)
            {
                try
                {
                    Telerik.WinControls.Zip.Extensions.ZipFile.CreateFromDirectory(startPathAL, "C:\\ProgramData\\PALIDIN\\" + engineLogs);
                }
                catch (Exception ex)
                {

                }

            }

            if (Program.ENGINE.EngineType == enumEngines.Veridocs)
            {
                try
                {
                    Telerik.WinControls.Zip.Extensions.ZipFile.CreateFromDirectory(startPathVL, "C:\\ProgramData\\PALIDIN\\" + engineLogs);
                }
                catch (Exception ex)
                {

                }

            }
        }

        /// <summary>
        /// Determines whether [contains integers only] [the specified string].
        /// </summary>
        /// <param name="str">The string.</param>
        /// <returns></returns>
        private bool IsDigitsOnly(string str)
        {
            // The check is against ASCII '0' to '9' only, and an empty string returns true. This
            // is why IsPhoneValid also checks the length.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Determines whether the specified emailaddress is email valid.
        /// </summary>
        /// <param name="emailaddress">The emailaddress.</param>
        /// <returns>
        ///   <c>true</c> if the specified emailaddress is email valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEmailValid(string emailaddress)
        {
            // Returns true when MailAddress accepts the text. A FormatException is rethrown as
            // ApplicationException, so callers get either true or that exception.
            try
            {
                new System.Net.Mail.MailAddress(emailaddress);

                return true;
            }
            catch (FormatException)
            {
                throw new ApplicationException("Email is not valid.");
            }

        }

        /// <summary>
        /// Determines whether the specified phone is phone valid.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <returns>
        ///   <c>true</c> if the specified phone is phone valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPhoneValid(string phone)
        {
            try
            {
                // Requires exactly 10 characters, all ASCII digits, which matches the ten-digit
                // mask on tb_phone. For example, "5551234" has length 7 and returns false. A
                // partly filled field therefore fails.
                if (phone != null && phone.Length == 10 && phone != "" && IsDigitsOnly(phone))
                    return true;
                else
                    return false;
            }
            catch (FormatException)
            {
                throw new ApplicationException("Phone is not valid.");
            }
        }

        private void SubmitBtn(object sender, EventArgs e)
        {            
            // All inputs are locked and the button shows "Loading" while the ticket is processed.
            // They are re-enabled after SubmitTicket returns, whatever the outcome.
            btn_Submit.Text = "Loading";
            btn_Submit.ForeColor = System.Drawing.Color.Black;
            btn_Submit.Enabled = false;
            tb_Email.Enabled = false;
            tb_Description.Enabled = false;
            tb_firstName.Enabled = false;
            tb_lastName.Enabled = false;
            tb_phone.Enabled = false;

            Task.Run(() =>
            {
                // Invoke marshals the work back to the UI thread, so SubmitTicket and every
                // control access run there. The background task only waits for that call to
                // finish.
                this.Invoke((MethodInvoker)(() =>
                {
                    SubmitTicket();
                    btn_Submit.Text = "Submit";
                    btn_Submit.ForeColor = System.Drawing.Color.Black;
                    btn_Submit.Enabled = true;
                    tb_Email.Enabled = true;
                    tb_Description.Enabled = true;
                    tb_firstName.Enabled = true;
                    tb_lastName.Enabled = true;
                    tb_phone.Enabled = true;

                }));
            });
        }
        private void SubmitTicket()
        {
            TicketModel ticketmodel = new TicketModel();
            ticketmodel.CustomerEmail = tb_Email.Text;
           
            try
            {
                // CopyFile runs before any validation. When validation fails, the staging copy
                // stays in place until the next CopyFile or a successful submit removes it.
                CopyFile();

                // An empty email takes the else branch. A malformed email makes IsEmailValid throw
                // ApplicationException, which the first catch below shows as a Validation Error.
                if (ticketmodel.CustomerEmail != "" && IsEmailValid(ticketmodel.CustomerEmail))
                {
                   
                    if (IsPhoneValid(tb_phone.Text))
                    {
                        ticketmodel.PalidinVersion = Program.RELEASE_VERSION;
                        ticketmodel.DocAuthVersion = Program.ENGINE.GetEngineServiceVersion();
                        ticketmodel.DocAuthLibrary = Program.ENGINE.GetEngineLibraryVersion();
                        ticketmodel.Type = DaldaLor.Utils.TenantDetailsManager.TenantDetails.Edition;
                        ticketmodel.TenantId = DaldaLor.Utils.TenantDetailsManager.TenantId.Value;
                        ticketmodel.PalidinUnitKey = QUATAVOUtility.GetZENVILIXUnitKey();
                        ticketmodel.MachineName = System.Environment.MachineName;
                        ticketmodel.Description = tb_Description.Text;
                        ticketmodel.TicketCreationDate = System.DateTime.Now;
                        ticketmodel.FirstName = tb_firstName.Text;
                        ticketmodel.LastName = tb_lastName.Text;
                        ticketmodel.PhoneNumber = tb_phone.Text;
                        ticketmodel.LicenseExpDate = LicenseSettings.AcuantLicenseKeyExpirationDateGlobal.ToString();
                        ticketmodel.DocAuthLicense = LicenseSettings.AcuantLicenseKey;
                        // When no scanner serial number is set, "0" is sent instead of null.
                        ticketmodel.SerialNumber = DaldaLor.Utils.SettingsManager.TOPSETTINGS.ScannerSerialNo==null?"0": DaldaLor.Utils.SettingsManager.TOPSETTINGS.ScannerSerialNo;
                        ticketmodel.Casetype = CaseTypeCB.Text;
                        string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                        // A single timestamp is shared by both archive names so they belong to the
                        // same ticket. Splitting on '-' and joining removes every hyphen from the
                        // formatted name. For example, tenant "12-34" with timestamp T gives
                        // "PalidinLogs_1234_T.zip".
                        ticketmodel.PalidinLogs = string.Join("", string.Format("PalidinLogs_{0}_{1}.zip", ticketmodel.TenantId, timestamp).Split(new Char[] { '-' }));
                        ticketmodel.DocAuthEngLogs = string.Join("", string.Format("EngineLogs_{0}_{1}.zip", ticketmodel.TenantId, timestamp).Split(new Char[] { '-' }));

                        // Archives are written under the same ProgramData folder that ReadAllBytes
                        // and the deletes below use. The three places must stay in step.
                        ZipLogs(ticketmodel.PalidinLogs, ticketmodel.DocAuthEngLogs);

                        ticketmodel.PalidinLogsZip = System.IO.File.ReadAllBytes("C:\\ProgramData\\PALIDIN\\" + ticketmodel.PalidinLogs);
                        ticketmodel.DocAuthEngZip = System.IO.File.ReadAllBytes("C:\\ProgramData\\PALIDIN\\" + ticketmodel.DocAuthEngLogs);

                        var service = new CustomerService(TenantDetailsManager.EnterpriseEndpoint);
                        // Only on success is the staging folder removed through DeleteFiles. On
                        // failure, only the two archives are deleted. Both paths then clear the
                        // fields and remove any archives that still exist.
                        if (service.RegisterTicket(ticketmodel))
                        {
                            MessageBox.Show("Ticket Registered Succesfully", "Ticket Registered", MessageBoxButtons.OK);
                            DeleteFiles();
                            btn_Submit.Enabled = true;
                            dataDog.LogInfo("[SubmitTicket] Ticket Registered Succesfully");
                        }
                        else
                        {
                            if (System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\" + ticketmodel.PalidinLogs))
                            {
                                System.IO.File.Delete("C:\\ProgramData\\PALIDIN\\" + ticketmodel.PalidinLogs);
                                
                            }

                            if (System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\" + ticketmodel.DocAuthEngLogs))
                            {
                                System.IO.File.Delete("C:\\ProgramData\\PALIDIN\\" + ticketmodel.DocAuthEngLogs);
                                
                            }
                            MessageBox.Show("Error Registering Ticket. Error code: UV0x001.", "Error", MessageBoxButtons.OK);
                            btn_Submit.Enabled = true;

                            dataDog.LogError("[SubmitTicket] Error Registering Ticket");
                        }
                        
                        // Clearing these fields raises TextChanged, which disables Submit.
                        // SubmitBtn then re-enables it after this method returns.
                        tb_Email.Text = "";
                        tb_Description.Text = "";
                        tb_firstName.Text = "";
                        tb_lastName.Text = "";
                        tb_phone.Text = "";

                        // The existence checks make this safe to run after the failure branch has
                        // already deleted the archives.
                        if (System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\" + ticketmodel.PalidinLogs))
                        {
                            System.IO.File.Delete("C:\\ProgramData\\PALIDIN\\" + ticketmodel.PalidinLogs);
                        }
                        if (System.IO.File.Exists("C:\\ProgramData\\PALIDIN\\" + ticketmodel.DocAuthEngLogs))
                        {
                            System.IO.File.Delete("C:\\ProgramData\\PALIDIN\\" + ticketmodel.DocAuthEngLogs);
                        }
                    }
                    else
                    {
                        dataDog.LogError("[SubmitTicket] Error Registering Ticket. Phone is not valid.");

                        logger.Info($"[SubmitTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: Phone is not valid.");
                        // This exception is caught by the ApplicationException handler below, so
                        // the user sees the message "Phone is not valid."
                        throw new ApplicationException("Phone is not valid.");
                    }
                }
                else
                {

                    dataDog.LogError("[SubmitTicket] Error Registering Ticket. Email is not valid.");
                    logger.Info($"[SubmitTicket]  [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: Email is not valid.");
                    throw new ApplicationException("Email is not valid.");
                }
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(ex.Message, "Validation Error", MessageBoxButtons.OK);
                dataDog.LogError("[SubmitTicket] Error Registering Ticket.");
                logger.Info($"[SubmitTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: {ex.Message}.");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "System Error", MessageBoxButtons.OK);
                dataDog.LogError("[SubmitTicket] Error Registering Ticket.");
                logger.Info($"[SubmitTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: {ex.Message}.");
            }
        }

        /// <summary>
        /// Copies the engine logs into a staging folder.
        /// </summary>
        private void CopyFile()
        {
            // This staging folder is the same path ZipLogs archives for the Sentinel engine.
            string newPath = @"C:\Users\Public\Documents\My AssureID Data\Logs2";
            // Clears any earlier staging copy first, so the archive holds only the logs copied in
            // this run.
            DeleteFiles();
            if (Program.ENGINE.EngineType == enumEngines.Sentinel)
            {
                Directory.CreateDirectory(@newPath);
                string profileLogsDir = @"C:\Users\Public\Documents\My AssureID Data\logs";

                // The directory tree is mirrored first, so every target folder exists before the
                // files are copied. Each path is mapped by replacing the source root with the
                // staging root.
                foreach (string dirPath in Directory.GetDirectories(profileLogsDir, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(dirPath.Replace(profileLogsDir, newPath));
                }

                foreach (string newPath2 in Directory.GetFiles(profileLogsDir, "*.*", 
                    SearchOption.AllDirectories))
                {
                    // Overwrite is enabled, so a file already in the staging folder is replaced
                    // rather than causing an error.
                    File.Copy(newPath2, newPath2.Replace(profileLogsDir, newPath), true);
                }

            }


            // The Veridocs staging folder matches startPathVL in ZipLogs.
            newPath = @"C:\ProgramData\Veridocs\Logs\Logs2";


            if (Program.ENGINE.EngineType == enumEngines.Veridocs)
            {

                Directory.CreateDirectory(@newPath);
                string profileLogsDir = @"C:\ProgramData\Veridocs\Logs\TrueAuthentication";

                foreach (string dirPath in Directory.GetDirectories(profileLogsDir, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(dirPath.Replace(profileLogsDir, newPath));
                }

                foreach (string newPath2 in Directory.GetFiles(profileLogsDir, "*.*",
                    SearchOption.AllDirectories))
                {
                    File.Copy(newPath2, newPath2.Replace(profileLogsDir, newPath), true);
                }
            }



        }
        /// <summary>
        /// Recursively deletes only the staging folder for the current engine type. Other engine
        /// types leave everything unchanged.
        /// </summary>
        public void DeleteFiles()
        {
            if (Program.ENGINE.EngineType == enumEngines.Sentinel)
            {
                string newPath = @"C:\Users\Public\Documents\My AssureID Data\Logs2";
                if (Directory.Exists(newPath))
                    Directory.Delete(newPath, true);
            }


            else if (Program.ENGINE.EngineType == enumEngines.Veridocs)
            {
                string newPath = @"C:\ProgramData\Veridocs\Logs\Logs2";
                if (Directory.Exists(newPath))
                    Directory.Delete(newPath, true);
                

            }


        }

        /// <summary>
        /// Starts the remote-support executable only when it exists at its fixed path. Any start
        /// error is discarded, so a failed click does nothing visible.
        /// </summary>
        private void TVBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists("C:\\Program Files (x86)\\RalvaZa\\PALIDIN\\TeamViewerQS.exe"))
                {
                    System.Diagnostics.Process.Start("C:\\Program Files (x86)\\RalvaZa\\PALIDIN\\TeamViewerQS.exe");
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Disposes only the designer components container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form layout. CaseTypeCB is a drop-down list with index 0 selected, so the
        /// ticket's Casetype is "Desktop" unless the user changes it. The ten-digit mask on
        /// tb_phone supports the length check in IsPhoneValid.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportPanel));
            this.tb_Email = new System.Windows.Forms.TextBox();
            this.tb_Description = new System.Windows.Forms.TextBox();
            this.btn_Submit = new System.Windows.Forms.Button();
            this.lbl_Email = new System.Windows.Forms.Label();
            this.lbl_Description = new System.Windows.Forms.Label();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.TVBtn = new System.Windows.Forms.Button();
            this.tb_phone = new System.Windows.Forms.MaskedTextBox();
            this.tb_firstName = new System.Windows.Forms.TextBox();
            this.tb_lastName = new System.Windows.Forms.TextBox();
            this.lbl_fName = new System.Windows.Forms.Label();
            this.lbl_lName = new System.Windows.Forms.Label();
            this.lbl_phone = new System.Windows.Forms.Label();
            this.CaseTypeLabel = new System.Windows.Forms.Label();
            this.CaseTypeCB = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // tb_Email
            // 
            this.tb_Email.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_Email.Location = new System.Drawing.Point(77, 239);
            this.tb_Email.Name = "tb_Email";
            this.tb_Email.Size = new System.Drawing.Size(282, 29);
            this.tb_Email.TabIndex = 3;
            // 
            // tb_Description
            // 
            this.tb_Description.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_Description.Location = new System.Drawing.Point(77, 299);
            this.tb_Description.MaxLength = 250;
            this.tb_Description.Multiline = true;
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Description.Size = new System.Drawing.Size(583, 276);
            this.tb_Description.TabIndex = 4;
            // 
            // btn_Submit
            // 
            this.btn_Submit.BackColor = System.Drawing.Color.Purple;
            this.btn_Submit.FlatAppearance.BorderColor = System.Drawing.Color.Purple;
            this.btn_Submit.Font = new System.Drawing.Font("Arial", 10F);
            this.btn_Submit.Location = new System.Drawing.Point(563, 592);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(97, 36);
            this.btn_Submit.TabIndex = 5;
            this.btn_Submit.Text = "Submit";
            this.btn_Submit.UseVisualStyleBackColor = true;
            this.btn_Submit.Click += new System.EventHandler(this.SubmitBtn);
            // 
            // lbl_Email
            // 
            this.lbl_Email.AutoSize = true;
            this.lbl_Email.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_Email.Location = new System.Drawing.Point(76, 207);
            this.lbl_Email.Name = "lbl_Email";
            this.lbl_Email.Size = new System.Drawing.Size(41, 16);
            this.lbl_Email.TabIndex = 3;
            this.lbl_Email.Text = "Email";
            // 
            // lbl_Description
            // 
            this.lbl_Description.AutoSize = true;
            this.lbl_Description.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_Description.Location = new System.Drawing.Point(76, 271);
            this.lbl_Description.Name = "lbl_Description";
            this.lbl_Description.Size = new System.Drawing.Size(78, 16);
            this.lbl_Description.TabIndex = 4;
            this.lbl_Description.Text = "Description";
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lbl_Title.Location = new System.Drawing.Point(75, 32);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(229, 22);
            this.lbl_Title.TabIndex = 5;
            this.lbl_Title.Text = "Create a Support Ticket";
            // 
            // TVBtn
            // 
            this.TVBtn.Image = ((System.Drawing.Image)(resources.GetObject("TVBtn.Image")));
            this.TVBtn.Location = new System.Drawing.Point(737, 560);
            this.TVBtn.Name = "TVBtn";
            this.TVBtn.Size = new System.Drawing.Size(270, 100);
            this.TVBtn.TabIndex = 6;
            this.TVBtn.UseVisualStyleBackColor = true;
            this.TVBtn.Click += new System.EventHandler(this.TVBtn_Click);
            // 
            // tb_phone
            // 
            this.tb_phone.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_phone.Location = new System.Drawing.Point(376, 239);
            this.tb_phone.Mask = "##########";
            this.tb_phone.Name = "tb_phone";
            this.tb_phone.Size = new System.Drawing.Size(284, 29);
            this.tb_phone.TabIndex = 4;
            // 
            // tb_firstName
            // 
            this.tb_firstName.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_firstName.Location = new System.Drawing.Point(77, 160);
            this.tb_firstName.Multiline = true;
            this.tb_firstName.Name = "tb_firstName";
            this.tb_firstName.Size = new System.Drawing.Size(282, 29);
            this.tb_firstName.TabIndex = 1;
            // 
            // tb_lastName
            // 
            this.tb_lastName.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_lastName.Location = new System.Drawing.Point(376, 160);
            this.tb_lastName.Multiline = true;
            this.tb_lastName.Name = "tb_lastName";
            this.tb_lastName.Size = new System.Drawing.Size(284, 29);
            this.tb_lastName.TabIndex = 2;
            // 
            // lbl_fName
            // 
            this.lbl_fName.AutoSize = true;
            this.lbl_fName.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_fName.Location = new System.Drawing.Point(76, 131);
            this.lbl_fName.Name = "lbl_fName";
            this.lbl_fName.Size = new System.Drawing.Size(43, 16);
            this.lbl_fName.TabIndex = 10;
            this.lbl_fName.Text = "Name";
            // 
            // lbl_lName
            // 
            this.lbl_lName.AutoSize = true;
            this.lbl_lName.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_lName.Location = new System.Drawing.Point(373, 131);
            this.lbl_lName.Name = "lbl_lName";
            this.lbl_lName.Size = new System.Drawing.Size(74, 16);
            this.lbl_lName.TabIndex = 11;
            this.lbl_lName.Text = "Last Name";
            // 
            // lbl_phone
            // 
            this.lbl_phone.AutoSize = true;
            this.lbl_phone.Font = new System.Drawing.Font("Arial", 10F);
            this.lbl_phone.Location = new System.Drawing.Point(373, 207);
            this.lbl_phone.Name = "lbl_phone";
            this.lbl_phone.Size = new System.Drawing.Size(100, 16);
            this.lbl_phone.TabIndex = 12;
            this.lbl_phone.Text = "Phone number";
            // 
            // CaseTypeLabel
            // 
            this.CaseTypeLabel.AutoSize = true;
            this.CaseTypeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.CaseTypeLabel.Location = new System.Drawing.Point(76, 70);
            this.CaseTypeLabel.Name = "CaseTypeLabel";
            this.CaseTypeLabel.Size = new System.Drawing.Size(75, 16);
            this.CaseTypeLabel.TabIndex = 13;
            this.CaseTypeLabel.Text = "Case Type";
            // 
            // CaseTypeCB
            // 
            this.CaseTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CaseTypeCB.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.CaseTypeCB.FormattingEnabled = true;
            this.CaseTypeCB.Items.AddRange(new object[] {
            "Desktop",
            "Scanner Hardware"});
            this.CaseTypeCB.Location = new System.Drawing.Point(77, 93);
            this.CaseTypeCB.Name = "CaseTypeCB";
            this.CaseTypeCB.Size = new System.Drawing.Size(282, 29);
            this.CaseTypeCB.TabIndex = 14;
            this.CaseTypeCB.SelectedText = "Desktop";
            this.CaseTypeCB.SelectedIndex = 0;
            // 
            // SupportPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CaseTypeCB);
            this.Controls.Add(this.CaseTypeLabel);
            this.Controls.Add(this.lbl_phone);
            this.Controls.Add(this.lbl_lName);
            this.Controls.Add(this.lbl_fName);
            this.Controls.Add(this.tb_lastName);
            this.Controls.Add(this.tb_firstName);
            this.Controls.Add(this.tb_phone);
            this.Controls.Add(this.TVBtn);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.lbl_Description);
            this.Controls.Add(this.lbl_Email);
            this.Controls.Add(this.btn_Submit);
            this.Controls.Add(this.tb_Description);
            this.Controls.Add(this.tb_Email);
            this.Name = "SupportPanel";
            this.Size = new System.Drawing.Size(1022, 690);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
