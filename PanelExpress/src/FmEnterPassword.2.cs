using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace PanelExpress
{
	/// <summary>
	/// Dialog for entering password
	/// </summary>
	public class FmEnterPassword : PEVistaStyleForm
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.MaskedTextBox _pwdtxtPassword;
        /// <summary>
        /// Localization keys for these controls sit in their Tag values.
        /// </summary>
        private System.Windows.Forms.Label _lblDeclaration;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// English default, used only until ChangeLanguage replaces it with the localized resource
        /// string.
        /// </summary>
        string m_strNoAuthority = "Wrong password or you haven't the authority!";

        /// <summary>
        /// Constructor
        /// </summary>
        public FmEnterPassword(int iType)
        {
            InitializeComponent();

            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();

            ChangeLanguage();
            ShowVistaIcon = false;
            _pwdtxtPassword.Focus();
        }

        /// <summary>
        /// Change Language
        /// </summary>
        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
            // Runs from the constructor after InitializeComponent, so the localized text is in
            // place before the first OK click.
            m_strNoAuthority = m_resource.GetString("IDS_PASSWORD_NO_AUTHORITY", s_resourceCulture);
        }

        /// <summary>
        /// 'ok' button Click event handler
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Only a level above 4 (5 or more) is admitted; a lower level keeps the dialog open
            // with the text selected so it can be retyped at once.
            byte bLevel = PanelSim.psCheckPassword(_pwdtxtPassword.Text);
            if (bLevel > 4)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(this, m_strNoAuthority, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                _pwdtxtPassword.Focus();
                _pwdtxtPassword.SelectAll();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._pwdtxtPassword = new System.Windows.Forms.MaskedTextBox();
            this._lblDeclaration = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this.label1);
            this._MainFrame.Controls.Add(this._lblDeclaration);
            this._MainFrame.Controls.Add(this._pwdtxtPassword);
            this._MainFrame.Controls.Add(this._btnCancel);
            this._MainFrame.Controls.Add(this._btnOK);
            this._MainFrame.Size = new System.Drawing.Size(245, 86);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(9, 7);
            this._lblWndTitle.Size = new System.Drawing.Size(119, 14);
            this._lblWndTitle.Tag = "IDS_PASSWORD_TITLE";
            this._lblWndTitle.Text = "Enter Password";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(251, 35);
            // 
            // _btnOK
            // 
            this._btnOK.Location = new System.Drawing.Point(107, 50);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(58, 21);
            this._btnOK.TabIndex = 1;
            this._btnOK.Tag = "IDS_BUTTON_OK";
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(177, 50);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(58, 21);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Tag = "IDS_BUTTON_CANCEL";
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _pwdtxtPassword
            // 
            this._pwdtxtPassword.Location = new System.Drawing.Point(81, 26);
            this._pwdtxtPassword.Name = "_pwdtxtPassword";
            this._pwdtxtPassword.PasswordChar = '*';
            this._pwdtxtPassword.Size = new System.Drawing.Size(154, 20);
            this._pwdtxtPassword.TabIndex = 0;
            // 
            // _lblDeclaration
            // 
            this._lblDeclaration.AutoSize = true;
            this._lblDeclaration.Location = new System.Drawing.Point(8, 7);
            this._lblDeclaration.Name = "_lblDeclaration";
            this._lblDeclaration.Size = new System.Drawing.Size(227, 11);
            this._lblDeclaration.TabIndex = 3;
            this._lblDeclaration.Tag = "IDS_PASSWORD_COMMENT";
            this._lblDeclaration.Text = "Please enter the password to proceed.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 11);
            this.label1.TabIndex = 4;
            this.label1.Tag = "IDS_PASSWORD";
            this.label1.Text = "Password:";
            // 
            // FmEnterPassword
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 125);
            this.Name = "FmEnterPassword";
            this.Text = "FmPassword";
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion 

	}
}
