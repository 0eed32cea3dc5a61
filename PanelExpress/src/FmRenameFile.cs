using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace PanelExpress
{
	public partial class FmRenameFile : PEVistaStyleForm
	{
		private string m_nOriginalName;
		public string m_nNewName;

		public FmRenameFile(string originalName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The new name starts as the original, so Cancel leaves m_nNewName unchanged.
			m_nOriginalName = originalName;
			m_nNewName = originalName;

            ChangeLanguage();
            LayoutComponent();
			
			ResetDrawRegion();
			ResetBackgroundBrush();
            txtOriginalName.Text = m_nOriginalName;
            txtNewName.Text = m_nNewName;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			m_nNewName = txtNewName.Text;
			// Dispose closes the dialog. m_nNewName is a plain field, so the caller can still read
			// it afterwards.
			this.Dispose();
		}

        private void _lblWndTitle_Click(object sender, EventArgs e)
        {

        }

        
    }
}
