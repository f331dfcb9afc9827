#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;

using System.Windows.Forms.DataVisualization.Charting;

#endregion

namespace Velvivel.IC.RCNet.Lumen
{
    partial class StatusPanelUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.ultraGroupBoxSpectrum = new Infragistics.Win.Misc.UltraGroupBox();
            this.chartSpectrum = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.buttonAutoAdjust = new System.Windows.Forms.Button();
            this.buttonResetBaseline = new System.Windows.Forms.Button();
            this.checkBoxIntensityMonitor = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxVISLampLife = new System.Windows.Forms.TextBox();
            this.textBoxUVLampLife = new System.Windows.Forms.TextBox();
            this.buttonResetVISLampLife = new System.Windows.Forms.Button();
            this.labelVISLampLife = new System.Windows.Forms.Label();
            this.labelUVLampLife = new System.Windows.Forms.Label();
            this.buttonResetUVLampLife = new System.Windows.Forms.Button();
            this.labelSpectrum = new System.Windows.Forms.Label();
            this.buttonGetSpectrum = new System.Windows.Forms.Button();
            this.labelIntegrationDuration = new System.Windows.Forms.Label();
            this.labelIntensityLevel = new System.Windows.Forms.Label();
            this.textBoxGetIntegrationDuration = new System.Windows.Forms.TextBox();
            this.textBoxSetIntegrationDuration = new System.Windows.Forms.TextBox();
            this.textBoxGetIntensityLevel = new System.Windows.Forms.TextBox();
            this.textBoxSetIntensityLevel = new System.Windows.Forms.TextBox();
            this.buttonSetIntegrationDuration = new System.Windows.Forms.Button();
            this.buttonSetIntensityLevel = new System.Windows.Forms.Button();
            this.comboBoxSpectrum = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSpectrum)).BeginInit();
            this.ultraGroupBoxSpectrum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSpectrum)).BeginInit();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBoxSpectrum
            // 
            this.ultraGroupBoxSpectrum.Controls.Add(this.chartSpectrum);
            this.ultraGroupBoxSpectrum.Controls.Add(this.tableLayoutPanelButtons);
            this.ultraGroupBoxSpectrum.Controls.Add(this.tableLayoutPanel1);
            this.ultraGroupBoxSpectrum.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBoxSpectrum.Name = "ultraGroupBoxSpectrum";
            this.ultraGroupBoxSpectrum.Size = new System.Drawing.Size(401, 359);
            this.ultraGroupBoxSpectrum.TabIndex = 0;
            this.ultraGroupBoxSpectrum.Text = "Spectrum";
            // 
            // chartSpectrum
            // 
            chartArea3.Name = "ChartArea1";
            this.chartSpectrum.ChartAreas.Add(chartArea3);
            this.chartSpectrum.Location = new System.Drawing.Point(25, 145);
            this.chartSpectrum.Margin = new System.Windows.Forms.Padding(2);
            this.chartSpectrum.Name = "chartSpectrum";
            this.chartSpectrum.Size = new System.Drawing.Size(349, 169);
            this.chartSpectrum.TabIndex = 0;
            this.chartSpectrum.Text = "chart1";
            // 
            // tableLayoutPanelButtons
            // 
            this.tableLayoutPanelButtons.ColumnCount = 3;
            this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33444F));
            this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33445F));
            this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33111F));
            this.tableLayoutPanelButtons.Controls.Add(this.buttonAutoAdjust, 0, 0);
            this.tableLayoutPanelButtons.Controls.Add(this.buttonResetBaseline, 0, 0);
            this.tableLayoutPanelButtons.Controls.Add(this.checkBoxIntensityMonitor, 2, 0);
            this.tableLayoutPanelButtons.Location = new System.Drawing.Point(25, 319);
            this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            this.tableLayoutPanelButtons.RowCount = 1;
            this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelButtons.Size = new System.Drawing.Size(349, 36);
            this.tableLayoutPanelButtons.TabIndex = 1;
            // 
            // buttonAutoAdjust
            // 
            this.buttonAutoAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAutoAdjust.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAutoAdjust.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.buttonAutoAdjust.Location = new System.Drawing.Point(121, 5);
            this.buttonAutoAdjust.Margin = new System.Windows.Forms.Padding(5);
            this.buttonAutoAdjust.Name = "buttonAutoAdjust";
            this.buttonAutoAdjust.Padding = new System.Windows.Forms.Padding(1);
            this.buttonAutoAdjust.Size = new System.Drawing.Size(106, 25);
            this.buttonAutoAdjust.TabIndex = 1;
            this.buttonAutoAdjust.Text = "Auto Adjust";
            this.buttonAutoAdjust.UseVisualStyleBackColor = true;
            this.buttonAutoAdjust.Click += new System.EventHandler(this.buttonAutoAdjust_Click);
            // 
            // buttonResetBaseline
            // 
            this.buttonResetBaseline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetBaseline.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.buttonResetBaseline.Location = new System.Drawing.Point(5, 5);
            this.buttonResetBaseline.Margin = new System.Windows.Forms.Padding(5);
            this.buttonResetBaseline.Name = "buttonResetBaseline";
            this.buttonResetBaseline.Padding = new System.Windows.Forms.Padding(1);
            this.buttonResetBaseline.Size = new System.Drawing.Size(106, 25);
            this.buttonResetBaseline.TabIndex = 0;
            this.buttonResetBaseline.Text = "Reset Baseline";
            this.buttonResetBaseline.UseVisualStyleBackColor = true;
            this.buttonResetBaseline.Click += new System.EventHandler(this.buttonResetBaseline_Click);
            // 
            // checkBoxIntensityMonitor
            // 
            this.checkBoxIntensityMonitor.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxIntensityMonitor.AutoSize = true;
            this.checkBoxIntensityMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxIntensityMonitor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxIntensityMonitor.Location = new System.Drawing.Point(238, 6);
            this.checkBoxIntensityMonitor.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxIntensityMonitor.Name = "checkBoxIntensityMonitor";
            this.checkBoxIntensityMonitor.Size = new System.Drawing.Size(105, 24);
            this.checkBoxIntensityMonitor.TabIndex = 2;
            this.checkBoxIntensityMonitor.Text = "Intensity Monitor";
            this.checkBoxIntensityMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxIntensityMonitor.UseVisualStyleBackColor = true;
            this.checkBoxIntensityMonitor.CheckedChanged += new System.EventHandler(this.checkBoxIntensityMonitor_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel1.Controls.Add(this.textBoxVISLampLife, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxUVLampLife, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonResetVISLampLife, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelVISLampLife, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelUVLampLife, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonResetUVLampLife, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSpectrum, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonGetSpectrum, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelIntegrationDuration, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelIntensityLevel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxGetIntegrationDuration, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxSetIntegrationDuration, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxGetIntensityLevel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxSetIntensityLevel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetIntegrationDuration, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetIntensityLevel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSpectrum, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(25, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(351, 117);
            this.tableLayoutPanel1.TabIndex = 58;
            // 
            // textBoxVISLampLife
            // 
            this.textBoxVISLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxVISLampLife.Location = new System.Drawing.Point(152, 71);
            this.textBoxVISLampLife.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxVISLampLife.Name = "textBoxVISLampLife";
            this.textBoxVISLampLife.ReadOnly = true;
            this.textBoxVISLampLife.Size = new System.Drawing.Size(69, 20);
            this.textBoxVISLampLife.TabIndex = 12;
            // 
            // textBoxUVLampLife
            // 
            this.textBoxUVLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUVLampLife.Location = new System.Drawing.Point(152, 48);
            this.textBoxUVLampLife.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxUVLampLife.Name = "textBoxUVLampLife";
            this.textBoxUVLampLife.ReadOnly = true;
            this.textBoxUVLampLife.Size = new System.Drawing.Size(69, 20);
            this.textBoxUVLampLife.TabIndex = 9;
            // 
            // buttonResetVISLampLife
            // 
            this.buttonResetVISLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonResetVISLampLife.Location = new System.Drawing.Point(298, 71);
            this.buttonResetVISLampLife.Margin = new System.Windows.Forms.Padding(2);
            this.buttonResetVISLampLife.Name = "buttonResetVISLampLife";
            this.buttonResetVISLampLife.Size = new System.Drawing.Size(51, 19);
            this.buttonResetVISLampLife.TabIndex = 13;
            this.buttonResetVISLampLife.Text = "Reset";
            this.buttonResetVISLampLife.UseVisualStyleBackColor = true;
            this.buttonResetVISLampLife.Click += new System.EventHandler(this.buttonResetVISLampLife_Click);
            // 
            // labelVISLampLife
            // 
            this.labelVISLampLife.AutoSize = true;
            this.labelVISLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelVISLampLife.Location = new System.Drawing.Point(0, 69);
            this.labelVISLampLife.Margin = new System.Windows.Forms.Padding(0);
            this.labelVISLampLife.Name = "labelVISLampLife";
            this.labelVISLampLife.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelVISLampLife.Size = new System.Drawing.Size(150, 23);
            this.labelVISLampLife.TabIndex = 11;
            this.labelVISLampLife.Text = "VIS-Lamp Hours:";
            this.labelVISLampLife.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelUVLampLife
            // 
            this.labelUVLampLife.AutoSize = true;
            this.labelUVLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUVLampLife.Location = new System.Drawing.Point(0, 46);
            this.labelUVLampLife.Margin = new System.Windows.Forms.Padding(0);
            this.labelUVLampLife.Name = "labelUVLampLife";
            this.labelUVLampLife.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelUVLampLife.Size = new System.Drawing.Size(150, 23);
            this.labelUVLampLife.TabIndex = 8;
            this.labelUVLampLife.Text = "UV-Lamp Hours:";
            this.labelUVLampLife.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonResetUVLampLife
            // 
            this.buttonResetUVLampLife.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonResetUVLampLife.Location = new System.Drawing.Point(298, 48);
            this.buttonResetUVLampLife.Margin = new System.Windows.Forms.Padding(2);
            this.buttonResetUVLampLife.Name = "buttonResetUVLampLife";
            this.buttonResetUVLampLife.Size = new System.Drawing.Size(51, 19);
            this.buttonResetUVLampLife.TabIndex = 10;
            this.buttonResetUVLampLife.Text = "Reset";
            this.buttonResetUVLampLife.UseVisualStyleBackColor = true;
            this.buttonResetUVLampLife.Click += new System.EventHandler(this.buttonResetUVLampLife_Click);
            // 
            // labelSpectrum
            // 
            this.labelSpectrum.AutoSize = true;
            this.labelSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSpectrum.Location = new System.Drawing.Point(0, 92);
            this.labelSpectrum.Margin = new System.Windows.Forms.Padding(0);
            this.labelSpectrum.Name = "labelSpectrum";
            this.labelSpectrum.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelSpectrum.Size = new System.Drawing.Size(150, 25);
            this.labelSpectrum.TabIndex = 14;
            this.labelSpectrum.Text = "Spectrum:";
            this.labelSpectrum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonGetSpectrum
            // 
            this.buttonGetSpectrum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGetSpectrum.BackColor = System.Drawing.SystemColors.Control;
            this.buttonGetSpectrum.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.buttonGetSpectrum.Location = new System.Drawing.Point(298, 95);
            this.buttonGetSpectrum.Margin = new System.Windows.Forms.Padding(2);
            this.buttonGetSpectrum.Name = "buttonGetSpectrum";
            this.buttonGetSpectrum.Size = new System.Drawing.Size(51, 19);
            this.buttonGetSpectrum.TabIndex = 16;
            this.buttonGetSpectrum.Text = "View";
            this.buttonGetSpectrum.UseVisualStyleBackColor = true;
            this.buttonGetSpectrum.Click += new System.EventHandler(this.buttonGetSpectrum_Click);
            // 
            // labelIntegrationDuration
            // 
            this.labelIntegrationDuration.AutoSize = true;
            this.labelIntegrationDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIntegrationDuration.Location = new System.Drawing.Point(0, 0);
            this.labelIntegrationDuration.Margin = new System.Windows.Forms.Padding(0);
            this.labelIntegrationDuration.Name = "labelIntegrationDuration";
            this.labelIntegrationDuration.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelIntegrationDuration.Size = new System.Drawing.Size(150, 23);
            this.labelIntegrationDuration.TabIndex = 0;
            this.labelIntegrationDuration.Text = "Integration Duration [ms]:";
            this.labelIntegrationDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelIntensityLevel
            // 
            this.labelIntensityLevel.AutoSize = true;
            this.labelIntensityLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelIntensityLevel.Location = new System.Drawing.Point(0, 23);
            this.labelIntensityLevel.Margin = new System.Windows.Forms.Padding(0);
            this.labelIntensityLevel.Name = "labelIntensityLevel";
            this.labelIntensityLevel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelIntensityLevel.Size = new System.Drawing.Size(150, 23);
            this.labelIntensityLevel.TabIndex = 4;
            this.labelIntensityLevel.Text = "Intensity Level:";
            this.labelIntensityLevel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxGetIntegrationDuration
            // 
            this.textBoxGetIntegrationDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxGetIntegrationDuration.Location = new System.Drawing.Point(152, 2);
            this.textBoxGetIntegrationDuration.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxGetIntegrationDuration.Name = "textBoxGetIntegrationDuration";
            this.textBoxGetIntegrationDuration.ReadOnly = true;
            this.textBoxGetIntegrationDuration.Size = new System.Drawing.Size(69, 20);
            this.textBoxGetIntegrationDuration.TabIndex = 1;
            // 
            // textBoxSetIntegrationDuration
            // 
            this.textBoxSetIntegrationDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetIntegrationDuration.Location = new System.Drawing.Point(225, 2);
            this.textBoxSetIntegrationDuration.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSetIntegrationDuration.Name = "textBoxSetIntegrationDuration";
            this.textBoxSetIntegrationDuration.Size = new System.Drawing.Size(69, 20);
            this.textBoxSetIntegrationDuration.TabIndex = 2;
            // 
            // textBoxGetIntensityLevel
            // 
            this.textBoxGetIntensityLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxGetIntensityLevel.Location = new System.Drawing.Point(152, 25);
            this.textBoxGetIntensityLevel.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxGetIntensityLevel.Name = "textBoxGetIntensityLevel";
            this.textBoxGetIntensityLevel.ReadOnly = true;
            this.textBoxGetIntensityLevel.Size = new System.Drawing.Size(69, 20);
            this.textBoxGetIntensityLevel.TabIndex = 5;
            // 
            // textBoxSetIntensityLevel
            // 
            this.textBoxSetIntensityLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSetIntensityLevel.Location = new System.Drawing.Point(225, 25);
            this.textBoxSetIntensityLevel.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSetIntensityLevel.Name = "textBoxSetIntensityLevel";
            this.textBoxSetIntensityLevel.Size = new System.Drawing.Size(69, 20);
            this.textBoxSetIntensityLevel.TabIndex = 6;
            // 
            // buttonSetIntegrationDuration
            // 
            this.buttonSetIntegrationDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetIntegrationDuration.Location = new System.Drawing.Point(298, 2);
            this.buttonSetIntegrationDuration.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSetIntegrationDuration.Name = "buttonSetIntegrationDuration";
            this.buttonSetIntegrationDuration.Size = new System.Drawing.Size(51, 19);
            this.buttonSetIntegrationDuration.TabIndex = 3;
            this.buttonSetIntegrationDuration.Text = "Set";
            this.buttonSetIntegrationDuration.UseVisualStyleBackColor = true;
            this.buttonSetIntegrationDuration.Click += new System.EventHandler(this.buttonSetIntegrationDuration_Click);
            // 
            // buttonSetIntensityLevel
            // 
            this.buttonSetIntensityLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetIntensityLevel.Location = new System.Drawing.Point(298, 25);
            this.buttonSetIntensityLevel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSetIntensityLevel.Name = "buttonSetIntensityLevel";
            this.buttonSetIntensityLevel.Size = new System.Drawing.Size(51, 19);
            this.buttonSetIntensityLevel.TabIndex = 7;
            this.buttonSetIntensityLevel.Text = "Set";
            this.buttonSetIntensityLevel.UseVisualStyleBackColor = true;
            this.buttonSetIntensityLevel.Click += new System.EventHandler(this.buttonSetIntensityLevel_Click);
            // 
            // comboBoxSpectrum
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxSpectrum, 2);
            this.comboBoxSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSpectrum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpectrum.FormattingEnabled = true;
            this.comboBoxSpectrum.Location = new System.Drawing.Point(152, 94);
            this.comboBoxSpectrum.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSpectrum.Name = "comboBoxSpectrum";
            this.comboBoxSpectrum.Size = new System.Drawing.Size(142, 21);
            this.comboBoxSpectrum.TabIndex = 15;
            // 
            // StatusPanelUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ultraGroupBoxSpectrum);
            this.Name = "StatusPanelUI";
            this.Size = new System.Drawing.Size(404, 362);
            this.Load += new System.EventHandler(this.StatusPanelUI_Load);
            this.VisibleChanged += new System.EventHandler(this.StatusPanelUI_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSpectrum)).EndInit();
            this.ultraGroupBoxSpectrum.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartSpectrum)).EndInit();
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.tableLayoutPanelButtons.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private UltraGroupBox ultraGroupBoxSpectrum;
        private Chart chartSpectrum;
        private TableLayoutPanel tableLayoutPanelButtons;
        internal Button buttonAutoAdjust;
        internal Button buttonResetBaseline;
        private TableLayoutPanel tableLayoutPanel1;
        internal Label labelSpectrum;
        internal Button buttonGetSpectrum;
        internal Label labelIntegrationDuration;
        internal Label labelIntensityLevel;
        private TextBox textBoxGetIntegrationDuration;
        private TextBox textBoxSetIntegrationDuration;
        private TextBox textBoxGetIntensityLevel;
        private TextBox textBoxSetIntensityLevel;
        private Button buttonSetIntegrationDuration;
        private Button buttonSetIntensityLevel;
        private ComboBox comboBoxSpectrum;
        private TextBox textBoxVISLampLife;
        private TextBox textBoxUVLampLife;
        private Button buttonResetVISLampLife;
        internal Label labelVISLampLife;
        internal Label labelUVLampLife;
        private Button buttonResetUVLampLife;
        private CheckBox checkBoxIntensityMonitor;
    }
}
