namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
   partial class TTChangePortControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
         this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
         this.ultraLabelDosinoIndex = new Infragistics.Win.Misc.UltraLabel();
         this.ultraTextEditorDosinoPort = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.ultraLabelDosinoPort = new Infragistics.Win.Misc.UltraLabel();
         this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
         this.ultraGroupBox1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // ultraGroupBox1
         // 
         this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
         this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolidBorder;
         this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
         this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoIndex);
         this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoPort);
         this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoPort);
         this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
         this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
         this.ultraGroupBox1.Name = "ultraGroupBox1";
         this.ultraGroupBox1.Size = new System.Drawing.Size(401, 118);
         this.ultraGroupBox1.TabIndex = 0;
         // 
         // ultraComboEditorIndex
         // 
         this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
         this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
         this.ultraComboEditorIndex.Location = new System.Drawing.Point(163, 35);
         this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
         this.ultraComboEditorIndex.Size = new System.Drawing.Size(165, 21);
         this.ultraComboEditorIndex.TabIndex = 2;
         this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
         // 
         // ultraLabelDosinoIndex
         // 
         this.ultraLabelDosinoIndex.AccessibleName = "ultraLabelDosinoIndex";
         appearance1.TextHAlignAsString = "Left";
         appearance1.TextVAlignAsString = "Middle";
         this.ultraLabelDosinoIndex.Appearance = appearance1;
         this.ultraLabelDosinoIndex.Location = new System.Drawing.Point(30, 33);
         this.ultraLabelDosinoIndex.Name = "ultraLabelDosinoIndex";
         this.ultraLabelDosinoIndex.Size = new System.Drawing.Size(95, 23);
         this.ultraLabelDosinoIndex.TabIndex = 1;
         this.ultraLabelDosinoIndex.Text = "MSB";
         // 
         // ultraTextEditorDosinoPort
         // 
         this.ultraTextEditorDosinoPort.Location = new System.Drawing.Point(163, 60);
         this.ultraTextEditorDosinoPort.Margin = new System.Windows.Forms.Padding(2);
         this.ultraTextEditorDosinoPort.Name = "ultraTextEditorDosinoPort";
         this.ultraTextEditorDosinoPort.Size = new System.Drawing.Size(165, 21);
         this.ultraTextEditorDosinoPort.TabIndex = 4;
         this.ultraTextEditorDosinoPort.Text = "1";
         this.ultraTextEditorDosinoPort.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
         // 
         // ultraLabelDosinoPort
         // 
         this.ultraLabelDosinoPort.AccessibleName = "ultraLabelDosinoPort";
         appearance2.TextHAlignAsString = "Left";
         appearance2.TextVAlignAsString = "Middle";
         this.ultraLabelDosinoPort.Appearance = appearance2;
         this.ultraLabelDosinoPort.Location = new System.Drawing.Point(30, 58);
         this.ultraLabelDosinoPort.Name = "ultraLabelDosinoPort";
         this.ultraLabelDosinoPort.Size = new System.Drawing.Size(95, 23);
         this.ultraLabelDosinoPort.TabIndex = 3;
         this.ultraLabelDosinoPort.Text = "Port";
         // 
         // ultraLabel1
         // 
         this.ultraLabel1.AccessibleName = "ultraLabel1";
         this.ultraLabel1.AutoSize = true;
         this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
         this.ultraLabel1.Name = "ultraLabel1";
         this.ultraLabel1.Size = new System.Drawing.Size(164, 14);
         this.ultraLabel1.TabIndex = 0;
         this.ultraLabel1.Text = "Enter Change Port parameters";
         // 
         // TTChangePortControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.ultraGroupBox1);
         this.Margin = new System.Windows.Forms.Padding(2);
         this.Name = "TTChangePortControl";
         this.Size = new System.Drawing.Size(401, 118);
         ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
         this.ultraGroupBox1.ResumeLayout(false);
         this.ultraGroupBox1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
      private Infragistics.Win.Misc.UltraLabel ultraLabel1;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoPort;
      private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoPort;
      private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoIndex;
      private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;



   }
}
