namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    partial class TTAliasMoveControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearDataBindings(this);
                components?.Dispose();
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRackColumn = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelMoveColumn = new Infragistics.Win.Misc.UltraLabel();
            this.cmboBxrackPosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelDepthUnit = new Infragistics.Win.Misc.UltraLabel();
            this.txtNeedleDepth = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelDepth = new Infragistics.Win.Misc.UltraLabel();
            this.cmboBxNeedlePosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelMoveNeedlePosition = new Infragistics.Win.Misc.UltraLabel();
            this.txtRackRow = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelMoveRow = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelMoveExternalPosition = new Infragistics.Win.Misc.UltraLabel();
            this.cmboBxpositionType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelMovePositionType = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRackColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxrackPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNeedleDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxNeedlePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRackRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxpositionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox1.Controls.Add(this.txtRackColumn);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveColumn);
            this.ultraGroupBox1.Controls.Add(this.cmboBxrackPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDepthUnit);
            this.ultraGroupBox1.Controls.Add(this.txtNeedleDepth);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDepth);
            this.ultraGroupBox1.Controls.Add(this.cmboBxNeedlePosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveNeedlePosition);
            this.ultraGroupBox1.Controls.Add(this.txtRackRow);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveRow);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMoveExternalPosition);
            this.ultraGroupBox1.Controls.Add(this.cmboBxpositionType);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelMovePositionType);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(401, 173);
            this.ultraGroupBox1.TabIndex = 1;
            // 
            // txtRackColumn
            // 
            this.txtRackColumn.Location = new System.Drawing.Point(163, 98);
            this.txtRackColumn.Margin = new System.Windows.Forms.Padding(2);
            this.txtRackColumn.Name = "txtRackColumn";
            this.txtRackColumn.Size = new System.Drawing.Size(165, 21);
            this.txtRackColumn.TabIndex = 14;
            this.txtRackColumn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelMoveColumn
            // 
            this.ultraLabelMoveColumn.AccessibleName = "ultraLabelMoveColumn";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabelMoveColumn.Appearance = appearance1;
            this.ultraLabelMoveColumn.Location = new System.Drawing.Point(30, 96);
            this.ultraLabelMoveColumn.Name = "ultraLabelMoveColumn";
            this.ultraLabelMoveColumn.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelMoveColumn.TabIndex = 13;
            this.ultraLabelMoveColumn.Text = "Column";
            // 
            // cmboBxrackPosition
            // 
            this.cmboBxrackPosition.AccessibleName = "ultraComboEditorRackPosition";
            this.cmboBxrackPosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmboBxrackPosition.Location = new System.Drawing.Point(163, 50);
            this.cmboBxrackPosition.Name = "cmboBxrackPosition";
            this.cmboBxrackPosition.Size = new System.Drawing.Size(165, 21);
            this.cmboBxrackPosition.TabIndex = 12;
            this.cmboBxrackPosition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelDepthUnit
            // 
            this.ultraLabelDepthUnit.AccessibleName = "ultraLabelDepth";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelDepthUnit.Appearance = appearance2;
            this.ultraLabelDepthUnit.Location = new System.Drawing.Point(333, 145);
            this.ultraLabelDepthUnit.Name = "ultraLabelDepthUnit";
            this.ultraLabelDepthUnit.Size = new System.Drawing.Size(33, 23);
            this.ultraLabelDepthUnit.TabIndex = 11;
            this.ultraLabelDepthUnit.Text = "mm";
            // 
            // txtNeedleDepth
            // 
            this.txtNeedleDepth.Location = new System.Drawing.Point(163, 146);
            this.txtNeedleDepth.Margin = new System.Windows.Forms.Padding(2);
            this.txtNeedleDepth.Name = "txtNeedleDepth";
            this.txtNeedleDepth.Size = new System.Drawing.Size(165, 21);
            this.txtNeedleDepth.TabIndex = 10;
            this.txtNeedleDepth.Text = "6.0";
            this.txtNeedleDepth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelDepth
            // 
            this.ultraLabelDepth.AccessibleName = "ultraLabelDepth";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelDepth.Appearance = appearance3;
            this.ultraLabelDepth.Location = new System.Drawing.Point(30, 144);
            this.ultraLabelDepth.Name = "ultraLabelDepth";
            this.ultraLabelDepth.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelDepth.TabIndex = 9;
            this.ultraLabelDepth.Text = "Depth";
            // 
            // cmboBxNeedlePosition
            // 
            this.cmboBxNeedlePosition.AccessibleName = "ultraComboEditorNeedlePosition";
            this.cmboBxNeedlePosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmboBxNeedlePosition.Location = new System.Drawing.Point(163, 122);
            this.cmboBxNeedlePosition.Name = "cmboBxNeedlePosition";
            this.cmboBxNeedlePosition.Size = new System.Drawing.Size(165, 21);
            this.cmboBxNeedlePosition.TabIndex = 8;
            this.cmboBxNeedlePosition.ValueChanged += new System.EventHandler(this.NeedlePositionValueChanged);
            this.cmboBxNeedlePosition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelMoveNeedlePosition
            // 
            this.ultraLabelMoveNeedlePosition.AccessibleName = "ultraLabelMoveNeedlePosition";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelMoveNeedlePosition.Appearance = appearance4;
            this.ultraLabelMoveNeedlePosition.Location = new System.Drawing.Point(30, 120);
            this.ultraLabelMoveNeedlePosition.Name = "ultraLabelMoveNeedlePosition";
            this.ultraLabelMoveNeedlePosition.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelMoveNeedlePosition.TabIndex = 7;
            this.ultraLabelMoveNeedlePosition.Text = "Needle position";
            // 
            // txtRackRow
            // 
            this.txtRackRow.Location = new System.Drawing.Point(163, 74);
            this.txtRackRow.Margin = new System.Windows.Forms.Padding(2);
            this.txtRackRow.Name = "txtRackRow";
            this.txtRackRow.Size = new System.Drawing.Size(165, 21);
            this.txtRackRow.TabIndex = 6;
            this.txtRackRow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelMoveRow
            // 
            this.ultraLabelMoveRow.AccessibleName = "ultraLabelMoveRow";
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabelMoveRow.Appearance = appearance5;
            this.ultraLabelMoveRow.Location = new System.Drawing.Point(30, 72);
            this.ultraLabelMoveRow.Name = "ultraLabelMoveRow";
            this.ultraLabelMoveRow.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelMoveRow.TabIndex = 5;
            this.ultraLabelMoveRow.Text = "Row";
            // 
            // ultraLabelMoveExternalPosition
            // 
            this.ultraLabelMoveExternalPosition.AccessibleName = "ultraLabelMoveExternalPosition";
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.ultraLabelMoveExternalPosition.Appearance = appearance6;
            this.ultraLabelMoveExternalPosition.Location = new System.Drawing.Point(30, 48);
            this.ultraLabelMoveExternalPosition.Name = "ultraLabelMoveExternalPosition";
            this.ultraLabelMoveExternalPosition.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelMoveExternalPosition.TabIndex = 3;
            this.ultraLabelMoveExternalPosition.Text = "Rack";
            // 
            // cmboBxpositionType
            // 
            this.cmboBxpositionType.AccessibleName = "ultraComboEditorMovePositionType";
            this.cmboBxpositionType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmboBxpositionType.Location = new System.Drawing.Point(163, 26);
            this.cmboBxpositionType.Name = "cmboBxpositionType";
            this.cmboBxpositionType.Size = new System.Drawing.Size(165, 21);
            this.cmboBxpositionType.TabIndex = 2;
            this.cmboBxpositionType.ValueChanged += new System.EventHandler(this.MovePositionTypeValueChanged);
            this.cmboBxpositionType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelMovePositionType
            // 
            this.ultraLabelMovePositionType.AccessibleName = "ultraLabelMovePositionType";
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Middle";
            this.ultraLabelMovePositionType.Appearance = appearance7;
            this.ultraLabelMovePositionType.Location = new System.Drawing.Point(30, 24);
            this.ultraLabelMovePositionType.Name = "ultraLabelMovePositionType";
            this.ultraLabelMovePositionType.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelMovePositionType.TabIndex = 1;
            this.ultraLabelMovePositionType.Text = "Position type";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(127, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter move parameters";
            // 
            // TTAliasMoveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasMoveControl";
            this.Size = new System.Drawing.Size(401, 173);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRackColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxrackPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNeedleDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxNeedlePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRackRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmboBxpositionType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmboBxrackPosition;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDepthUnit;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNeedleDepth;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDepth;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmboBxNeedlePosition;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveNeedlePosition;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRackRow;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveRow;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveExternalPosition;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmboBxpositionType;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMovePositionType;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRackColumn;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMoveColumn;
    }
}
