// Stand-in for Infragistics.Win (outside library that cannot be had): the Appearance object with its
// FontData, the Margins, the value lists and embeddable editors the grid hands out, and the shared
// enums. An Appearance is applied to a standard WinForms control when it is assigned.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum AutoCompleteMode { None }

    public enum ButtonDisplayStyle { Always }

    // 0 stands for "not set", as the library's Default.
    public enum DefaultableBoolean { True = 1, False = 2 }

    // 0 stands for "not set", which shows as DropDown; designer code casts (DropDownStyle)1.
    public enum DropDownStyle { DropDown = 1, DropDownList = 2 }

    public enum GradientAlignment { Element }

    public enum GradientStyle { Vertical, Horizontal }

    // Only Right is named (the code compares with it); Default, Left and Center are the values 0 to 2.
    public enum HAlign { Right = 3 }

    public enum TextTrimming { EllipsisCharacter }

    public enum UIElementBorderStyle { None, Dotted, Solid }

    public enum UIElementButtonStyle { FlatBorderless }

    public class FontData
    {
        public string Name { get; set; }

        public float SizeInPoints { get; set; }

        // The font these settings make of the given one, or null when nothing is set.
        internal Font ToFont(Font font)
        {
            if (this.Name == null && this.SizeInPoints <= 0)
            {
                return null;
            }

            return new Font(this.Name ?? font.FontFamily.Name, this.SizeInPoints > 0 ? this.SizeInPoints : font.SizeInPoints, font.Style);
        }
    }

    public class Appearance
    {
        public Color BackColor { get; set; }

        public Color BackColor2 { get; set; }

        public GradientAlignment BackGradientAlignment { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public Color BorderColor { get; set; }

        public FontData FontData { get; } = new FontData();

        public Color ForeColor { get; set; }

        public HAlign TextHAlign => (HAlign)Math.Max(0, Array.IndexOf(new[] { "default", "left", "center", "right" }, (this.TextHAlignAsString ?? string.Empty).ToLowerInvariant()));

        public string TextHAlignAsString { get; set; }

        public TextTrimming TextTrimming { get; set; }

        public string TextVAlignAsString { get; set; }

        // Colours and font onto a control; unset values leave the control's own.
        internal void ApplyTo(Control control)
        {
            if (!this.BackColor.IsEmpty)
            {
                control.BackColor = this.BackColor;
            }

            if (!this.ForeColor.IsEmpty)
            {
                control.ForeColor = this.ForeColor;
            }

            Font font = this.FontData.ToFont(control.Font);
            if (font != null)
            {
                control.Font = font;
            }
        }

        // The text alignment set here, each unset direction taken from current.
        internal ContentAlignment Align(ContentAlignment current)
        {
            int bit = 0;
            while (bit < 10 && (1 << bit) != (int)current)
            {
                bit++;
            }

            int column = Array.IndexOf(new[] { "left", "center", "right" }, (this.TextHAlignAsString ?? string.Empty).ToLowerInvariant());
            int row = Array.IndexOf(new[] { "top", "middle", "bottom" }, (this.TextVAlignAsString ?? string.Empty).ToLowerInvariant());
            return (ContentAlignment)(1 << ((row < 0 ? bit / 4 : row) * 4 + (column < 0 ? bit % 4 : column)));
        }
    }

    public class Margins
    {
        private int left, top, right, bottom;

        internal event Action Changed;

        public int Bottom { get => this.bottom; set { this.bottom = value; this.Changed?.Invoke(); } }

        public int Left { get => this.left; set { this.left = value; this.Changed?.Invoke(); } }

        public int Right { get => this.right; set { this.right = value; this.Changed?.Invoke(); } }

        public int Top { get => this.top; set { this.top = value; this.Changed?.Invoke(); } }

        internal Padding ToPadding() => new Padding(this.left, this.top, this.right, this.bottom);
    }

    public class UIElement
    {
        internal UIElement(Rectangle rect)
        {
            this.Rect = rect;
        }

        public Rectangle Rect { get; }
    }

    public interface IValueList
    {
        object GetValue(int index);
    }

    public class ValueList : IValueList
    {
        public int SelectedItemIndex { get; internal set; } = -1;

        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

        public object GetValue(int index) => this.ValueListItems.Items[index].Key;
    }

    public class ValueListItemsCollection
    {
        // Data value and display text of each item; a grid combo column binds Key and Value.
        internal List<KeyValuePair<object, string>> Items { get; } = new List<KeyValuePair<object, string>>();

        public void Add(object dataValue, string displayText) => this.Items.Add(new KeyValuePair<object, string>(dataValue, displayText));
    }

    public class ValueListsCollection
    {
        private readonly List<ValueList> lists = new List<ValueList>();

        public ValueList Add()
        {
            ValueList list = new ValueList();
            this.lists.Add(list);
            return list;
        }

        public void Clear() => this.lists.Clear();
    }

    // The editor of a grid cell: the DataGridView's edit mode of its current cell.
    public class EmbeddableEditorBase
    {
        internal EmbeddableEditorBase(DataGridView view)
        {
            this.View = view;
        }

        internal DataGridView View { get; }

        public bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            if (this.View.IsCurrentCellInEditMode)
            {
                if (!applyChanges)
                {
                    this.View.CancelEdit();
                }

                this.View.EndEdit();
            }

            return !this.View.IsCurrentCellInEditMode;
        }
    }

    // The editor of a drop-down grid cell: the combo box the DataGridView edits it with.
    public class EditorWithCombo : EmbeddableEditorBase
    {
        internal EditorWithCombo(DataGridView view) : base(view)
        {
        }

        public int SelectedIndex
        {
            get => (this.View.EditingControl as ComboBox)?.SelectedIndex ?? -1;
            set
            {
                if (this.View.EditingControl is ComboBox combo && value < combo.Items.Count)
                {
                    combo.SelectedIndex = value;
                    this.View.NotifyCurrentCellDirty(true);
                }
            }
        }
    }
}
