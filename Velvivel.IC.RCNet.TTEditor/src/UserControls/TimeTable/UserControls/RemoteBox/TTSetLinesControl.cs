/*
 * Edits a set-lines time table entry through three bound editors. The constructor takes the entry
 * as ITTSetLines, may preset its Index from the first matching remote box device, and binds the
 * MSB combo, output signal and pulse length editors to it. The Load handler and the key handlers
 * share the output mode field, which decides which characters may be typed and whether the pulse
 * length controls are shown. The key handlers edit the output signal in place, so its length does
 * not change. Dispose clears all bindings recursively before disposing the components.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox
{
    /// <summary>
    /// Represents the user control that is created when the user adds 'Remote Box - Set lines' command 
    /// to a time table.
    /// </summary>
    public class TTSetLinesControl : FlexCubeTTBase
    {
        /// <summary>
        /// The entry cast once in the constructor; the bindings, the Load handler and the key
        /// handlers all read or write through it.
        /// </summary>
        private readonly ITTSetLines localSetLines;

        /// <summary>
        /// Mode of the output signal. Since Bits is the first member, it is also the default value
        /// of the field below.
        /// </summary>
        private enum RemoteBoxOutputsType // remote box output  
        {
            Bits,   // 0 or 1
            Pulse,  // p
            None    // undefined
        }

        /// <summary>
        /// Set by the Load handler and by each accepted keystroke, and read by the KeyPress handler
        /// to choose which characters are allowed.
        /// </summary>
        private RemoteBoxOutputsType localRemoteBoxOutputsType;

        /// <summary>
        /// Initializes a new instance of the <see cref="TTSetLinesControl"/> class.
        /// </summary>
        /// <param name="entry">A set lines time table entry.</param>
        /// <param name="timeTableUltraGrid">The ultra grid control that displays the time table.</param>
        /// <param name="configurationObject">The configuration object containing the list of available MSB devices.</param>
        public TTSetLinesControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            // Must run first, since the editors bound below are created here.
            InitializeComponent();

            localSetLines = (ITTSetLines)entry;

            foreach (InstrumentMsbDevice msbDevice in configurationObject.MsbDevices)
            {
                int remoteBoxIndex;
                // Only a device of type "770" whose Index parses to 1 or more is used. The break
                // makes the first such device win. Example: Index "2" sets the entry's Index to 3,
                // and Index "0" is skipped.
                if (msbDevice.Type == "770" &&
                    int.TryParse(msbDevice.Index, out remoteBoxIndex) && remoteBoxIndex + 1 > 1)
                {
                    localSetLines.Index = remoteBoxIndex + 1;
                    break;
                }
            }

            // The combo's items come from the configuration's port list. Each item shows
            // DisplayText, and its Value is what the binding writes to the entry's Index.
            BindingSource bs = CreateBindingSource((TimeTableEntryBaseType)localSetLines);
            ultraComboEditorIndex.DataSource = configurationObject.RemoteBoxMsbPortList;
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";

            // OnPropertyChanged pushes every edit into the entry at once, not only when the editor
            // loses focus.
            ultraComboEditorIndex.DataBindings.Add(new Binding("Value", bs, "Index", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorSetLinesOutputSignal.DataBindings.Add(new Binding("Value", bs, "OutputSignal", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorSetLinesPulseLength.DataBindings.Add(new Binding("Value", bs, "PulseLength", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Depth first: every child's bindings are cleared before the control's own.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control c in control.Controls)
            {
                ClearDataBindings(c);
            }

            control.DataBindings.Clear();
        }

        private void TTSetLinesControl_Load(object sender, EventArgs e)
        {
            // If the signal contains a 0 or a 1, it counts as Bits even when it also contains a
            // 'p'. A signal with none of these characters leaves the field unchanged, which before
            // any keystroke is its default, Bits.
            if (localSetLines.OutputSignal.Contains("0") || localSetLines.OutputSignal.Contains("1"))
                localRemoteBoxOutputsType = RemoteBoxOutputsType.Bits;
            else if (localSetLines.OutputSignal.Contains("p"))
                localRemoteBoxOutputsType = RemoteBoxOutputsType.Pulse;

            // The three pulse length controls are shown only in Pulse mode.
            ultraTextEditorSetLinesPulseLength.Visible = localRemoteBoxOutputsType == RemoteBoxOutputsType.Pulse;
            ultraLabelSetLinesPulseLength.Visible = localRemoteBoxOutputsType == RemoteBoxOutputsType.Pulse;
            labelPulseLengthUnits.Visible = localRemoteBoxOutputsType == RemoteBoxOutputsType.Pulse;
        }

        /// <summary>
        /// Overwrite editing: an allowed character replaces the one under the caret instead of
        /// being inserted. None allows 0, 1, p and *. Bits allows 0, 1 and *. Pulse allows p and *.
        /// Example: in Bits mode with text "1***", caret 1 and key '0', the text becomes "10**" and
        /// the caret moves to 2.
        /// </summary>
        private void UltraTextEditorSetLinesOutputSignal_KeyPress(object sender, KeyPressEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraTextEditor te = (Infragistics.Win.UltraWinEditors.UltraTextEditor)sender;
            if (te != null)
            {
                bool skipKeystroke = true;
                switch (localRemoteBoxOutputsType)
                {
                    case RemoteBoxOutputsType.None:
                        if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "0" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "1" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "p" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "*")
                        {
                            skipKeystroke = false;
                        }

                        break;
                    case RemoteBoxOutputsType.Bits:
                        if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "0" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "1" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "*")
                        {
                            skipKeystroke = false;
                        }

                        break;
                    case RemoteBoxOutputsType.Pulse:
                        if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "p" ||
                            e.KeyChar.ToString(CultureInfo.InvariantCulture) == "*")
                        {
                            skipKeystroke = false;
                        }

                        break;
                }

                int selectionStart = te.SelectionStart;
                char[] chars = te.Text.ToCharArray();
                const int MaxPosition = 14;
                // Only positions 0 to 13 that already exist can be written. A caret at the end of
                // the text, or at 14 or beyond, drops the key.
                if (!skipKeystroke && selectionStart < MaxPosition && selectionStart < chars.Length)
                {
                    chars[selectionStart] = e.KeyChar;
                    selectionStart++;
                }

                // Text is reassigned even when the key was dropped. Setting it can move the caret,
                // so the saved position is restored.
                te.Text = new string(chars);
                te.SelectionStart = selectionStart;

                // The mode is worked out again from the whole text, and here a 'p' takes
                // precedence over 0 and 1. Text made only of '*' gives None, so the next keystroke
                // may be any allowed character.
                RemoteBoxOutputsType newRemoteBoxOutputsType = RemoteBoxOutputsType.None;
                bool showPulseLength = false;
                if (te.Text.Contains("p"))
                {
                    newRemoteBoxOutputsType = RemoteBoxOutputsType.Pulse;
                    showPulseLength = true;
                }
                else if (te.Text.Contains("0") || te.Text.Contains("1"))
                {
                    newRemoteBoxOutputsType = RemoteBoxOutputsType.Bits;
                }

                // Visibility is touched only when the mode actually changes.
                if (localRemoteBoxOutputsType != newRemoteBoxOutputsType)
                {
                    localRemoteBoxOutputsType = newRemoteBoxOutputsType;
                    ultraTextEditorSetLinesPulseLength.Visible = showPulseLength;
                    ultraLabelSetLinesPulseLength.Visible = showPulseLength;
                    labelPulseLengthUnits.Visible = showPulseLength;
                }
            }

            // Always set, so the editor never inserts the key itself, rejected keys included.
            e.Handled = true;
        }

        /// <summary>
        /// Backspace and Delete write the '*' placeholder instead of removing a character, which
        /// keeps the text length fixed. Other keys are left to KeyPress.
        /// </summary>
        private void UltraTextEditorSetLinesOutputSignal_KeyDown(object sender, KeyEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraTextEditor te = (Infragistics.Win.UltraWinEditors.UltraTextEditor)sender;
            if (te == null)
            {
                return;
            }

            if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete)
                return;

            switch (e.KeyCode)
            {
                case Keys.Back:
                    int selectionStart = te.SelectionStart;
                    char[] chars = te.Text.ToCharArray();
                    // Example: "10p1" with caret 3 becomes "10*1" with caret 2. At caret 0 nothing
                    // changes and the key stays unhandled.
                    if (selectionStart > 0)
                    {
                        chars[selectionStart - 1] = '*';
                        selectionStart--;
                        te.Text = new string(chars);
                        te.SelectionStart = selectionStart;
                        e.Handled = true;
                    }

                    break;
                case Keys.Delete:
                    selectionStart = te.SelectionStart;
                    chars = te.Text.ToCharArray();
                    // Example: "10p1" with caret 2 becomes "10*1" with caret 3. At the end of the
                    // text nothing changes and the key stays unhandled.
                    if (selectionStart >= 0 && selectionStart < chars.Length)
                    {
                        chars[selectionStart] = '*';
                        te.Text = new string(chars);
                        te.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Bindings are cleared before disposal so the binding source no longer pushes values
            // into disposed editors.
            if (disposing)
            {
                ClearDataBindings(this);
                components?.Dispose();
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.labelPulseLengthUnits = new System.Windows.Forms.Label();
            this.ultraTextEditorSetLinesPulseLength = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelSetLinesPulseLength = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorSetLinesOutputSignal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelSetLinesOutputSignal = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelSetLinesIndex = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSetLinesPulseLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSetLinesOutputSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
            this.ultraGroupBox1.Controls.Add(this.labelPulseLengthUnits);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorSetLinesPulseLength);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelSetLinesPulseLength);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorSetLinesOutputSignal);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelSetLinesOutputSignal);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelSetLinesIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(386, 126);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraComboEditorIndex
            // 
            this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
            this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorIndex.Location = new System.Drawing.Point(193, 31);
            this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
            this.ultraComboEditorIndex.Size = new System.Drawing.Size(135, 21);
            this.ultraComboEditorIndex.TabIndex = 2;
            this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // labelPulseLengthUnits
            // 
            this.labelPulseLengthUnits.AutoSize = true;
            this.labelPulseLengthUnits.Location = new System.Drawing.Point(332, 82);
            this.labelPulseLengthUnits.Name = "labelPulseLengthUnits";
            this.labelPulseLengthUnits.Size = new System.Drawing.Size(20, 13);
            this.labelPulseLengthUnits.TabIndex = 7;
            this.labelPulseLengthUnits.Text = "ms";
            // 
            // ultraTextEditorSetLinesPulseLength
            // 
            appearance1.TextHAlignAsString = "Right";
            this.ultraTextEditorSetLinesPulseLength.Appearance = appearance1;
            this.ultraTextEditorSetLinesPulseLength.Location = new System.Drawing.Point(193, 79);
            this.ultraTextEditorSetLinesPulseLength.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorSetLinesPulseLength.Name = "ultraTextEditorSetLinesPulseLength";
            this.ultraTextEditorSetLinesPulseLength.Size = new System.Drawing.Size(135, 21);
            this.ultraTextEditorSetLinesPulseLength.TabIndex = 6;
            this.ultraTextEditorSetLinesPulseLength.Text = "0";
            this.ultraTextEditorSetLinesPulseLength.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelSetLinesPulseLength
            // 
            this.ultraLabelSetLinesPulseLength.AccessibleName = "ultraLabelSetLinesPulseLength";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelSetLinesPulseLength.Appearance = appearance2;
            this.ultraLabelSetLinesPulseLength.Location = new System.Drawing.Point(30, 77);
            this.ultraLabelSetLinesPulseLength.Name = "ultraLabelSetLinesPulseLength";
            this.ultraLabelSetLinesPulseLength.Size = new System.Drawing.Size(158, 23);
            this.ultraLabelSetLinesPulseLength.TabIndex = 5;
            this.ultraLabelSetLinesPulseLength.Text = "Pulse length";
            // 
            // ultraTextEditorSetLinesOutputSignal
            // 
            this.ultraTextEditorSetLinesOutputSignal.Location = new System.Drawing.Point(193, 55);
            this.ultraTextEditorSetLinesOutputSignal.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorSetLinesOutputSignal.Name = "ultraTextEditorSetLinesOutputSignal";
            this.ultraTextEditorSetLinesOutputSignal.Size = new System.Drawing.Size(135, 21);
            this.ultraTextEditorSetLinesOutputSignal.TabIndex = 4;
            this.ultraTextEditorSetLinesOutputSignal.Text = "1";
            this.ultraTextEditorSetLinesOutputSignal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UltraTextEditorSetLinesOutputSignal_KeyDown);
            this.ultraTextEditorSetLinesOutputSignal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UltraTextEditorSetLinesOutputSignal_KeyPress);
            this.ultraTextEditorSetLinesOutputSignal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelSetLinesOutputSignal
            // 
            this.ultraLabelSetLinesOutputSignal.AccessibleName = "ultraLabelSetLinesOutputSignal";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelSetLinesOutputSignal.Appearance = appearance3;
            this.ultraLabelSetLinesOutputSignal.Location = new System.Drawing.Point(30, 53);
            this.ultraLabelSetLinesOutputSignal.Name = "ultraLabelSetLinesOutputSignal";
            this.ultraLabelSetLinesOutputSignal.Size = new System.Drawing.Size(158, 23);
            this.ultraLabelSetLinesOutputSignal.TabIndex = 3;
            this.ultraLabelSetLinesOutputSignal.Text = "Output signal";
            // 
            // ultraLabelSetLinesIndex
            // 
            this.ultraLabelSetLinesIndex.AccessibleName = "ultraLabelSetLinesIndex";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelSetLinesIndex.Appearance = appearance4;
            this.ultraLabelSetLinesIndex.Location = new System.Drawing.Point(30, 29);
            this.ultraLabelSetLinesIndex.Name = "ultraLabelSetLinesIndex";
            this.ultraLabelSetLinesIndex.Size = new System.Drawing.Size(158, 23);
            this.ultraLabelSetLinesIndex.TabIndex = 1;
            this.ultraLabelSetLinesIndex.Text = "MSB";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(193, 19);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Set Lines parameters";
            // 
            // TTSetLinesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTSetLinesControl";
            this.Size = new System.Drawing.Size(386, 126);
            this.Load += new System.EventHandler(this.TTSetLinesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSetLinesPulseLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorSetLinesOutputSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The Load and key handlers are wired to these controls in InitializeComponent. The three
        /// pulse length controls are the ones shown or hidden by the output mode.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorSetLinesPulseLength;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSetLinesPulseLength;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorSetLinesOutputSignal;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSetLinesOutputSignal;
        private Infragistics.Win.Misc.UltraLabel ultraLabelSetLinesIndex;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Label labelPulseLengthUnits;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;
    }
}
