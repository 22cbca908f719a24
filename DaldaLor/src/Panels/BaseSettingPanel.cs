using System;
using System.Linq;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    /// <summary>
    /// Common base type for setting panels: one row per setting, its label on the left. Each
    /// control is named after the setting it edits; a change is written into the current profile
    /// and saved at once through UVSettingMgr.Save, as in SettingsTransactionReport.
    /// </summary>
    public class BaseSettingPanel : UserControl
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };

        public BaseSettingPanel() : base()
        {
            AutoScroll = true;
            Controls.Add(table);
        }

        protected static void Save()
        {
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        protected T AddRow<T>(string name, string label, T control) where T : Control
        {
            control.Name = name;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
            return control;
        }

        protected CheckBox AddCheck(string name, string label, bool value, Action<bool> set)
        {
            var c = AddRow(name, label, new CheckBox { Checked = value, AutoSize = true });
            c.CheckedChanged += (s, e) => { set(c.Checked); Save(); };
            return c;
        }

        protected NumericUpDown AddNumber(string name, string label, int? value, Action<int> set)
        {
            var n = AddRow(name, label, new NumericUpDown { Maximum = 1000000, Value = Math.Max(0, value.GetValueOrDefault()) });
            n.ValueChanged += (s, e) => { set((int)n.Value); Save(); };
            return n;
        }

        protected TextBox AddText(string name, string label, string value, Action<string> set)
        {
            var t = AddRow(name, label, new TextBox { Text = value, Width = 400 });
            t.Leave += (s, e) => { set(t.Text); Save(); };
            return t;
        }

        /// <summary>
        /// A drop-down of the enum's members, or of the given names when the setting stores a name.
        /// </summary>
        protected ComboBox AddChoice(string name, string label, object value, Action<object> set, params object[] items)
        {
            var c = AddRow(name, label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            c.Items.AddRange(items.Length > 0 ? items : Enum.GetValues(value.GetType()).Cast<object>().ToArray());
            c.SelectedItem = value;
            c.SelectedIndexChanged += (s, e) => { set(c.SelectedItem); Save(); };
            return c;
        }

        /// <summary>
        /// One box per flag of a [Flags] enum; a box sets or clears its own bit only. Each box is
        /// named "{name}.{flag}".
        /// </summary>
        protected void AddFlags<T>(string name, string label, Func<T> get, Action<T> set) where T : struct, Enum
        {
            var flow = AddRow(name, label, new FlowLayoutPanel { AutoSize = true, MaximumSize = new System.Drawing.Size(800, 0) });
            foreach (T flag in Enum.GetValues(typeof(T)))
            {
                long bit = Convert.ToInt64(flag);
                if (bit == 0)
                    continue;
                var c = new CheckBox { Name = name + "." + flag, Text = flag.ToString(), AutoSize = true, Checked = (Convert.ToInt64(get()) & bit) != 0 };
                c.CheckedChanged += (s, e) =>
                {
                    long v = Convert.ToInt64(get());
                    set((T)Enum.ToObject(typeof(T), c.Checked ? v | bit : v & ~bit));
                    Save();
                };
                flow.Controls.Add(c);
            }
        }
    }
}
