namespace Velvivel.IC.RCNet.EluentPM
{
    partial class ConfigUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigUI));
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            this.panelDummy = new System.Windows.Forms.Panel();
            this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxSensor = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelMSB = new System.Windows.Forms.Label();
            this.labelMode = new System.Windows.Forms.Label();
            this.labelRodLength = new System.Windows.Forms.Label();
            this.comboBoxMode4 = new System.Windows.Forms.ComboBox();
            this.comboBoxMode3 = new System.Windows.Forms.ComboBox();
            this.comboBoxMode1 = new System.Windows.Forms.ComboBox();
            this.comboBoxMode2 = new System.Windows.Forms.ComboBox();
            this.comboBoxMSB4 = new System.Windows.Forms.ComboBox();
            this.comboBoxMSB3 = new System.Windows.Forms.ComboBox();
            this.comboBoxMSB1 = new System.Windows.Forms.ComboBox();
            this.comboBoxMSB2 = new System.Windows.Forms.ComboBox();
            this.buttonConfigureMSB4 = new System.Windows.Forms.Button();
            this.comboBoxRodLength4 = new System.Windows.Forms.ComboBox();
            this.labelSensor4 = new System.Windows.Forms.Label();
            this.buttonConfigureMSB3 = new System.Windows.Forms.Button();
            this.comboBoxRodLength3 = new System.Windows.Forms.ComboBox();
            this.labelSensor3 = new System.Windows.Forms.Label();
            this.buttonConfigureMSB2 = new System.Windows.Forms.Button();
            this.comboBoxRodLength1 = new System.Windows.Forms.ComboBox();
            this.comboBoxRodLength2 = new System.Windows.Forms.ComboBox();
            this.labelSensor1 = new System.Windows.Forms.Label();
            this.labelSensor2 = new System.Windows.Forms.Label();
            this.buttonConfigureMSB1 = new System.Windows.Forms.Button();
            this.ultraGroupBoxCommunication = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelType = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.comboBoxInstruments = new System.Windows.Forms.ComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelSerial = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.panelDummy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSensor)).BeginInit();
            this.ultraGroupBoxSensor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).BeginInit();
            this.ultraGroupBoxCommunication.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDummy
            // 
            this.panelDummy.Controls.Add(this.ultraGroupBoxOptions);
            this.panelDummy.Controls.Add(this.ultraGroupBoxCommunication);
            resources.ApplyResources(this.panelDummy, "panelDummy");
            this.panelDummy.Name = "panelDummy";
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBoxSensor);
            resources.ApplyResources(this.ultraGroupBoxOptions, "ultraGroupBoxOptions");
            appearance57.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance57.FontData.Name = resources.GetString("resource.Name");
            appearance57.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
            this.ultraGroupBoxOptions.HeaderAppearance = appearance57;
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            // 
            // ultraGroupBoxSensor
            // 
            this.ultraGroupBoxSensor.Controls.Add(this.labelMSB);
            this.ultraGroupBoxSensor.Controls.Add(this.labelMode);
            this.ultraGroupBoxSensor.Controls.Add(this.labelRodLength);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMode4);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMode3);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMode1);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMode2);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMSB4);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMSB3);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMSB1);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxMSB2);
            this.ultraGroupBoxSensor.Controls.Add(this.buttonConfigureMSB4);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxRodLength4);
            this.ultraGroupBoxSensor.Controls.Add(this.labelSensor4);
            this.ultraGroupBoxSensor.Controls.Add(this.buttonConfigureMSB3);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxRodLength3);
            this.ultraGroupBoxSensor.Controls.Add(this.labelSensor3);
            this.ultraGroupBoxSensor.Controls.Add(this.buttonConfigureMSB2);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxRodLength1);
            this.ultraGroupBoxSensor.Controls.Add(this.comboBoxRodLength2);
            this.ultraGroupBoxSensor.Controls.Add(this.labelSensor1);
            this.ultraGroupBoxSensor.Controls.Add(this.labelSensor2);
            this.ultraGroupBoxSensor.Controls.Add(this.buttonConfigureMSB1);
            resources.ApplyResources(this.ultraGroupBoxSensor, "ultraGroupBoxSensor");
            appearance58.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            this.ultraGroupBoxSensor.HeaderAppearance = appearance58;
            this.ultraGroupBoxSensor.Name = "ultraGroupBoxSensor";
            // 
            // labelMSB
            // 
            resources.ApplyResources(this.labelMSB, "labelMSB");
            this.labelMSB.Name = "labelMSB";
            // 
            // labelMode
            // 
            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.Name = "labelMode";
            // 
            // labelRodLength
            // 
            resources.ApplyResources(this.labelRodLength, "labelRodLength");
            this.labelRodLength.Name = "labelRodLength";
            // 
            // comboBoxMode4
            // 
            this.comboBoxMode4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMode4, "comboBoxMode4");
            this.comboBoxMode4.FormattingEnabled = true;
            this.comboBoxMode4.Name = "comboBoxMode4";
            // 
            // comboBoxMode3
            // 
            this.comboBoxMode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMode3, "comboBoxMode3");
            this.comboBoxMode3.FormattingEnabled = true;
            this.comboBoxMode3.Name = "comboBoxMode3";
            // 
            // comboBoxMode1
            // 
            this.comboBoxMode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMode1, "comboBoxMode1");
            this.comboBoxMode1.FormattingEnabled = true;
            this.comboBoxMode1.Name = "comboBoxMode1";
            // 
            // comboBoxMode2
            // 
            this.comboBoxMode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMode2, "comboBoxMode2");
            this.comboBoxMode2.FormattingEnabled = true;
            this.comboBoxMode2.Name = "comboBoxMode2";
            // 
            // comboBoxMSB4
            // 
            this.comboBoxMSB4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMSB4, "comboBoxMSB4");
            this.comboBoxMSB4.FormattingEnabled = true;
            this.comboBoxMSB4.Name = "comboBoxMSB4";
            this.comboBoxMSB4.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb4_SelectedIndexChanged);
            // 
            // comboBoxMSB3
            // 
            this.comboBoxMSB3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMSB3, "comboBoxMSB3");
            this.comboBoxMSB3.FormattingEnabled = true;
            this.comboBoxMSB3.Name = "comboBoxMSB3";
            this.comboBoxMSB3.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb3_SelectedIndexChanged);
            // 
            // comboBoxMSB1
            // 
            this.comboBoxMSB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMSB1, "comboBoxMSB1");
            this.comboBoxMSB1.FormattingEnabled = true;
            this.comboBoxMSB1.Name = "comboBoxMSB1";
            this.comboBoxMSB1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb1_SelectedIndexChanged);
            // 
            // comboBoxMSB2
            // 
            this.comboBoxMSB2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxMSB2, "comboBoxMSB2");
            this.comboBoxMSB2.FormattingEnabled = true;
            this.comboBoxMSB2.Name = "comboBoxMSB2";
            this.comboBoxMSB2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMsb2_SelectedIndexChanged);
            // 
            // buttonConfigureMSB4
            // 
            resources.ApplyResources(this.buttonConfigureMSB4, "buttonConfigureMSB4");
            this.buttonConfigureMSB4.Name = "buttonConfigureMSB4";
            this.buttonConfigureMSB4.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB4.Click += new System.EventHandler(this.ButtonConfigureMSB4_Click);
            // 
            // comboBoxRodLength4
            // 
            this.comboBoxRodLength4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodLength4.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRodLength4, "comboBoxRodLength4");
            this.comboBoxRodLength4.Name = "comboBoxRodLength4";
            this.comboBoxRodLength4.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRodLength4_SelectedIndexChanged);
            // 
            // labelSensor4
            // 
            resources.ApplyResources(this.labelSensor4, "labelSensor4");
            this.labelSensor4.Name = "labelSensor4";
            // 
            // buttonConfigureMSB3
            // 
            resources.ApplyResources(this.buttonConfigureMSB3, "buttonConfigureMSB3");
            this.buttonConfigureMSB3.Name = "buttonConfigureMSB3";
            this.buttonConfigureMSB3.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB3.Click += new System.EventHandler(this.ButtonConfigureMSB3_Click);
            // 
            // comboBoxRodLength3
            // 
            this.comboBoxRodLength3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodLength3.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRodLength3, "comboBoxRodLength3");
            this.comboBoxRodLength3.Name = "comboBoxRodLength3";
            this.comboBoxRodLength3.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRodLength3_SelectedIndexChanged);
            // 
            // labelSensor3
            // 
            resources.ApplyResources(this.labelSensor3, "labelSensor3");
            this.labelSensor3.Name = "labelSensor3";
            // 
            // buttonConfigureMSB2
            // 
            resources.ApplyResources(this.buttonConfigureMSB2, "buttonConfigureMSB2");
            this.buttonConfigureMSB2.Name = "buttonConfigureMSB2";
            this.buttonConfigureMSB2.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB2.Click += new System.EventHandler(this.ButtonConfigureMSB2_Click);
            // 
            // comboBoxRodLength1
            // 
            this.comboBoxRodLength1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodLength1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRodLength1, "comboBoxRodLength1");
            this.comboBoxRodLength1.Name = "comboBoxRodLength1";
            this.comboBoxRodLength1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRodLength1_SelectedIndexChanged);
            // 
            // comboBoxRodLength2
            // 
            this.comboBoxRodLength2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodLength2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRodLength2, "comboBoxRodLength2");
            this.comboBoxRodLength2.Name = "comboBoxRodLength2";
            this.comboBoxRodLength2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRodLength2_SelectedIndexChanged);
            // 
            // labelSensor1
            // 
            resources.ApplyResources(this.labelSensor1, "labelSensor1");
            this.labelSensor1.Name = "labelSensor1";
            // 
            // labelSensor2
            // 
            resources.ApplyResources(this.labelSensor2, "labelSensor2");
            this.labelSensor2.Name = "labelSensor2";
            // 
            // buttonConfigureMSB1
            // 
            resources.ApplyResources(this.buttonConfigureMSB1, "buttonConfigureMSB1");
            this.buttonConfigureMSB1.Name = "buttonConfigureMSB1";
            this.buttonConfigureMSB1.UseVisualStyleBackColor = true;
            this.buttonConfigureMSB1.Click += new System.EventHandler(this.ButtonConfigureMSB1_Click);
            // 
            // ultraGroupBoxCommunication
            // 
            this.ultraGroupBoxCommunication.ContentPadding.Bottom = 2;
            this.ultraGroupBoxCommunication.ContentPadding.Left = 4;
            this.ultraGroupBoxCommunication.ContentPadding.Right = 4;
            this.ultraGroupBoxCommunication.ContentPadding.Top = 2;
            this.ultraGroupBoxCommunication.Controls.Add(this.labelType);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxSerialNumber);
            this.ultraGroupBoxCommunication.Controls.Add(this.comboBoxInstruments);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelName);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelSerial);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxName);
            resources.ApplyResources(this.ultraGroupBoxCommunication, "ultraGroupBoxCommunication");
            appearance59.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(229)))));
            appearance59.FontData.Name = resources.GetString("resource.Name1");
            appearance59.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
            this.ultraGroupBoxCommunication.HeaderAppearance = appearance59;
            this.ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // textBoxSerialNumber
            // 
            resources.ApplyResources(this.textBoxSerialNumber, "textBoxSerialNumber");
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.TextChanged += new System.EventHandler(this.TextBoxSerialNumber_TextChanged);
            this.textBoxSerialNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxSerialNumber_KeyPress);
            // 
            // comboBoxInstruments
            // 
            this.comboBoxInstruments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInstruments.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxInstruments, "comboBoxInstruments");
            this.comboBoxInstruments.Name = "comboBoxInstruments";
            this.comboBoxInstruments.SelectedIndexChanged += new System.EventHandler(this.ComboBoxInstruments_SelectedIndexChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelSerial
            // 
            resources.ApplyResources(this.labelSerial, "labelSerial");
            this.labelSerial.Name = "labelSerial";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // ConfigUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelDummy);
            this.Name = "ConfigUI";
            this.Load += new System.EventHandler(this.ConfigUI_Load);
            this.panelDummy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSensor)).EndInit();
            this.ultraGroupBoxSensor.ResumeLayout(false);
            this.ultraGroupBoxSensor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxCommunication)).EndInit();
            this.ultraGroupBoxCommunication.ResumeLayout(false);
            this.ultraGroupBoxCommunication.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        // Dummy panel to allow the context menu strip to be displayed on the config UI
        private System.Windows.Forms.Panel panelDummy;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxSensor;
        private System.Windows.Forms.Button buttonConfigureMSB2;
        private System.Windows.Forms.ComboBox comboBoxRodLength1;
        private System.Windows.Forms.ComboBox comboBoxRodLength2;
        private System.Windows.Forms.Label labelSensor1;
        private System.Windows.Forms.Label labelSensor2;
        private System.Windows.Forms.Button buttonConfigureMSB1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxCommunication;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.ComboBox comboBoxInstruments;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelSerial;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonConfigureMSB3;
        private System.Windows.Forms.ComboBox comboBoxRodLength3;
        private System.Windows.Forms.Label labelSensor3;
        private System.Windows.Forms.Label labelMSB;
        private System.Windows.Forms.Label labelMode;
        private System.Windows.Forms.Label labelRodLength;
        private System.Windows.Forms.ComboBox comboBoxMode4;
        private System.Windows.Forms.ComboBox comboBoxMode3;
        private System.Windows.Forms.ComboBox comboBoxMode1;
        private System.Windows.Forms.ComboBox comboBoxMode2;
        private System.Windows.Forms.ComboBox comboBoxMSB4;
        private System.Windows.Forms.ComboBox comboBoxMSB3;
        private System.Windows.Forms.ComboBox comboBoxMSB1;
        private System.Windows.Forms.ComboBox comboBoxMSB2;
        private System.Windows.Forms.Button buttonConfigureMSB4;
        private System.Windows.Forms.ComboBox comboBoxRodLength4;
        private System.Windows.Forms.Label labelSensor4;
    }
}
