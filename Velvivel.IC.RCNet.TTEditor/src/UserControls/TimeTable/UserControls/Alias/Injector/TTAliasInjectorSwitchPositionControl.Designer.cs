namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector
{
    partial class TTAliasInjectorSwitchPositionControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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

        private static void ClearDataBindings(System.Windows.Forms.Control control)
        {
            // Recursively go throw the child controls as the action done here
            // should be applied also to them.
            System.Collections.IEnumerator controlEnum = control.Controls.GetEnumerator();
            while (controlEnum.MoveNext())
            {
                ClearDataBindings(controlEnum.Current as System.Windows.Forms.Control);
            }

            // Remove all data bindings from the given control.
            control.DataBindings.Clear();
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorStartPosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelStartPosition = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorStartPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorStartPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelStartPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(374, 112);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraComboEditorStartPosition
            // 
            this.ultraComboEditorStartPosition.AccessibleName = "ultraComboEditorStartPosition";
            this.ultraComboEditorStartPosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorStartPosition.Location = new System.Drawing.Point(130, 56);
            this.ultraComboEditorStartPosition.Name = "ultraComboEditorStartPosition";
            this.ultraComboEditorStartPosition.Size = new System.Drawing.Size(97, 21);
            this.ultraComboEditorStartPosition.TabIndex = 4;
            this.ultraComboEditorStartPosition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelStartPosition
            // 
            this.ultraLabelStartPosition.AccessibleName = "ultraLabelStartPosition";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabelStartPosition.Appearance = appearance1;
            this.ultraLabelStartPosition.Location = new System.Drawing.Point(31, 54);
            this.ultraLabelStartPosition.Name = "ultraLabelStartPosition";
            this.ultraLabelStartPosition.Size = new System.Drawing.Size(93, 23);
            this.ultraLabelStartPosition.TabIndex = 3;
            this.ultraLabelStartPosition.Text = "Position";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(123, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Select injector position";
            // 
            // TTAliasInjectorSwitchPositionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTAliasInjectorSwitchPositionControl";
            this.Size = new System.Drawing.Size(374, 112);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorStartPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorStartPosition;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelStartPosition;
    }

}
