using System;
using System.Windows.Forms;

namespace PanelExpress
{
    /// <summary>
    /// Shows one sub-link's parameters, read from the kernel (psGetSubLinkPara), and saves changes
    /// into the kernel and the .lkp file under the keys LinkParameter uses. Sub-links may be
    /// changed while the engine runs, as in the link table. Opened by a double-click on a sub-link
    /// row of FmLinkTable, whose row is updated after a change.
    /// </summary>
    public class FmSubLinkProperties : FmLinkProperties
    {
        // .lkp keys and kernel parameter indexes, as LinkParameter.ResetSubEthernet pairs them.
        static readonly string[] s_strEthernetKeys = { "Timeout", "Command Delay", "Network", "Priority" };
        static readonly int[] s_nEthernetParams = { 7, 8, 9, 10 };

        ComboBox _cmbShowError;

        public FmSubLinkProperties(int linkIndex, int subLinkIndex, int language, bool isCommunicating, bool isRunning, string lkpPath)
        {
            m_nLinkIndex = linkIndex;
            m_nSubLinkIndex = subLinkIndex;
            m_nType = 2;
            m_bIsEthernet = PanelSim.psIsEthernet(linkIndex);
            m_bIsRunning = isRunning;
            m_strlkpPath = lkpPath;
            m_strKeys = m_bIsEthernet ? s_strEthernetKeys : new string[0];
            m_nParams = m_bIsEthernet ? s_nEthernetParams : new int[0];

            InitTitle(Convert.ToString(linkIndex + 1) + "-" + Convert.ToString(subLinkIndex + 1), language);

            _cmbCommunication = AddCombo("Communication");
            _cmbCommunication.SelectedIndex = PanelSim.psGetSubLinkPara(linkIndex, subLinkIndex, 2) == 1 ? 0 : 1;
            _cmbShowError = AddCombo("Show Error Message");
            _cmbShowError.SelectedIndex = PanelSim.psGetSubLinkPara(linkIndex, subLinkIndex, 3) == 1 ? 0 : 1;

            _txtValues = new TextBox[m_strKeys.Length];
            for (int i = 0; i < m_strKeys.Length; i++)
            {
                _txtValues[i] = AddText(m_strKeys[i]);
                _txtValues[i].Text = PanelSim.psGetSubLinkPara(linkIndex, subLinkIndex, m_nParams[i]).ToString();
            }

            FinishLayout(isCommunicating, true);
        }

        protected override void _btnSave_Click(object sender, EventArgs e)
        {
            int[] nValues = ReadValues();
            if (nValues == null)
                return;

            string strSection = Convert.ToString(m_nLinkIndex + 1) + "-" + Convert.ToString(m_nSubLinkIndex + 1);
            int nCommunication = _cmbCommunication.SelectedIndex == 0 ? 1 : 0;
            int nShowError = _cmbShowError.SelectedIndex == 0 ? 1 : 0;
            PanelSim.psSetSubLinkPara(m_nLinkIndex, m_nSubLinkIndex, 2, nCommunication);
            Profile.SetValue(strSection, "Communication", nCommunication.ToString(), m_strlkpPath);
            PanelSim.psSetSubLinkPara(m_nLinkIndex, m_nSubLinkIndex, 3, nShowError);
            Profile.SetValue(strSection, "Show Error Message", nShowError.ToString(), m_strlkpPath);
            for (int i = 0; i < nValues.Length; i++)
            {
                PanelSim.psSetSubLinkPara(m_nLinkIndex, m_nSubLinkIndex, m_nParams[i], nValues[i]);
                Profile.SetValue(strSection, m_strKeys[i], nValues[i].ToString(), m_strlkpPath);
            }

            FmLinkTable fmLinkTable = Owner as FmLinkTable;
            if (fmLinkTable != null)
                fmLinkTable.UpdateTable(m_nLinkIndex, m_nSubLinkIndex, false, nCommunication);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
