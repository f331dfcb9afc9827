namespace Velvivel.IC.RCNet.DosinoSettings {
    partial class Dosino {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panel = new System.Windows.Forms.Panel();
            this.groupBoxValve = new System.Windows.Forms.GroupBox();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblCylinderVolume = new System.Windows.Forms.Label();
            this.cboValveNotOver = new System.Windows.Forms.ComboBox();
            this.cboValveDirection = new System.Windows.Forms.ComboBox();
            this.labelValveNotOver = new System.Windows.Forms.Label();
            this.labelValveRotatingDirection = new System.Windows.Forms.Label();
            this.groupBoxTubingParameters = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelDosingRate = new System.Windows.Forms.Label();
            this.comboBoxTubingPort1 = new System.Windows.Forms.ComboBox();
            this.comboBoxTubingPort2 = new System.Windows.Forms.ComboBox();
            this.comboBoxTubingPort3 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxTubingPort4 = new System.Windows.Forms.ComboBox();
            this.comboBoxDosingRateSpecial = new System.Windows.Forms.ComboBox();
            this.textBoxTubingLength1 = new System.Windows.Forms.TextBox();
            this.textBoxTubingLength2 = new System.Windows.Forms.TextBox();
            this.comboBoxDosingRatePort2 = new System.Windows.Forms.ComboBox();
            this.textBoxTubingLength3 = new System.Windows.Forms.TextBox();
            this.comboBoxDosingRateFill = new System.Windows.Forms.ComboBox();
            this.textBoxTubingLength4 = new System.Windows.Forms.TextBox();
            this.comboBoxDosingRatePort1 = new System.Windows.Forms.ComboBox();
            this.labelTubingLength = new System.Windows.Forms.Label();
            this.labelTubingPort = new System.Windows.Forms.Label();
            this.labelTubingPortSpecial = new System.Windows.Forms.Label();
            this.labelTubingDosingPortFill = new System.Windows.Forms.Label();
            this.labelTubingDosingPort2 = new System.Windows.Forms.Label();
            this.labelTubingDosingPort1 = new System.Windows.Forms.Label();
            this.labelTubingDosingPort = new System.Windows.Forms.Label();
            this.groupBoxPrep = new System.Windows.Forms.GroupBox();
            this.cboDosingPortForPrep = new System.Windows.Forms.ComboBox();
            this.labelPreparationDosingPort = new System.Windows.Forms.Label();
            this.editUndoProvider1 = new Velvivel.IC.RCNet.DosinoSettings.EditUndoProvider(this.components);
            this.panel.SuspendLayout();
            this.groupBoxValve.SuspendLayout();
            this.groupBoxTubingParameters.SuspendLayout();
            this.groupBoxPrep.SuspendLayout();
            this.SuspendLayout();
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.AutoScrollMinSize = new System.Drawing.Size(442, 284);
            this.panel.Controls.Add(this.groupBoxValve);
            this.panel.Controls.Add(this.groupBoxTubingParameters);
            this.panel.Controls.Add(this.groupBoxPrep);
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(442, 284);
            this.panel.TabIndex = 29;
            // 
            // groupBoxValve
            // 
            this.groupBoxValve.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBoxValve.Controls.Add(this.lblSerialNumber);
            this.groupBoxValve.Controls.Add(this.lblCylinderVolume);
            this.groupBoxValve.Controls.Add(this.cboValveNotOver);
            this.groupBoxValve.Controls.Add(this.cboValveDirection);
            this.groupBoxValve.Controls.Add(this.labelValveNotOver);
            this.groupBoxValve.Controls.Add(this.labelValveRotatingDirection);
            this.groupBoxValve.Location = new System.Drawing.Point(3, 209);
            this.groupBoxValve.Name = "groupBoxValve";
            this.groupBoxValve.Size = new System.Drawing.Size(436, 68);
            this.groupBoxValve.TabIndex = 32;
            this.groupBoxValve.TabStop = false;
            this.groupBoxValve.Text = "Valve";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(109, 17);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(49, 13);
            this.lblSerialNumber.TabIndex = 4;
            this.lblSerialNumber.Text = "XXXXXX";
            this.lblSerialNumber.Visible = false;
            // 
            // lblCylinderVolume
            // 
            this.lblCylinderVolume.AutoSize = true;
            this.lblCylinderVolume.Location = new System.Drawing.Point(109, 43);
            this.lblCylinderVolume.Name = "lblCylinderVolume";
            this.lblCylinderVolume.Size = new System.Drawing.Size(21, 13);
            this.lblCylinderVolume.TabIndex = 5;
            this.lblCylinderVolume.Text = "XX";
            this.lblCylinderVolume.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCylinderVolume.Visible = false;
            // 
            // cboValveNotOver
            // 
            this.cboValveNotOver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboValveNotOver.FormattingEnabled = true;
            this.cboValveNotOver.Location = new System.Drawing.Point(177, 38);
            this.cboValveNotOver.Name = "cboValveNotOver";
            this.cboValveNotOver.Size = new System.Drawing.Size(117, 21);
            this.cboValveNotOver.TabIndex = 3;
            // 
            // cboValveDirection
            // 
            this.cboValveDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboValveDirection.FormattingEnabled = true;
            this.cboValveDirection.Location = new System.Drawing.Point(177, 14);
            this.cboValveDirection.Name = "cboValveDirection";
            this.cboValveDirection.Size = new System.Drawing.Size(117, 21);
            this.cboValveDirection.TabIndex = 2;
            // 
            // labelValveNotOver
            // 
            this.labelValveNotOver.AutoSize = true;
            this.labelValveNotOver.Location = new System.Drawing.Point(9, 41);
            this.labelValveNotOver.Name = "labelValveNotOver";
            this.labelValveNotOver.Size = new System.Drawing.Size(50, 13);
            this.labelValveNotOver.TabIndex = 1;
            this.labelValveNotOver.Text = "Not Over";
            // 
            // labelValveRotatingDirection
            // 
            this.labelValveRotatingDirection.AutoSize = true;
            this.labelValveRotatingDirection.Location = new System.Drawing.Point(9, 17);
            this.labelValveRotatingDirection.Name = "labelValveRotatingDirection";
            this.labelValveRotatingDirection.Size = new System.Drawing.Size(92, 13);
            this.labelValveRotatingDirection.TabIndex = 0;
            this.labelValveRotatingDirection.Text = "Rotating Direction";
            // 
            // groupBoxTubingParameters
            // 
            this.groupBoxTubingParameters.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBoxTubingParameters.Controls.Add(this.label15);
            this.groupBoxTubingParameters.Controls.Add(this.label8);
            this.groupBoxTubingParameters.Controls.Add(this.label7);
            this.groupBoxTubingParameters.Controls.Add(this.label6);
            this.groupBoxTubingParameters.Controls.Add(this.label5);
            this.groupBoxTubingParameters.Controls.Add(this.labelDosingRate);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxTubingPort1);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxTubingPort2);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxTubingPort3);
            this.groupBoxTubingParameters.Controls.Add(this.label9);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxTubingPort4);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxDosingRateSpecial);
            this.groupBoxTubingParameters.Controls.Add(this.textBoxTubingLength1);
            this.groupBoxTubingParameters.Controls.Add(this.textBoxTubingLength2);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxDosingRatePort2);
            this.groupBoxTubingParameters.Controls.Add(this.textBoxTubingLength3);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxDosingRateFill);
            this.groupBoxTubingParameters.Controls.Add(this.textBoxTubingLength4);
            this.groupBoxTubingParameters.Controls.Add(this.comboBoxDosingRatePort1);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingLength);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingPort);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingPortSpecial);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingDosingPortFill);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingDosingPort2);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingDosingPort1);
            this.groupBoxTubingParameters.Controls.Add(this.labelTubingDosingPort);
            this.groupBoxTubingParameters.Location = new System.Drawing.Point(3, 2);
            this.groupBoxTubingParameters.Name = "groupBoxTubingParameters";
            this.groupBoxTubingParameters.Size = new System.Drawing.Size(436, 152);
            this.groupBoxTubingParameters.TabIndex = 30;
            this.groupBoxTubingParameters.TabStop = false;
            this.groupBoxTubingParameters.Text = "Tubing Parameters";
            // 
            // label15
            // 
            this.label15.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(233, 123);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(22, 13);
            this.label15.TabIndex = 37;
            this.label15.Text = "2.0";
            // 
            // label8
            // 
            this.label8.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(233, 96);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 13);
            this.label8.TabIndex = 36;
            this.label8.Text = "2.0";
            // 
            // label7
            // 
            this.label7.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(233, 69);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(22, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "2.0";
            // 
            // label6
            // 
            this.label6.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(233, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(22, 13);
            this.label6.TabIndex = 34;
            this.label6.Text = "2.0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(227, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Diameter (mm)";
            // 
            // labelDosingRate
            // 
            this.labelDosingRate.AutoSize = true;
            this.labelDosingRate.Location = new System.Drawing.Point(306, 22);
            this.labelDosingRate.Name = "labelDosingRate";
            this.labelDosingRate.Size = new System.Drawing.Size(106, 13);
            this.labelDosingRate.TabIndex = 27;
            this.labelDosingRate.Text = "Dosing Rate (ml/min)";
            // 
            // comboBoxTubingPort1
            // 
            this.comboBoxTubingPort1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTubingPort1.FormattingEnabled = true;
            this.comboBoxTubingPort1.Location = new System.Drawing.Point(75, 39);
            this.comboBoxTubingPort1.Name = "comboBoxTubingPort1";
            this.comboBoxTubingPort1.Size = new System.Drawing.Size(75, 21);
            this.comboBoxTubingPort1.TabIndex = 0;
            // 
            // comboBoxTubingPort2
            // 
            this.comboBoxTubingPort2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTubingPort2.FormattingEnabled = true;
            this.comboBoxTubingPort2.Location = new System.Drawing.Point(75, 66);
            this.comboBoxTubingPort2.Name = "comboBoxTubingPort2";
            this.comboBoxTubingPort2.Size = new System.Drawing.Size(75, 21);
            this.comboBoxTubingPort2.TabIndex = 3;
            // 
            // comboBoxTubingPort3
            // 
            this.comboBoxTubingPort3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTubingPort3.FormattingEnabled = true;
            this.comboBoxTubingPort3.Location = new System.Drawing.Point(75, 93);
            this.comboBoxTubingPort3.Name = "comboBoxTubingPort3";
            this.comboBoxTubingPort3.Size = new System.Drawing.Size(75, 21);
            this.comboBoxTubingPort3.TabIndex = 6;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(306, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(0, 13);
            this.label9.TabIndex = 15;
            // 
            // comboBoxTubingPort4
            // 
            this.comboBoxTubingPort4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTubingPort4.FormattingEnabled = true;
            this.comboBoxTubingPort4.Location = new System.Drawing.Point(75, 120);
            this.comboBoxTubingPort4.Name = "comboBoxTubingPort4";
            this.comboBoxTubingPort4.Size = new System.Drawing.Size(75, 21);
            this.comboBoxTubingPort4.TabIndex = 9;
            // 
            // comboBoxDosingRateSpecial
            // 
            this.comboBoxDosingRateSpecial.FormattingEnabled = true;
            this.comboBoxDosingRateSpecial.Location = new System.Drawing.Point(309, 120);
            this.comboBoxDosingRateSpecial.Name = "comboBoxDosingRateSpecial";
            this.comboBoxDosingRateSpecial.Size = new System.Drawing.Size(117, 21);
            this.comboBoxDosingRateSpecial.TabIndex = 4;
            // 
            // textBoxTubingLength1
            // 
            this.textBoxTubingLength1.Location = new System.Drawing.Point(164, 39);
            this.textBoxTubingLength1.Name = "textBoxTubingLength1";
            this.textBoxTubingLength1.Size = new System.Drawing.Size(41, 20);
            this.textBoxTubingLength1.TabIndex = 1;
            this.textBoxTubingLength1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxTubingLength2
            // 
            this.textBoxTubingLength2.Location = new System.Drawing.Point(164, 66);
            this.textBoxTubingLength2.Name = "textBoxTubingLength2";
            this.textBoxTubingLength2.Size = new System.Drawing.Size(41, 20);
            this.textBoxTubingLength2.TabIndex = 4;
            this.textBoxTubingLength2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxDosingRatePort2
            // 
            this.comboBoxDosingRatePort2.FormattingEnabled = true;
            this.comboBoxDosingRatePort2.Location = new System.Drawing.Point(309, 66);
            this.comboBoxDosingRatePort2.Name = "comboBoxDosingRatePort2";
            this.comboBoxDosingRatePort2.Size = new System.Drawing.Size(117, 21);
            this.comboBoxDosingRatePort2.TabIndex = 2;
            // 
            // textBoxTubingLength3
            // 
            this.textBoxTubingLength3.Location = new System.Drawing.Point(164, 93);
            this.textBoxTubingLength3.Name = "textBoxTubingLength3";
            this.textBoxTubingLength3.Size = new System.Drawing.Size(41, 20);
            this.textBoxTubingLength3.TabIndex = 7;
            this.textBoxTubingLength3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxDosingRateFill
            // 
            this.comboBoxDosingRateFill.FormattingEnabled = true;
            this.comboBoxDosingRateFill.Location = new System.Drawing.Point(309, 93);
            this.comboBoxDosingRateFill.Name = "comboBoxDosingRateFill";
            this.comboBoxDosingRateFill.Size = new System.Drawing.Size(117, 21);
            this.comboBoxDosingRateFill.TabIndex = 3;
            // 
            // textBoxTubingLength4
            // 
            this.textBoxTubingLength4.Location = new System.Drawing.Point(164, 120);
            this.textBoxTubingLength4.Name = "textBoxTubingLength4";
            this.textBoxTubingLength4.Size = new System.Drawing.Size(41, 20);
            this.textBoxTubingLength4.TabIndex = 10;
            this.textBoxTubingLength4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBoxDosingRatePort1
            // 
            this.comboBoxDosingRatePort1.FormattingEnabled = true;
            this.comboBoxDosingRatePort1.Location = new System.Drawing.Point(309, 39);
            this.comboBoxDosingRatePort1.Name = "comboBoxDosingRatePort1";
            this.comboBoxDosingRatePort1.Size = new System.Drawing.Size(117, 21);
            this.comboBoxDosingRatePort1.TabIndex = 1;
            // 
            // labelTubingLength
            // 
            this.labelTubingLength.AutoSize = true;
            this.labelTubingLength.Location = new System.Drawing.Point(161, 22);
            this.labelTubingLength.Name = "labelTubingLength";
            this.labelTubingLength.Size = new System.Drawing.Size(63, 13);
            this.labelTubingLength.TabIndex = 11;
            this.labelTubingLength.Text = "Length (cm)";
            // 
            // labelTubingPort
            // 
            this.labelTubingPort.AutoSize = true;
            this.labelTubingPort.Location = new System.Drawing.Point(75, 22);
            this.labelTubingPort.Name = "labelTubingPort";
            this.labelTubingPort.Size = new System.Drawing.Size(26, 13);
            this.labelTubingPort.TabIndex = 10;
            this.labelTubingPort.Text = "Port";
            // 
            // labelTubingPortSpecial
            // 
            this.labelTubingPortSpecial.AutoSize = true;
            this.labelTubingPortSpecial.Location = new System.Drawing.Point(8, 120);
            this.labelTubingPortSpecial.Name = "labelTubingPortSpecial";
            this.labelTubingPortSpecial.Size = new System.Drawing.Size(42, 13);
            this.labelTubingPortSpecial.TabIndex = 9;
            this.labelTubingPortSpecial.Text = "Special";
            // 
            // labelTubingDosingPortFill
            // 
            this.labelTubingDosingPortFill.AutoSize = true;
            this.labelTubingDosingPortFill.Location = new System.Drawing.Point(8, 96);
            this.labelTubingDosingPortFill.Name = "labelTubingDosingPortFill";
            this.labelTubingDosingPortFill.Size = new System.Drawing.Size(19, 13);
            this.labelTubingDosingPortFill.TabIndex = 8;
            this.labelTubingDosingPortFill.Text = "Fill";
            // 
            // labelTubingDosingPort2
            // 
            this.labelTubingDosingPort2.AutoSize = true;
            this.labelTubingDosingPort2.Location = new System.Drawing.Point(8, 66);
            this.labelTubingDosingPort2.Name = "labelTubingDosingPort2";
            this.labelTubingDosingPort2.Size = new System.Drawing.Size(13, 13);
            this.labelTubingDosingPort2.TabIndex = 7;
            this.labelTubingDosingPort2.Text = "2";
            // 
            // labelTubingDosingPort1
            // 
            this.labelTubingDosingPort1.AutoSize = true;
            this.labelTubingDosingPort1.Location = new System.Drawing.Point(8, 41);
            this.labelTubingDosingPort1.Name = "labelTubingDosingPort1";
            this.labelTubingDosingPort1.Size = new System.Drawing.Size(13, 13);
            this.labelTubingDosingPort1.TabIndex = 6;
            this.labelTubingDosingPort1.Text = "1";
            // 
            // labelTubingDosingPort
            // 
            this.labelTubingDosingPort.AutoSize = true;
            this.labelTubingDosingPort.Location = new System.Drawing.Point(8, 22);
            this.labelTubingDosingPort.Name = "labelTubingDosingPort";
            this.labelTubingDosingPort.Size = new System.Drawing.Size(61, 13);
            this.labelTubingDosingPort.TabIndex = 0;
            this.labelTubingDosingPort.Text = "Dosing port";
            // 
            // groupBoxPrep
            // 
            this.groupBoxPrep.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBoxPrep.Controls.Add(this.cboDosingPortForPrep);
            this.groupBoxPrep.Controls.Add(this.labelPreparationDosingPort);
            this.groupBoxPrep.Location = new System.Drawing.Point(4, 157);
            this.groupBoxPrep.Name = "groupBoxPrep";
            this.groupBoxPrep.Size = new System.Drawing.Size(435, 51);
            this.groupBoxPrep.TabIndex = 31;
            this.groupBoxPrep.TabStop = false;
            this.groupBoxPrep.Text = "Preparation Parameters";
            // 
            // cboDosingPortForPrep
            // 
            this.cboDosingPortForPrep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDosingPortForPrep.Enabled = false;
            this.cboDosingPortForPrep.FormattingEnabled = true;
            this.cboDosingPortForPrep.Location = new System.Drawing.Point(177, 20);
            this.cboDosingPortForPrep.Name = "cboDosingPortForPrep";
            this.cboDosingPortForPrep.Size = new System.Drawing.Size(117, 21);
            this.cboDosingPortForPrep.TabIndex = 0;
            // 
            // labelPreparationDosingPort
            // 
            this.labelPreparationDosingPort.AutoSize = true;
            this.labelPreparationDosingPort.Location = new System.Drawing.Point(6, 23);
            this.labelPreparationDosingPort.Name = "labelPreparationDosingPort";
            this.labelPreparationDosingPort.Size = new System.Drawing.Size(151, 13);
            this.labelPreparationDosingPort.TabIndex = 5;
            this.labelPreparationDosingPort.Text = "Dosing Port for Prepare/Empty";
            // 
            // Dosino
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(442, 284);
            this.Controls.Add(this.panel);
            this.Name = "Dosino";
            this.Size = new System.Drawing.Size(442, 284);
            this.panel.ResumeLayout(false);
            this.groupBoxValve.ResumeLayout(false);
            this.groupBoxValve.PerformLayout();
            this.groupBoxTubingParameters.ResumeLayout(false);
            this.groupBoxTubingParameters.PerformLayout();
            this.groupBoxPrep.ResumeLayout(false);
            this.groupBoxPrep.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private EditUndoProvider editUndoProvider1;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.GroupBox groupBoxValve;
        private System.Windows.Forms.ComboBox cboValveNotOver;
        private System.Windows.Forms.ComboBox cboValveDirection;
        private System.Windows.Forms.Label labelValveNotOver;
        private System.Windows.Forms.Label labelValveRotatingDirection;
        private System.Windows.Forms.GroupBox groupBoxTubingParameters;
        private System.Windows.Forms.ComboBox comboBoxTubingPort1;
        private System.Windows.Forms.ComboBox comboBoxTubingPort2;
        private System.Windows.Forms.ComboBox comboBoxTubingPort3;
        private System.Windows.Forms.ComboBox comboBoxTubingPort4;
        private System.Windows.Forms.TextBox textBoxTubingLength1;
        private System.Windows.Forms.TextBox textBoxTubingLength2;
        private System.Windows.Forms.TextBox textBoxTubingLength3;
        private System.Windows.Forms.TextBox textBoxTubingLength4;
        private System.Windows.Forms.Label labelTubingLength;
        private System.Windows.Forms.Label labelTubingPort;
        private System.Windows.Forms.Label labelTubingPortSpecial;
        private System.Windows.Forms.Label labelTubingDosingPortFill;
        private System.Windows.Forms.Label labelTubingDosingPort2;
        private System.Windows.Forms.Label labelTubingDosingPort1;
        private System.Windows.Forms.Label labelTubingDosingPort;
        private System.Windows.Forms.GroupBox groupBoxPrep;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxDosingRateSpecial;
        private System.Windows.Forms.ComboBox comboBoxDosingRatePort2;
        private System.Windows.Forms.ComboBox comboBoxDosingRateFill;
        private System.Windows.Forms.ComboBox comboBoxDosingRatePort1;
        private System.Windows.Forms.ComboBox cboDosingPortForPrep;
        private System.Windows.Forms.Label labelPreparationDosingPort;
        private System.Windows.Forms.Label labelDosingRate;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblCylinderVolume;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
    }
}
