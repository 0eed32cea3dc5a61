/*
 * Rename dialog that shows the current name read-only beside an editable new name. The caller
 * passes the original name to the constructor and reads m_nNewName afterwards. That field starts
 * equal to the original name, so it only changes when OK copies the edited text into it; Cancel
 * returns DialogResult.No.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PanelExpress
{
	/// <summary>
	/// Summary description for FmRenameFile.
	/// </summary>
	public class FmRenameFile : PEVistaStyleForm
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtNewName;
		private System.Windows.Forms.TextBox txtOriginalName;
		private System.Windows.Forms.Label labNewName;
		private System.Windows.Forms.Label labOriginalName;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private string m_nOriginalName;
        /// <summary>
        /// Public result read by the caller; it holds the original name unless OK was clicked.
        /// </summary>
        public string m_nNewName;

		public FmRenameFile(string originalName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_nOriginalName = originalName;
            // Seeding the result with the original name means a cancelled dialog reports no
            // change.
            m_nNewName = originalName;

            ChangeLanguage();
			LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();

            txtOriginalName.Text = m_nOriginalName;
            txtNewName.Text = m_nNewName;
		}

        private void btnOK_Click(object sender, EventArgs e) {
            // Enter also triggers this handler because btnOK is the AcceptButton, and its
            // DialogResult is OK.
            m_nNewName = txtNewName.Text;
            this.Dispose();
        }
        private void _lblWndTitle_Click(object sender, EventArgs e) {
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labOriginalName = new System.Windows.Forms.Label();
            this.labNewName = new System.Windows.Forms.Label();
            this.txtOriginalName = new System.Windows.Forms.TextBox();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this.btnCancel);
            this._MainFrame.Controls.Add(this.btnOK);
            this._MainFrame.Controls.Add(this.txtNewName);
            this._MainFrame.Controls.Add(this.txtOriginalName);
            this._MainFrame.Controls.Add(this.labNewName);
            this._MainFrame.Controls.Add(this.labOriginalName);
            this._MainFrame.Location = new System.Drawing.Point(8, 30);
            this._MainFrame.Size = new System.Drawing.Size(280, 92);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Size = new System.Drawing.Size(103, 14);
            this._lblWndTitle.Tag = "";
            this._lblWndTitle.Text = "Rename File ";
            this._lblWndTitle.Click += new System.EventHandler(this._lblWndTitle_Click);
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(294, 35);
            // 
            // labOriginalName
            // 
            this.labOriginalName.AutoSize = true;
            this.labOriginalName.Location = new System.Drawing.Point(6, 15);
            this.labOriginalName.Name = "labOriginalName";
            this.labOriginalName.Size = new System.Drawing.Size(89, 11);
            this.labOriginalName.TabIndex = 0;
            this.labOriginalName.Tag = "";
            this.labOriginalName.Text = "Original Name:";
            // 
            // labNewName
            // 
            this.labNewName.AutoSize = true;
            this.labNewName.Location = new System.Drawing.Point(6, 40);
            this.labNewName.Name = "labNewName";
            this.labNewName.Size = new System.Drawing.Size(59, 11);
            this.labNewName.TabIndex = 1;
            this.labNewName.Tag = "";
            this.labNewName.Text = "New Name:";
            // 
            // txtOriginalName
            // 
            this.txtOriginalName.Enabled = false;
            this.txtOriginalName.Location = new System.Drawing.Point(101, 9);
            this.txtOriginalName.Name = "txtOriginalName";
            this.txtOriginalName.Size = new System.Drawing.Size(175, 20);
            this.txtOriginalName.TabIndex = 3;
            // 
            // txtNewName
            // 
            this.txtNewName.Location = new System.Drawing.Point(101, 34);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(175, 20);
            this.txtNewName.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(48, 61);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 21);
            this.btnOK.TabIndex = 5;
            this.btnOK.Tag = "";
            this.btnOK.Text = "Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(160, 61);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Tag = "";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FmRenameFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.ClientSize = new System.Drawing.Size(295, 131);
            this.Name = "FmRenameFile";
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
