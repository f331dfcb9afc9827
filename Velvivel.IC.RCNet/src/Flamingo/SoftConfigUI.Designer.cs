namespace Velvivel.IC.RCNet.Flamingo {
    using System;
    using Agilent.RapidControl.Types;

    partial class SoftConfigUI {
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
            this.buttonSet = new System.Windows.Forms.Button();
            this.labelDepth = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionDilutionStandard = new System.Windows.Forms.Button();
            this.labelWorkPosition = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionDilutionSpecial = new System.Windows.Forms.Button();
            this.textBoxWorkPosition = new System.Windows.Forms.TextBox();
            this.buttonCopyToExternalPositionRinsingDisposal = new System.Windows.Forms.Button();
            this.labelExternalPositionRinsingRinse = new System.Windows.Forms.Label();
            this.buttonCopyToExternalPositionRinsingRinse = new System.Windows.Forms.Button();
            this.textBoxExternalPositionRinsingRinseDepth = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.labelExternalPositionRinsingDisposal = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionRinsingDisposalDepth = new System.Windows.Forms.TextBox();
            this.textBoxCurrentPositionAngle = new System.Windows.Forms.TextBox();
            this.labelExternalPositionDilutionSpecial = new System.Windows.Forms.Label();
            this.textBoxCurrentPositionDepth = new System.Windows.Forms.TextBox();
            this.textBoxExternalPositionDilutionSpecialDepth = new System.Windows.Forms.TextBox();
            this.labelCurrentPositionDepth = new System.Windows.Forms.Label();
            this.labelExternalPositionDilutionStandard = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionStandardDepth = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ultraGroupBoxLiftPositions = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxExternalPositionRinsingRinseAngle = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionRinsingDisposalAngle = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionSpecialAngle = new System.Windows.Forms.TextBox();
            this.labelAngle = new System.Windows.Forms.Label();
            this.textBoxExternalPositionDilutionStandardAngle = new System.Windows.Forms.TextBox();
            this.labelWorkPositionUnit = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ultraGroupBoxOptions = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLiftPositions)).BeginInit();
            this.ultraGroupBoxLiftPositions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            this.ultraGroupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSet
            // 
            this.buttonSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSet.Location = new System.Drawing.Point(301, 169);
            this.buttonSet.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(60, 22);
            this.buttonSet.TabIndex = 34;
            this.buttonSet.Text = "Move";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // labelDepth
            // 
            this.labelDepth.AutoSize = true;
            this.labelDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDepth.Location = new System.Drawing.Point(141, 25);
            this.labelDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDepth.Name = "labelDepth";
            this.labelDepth.Size = new System.Drawing.Size(36, 13);
            this.labelDepth.TabIndex = 0;
            this.labelDepth.Text = "Depth";
            // 
            // buttonCopyToExternalPositionDilutionStandard
            // 
            this.buttonCopyToExternalPositionDilutionStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionDilutionStandard.Location = new System.Drawing.Point(277, 130);
            this.buttonCopyToExternalPositionDilutionStandard.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionDilutionStandard.Name = "buttonCopyToExternalPositionDilutionStandard";
            this.buttonCopyToExternalPositionDilutionStandard.Size = new System.Drawing.Size(109, 21);
            this.buttonCopyToExternalPositionDilutionStandard.TabIndex = 28;
            this.buttonCopyToExternalPositionDilutionStandard.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionDilutionStandard.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionDilutionStandard.Click += new System.EventHandler(this.buttonCopyToExternalPositionDilutionStandard_Click);
            // 
            // labelWorkPosition
            // 
            this.labelWorkPosition.AutoSize = true;
            this.labelWorkPosition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWorkPosition.Location = new System.Drawing.Point(18, 49);
            this.labelWorkPosition.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWorkPosition.Name = "labelWorkPosition";
            this.labelWorkPosition.Size = new System.Drawing.Size(76, 13);
            this.labelWorkPosition.TabIndex = 2;
            this.labelWorkPosition.Text = "Work Position:";
            // 
            // buttonCopyToExternalPositionDilutionSpecial
            // 
            this.buttonCopyToExternalPositionDilutionSpecial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionDilutionSpecial.Location = new System.Drawing.Point(277, 109);
            this.buttonCopyToExternalPositionDilutionSpecial.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionDilutionSpecial.Name = "buttonCopyToExternalPositionDilutionSpecial";
            this.buttonCopyToExternalPositionDilutionSpecial.Size = new System.Drawing.Size(109, 21);
            this.buttonCopyToExternalPositionDilutionSpecial.TabIndex = 22;
            this.buttonCopyToExternalPositionDilutionSpecial.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionDilutionSpecial.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionDilutionSpecial.Click += new System.EventHandler(this.buttonCopyToExternalPositionDilutionSpecial_Click);
            // 
            // textBoxWorkPosition
            // 
            this.textBoxWorkPosition.Location = new System.Drawing.Point(144, 46);
            this.textBoxWorkPosition.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxWorkPosition.Name = "textBoxWorkPosition";
            this.textBoxWorkPosition.Size = new System.Drawing.Size(38, 20);
            this.textBoxWorkPosition.TabIndex = 3;
            this.textBoxWorkPosition.Text = "123";
            this.textBoxWorkPosition.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // buttonCopyToExternalPositionRinsingDisposal
            // 
            this.buttonCopyToExternalPositionRinsingDisposal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionRinsingDisposal.Location = new System.Drawing.Point(277, 88);
            this.buttonCopyToExternalPositionRinsingDisposal.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionRinsingDisposal.Name = "buttonCopyToExternalPositionRinsingDisposal";
            this.buttonCopyToExternalPositionRinsingDisposal.Size = new System.Drawing.Size(109, 21);
            this.buttonCopyToExternalPositionRinsingDisposal.TabIndex = 16;
            this.buttonCopyToExternalPositionRinsingDisposal.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionRinsingDisposal.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionRinsingDisposal.Click += new System.EventHandler(this.buttonCopyToExternalPositionRinsingDisposal_Click);
            // 
            // labelExternalPositionRinsingRinse
            // 
            this.labelExternalPositionRinsingRinse.AutoSize = true;
            this.labelExternalPositionRinsingRinse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionRinsingRinse.Location = new System.Drawing.Point(18, 70);
            this.labelExternalPositionRinsingRinse.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionRinsingRinse.Name = "labelExternalPositionRinsingRinse";
            this.labelExternalPositionRinsingRinse.Size = new System.Drawing.Size(101, 13);
            this.labelExternalPositionRinsingRinse.TabIndex = 5;
            this.labelExternalPositionRinsingRinse.Text = "Rinsing unit - Rinse:";
            // 
            // buttonCopyToExternalPositionRinsingRinse
            // 
            this.buttonCopyToExternalPositionRinsingRinse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCopyToExternalPositionRinsingRinse.Location = new System.Drawing.Point(277, 67);
            this.buttonCopyToExternalPositionRinsingRinse.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopyToExternalPositionRinsingRinse.Name = "buttonCopyToExternalPositionRinsingRinse";
            this.buttonCopyToExternalPositionRinsingRinse.Size = new System.Drawing.Size(109, 21);
            this.buttonCopyToExternalPositionRinsingRinse.TabIndex = 10;
            this.buttonCopyToExternalPositionRinsingRinse.Text = "Assign from Manual";
            this.buttonCopyToExternalPositionRinsingRinse.UseVisualStyleBackColor = true;
            this.buttonCopyToExternalPositionRinsingRinse.Click += new System.EventHandler(this.buttonCopyToExternalPositionRinsingRinse_Click);
            // 
            // textBoxExternalPositionRinsingRinseDepth
            // 
            this.textBoxExternalPositionRinsingRinseDepth.Location = new System.Drawing.Point(144, 67);
            this.textBoxExternalPositionRinsingRinseDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingRinseDepth.Name = "textBoxExternalPositionRinsingRinseDepth";
            this.textBoxExternalPositionRinsingRinseDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingRinseDepth.TabIndex = 6;
            this.textBoxExternalPositionRinsingRinseDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(264, 172);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "°";
            // 
            // labelExternalPositionRinsingDisposal
            // 
            this.labelExternalPositionRinsingDisposal.AutoSize = true;
            this.labelExternalPositionRinsingDisposal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionRinsingDisposal.Location = new System.Drawing.Point(18, 91);
            this.labelExternalPositionRinsingDisposal.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionRinsingDisposal.Name = "labelExternalPositionRinsingDisposal";
            this.labelExternalPositionRinsingDisposal.Size = new System.Drawing.Size(114, 13);
            this.labelExternalPositionRinsingDisposal.TabIndex = 11;
            this.labelExternalPositionRinsingDisposal.Text = "Rinsing unit - Disposal:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(185, 172);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 13);
            this.label10.TabIndex = 31;
            this.label10.Text = "mm";
            // 
            // textBoxExternalPositionRinsingDisposalDepth
            // 
            this.textBoxExternalPositionRinsingDisposalDepth.Location = new System.Drawing.Point(144, 88);
            this.textBoxExternalPositionRinsingDisposalDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingDisposalDepth.Name = "textBoxExternalPositionRinsingDisposalDepth";
            this.textBoxExternalPositionRinsingDisposalDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingDisposalDepth.TabIndex = 12;
            this.textBoxExternalPositionRinsingDisposalDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // textBoxCurrentPositionAngle
            // 
            this.textBoxCurrentPositionAngle.Location = new System.Drawing.Point(223, 170);
            this.textBoxCurrentPositionAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCurrentPositionAngle.Name = "textBoxCurrentPositionAngle";
            this.textBoxCurrentPositionAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxCurrentPositionAngle.TabIndex = 32;
            this.textBoxCurrentPositionAngle.Text = "60";
            // 
            // labelExternalPositionDilutionSpecial
            // 
            this.labelExternalPositionDilutionSpecial.AutoSize = true;
            this.labelExternalPositionDilutionSpecial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionDilutionSpecial.Location = new System.Drawing.Point(18, 112);
            this.labelExternalPositionDilutionSpecial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionDilutionSpecial.Name = "labelExternalPositionDilutionSpecial";
            this.labelExternalPositionDilutionSpecial.Size = new System.Drawing.Size(109, 13);
            this.labelExternalPositionDilutionSpecial.TabIndex = 17;
            this.labelExternalPositionDilutionSpecial.Text = "Dilution unit - Special:";
            // 
            // textBoxCurrentPositionDepth
            // 
            this.textBoxCurrentPositionDepth.Location = new System.Drawing.Point(144, 170);
            this.textBoxCurrentPositionDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCurrentPositionDepth.Name = "textBoxCurrentPositionDepth";
            this.textBoxCurrentPositionDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxCurrentPositionDepth.TabIndex = 30;
            this.textBoxCurrentPositionDepth.Text = "0";
            // 
            // textBoxExternalPositionDilutionSpecialDepth
            // 
            this.textBoxExternalPositionDilutionSpecialDepth.Location = new System.Drawing.Point(144, 109);
            this.textBoxExternalPositionDilutionSpecialDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionSpecialDepth.Name = "textBoxExternalPositionDilutionSpecialDepth";
            this.textBoxExternalPositionDilutionSpecialDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionSpecialDepth.TabIndex = 18;
            this.textBoxExternalPositionDilutionSpecialDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelCurrentPositionDepth
            // 
            this.labelCurrentPositionDepth.AutoSize = true;
            this.labelCurrentPositionDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrentPositionDepth.Location = new System.Drawing.Point(18, 172);
            this.labelCurrentPositionDepth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCurrentPositionDepth.Name = "labelCurrentPositionDepth";
            this.labelCurrentPositionDepth.Size = new System.Drawing.Size(81, 13);
            this.labelCurrentPositionDepth.TabIndex = 29;
            this.labelCurrentPositionDepth.Text = "Manual Control:";
            // 
            // labelExternalPositionDilutionStandard
            // 
            this.labelExternalPositionDilutionStandard.AutoSize = true;
            this.labelExternalPositionDilutionStandard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelExternalPositionDilutionStandard.Location = new System.Drawing.Point(18, 133);
            this.labelExternalPositionDilutionStandard.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelExternalPositionDilutionStandard.Name = "labelExternalPositionDilutionStandard";
            this.labelExternalPositionDilutionStandard.Size = new System.Drawing.Size(117, 13);
            this.labelExternalPositionDilutionStandard.TabIndex = 23;
            this.labelExternalPositionDilutionStandard.Text = "Dilution unit - Standard:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(265, 133);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(11, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "°";
            // 
            // textBoxExternalPositionDilutionStandardDepth
            // 
            this.textBoxExternalPositionDilutionStandardDepth.Location = new System.Drawing.Point(144, 130);
            this.textBoxExternalPositionDilutionStandardDepth.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionStandardDepth.Name = "textBoxExternalPositionDilutionStandardDepth";
            this.textBoxExternalPositionDilutionStandardDepth.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionStandardDepth.TabIndex = 24;
            this.textBoxExternalPositionDilutionStandardDepth.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(265, 112);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "°";
            // 
            // ultraGroupBoxLiftPositions
            // 
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonSet);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionDilutionStandard);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelWorkPosition);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionDilutionSpecial);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxWorkPosition);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionRinsingDisposal);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionRinsingRinse);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.buttonCopyToExternalPositionRinsingRinse);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingRinseDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label9);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionRinsingDisposal);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label10);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingDisposalDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxCurrentPositionAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionDilutionSpecial);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxCurrentPositionDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionSpecialDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelCurrentPositionDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelExternalPositionDilutionStandard);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label8);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionStandardDepth);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label7);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingRinseAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label6);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionRinsingDisposalAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label5);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionSpecialAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.textBoxExternalPositionDilutionStandardAngle);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.labelWorkPositionUnit);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label4);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label1);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label3);
            this.ultraGroupBoxLiftPositions.Controls.Add(this.label2);
            this.ultraGroupBoxLiftPositions.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGroupBoxLiftPositions.Location = new System.Drawing.Point(7, 18);
            this.ultraGroupBoxLiftPositions.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxLiftPositions.Name = "ultraGroupBoxLiftPositions";
            this.ultraGroupBoxLiftPositions.Size = new System.Drawing.Size(399, 203);
            this.ultraGroupBoxLiftPositions.TabIndex = 2;
            this.ultraGroupBoxLiftPositions.Text = "Lift Positions";
            // 
            // textBoxExternalPositionRinsingRinseAngle
            // 
            this.textBoxExternalPositionRinsingRinseAngle.Location = new System.Drawing.Point(223, 67);
            this.textBoxExternalPositionRinsingRinseAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingRinseAngle.Name = "textBoxExternalPositionRinsingRinseAngle";
            this.textBoxExternalPositionRinsingRinseAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingRinseAngle.TabIndex = 8;
            this.textBoxExternalPositionRinsingRinseAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(265, 91);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "°";
            // 
            // textBoxExternalPositionRinsingDisposalAngle
            // 
            this.textBoxExternalPositionRinsingDisposalAngle.Location = new System.Drawing.Point(223, 88);
            this.textBoxExternalPositionRinsingDisposalAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionRinsingDisposalAngle.Name = "textBoxExternalPositionRinsingDisposalAngle";
            this.textBoxExternalPositionRinsingDisposalAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionRinsingDisposalAngle.TabIndex = 14;
            this.textBoxExternalPositionRinsingDisposalAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(265, 70);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "°";
            // 
            // textBoxExternalPositionDilutionSpecialAngle
            // 
            this.textBoxExternalPositionDilutionSpecialAngle.Location = new System.Drawing.Point(223, 109);
            this.textBoxExternalPositionDilutionSpecialAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionSpecialAngle.Name = "textBoxExternalPositionDilutionSpecialAngle";
            this.textBoxExternalPositionDilutionSpecialAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionSpecialAngle.TabIndex = 20;
            this.textBoxExternalPositionDilutionSpecialAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelAngle
            // 
            this.labelAngle.AutoSize = true;
            this.labelAngle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAngle.Location = new System.Drawing.Point(221, 25);
            this.labelAngle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(34, 13);
            this.labelAngle.TabIndex = 1;
            this.labelAngle.Text = "Angle";
            // 
            // textBoxExternalPositionDilutionStandardAngle
            // 
            this.textBoxExternalPositionDilutionStandardAngle.Location = new System.Drawing.Point(223, 130);
            this.textBoxExternalPositionDilutionStandardAngle.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExternalPositionDilutionStandardAngle.Name = "textBoxExternalPositionDilutionStandardAngle";
            this.textBoxExternalPositionDilutionStandardAngle.Size = new System.Drawing.Size(38, 20);
            this.textBoxExternalPositionDilutionStandardAngle.TabIndex = 26;
            this.textBoxExternalPositionDilutionStandardAngle.TextChanged += new System.EventHandler(this.SettingChanged);
            // 
            // labelWorkPositionUnit
            // 
            this.labelWorkPositionUnit.AutoSize = true;
            this.labelWorkPositionUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWorkPositionUnit.Location = new System.Drawing.Point(185, 48);
            this.labelWorkPositionUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWorkPositionUnit.Name = "labelWorkPositionUnit";
            this.labelWorkPositionUnit.Size = new System.Drawing.Size(23, 13);
            this.labelWorkPositionUnit.TabIndex = 4;
            this.labelWorkPositionUnit.Text = "mm";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(185, 131);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 25;
            this.label4.Text = "mm";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(185, 69);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "mm";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(185, 110);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "mm";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(185, 90);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "mm";
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            this.ultraGroupBoxOptions.Controls.Add(this.ultraGroupBoxLiftPositions);
            this.ultraGroupBoxOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBoxOptions.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBoxOptions.Margin = new System.Windows.Forms.Padding(2);
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            this.ultraGroupBoxOptions.Size = new System.Drawing.Size(413, 231);
            this.ultraGroupBoxOptions.TabIndex = 4;
            this.ultraGroupBoxOptions.Text = "Options";
            // 
            // SoftConfigUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ultraGroupBoxOptions);
            this.Name = "SoftConfigUI";
            this.Size = new System.Drawing.Size(413, 231);
            this.Load += new System.EventHandler(this.SoftConfigUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLiftPositions)).EndInit();
            this.ultraGroupBoxLiftPositions.ResumeLayout(false);
            this.ultraGroupBoxLiftPositions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            this.ultraGroupBoxOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Label labelDepth;
        private System.Windows.Forms.Button buttonCopyToExternalPositionDilutionStandard;
        private System.Windows.Forms.Label labelWorkPosition;
        private System.Windows.Forms.Button buttonCopyToExternalPositionDilutionSpecial;
        private System.Windows.Forms.TextBox textBoxWorkPosition;
        private System.Windows.Forms.Button buttonCopyToExternalPositionRinsingDisposal;
        private System.Windows.Forms.Label labelExternalPositionRinsingRinse;
        private System.Windows.Forms.Button buttonCopyToExternalPositionRinsingRinse;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingRinseDepth;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelExternalPositionRinsingDisposal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingDisposalDepth;
        private System.Windows.Forms.TextBox textBoxCurrentPositionAngle;
        private System.Windows.Forms.Label labelExternalPositionDilutionSpecial;
        private System.Windows.Forms.TextBox textBoxCurrentPositionDepth;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionSpecialDepth;
        private System.Windows.Forms.Label labelCurrentPositionDepth;
        private System.Windows.Forms.Label labelExternalPositionDilutionStandard;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionStandardDepth;
        private System.Windows.Forms.Label label7;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxLiftPositions;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingRinseAngle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxExternalPositionRinsingDisposalAngle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionSpecialAngle;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.TextBox textBoxExternalPositionDilutionStandardAngle;
        private System.Windows.Forms.Label labelWorkPositionUnit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxOptions;

        #endregion
    }
}
