using System.Windows.Forms;
using DaldaLor.Code.DataAccess;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Common base type for setting panels; adds nothing to UserControl.
    /// </summary>
    public class BaseSettingPanel : UserControl
    {
        public BaseSettingPanel() : base()
        {

        }
    }
}
