using System.Windows.Forms;

using Agilent.RapidControl.UI.AutoConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Properties;
using System.ComponentModel;
using System.Drawing;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Provides UIs for AutoConfiguration
    /// </summary>
    public class AutoConfigUI : UserControl, IRCUIAutoConfig
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelScan;
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoConfigUI"/> class.
        /// </summary>
        public AutoConfigUI()
        {

            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            // Called before InitializeComponent so the controls it creates are drawn with visual
            // styles.
            Application.EnableVisualStyles();
            this.InitializeComponent();
        }

        /// <summary>
        /// This is called to get autoconfiguration information to save to SetAutoConfigInfo, which is done after validation.
        /// </summary>
        /// <param name="xmlAutoConfigInfo">
        /// Auto configuration information from the UI, so that SetAutoConfigInfo() gets this information from RapidControl.
        /// </param>
        public void GetAutoConfigInfo(out string xmlAutoConfigInfo)
        {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            // Serializes fresh default settings. Nothing is read from the panel, which holds only
            // a label.
            SerializableHelper.GetXml(new AutoConfigSettings(), out xmlAutoConfigInfo);
        }

        /// <summary>
        /// Called to validate the information entered by the user when autoconfiguring.
        /// </summary>
        /// <returns>Whether or not the entered information was valid.</returns>
        public bool ValidateAutoConfigInfo()
        {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            // The panel takes no user input, so there is nothing to reject here.
            return true;
        }

        /// <summary>
        /// Gets the connection information from the UI.
        /// </summary>
        /// <param name="connectionInfo">Connection information that the autoconfig UI sends back to RapidControl.</param>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            AutoConfigSettings autoConfigSettings = new AutoConfigSettings();
            // The connection is built from default settings with only the address set. Nothing
            // comes from the panel.
            autoConfigSettings.ConnectionInfo.Address = "";
            connectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);
        }

        /// <summary>
        /// Show the Help for this Autoconfig instance.
        /// </summary>
        public void ShowHelp()
        {
            Debug.Log(Debug.LogLevel.Debug, string.Empty);
            // The help text comes from the resource file rather than a literal in code.
            MessageBox.Show(Resource.AutoConfigUI_ShowHelp_Show_help_for_this_interface_here);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal. base.Dispose runs in both
            // cases, so the control's own resources are always released.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelScan = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelScan
            // 
            this.labelScan.AutoSize = true;
            this.labelScan.Location = new System.Drawing.Point(32, 19);
            this.labelScan.Name = "labelScan";
            this.labelScan.Size = new System.Drawing.Size(150, 13);
            this.labelScan.TabIndex = 1;
            this.labelScan.Text = "Discover Velvivel Instruments";
            // 
            // AutoConfigUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelScan);
            this.Name = "AutoConfigUI";
            this.Size = new System.Drawing.Size(214, 51);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
