/*
 * Provides an editing panel for a syringe fill entry. Two drop-down lists are two-way bound,
 * through one binding source, to the entry's SyringeSpeed and SyringePort. The constructor builds
 * the controls, then fills each list and binds it. The port list's ValueChanged handler turns the
 * speed list on or off, KeyUp on both lists goes to the base class, and Dispose clears all
 * bindings before releasing components.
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
    /// Editing panel for a syringe fill step. It holds port and speed only, with no volume.
    /// </summary>
    public class TTAliasFillControl : FlexCubeTTBase
    {
        /// <summary>
        /// InitializeComponent here does not create this container, hence the null check in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxSyringeSpeed;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxSyringePort;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;

        /// <summary>
        /// Every pick is written into the entry, and the grid goes to the base class.
        /// </summary>
        public TTAliasFillControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
          : base(timeTableUltraGrid)
        {
            // Must come before the bindings, since it creates both combo editors.
            this.InitializeComponent();
            // Both bindings share this source and so write into the same entry.
            System.Windows.Forms.BindingSource bs = this.CreateBindingSource(entry);

            // Syringe Speed
            this.comboBoxSyringeSpeed.DataSource = Helper.TTAliasSyringeHelper.GetSyringeSpeedEnumList();
            // Display and value members are set before binding, so the bound SyringeSpeed is
            // matched by each item's Value.
            this.comboBoxSyringeSpeed.DisplayMember = "DisplayText";
            this.comboBoxSyringeSpeed.ValueMember = "Value";
            // Each pick reaches the entry as soon as it changes, not on focus loss.
            this.comboBoxSyringeSpeed.DataBindings.Add("Value", bs, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged);

            // Syringe Port
            this.comboBoxSyringePort.DataSource = Helper.TTAliasSyringeHelper.GetSyringePortEnumList();
            // Set in the same order as the speed list, so the bound SyringePort is matched by each
            // item's Value.
            this.comboBoxSyringePort.DisplayMember = "DisplayText";
            this.comboBoxSyringePort.ValueMember = "Value";
            this.comboBoxSyringePort.DataBindings.Add("Value", bs, "SyringePort", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Recurses through nested controls and clears each control's bindings only after its
        /// children's.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }

            control.DataBindings.Clear();
        }

        private void SyringePortValueChanged(object sender, EventArgs e)
        {
            // Speed is editable only while the shown port text equals the needle resource string.
            // This handler is the only place that sets Enabled.
            this.comboBoxSyringeSpeed.Enabled = this.comboBoxSyringePort.Text == FlexCubeMethodResources.Enum_TTAliasSyringePort_Needle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared, children first, before the components are disposed, so no
                // control keeps a link to the entry.
                ClearDataBindings(this);
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // Runs whether disposing is true or false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the group box, both lists and their labels, and wires SyringePortValueChanged
        /// and the base KeyUp handler. The BeginInit and SuspendLayout calls are closed by EndInit
        /// and ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.comboBoxSyringePort = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxSyringeSpeed = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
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
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSoftShadow;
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
            this.comboBoxSyringePort.ValueChanged += new System.EventHandler(this.SyringePortValueChanged);
            this.comboBoxSyringePort.KeyUp += base.OnBaseKeyUp;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AccessibleName = "";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance1;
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
            this.comboBoxSyringeSpeed.KeyUp += base.OnBaseKeyUp;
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
            this.ultraLabel1.Size = new System.Drawing.Size(114, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Fill parameters";
            // 
            // TTAliasFillControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasFillControl";
            this.Size = new System.Drawing.Size(382, 199);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
