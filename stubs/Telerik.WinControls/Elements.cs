// Stands in for Telerik WinControls: the element tree, shapes, themes and enumerations, as plain
// classes that hold what the designers set on them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Elements here only store what is set on them: colors, fonts, sizes, bounds and shapes draw
    /// nothing, unlike Telerik, where elements paint and lay out the control.
    /// </summary>
    public enum ElementVisibility { Visible, Hidden, Collapsed }

    public enum RadDropDownStyle { DropDown, DropDownList }

    public class RadElement
    {
        public RadElement(params RadElement[] children)
        {
            Children = new List<RadElement>(children);
        }

        public List<RadElement> Children { get; }
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Rectangle ControlBounds { get; set; }
        public ElementShape ShapeType { get; set; }

        public RadElement GetChildAt(int index)
        {
            return Children[index];
        }
    }

    public class RootRadElement : RadElement
    {
        public RootRadElement(params RadElement[] children) : base(children)
        {
        }

        /// <summary>
        /// Stored only; the control keeps its rectangular outline, unlike Telerik, where this clips
        /// the control to the root element's shape.
        /// </summary>
        public bool ApplyShapeToControl { get; set; }
    }

    /// <summary>An element with text that a strip or a menu shows; it repaints its owner when changed.</summary>
    public class RadItem : RadElement
    {
        private string text;

        public RadItem(params RadElement[] children) : base(children)
        {
        }

        internal Control Owner { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Owner != null && Owner.IsHandleCreated)
                {
                    Owner.BeginInvoke((Action)Owner.Invalidate);
                }
            }
        }
    }

    public class ElementShape : Component
    {
    }

    public class RoundRectShape : ElementShape
    {
        public RoundRectShape()
        {
        }

        public RoundRectShape(IContainer container)
        {
            container.Add(this);
        }

        public int Radius { get; set; } = 5;
    }

    public class RadThemeManager : Component
    {
    }

    internal interface IThemedControl
    {
        string ThemeName { get; set; }
    }

    public static class ThemeResolutionService
    {
        /// <summary>Sets the theme name on every control of the tree that takes one.</summary>
        public static void ApplyThemeToControlTree(Control control, string themeName)
        {
            if (control is IThemedControl themed)
            {
                themed.ThemeName = themeName;
            }
            foreach (Control child in control.Controls)
            {
                ApplyThemeToControlTree(child, themeName);
            }
        }
    }
}

namespace Telerik.WinControls.Primitives
{
    public class FillPrimitive : RadElement
    {
        public Color NativeBackColor { get; set; }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }

    public enum DisplayStyle { None, Text, Image, ImageAndText }
}

namespace Telerik.WinControls.Themes
{
    public class TelerikMetroBlueTheme : Component
    {
        public string ThemeName => "TelerikMetroBlue";
    }
}
