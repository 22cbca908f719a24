// Stands in for Telerik WinControls: the two form bases, over a plain Form.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Both bases are plain Forms: ThemeName and the title bar's icon image are stored, not drawn,
    /// unlike Telerik's RadForm.
    /// </summary>
    public class ShapedForm : Form, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ImagePrimitive : RadElement
    {
        public Image Image { get; set; }
    }

    public class RadTitleBarElement : RadElement
    {
        public ImagePrimitive IconPrimitive { get; } = new ImagePrimitive();
    }

    public class RadFormElement : RadElement
    {
        public RadTitleBarElement TitleBar { get; } = new RadTitleBarElement();
    }

    public class RadForm : Form, ISupportInitialize, IThemedControl
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadFormElement FormElement { get; } = new RadFormElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
