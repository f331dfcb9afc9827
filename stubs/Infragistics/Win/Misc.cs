// Stand-in for Infragistics.Win.Misc (outside library that cannot be had): UltraLabel on Label,
// UltraGroupBox on GroupBox (drawing its header appearance and border style itself) and UltraButton
// on Button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { HeaderLine, None, Rectangle, RectangularSolid, Rounded4, RoundedSoftShadow, RoundedSolid, RoundedSolidBorder }

    public class UltraLabel : Label
    {
        private Appearance appearance;

        public Appearance Appearance
        {
            get => this.appearance ?? (this.appearance = new Appearance());
            // Here the appearance's colours, font and alignment reach the label only when it is
            // assigned, so changing its properties afterwards does not update the label, unlike
            // Infragistics, where later changes to an assigned appearance show.
            set
            {
                this.appearance = value;
                if (value != null)
                {
                    value.ApplyTo(this);
                    this.TextAlign = value.Align(this.TextAlign);
                }
            }
        }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        private Appearance appearance, headerAppearance;
        private Font headerFont;
        private GroupBoxBorderStyle borderStyle = GroupBoxBorderStyle.Rectangle;

        public UltraGroupBox()
        {
            this.ContentPadding.Changed += () => this.Padding = this.ContentPadding.ToPadding();
        }

        public Appearance Appearance
        {
            // Gives null until an appearance is assigned in this stub, unlike Infragistics, which
            // creates one on first access.
            get => this.appearance;
            set { this.appearance = value; value?.ApplyTo(this); }
        }

        public GroupBoxBorderStyle BorderStyle
        {
            get => this.borderStyle;
            set { this.borderStyle = value; this.Invalidate(); }
        }

        public Margins ContentPadding { get; } = new Margins();

        public Appearance HeaderAppearance
        {
            // Gives null until set in this stub, unlike Infragistics, which creates one on first
            // access.
            get => this.headerAppearance;
            set
            {
                this.headerAppearance = value;
                this.headerFont = value?.FontData.ToFont(this.Font);
                this.Invalidate();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Font font = this.headerFont ?? this.Font;
            Size text = TextRenderer.MeasureText(e.Graphics, this.Text, font);
            int top = text.Height / 2;
            if (this.borderStyle != GroupBoxBorderStyle.None)
            {
                using (Pen pen = new Pen(this.headerAppearance != null && !this.headerAppearance.BorderColor.IsEmpty ? this.headerAppearance.BorderColor : SystemColors.ControlDark))
                {
                    if (this.borderStyle == GroupBoxBorderStyle.HeaderLine)
                    {
                        e.Graphics.DrawLine(pen, 0, top, this.Width - 1, top);
                    }
                    else
                    {
                        // All styles other than None and HeaderLine, rounded and shadowed ones
                        // included, draw as a plain rectangle here, unlike Infragistics, which
                        // draws each as named.
                        e.Graphics.DrawRectangle(pen, 0, top, this.Width - 1, this.Height - top - 1);
                    }
                }
            }

            if (this.Text.Length == 0)
            {
                return;
            }

            Rectangle header = new Rectangle(6, 0, text.Width, text.Height);
            Color back = this.headerAppearance != null && !this.headerAppearance.BackColor.IsEmpty ? this.headerAppearance.BackColor : this.BackColor;
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, header);
            }

            Color fore = this.headerAppearance != null && !this.headerAppearance.ForeColor.IsEmpty ? this.headerAppearance.ForeColor : this.ForeColor;
            TextRenderer.DrawText(e.Graphics, this.Text, font, header, fore);
        }
    }

    public class UltraButton : Button, IButtonControl
    {
        private UIElementButtonStyle buttonStyle;

        public bool AcceptsFocus
        {
            get => this.GetStyle(ControlStyles.Selectable);
            set => this.SetStyle(ControlStyles.Selectable, value);
        }

        public UIElementButtonStyle ButtonStyle
        {
            get => this.buttonStyle;
            set
            {
                this.buttonStyle = value;
                this.FlatStyle = FlatStyle.Flat;
                this.FlatAppearance.BorderSize = 0;
            }
        }

        // Button.PerformClick does nothing on a button that takes no focus; a click on it still clicks.
        void IButtonControl.PerformClick()
        {
            if (this.Enabled && this.Visible)
            {
                this.OnClick(EventArgs.Empty);
            }
        }
    }
}
