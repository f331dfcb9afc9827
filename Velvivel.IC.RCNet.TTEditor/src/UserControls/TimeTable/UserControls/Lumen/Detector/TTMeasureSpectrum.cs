using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector
{
    /// <summary>
    /// A hidden user control for 'Measure Spectrum' time table command.
    /// </summary>
    public class TTMeasureSpectrum : FlexCubeTTBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TTMeasureSpectrum"/> class.
        /// </summary>
        /// <param name="entry">A 'Measure Spectrum' time table entry.</param>
        /// <param name="timeTableUltraGrid">The ultra grid control displaying the time table.</param>
        public TTMeasureSpectrum(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            InitializeComponent();

            // Shrinks the control to a single window-coloured pixel so the command occupies the
            // editor area without showing any fields.
            Height = 1;
            Width = 1;
            BorderStyle = BorderStyle.None;
            BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Recursively removes data bindings from this control and every child control, deepest
        /// first.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control c in control.Controls)
            {
                ClearDataBindings(c);
            }

            control.DataBindings.Clear();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Bindings are cleared whenever disposing, even when components is null.
            if (disposing)
            {
                ClearDataBindings(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // TTMeasureSpectrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TTMeasureSpectrum";
            this.Size = new System.Drawing.Size(8, 8);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
    }
}
