using System.Windows.Forms;

namespace DaldaLor.Panels
{
    /// <summary>
    /// The Enterprise settings page. No setting of the profile belongs to it; MainForm2 only
    /// places it on its page.
    /// </summary>
    public class SettingsEnterprise : UserControl
    {
    }
}
