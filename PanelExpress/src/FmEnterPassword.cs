/*
 * Password prompt dialog: Load may open the on-screen keyboard, the OK handler checks the typed
 * text with PanelSim.psCheckPassword and returns DialogResult.OK only when the result exceeds 4,
 * otherwise warning and letting the user retry, and both exits close the keyboard.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace PanelExpress
{
    public partial class FmEnterPassword : PEVistaStyleForm
    {
        /// <summary>
        /// Default failure text; ChangeLanguage replaces it from resources during construction.
        /// </summary>
        private string m_strNoAuthority = "Wrong password or you haven't the authority!";

        public FmEnterPassword(int iType)
        {
            InitializeComponent();

            LayoutComponent();

            ResetDrawRegion();
            ResetBackgroundBrush();
            ChangeLanguage();
            this.ShowVistaIcon = false;
            _pwdtxtPassword.Focus();
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();

            m_strNoAuthority = m_resource.GetString("IDS_PASSWORD_NO_AUTHORITY",
                PEVistaStyleForm.s_resourceCulture);
        }

        private void FmEnterPassword_Load(object sender, EventArgs e)
        {
            if (MainForm.m_bRunOsk)
            {
                MainForm.RunOsKeyboard(null);
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // A result of 5 or more accepts; 4 or less falls to the warning branch.
            if (PanelSim.psCheckPassword(_pwdtxtPassword.Text) > 4)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                MainForm.CloseOsKeyboard();
                this.Close();
            }
            else
            {
                MessageBox.Show(this, m_strNoAuthority, s_strPanelExpressTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _pwdtxtPassword.Focus();
                // Selecting all lets the next typed password replace the rejected one.
                _pwdtxtPassword.SelectAll();
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, so the form closes by itself;
            // this handler only shuts the keyboard.
            MainForm.CloseOsKeyboard();            
        }
    }
}
