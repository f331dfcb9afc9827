/*
 * Shows and edits the dispense parameters of one time table entry: a volume typed into a text box,
 * and a syringe port and speed picked from drop-down lists. The constructor builds the controls
 * and wraps the entry in one binding source. It then binds the three editors to the entry's
 * Volume, SyringePort and SyringeSpeed properties, so edits flow straight into the entry. Changing
 * the port enables the speed list only for the needle port. On disposal every binding is removed
 * before the components and the base are disposed.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    /// <summary>
    /// UserControl TTAliasDispenseControl served as the GUI for data entry of the time table alias 
    /// dispense function with combo boxes as the selection list and text box as the value entry.
    /// </summary>
    public class TTAliasDispenseControl : FlexCubeTTBase
    {
        #region Fields
        private UltraComboEditor comboBoxSyringePort;
        private UltraComboEditor comboBoxSyringeSpeed;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel label1;
        private UltraTextEditor txtBxVolume;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabelRinsingVolume;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialize a new instance of TTAliasDispenseControl class with the specified time table entry and 
        /// ultra grid which posses the time table information. The current value will be displayed on the GUI. 
        /// User selecting the combo data will replace the data in the entry and used for subsequent operation.  
        /// </summary>
        /// <param name="entry">The time table entry the controls are bound to.</param>
        /// <param name="timeTableUltraGrid">Ultra grid which the control will be bound to</param>
        public TTAliasDispenseControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            // This must run first, because the editor fields are null until it creates them and
            // every binding call below uses them.
            InitializeComponent();
            // The entry must be a BusinessObject, or this cast throws. All bindings below share
            // this one source.
            BindingSource bindingSource = this.CreateBindingSource((BusinessObject)entry);

            
            // The list and its member names are set before the binding is added, so the entry's
            // stored value can be matched to a list item when the binding first pushes it.
            this.comboBoxSyringeSpeed.DataSource = TTAliasSyringeHelper.GetSyringeSpeedEnumList();
            this.comboBoxSyringeSpeed.DisplayMember = "DisplayText";
            this.comboBoxSyringeSpeed.ValueMember = "Value";
            // OnPropertyChanged writes each selection into the entry at once, not when the control
            // loses focus.
            this.comboBoxSyringeSpeed.DataBindings.Add("Value", bindingSource, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged);
            
            // The port's ValueChanged handler is already attached in InitializeComponent, so the
            // value the binding first writes can set the speed combo's enabled state.
            this.comboBoxSyringePort.DataSource = TTAliasSyringeHelper.GetSyringePortEnumList();
            this.comboBoxSyringePort.DisplayMember = "DisplayText";
            this.comboBoxSyringePort.ValueMember = "Value";
            this.comboBoxSyringePort.DataBindings.Add("Value", bindingSource, "SyringePort", true, DataSourceUpdateMode.OnPropertyChanged);         
            // The volume is free text with no list. With formatting enabled, the binding converts
            // the typed text to the type of the entry's Volume property.
            this.txtBxVolume.DataBindings.Add("Value", bindingSource, "Volume", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        #endregion Constructors

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared on every child, depth first, before the components are
                // disposed, so no control stays tied to the entry.
                ClearDataBindings(this);
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            // This runs whether or not disposing is true, so the base class always gets its
            // cleanup call.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks the whole control tree, because the editors sit inside ultraGroupBox1 and are not
        /// direct children of this control.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }
            control.DataBindings.Clear();
        }

        /// <summary>
        /// Initialisation and layout are suspended on the group box, the three editors and this
        /// control, then resumed for the same set at the end, so the property settings apply as one
        /// batch.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new();
            Infragistics.Win.Appearance appearance2 = new();
            Infragistics.Win.Appearance appearance3 = new();
            Infragistics.Win.Appearance appearance4 = new();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBxVolume = new UltraTextEditor();
            this.ultraLabelRinsingVolume = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringePort = new UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringeSpeed = new UltraComboEditor();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBxVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangle;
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
            // ultraLabel8
            // 
            this.ultraLabel8.AccessibleName = "ultraLabelDepth";
            appearance.TextHAlignAsString = "Left";
            appearance.TextVAlignAsString = "Middle";
            this.ultraLabel8.Appearance = appearance;
            this.ultraLabel8.Location = new System.Drawing.Point(333, 41);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(33, 23);
            this.ultraLabel8.TabIndex = 32;
            this.ultraLabel8.Text = "µL";
            // 
            // txtBxVolume
            // 
            this.txtBxVolume.Location = new System.Drawing.Point(163, 42);
            this.txtBxVolume.Margin = new System.Windows.Forms.Padding(2);
            this.txtBxVolume.Name = "txtBxVolume";
            this.txtBxVolume.Size = new System.Drawing.Size(165, 21);
            this.txtBxVolume.TabIndex = 31;
            this.txtBxVolume.KeyUp += new KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelRinsingVolume
            // 
            this.ultraLabelRinsingVolume.AccessibleName = "ultraLabelRinsingVolume";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelRinsingVolume.Appearance = appearance2;
            this.ultraLabelRinsingVolume.Location = new System.Drawing.Point(30, 41);
            this.ultraLabelRinsingVolume.Name = "ultraLabelRinsingVolume";
            this.ultraLabelRinsingVolume.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelRinsingVolume.TabIndex = 30;
            this.ultraLabelRinsingVolume.Text = "Volume ";
            // 
            // comboBoxSyringePort
            // 
            this.comboBoxSyringePort.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringePort.Location = new System.Drawing.Point(163, 74);
            this.comboBoxSyringePort.Name = "comboBoxSyringePort";
            this.comboBoxSyringePort.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringePort.TabIndex = 26;
            this.comboBoxSyringePort.ValueChanged += new EventHandler(this.SyringePortValueChanged);
            this.comboBoxSyringePort.KeyUp += new KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AccessibleName = "";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance3;
            this.ultraLabel2.Location = new System.Drawing.Point(30, 73);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(105, 23);
            this.ultraLabel2.TabIndex = 25;
            this.ultraLabel2.Text = "Syringe Port";
            // 
            // comboBoxSyringeSpeed
            // 
            this.comboBoxSyringeSpeed.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringeSpeed.Location = new System.Drawing.Point(163, 106);
            this.comboBoxSyringeSpeed.Name = "comboBoxSyringeSpeed";
            this.comboBoxSyringeSpeed.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringeSpeed.TabIndex = 24;
            this.comboBoxSyringeSpeed.KeyUp += new KeyEventHandler(this.OnBaseKeyUp);
            // 
            // label1
            // 
            this.label1.AccessibleName = "";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.label1.Appearance = appearance4;
            this.label1.Location = new System.Drawing.Point(30, 105);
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
            this.ultraLabel1.Size = new System.Drawing.Size(147, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Dispence parameters";
            // 
            // TTAliasDispenseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasDispenseControl";
            this.Size = new System.Drawing.Size(382, 199);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBxVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Speed can only be chosen for the needle port. The check compares display text, so the
        /// needle item's DisplayText must equal this resource string. Disabling the combo leaves
        /// SyringeSpeed in the entry unchanged.
        /// </summary>
        private void SyringePortValueChanged(object sender, EventArgs e)
        {
            // Enabled changes only here, so the speed combo keeps its designer state until the
            // port value first changes.
            this.comboBoxSyringeSpeed.Enabled = this.comboBoxSyringePort.Text == FlexCubeMethodResources.Enum_TTAliasSyringePort_Needle;
        }
        #endregion Methods
        
    }
}
