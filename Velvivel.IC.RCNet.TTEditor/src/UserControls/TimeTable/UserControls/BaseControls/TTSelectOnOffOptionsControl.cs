/*
 * Lets the user switch a module's on/off setting through one check box bound to the OnOff property
 * of an ITTModule. The binding is built in the constructor against the interface type, so SetData
 * only swaps the bound object. Dispose removes every binding before releasing designer components.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.BaseControls
{
    public class TTSelectOnOffOptionsControl : CommonBaseControl
    {
        #region private Members
        private BindingSource bs;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorOnOff;
        private System.Windows.Forms.Panel panel1;
        private ComponentResourceManager resourceManager;
        #endregion private Members

        public TTSelectOnOffOptionsControl()
        {
            InitializeComponent();
            Initialize();
        }

        #region Private Methods

        private void Initialize()
        {
            // Binding to the type lets the check-box binding exist before any settings object is
            // supplied.
            bs = CreateBindingSource(typeof(ITTModule));
            // OnPropertyChanged writes each toggle back to the bound object at once, rather than
            // waiting for validation.
            ultraCheckEditorOnOff.DataBindings.Add(new Binding("Checked", bs, "OnOff", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        public void SetData(ITTModule settings)
        {
            // Replacing the data source moves the existing check-box binding to the new settings
            // object.
            bs.DataSource = settings;
        }

        /// <summary>
        /// Clears children depth first, then the control itself.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }

            control.DataBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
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

        private void InitializeComponent()
        {
            this.ultraCheckEditorOnOff = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorOnOff)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraCheckEditorOnOff
            // 
            this.ultraCheckEditorOnOff.AccessibleName = "ultraCheckEditorOnOff";
            this.ultraCheckEditorOnOff.Location = new System.Drawing.Point(0, 4);
            this.ultraCheckEditorOnOff.Name = "ultraCheckEditorOnOff";
            this.ultraCheckEditorOnOff.Size = new System.Drawing.Size(120, 20);
            this.ultraCheckEditorOnOff.TabIndex = 67;
            this.ultraCheckEditorOnOff.Text = "Pump on";
            // 
            // panel1
            // 
            this.panel1.AccessibleName = "panel1";
            this.panel1.Controls.Add(this.ultraCheckEditorOnOff);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.MinimumSize = new System.Drawing.Size(262, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 42);
            this.panel1.TabIndex = 71;
            // 
            // TTSelectOnOffOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.26F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(262, 42);
            this.Name = "TTSelectOnOffOptionsControl";
            this.Size = new System.Drawing.Size(262, 42);
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorOnOff)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
