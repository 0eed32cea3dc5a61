using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace PanelExpress
{
	public partial class FmRenameFile : PEVistaStyleForm
	{
		private string m_strOriginalName;
		public string m_strNewName;

		public FmRenameFile(string originalName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The new name starts as the original, so Cancel leaves m_strNewName unchanged.
			m_strOriginalName = originalName;
			m_strNewName = originalName;

            ChangeLanguage();
            LayoutComponent();
			
			ResetDrawRegion();
			ResetBackgroundBrush();
            txtOriginalName.Text = m_strOriginalName;
            txtNewName.Text = m_strNewName;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			m_strNewName = txtNewName.Text;
			// Dispose closes the dialog. m_strNewName is a plain field, so the caller can still read
			// it afterwards.
			this.Dispose();
		}

        private void _lblWndTitle_Click(object sender, EventArgs e)
        {

        }

        
    }
}
