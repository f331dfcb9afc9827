namespace Velvivel.IC.RCNet.Flamingo
{
    using System.Windows.Forms;

    using Infragistics.Win.Misc;

    partial class ConfigUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TextBox textBoxSerialNumber;
        private Label labelSerial;
        private ComboBox comboBoxMSB1;
        private Label labelMSB1;
        private Button buttonConfigureMSB2;
        private ComboBox comboBoxMSB2;
        private Label labelMSB2;
        private Button buttonConfigureMSB1;
        private Label labelType;
        private ComboBox comboBoxInstruments;
        private Label labelName;
        private TextBox textBoxName;
        private Button buttonConfigureMSB3;
        private ComboBox comboBoxMSB3;
        private Label labelMSB3;
        private CheckBox checkBoxStirrer;
        private ComboBox comboBoxRack;
        private Label labelRack;
        private UltraGroupBox ultraGroupBoxCommunication;
        private UltraGroupBox ultraGroupBoxOptions;
        private UltraGroupBox ultraGroupBoxMSB;
        private UltraGroupBox ultraGroupBoxMisc;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.labelSerial = new System.Windows.Forms.Label();
            this.buttonConfigureMSB3 = new System.Windows.Forms.Button();
            this.comboBoxMSB3 = new System.Windows.Forms.ComboBox();
            this.labelMSB3 = new System.Windows.Forms.Label();
            this.buttonConfigureMSB2 = new System.Windows.Forms.Button();
            this.comboBoxMSB2 = new System.Windows.Forms.ComboBox();
            this.labelMSB2 = new System.Windows.Forms.Label();
            this.buttonConfigureMSB1 = new System.Windows.Forms.Button();
            this.comboBoxMSB1 = new System.Windows.Forms.ComboBox();
            this.labelMSB1 = new System.Windows.Forms.Label();
            this.comboBoxRack = new System.Windows.Forms.ComboBox();
            this.labelRack = new System.Windows.Forms.Label();
            this.checkBoxStirrer = new System.Windows.Forms.CheckBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxInstruments = new System.Windows.Forms.ComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.ultraGroupBoxCommunication = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxMisc = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxMSB = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).BeginInit();
            this.ultraGroupBoxCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMisc)).BeginInit();
            this.ultraGroupBoxMisc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSB)).BeginInit();
            this.ultraGroupBoxMSB.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSerialNumber
            // 
            resources.ApplyResources(this.textBoxSerialNumber, "textBoxSerialNumber");
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.TextChanged += new System.EventHandler(this.SettingChanged);
            this.textBoxSerialNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSerialNumber_KeyPress);
            // 
            // labelSerial
            // 
            resources.ApplyResources(this.labelSerial, "labelSerial");
            this.labelSerial.Name = "labelSerial";
            // 
            // buttonConfigureMSB3
            // 
            resources.ApplyResources(this.buttonConfigureMSB3, "buttonConfigureMSB3");
            this.buttonConfigureMSB3.Name = "buttonConfigureMSB3";
            this.buttonConfigureMSB3.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB3.Click += new System.EventHandler(this.buttonConfigureMSB3_Click);
            // 
            // comboBoxMSB3
            // 
            this.comboBoxMSB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMSB3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMSB3, "comboBoxMSB3");
            this.comboBoxMSB3.Name = "comboBoxMSB3";
            // 
            // labelMSB3
            // 
            resources.ApplyResources(this.labelMSB3, "labelMSB3");
            this.labelMSB3.Name = "labelMSB3";
            // 
            // buttonConfigureMSB2
            // 
            resources.ApplyResources(this.buttonConfigureMSB2, "buttonConfigureMSB2");
            this.buttonConfigureMSB2.Name = "buttonConfigureMSB2";
            this.buttonConfigureMSB2.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB2.Click += new System.EventHandler(this.buttonConfigureMSB2_Click);
            // 
            // comboBoxMSB2
            // 
            this.comboBoxMSB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMSB2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMSB2, "comboBoxMSB2");
            this.comboBoxMSB2.Name = "comboBoxMSB2";
            this.comboBoxMSB2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb2SelectedIndexChanged);
            // 
            // labelMSB2
            // 
            resources.ApplyResources(this.labelMSB2, "labelMSB2");
            this.labelMSB2.Name = "labelMSB2";
            // 
            // buttonConfigureMSB1
            // 
            resources.ApplyResources(this.buttonConfigureMSB1, "buttonConfigureMSB1");
            this.buttonConfigureMSB1.Name = "buttonConfigureMSB1";
            this.buttonConfigureMSB1.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB1.Click += new System.EventHandler(this.buttonConfigureMSB1_Click);
            // 
            // comboBoxMSB1
            // 
            this.comboBoxMSB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMSB1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMSB1, "comboBoxMSB1");
            this.comboBoxMSB1.Name = "comboBoxMSB1";
            this.comboBoxMSB1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb1SelectedIndexChanged);
            // 
            // labelMSB1
            // 
            resources.ApplyResources(this.labelMSB1, "labelMSB1");
            this.labelMSB1.Name = "labelMSB1";
            // 
            // comboBoxRack
            // 
            this.comboBoxRack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRack.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRack, "comboBoxRack");
            this.comboBoxRack.Name = "comboBoxRack";
            this.comboBoxRack.SelectedIndexChanged += new System.EventHandler(this.comboBoxRack_SelectedIndexChanged);
            // 
            // labelRack
            // 
            resources.ApplyResources(this.labelRack, "labelRack");
            this.labelRack.Name = "labelRack";
            // 
            // checkBoxStirrer
            // 
            resources.ApplyResources(this.checkBoxStirrer, "checkBoxStirrer");
            this.checkBoxStirrer.Name = "checkBoxStirrer";
            this.checkBoxStirrer.UseVisualStyleBackColor = true;
            this.checkBoxStirrer.CheckedChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // comboBoxInstruments
            // 
            this.comboBoxInstruments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInstruments.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxInstruments, "comboBoxInstruments");
            this.comboBoxInstruments.Name = "comboBoxInstruments";
            this.comboBoxInstruments.SelectedIndexChanged += new System.EventHandler(this.comboBoxInstruments_SelectedIndexChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // ultraGroupBoxCommunication
            // 
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxName);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelName);
            this.ultraGroupBoxCommunication.Controls.Add(this.comboBoxInstruments);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelSerial);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelType);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxSerialNumber);
            resources.ApplyResources(this.ultraGroupBoxCommunication, "ultraGroupBoxCommunication");
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance1.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            ultraGroupBoxCommunication.HeaderAppearance = appearance1;
            this.ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBoxMisc);
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBoxMSB);
            resources.ApplyResources(this.ultraGroupBoxOptions, "ultraGroupBoxOptions");
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance2.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            this.ultraGroupBoxOptions.HeaderAppearance = appearance2;
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            // 
            // ultraGroupBoxMisc
            // 
            this.ultraGroupBoxMisc.Controls.Add(this.comboBoxRack);
            this.ultraGroupBoxMisc.Controls.Add(this.checkBoxStirrer);
            this.ultraGroupBoxMisc.Controls.Add(this.labelRack);
            resources.ApplyResources(this.ultraGroupBoxMisc, "ultraGroupBoxMisc");
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            this.ultraGroupBoxMisc.HeaderAppearance = appearance3;
            this.ultraGroupBoxMisc.Name = "ultraGroupBoxMisc";
            // 
            // ultraGroupBoxMSB
            //
            this.ultraGroupBoxMSB.Controls.Add(this.buttonConfigureMSB3);
            this.ultraGroupBoxMSB.Controls.Add(this.comboBoxMSB1);
            this.ultraGroupBoxMSB.Controls.Add(this.comboBoxMSB3);
            this.ultraGroupBoxMSB.Controls.Add(this.labelMSB1);
            this.ultraGroupBoxMSB.Controls.Add(this.labelMSB3);
            this.ultraGroupBoxMSB.Controls.Add(this.buttonConfigureMSB1);
            this.ultraGroupBoxMSB.Controls.Add(this.buttonConfigureMSB2);
            this.ultraGroupBoxMSB.Controls.Add(this.labelMSB2);
            this.ultraGroupBoxMSB.Controls.Add(this.comboBoxMSB2);
            resources.ApplyResources(this.ultraGroupBoxMSB, "ultraGroupBoxMSB");
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            this.ultraGroupBoxMSB.HeaderAppearance = appearance4;
            this.ultraGroupBoxMSB.Name = "ultraGroupBoxMSB";
            // 
            // ConfigUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ultraGroupBoxOptions);
            this.Controls.Add(this.ultraGroupBoxCommunication);
            this.Name = "ConfigUI";
            this.Load += new System.EventHandler(this.ConfigUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).EndInit();
            this.ultraGroupBoxCommunication.ResumeLayout(false);
            this.ultraGroupBoxCommunication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMisc)).EndInit();
            this.ultraGroupBoxMisc.ResumeLayout(false);
            this.ultraGroupBoxMisc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSB)).EndInit();
            this.ultraGroupBoxMSB.ResumeLayout(false);
            this.ultraGroupBoxMSB.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
