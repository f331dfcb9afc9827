/*
 * A user control that edits one move entry of a time table. The constructor fills three combo
 * boxes from helper lists, then binds them and two text editors to properties of the entry through
 * one binding source. A change of position type sets which of the external position, vial and lift
 * editors can be edited. For every type except ExternalPosition it then calls the lift handler,
 * which opens the depth field only for a user-defined lift. Both handlers write the depth editor's
 * Enabled state, so the last one to run decides it. On disposal, the bindings of every nested
 * control are cleared before the components are disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo
{
    /// <summary>
    /// Editor for a move step: the chosen position type decides which of vial, external position,
    /// lift and depth can be edited.
    /// </summary>
    public class TTMoveControl : FlexCubeTTBase
    {
        /// <summary>
        /// Edits one move entry of the time table. The entry must be a BusinessObject or the cast
        /// throws.
        /// </summary>
        public TTMoveControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            // Must come first, because it creates the editors the bindings below use. Before this
            // call their fields are null, and the first binding would throw.
            InitializeComponent();

            // All editors bind to this one source with OnPropertyChanged, so each edit reaches the
            // entry object at once rather than on leaving the field.
            BindingSource bindingSource = CreateBindingSource((BusinessObject)entry);

            // The combo shows each item's DisplayText and keeps its Value. The binding below
            // copies that Value to PositionType.
            ultraComboEditorMovePositionType.DataSource = Helper.TTFlamingoHelper.GetPositionTypeList();
            ultraComboEditorMovePositionType.DisplayMember = "DisplayText";
            ultraComboEditorMovePositionType.ValueMember = "Value";
            // The true argument turns on formatting, so the combo's Value is converted to and from
            // the property's type as it is copied.
            ultraComboEditorMovePositionType.DataBindings.Add("Value", bindingSource, "PositionType", true, DataSourceUpdateMode.OnPropertyChanged);

            ultraComboEditorLiftPosition.DataSource = Helper.TTFlamingoHelper.GetLiftPositionList();
            ultraComboEditorLiftPosition.DisplayMember = "DisplayText";
            ultraComboEditorLiftPosition.ValueMember = "Value";
            ultraComboEditorLiftPosition.DataBindings.Add("Value", bindingSource, "LiftPosition", true, DataSourceUpdateMode.OnPropertyChanged);

            // The list is loaded even while this combo is disabled, so its binding to
            // ExternalPosition holds a value for any position type.
            ultraComboEditorExternalPosition.DataSource = Helper.TTFlamingoHelper.GetExternalPositionList();
            ultraComboEditorExternalPosition.DisplayMember = "DisplayText";
            ultraComboEditorExternalPosition.ValueMember = "Value";
            ultraComboEditorExternalPosition.DataBindings.Add("Value", bindingSource, "ExternalPosition", true, DataSourceUpdateMode.OnPropertyChanged);

            // The text editors have no item list. Their Value goes straight to Vial and Depth,
            // with formatting converting between text and property type.
            ultraTextEditorVial.DataBindings.Add("Value", bindingSource, "Vial", true, DataSourceUpdateMode.OnPropertyChanged);
            ultraTextEditorDepth.DataBindings.Add("Value", bindingSource, "Depth", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Clears bindings depth first, children before the parent, so no control keeps a reference
        /// to the shared binding source after disposal.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control subControl in control.Controls)
            {
                ClearDataBindings(subControl);
            }
            // Only the links from controls to the binding source are removed here; the source
            // object itself is not disposed.
            control.DataBindings.Clear();
        }

        private void UltraComboEditorMovePositionType_ValueChanged(object sender, EventArgs e)
        {
            // The position type comes from the list index, not the bound Value, so the order of
            // GetPositionTypeList must match the TTPositionType numbering. A value that maps to no
            // case, such as -1 when nothing is selected, changes no field.
            TTPositionType currentValue = (TTPositionType)this.ultraComboEditorMovePositionType.SelectedIndex;
            switch (currentValue)
            {
                // All three sequence types follow one rule: vial and external position are locked
                // and the lift is editable. For example, switching from ExternalPosition to
                // NextVialFromSequence re-enables the lift, and the call below re-enables depth if
                // the lift is UserDefined.
                case TTPositionType.VialFromSequence:
                case TTPositionType.NextVialFromSequence:
                case TTPositionType.VialFromSequencePlusOne:
                    this.ultraComboEditorExternalPosition.Enabled = false;
                    this.ultraTextEditorVial.Enabled = false;
                    this.ultraComboEditorLiftPosition.Enabled = true;
                    // The lift combo was just enabled, so re-run its rule here to set the depth
                    // field. The ExternalPosition case disables depth itself, and a later switch
                    // back to a sequence type must switch it on again.
                    UltraComboEditorLiftPosition_ValueChanged(this.ultraComboEditorLiftPosition, e);
                    break;
                // Differs from the sequence types only in that the vial number can be typed.
                case TTPositionType.VialFromMethod:
                    this.ultraComboEditorExternalPosition.Enabled = false;
                    this.ultraTextEditorVial.Enabled = true;
                    this.ultraComboEditorLiftPosition.Enabled = true;
                    UltraComboEditorLiftPosition_ValueChanged(this.ultraComboEditorLiftPosition, e);
                    break;
                // Lift and depth are both switched off here, so the lift handler is not called;
                // only the external position stays editable.
                case TTPositionType.ExternalPosition:
                    this.ultraComboEditorExternalPosition.Enabled = true;
                    this.ultraTextEditorVial.Enabled = false;
                    this.ultraComboEditorLiftPosition.Enabled = false;
                    this.ultraTextEditorDepth.Enabled = false;
                    break;
            }
        }
        /// <summary>
        /// Also called directly by the position type handler with that handler's event args.
        /// Neither argument is read, so such a call acts the same as a real change of the lift
        /// combo.
        /// </summary>
        private void UltraComboEditorLiftPosition_ValueChanged(object sender, EventArgs e)
        {
            // The lift position is likewise read from the index, so GetLiftPositionList must list
            // items in TTLiftPosition order. An index outside the enum, such as -1, leaves the
            // depth field as it was.
            TTLiftPosition currentValue = (TTLiftPosition)this.ultraComboEditorLiftPosition.SelectedIndex;
            switch (currentValue)
            {
                // Home and Work both lock depth; only UserDefined opens it.
                case TTLiftPosition.Home:
                    this.ultraTextEditorDepth.Enabled = false;
                    break;
                case TTLiftPosition.Work:
                    this.ultraTextEditorDepth.Enabled = false;
                    break;
                case TTLiftPosition.UserDefined:
                    this.ultraTextEditorDepth.Enabled = true;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared before the components go, so the binding source is no
                // longer referenced by any control while the container is disposed.
                ClearDataBindings(this);
                // The null-conditional call matters because InitializeComponent never assigns
                // components, so it can be null here.
                components?.Dispose();
            }
            // Runs whether disposing is true or false, so the base class can release its own
            // resources in both cases.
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
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelDepthUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorDepth = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelDepth = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditorLiftPosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelMoveLiftPosition = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorVial = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelMoveVial = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelMoveExternalPosition = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditorMovePositionType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelMovePositionType = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditorExternalPosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorLiftPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorVial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorMovePositionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorExternalPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderLine;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorExternalPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDepthUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDepth);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDepth);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorLiftPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveLiftPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorVial);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveVial);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveExternalPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorMovePositionType);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMovePositionType);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(401, 173);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraLabelDepthUnit
            // 
            this.ultraLabelDepthUnit.AccessibleName = "ultraLabelDepth";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabelDepthUnit.Appearance = appearance1;
            this.ultraLabelDepthUnit.Location = new System.Drawing.Point(333, 121);
            this.ultraLabelDepthUnit.Name = "ultraLabelDepthUnit";
            this.ultraLabelDepthUnit.Size = new System.Drawing.Size(33, 23);
            this.ultraLabelDepthUnit.TabIndex = 11;
            this.ultraLabelDepthUnit.Text = "mm";
            // 
            // ultraTextEditorDepth
            // 
            this.ultraTextEditorDepth.Location = new System.Drawing.Point(163, 123);
            this.ultraTextEditorDepth.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorDepth.Name = "ultraTextEditorDepth";
            this.ultraTextEditorDepth.Size = new System.Drawing.Size(165, 21);
            this.ultraTextEditorDepth.TabIndex = 10;
            this.ultraTextEditorDepth.Text = "0";
            // 
            // ultraLabelDepth
            // 
            this.ultraLabelDepth.AccessibleName = "ultraLabelDepth";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelDepth.Appearance = appearance2;
            this.ultraLabelDepth.Location = new System.Drawing.Point(30, 121);
            this.ultraLabelDepth.Name = "ultraLabelDepth";
            this.ultraLabelDepth.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelDepth.TabIndex = 9;
            this.ultraLabelDepth.Text = "Depth";
            // 
            // ultraComboEditorLiftPosition
            // 
            this.ultraComboEditorLiftPosition.AccessibleName = "ultraComboEditorLiftPosition";
            this.ultraComboEditorLiftPosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorLiftPosition.Location = new System.Drawing.Point(163, 99);
            this.ultraComboEditorLiftPosition.Name = "ultraComboEditorLiftPosition";
            this.ultraComboEditorLiftPosition.Size = new System.Drawing.Size(165, 21);
            this.ultraComboEditorLiftPosition.TabIndex = 8;
            this.ultraComboEditorLiftPosition.ValueChanged += new System.EventHandler(this.UltraComboEditorLiftPosition_ValueChanged);
            // 
            // ultraLabelMoveLiftPosition
            // 
            this.ultraLabelMoveLiftPosition.AccessibleName = "ultraLabelMoveLiftPosition";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelMoveLiftPosition.Appearance = appearance3;
            this.ultraLabelMoveLiftPosition.Location = new System.Drawing.Point(30, 97);
            this.ultraLabelMoveLiftPosition.Name = "ultraLabelMoveLiftPosition";
            this.ultraLabelMoveLiftPosition.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelMoveLiftPosition.TabIndex = 7;
            this.ultraLabelMoveLiftPosition.Text = "Lift position";
            // 
            // ultraTextEditorVial
            // 
            this.ultraTextEditorVial.Location = new System.Drawing.Point(163, 76);
            this.ultraTextEditorVial.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorVial.Name = "ultraTextEditorVial";
            this.ultraTextEditorVial.Size = new System.Drawing.Size(165, 21);
            this.ultraTextEditorVial.TabIndex = 6;
            this.ultraTextEditorVial.Text = "1";
            // 
            // ultraLabelMoveVial
            // 
            this.ultraLabelMoveVial.AccessibleName = "ultraLabelMoveVial";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelMoveVial.Appearance = appearance4;
            this.ultraLabelMoveVial.Location = new System.Drawing.Point(30, 74);
            this.ultraLabelMoveVial.Name = "ultraLabelMoveVial";
            this.ultraLabelMoveVial.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelMoveVial.TabIndex = 5;
            this.ultraLabelMoveVial.Text = "Vial";
            // 
            // ultraLabelMoveExternalPosition
            // 
            this.ultraLabelMoveExternalPosition.AccessibleName = "ultraLabelMoveExternalPosition";
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabelMoveExternalPosition.Appearance = appearance5;
            this.ultraLabelMoveExternalPosition.Location = new System.Drawing.Point(30, 52);
            this.ultraLabelMoveExternalPosition.Name = "ultraLabelMoveExternalPosition";
            this.ultraLabelMoveExternalPosition.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelMoveExternalPosition.TabIndex = 3;
            this.ultraLabelMoveExternalPosition.Text = "External Position";
            // 
            // ultraComboEditorMovePositionType
            // 
            this.ultraComboEditorMovePositionType.AccessibleName = "ultraComboEditorMovePositionType";
            this.ultraComboEditorMovePositionType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorMovePositionType.Location = new System.Drawing.Point(163, 31);
            this.ultraComboEditorMovePositionType.Name = "ultraComboEditorMovePositionType";
            this.ultraComboEditorMovePositionType.Size = new System.Drawing.Size(165, 21);
            this.ultraComboEditorMovePositionType.TabIndex = 2;
            this.ultraComboEditorMovePositionType.ValueChanged += new System.EventHandler(this.UltraComboEditorMovePositionType_ValueChanged);
            // 
            // ultraLabelMovePositionType
            // 
            this.ultraLabelMovePositionType.AccessibleName = "ultraLabelMovePositionType";
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.ultraLabelMovePositionType.Appearance = appearance6;
            this.ultraLabelMovePositionType.Location = new System.Drawing.Point(30, 29);
            this.ultraLabelMovePositionType.Name = "ultraLabelMovePositionType";
            this.ultraLabelMovePositionType.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelMovePositionType.TabIndex = 1;
            this.ultraLabelMovePositionType.Text = "Position type";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(127, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter move parameters";
            // 
            // ultraComboEditorExternalPosition
            // 
            this.ultraComboEditorExternalPosition.AccessibleName = "ultraComboEditorMovePositionType";
            this.ultraComboEditorExternalPosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorExternalPosition.Location = new System.Drawing.Point(163, 54);
            this.ultraComboEditorExternalPosition.Name = "ultraComboEditorExternalPosition";
            this.ultraComboEditorExternalPosition.Size = new System.Drawing.Size(165, 21);
            this.ultraComboEditorExternalPosition.TabIndex = 12;
            // 
            // TTMoveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTMoveControl";
            this.Size = new System.Drawing.Size(401, 173);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorLiftPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorVial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorMovePositionType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorExternalPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        /// <summary>
        /// Its SelectedIndex, not its bound Value, decides which of the other editors are enabled.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorMovePositionType;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMovePositionType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveExternalPosition;
        /// <summary>
        /// Enabled only for VialFromMethod.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorVial;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveVial;
        /// <summary>
        /// Enabled for every position type except ExternalPosition. Its index decides whether depth
        /// can be edited.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorLiftPosition;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveLiftPosition;
        /// <summary>
        /// Opened only by the lift handler for UserDefined, and closed directly when the type is
        /// ExternalPosition.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDepth;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDepth;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDepthUnit;
        /// <summary>
        /// Enabled only for ExternalPosition. No handler listens to its changes, so only its
        /// binding to ExternalPosition reacts.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorExternalPosition;
    }
}
