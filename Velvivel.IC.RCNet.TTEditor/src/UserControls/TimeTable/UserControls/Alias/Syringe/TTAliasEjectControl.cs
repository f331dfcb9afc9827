/*
 * Shows a form for the eject step of a time table entry, with a syringe port list and a syringe
 * speed list. The constructor wraps the entry in a binding source from the base class and binds
 * each list's selected value to a property of the entry, so each choice is written back to the
 * entry. Changing the port turns the speed list on or off. When disposed, the control removes
 * every data binding from itself and its children before releasing its components.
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
    /// UserControl TTAliasEjectControl served as the GUI for data entry of the time table alias 
    /// eject function with combo boxes as the selection list.
    /// </summary>
    public class TTAliasEjectControl : FlexCubeTTBase
    {
        #region Fields
        private UltraComboEditor comboBoxSyringePort;
        private UltraComboEditor comboBoxSyringeSpeed;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialize a new instance of TTAliasEjectControl class with the specified time table entry and 
        /// ultra grid which posses the time table information. The current value will be displayed on the GUI. 
        /// User selecting the combo data will replace the data in the entry and used for subsequent operation.  
        /// </summary>
        /// <param name="entry">The time table entry the controls are bound to.</param>
        /// <param name="timeTableUltraGrid">Ultra grid which the control will be bound to</param>
        public TTAliasEjectControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            InitializeComponent();
            // The cast means the entry must be a BusinessObject, or an InvalidCastException is
            // thrown before any list is filled.
            BindingSource bindingSource = this.CreateBindingSource((BusinessObject)entry);


            // The list is given its items before the binding is added, so the bound Value can
            // match one of the items by its "Value" member.
            this.comboBoxSyringeSpeed.DataSource = TTAliasSyringeHelper.GetSyringeSpeedEnumList();
            this.comboBoxSyringeSpeed.DisplayMember = "DisplayText";
            this.comboBoxSyringeSpeed.ValueMember = "Value";
            // OnPropertyChanged writes a new selection into SyringeSpeed right away instead of
            // waiting for the list to lose focus.
            this.comboBoxSyringeSpeed.DataBindings.Add("Value", bindingSource, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged);

            this.comboBoxSyringePort.DataSource = TTAliasSyringeHelper.GetSyringePortEnumList();
            this.comboBoxSyringePort.DisplayMember = "DisplayText";
            this.comboBoxSyringePort.ValueMember = "Value";
            // The port list's ValueChanged handler, set up in InitializeComponent, keeps the speed
            // list's enabled state matched to the port value.
            this.comboBoxSyringePort.DataBindings.Add("Value", bindingSource, "SyringePort", true, DataSourceUpdateMode.OnPropertyChanged);           
        }
        #endregion Constructors

        #region Methods
        protected override void Dispose(bool disposing)
        {
            // Bindings are removed only when disposing is true, meaning Dispose was called
            // directly and not from the finalizer.
            if (disposing)
            {
                ClearDataBindings(this);
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Goes depth-first and clears each child's bindings before its parent's, so no nested
        /// editor stays bound to the entry.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }
            control.DataBindings.Clear();
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new();
            Infragistics.Win.Appearance appearance2 = new();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.comboBoxSyringePort = new UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringeSpeed = new UltraComboEditor();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangle;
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
            // comboBoxSyringePort
            // 
            this.comboBoxSyringePort.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringePort.Location = new System.Drawing.Point(163, 58);
            this.comboBoxSyringePort.Name = "comboBoxSyringePort";
            this.comboBoxSyringePort.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringePort.TabIndex = 26;
            this.comboBoxSyringePort.ValueChanged += new EventHandler(this.SyringePortValueChanged);
            this.comboBoxSyringePort.KeyUp += new KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AccessibleName = "";
            appearance.TextHAlignAsString = "Left";
            appearance.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance;
            this.ultraLabel2.Location = new System.Drawing.Point(30, 58);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(105, 23);
            this.ultraLabel2.TabIndex = 25;
            this.ultraLabel2.Text = "Syringe Port";
            // 
            // comboBoxSyringeSpeed
            // 
            this.comboBoxSyringeSpeed.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboBoxSyringeSpeed.Location = new System.Drawing.Point(163, 88);
            this.comboBoxSyringeSpeed.Name = "comboBoxSyringeSpeed";
            this.comboBoxSyringeSpeed.Size = new System.Drawing.Size(165, 21);
            this.comboBoxSyringeSpeed.TabIndex = 24;
            this.comboBoxSyringeSpeed.KeyUp += new KeyEventHandler(this.OnBaseKeyUp);
            // 
            // label1
            // 
            this.label1.AccessibleName = "";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.label1.Appearance = appearance2;
            this.label1.Location = new System.Drawing.Point(30, 87);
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
            this.ultraLabel1.Size = new System.Drawing.Size(124, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Eject parameters";
            // 
            // TTAliasEjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasEjectControl";
            this.Size = new System.Drawing.Size(382, 199);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void SyringePortValueChanged(object sender, EventArgs e)
        {
            // The check uses the shown Text, not Value, so speed is enabled only when the port's
            // DisplayText equals the Needle resource string; any other port disables it but leaves
            // its bound value as it is.
            this.comboBoxSyringeSpeed.Enabled = this.comboBoxSyringePort.Text == FlexCubeMethodResources.Enum_TTAliasSyringePort_Needle;
        }
        #endregion Methods
        
    }
}
