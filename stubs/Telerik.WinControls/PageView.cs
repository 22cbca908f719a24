// Stands in for Telerik WinControls: a page view whose strip holds one button per page; the
// selected page fills the rest of the control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The page view is a plain Control whose strip is a FlowLayoutPanel of buttons; ThemeName,
    /// ItemHeight and a page's ItemSize and ImageAlignment are stored only, unlike Telerik, where
    /// they style and size the strip.
    /// </summary>
    public delegate void RadPageViewCancelEventHandler(object sender, RadPageViewCancelEventArgs e);

    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        public RadPageViewCancelEventArgs(RadPageViewPage page)
        {
            Page = page;
        }

        public RadPageViewPage Page { get; }
    }

    /// <summary>The strip button of a page; Visibility Collapsed hides the tab.</summary>
    public class RadPageViewStripItem : RadItem
    {
        internal readonly Button Button = new Button { AutoSize = true, FlatStyle = FlatStyle.Flat };
        private ElementVisibility visibility;

        public RadPageViewStripItem(RadPageViewPage page)
        {
            Page = page;
        }

        public RadPageViewPage Page { get; }
        public bool ShouldApplyTheme { get; set; }
        public new Color BackColor { get => Button.BackColor; set => Button.BackColor = value; }
        public new Color ForeColor { get => Button.ForeColor; set => Button.ForeColor = value; }

        public ElementVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Button.Visible = value == ElementVisibility.Visible;
            }
        }
    }

    /// <summary>A page scrolls to the fixed-place controls of a panel that fills it, where they pass its size.</summary>
    public class RadPageViewPage : Panel, ISupportInitialize
    {
        public RadPageViewPage()
        {
            Item = new RadPageViewStripItem(this);
            AutoScroll = true;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            var placed = Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Fill && !(c is ScrollableControl s && s.AutoScroll))
                .SelectMany(c => c.Controls.Cast<Control>()).Where(c => c.Dock == DockStyle.None).ToList();
            var size = placed.Count == 0 ? Size.Empty : new Size(placed.Max(c => c.Right), placed.Max(c => c.Bottom));
            if (size != AutoScrollMinSize)
            {
                AutoScrollMinSize = size;
            }
            base.OnLayout(e);
        }

        public RadPageViewStripItem Item { get; }
        public SizeF ItemSize { get; set; }
        public ContentAlignment ImageAlignment { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Item.Button.Text = Text;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly RadPageView owner;
        internal readonly List<RadPageViewPage> List = new List<RadPageViewPage>();

        internal RadPageViewPageCollection(RadPageView owner)
        {
            this.owner = owner;
        }

        public int Count => List.Count;
        public RadPageViewPage this[int index] => List[index];
        public RadPageViewPage this[string name] => List.FirstOrDefault(p => p.Name == name);
        public void Add(RadPageViewPage page) => owner.Controls.Add(page);
        public void Remove(RadPageViewPage page) => owner.Controls.Remove(page);
        public IEnumerator<RadPageViewPage> GetEnumerator() => List.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => List.GetEnumerator();
    }

    /// <summary>Pages are added and removed through Controls; selecting one raises
    /// SelectedPageChanging (which may cancel) and SelectedPageChanged.</summary>
    public class RadPageView : Control, ISupportInitialize, IThemedControl
    {
        private readonly FlowLayoutPanel strip = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
        private RadPageViewPage selectedPage;

        public RadPageView()
        {
            Pages = new RadPageViewPageCollection(this);
            Controls.Add(strip);
        }

        public event RadPageViewCancelEventHandler SelectedPageChanging;
        public event EventHandler SelectedPageChanged;
        public RadPageViewPageCollection Pages { get; }
        public string ThemeName { get; set; }
        public RadPageViewPage DefaultPage { get; set; }
        public int ItemHeight { get; set; }
        /// <summary>The strip item of the page being selected.</summary>
        public RadElement FocusedElement { get; private set; }

        public RadPageViewPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                if (value == selectedPage || value == null || !Pages.List.Contains(value))
                {
                    return;
                }
                FocusedElement = value.Item;
                var args = new RadPageViewCancelEventArgs(value);
                SelectedPageChanging?.Invoke(this, args);
                if (args.Cancel)
                {
                    return;
                }
                Show(value);
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Show(RadPageViewPage page)
        {
            selectedPage = page;
            foreach (var p in Pages)
            {
                p.Visible = p == page;
                p.Item.Button.Font = new Font(p.Item.Button.Font, p == page ? FontStyle.Bold : FontStyle.Regular);
            }
            page.BringToFront();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadPageViewPage page && !Pages.List.Contains(page))
            {
                Pages.List.Add(page);
                page.Dock = DockStyle.Fill;
                page.Item.Button.Click += StripButton_Click;
                strip.Controls.Add(page.Item.Button);
                if (selectedPage == null)
                {
                    Show(page);
                }
                else
                {
                    page.Visible = false;
                }
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is RadPageViewPage page && Pages.List.Remove(page))
            {
                page.Item.Button.Click -= StripButton_Click;
                strip.Controls.Remove(page.Item.Button);
                if (page == selectedPage)
                {
                    selectedPage = null;
                    if (Pages.Count > 0)
                    {
                        Show(Pages[0]);
                    }
                }
            }
        }

        private void StripButton_Click(object sender, EventArgs e)
        {
            SelectedPage = Pages.First(p => p.Item.Button == sender);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
