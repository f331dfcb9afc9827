// Stand-in for Infragistics.Win.UltraWinEditors (outside library that cannot be had): editor controls
// that each host a standard WinForms control (TextBox, ComboBox, CheckBox, NumericUpDown) instead of
// deriving from it, because their members clash with it. Value, Checked and MaskInput raise their
// <Name>Changed events so string data bindings work; keys typed into the hosted control are raised
// on the editor. A drop-down editor button shows its Control in a borderless pop-up form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Each editor passes its members through to its hosted WinForms control, so the value types,
    /// range checks and order of events are those of that control.
    /// </summary>
    public enum NumericType { Integer, Double }

    public enum SpinButtonItem { First, PreviousItem, NextItem, Last }

    public class BeforeEditorButtonDropDownEventArgs : EventArgs
    {
    }

    public class EditorButtonEventArgs : EventArgs
    {
    }

    public class SpinButtonClickEventArgs : EventArgs
    {
        internal SpinButtonClickEventArgs(SpinButtonItem buttonType)
        {
            this.ButtonType = buttonType;
        }

        public SpinButtonItem ButtonType { get; }
    }

    public abstract class EditorButtonBase
    {
        private bool visible = true;

        internal Control Owner { get; set; }

        public bool Visible
        {
            get => this.visible;
            set { this.visible = value; (this.Owner as UltraTextEditor)?.UpdateButtons(); }
        }
    }

    public class DropDownEditorButton : EditorButtonBase
    {
        public Control Control { get; set; }

        public void DropDown() => (this.Owner as UltraTextEditor)?.DropDown(this);
    }

    // The numeric editor always shows the spin buttons of its NumericUpDown.
    public class SpinEditorButton : EditorButtonBase
    {
    }

    public class EditorButtonsCollection
    {
        private readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();
        private readonly Control owner;

        internal EditorButtonsCollection(Control owner)
        {
            this.owner = owner;
        }

        public int Count => this.buttons.Count;

        public EditorButtonBase this[int index] => this.buttons[index];

        public int Add(EditorButtonBase button)
        {
            button.Owner = this.owner;
            this.buttons.Add(button);
            (this.owner as UltraTextEditor)?.UpdateButtons();
            return this.buttons.Count - 1;
        }

        public void Clear()
        {
            this.buttons.Clear();
            (this.owner as UltraTextEditor)?.UpdateButtons();
        }
    }

    public class UltraTextEditor : Control, ISupportInitialize
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
        private readonly Button dropButton = new Button { Dock = DockStyle.Right, Width = 18, Text = "\u25BE", TabStop = false, Visible = false };
        private Appearance appearance;
        private Form popup;

        public UltraTextEditor()
        {
            this.ButtonsRight = new EditorButtonsCollection(this);
            this.Controls.Add(this.box);
            this.Controls.Add(this.dropButton);
            this.box.TextChanged += (s, e) =>
            {
                this.OnTextChanged(e);
                this.ValueChanged?.Invoke(this, e);
            };
            this.box.KeyDown += (s, e) => this.OnKeyDown(e);
            this.box.KeyUp += (s, e) => this.OnKeyUp(e);
            this.box.KeyPress += (s, e) => this.OnKeyPress(e);
            this.dropButton.Click += (s, e) => (this.ButtonsRight[0] as DropDownEditorButton)?.DropDown();
        }

        public event EventHandler<EditorButtonEventArgs> AfterEditorButtonCloseUp;

        public event EventHandler<BeforeEditorButtonDropDownEventArgs> BeforeEditorButtonDropDown;

        public event EventHandler ValueChanged;

        /// <summary>
        /// Only stored and never read: the hosted TextBox can be edited whether or not this is set,
        /// unlike the library, where the editor stays in edit mode only when this is true.
        /// </summary>
        public bool AlwaysInEditMode { get; set; }

        public Appearance Appearance
        {
            get => this.appearance;
            set
            {
                this.appearance = value;
                if (value != null)
                {
                    value.ApplyTo(this.box);
                    this.box.TextAlign = value.TextHAlign == HAlign.Right ? HorizontalAlignment.Right : (int)value.TextHAlign == 2 ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                }
            }
        }

        public EditorButtonsCollection ButtonsRight { get; }

        public int SelectionStart
        {
            get => this.box.SelectionStart;
            set => this.box.SelectionStart = value;
        }

        public override string Text
        {
            get => this.box.Text;
            set => this.box.Text = value;
        }

        public object Value
        {
            get => this.box.Text;
            set
            {
                string text = Convert.ToString(value, CultureInfo.CurrentCulture);
                if (this.box.Text != text)
                {
                    this.box.Text = text;
                }
            }
        }

        protected override Size DefaultSize => new Size(100, 21);

        /// <summary>
        /// Initialization is not batched in this stub: each property the designer sets takes effect
        /// at once, while ISupportInitialize exists so a control can defer that work until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        internal void UpdateButtons() =>
            this.dropButton.Visible = this.ButtonsRight.Count > 0 && this.ButtonsRight[0] is DropDownEditorButton button && button.Visible;

        // Raises BeforeEditorButtonDropDown, then shows the button's Control under the editor until
        // the pop-up is hidden (by the Control or by activating another window).
        internal void DropDown(DropDownEditorButton button)
        {
            if (this.popup != null)
            {
                return;
            }

            // The arguments carry no members in this stub, so a handler cannot cancel the
            // drop-down and the pop-up always opens, unlike the library, whose arguments let a
            // handler cancel it.
            this.BeforeEditorButtonDropDown?.Invoke(this, new BeforeEditorButtonDropDownEventArgs());
            Control content = button.Control;
            if (content == null)
            {
                return;
            }

            Form form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = this.PointToScreen(new Point(0, this.Height)),
                ClientSize = content.Size
            };
            this.popup = form;
            content.Location = Point.Empty;
            form.Controls.Add(content);
            form.Deactivate += (s, e) => form.Hide();
            form.VisibleChanged += (s, e) =>
            {
                if (!form.Visible && this.popup == form)
                {
                    this.popup = null;
                    this.AfterEditorButtonCloseUp?.Invoke(this, new EditorButtonEventArgs());
                    form.Controls.Clear();
                    form.BeginInvoke((Action)form.Dispose);
                }
            };
            form.Show(this.FindForm());
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.box.Focus();
        }
    }

    public class UltraComboEditor : Control, ISupportInitialize
    {
        // Its own BindingContext fills the list as soon as DataSource is set, before the editor is
        // placed on a form, so a bound Value finds its item.
        private readonly ComboBox combo = new ComboBox { Dock = DockStyle.Fill, BindingContext = new BindingContext() };
        private DropDownStyle dropDownStyle;

        public UltraComboEditor()
        {
            this.Controls.Add(this.combo);
            this.combo.SelectedIndexChanged += (s, e) => this.ValueChanged?.Invoke(this, e);
            this.combo.TextChanged += (s, e) =>
            {
                this.OnTextChanged(e);
                if (this.combo.SelectedIndex < 0)
                {
                    this.ValueChanged?.Invoke(this, e);
                }
            };
            this.combo.KeyDown += (s, e) => this.OnKeyDown(e);
            this.combo.KeyUp += (s, e) => this.OnKeyUp(e);
            this.combo.KeyPress += (s, e) => this.OnKeyPress(e);
        }

        public event EventHandler ValueChanged;

        public object DataSource
        {
            get => this.combo.DataSource;
            set => this.combo.DataSource = value;
        }

        public string DisplayMember
        {
            get => this.combo.DisplayMember;
            set => this.combo.DisplayMember = value;
        }

        public DropDownStyle DropDownStyle
        {
            get => this.dropDownStyle;
            set
            {
                this.dropDownStyle = value;
                this.combo.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public int SelectedIndex
        {
            get => this.combo.SelectedIndex;
            set => this.combo.SelectedIndex = value;
        }

        public override string Text
        {
            get => this.combo.Text;
            set => this.combo.Text = value;
        }

        // The ValueMember value of the selected item (the item itself without a ValueMember), or the
        // typed text of a DropDown editor that matches no item.
        public object Value
        {
            get
            {
                if (this.combo.SelectedIndex >= 0)
                {
                    return string.IsNullOrEmpty(this.combo.ValueMember) ? this.combo.SelectedItem : this.combo.SelectedValue;
                }

                return this.combo.DropDownStyle == ComboBoxStyle.DropDown && this.combo.Text.Length > 0 ? this.combo.Text : null;
            }
            set
            {
                if (Equals(this.Value, value))
                {
                    return;
                }

                if (value == null || value is DBNull)
                {
                    this.combo.SelectedIndex = -1;
                }
                else if (!string.IsNullOrEmpty(this.combo.ValueMember) && this.combo.DataSource != null)
                {
                    this.combo.SelectedValue = value;
                }
                else
                {
                    this.combo.SelectedItem = value;
                }

                if (value != null && this.combo.SelectedIndex < 0 && this.combo.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    this.combo.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
                }
            }
        }

        public string ValueMember
        {
            get => this.combo.ValueMember;
            set => this.combo.ValueMember = value;
        }

        protected override Size DefaultSize => new Size(100, 21);

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.combo.Focus();
        }
    }

    public class UltraCheckEditor : Control, ISupportInitialize
    {
        private readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };

        public UltraCheckEditor()
        {
            this.Controls.Add(this.box);
            this.box.CheckedChanged += (s, e) => this.CheckedChanged?.Invoke(this, e);
            this.box.TextChanged += (s, e) => this.OnTextChanged(e);
            this.box.KeyDown += (s, e) => this.OnKeyDown(e);
            this.box.KeyUp += (s, e) => this.OnKeyUp(e);
            this.box.KeyPress += (s, e) => this.OnKeyPress(e);
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get => this.box.Checked;
            set => this.box.Checked = value;
        }

        public CheckState CheckState => this.box.CheckState;

        public override string Text
        {
            get => this.box.Text;
            set => this.box.Text = value;
        }

        protected override Size DefaultSize => new Size(100, 20);

        public override Size GetPreferredSize(Size proposedSize) => this.box.GetPreferredSize(proposedSize);

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.box.Focus();
        }
    }

    // The spin buttons and arrow keys of the NumericUpDown go through OnEditorSpinButtonClick (up is
    // PreviousItem, down is NextItem); the decimal places follow MaskInput ("nnn.nn", "{double:6.3}").
    public class UltraNumericEditor : Control, ISupportInitialize
    {
        private readonly Spin spin;
        private string maskInput;
        private object maxValue, minValue;
        private NumericType numericType;

        public UltraNumericEditor()
        {
            this.spin = new Spin(this) { Dock = DockStyle.Fill, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
            this.ButtonsRight = new EditorButtonsCollection(this);
            this.Controls.Add(this.spin);
            this.spin.ValueChanged += (s, e) => this.ValueChanged?.Invoke(this, e);
            this.spin.KeyDown += (s, e) => this.OnKeyDown(e);
            this.spin.KeyUp += (s, e) => this.OnKeyUp(e);
            this.spin.KeyPress += (s, e) => this.OnKeyPress(e);
        }

        public event EventHandler MaskInputChanged;

        public event EventHandler ValueChanged;

        public EditorButtonsCollection ButtonsRight { get; }

        public string MaskInput
        {
            get => this.maskInput;
            set
            {
                this.maskInput = value;
                this.UpdateDecimalPlaces();
                this.MaskInputChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object MaxValue
        {
            get => this.maxValue;
            set { this.maxValue = value; this.spin.Maximum = value == null ? decimal.MaxValue : Convert.ToDecimal(value); }
        }

        public object MinValue
        {
            get => this.minValue;
            set { this.minValue = value; this.spin.Minimum = value == null ? decimal.MinValue : Convert.ToDecimal(value); }
        }

        public NumericType NumericType
        {
            get => this.numericType;
            set { this.numericType = value; this.UpdateDecimalPlaces(); }
        }

        /// <summary>
        /// Only stored and never read: the NumericUpDown shows no prompt characters, unlike the
        /// library, which shows this character in empty mask positions.
        /// </summary>
        public char PromptChar { get; set; }

        /// <summary>
        /// Only stored and never read: the NumericUpDown always shows its spin buttons, unlike the
        /// library, where this style decides when they are shown.
        /// </summary>
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        public object Value
        {
            get => this.numericType == NumericType.Integer ? (object)decimal.ToInt32(decimal.Round(this.spin.Value)) : (double)this.spin.Value;
            set
            {
                decimal number = value == null || value is DBNull ? 0 : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                this.spin.Value = Math.Min(this.spin.Maximum, Math.Max(this.spin.Minimum, number));
            }
        }

        protected override Size DefaultSize => new Size(100, 21);

        public void SelectAll() => this.spin.Select(0, this.spin.Text.Length);

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected virtual void OnEditorSpinButtonClick(SpinButtonClickEventArgs e)
        {
            switch (e.ButtonType)
            {
                case SpinButtonItem.PreviousItem:
                    this.spin.Step(true);
                    break;
                case SpinButtonItem.NextItem:
                    this.spin.Step(false);
                    break;
                case SpinButtonItem.First:
                    this.spin.Value = this.minValue == null ? this.spin.Value : this.spin.Minimum;
                    break;
                case SpinButtonItem.Last:
                    this.spin.Value = this.maxValue == null ? this.spin.Value : this.spin.Maximum;
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.spin.Focus();
        }

        private void UpdateDecimalPlaces()
        {
            int places = 0;
            if (this.numericType == NumericType.Double)
            {
                string mask = this.maskInput ?? "nnnnnnnn.nn";
                mask = mask.Substring(mask.IndexOf(':') + 1).TrimEnd('}');
                int dot = mask.IndexOf('.');
                string tail = dot < 0 ? string.Empty : mask.Substring(dot + 1);
                places = int.TryParse(tail, out int n) ? n : tail.Count(c => c == 'n');
            }

            this.spin.DecimalPlaces = places;
        }

        private class Spin : NumericUpDown
        {
            private readonly UltraNumericEditor owner;

            public Spin(UltraNumericEditor owner)
            {
                this.owner = owner;
            }

            public override void UpButton() => this.owner.OnEditorSpinButtonClick(new SpinButtonClickEventArgs(SpinButtonItem.PreviousItem));

            public override void DownButton() => this.owner.OnEditorSpinButtonClick(new SpinButtonClickEventArgs(SpinButtonItem.NextItem));

            internal void Step(bool up)
            {
                if (up)
                {
                    base.UpButton();
                }
                else
                {
                    base.DownButton();
                }
            }
        }
    }
}
