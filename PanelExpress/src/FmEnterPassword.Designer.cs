using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PanelExpress
{
    partial class FmEnterPassword
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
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
            this.Load += new System.EventHandler(this.FmEnterPassword_Load);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button _btnCancel;
        private Button _btnOK;
        private MaskedTextBox _pwdtxtPassword;
        private Label _lblDeclaration;
        private Label label1;
    }
}
