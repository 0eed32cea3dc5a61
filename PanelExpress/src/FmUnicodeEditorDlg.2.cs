/*
 * Edits one string that arrives as a native UTF-16 buffer, in a small topmost dialog. The
 * constructor decodes the buffer into the text box, caps input at maxLen characters and places the
 * dialog next to a point given by the caller. If the dialog would run past the right or bottom
 * edge of the screen, it moves to the other side of that point. OK stores the edited text in
 * m_newStr and closes with DialogResult.OK. Cancel closes with DialogResult.Cancel and leaves
 * m_newStr as it was, so callers read m_newStr only after an OK result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PanelExpress
{
    public partial class FmUnicodeEditorDlg : PEVistaStyleForm
    {   
        // 当前字符串长度
        public int m_curStrLen;
        // 编辑后的文本内容
        public string m_newStr;
        // 最大字符长度
        public int m_maxLen;
        // True for changing, false for not
        public bool m_cnfrm;
        // Position parameters
        public int m_x1, m_y1, m_x2;

        public FmUnicodeEditorDlg(IntPtr curStr, int curStrLen, IntPtr newStr, int maxLen, bool cnfrm, int x1, int x2, int y1, Point parent)
        {
            InitializeComponent();
            ChangeLanguage();
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            Control.CheckForIllegalCrossThreadCalls = false;

            m_curStrLen = curStrLen;
            m_maxLen = maxLen;
            m_cnfrm = cnfrm;
            m_x1 = x1; m_x2 = x2; m_y1 = y1;

            // 设置字符限制
            txtUnicodeText.MaxLength = m_maxLen;

            // 复制字符串
            Byte[] tempStr = new Byte[maxLen * 2];
            // Copies maxLen * 2 bytes, which is maxLen UTF-16 code units, so curStr must point to
            // at least that many readable bytes. The decoded text keeps every code unit in that
            // range, including any zero characters after the string.
            Marshal.Copy(curStr, tempStr, 0, maxLen * 2);
            txtUnicodeText.Text = Encoding.Unicode.GetString(tempStr);

            // 移动控件位置
            Win32.Rect r = default(Win32.Rect); Win32.GetClientRect(Handle, ref r);
            // The first choice is to the right of x2 and level with y1. Example: parent.X = 100,
            // x2 = 50 and a client width of 300 give x = 150; on a 1024-pixel-wide screen 450
            // fits, so x stays 150.
            int x = parent.X + m_x2;
            int y = parent.Y + m_y1;
            if (x + r.Width > Win32.GetSystemMetrics(0))
            {
                // GetSystemMetrics(0) is the primary screen width. When the dialog would pass it,
                // the dialog moves left of x1 so its right edge lands at parent.X + x1.
                x = parent.X + m_x1 - r.Width;
            }
            if (y + r.Height > Win32.GetSystemMetrics(1))
            {
                // The vertical case works the same way against the screen height from
                // GetSystemMetrics(1). The dialog moves up so its bottom edge lands at parent.Y +
                // y1.
                y = parent.Y + m_y1 - r.Height;
            }
            Location = new Point(x, y);

            // 设置tab选择
            txtUnicodeText.TabIndex = 0;
            txtUnicodeText.Focus();
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_newStr = txtUnicodeText.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
