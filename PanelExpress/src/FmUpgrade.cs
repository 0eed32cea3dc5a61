/*
 * A dialog that sends an upgrade packet file to PanelSim.psRemoteUpgrade. On load, for a
 * normal-lock licence, it fills in a default name made from the product serial number plus ".upf".
 * Browse picks a file through a standard open dialog. A failed upgrade shows the error code and
 * selects the name for retyping. Success sets DialogResult.OK, which closes the form; Cancel
 * closes it through its designer-set DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PanelExpress
{
	/// <summary>
	/// Summary description for FmUpgrade.
	/// </summary>
    public class FmUpgrade : PEVistaStyleForm
	{
        private System.ComponentModel.IContainer components;
        private Label _lblDeclaration;
        private Label _lblFileName;
        private TextBox _txtFileName;
        private Button _btnUpgrade;
        private Button _btnCancel;
        private Button _btnBrowse;
        private Label _lblNote;
        
        /// <summary>
        /// Output buffer with a capacity of 1024 for psGetProductInfo to fill with the serial
        /// number.
        /// </summary>
        private System.Text.StringBuilder hardwareID = new System.Text.StringBuilder(1024);
		#region Windows Form Designer generated code		
		public FmUpgrade()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            ChangeLanguage();
            this.ShowVistaIcon = false;
		}

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
        }

        private void _btnUpgrade_Click(object sender, EventArgs e)
        {
            // The cursor is restored before any message box so the user does not see a wait cursor
            // while reading it.
            Cursor preCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            int iUpint;
            string strMsg=String.Empty;
            iUpint = PanelSim.psRemoteUpgrade(_txtFileName.Text);
            this.Cursor = preCursor;
            // Any nonzero return counts as failure, and its value is formatted into the message.
            if(iUpint != 0 )
            {
                strMsg = String.Format(m_resource.GetString("IDS_UPGRADE_FAILED", s_resourceCulture), iUpint);
                MessageBox.Show(this, strMsg, PEVistaStyleForm.s_strPanelExpressTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                _txtFileName.Focus();
                _txtFileName.SelectAll();

                return;
            }
            strMsg = m_resource.GetString("IDS_UPGRADE_DONE", s_resourceCulture);
            MessageBox.Show(this, strMsg, PEVistaStyleForm.s_strPanelExpressTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);        
            // Setting DialogResult on a form shown modally closes it.
            this.DialogResult = DialogResult.OK;
        }

        private void FmUpgrade_Load(object sender, EventArgs e)
        {
            int len = 0;

            _txtFileName.Focus();

            // Only a normal-lock licence queries the serial; a non-negative return counts as
            // success, and len is passed by reference.
            if( PanelSim.psGetLicenseType() == PanelSim.LicenseType.eLicenseNormalLock)
                if(PanelSim.psGetProductInfo((int)PanelSim.QueryContentType.HASPQC_SERIAL_NUMBER, hardwareID, ref len, true) >= 0)
                {
                    _txtFileName.Text = hardwareID.ToString() + ".upf";
                }
        }

        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog=new OpenFileDialog();
            fileDialog.DefaultExt="upf";
            fileDialog.Filter="*.upf (Upgrade Packet File)|*.upf";
            // Starts the picker at the current name so an earlier choice is kept.
            fileDialog.FileName= _txtFileName.Text;
            if(fileDialog.ShowDialog() == DialogResult.OK)
            {
                if(fileDialog.CheckFileExists)
                {
                    _txtFileName.Text=fileDialog.FileName;
                }
            }
        }

		#region Windows Form Designer generated code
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
            this._lblDeclaration = new System.Windows.Forms.Label();
            this._lblFileName = new System.Windows.Forms.Label();
            this._txtFileName = new System.Windows.Forms.TextBox();
            this._btnUpgrade = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._lblNote = new System.Windows.Forms.Label();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this._lblNote);
            this._MainFrame.Controls.Add(this._btnBrowse);
            this._MainFrame.Controls.Add(this._btnCancel);
            this._MainFrame.Controls.Add(this._btnUpgrade);
            this._MainFrame.Controls.Add(this._lblDeclaration);
            this._MainFrame.Controls.Add(this._lblFileName);
            this._MainFrame.Controls.Add(this._txtFileName);
            this._MainFrame.Location = new System.Drawing.Point(7, 28);
            this._MainFrame.Size = new System.Drawing.Size(388, 122);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(9, 7);
            this._lblWndTitle.Size = new System.Drawing.Size(87, 14);
            this._lblWndTitle.Text = "Upgrade...";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(400, 35);
            // 
            // _lblDeclaration
            // 
            this._lblDeclaration.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblDeclaration.Location = new System.Drawing.Point(8, 11);
            this._lblDeclaration.Name = "_lblDeclaration";
            this._lblDeclaration.Size = new System.Drawing.Size(371, 20);
            this._lblDeclaration.TabIndex = 0;
            this._lblDeclaration.Text = "Please use the file to upgrade the dongle.";
            // 
            // _lblFileName
            // 
            this._lblFileName.Location = new System.Drawing.Point(8, 35);
            this._lblFileName.Name = "_lblFileName";
            this._lblFileName.Size = new System.Drawing.Size(69, 20);
            this._lblFileName.TabIndex = 1;
            this._lblFileName.Text = "File Name:";
            // 
            // _txtFileName
            // 
            this._txtFileName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._txtFileName.Location = new System.Drawing.Point(77, 32);
            this._txtFileName.MaxLength = 16;
            this._txtFileName.Name = "_txtFileName";
            this._txtFileName.Size = new System.Drawing.Size(257, 21);
            this._txtFileName.TabIndex = 2;
            // 
            // _btnUpgrade
            // 
            this._btnUpgrade.Location = new System.Drawing.Point(163, 87);
            this._btnUpgrade.Name = "_btnUpgrade";
            this._btnUpgrade.Size = new System.Drawing.Size(117, 21);
            this._btnUpgrade.TabIndex = 6;
            this._btnUpgrade.Text = "Upgrade...";
            this._btnUpgrade.UseVisualStyleBackColor = true;
            this._btnUpgrade.Click += new System.EventHandler(this._btnUpgrade_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(299, 87);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(71, 21);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Location = new System.Drawing.Point(340, 31);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(38, 21);
            this._btnBrowse.TabIndex = 8;
            this._btnBrowse.Text = "...";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _lblNote
            // 
            this._lblNote.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblNote.Location = new System.Drawing.Point(8, 64);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(371, 20);
            this._lblNote.TabIndex = 9;
            // 
            // FmUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 156);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "FmUpgrade";
            this.Text = "FmUpgrade";
            this.Load += new System.EventHandler(this.FmUpgrade_Load);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion


     
        #endregion
}
}
