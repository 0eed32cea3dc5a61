/*
 * A text-entry dialog that loads a UTF-16 string from unmanaged memory into a text box, lets the
 * user edit it, and hands the edited text back through m_newStr. The constructor places the dialog
 * beside a point given in screen coordinates and flips it left or up when it would run off the
 * screen. On load it may start the on-screen keyboard, and both buttons close that keyboard before
 * closing the dialog.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ReportManager;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    public class FmUnicodeEditorDlg : PEVistaStyleForm
    {
        public int m_curStrLen;
        /// <summary>
        /// Set only by the OK handler, so callers should read it only after the dialog closes with
        /// DialogResult.OK.
        /// </summary>
        public string m_newStr;
        /// <summary>
        /// Limits typing in the text box and sets how many UTF-16 units are read from curStr.
        /// </summary>
        public int m_maxLen;
        public bool m_cnfrm;
        /// <summary>
        /// m_x1, m_x2 and m_y1 are offsets from the parent point, used only to place the dialog.
        /// </summary>
        public int m_x1;
        public int m_y1;
        public int m_x2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtUnicodeText;

        public FmUnicodeEditorDlg(IntPtr curStr, int curStrLen,IntPtr newStr, int maxLen, bool cnfrm, int x1, int x2, int y1, System.Drawing.Point parent)
        {
            InitializeComponent();
            ChangeLanguage();
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;

            this.m_curStrLen = curStrLen;
            this.m_maxLen = maxLen;
            this.m_cnfrm = cnfrm;
            this.m_x1 = x1;
            this.m_x2 = x2;
            this.m_y1 = y1;

            this.txtUnicodeText.MaxLength = this.m_maxLen;

            // Two bytes per UTF-16 unit: a maxLen of 10 reads 20 bytes, so curStr must point to at
            // least that many readable bytes.
            byte[] bArray = new byte[maxLen * 2];

            Marshal.Copy(curStr, bArray, 0, maxLen * 2);

            // The text ends at the first NUL, as in a Windows edit control.
            this.txtUnicodeText.Text = Encoding.Unicode.GetString(bArray).Split('\0')[0];

            Win32.Rect r = new Win32.Rect();

            // Reading Handle creates the window if needed, so the client size is known before the
            // dialog is placed.
            Win32.GetClientRect(this.Handle, ref r);

            int xPos = parent.X + m_x2;
            int yPos = parent.Y + m_y1;

            // If the parent X is 100, m_x2 is 800, the width is 300 and the screen is 1024 wide,
            // 1200 would overflow, so the dialog moves left to end at parent.X + m_x1.
            if (xPos + r.Width > Win32.GetSystemMetrics(Win32.SM_CXSCREEN))
            {
                xPos = parent.X + m_x1 - r.Width;
            }

            // Same test vertically: on overflow the dialog's bottom edge is placed at parent.Y +
            // m_y1.
            if (yPos + r.Height > Win32.GetSystemMetrics(Win32.SM_CYSCREEN))
            {
                    yPos = parent.Y + m_y1 - r.Height;
            }

            this.Location = new System.Drawing.Point(xPos, yPos);
            this.txtUnicodeText.TabIndex = 0;
            this.txtUnicodeText.Focus();
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
        }

        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;


            
            MainForm.CloseOsKeyboard();
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is copied before Close so it stays readable after the dialog is gone.
            this.m_newStr = this.txtUnicodeText.Text;
            this.DialogResult = DialogResult.OK;


            MainForm.CloseOsKeyboard();
            this.Close();
        }

        private void FmUnicodeEditorDlg_Load(object sender, System.EventArgs e)
        {
            // The on-screen keyboard starts only when the main form's flag asks for it.
            if(MainForm.m_bRunOsk)
            {
                MainForm.RunOsKeyboard(null);
            }
        }

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.Load += new System.EventHandler(this.FmUnicodeEditorDlg_Load);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
