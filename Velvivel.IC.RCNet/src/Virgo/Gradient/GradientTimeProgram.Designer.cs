using Velvivel.IC.RCNet.Virgo.Method;

namespace Velvivel.IC.RCNet.Virgo.Gradient {
    internal partial class GradientTimeProgram {
        private System.Windows.Forms.Button cmdOK;

        private System.Windows.Forms.Button cmdCancel;

        private System.Windows.Forms.GroupBox fraComment;

        private System.Windows.Forms.TextBox txtComment;

        private System.Windows.Forms.DataGridView dataGridViewGradientTimeTable;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartGradient;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chartFlow;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCharts;

        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(1D, 25D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint2 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2D, 30D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint3 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(3D, 40D);
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint4 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(1D, 40D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint5 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2D, 20D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint6 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(3D, 50D);
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint7 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(1D, 20D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint8 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2D, 15D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint9 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(3D, 5D);
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint10 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(0D, 0.5D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint11 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(1D, 0.6D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint12 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2D, 0.4D);
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.fraComment = new System.Windows.Forms.GroupBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.dataGridViewGradientTimeTable = new System.Windows.Forms.DataGridView();
            this.chartGradient = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartFlow = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanelCharts = new System.Windows.Forms.TableLayoutPanel();
            this.fraComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGradientTimeTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartGradient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFlow)).BeginInit();
            this.tableLayoutPanelCharts.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(533, 574);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(614, 574);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // fraComment
            // 
            this.fraComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.fraComment.Controls.Add(this.txtComment);
            this.fraComment.Location = new System.Drawing.Point(12, 523);
            this.fraComment.Name = "fraComment";
            this.fraComment.Size = new System.Drawing.Size(677, 45);
            this.fraComment.TabIndex = 4;
            this.fraComment.TabStop = false;
            this.fraComment.Text = "Comment";
            // 
            // txtComment
            // 
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtComment.Location = new System.Drawing.Point(6, 19);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(665, 20);
            this.txtComment.TabIndex = 0;
            this.txtComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // dataGridViewGradientTimeTable
            // 
            this.dataGridViewGradientTimeTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewGradientTimeTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGradientTimeTable.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewGradientTimeTable.Name = "dataGridViewGradientTimeTable";
            this.dataGridViewGradientTimeTable.Size = new System.Drawing.Size(677, 275);
            this.dataGridViewGradientTimeTable.TabIndex = 3;
            this.dataGridViewGradientTimeTable.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridViewDosinoGradientTimeTable_CellFormatting);
            this.dataGridViewGradientTimeTable.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DataGridViewGradientTimeTable_DataBindingComplete);
            this.dataGridViewGradientTimeTable.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGridViewGradientTimeTable_DataError);
            this.dataGridViewGradientTimeTable.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewGradientTimeTable_EditingControlShowing);
            this.dataGridViewGradientTimeTable.NewRowNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.DataGridViewGradientTimeTable_NewRowNeeded);
            this.dataGridViewGradientTimeTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // chartGradient
            // 
            chartArea1.AxisX.IsMarginVisible = false;
            chartArea1.Name = "ChartArea1";
            this.chartGradient.ChartAreas.Add(chartArea1);
            this.chartGradient.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chartGradient.Legends.Add(legend1);
            this.chartGradient.Location = new System.Drawing.Point(3, 3);
            this.chartGradient.Name = "chartGradient";
            this.chartGradient.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea100;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            series1.Points.Add(dataPoint3);
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea100;
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            series2.Points.Add(dataPoint4);
            series2.Points.Add(dataPoint5);
            series2.Points.Add(dataPoint6);
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedArea100;
            series3.Legend = "Legend1";
            series3.Name = "Series3";
            series3.Points.Add(dataPoint7);
            series3.Points.Add(dataPoint8);
            series3.Points.Add(dataPoint9);
            this.chartGradient.Series.Add(series1);
            this.chartGradient.Series.Add(series2);
            this.chartGradient.Series.Add(series3);
            this.chartGradient.Size = new System.Drawing.Size(332, 217);
            this.chartGradient.TabIndex = 0;
            this.chartGradient.Text = "chart1";
            this.chartGradient.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // chartFlow
            // 
            chartArea2.AxisX.Maximum = 200D;
            chartArea2.AxisX.Minimum = 0D;
            chartArea2.Name = "ChartArea1";
            this.chartFlow.ChartAreas.Add(chartArea2);
            this.chartFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            legend2.Name = "Legend1";
            this.chartFlow.Legends.Add(legend2);
            this.chartFlow.Location = new System.Drawing.Point(341, 3);
            this.chartFlow.Name = "chartFlow";
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Legend = "Legend1";
            series4.Name = "Series1";
            series4.Points.Add(dataPoint10);
            series4.Points.Add(dataPoint11);
            series4.Points.Add(dataPoint12);
            this.chartFlow.Series.Add(series4);
            this.chartFlow.Size = new System.Drawing.Size(333, 217);
            this.chartFlow.TabIndex = 1;
            this.chartFlow.Text = "chart1";
            this.chartFlow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // tableLayoutPanelCharts
            // 
            this.tableLayoutPanelCharts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelCharts.ColumnCount = 2;
            this.tableLayoutPanelCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCharts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCharts.Controls.Add(this.chartFlow, 1, 0);
            this.tableLayoutPanelCharts.Controls.Add(this.chartGradient, 0, 0);
            this.tableLayoutPanelCharts.Location = new System.Drawing.Point(12, 294);
            this.tableLayoutPanelCharts.Name = "tableLayoutPanelCharts";
            this.tableLayoutPanelCharts.RowCount = 1;
            this.tableLayoutPanelCharts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCharts.Size = new System.Drawing.Size(677, 223);
            this.tableLayoutPanelCharts.TabIndex = 23;
            // 
            // GradientTimeProgram
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(701, 609);
            this.Controls.Add(this.tableLayoutPanelCharts);
            this.Controls.Add(this.dataGridViewGradientTimeTable);
            this.Controls.Add(this.fraComment);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GradientTimeProgram";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gradient";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GradientTimeProgram_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormClosedHandler);
            this.Load += new System.EventHandler(this.FormLoadHandler);
            this.fraComment.ResumeLayout(false);
            this.fraComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGradientTimeTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartGradient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFlow)).EndInit();
            this.tableLayoutPanelCharts.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
