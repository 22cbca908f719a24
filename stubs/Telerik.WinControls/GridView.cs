// Stands in for Telerik WinControls: the grid, over a plain DataGridView; the template holds the
// grid's options and its columns.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The grid is a DataGridView, not Telerik's own control; template options map onto its
    /// properties where one exists.
    /// </summary>
    public enum GridViewAutoSizeColumnsMode { None, Fill }

    public enum ScrollState { AutoHide, AlwaysHide, AlwaysShow }

    public class TableViewDefinition
    {
    }

    public class GridViewDataColumn : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// Stored only; the column's width is not limited, unlike Telerik.
        /// </summary>
        public int MaxWidth { get; set; }

        public bool WrapText
        {
            get { return DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
            set { DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
    }

    public class GridViewTemplate : ISupportInitialize
    {
        private readonly RadGridView grid;

        internal GridViewTemplate(RadGridView grid)
        {
            this.grid = grid;
        }

        public DataGridViewColumnCollection Columns => grid.Columns;
        public bool AllowAddNewRow { get => grid.AllowUserToAddRows; set => grid.AllowUserToAddRows = value; }
        public bool AllowDeleteRow { get => grid.AllowUserToDeleteRows; set => grid.AllowUserToDeleteRows = value; }
        public bool AllowColumnReorder { get => grid.AllowUserToOrderColumns; set => grid.AllowUserToOrderColumns = value; }
        public bool AllowColumnResize { get => grid.AllowUserToResizeColumns; set => grid.AllowUserToResizeColumns = value; }
        public bool AllowRowResize { get => grid.AllowUserToResizeRows; set => grid.AllowUserToResizeRows = value; }
        public bool AllowEditRow { get => !grid.ReadOnly; set => grid.ReadOnly = !value; }
        public bool ShowColumnHeaders { get => grid.ColumnHeadersVisible; set => grid.ColumnHeadersVisible = value; }
        public bool ShowRowHeaderColumn { get => grid.RowHeadersVisible; set => grid.RowHeadersVisible = value; }
        /// <summary>
        /// Stored only and changing nothing, unlike Telerik, where these switch menus, grouping,
        /// sorting and the filter row.
        /// </summary>
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool AllowRowHeaderContextMenu { get; set; }
        public bool EnableGrouping { get; set; }
        public bool EnableSorting { get; set; }
        public bool ShowFilteringRow { get; set; }
        public TableViewDefinition ViewDefinition { get; set; }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
            set { grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public ScrollState HorizontalScrollState
        {
            get { return grid.ScrollBars == ScrollBars.Vertical ? ScrollState.AlwaysHide : ScrollState.AutoHide; }
            // AlwaysShow becomes Both, which shows bars only when needed, and reads back as
            // AutoHide, unlike Telerik, where AlwaysShow keeps the bar visible.
            set { grid.ScrollBars = value == ScrollState.AlwaysHide ? ScrollBars.Vertical : ScrollBars.Both; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGridView : DataGridView, IThemedControl
    {
        public RadGridView()
        {
            MasterTemplate = new GridViewTemplate(this);
        }

        public GridViewTemplate MasterTemplate { get; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public bool EnableHotTracking { get; set; }
        public bool HideSelection { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowGroupPanelScrollbars { get; set; }
        public bool ShowItemToolTips { get => ShowCellToolTips; set => ShowCellToolTips = value; }
        public bool ShowNoDataText { get; set; }

        public bool AutoSizeRows
        {
            get { return AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None; }
            set { AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None; }
        }
    }
}
