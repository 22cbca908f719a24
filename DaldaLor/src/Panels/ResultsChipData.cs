using System.Windows.Forms;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Results → Chip Data: the data groups read from the document's chip, each with the name of
    /// its section.
    /// </summary>
    public class ResultsChipData : UserControl
    {
        private readonly ListBox lstSections = new ListBox { Name = "lstSections", Dock = DockStyle.Fill };

        public ResultsChipData()
        {
            Controls.Add(lstSections);
        }

        public void SetResults()
        {
            lstSections.Items.Clear();
            foreach (var section in Program.ENGINE.GetDocumentEFFields())
            {
                lstSections.Items.Add(section);
            }
        }
    }
}
