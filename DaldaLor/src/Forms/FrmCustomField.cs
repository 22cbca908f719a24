using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Forms
{
    /// <summary>
    /// Asks the custom-field questions after a scan, one enabled field at a time from the given one,
    /// and adds each answer to Program.CustomFieldAnswers. When the last field is answered,
    /// Program.ValidCustomFields is set; skipping a required field records its answer as invalid,
    /// sets Program.SkippedReqdCustomFields and ends the questions. The caller handles FormClosed.
    /// </summary>
    public class FrmCustomField : Form
    {
        private readonly List<CustomField> fields;
        private int index;
        private readonly Label lblPrompt = new Label { Name = "lblPrompt", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(360, 40) };
        private readonly TextBox txtAnswer = new TextBox { Name = "txtAnswer", Location = new System.Drawing.Point(12, 55), Width = 360 };

        /// <param name="main">The main window, which shows the dialog and handles its closing.</param>
        /// <param name="field">The first enabled custom field.</param>
        public FrmCustomField(MainForm2 main, CustomField field)
        {
            var enabled = SettingsManager.SETTINGS.CustomFields.Where(f => f.Enabled).ToList();
            fields = enabled.Skip(System.Math.Max(0, enabled.IndexOf(field))).ToList();
            Program.ValidCustomFields = false;
            Program.SkippedReqdCustomFields = false;

            Text = "Custom Field";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(384, 125);
            var btnOk = new Button { Name = "btnOk", Text = "OK", Location = new System.Drawing.Point(207, 90) };
            var btnSkip = new Button { Name = "btnSkip", Text = "Skip", Location = new System.Drawing.Point(297, 90) };
            btnOk.Click += (s, e) => Answer();
            btnSkip.Click += (s, e) => Skip();
            Controls.AddRange(new Control[] { lblPrompt, txtAnswer, btnOk, btnSkip });
            AcceptButton = btnOk;
            ShowField();
        }

        private CustomField Current => fields[index];

        private void ShowField()
        {
            lblPrompt.Text = string.IsNullOrEmpty(Current.UserPrompt) ? Current.FieldName : Current.UserPrompt;
            txtAnswer.Text = "";
        }

        private void Answer()
        {
            string text = txtAnswer.Text;
            if (!IsValid(Current, text))
            {
                MessageBox.Show(string.IsNullOrEmpty(Current.InvalidCharacterUserPrompt) ? "The answer is not valid." : Current.InvalidCharacterUserPrompt, Current.FieldName);
                return;
            }
            Record(text, false);
            Next();
        }

        private void Skip()
        {
            if (Current.Required)
            {
                Record(txtAnswer.Text, true);
                Program.SkippedReqdCustomFields = true;
                Close();
                return;
            }
            Next();
        }

        private void Next()
        {
            if (++index < fields.Count)
            {
                ShowField();
                return;
            }
            Program.ValidCustomFields = true;
            Close();
        }

        private void Record(string text, bool invalid)
        {
            Program.CustomFieldAnswers.Add(new CustomFieldAnswer
            {
                FieldName = Current.FieldName,
                FieldAnswer = text,
                DisplayOnReport = Current.StoreCustomFieldOnTransactionReport,
                SaveToDatabase = Current.StoreCustomFieldHistorically,
                Invalid = invalid
            });
        }

        /// <summary>
        /// An answer is valid when its length lies within the field's limits, each character is of
        /// the field's type (other signs only where special characters are supported), it holds
        /// none of the unsupported characters, and it matches the field's regex where one is used.
        /// </summary>
        internal static bool IsValid(CustomField f, string text)
        {
            if (text.Length < f.MinFieldLength || text.Length > f.MaxFieldLength)
                return false;
            foreach (char c in text)
            {
                bool ofType = f.CustomFieldType == EnumCustomFieldType.Numeric ? char.IsDigit(c)
                    : f.CustomFieldType == EnumCustomFieldType.Alphabetic ? char.IsLetter(c)
                    : f.CustomFieldType == EnumCustomFieldType.AlphaNumeric ? char.IsLetterOrDigit(c)
                    : true;
                if (!ofType && !(f.SupportSpecialCharacters && !char.IsLetterOrDigit(c)))
                    return false;
            }
            if (f.DoNotSupportCertainCharacters && f.UnsupportedCharacters.Any(u => !string.IsNullOrEmpty(u) && text.Contains(u)))
                return false;
            return !f.UseRegex || System.Text.RegularExpressions.Regex.IsMatch(text, f.Regex ?? "");
        }
    }
}
