// Stands in for Telerik WinControls: the editors, labels, buttons and panels, each over the plain
// WinForms control that does the same work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        public ToggleState ToggleState { get; }
    }

    public enum MaskType { None, Standard }

    public enum BrowseEditorDialogType { OpenFileDialog, FolderBrowseDialog, RadOpenFolderDialog }

    /// <summary>
    /// Sizes itself to its one-line text, as Telerik's label does, unless AutoSize is set false; the
    /// size a designer gives is then ignored.
    /// </summary>
    public class RadLabel : Label, ISupportInitialize, IThemedControl
    {
        private bool autoSize = true;

        public override bool AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; Size = Size; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var text = TextRenderer.MeasureText(Text, Font) + Padding.Size;
            return new Size(Math.Max(text.Width, MinimumSize.Width), Math.Max(text.Height, MinimumSize.Height));
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (autoSize)
            {
                var size = GetPreferredSize(Size.Empty);
                width = size.Width;
                height = size.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Size = Size;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Size = Size;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        /// <summary>
        /// ThemeName is only stored, here and in every other control of this file, and no theme is
        /// applied, whereas Telerik styles a control by the theme it names.
        /// </summary>
        public string ThemeName { get; set; }
        /// <summary>
        /// TextWrap is only stored and the text is never wrapped to the width, whereas Telerik's
        /// label wraps it when this is true.
        /// </summary>
        public bool TextWrap { get; set; } = true;
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabelElement : RadItem
    {
        // The third child of the element's fill layer is the fill the status strip paints.
        public RadLabelElement() : base(new RadElement(new RadElement(), new RadElement(), new FillPrimitive()))
        {
        }

        public Rectangle Bounds { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public bool StretchVertically { get; set; }
    }

    public class RadButton : Button, ISupportInitialize, IThemedControl
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public ContentAlignment ImageAlignment { get => ImageAlign; set => ImageAlign = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize, IThemedControl
    {
        public event StateChangedEventHandler ToggleStateChanged;
        public string ThemeName { get; set; }

        /// <summary>
        /// Only On and Off are ever reported, and setting Indeterminate unchecks the box, whereas
        /// Telerik's check box can hold the indeterminate state.
        /// </summary>
        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set { Checked = value == ToggleState.On; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize, IThemedControl
    {
        public event StateChangedEventHandler ToggleStateChanged;
        public string ThemeName { get; set; }

        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set { Checked = value == ToggleState.On; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>An on/off switch: a push-like check box showing OnText or OffText.</summary>
    public class RadToggleSwitch : CheckBox, ISupportInitialize, IThemedControl
    {
        private string onText = "ON";
        private string offText = "OFF";

        public RadToggleSwitch()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            Text = offText;
        }

        public event EventHandler ValueChanged;
        public string ThemeName { get; set; }
        public bool Value { get => Checked; set => Checked = value; }
        public string OnText { get => onText; set { onText = value; Text = Checked ? onText : offText; } }
        public string OffText { get => offText; set { offText = value; Text = Checked ? onText : offText; } }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            Text = Checked ? onText : offText;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown, ISupportInitialize, IThemedControl
    {
        public string ThemeName { get; set; }
    }

    /// <summary>A masked box whose Text keeps the prompt characters of unfilled positions.</summary>
    public class RadMaskedEditBox : MaskedTextBox, ISupportInitialize, IThemedControl
    {
        public RadMaskedEditBox()
        {
            TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
        }

        public string ThemeName { get; set; }
        /// <summary>
        /// MaskType and NullText are only stored, so the mask always acts as a plain MaskedTextBox
        /// mask and an empty box shows no null text, whereas Telerik's MaskType picks the kind of
        /// mask and its NullText shows while the value is empty.
        /// </summary>
        public MaskType MaskType { get; set; }
        public string NullText { get; set; }
        public object Value { get => Text; set => Text = value?.ToString(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text box with a button that opens the file or folder dialog its DialogType names.</summary>
    public class RadBrowseEditor : UserControl, ISupportInitialize, IThemedControl
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button browse = new Button { Dock = DockStyle.Right, Text = "...", Width = 30 };

        public RadBrowseEditor()
        {
            Controls.Add(box);
            Controls.Add(browse);
            browse.Click += Browse_Click;
            box.TextChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ValueChanged;
        public string ThemeName { get; set; }
        public BrowseEditorDialogType DialogType { get; set; }
        public bool ReadOnly { get => !browse.Enabled; set => browse.Enabled = !value; }
        public string Value { get => box.Text; set => box.Text = value; }

        private void Browse_Click(object sender, EventArgs e)
        {
            if (DialogType == BrowseEditorDialogType.OpenFileDialog)
            {
                using (var dialog = new OpenFileDialog { FileName = Value })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        Value = dialog.FileName;
                    }
                }
                return;
            }
            // Both folder types, RadOpenFolderDialog included, open the WinForms folder browser
            // here rather than Telerik's own folder dialog.
            using (var dialog = new FolderBrowserDialog { SelectedPath = Value })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Value = dialog.SelectedPath;
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadListDataItem
    {
        public RadListDataItem(object dataBoundItem, string text)
        {
            DataBoundItem = dataBoundItem;
            Text = text;
        }

        public object DataBoundItem { get; }
        public string Text { get; }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize, IThemedControl
    {
        public new event PositionChangedEventHandler SelectedIndexChanged;
        public string ThemeName { get; set; }
        public string NullText { get; set; }
        public bool DropDownAnimationEnabled { get; set; }

        public new RadDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>
        /// Each read builds a new item, so two reads never give the same object, whereas Telerik
        /// returns the item held in its Items collection.
        /// </summary>
        public new RadListDataItem SelectedItem =>
            base.SelectedItem == null ? null : new RadListDataItem(base.SelectedItem, GetItemText(base.SelectedItem));

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize, IThemedControl
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public string HeaderText { get => Text; set => Text = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPanel : Panel, ISupportInitialize, IThemedControl
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadScrollablePanelElement : RadElement
    {
        // The panel's fill sits three layers down.
        public RadScrollablePanelElement() : base(new RadElement(new RadElement(new FillPrimitive())))
        {
        }

        public Padding ViewportMargin { get; set; }
    }

    /// <summary>The scrolling area of a scrollable panel; it is its own content panel.</summary>
    public class RadScrollablePanelContainer : Panel, ISupportInitialize
    {
        public RadScrollablePanelContainer()
        {
            AutoScroll = true;
        }

        public RadScrollablePanelContainer PanelContainer => this;
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Holds what is added to it in its PanelContainer, which fills it (inside its padding) and
    /// scrolls, as Telerik's panel does; the panel's own layout, which its designers leave
    /// suspended, does not hold back its content's.
    /// </summary>
    public class RadScrollablePanel : Panel, ISupportInitialize, IThemedControl
    {
        private readonly RootRadElement root = new RootRadElement(new RadScrollablePanelElement());

        public RadScrollablePanel()
        {
            Controls.Add(PanelContainer);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitContainer();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            FitContainer();
        }

        private void FitContainer()
        {
            PanelContainer.Bounds = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
        }

        protected override ControlCollection CreateControlsInstance() => new ContentCollection(this);

        private class ContentCollection : ControlCollection
        {
            private readonly RadScrollablePanel owner;

            public ContentCollection(RadScrollablePanel owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                if (value == owner.PanelContainer) base.Add(value);
                else owner.PanelContainer.Controls.Add(value);
            }
        }

        public string ThemeName { get; set; }
        public RadScrollablePanelContainer PanelContainer { get; } = new RadScrollablePanelContainer();
        public RadElement BackgroundElement { get; } = new RadElement();
        public RadElement GetChildAt(int index) => root.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadWaitingBarContentElement : RadElement
    {
        public int ContentIndex { get; set; }
    }

    public class RadWaitingBarElement : RadElement
    {
        public RadWaitingBarElement() : base(new RadWaitingBarContentElement())
        {
        }

        public int SeparatorIndex { get; set; }
        public Size WaitingIndicatorSize { get; set; }
    }

    public class RotatingRingsWaitingBarIndicatorElement : RadElement
    {
    }

    /// <summary>A busy indicator; it holds what the designers set on it.</summary>
    public class RadWaitingBar : Control, ISupportInitialize, IThemedControl
    {
        /// <summary>
        /// Nothing is drawn and nothing moves, and the settings below are only held, whereas
        /// Telerik's waiting bar shows a moving indicator.
        /// </summary>
        private readonly RootRadElement root = new RootRadElement(new RadWaitingBarElement());

        public string ThemeName { get; set; }
        public Control AssociatedControl { get; set; }
        public ElementShape CustomShape { get; set; }
        public DisplayStyle DisplayStyle { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public int ImageIndex { get; set; }
        public int Rotation { get; set; }
        public List<RadElement> Indicators { get; } = new List<RadElement>();
        public RadElement GetChildAt(int index) => root.GetChildAt(index);

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadItemCollection : List<RadItem>
    {
        private readonly Control owner;

        public RadItemCollection(Control owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<RadItem> items)
        {
            foreach (var item in items)
            {
                item.Owner = owner;
                Add(item);
            }
        }
    }

    /// <summary>A status bar that paints its items' texts from left to right.</summary>
    public class RadStatusStrip : Control, ISupportInitialize, IThemedControl
    {
        public RadStatusStrip()
        {
            Items = new RadItemCollection(this);
            Dock = DockStyle.Bottom;
            Height = 26;
        }

        public RadItemCollection Items { get; }
        public string ThemeName { get; set; }
        public bool SizingGrip { get; set; }

        /// <summary>
        /// Only the texts are painted, and each item's bounds, alignment and fill and the
        /// SizingGrip setting are ignored, whereas Telerik lays the items out and can draw a sizing
        /// grip.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 2;
            foreach (var item in Items)
            {
                var text = item.Text ?? string.Empty;
                TextRenderer.DrawText(e.Graphics, text, item.Font ?? Font, new Point(x, 4), item.ForeColor.IsEmpty ? ForeColor : item.ForeColor);
                x += TextRenderer.MeasureText(text, item.Font ?? Font).Width + 8;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadMenuItem : RadItem
    {
        public event EventHandler Click;
        public bool Enabled { get; set; } = true;

        public void PerformClick()
        {
            if (Enabled)
            {
                Click?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>A button that drops down its menu items; choosing one raises its Click.</summary>
    public class RadSplitButton : Button, ISupportInitialize, IThemedControl
    {
        public RadSplitButton()
        {
            Items = new RadItemCollection(this);
        }

        public RadItemCollection Items { get; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }

        /// <summary>
        /// A click anywhere on the button drops the menu, since it has no separate arrow part,
        /// unlike Telerik's split button, where only the arrow opens the items.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var menu = new ContextMenuStrip();
            foreach (var item in Items)
            {
                var menuItem = item as RadMenuItem;
                var entry = menu.Items.Add(item.Text);
                entry.Enabled = menuItem == null || menuItem.Enabled;
                entry.Click += (s, a) => menuItem?.PerformClick();
            }
            menu.Show(this, new Point(0, Height));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A bar that shows the caption of its form.</summary>
    public class RadTitleBar : Control, ISupportInitialize, IThemedControl
    {
        public string ThemeName { get; set; }

        /// <summary>
        /// Only the caption is painted, with no minimize, maximize or close buttons, and dragging
        /// the bar does not move the form, both of which Telerik's title bar provides.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, FindForm()?.Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }
}
