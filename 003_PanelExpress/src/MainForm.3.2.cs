using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using ReportManager;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;
using System.Xml;

namespace PanelExpress
{
	// Class declaration
	public partial class MainForm : PEVistaStyleForm
	{
        private void _clkWatch_Tick(object sender, EventArgs e)
        {
            if (m_nVistaSecurity != m_nSecurityRandom)
            {
                m_nRandomCount = 0;
                m_nSecurityRandom = m_nVistaSecurity;
                m_bCatch = true;
            }
            else
            {
                m_nRandomCount++;
                if (m_nRandomCount > 3)
                {
                    if (!_clkStop.Enabled && m_bCatch)
                    {
                        _clkStop.Enabled = true;
                        _clkStop.Start();
                    }
                    m_bCatch = false;
                    UInt64 nLicense = 0;
                    UInt16 nRandom = 0;
                    PanelSim.psGetLicense(ref nLicense, ref nRandom);
                    if (nLicense > 0)
                    {
                        m_nShow = ((m_nShow / 3) * 3);
                    }
                    if (nLicense == this.m_uLicense &&
                        m_nVistaSecurity == m_nSecurityRandom)
                    {
                        m_bOnGoing = true;
                    }
                }
            }

            if (m_nRandomCount > CLKWATCH_TICK_LIMIT)
            {
                base.OnClose(sender, e);
            }
        }

        private void _clkPCCameraView_Tick(object sender, EventArgs e)
        {
            if (!m_bRun)
            {
                return;
            }
            PanelSim.ps17msTimer();
        }//End of Function void _clkPCCameraView_Tick

        void GetRuntimeInfo()
        {
            MethodInvoker mi = new MethodInvoker(this._method_GetRunTimeInfo);
            // m_bRun is false when PE3 File is not yet loaded or PE3 File was stopped.
            int i = 0;
            for (; !m_bRun && i < CLKPANEL_INTERVAL; ++i)
            {
                Thread.Sleep(200);
            }
            i = 0;
            while (m_bRun)
            {
                if (i > 100)
                {
                    i = 0;
                    this.BeginInvoke(mi);
                }
                Thread.Sleep(200);
                ++i;
            }
        }

        void _method_GetRunTimeInfo()
        {
            UInt64 nLicense = 0;
            UInt16 nRandom = 0;
            PanelSim.psGetLicense(ref nLicense, ref nRandom);
            if (this.m_nErrCode == -4)
            {
                nRandom = 0;
            }
            if (nRandom % 6 == 1)
            {
                this.m_nShow += 2;
                nLicense = 0;
            }
            if (m_bOnGoing && m_nErrCode != -3)
            {
                this.m_nVistaSecurity = nRandom;
            }

            if (nLicense != this.m_uLicense)
            {
                this.m_nShow += 1;
                if ((nRandom % 3 != 1 || nRandom % 2 == 0) && m_nRandomCount < 3)
                {
                    this._clkShow.Enabled = true;
                    this._clkShow.Start();
                    return;
                }
            }
            else if (_clkStop.Enabled)
            {
                _clkStop.Stop();
                _clkStop.Enabled = false;
                m_usClockCount = 0;
            }
        }

        void PaintPanel(object state)
        {
            if (m_bRun)
            {
                if (!PanelSim.psResetTimer())
                {
                    MethodInvoker mi = new MethodInvoker(this._method_PaintPanel);
                    m_bRun = false;
                    this.BeginInvoke(mi);
                    return;
                }
                if (m_nShow < 2)
                {
                    m_nShow += 300;
                    return;
                }
                m_nShow -= 3;
                if (m_nShow % 3 > 0 && m_bCatch)
                {
                        m_bOnGoing = false;
                }
            }
        }

        void _method_PaintPanel()
        {
            this._ChildView.Visible = false;
            this._btnMain.Text = "Run";
            this._clkPanel.Stop();
            this._clkPanel.Enabled = false;
            this._clkWatch.Stop();
            this._clkWatch.Enabled = false;
            this._btnOpen.Enabled = true;
            this._btnMain.Visible = true;
            this._btnStop.Enabled = false;
            this._btnReport.Enabled = false;

            this._ChildFrame.Invalidate();
            if (this.WindowState == FormWindowState.Normal)
            {
                this.Visible = false;
                this.Hide();
                this.Size = new Size(_width_MainForm, _height_MainForm);
                this.LayoutComponent();
                this.ResetDrawRegion();
                this.ResetBackgroundBrush();
                this.ResizeMainButton();// Align Main Button in the center of the form...
                this.Visible = true;
                this.Show();
            }
        }//End of Function void PaintPanel

		private void OpenFile()
		{
            DialogResult nRes = this._opnFDlg.ShowDialog();

            if (nRes == DialogResult.OK && this._opnFDlg.CheckFileExists == true)
            {
                this.OpenPE3File();
                this.OpenXMLFile();
            }
        }

        public void OpenPE3File()
        {
            int nPos = _opnFDlg.FileName.LastIndexOf('\\');
            if (nPos > -1)
            {
                int nOpenRet = 0;
                try
                {
                    m_strlkpPath = this._opnFDlg.FileName;
                    nOpenRet = PanelSim.psOpen(this._opnFDlg.FileName);
                }
                catch (System.Exception e)
                {
                    string szError = e.Message;
                    MessageBox.Show(szError, "PE3 File Opening Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    this.ResetVariables();
                    return;
                }

                string szMessage = String.Empty;
                string fileName = String.Empty;

                switch (nOpenRet)
                {

                    /*
                     -1  : Open PE file error
                     0   : success
                     -3  : .e not match
                     -4  : log file access denied
                     -5  : open image file error

                     */
                    case (int)OpenStatusID.OPEN_DLL_NOT_FOUND:   // -99
                        break;
                    case (int)OpenStatusID.OPEN_PE3_FILE_ERR:    // -1
                        szMessage = String.Format(m_resource.GetString("IDS_OPENFILEERR", s_resourceCulture).Replace("\\n", "\n"), _opnFDlg.FileName, PanelSim.productName);
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        break;
                    case (int)OpenStatusID.OPEN_IDENTIFY_FILE_ERR:  // -3
                        szMessage = String.Format(this.m_resource.GetString("IDS_IDENTIFYFILEERR", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"), this._opnFDlg.FileName);
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.OPEN_LOGFILE_ERR:       // -4
                        szMessage = String.Format(this.m_resource.GetString("IDS_LOGFILEERRONOPEN", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"));
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.OPEN_IMAGE_ERR:        // -5
                        szMessage = String.Format(this.m_resource.GetString("IDS_OPENIMAGEFILEERR", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"));
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.OPEN_EXCEED_IO_POINTS_LIMIT_ERR:   // -6
                        szMessage = String.Format(this.m_resource.GetString("IDS_EXCEED_IO_POINTS_LIMIT", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"), _opnFDlg.FileName);
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.OPEN_EXCEED_LINKS_LIMIT_ERR:       // -7
                        szMessage = String.Format(this.m_resource.GetString("IDS_EXCEED_LINKS_LIMIT", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"), _opnFDlg.FileName);
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.OPEN_UNSUPPORTED_FEATURES_ERR:     // -8
                        szMessage = String.Format(this.m_resource.GetString("IDS_UNSUPPORTED_FEATURES", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"), _opnFDlg.FileName);
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;
                    case (int)OpenStatusID.EC_CODE_RESTRICTION:        // -9
                        szMessage = String.Format(this.m_resource.GetString("IDS_INVALID_LICENCE", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n"));
                        MessageBox.Show(szMessage, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.ResetVariables();
                        return;

                    default:
                        PanelSim.psSetWindowReady(false);
                        nPos = this._opnFDlg.FileName.LastIndexOf("\\");
                        fileName = String.Empty;
                        if (nPos > -1)
                        {
                            fileName = this._opnFDlg.FileName.Substring(nPos + 1, this._opnFDlg.FileName.Length - nPos - 1);
                        }
                        else
                        {
                            fileName = this._opnFDlg.FileName;
                        }

                        int nPos2 = fileName.LastIndexOf(".");
                        if (nPos2 > -1)
                        {
                            this._txtOpnFile.Text = fileName.Substring(0, nPos2);
                        }
                        else
                        {
                            this._txtOpnFile.Text = fileName;
                        }

                        //Activate all buttons
                        this._btnLink.Enabled = true;
                        this._btnOpen.Enabled = true;

                        if (this.m_bSimulate)
                        {
                            _btnMain.ButtonImageSourceName = "Simulate";
                        }
                        else
                        {
                            _btnMain.ButtonImageSourceName = "Run";
                        }

                        RegistryKey rkey;
                        rkey = Registry.LocalMachine.OpenSubKey(PanelExpress.Properties.Resources.PE_REG_PATH, true);
                        if (rkey == null)
                        {
                            rkey = Registry.LocalMachine.CreateSubKey(PanelExpress.Properties.Resources.PE_REG_PATH);
                        }
                        if (rkey != null)
                        {
                            rkey.SetValue(PanelExpress.Properties.Resources.PE_REG_KEY_PREV_FILE, this._opnFDlg.FileName);
                            rkey.Close();
                        }

                        LinkParameter lkpr = new LinkParameter();
                        m_strlkpPath = lkpr.CreateFile(m_strlkpPath);
                        if (m_strlkpPath != null)
                        {
                            lkpr.SetKenelParam(m_strlkpPath);
                        }
                        else
                        {
                            MessageBox.Show("Open pe3 file path error(file:MainForm.cs;  Function:OpenPE3File()!)", "Error message",
                             MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        }
                        break;
                }
            }
        }
     
        void ResetVariables() 
        {
            //clear _txtOpnFile
            _txtOpnFile.Text = string.Empty;
            _opnFDlg.FileName = string.Empty;
            _btnLink.Enabled = false;
            _btnReport.Enabled = false;

            _btnMain.ButtonImageSourceName = "Open";

            RegistryKey rkey;
            rkey = Registry.LocalMachine.OpenSubKey(PanelExpress.Properties.Resources.PE_REG_PATH, true);
            if (rkey != null)
            {
                rkey.DeleteValue(PanelExpress.Properties.Resources.PE_REG_KEY_PREV_FILE, false);
                rkey.Close();
            }
        }


        void CloseThreads()
		{
            PanelSim.psCloseThread(false);
			MethodInvoker mi = new MethodInvoker(this._method_CloseThreads);
			if (this.InvokeRequired)
			{
				this.BeginInvoke(mi);
			}

            m_databaseID = -1;
		}

		void _method_CloseThreads()
		{   
			this.Cursor = Cursors.Arrow;
           if (this.Owner != null)
			{
                    this.Owner.Show();
				((MainFormSkin)(this.Owner)).blnSecondTime = true;
			}

            if (PanelSim.peCmd.run)
            {
                _btnMain_Click(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        public void ChangeLanguage(Int32 nLanguageKLID, bool bSysMenu)
        {
            s_nCurrentLangID = nLanguageKLID;
            switch (s_nCurrentLangID)
            {
                case 1033://en-us
                    PEVistaStyleForm.s_resourceCulture = new System.Globalization.CultureInfo(LANG_ID_EN);
                    Thread.CurrentThread.CurrentUICulture = s_resourceCulture;
                    s_resourceFont = new Font("MS Reference Sans Serif", 8f); 
                    break;
                case 2052://Chinese Simplified : zh - CHS
                    PEVistaStyleForm.s_resourceCulture = new System.Globalization.CultureInfo(LANG_ID_CHS);
                    Thread.CurrentThread.CurrentUICulture = s_resourceCulture;
                    s_resourceFont = new Font("宋体", 9F);
                    break;
                case 1028://Chinese Traditional : zh-CHT
                    PEVistaStyleForm.s_resourceCulture = new System.Globalization.CultureInfo(LANG_ID_CHT);
                    Thread.CurrentThread.CurrentUICulture = s_resourceCulture;
                    s_resourceFont = new Font("宋体", 9F);
                    break;
                default:  //en-us
                    PEVistaStyleForm.s_resourceCulture = new System.Globalization.CultureInfo(LANG_ID_EN);
                    Thread.CurrentThread.CurrentUICulture = s_resourceCulture;
                    s_resourceFont = new Font("MS Reference Sans Serif", 8f);
                    break;
            }

            // To change all buttons and components
            base.ChangeLanguage();

            int nLangId = this.m_nUILangID;
            for (int i = 0; i < this.m_nLangIDs.Length; ++i)
            {
                if (m_nLangIDs[i] == nLanguageKLID)
                {
                    nLangId = i;
                }
            }

            if (nLangId != this.m_nUILangID && _fmLinkTable != null && !_fmLinkTable.IsDisposed)
            {
                _fmLinkTable.ChangeLanguage();
                _fmLinkTable.LayoutComponent();
                _fmLinkTable.ResetDrawRegion();
                _fmLinkTable.ResetBackgroundBrush();
            }

            if (bSysMenu || nLangId != this.m_nUILangID)
            {
                int hSysMenu = Win32.GetSystemMenu(this.Handle.ToInt32(), 0);
                int nCount = 7;
                //Delete the first 7 menu items
                for(int i = 0; i < nCount; ++i)
                {
                    Win32.DeleteMenu(hSysMenu, 0, Win32.WindowSetMenuItem.MF_BYPOSITION.GetHashCode());
                }
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_FULLSCREEN, m_resource.GetString("IDS_POPUP_MENU_FULL_SCREEN", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_MINIMIZE, m_resource.GetString("IDS_POPUP_MENU_MINIMIZE", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_SHOW_IN_SYSTRAY, m_resource.GetString("IDS_POPUP_MENU_NOTIFY", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_RESTORE, m_resource.GetString("IDS_POPUP_MENU_MENU", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, (uint)Win32.SysMnuCmdValues.SC_MOVE.GetHashCode(), m_resource.GetString("IDS_POPUP_MENU_MOVE", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0x0A00, 0, null); // MF_SEPARATOR | MF_BYPOSITION
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_CLOSE, m_resource.GetString("IDS_POPUP_MENU_CLOSE", PEVistaStyleForm.s_resourceCulture));
            }

            this.m_nUILangID = nLangId;

            switch (PanelSim.nOemNum)
            { 
                case 4:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_04", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 8:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_08", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 9:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_09", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 12:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_12", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 22:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_22", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 23:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_23", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 24:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_24", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 26:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_26", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 27:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_27", PEVistaStyleForm.s_resourceCulture);
                    break;

                case 28:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_28", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 29:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_29", PEVistaStyleForm.s_resourceCulture);
                    break;

                case 31:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_31", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 34:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_34", PEVistaStyleForm.s_resourceCulture);
                    break;

                default:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME", PEVistaStyleForm.s_resourceCulture);
                    break;
            }

            this._popItemAboutUs.Text = string.Format(this._popItemAboutUs.Text, PanelSim.productName);
            this._lblWndTitle.Text = string.Format(_lblWndTitle.Text, PanelSim.productName);

            /* Change the display of the titlebar when the language is switched */
            this.Invalidate();

            if (PanelSim.psGetLicenseType() == 1)
            {//Ac and Hs without HasED
                _popItemActivate.Text = m_resource.GetString("IDS_UPGRADE", PEVistaStyleForm.s_resourceCulture);
            }
            else
            {
                _popItemActivate.Text = m_resource.GetString("IDS_ACTIVATE", PEVistaStyleForm.s_resourceCulture);
            }
            // To change language of all popup menu items
            ChangeLanguage_ToolStripItems(this._popMnuPnlSimRClk, this.m_resource, s_resourceCulture, s_resourceFont);
            // XD Report
            ChangeLanguage_ReportManager();
        }

        public void ResizeMainButton()
        {
            if (this.m_bFirstResize)
            {
                this.m_bFirstResize = false;
            }
         

            int nPointX = 0;
            int nPointY = 0;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnMain.Size = new Size(180, 180);
                    nPointX = this._ChildFrame.Width - this._btnMain.Size.Width - 30;
                    nPointY = this._ChildFrame.Height - this._btnMain.Size.Height - 30;
                    break;
                default:
                    this._btnMain.Size = new Size((this._ChildFrame.Width + 5) / 3, (this._ChildFrame.Height + 7) / 2);
                    nPointX = (this._ChildFrame.Width + 2) / 3;
                    nPointY = this._ChildFrame.Height / 8;
                    break;
            }

            while (this._btnMain.Location.X != nPointX
                || this._btnMain.Location.Y != nPointY)
            {
                this._btnMain.Location = new Point(nPointX, nPointY);
                Thread.Sleep(1);
            }
        }

        public void ResizeChildView()
        {
            if (this._opnFDlg.FileName == string.Empty)
            {
                return;
            }
           
            int nWidth = 0;
            int nHeight = 0;

            PanelSim.psGetWndSize(-1, ref nWidth, ref nHeight);

            this._ChildView.Size = new Size(nWidth, nHeight);

            if (nWidth > this._ChildFrame.Width)
            {
                nWidth = this._ChildFrame.Width;
            }
            if (nHeight > this._ChildFrame.Height)
            {
                nHeight = this._ChildFrame.Height;
            }

            int nPositionX = (this._ChildFrame.Width - nWidth) / 2;
            int nPositionY = (this._ChildFrame.Height - nHeight) / 2;
            this._ChildView.Location = new Point(nPositionX, nPositionY < nPositionX ? nPositionY : nPositionX); // Position updated.            
        }//End of Function ResizeChildView
        
        public void NormalizeMainForm()
        {
            this.Visible = false;
            this.Hide();
            int nWidth = 0;
            int nHeight = 0;
            PanelSim.psGetWndSize(-1, ref nWidth, ref nHeight);
            nWidth = nWidth + 24;
            nHeight = nHeight + 30 + _ToolBar.Height + 8; // 8 pixels for Tool Bar edge margin.

            Rectangle workingRectangle = Screen.GetWorkingArea(this);

            nWidth =
                workingRectangle.Width > nWidth ? nWidth : workingRectangle.Width;
            nHeight =
                workingRectangle.Height > nHeight ? nHeight : workingRectangle.Height;

            this.Size = new Size(nWidth, nHeight);
            this._MainFrame.Size = new Size(this.Size.Width - 8, this.Size.Height - 30 - 4);

            if (Location.X + nWidth > workingRectangle.Width || Location.Y + nHeight > workingRectangle.Height)
            {
                //center main form if the original position was out of the screen
                Location = new Point(
                    (workingRectangle.Width - nWidth) / 2,
                    (workingRectangle.Height - nHeight) / 3);
            }
            this.LayoutComponent();
            this.ResetDrawRegion_MainForm();
            this.ResetBackgroundBrush();

            this.Visible = true;
            ResizeChildView();
            this.Show();
        }// End of Function NormalizeMainForm

        public void ResetDrawRegion_MainForm()
        {
            if (this.IsShowTitleBar)
            {
                this.ResetDrawRegion();
                this.ResetDrawRegion(this._MainFrame, 0x1f40 / this._MainFrame.Height);
            }
            else
            {
                this.ResetDrawRegion(this._MainFrame, 0x1f40 / this._MainFrame.Height);
                if (this.Region != null)
                {
                    this.Region.Dispose();
                    this.Region = null;
                }
                Region resFrameRegion = this._MainFrame.Region.Clone();
                resFrameRegion.Translate(this._MainFrame.Location.X, this._MainFrame.Location.Y);
                this.Region = resFrameRegion;
            }
        }

        public string GetCurrentFileName()
        {
            return this._opnFDlg.FileName;
        }

        #region Functions related to the setting

        public void SetAlwaysFullScreen()
        {
            if (this.m_bRun && this.WindowState == FormWindowState.Normal)
            {
                this.OnFullScreen(this, null);
                this.m_isFullScreen = true;
                this.m_bAlwayFullScreen = true;
            }
        }

        #endregion

        #region Methods related to Fan Copyright

        public Bitmap ClipImage(Point sourcePoint, Point destPoint, Size size)
        {
            IntPtr hBmp;

            IntPtr hdc = Win32.GetDC(Win32.GetDesktopWindow()); // Retrieve the handle of the screen's device context
            IntPtr memDC = Win32.CreateCompatibleDC(hdc); // Create a memory device context in the temporary memory
            hBmp = Win32.CreateCompatibleBitmap(hdc, size.Width, size.Height); // Create a bitmap object
            if (hBmp != IntPtr.Zero)
            {
                IntPtr hOld = Win32.SelectObject(memDC, hBmp);
                Win32.BitBlt(memDC, destPoint.X, destPoint.Y, size.Width, size.Height, hdc, sourcePoint.X, sourcePoint.Y, 0x00CC0020); // SRCCOPY
                Win32.SelectObject(memDC, hOld);
                Win32.DeleteDC(memDC);
                Win32.ReleaseDC(Win32.GetDesktopWindow(), hdc);
                Bitmap pBmp = Image.FromHbitmap(hBmp);
                Win32.DeleteObject(hBmp);
                GC.Collect();
                return pBmp;
            }
            return null;
        }

        #endregion

        void _btnReport_Click(object sender, EventArgs e)
        {
            this._fmReportManager.OpenReport((byte)0);
        }

        public int ReadReports(int totalBytes, IntPtr pReports)
        {
            if (totalBytes != 0)
            {
                Byte[] buffer = new Byte[totalBytes];
                Marshal.Copy(pReports, buffer, 0, totalBytes);
                MemoryStream memoryStream = new MemoryStream();
                memoryStream.Write(buffer, 0, totalBytes);

                if (this._fmReportManager == null)
                {
                    _fmReportManager = new PEReportManager();
                }
                this._fmReportManager.ReadReports(memoryStream, this.Handle);                
            }
            return 0;
        }

        public int OpenReport(int reportId)
        {
            Process processThis = Process.GetCurrentProcess();
            IntPtr windowhandle = processThis.MainWindowHandle;
            Win32.PostMessage(windowhandle, MainForm.ID_REPORT_OPEN, reportId, 0);
            return 0;
        }

        private void report_Open(IntPtr param)
        {
           if (_fmReportManager != null)
           {
               this._fmReportManager.OpenReport((byte)(int)param);
           }            
        }

        private void ChangeSkin_ReportManager()
        {
            if (_fmReportManager != null)
            {
                _fmReportManager.SetBackgroundColor(this.BackGroundMaskColor);
            }
        }

        private void ChangeLanguage_ReportManager()
        {
            if (_fmReportManager != null)
            {
                _fmReportManager.ChangeLanguage(Convert.ToUInt16(m_nUILangID));
            }
        }

        private void report_Refresh(IntPtr param)
        {
            ReportRefreshMessage rrm = new ReportRefreshMessage();
            rrm = (ReportRefreshMessage)Marshal.PtrToStructure(param, typeof(ReportRefreshMessage));
            if (m_databaseID >= 0 && m_databaseID < m_dbList.m_list.Count)
            {
                Database d = (Database)m_dbList.m_list[m_databaseID];
                int tableId = PanelSim.psGetTableAttrId(rrm.dataSource, rrm.dataSourceId);
                if (tableId > 0 && tableId <= d.m_tableAttrList.Count)
                {
                    DBTableAttr attr = (DBTableAttr)d.m_tableAttrList[tableId - 1];

                    string query = string.Format("SELECT * FROM {0}", attr.name);
                    if (rrm.condition != String.Empty)
                    {
                        query += " where ";
                        query += rrm.condition;
                    }

                    bool bIsOpen = d.Open();
                    DataTable dataTable = new DataTable();
                    bIsOpen = d.Fill(query, ref dataTable);
                    if (bIsOpen)
                    {
                        this._fmReportManager.Refresh((short)rrm.rptId, dataTable);
                    }
                    d.Close();
                }
            }
        }

        public static bool OpenRegKey_CU()
        {
            try
            {
                if (g_regKeyCU == null)
                {
                    g_regKeyCU = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                        PanelExpress.Properties.Resources.PE_REG_PATH, true);
                }
                if (g_regKeyCU == null)
                {
                    g_regKeyCU = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                        PanelExpress.Properties.Resources.PE_REG_PATH);
                    if (g_regKeyCU == null)
                    {
                        return false;
                    }
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AUTO_FULL_SCREEN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DIRECT_RUN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ERR_MSG, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_PSW_2_STOP, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CAPTIONBAR, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ON_TOP, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_FORCE_CLOSE, 0);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB, 0);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, 5);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB_AUTO, 1);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registration Operation Error: " + ex.Message,
                                s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return true;
        }
        public static void CloseRegKey_CU()
        {
            if (g_regKeyCU != null)
            {
                g_regKeyCU.Close();
                g_regKeyCU = null;
            }
        }

        private void OpenXMLFile()
        {
            m_XmlDocument = new XmlDocument();
            m_XmlDocument.XmlResolver = null;
            try
            {
                if (_opnFDlg.FileName.Length == 0)
                {
                    return;
                }

                String filename = _opnFDlg.FileName.Substring(0, _opnFDlg.FileName.LastIndexOf(".pe3")) + ".xml";

                if (File.Exists(filename))
                {
                    m_XmlDocument.Load(filename);
                    m_dbList.Serialize(m_XmlDocument, true);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Dynamically create a separate thread to connect to the database
        void ConnectDatabase(object state)
        {
            if (this.m_bRun & m_bConnectDb)
            {
                MethodInvoker mi = new MethodInvoker(this._method_ConnectDatabase);
                this.BeginInvoke(mi);
            }
        }//End of Function ConnectDatabase
	}//End of Class MainForm

}// End of Namespace PanelExpress 
