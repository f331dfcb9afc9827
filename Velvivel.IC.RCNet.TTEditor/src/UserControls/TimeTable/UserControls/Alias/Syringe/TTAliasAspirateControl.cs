/*
 * Provides an editing panel for a syringe aspirate entry in a time table. Three drop-down lists
 * and one text box are two-way bound, through a single binding source, to the entry's
 * SyringeSpeed, SyringePort, Volume and VolumeInput properties. The constructor must build the
 * controls before it fills the lists and adds the bindings. ValueChanged handlers on the port and
 * volume-input lists turn the speed list and the volume box on or off from the text they show, and
 * KeyUp on each editor goes to the base class.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    /// <summary>
    /// Editing panel for a syringe aspirate step. Its four editors write straight into the entry
    /// passed to the constructor.
    /// </summary>
    public class TTAliasAspirateControl : FlexCubeTTBase
    {
        /// <summary>
        /// Its ValueChanged handler decides whether comboBoxSyringeSpeed can be edited.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxSyringePort;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxSyringeSpeed;
        /// <summary>
        /// Its ValueChanged handler decides whether txtBxVolume can be edited.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxVolumeInput;
        /// <summary>
        /// InitializeComponent here never creates this container, so Dispose checks it for null
        /// before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBxVolume;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabelRinsingVolume;

        /// <summary>
        /// The entry is the object every editor reads from and writes to, and the grid is passed on
        /// to the base class.
        /// </summary>
        public TTAliasAspirateControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
          : base(timeTableUltraGrid)
        {
            // Runs first because it creates the editors. Adding bindings before it would
            // dereference null fields.
            this.InitializeComponent();
            // All four bindings share this one source, so they read and write the same entry
            // object.
            System.Windows.Forms.BindingSource bs = this.CreateBindingSource(entry);

            // Syringe Speed
            this.comboBoxSyringeSpeed.DataSource = Helper.TTAliasSyringeHelper.GetSyringeSpeedEnumList();
            // DisplayMember and ValueMember are set before the binding is added. The bound
            // SyringeSpeed value is then matched against each item's Value, not the shown text.
            this.comboBoxSyringeSpeed.DisplayMember = "DisplayText";
            this.comboBoxSyringeSpeed.ValueMember = "Value";
            // OnPropertyChanged pushes each pick into the entry at once instead of waiting for the
            // editor to lose focus.
            this.comboBoxSyringeSpeed.DataBindings.Add("Value", bs, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged);

            // Syringe Port
            this.comboBoxSyringePort.DataSource = Helper.TTAliasSyringeHelper.GetSyringePortEnumList();
            this.comboBoxSyringePort.DisplayMember = "DisplayText";
            this.comboBoxSyringePort.ValueMember = "Value";
            this.comboBoxSyringePort.DataBindings.Add("Value", bs, "SyringePort", true, DataSourceUpdateMode.OnPropertyChanged);

            // Volume
            this.txtBxVolume.DataBindings.Add("Value", bs, "Volume", true, DataSourceUpdateMode.OnPropertyChanged);

            // Volume Input
            this.comboBoxVolumeInput.DataSource = Helper.TTAliasSyringeHelper.GetSyringeVolumeInputList();
            this.comboBoxVolumeInput.DisplayMember = "DisplayText";
            this.comboBoxVolumeInput.ValueMember = "Value";
            this.comboBoxVolumeInput.DataBindings.Add("Value", bs, "VolumeInput", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are removed from every nested control before the components are
                // disposed, so no control still points at the entry.
                ClearDataBindings(this);
                this.components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Children are cleared before the control itself.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            // Walks the control tree depth-first. Here that is this control, then the group box,
            // then each editor and label inside it.
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }

            control.DataBindings.Clear();
        }

        /// <summary>
        /// Creates every child control and attaches the ValueChanged and KeyUp handlers. The
        /// BeginInit and SuspendLayout calls are matched by EndInit and ResumeLayout at the end, so
        /// the settings are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.comboBoxVolumeInput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBxVolume = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelRinsingVolume = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringePort = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringeSpeed = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxVolumeInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBxVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSoftShadow;
            this.ultraGroupBox1.Controls.Add(this.comboBoxVolumeInput);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox1.Controls.Add(this.txtBxVolume);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelRinsingVolume);
            this.ultraGroupBox1.Controls.Add(this.comboBoxSyringePort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.comboBoxSyringeSpeed);
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(382, 199);
            this.ultraGroupBox1.TabIndex = 2;
            // 
            // comboBoxVolumeInput
            // 
            this.comboBoxVolumeInput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxVolumeInput.Location = new System.Drawing.Point(163, 33);
            this.comboBoxVolumeInput.Name = "comboBoxVolumeInput";
            this.comboBoxVolumeInput.Size = new System.Drawing.Size(165, 21);
            this.comboBoxVolumeInput.TabIndex = 34;
            this.comboBoxVolumeInput.ValueChanged += new System.EventHandler(this.VolumeInputValueChanged);
            this.comboBoxVolumeInput.KeyUp += base.OnBaseKeyUp;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AccessibleName = "";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance1;
            this.ultraLabel3.Location = new System.Drawing.Point(30, 32);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(105, 23);
            this.ultraLabel3.TabIndex = 33;
            this.ultraLabel3.Text = "Volume input";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AccessibleName = "ultraLabelDepth";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabel8.Appearance = appearance2;
            this.ultraLabel8.Location = new System.Drawing.Point(333, 61);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(33, 23);
            this.ultraLabel8.TabIndex = 32;
            this.ultraLabel8.Text = "µL";
            // 
            // txtBxVolume
            // 
            this.txtBxVolume.Location = new System.Drawing.Point(163, 64);
            this.txtBxVolume.Margin = new System.Windows.Forms.Padding(2);
            this.txtBxVolume.Name = "txtBxVolume";
            this.txtBxVolume.Size = new System.Drawing.Size(165, 21);
            this.txtBxVolume.TabIndex = 31;
            this.txtBxVolume.KeyUp += base.OnBaseKeyUp;
            // 
            // ultraLabelRinsingVolume
            // 
            this.ultraLabelRinsingVolume.AccessibleName = "ultraLabelRinsingVolume";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelRinsingVolume.Appearance = appearance3;
            this.ultraLabelRinsingVolume.Location = new System.Drawing.Point(30, 63);
            this.ultraLabelRinsingVolume.Name = "ultraLabelRinsingVolume";
            this.ultraLabelRinsingVolume.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelRinsingVolume.TabIndex = 30;
            this.ultraLabelRinsingVolume.Text = "Volume ";
            // 
            // comboBoxSyringePort
            // 
            this.comboBoxSyringePort.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringePort.Location = new System.Drawing.Point(163, 95);
            this.comboBoxSyringePort.Name = "comboBoxSyringePort";
            this.comboBoxSyringePort.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringePort.TabIndex = 26;
            this.comboBoxSyringePort.ValueChanged += new System.EventHandler(this.SyringePortValueChanged);
            this.comboBoxSyringePort.KeyUp += base.OnBaseKeyUp;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AccessibleName = "";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance4;
            this.ultraLabel2.Location = new System.Drawing.Point(30, 94);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(105, 23);
            this.ultraLabel2.TabIndex = 25;
            this.ultraLabel2.Text = "Syringe Port";
            // 
            // comboBoxSyringeSpeed
            // 
            this.comboBoxSyringeSpeed.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringeSpeed.Location = new System.Drawing.Point(163, 126);
            this.comboBoxSyringeSpeed.Name = "comboBoxSyringeSpeed";
            this.comboBoxSyringeSpeed.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringeSpeed.TabIndex = 24;
            this.comboBoxSyringeSpeed.KeyUp += base.OnBaseKeyUp;
            // 
            // label1
            // 
            this.label1.AccessibleName = "";
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.label1.Appearance = appearance5;
            this.label1.Location = new System.Drawing.Point(30, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "Syringe Speed ";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(141, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Aspirate parameters";
            // 
            // TTAliasAspirateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasAspirateControl";
            this.Size = new System.Drawing.Size(382, 199);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxVolumeInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBxVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Attached only to comboBoxSyringePort.ValueChanged. The handlers exist before the
        /// bindings are added, so a ValueChanged raised while the binding fills the port also sets
        /// the speed list's state.
        /// </summary>
        private void SyringePortValueChanged(object sender, EventArgs e)
        {
            // The check compares display text, so speed is editable only while the shown port text
            // equals the needle resource string. Nothing else here sets Enabled.
            this.comboBoxSyringeSpeed.Enabled = this.comboBoxSyringePort.Text == FlexCubeMethodResources.Enum_TTAliasSyringePort_Needle;
        }

        /// <summary>
        /// Attached only to comboBoxVolumeInput.ValueChanged. It compares Text, so a change to
        /// either the display text or the resource string changes which choice enables the box.
        /// </summary>
        private void VolumeInputValueChanged(object sender, EventArgs e)
        {
            // Volume can be typed only while the input choice reads as coming from the method. Any
            // other choice, or none, disables it.
            this.txtBxVolume.Enabled = this.comboBoxVolumeInput.Text == FlexCubeMethodResources.Enum_TTAliasSyringeVolumeInput_FromMethod;
        }
    }
}
