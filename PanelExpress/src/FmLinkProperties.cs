using System;
using System.Drawing;
using System.Windows.Forms;

namespace PanelExpress
{
    /// <summary>
    /// Shows one link's parameters, read from the kernel (psGetLinkPara, psIsLinkEnabled), lets the
    /// user change them while the engine is stopped, and saves them into the kernel and the .lkp
    /// file under the keys LinkParameter uses. Reset puts the link back to the project's values.
    /// Opened by a double-click on a link row of FmLinkTable, which is refreshed after a change.
    /// </summary>
    public class FmLinkProperties : PEVistaStyleForm
    {
        // .lkp keys and kernel parameter indexes, as LinkParameter.SetKenelParam pairs them.
        static readonly string[] s_strEthernetKeys = { "IP Address", "Port", "Source Port", "Command Delay", "Retry Count", "Timeout", "Note Address" };
        static readonly int[] s_nEthernetParams = { 0, 3, 2, 4, 5, 6, 8 };
        static readonly string[] s_strSerialKeys = { "Panel Address", "PLC Address", "Baud Rate", "Data Bits", "Parity", "Stop Bits", "Command Delay", "Retry Count", "Timeout" };
        static readonly int[] s_nSerialParams = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        protected int m_nLinkIndex;
        protected int m_nSubLinkIndex;
        protected int m_nType;
        protected bool m_bIsEthernet;
        protected bool m_bIsRunning;
        protected string m_strlkpPath;
        protected string[] m_strKeys;
        protected int[] m_nParams;
        protected TextBox[] _txtValues;
        protected ComboBox _cmbPort;
        protected ComboBox _cmbCommunication;
        protected Label _lblStatus;
        protected Button _btnSave;
        protected Button _btnReset;
        protected Button _btnCancel;
        int m_nTop = 12;

        protected FmLinkProperties()
        {
        }

        public FmLinkProperties(int linkIndex, bool isEthernet, short type, int subLinkIndex, bool isCommunicating,
                                bool isRunning, string lkpPath, int ethernetCount, string[] serialPorts)
        {
            m_nLinkIndex = linkIndex;
            m_nSubLinkIndex = subLinkIndex;
            m_nType = type;
            m_bIsEthernet = isEthernet;
            m_bIsRunning = isRunning;
            m_strlkpPath = lkpPath;
            m_strKeys = isEthernet ? s_strEthernetKeys : s_strSerialKeys;
            m_nParams = isEthernet ? s_nEthernetParams : s_nSerialParams;

            InitTitle(Convert.ToString(linkIndex + 1), 0);

            // The port list: Ethernet 1..n, or the serial ports of this computer ("COMn") plus the
            // one the link uses now.
            _cmbPort = AddCombo("Link Port");
            if (isEthernet)
            {
                for (int i = 0; i < Math.Max(ethernetCount, PanelSim.psGetLinkPara(linkIndex, 1) + 1); i++)
                    _cmbPort.Items.Add("Ethernet " + (i + 1));
                _cmbPort.SelectedIndex = PanelSim.psGetLinkPara(linkIndex, 1);
            }
            else
            {
                string strCurrent = "COM" + (PanelSim.psGetLinkPara(linkIndex, 0) + 1);
                foreach (string strPort in serialPorts ?? new string[0])
                    if (strPort != null && strPort.StartsWith("COM") && !_cmbPort.Items.Contains(strPort))
                        _cmbPort.Items.Add(strPort);
                if (!_cmbPort.Items.Contains(strCurrent))
                    _cmbPort.Items.Add(strCurrent);
                _cmbPort.SelectedItem = strCurrent;
            }

            _txtValues = new TextBox[m_strKeys.Length];
            for (int i = 0; i < m_strKeys.Length; i++)
            {
                _txtValues[i] = AddText(m_strKeys[i]);
                _txtValues[i].Text = PanelSim.psGetLinkPara(linkIndex, m_nParams[i]).ToString();
            }

            _cmbCommunication = AddCombo("Communication");
            _cmbCommunication.SelectedIndex = PanelSim.psIsLinkEnabled(linkIndex, -1) ? 0 : 1;

            FinishLayout(isCommunicating, !isRunning);
        }

        /// <summary>
        /// Sets the title from the kernel's link or sub-link name (size first, then the name).
        /// </summary>
        protected void InitTitle(string strNumber, int nLanguage)
        {
            System.Text.StringBuilder sbName = new System.Text.StringBuilder(Math.Max(PanelSim.psGetLinkName(m_nLinkIndex, null), 64));
            PanelSim.psGetLinkName(m_nLinkIndex, sbName);
            if (m_nSubLinkIndex >= 0 && m_nType == 2)
                PanelSim.psGetSubLinkName(m_nLinkIndex, m_nSubLinkIndex, nLanguage, sbName);
            InitializeComponent();
            _lblWndTitle.Text = strNumber + " " + sbName;
            Text = _lblWndTitle.Text;
        }

        protected TextBox AddText(string strLabel)
        {
            TextBox txt = new TextBox();
            AddRow(strLabel, txt);
            return txt;
        }

        protected ComboBox AddCombo(string strLabel)
        {
            ComboBox cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            if (strLabel == "Communication" || strLabel == "Show Error Message")
                cmb.Items.AddRange(new object[] { "On", "Off" });
            AddRow(strLabel, cmb);
            return cmb;
        }

        void AddRow(string strLabel, Control ctrl)
        {
            Label lbl = new Label();
            lbl.Text = strLabel;
            lbl.Location = new Point(12, m_nTop + 3);
            lbl.Size = new Size(130, 16);
            ctrl.Name = "_" + strLabel.Replace(" ", "");
            ctrl.Location = new Point(150, m_nTop);
            ctrl.Size = new Size(150, 20);
            _MainFrame.Controls.Add(lbl);
            _MainFrame.Controls.Add(ctrl);
            m_nTop += 26;
        }

        protected void FinishLayout(bool isCommunicating, bool canEdit)
        {
            _lblStatus = new Label();
            _lblStatus.Location = new Point(12, m_nTop + 3);
            _lblStatus.Size = new Size(288, 16);
            _lblStatus.Text = m_bIsRunning ? (isCommunicating ? "Communicating" : "Not communicating") : "Engine stopped";
            _MainFrame.Controls.Add(_lblStatus);
            m_nTop += 26;

            _btnSave = AddButton("_btnSave", "&Save", 12);
            _btnReset = AddButton("_btnReset", "&Reset", 116);
            _btnCancel = AddButton("_btnCancel", "Cancel", 220);
            _btnSave.Click += new EventHandler(_btnSave_Click);
            _btnReset.Click += new EventHandler(_btnReset_Click);
            _btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = _btnCancel;

            foreach (Control ctrl in _MainFrame.Controls)
                if (ctrl is TextBox || ctrl is ComboBox)
                    ctrl.Enabled = canEdit;
            _btnSave.Enabled = canEdit;
            _btnReset.Enabled = canEdit;

            _MainFrame.Size = new Size(312, m_nTop + 34);
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            ShowVistaIcon = false;
        }

        Button AddButton(string strName, string strText, int nLeft)
        {
            Button btn = new Button();
            btn.Name = strName;
            btn.Text = strText;
            btn.Location = new Point(nLeft, m_nTop);
            btn.Size = new Size(80, 23);
            btn.UseVisualStyleBackColor = true;
            _MainFrame.Controls.Add(btn);
            return btn;
        }

        private void InitializeComponent()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// The numbers typed in the value boxes; null (and the box focused) when one is not a number.
        /// </summary>
        protected int[] ReadValues()
        {
            int[] nValues = new int[_txtValues.Length];
            for (int i = 0; i < _txtValues.Length; i++)
            {
                if (!Int32.TryParse(_txtValues[i].Text.Trim(), out nValues[i]))
                {
                    MessageBox.Show(this, m_strKeys[i] + ": not a number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtValues[i].Focus();
                    return null;
                }
            }
            return nValues;
        }

        /// <summary>
        /// Checks every number, then writes them into the kernel and the .lkp file.
        /// </summary>
        protected virtual void _btnSave_Click(object sender, EventArgs e)
        {
            int[] nValues = ReadValues();
            if (nValues == null)
                return;

            string strSection = Convert.ToString(m_nLinkIndex + 1);
            int nPort;
            if (m_bIsEthernet)
            {
                nPort = _cmbPort.SelectedIndex;
                PanelSim.psSetLinkPara(m_nLinkIndex, 1, nPort);
                Profile.SetValue(strSection, "Link Port", nPort.ToString(), m_strlkpPath);
            }
            else
            {
                // The file holds the 1-based COM number, the kernel the 0-based one.
                nPort = Convert.ToInt32(((string)_cmbPort.SelectedItem).Substring(3)) - 1;
                PanelSim.psSetLinkPara(m_nLinkIndex, 0, nPort);
                Profile.SetValue(strSection, "Link Port", (nPort + 1).ToString(), m_strlkpPath);
            }
            for (int i = 0; i < nValues.Length; i++)
            {
                PanelSim.psSetLinkPara(m_nLinkIndex, m_nParams[i], nValues[i]);
                Profile.SetValue(strSection, m_strKeys[i], nValues[i].ToString(), m_strlkpPath);
            }
            bool bEnable = _cmbCommunication.SelectedIndex == 0;
            if (PanelSim.psEnableLink(m_nLinkIndex, -1, bEnable) == 0)
                Profile.SetValue(strSection, "Communication", bEnable ? "1" : "0", m_strlkpPath);

            FmLinkTable fmLinkTable = Owner as FmLinkTable;
            // The link row's port and Communication cells and its sub-link rows are rebuilt from the
            // file just written (UpdateTable's link branch takes one index for both port and state).
            if (fmLinkTable != null)
                fmLinkTable.ResetLinkTable();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Puts the link (or sub-link) back to the project's values, in the kernel and the file.
        /// </summary>
        protected void _btnReset_Click(object sender, EventArgs e)
        {
            new LinkParameter().ResetlkpFile(false, m_nLinkIndex, m_nSubLinkIndex, m_nType, m_bIsEthernet, m_strlkpPath);
            FmLinkTable fmLinkTable = Owner as FmLinkTable;
            if (fmLinkTable != null)
                fmLinkTable.ResetLinkTable();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
