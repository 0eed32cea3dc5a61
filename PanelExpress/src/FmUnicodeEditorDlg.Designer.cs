namespace PanelExpress
{
    partial class FmUnicodeEditorDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtUnicodeText = new System.Windows.Forms.TextBox();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this.btnOK);
            this._MainFrame.Controls.Add(this.btnCancel);
            this._MainFrame.Controls.Add(this.txtUnicodeText);
            this._MainFrame.Location = new System.Drawing.Point(8, 28);
            this._MainFrame.Size = new System.Drawing.Size(288, 75);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(36, 8);
            this._lblWndTitle.Size = new System.Drawing.Size(87, 14);
            this._lblWndTitle.Text = "Text Entry";
            // 
            // _TitleBar
            // 
            this._TitleBar.Location = new System.Drawing.Point(9, 2);
            this._TitleBar.Size = new System.Drawing.Size(295, 29);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(37, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 21);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(176, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtUnicodeText
            // 
            this.txtUnicodeText.Location = new System.Drawing.Point(11, 15);
            this.txtUnicodeText.Name = "txtUnicodeText";
            this.txtUnicodeText.Size = new System.Drawing.Size(266, 20);
            this.txtUnicodeText.TabIndex = 0;
            // 
            // FmUnicodeEditorDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 111);
            this.Name = "FmUnicodeEditorDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.Text = "FmUnicodeEditorDlg";
            this.TopMost = true;
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtUnicodeText;
    }
}
