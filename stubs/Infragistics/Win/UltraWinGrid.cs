// Stand-in for Infragistics.Win.UltraWinGrid (outside library that cannot be had): UltraGrid hosts a
// DataGridView that shows and edits the rows of DataSource. The band keeps the columns (designer
// columns merged with the item properties of the data source); each column drives a DataGridView
// column (check box, combo box over its ValueList, or text box). Rows, cells and the moves and deletes
// work on the data source list itself; the DataGridView's events are raised as the grid events.
// Layout, override and appearance settings without a DataGridView counterpart are only kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

    public enum AllowAddNew { No }

    public enum AutoFitStyle { ExtendLastColumn = 1 }

    public enum ButtonDisplayStyle { Always = 1 }

    public enum CellClickAction { EditAndSelectText }

    public enum ColumnAutoSizeMode { VisibleRows }

    // 0 stands for "not set": the column's kind then follows its data type and value list.
    public enum ColumnStyle { CheckBox = 1, Double, DropDownList, EditButton }

    public enum EmptyRowStyle { ExtendFirstCell }

    public enum GroupByBoxStyle { Compact }

    public enum HeaderClickAction { Select, SortMulti }

    public enum HeaderStyle { WindowsXPCommand }

    public enum InvalidValueBehavior { RetainValueAndFocus }

    public enum Nullable { Nothing }

    public enum RowConnectorStyle { Dotted }

    public enum ScrollBounds { ScrollToFill }

    public enum ScrollStyle { Immediate }

    // 0 stands for "not set".
    public enum SelectType { None = 1, Single, Extended }

    public enum SortIndicator { Disabled }

    public enum SupportDataErrorInfo { CellsOnly }

    public enum UpdateMode { OnUpdate }

    public enum ViewStyle { SingleBand }

    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public class BeforeCellUpdateEventArgs : EventArgs
    {
        internal BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            this.Cell = cell;
            this.NewValue = newValue;
        }

        public UltraGridCell Cell { get; }

        public object NewValue { get; }
    }

    public class CellEventArgs : EventArgs
    {
        internal CellEventArgs(UltraGridCell cell)
        {
            this.Cell = cell;
        }

        public UltraGridCell Cell { get; }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        internal InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            this.Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row)
        {
            this.Row = row;
        }

        public UltraGridRow Row { get; }
    }

    public class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }

        public Appearance BandLabelAppearance { get; set; }

        public UIElementBorderStyle BorderStyle { get; set; }

        public Appearance PromptAppearance { get; set; }

        public GroupByBoxStyle Style { get; set; }
    }

    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }

        public int OriginY { get; set; }

        public Size PreferredCellSize { get; set; }

        public Size PreferredLabelSize { get; set; }

        public int SpanX { get; set; }

        public int SpanY { get; set; }
    }

    public class UltraGridOverride
    {
        private DefaultableBoolean allowUpdate, rowSelectors;
        private SelectType selectTypeRow;

        internal event Action Changed;

        public Appearance ActiveCellAppearance { get; set; }

        public Appearance ActiveRowAppearance { get; set; }

        public AllowAddNew AllowAddNew { get; set; }

        /// <summary>
        /// This setting is only stored. Users can never delete rows in this stub, because the
        /// DataGridView's AllowUserToDeleteRows stays false whatever this is set to, unlike the
        /// real grid, which lets users delete rows when this is true.
        /// </summary>
        public DefaultableBoolean AllowDelete { get; set; }

        public DefaultableBoolean AllowUpdate
        {
            get => this.allowUpdate;
            set { this.allowUpdate = value; this.Changed?.Invoke(); }
        }

        public UIElementBorderStyle BorderStyleCell { get; set; }

        public UIElementBorderStyle BorderStyleRow { get; set; }

        public Appearance CardAreaAppearance { get; set; }

        public Appearance CellAppearance { get; set; }

        public CellClickAction CellClickAction { get; set; }

        public int CellPadding { get; set; }

        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }

        public Appearance GroupByRowAppearance { get; set; }

        public Appearance HeaderAppearance { get; set; }

        public HeaderClickAction HeaderClickAction { get; set; }

        public HeaderStyle HeaderStyle { get; set; }

        public Appearance RowAppearance { get; set; }

        public DefaultableBoolean RowSelectors
        {
            get => this.rowSelectors;
            set { this.rowSelectors = value; this.Changed?.Invoke(); }
        }

        public SelectType SelectTypeCol { get; set; }

        public SelectType SelectTypeRow
        {
            get => this.selectTypeRow;
            set { this.selectTypeRow = value; this.Changed?.Invoke(); }
        }

        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }

        public Appearance TemplateAddRowAppearance { get; set; }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;
        private int visiblePosition;

        internal ColumnHeader(UltraGridColumn column)
        {
            this.column = column;
        }

        public string Caption
        {
            get => this.caption;
            set { this.caption = value; this.column.Apply(); }
        }

        public int VisiblePosition
        {
            get => this.visiblePosition;
            set { this.visiblePosition = value; this.column.Band?.Grid?.ApplyOrder(); }
        }
    }

    public class UltraGridColumn
    {
        private Activation cellActivation;
        private ButtonDisplayStyle buttonDisplayStyle;
        private string format;
        private bool hidden;
        private int minWidth, width;
        private ColumnStyle style;
        private IValueList valueList;

        public UltraGridColumn(string key)
        {
            this.Key = key;
            this.Header = new ColumnHeader(this);
        }

        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            this.valueList = valueList as IValueList;
            this.SortIndicator = sortIndicator;
            this.hidden = hidden;
        }

        internal UltraGridBand Band { get; set; }

        internal PropertyDescriptor Property { get; set; }

        internal DataGridViewColumn View { get; set; }

        public DefaultableBoolean AllowGroupBy { get; set; }

        public AutoCompleteMode AutoCompleteMode { get; set; }

        public ButtonDisplayStyle ButtonDisplayStyle
        {
            get => this.buttonDisplayStyle;
            set { this.buttonDisplayStyle = value; this.Apply(); }
        }

        public Activation CellActivation
        {
            get => this.cellActivation;
            set { this.cellActivation = value; this.Apply(); }
        }

        public object DefaultCellValue { get; set; }

        // A column with an editor component is edited through that editor: clicking one of its
        // cells raises AfterEnterEditMode.
        public Component EditorComponent { get; set; }

        public string ForceApplyResources { get; set; }

        public string Format
        {
            get => this.format;
            set { this.format = value; this.Apply(); }
        }

        public ColumnHeader Header { get; }

        public bool Hidden
        {
            get => this.hidden;
            set { this.hidden = value; this.Apply(); }
        }

        public InvalidValueBehavior InvalidValueBehavior { get; set; }

        public string Key { get; }

        public string MaskInput { get; set; }

        public int MinWidth
        {
            get => this.minWidth;
            set { this.minWidth = value; this.Apply(); }
        }

        public Nullable Nullable { get; set; }

        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();

        public SortIndicator SortIndicator { get; set; }

        public ColumnStyle Style
        {
            get => this.style;
            set { this.style = value; this.Apply(); }
        }

        public DefaultableBoolean SupportDataErrorInfo { get; set; }

        public IValueList ValueList
        {
            get => this.valueList;
            set { this.valueList = value; this.Apply(); }
        }

        public int Width
        {
            get => this.width;
            set { this.width = value; this.Apply(); }
        }

        internal void Apply() => this.Band?.Grid?.ApplyColumn(this);
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public UltraGridColumn this[string key] => this.Find(key) ?? throw new ArgumentException("No column with key " + key, nameof(key));

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
            {
                this.Add(column);
            }
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() => this.columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        internal UltraGridColumn Add(UltraGridColumn column)
        {
            column.Band = this.band;
            this.columns.Add(column);
            return column;
        }

        internal UltraGridColumn Find(string key) => this.columns.Find(column => column.Key == key);
    }

    public class SortedColumnsCollection
    {
        private readonly UltraGridBand band;

        internal SortedColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        // Nothing is sorted (headers do not sort), so the rows stay in list order: this repaints.
        public void RefreshSort(bool regroup) => this.band.Grid?.View.Invalidate();
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            this.Columns = new ColumnsCollection(this);
            this.SortedColumns = new SortedColumnsCollection(this);
            this.Override.Changed += () => this.Grid?.ApplyOverrides();
        }

        internal UltraGrid Grid { get; set; }

        public ColumnsCollection Columns { get; }

        public UltraGridLayout Layout => this.Grid?.DisplayLayout;

        public UltraGridOverride Override { get; } = new UltraGridOverride();

        public SortedColumnsCollection SortedColumns { get; }
    }

    public class BandsCollection
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();
        private readonly UltraGrid grid;
        private bool implicitBand;

        internal BandsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        // Band 0 exists from the start; a band added by the designer takes its place.
        public UltraGridBand this[int index]
        {
            get
            {
                if (this.bands.Count == 0)
                {
                    this.Add(new UltraGridBand(string.Empty, -1));
                    this.implicitBand = true;
                }

                return this.bands[index];
            }
        }

        internal void Add(UltraGridBand band)
        {
            band.Grid = this.grid;
            if (this.implicitBand)
            {
                this.bands[0] = band;
                this.implicitBand = false;
            }
            else
            {
                this.bands.Add(band);
            }
        }
    }

    public class BandsSerializer
    {
        private readonly BandsCollection bands;

        internal BandsSerializer(BandsCollection bands)
        {
            this.bands = bands;
        }

        public void Add(UltraGridBand band) => this.bands.Add(band);
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid grid;
        private Appearance appearance;
        private AutoFitStyle autoFitStyle;
        private UIElementBorderStyle borderStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            this.Bands = new BandsCollection(grid);
            this.BandsSerializer = new BandsSerializer(this.Bands);
            this.Override.Changed += grid.ApplyOverrides;
        }

        public UltraGridRow ActiveRow => this.grid.ActiveRow;

        public Appearance Appearance
        {
            get => this.appearance;
            set
            {
                this.appearance = value;
                if (value != null && !value.BackColor.IsEmpty)
                {
                    this.grid.View.BackgroundColor = value.BackColor;
                }
            }
        }

        public AutoFitStyle AutoFitStyle
        {
            get => this.autoFitStyle;
            set { this.autoFitStyle = value; this.grid.ApplyOrder(); }
        }

        public BandsCollection Bands { get; }

        public BandsSerializer BandsSerializer { get; }

        public UIElementBorderStyle BorderStyle
        {
            get => this.borderStyle;
            set
            {
                this.borderStyle = value;
                this.grid.View.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public DefaultableBoolean CaptionVisible { get; set; }

        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();

        public GroupByBox GroupByBox { get; } = new GroupByBox();

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }

        public UltraGridOverride Override { get; } = new UltraGridOverride();

        public RowConnectorStyle RowConnectorStyle { get; set; }

        public ScrollBounds ScrollBounds { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();

        public ViewStyle ViewStyle { get; set; }
    }

    // A row is the list item it shows; its index is the item's place in the data source list.
    public class UltraGridRow
    {
        internal UltraGridRow(UltraGrid grid, object item)
        {
            this.Grid = grid;
            this.Item = item;
            this.Cells = new CellsCollection(this);
        }

        internal UltraGrid Grid { get; }

        internal object Item { get; }

        public CellsCollection Cells { get; }

        public int Index => this.Grid.List?.IndexOf(this.Item) ?? -1;

        public int ListIndex => this.Index;

        public bool Selected
        {
            get => this.Grid.ViewRow(this.Index)?.Selected ?? false;
            set
            {
                DataGridViewRow row = this.Grid.ViewRow(this.Index);
                if (row != null)
                {
                    row.Selected = value;
                }
            }
        }

        public bool Delete(bool displayPrompt)
        {
            int index = this.Index;
            if (index < 0 || (displayPrompt && MessageBox.Show("Delete the selected row?", string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes))
            {
                return false;
            }

            if (this.Grid.View.IsCurrentCellInEditMode)
            {
                this.Grid.View.CancelEdit();
                this.Grid.View.EndEdit();
            }

            this.Grid.List.RemoveAt(index);
            return true;
        }

        // Commits a pending edit of this row's current cell to the data source.
        public bool Update()
        {
            DataGridView view = this.Grid.View;
            if (view.IsCurrentCellInEditMode && view.CurrentCell.RowIndex == this.Index)
            {
                return view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

            return true;
        }
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            this.Row = row;
            this.Column = column;
        }

        // Kept on the DataGridView cell; it can only narrow what the column allows.
        public Activation Activation
        {
            get => this.ViewCell?.Tag is Activation activation ? activation : Activation.AllowEdit;
            set
            {
                DataGridViewCell cell = this.ViewCell;
                if (cell != null)
                {
                    cell.Tag = value;
                    if (!cell.OwningColumn.ReadOnly)
                    {
                        cell.ReadOnly = value != Activation.AllowEdit;
                    }
                }
            }
        }

        public UltraGridBand Band => this.Column.Band;

        public UltraGridColumn Column { get; }

        public EmbeddableEditorBase EditorResolved =>
            this.Column.View is DataGridViewComboBoxColumn ? new EditorWithCombo(this.Row.Grid.View) : new EmbeddableEditorBase(this.Row.Grid.View);

        public UltraGridRow Row { get; }

        // Read and written on the list item through the column's property, converted to its type.
        public object Value
        {
            get => this.Column.Property?.GetValue(this.Row.Item);
            set
            {
                PropertyDescriptor property = this.Column.Property;
                if (property == null)
                {
                    return;
                }

                Type type = System.Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (value != null && !type.IsInstanceOfType(value))
                {
                    value = value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum
                        ? Convert.ChangeType(value, type, CultureInfo.CurrentCulture)
                        : property.Converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
                }

                property.SetValue(this.Row.Item, value);
                int index = this.Row.Index;
                if (index >= 0 && index < this.Row.Grid.View.Rows.Count)
                {
                    this.Row.Grid.View.InvalidateRow(index);
                }
            }
        }

        public ValueList ValueListResolved => this.Column.ValueList as ValueList;

        private DataGridViewCell ViewCell
        {
            get
            {
                DataGridViewRow row = this.Row.Grid.ViewRow(this.Row.Index);
                return row == null || this.Column.View?.DataGridView == null ? null : row.Cells[this.Column.View.Index];
            }
        }

        public UIElement GetUIElement()
        {
            DataGridViewCell cell = this.ViewCell;
            if (cell == null)
            {
                return null;
            }

            DataGridView view = this.Row.Grid.View;
            Rectangle rect = view.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            return rect.IsEmpty ? null : new UIElement(new Rectangle(rect.X + view.Left, rect.Y + view.Top, rect.Width, rect.Height));
        }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow row;

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        /// <summary>
        /// Each lookup builds a new cell object, so two reads of the same cell give different
        /// instances, unlike the real grid, which keeps one cell object per row and column.
        /// </summary>
        public UltraGridCell this[string key] => new UltraGridCell(this.row, this.row.Grid.DisplayLayout.Bands[0].Columns[key]);
    }

    public class RowsCollection
    {
        private readonly UltraGrid grid;

        internal RowsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public object[] All => Enumerable.Range(0, this.Count).Select(index => (object)this.grid.RowAt(index)).ToArray();

        public int Count => this.grid.List?.Count ?? 0;

        public UltraGridRow this[int index] => this.grid.RowAt(index) ?? throw new ArgumentOutOfRangeException(nameof(index));

        // Moves the row's item within the data source list; the moved row stays selected.
        public void Move(UltraGridRow row, int index)
        {
            IList list = this.grid.List;
            int from = row.Index;
            index = Math.Max(0, Math.Min(list.Count - 1, index));
            if (from < 0 || index == from)
            {
                return;
            }

            this.grid.View.EndEdit();
            list.RemoveAt(from);
            list.Insert(index, row.Item);
            this.grid.MakeCurrent(index, null);
            DataGridViewRow moved = this.grid.ViewRow(index);
            if (moved != null)
            {
                moved.Selected = true;
            }
        }
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid grid;

        internal SelectedRowsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public int Count => this.Current().Count;

        public UltraGridRow this[int index] => this.Current()[index];

        public IEnumerator<UltraGridRow> GetEnumerator() => this.Current().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        // The selected rows in row order, read from the DataGridView each time.
        private List<UltraGridRow> Current() =>
            this.grid.View.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).OrderBy(index => index)
                .Select(this.grid.RowAt).Where(row => row != null).ToList();
    }

    public class Selected
    {
        internal Selected(UltraGrid grid)
        {
            this.Rows = new SelectedRowsCollection(grid);
        }

        public SelectedRowsCollection Rows { get; }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        private object dataSource;
        private IBindingList observedList;
        private int activeRowIndex = -1;
        private bool rebuilding;

        public UltraGrid()
        {
            // Its own BindingContext binds the rows as soon as DataSource is set.
            this.View = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.RowHeaderSelect,
                MultiSelect = true,
                BindingContext = new BindingContext()
            };
            this.DisplayLayout = new UltraGridLayout(this);
            this.Rows = new RowsCollection(this);
            this.Selected = new Selected(this);
            this.Controls.Add(this.View);
            this.View.KeyDown += (s, e) => this.OnKeyDown(e);
            this.View.KeyUp += (s, e) => this.OnKeyUp(e);
            this.View.DataError += (s, e) => e.ThrowException = false;
            this.View.CurrentCellChanged += this.View_CurrentCellChanged;
            this.View.SelectionChanged += (s, e) => this.AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
            this.View.CellClick += this.View_CellClick;
            this.View.CellBeginEdit += (s, e) =>
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke((Action)(() => this.AfterEnterEditMode?.Invoke(this, EventArgs.Empty)));
                }
            };
            this.View.CellValidating += this.View_CellValidating;
            this.View.CellValueChanged += this.View_CellValueChanged;
            this.View.CellFormatting += this.View_CellFormatting;
            this.View.SizeChanged += (s, e) => this.ApplyAutoFit();
            this.View.ColumnWidthChanged += (s, e) => this.ApplyAutoFit();
            this.View.CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && this.View.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                {
                    this.CellChange?.Invoke(this, new CellEventArgs(this.ActiveCell));
                }
            };
            this.View.EditingControlShowing += (s, e) =>
            {
                e.Control.TextChanged -= this.Editor_TextChanged;
                e.Control.TextChanged += this.Editor_TextChanged;
                if (e.Control is ComboBox combo)
                {
                    combo.SelectionChangeCommitted -= this.Combo_SelectionChangeCommitted;
                    combo.SelectionChangeCommitted += this.Combo_SelectionChangeCommitted;
                }
            };
        }

        public event EventHandler AfterCellActivate;

        public event EventHandler AfterEnterEditMode;

        public event EventHandler AfterRowActivate;

        public event EventHandler<AfterSelectChangeEventArgs> AfterSelectChange;

        public event EventHandler<BeforeCellUpdateEventArgs> BeforeCellUpdate;

        public event EventHandler<CellEventArgs> CellChange;

        public event EventHandler<CellEventArgs> CellListSelect;

        public event EventHandler<InitializeLayoutEventArgs> InitializeLayout;

        public event EventHandler<InitializeRowEventArgs> InitializeRow;

        public UltraGridCell ActiveCell
        {
            get => this.CellAt(this.View.CurrentCell);
            set
            {
                if (value == null)
                {
                    this.View.CurrentCell = null;
                }
                else
                {
                    this.MakeCurrent(value.Row.Index, value.Column.View);
                }
            }
        }

        public UltraGridRow ActiveRow
        {
            get => this.View.CurrentCell == null ? null : this.RowAt(this.View.CurrentCell.RowIndex);
            set
            {
                if (value == null)
                {
                    this.View.CurrentCell = null;
                }
                else
                {
                    this.MakeCurrent(value.Index, this.View.CurrentCell?.OwningColumn);
                }
            }
        }

        public object DataSource
        {
            get => this.dataSource;
            set
            {
                this.dataSource = value;
                this.Bind();
            }
        }

        public UltraGridLayout DisplayLayout { get; }

        /// <summary>
        /// The filter is only stored and never called, so it changes no drawing in this stub,
        /// unlike the real grid, which calls its draw filter while painting.
        /// </summary>
        public object DrawFilter { get; set; }

        public RowsCollection Rows { get; }

        public Selected Selected { get; }

        public UpdateMode UpdateMode { get; set; }

        internal DataGridView View { get; }

        internal IList List => this.dataSource == null ? null : ListBindingHelper.GetList(this.dataSource) as IList;

        // Ends the edit of the current cell and commits it to the data source.
        public void UpdateData()
        {
            this.View.EndEdit();
            if (this.dataSource != null)
            {
                this.View.BindingContext[this.dataSource].EndCurrentEdit();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// A new row object is built on each call, so the same item read twice gives two instances
        /// that are not reference-equal, unlike the real grid, which keeps one row object per item.
        /// </summary>
        internal UltraGridRow RowAt(int index)
        {
            IList list = this.List;
            return list != null && index >= 0 && index < list.Count ? new UltraGridRow(this, list[index]) : null;
        }

        internal DataGridViewRow ViewRow(int index) => index >= 0 && index < this.View.Rows.Count ? this.View.Rows[index] : null;

        // Makes the cell of the given row and column current (the first shown column without one).
        internal void MakeCurrent(int rowIndex, DataGridViewColumn column)
        {
            if (column == null || !column.Visible)
            {
                column = this.View.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
            }

            DataGridViewRow row = this.ViewRow(rowIndex);
            if (row != null && column != null && column.DataGridView == this.View)
            {
                // Mono's currency manager may keep a position past the end of a list that got shorter
                // (a new list behind the binding source); leaving it would make the move throw.
                if (this.View.BindingContext[this.dataSource] is CurrencyManager manager && manager.Position >= manager.Count)
                {
                    typeof(CurrencyManager).GetField("listposition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(manager, manager.Count - 1);
                }

                this.View.CurrentCell = row.Cells[column.Index];
            }
        }

        // Applies the column's settings to its DataGridView column; a column that needs another kind
        // of DataGridView column rebuilds them all.
        internal void ApplyColumn(UltraGridColumn column)
        {
            if (column.Property == null)
            {
                return;
            }

            DataGridViewColumn view = column.View;
            if (view == null || view.GetType() != KindOf(column))
            {
                this.Rebuild();
                return;
            }

            string caption = column.Header.Caption ?? column.Key;
            if (view.HeaderText != caption)
            {
                view.HeaderText = caption;
            }

            if (view.Visible == column.Hidden)
            {
                view.Visible = !column.Hidden;
            }

            if (column.MinWidth > 0 && view.MinimumWidth != Math.Max(2, column.MinWidth))
            {
                view.MinimumWidth = Math.Max(2, column.MinWidth);
            }

            if (column.Width > 0 && view.Width != Math.Max(view.MinimumWidth, column.Width))
            {
                view.Width = Math.Max(view.MinimumWidth, column.Width);
            }

            bool readOnly = column.Property.IsReadOnly || column.CellActivation != Activation.AllowEdit;
            if (view.ReadOnly != readOnly)
            {
                view.ReadOnly = readOnly;
            }

            Color fore = column.CellActivation == Activation.Disabled ? SystemColors.GrayText : Color.Empty;
            if (view.DefaultCellStyle.ForeColor != fore)
            {
                view.DefaultCellStyle.ForeColor = fore;
            }

            if (view.DefaultCellStyle.Format != (column.Format ?? string.Empty))
            {
                view.DefaultCellStyle.Format = column.Format;
            }

            if (view is DataGridViewComboBoxColumn combo)
            {
                object items = (column.ValueList as ValueList)?.ValueListItems.Items;
                if (combo.DataSource != items)
                {
                    combo.ValueMember = "Key";
                    combo.DisplayMember = "Value";
                    combo.DataSource = items;
                }

                combo.DisplayStyle = column.ButtonDisplayStyle == ButtonDisplayStyle.Always
                    ? DataGridViewComboBoxDisplayStyle.ComboBox
                    : DataGridViewComboBoxDisplayStyle.DropDownButton;
            }

            this.ApplyAutoFit();
        }

        // The DataGridView shows its columns in collection order (DisplayIndex is not relied on: Mono
        // mishandles it), so a new VisiblePosition order rebuilds the columns.
        internal void ApplyOrder()
        {
            if (!this.OrderedColumns().Select(column => column.View).SequenceEqual(this.View.Columns.Cast<DataGridViewColumn>()))
            {
                this.Rebuild();
            }

            this.ApplyAutoFit();
        }
        // The band's override settings win over the layout's.
        internal void ApplyOverrides()
        {
            UltraGridOverride layout = this.DisplayLayout.Override, band = this.DisplayLayout.Bands[0].Override;
            DefaultableBoolean rowSelectors = band.RowSelectors != 0 ? band.RowSelectors : layout.RowSelectors;
            SelectType selectTypeRow = band.SelectTypeRow != 0 ? band.SelectTypeRow : layout.SelectTypeRow;
            DefaultableBoolean allowUpdate = band.AllowUpdate != 0 ? band.AllowUpdate : layout.AllowUpdate;
            this.View.RowHeadersVisible = rowSelectors != DefaultableBoolean.False;
            this.View.MultiSelect = selectTypeRow != SelectType.Single && selectTypeRow != SelectType.None;
            if (this.View.ReadOnly != (allowUpdate == DefaultableBoolean.False))
            {
                this.View.ReadOnly = allowUpdate == DefaultableBoolean.False;
            }
        }

        private static Type KindOf(UltraGridColumn column) =>
            column.Style == ColumnStyle.CheckBox || (column.Style == 0 && column.Property.PropertyType == typeof(bool))
                ? typeof(DataGridViewCheckBoxColumn)
                : column.Style == ColumnStyle.DropDownList || column.ValueList != null ? typeof(DataGridViewComboBoxColumn) : typeof(DataGridViewTextBoxColumn);

        // The bound columns in VisiblePosition order (band order among equal positions).
        private List<UltraGridColumn> OrderedColumns() =>
            this.DisplayLayout.Bands[0].Columns.Where(column => column.Property != null).OrderBy(column => column.Header.VisiblePosition).ToList();

        // New DataGridView columns for all bound columns, in display order.
        private void Rebuild()
        {
            if (this.rebuilding)
            {
                return;
            }

            this.rebuilding = true;
            try
            {
                List<UltraGridColumn> columns = this.OrderedColumns();
                this.View.Columns.Clear();
                foreach (UltraGridColumn column in columns)
                {
                    DataGridViewColumn view = (DataGridViewColumn)Activator.CreateInstance(KindOf(column));
                    view.Name = column.Key;
                    view.DataPropertyName = column.Key;
                    view.SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.View.Columns.Add(view);
                    column.View = view;
                }

                columns.ForEach(this.ApplyColumn);
            }
            finally
            {
                this.rebuilding = false;
            }
        }

        // With ExtendLastColumn the last shown column fills the width (Mono's DataGridView leaves a Fill
        // column at its minimum width, so the width is set here).
        private void ApplyAutoFit()
        {
            List<DataGridViewColumn> shown = this.View.Columns.Cast<DataGridViewColumn>().Where(view => view.Visible).ToList();
            if (shown.Count == 0 || this.DisplayLayout.AutoFitStyle != AutoFitStyle.ExtendLastColumn)
            {
                return;
            }

            DataGridViewColumn last = shown[shown.Count - 1];
            int width = this.View.ClientSize.Width - (this.View.RowHeadersVisible ? this.View.RowHeadersWidth : 0) - shown.Sum(view => view.Width) + last.Width
                - (this.View.Controls.OfType<VScrollBar>().Any(bar => bar.Visible) ? SystemInformation.VerticalScrollBarWidth : 0) - 2;
            if (width > last.MinimumWidth && width != last.Width)
            {
                last.Width = width;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.View.Focus();
        }

        // Columns from the band and the data source's item properties, InitializeLayout, then rows.
        private void Bind()
        {
            if (this.observedList != null)
            {
                this.observedList.ListChanged -= this.List_ListChanged;
            }

            this.View.DataSource = null;
            this.View.Columns.Clear();
            UltraGridBand band = this.DisplayLayout.Bands[0];
            foreach (UltraGridColumn column in band.Columns)
            {
                column.View = null;
                column.Property = null;
            }

            if (this.dataSource == null)
            {
                return;
            }

            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(this.dataSource))
            {
                (band.Columns.Find(property.Name) ?? band.Columns.Add(new UltraGridColumn(property.Name))).Property = property;
            }

            this.Rebuild();
            this.ApplyOverrides();
            this.InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(this.DisplayLayout));
            this.View.DataSource = this.dataSource;
            this.observedList = this.List as IBindingList;
            if (this.observedList != null)
            {
                this.observedList.ListChanged += this.List_ListChanged;
            }

            this.RaiseInitializeRows();
        }

        private UltraGridCell CellAt(DataGridViewCell cell)
        {
            UltraGridRow row = cell == null ? null : this.RowAt(cell.RowIndex);
            UltraGridColumn column = row == null ? null : this.DisplayLayout.Bands[0].Columns.FirstOrDefault(c => c.View == cell.OwningColumn);
            return column == null ? null : new UltraGridCell(row, column);
        }

        private void RaiseInitializeRow(int index)
        {
            UltraGridRow row = this.InitializeRow == null ? null : this.RowAt(index);
            if (row != null)
            {
                this.InitializeRow(this, new InitializeRowEventArgs(row));
            }
        }

        private void RaiseInitializeRows()
        {
            for (int index = 0; index < this.Rows.Count; index++)
            {
                this.RaiseInitializeRow(index);
            }
        }

        // New and changed items initialize their rows, a reset all rows.
        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                this.RaiseInitializeRow(e.NewIndex);
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                this.RaiseInitializeRows();
            }
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            this.AfterCellActivate?.Invoke(this, EventArgs.Empty);
            int row = this.View.CurrentCell?.RowIndex ?? -1;
            if (row != this.activeRowIndex)
            {
                this.activeRowIndex = row;
                if (row >= 0)
                {
                    this.AfterRowActivate?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        // A click edits the cell (EditAndSelectText); a column with an editor component reports the
        // edit through AfterEnterEditMode instead.
        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            UltraGridColumn column = this.DisplayLayout.Bands[0].Columns.FirstOrDefault(c => c.View == this.View.Columns[e.ColumnIndex]);
            if (column?.EditorComponent != null)
            {
                if (column.CellActivation == Activation.AllowEdit)
                {
                    this.AfterEnterEditMode?.Invoke(this, EventArgs.Empty);
                }
            }
            else if (!this.View.IsCurrentCellInEditMode)
            {
                this.View.BeginEdit(true);
            }
        }

        // An edited cell about to be committed with another value raises BeforeCellUpdate.
        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            UltraGridCell cell = this.BeforeCellUpdate == null || !this.View.IsCurrentCellInEditMode ? null : this.CellAt(this.View[e.ColumnIndex, e.RowIndex]);
            if (cell == null)
            {
                return;
            }

            object value = e.FormattedValue;
            if (this.View.EditingControl is ComboBox combo && combo.SelectedIndex >= 0)
            {
                value = combo.SelectedValue;
            }
            else
            {
                try
                {
                    value = this.View[e.ColumnIndex, e.RowIndex].ParseFormattedValue(e.FormattedValue, this.View[e.ColumnIndex, e.RowIndex].InheritedStyle, null, null);
                }
                catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is ArgumentException)
                {
                    // The DataGridView reports the bad input itself; the handler gets the raw text.
                }
            }

            if (!Equals(value, cell.Value))
            {
                this.BeforeCellUpdate(this, new BeforeCellUpdateEventArgs(cell, value));
            }
        }

        // Mono's combo box cell commits the display text: the item's data value is written instead.
        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : this.CellAt(this.View[e.ColumnIndex, e.RowIndex]);
            List<KeyValuePair<object, string>> items = (cell?.Column.ValueList as ValueList)?.ValueListItems.Items;
            object value = cell?.Value;
            if (items == null || value == null || items.Any(item => Equals(item.Key, value)))
            {
                return;
            }

            int index = items.FindIndex(item => Equals(item.Value, value));
            if (index >= 0)
            {
                cell.Value = items[index].Key;
            }
        }

        // Mono's combo box cell shows the value itself: a value of the column's value list shows its text.
        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            UltraGridColumn column = e.ColumnIndex < 0 ? null : this.DisplayLayout.Bands[0].Columns.FirstOrDefault(c => c.View == this.View.Columns[e.ColumnIndex]);
            List<KeyValuePair<object, string>> items = (column?.ValueList as ValueList)?.ValueListItems.Items;
            int index = items?.FindIndex(item => Equals(item.Key, e.Value)) ?? -1;
            if (index >= 0)
            {
                e.Value = items[index].Value;
                e.FormattingApplied = true;
            }
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            if (this.View.IsCurrentCellInEditMode)
            {
                this.CellChange?.Invoke(this, new CellEventArgs(this.ActiveCell));
            }
        }

        private void Combo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UltraGridCell cell = this.ActiveCell;
            if (cell == null)
            {
                return;
            }

            if (cell.Column.ValueList is ValueList list)
            {
                list.SelectedItemIndex = ((ComboBox)sender).SelectedIndex;
            }

            this.CellListSelect?.Invoke(this, new CellEventArgs(cell));
        }
    }
}
