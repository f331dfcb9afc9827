namespace Velvivel.IC.RCNet
{
    partial class PostAutoConfigUI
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
            this.listBoxSelectedInstruments = new System.Windows.Forms.ListBox();
            this.listBoxDiscoveredInstruments = new System.Windows.Forms.ListBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonDeselect = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxSelectedInstruments
            // 
            this.listBoxSelectedInstruments.FormattingEnabled = true;
            this.listBoxSelectedInstruments.ItemHeight = 20;
            this.listBoxSelectedInstruments.Location = new System.Drawing.Point(0, 192);
            this.listBoxSelectedInstruments.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listBoxSelectedInstruments.Name = "listBoxSelectedInstruments";
            this.listBoxSelectedInstruments.Size = new System.Drawing.Size(584, 164);
            this.listBoxSelectedInstruments.TabIndex = 7;
            this.listBoxSelectedInstruments.SelectedIndexChanged += new System.EventHandler(this.listBoxSelectedInstruments_SelectedIndexChanged);
            this.listBoxSelectedInstruments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxSelectedInstruments_MouseDoubleClick);
            // 
            // listBoxDiscoveredInstruments
            // 
            this.listBoxDiscoveredInstruments.FormattingEnabled = true;
            this.listBoxDiscoveredInstruments.ItemHeight = 20;
            this.listBoxDiscoveredInstruments.Items.AddRange(new object[] {
            "945.0030 Professional Detector Vario Conductometry & Amperometry [82163]"});
            this.listBoxDiscoveredInstruments.Location = new System.Drawing.Point(0, 0);
            this.listBoxDiscoveredInstruments.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listBoxDiscoveredInstruments.Name = "listBoxDiscoveredInstruments";
            this.listBoxDiscoveredInstruments.Size = new System.Drawing.Size(584, 144);
            this.listBoxDiscoveredInstruments.TabIndex = 5;
            this.listBoxDiscoveredInstruments.SelectedIndexChanged += new System.EventHandler(this.listBoxDiscoveredInstruments_SelectedIndexChanged);
            this.listBoxDiscoveredInstruments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxDiscoveredInstruments_MouseDoubleClick);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Enabled = false;
            this.buttonSelect.Location = new System.Drawing.Point(196, 154);
            this.buttonSelect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(92, 31);
            this.buttonSelect.TabIndex = 8;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonDeselect
            // 
            this.buttonDeselect.Enabled = false;
            this.buttonDeselect.Location = new System.Drawing.Point(296, 154);
            this.buttonDeselect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonDeselect.Name = "buttonDeselect";
            this.buttonDeselect.Size = new System.Drawing.Size(92, 31);
            this.buttonDeselect.TabIndex = 10;
            this.buttonDeselect.Text = "Deselect";
            this.buttonDeselect.UseVisualStyleBackColor = true;
            this.buttonDeselect.Click += new System.EventHandler(this.buttonDeselect_Click);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Enabled = false;
            this.buttonSelectAll.Location = new System.Drawing.Point(96, 154);
            this.buttonSelectAll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(92, 31);
            this.buttonSelectAll.TabIndex = 11;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Enabled = false;
            this.buttonClear.Location = new System.Drawing.Point(396, 154);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(92, 31);
            this.buttonClear.TabIndex = 12;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // PostAutoConfigUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.listBoxDiscoveredInstruments);
            this.Controls.Add(this.listBoxSelectedInstruments);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonDeselect);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "PostAutoConfigUI";
            this.Size = new System.Drawing.Size(585, 362);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonDeselect;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.ListBox listBoxDiscoveredInstruments;
        private System.Windows.Forms.ListBox listBoxSelectedInstruments;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonClear;
    }
}
