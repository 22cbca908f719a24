/*
 * Contract for a form that swaps its menu and content panels.
 */
using System.Windows.Forms;

namespace DaldaLor.Code
{
    public interface IPresenterForm
    {
        void SetMenuPanel(UserControl newMenu);
        void SetContentPanel(UserControl newPanel);
    }
}
