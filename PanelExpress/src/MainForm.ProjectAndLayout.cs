using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using System.Threading;
using System.Runtime;

using System.Reflection;

namespace PanelExpress
{
    /// <summary>
    /// Description of MainForm.
    /// </summary>
    public partial class MainForm : PEVistaStyleForm
    {
        public int OpenPE3File()
        {
            int lResult = 0;
            int nSlashIndex = _opnFDlg.FileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (nSlashIndex > -1)
            {
                int nOpenResult = 0;
                try
                {
                    m_strlkpPath = _opnFDlg.FileName;
                    nOpenResult = PanelSim.psOpen(_opnFDlg.FileName, false);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message, "PE3 File Opening Error", MessageBoxButtons.OK, MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    ResetVariables();
                    return lResult;
                }

                string strErrMsg = string.Empty;
                if (nOpenResult == (int)MagicNumber.GENERAL_RESULT.PE_RESULT_CANCEL)
                {
                    return lResult;    // open file is canceled by the user pressing cancel button
                }
                switch (nOpenResult)
                {
                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_OK:
                        {
                            lResult = (int)LinkParameter.LINK_FILE_TYPE.LINK_BACK_eD;
                        }
                        break;
                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_OLD_PE_FILE:

                        {
                            lResult = (int)LinkParameter.LINK_FILE_TYPE.LINK_FRONT_e3;
                        }
                        break;
                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_OPEN_FILE_FAILED:
                        {
                            MessageBox.Show(string.Format(m_resource.GetString("IDS_OPENFILEERR",
                                                                                 s_resourceCulture).Replace("\\n", "\n"),
                                                           _opnFDlg.FileName, PanelSim.productName),
                                             s_strPanelExpressTitle,
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Error,
                                             MessageBoxDefaultButton.Button1,
                                             MessageBoxOptions.DefaultDesktopOnly);
                            ResetVariables();
                            return lResult;
                        }

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_UNIDENTIFIED_FILE:

                        MessageBox.Show(string.Format(m_resource.GetString("IDS_IDENTIFYFILEERR", s_resourceCulture).Replace("\\n", "\n"),
                                                       _opnFDlg.FileName),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_LOG_FILE_OPEN_ERROR:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_LOGFILEERRONOPEN", s_resourceCulture).Replace("\\n", "\n")),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_BITMAP_FILE_OPEN_ERROR:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_OPENIMAGEFILEERR", s_resourceCulture).Replace("\\n", "\n")),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_CHECK_EXCEED_IO_POINTS_LIMIT:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_EXCEED_IO_POINTS_LIMIT", s_resourceCulture).Replace("\\n", "\n"),
                                                       _opnFDlg.FileName),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_CHECK_EXCEED_LINKS_LIMIT:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_EXCEED_LINKS_LIMIT", s_resourceCulture).Replace("\\n", "\n"),
                                                       _opnFDlg.FileName),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_HAS_UNSUPPORTED_FEATURES:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_UNSUPPORTED_FEATURES", s_resourceCulture).Replace("\\n", "\n"),
                            _opnFDlg.FileName),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    case (int)MagicNumber.GENERAL_RESULT.PE_RESULT_INVALID_LICENCE:
                        MessageBox.Show(string.Format(m_resource.GetString("IDS_INVALID_LICENCE", s_resourceCulture).Replace("\\n", "\n")),
                                         s_strPanelExpressTitle,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1,
                                         MessageBoxOptions.DefaultDesktopOnly);
                        ResetVariables();
                        return lResult;

                    default:
                        break;
                }

                PanelSim.psSetWindowReady(false);

                nSlashIndex = _opnFDlg.FileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);

                string strFileName = string.Empty;

                if (nSlashIndex > -1)
                {
                    strFileName = _opnFDlg.FileName.Substring(nSlashIndex + 1, _opnFDlg.FileName.Length - nSlashIndex - 1);
                }
                else
                {
                    strFileName = _opnFDlg.FileName;
                }

                int nDotIndex = strFileName.LastIndexOf(".");
                if (nDotIndex > -1)
                {
                    _txtOpnFile.Text = strFileName.Substring(0, nDotIndex);
                }
                else
                {
                    _txtOpnFile.Text = strFileName;
                }
                
                
                _btnLink.Enabled = true;
                _btnOpen.Enabled = true;
                if (m_bSimulate)
                {
                    _btnMain.ButtonImageSourceName = "Simulate";
                }
                else
                {
                    _btnMain.ButtonImageSourceName = "Run";
                }

                // write the open file name into the reg key
                Profile.SetOption(PanelExpress.Properties.Resources.PE_REG_KEY_PREV_FILE,
                                  _opnFDlg.FileName);

                LinkParameter tmpLinkParam = new LinkParameter();
                m_strlkpPath = tmpLinkParam.CreateLkpFile(_opnFDlg.FileName);
                if (m_strlkpPath != null)
                {
                    tmpLinkParam.SetKenelParam(m_strlkpPath);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Open pe3 file path error(file:MainForm.cs;  Function:OpenPE3File()!)", "Error message", MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }


            SetupContainers(PanelSim.psGetUsedContainer());

            return lResult;
        }
        private void ResetVariables()
        {
            _txtOpnFile.Text = string.Empty;
            _opnFDlg.FileName = string.Empty;
            _btnLink.Enabled = false;
            _btnReport.Enabled = false;
            _btnMain.ButtonImageSourceName = "Open";
            Profile.SetOption(PanelExpress.Properties.Resources.PE_REG_KEY_PREV_FILE, "");
        }
        private void CloseThreads()
        {
            PanelSim.psCloseThread(false);
            MethodInvoker method = new MethodInvoker(_method_CloseThreads);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(method);
            }
            m_databaseID = -1;
        }
        private void _method_CloseThreads()
        {
            this.Cursor = Cursors.Arrow;
            if (this.Owner != null)
            {
                this.Owner.Show();
                ((MainFormSkin)this.Owner).blnSecondTime = true;
            }

            if (PanelSim.peCmd.run)
            {
                _btnMain_Click(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }

        }
        public void ChangeLanguage(int nLanguageKLID, bool bSysMenu)
        {
            PEVistaStyleForm.s_nCurrentLangID = nLanguageKLID;

            switch (PEVistaStyleForm.s_nCurrentLangID)
            {
                case PEVistaStyleForm.LANG_ID_EN:
                    {
                        PEVistaStyleForm.s_resourceCulture = new CultureInfo(PEVistaStyleForm.LANG_ID_EN);
                        Thread.CurrentThread.CurrentUICulture = PEVistaStyleForm.s_resourceCulture;
                        s_resourceFont = new Font("MS Reference Sans Serif", 8.0f);
                    }
                    break;
                case PEVistaStyleForm.LANG_ID_CHS:
                    {
                        PEVistaStyleForm.s_resourceCulture = new CultureInfo(PEVistaStyleForm.LANG_ID_CHS);
                        Thread.CurrentThread.CurrentUICulture = PEVistaStyleForm.s_resourceCulture;
                        s_resourceFont = new Font("宋体", 9f); // important, modify font of Chinese
                    }
                    break;
                case PEVistaStyleForm.LANG_ID_CHT:
                    {
                        PEVistaStyleForm.s_resourceCulture = new CultureInfo(PEVistaStyleForm.LANG_ID_CHT);
                        Thread.CurrentThread.CurrentUICulture = PEVistaStyleForm.s_resourceCulture;
                        s_resourceFont = new Font("宋体", 9f); // important, modify font of Chinese
                    }
                    break;
                default:
                    {
                        PEVistaStyleForm.s_resourceCulture = new CultureInfo(PEVistaStyleForm.LANG_ID_EN);
                        Thread.CurrentThread.CurrentUICulture = PEVistaStyleForm.s_resourceCulture;
                        s_resourceFont = new Font("MS Reference Sans Serif", 8.0f);
                    }
                    break;
            }

            base.ChangeLanguage();
            int newUILangIndex = m_nUILangIndex;
            for (int i = 0; i < m_nLangIDs.Length; i++)
            {
                if (m_nLangIDs[i] == nLanguageKLID)
                {
                    newUILangIndex = i;
                }
            }
            if ((newUILangIndex != m_nUILangIndex) && (_fmLinkTable != null) && (!_fmLinkTable.IsDisposed))
            {
                _fmLinkTable.ChangeLanguage();
                _fmLinkTable.LayoutComponent();
                _fmLinkTable.ResetDrawRegion();
                _fmLinkTable.ResetBackgroundBrush();
            }

            if (bSysMenu || (newUILangIndex != m_nUILangIndex))
            {
                int hSysMenu = Win32.GetSystemMenu(this.Handle.ToInt32(), 0);
                // Delete standard menu items
                {
                    int itemCount = 7;
                    for (int i = 0; i < itemCount; i++)
                    {
                        Win32.DeleteMenu(hSysMenu, 0, (int)Win32.WindowSetMenuItem.MF_BYPOSITION);
                    }
                }


                // add extra menu cmds.
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_FULLSCREEN, m_resource.GetString("IDS_POPUP_MENU_FULL_SCREEN", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_MINIMIZE, m_resource.GetString("IDS_POPUP_MENU_MINIMIZE", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_SHOW_IN_SYSTRAY, m_resource.GetString("IDS_POPUP_MENU_NOTIFY", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_RESTORE, m_resource.GetString("IDS_POPUP_MENU_MENU", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0, (uint)(Win32.SysMnuCmdValues.SC_MOVE), m_resource.GetString("IDS_POPUP_MENU_MOVE", PEVistaStyleForm.s_resourceCulture));
                Win32.AppendMenu(hSysMenu, 0x0A00, 0, null);       // separator
                Win32.AppendMenu(hSysMenu, 0, ID_CMD_CLOSE, m_resource.GetString("IDS_POPUP_MENU_CLOSE", PEVistaStyleForm.s_resourceCulture));
            }
            m_nUILangIndex = newUILangIndex;
            switch (PanelSim.nOemNum)
            {
                case (int)PanelConst.OEM_NO_04:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_04", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_08:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_08", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_09:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_09", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_12:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_12", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_22:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_22", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_23:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_23", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_24:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_24", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_26:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_26", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_27:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_27", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_28:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_28", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_29:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_29", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_31:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_31", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_34:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_34", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_50:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_50", PEVistaStyleForm.s_resourceCulture);
                    break;
                case (int)PanelConst.OEM_NO_52:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME_52", PEVistaStyleForm.s_resourceCulture);
                    break;
                default:
                    PanelSim.productName = m_resource.GetString("IDS_PRODUCT_NAME", PEVistaStyleForm.s_resourceCulture);
                    break;
            }
            _popItemAboutUs.Text = string.Format(_popItemAboutUs.Text, PanelSim.productName);

            _lblWndTitle.Text = string.Format(_lblWndTitle.Text, PanelSim.productName);
            this.Invalidate();
            if (PanelSim.psGetLicenseType() == ((int)PanelConst.LICENSE_KEY_TYPE.LICENSE_KEY_TRIAL))
            {
                _popItemActivate.Text = m_resource.GetString("IDS_UPGRADE", PEVistaStyleForm.s_resourceCulture);
            }
            else
            {
                _popItemActivate.Text = m_resource.GetString("IDS_ACTIVATE", PEVistaStyleForm.s_resourceCulture);
            }
            ChangeLanguage_ToolStripItems(_popMnuPnlSimRClk, m_resource, PEVistaStyleForm.s_resourceCulture, s_resourceFont);
            ChangeLanguage_ReportManager();
        }
        public void ResizeMainButton()
        {
            if (m_bFirstResize)
            {
                m_bFirstResize = false;
            }
            int dstX, dstY;

            switch (PanelSim.nOemNum)
            {
                case (int)PanelConst.OEM_NO_08:
                    _btnMain.Size = new Size(180, 180);
                    dstX = _ChildFrame.Width - _btnMain.Size.Width - 30;
                    dstY = _ChildFrame.Height - _btnMain.Size.Height - 30;
                    break;
                case (int)PanelConst.OEM_NO_50:
                    _btnMain.Size = new Size((_ChildFrame.Width + 5) / 4 - RND_CORNER_MAIN_FRAME,
                                               (_ChildFrame.Height + 7) / 4);
                    dstX = _ChildFrame.Width / 2 - _btnMain.Size.Width / 2 + 5;
                    dstY = _ChildFrame.Height - _btnMain.Size.Height - CLKPANEL_INTERVAL;
                    break;
                default:
                    _btnMain.Size = new Size((_ChildFrame.Width + 5) / 3,
                                               (_ChildFrame.Height + 7) / 2);
                    dstX = (_ChildFrame.Width + 2) / 3;
                    dstY = _ChildFrame.Height / 8;
                    break;
            }
            while (_btnMain.Location.X != dstX || _btnMain.Location.Y != dstY)
            {
                _btnMain.Location = new Point(dstX, dstY);
                Thread.Sleep(1);
            }
        }
        public void ResizeChildView()
        {
            if (this._opnFDlg.FileName == string.Empty)
            {
                return;
            }
            int nWidth = 0, nHeight = 0;
            PanelSim.psGetWndSize(-1, ref nWidth, ref nHeight);
            _ChildView.Size = new Size(nWidth, nHeight);
            if (nWidth > _ChildFrame.Width)
            {
                nWidth = _ChildFrame.Width;
            }
            if (nHeight > _ChildFrame.Height)
            {
                nHeight = _ChildFrame.Height;
            }
            int x = (_ChildFrame.Width - nWidth) / 2;
            int y = (_ChildFrame.Height - nHeight) / 2;
            _ChildView.Location = new Point(x, (y < x) ? y : x);

        }
        public void NormalizeMainForm()
        {
            this.Visible = false;
            this.Hide();

            int nWndWidth = 0, nWndHeight = 0;

            PanelSim.psGetWndSize(-1, ref nWndWidth, ref nWndHeight);

            Rectangle workingArea = Screen.GetWorkingArea(this);

            int nMainWndWidth = nWndWidth + 24;
            int nMainWndHeight = nWndHeight + 30 + _ToolBar.Height + 8;

            nMainWndWidth = (workingArea.Width > nMainWndWidth) ? nMainWndWidth : workingArea.Width;
            nMainWndHeight = (workingArea.Height > nMainWndHeight) ? nMainWndHeight : workingArea.Height;

            this.Size = new Size(nMainWndWidth, nMainWndHeight);

            if (((this.Location.X + nMainWndWidth) > workingArea.Width) ||
                 ((this.Location.Y + nMainWndHeight) > workingArea.Height))
            {
                this.Location = new Point((workingArea.Width - nMainWndWidth) / 2, (workingArea.Height - nMainWndHeight) / 3);
            }

            _MainFrame.Size = new Size(this.Size.Width - 8, this.Size.Height - 30 - 4);

            this.LayoutComponent();

            this.ResetDrawRegion_MainForm();

            this.ResetBackgroundBrush();

            this.Visible = true;     
            this.ResizeChildView();
            base.Show();
        }
        public void ResetDrawRegion_MainForm()
        {
            if (IsShowTitleBar)
            {
                this.ResetDrawRegion();  //_MainFrame   
                this.ResetDrawRegion(_MainFrame, RND_CORNER_MAIN_FRAME * 800 / _MainFrame.Height);  //_MainFrame         
            }
            else
            {
                this.ResetDrawRegion(_MainFrame, RND_CORNER_MAIN_FRAME * 800 / _MainFrame.Height);  //_MainFrame
                if (this.Region != null)
                {
                    this.Region.Dispose();
                    this.Region = null;
                }
                Region tmpRegion = _MainFrame.Region.Clone();
                tmpRegion.Translate(_MainFrame.Location.X, _MainFrame.Location.Y);
                this.Region = tmpRegion;
            }
        }
        public string GetCurrentFileName()
        {
            return _opnFDlg.FileName;
        }
        public void SetAlwaysFullScreen()
        {
            if (m_bRun && this.WindowState == FormWindowState.Normal)
            {
                OnFullScreen(this, null);
                m_isFullScreen = true;
                m_bAlwayFullScreen = true;
            }
        }

        #region Screen Capture
        public System.Drawing.Bitmap ClipImage(System.Drawing.Point sourcePoint, System.Drawing.Point destPoint, System.Drawing.Size size)
        {
            IntPtr hScrDC = Win32.GetDC(Win32.GetDesktopWindow());

            //create memory device context
            IntPtr hMemDC = Win32.CreateCompatibleDC(hScrDC);

            // create a bitmap compatible with the screen DC
            IntPtr hBitmap = Win32.CreateCompatibleBitmap(hScrDC, size.Width, size.Height);

            // handle error
		    if (hBitmap != IntPtr.Zero)
		    {
			    // select new bitmap into memory DC
                IntPtr hOldBitmap = Win32.SelectObject(hMemDC, hBitmap);

			    // bit-block transfer into our compatible memory DC (SRCCOPY)
                Win32.BitBlt(hMemDC, destPoint.X, destPoint.Y, size.Width, size.Height, hScrDC,
					        sourcePoint.X, sourcePoint.Y, 0x00CC0020);
			    // select old bitmap back into memory DC and get handle to bitmap of the screen

                Win32.SelectObject(hMemDC, hOldBitmap);

			    // clean up

			    // delete memory DC
                Win32.DeleteDC(hMemDC);


                // release DC
                Win32.ReleaseDC(Win32.GetDesktopWindow(), hScrDC);

			    // create .NET Bitmap from the hBitmap.
                System.Drawing.Bitmap bitmap = System.Drawing.Image.FromHbitmap(hBitmap);

                // delete bitmap
                Win32.DeleteObject(hBitmap);

                // force garbage collection.
                System.GC.Collect();


			    // return the bitmap
			    return bitmap;
		    }

		    // No GDI device context here (Mono): copy the screen through System.Drawing.
		    Bitmap screenBitmap = new Bitmap(size.Width, size.Height);
		    using (Graphics g = Graphics.FromImage(screenBitmap))
		        g.CopyFromScreen(sourcePoint, destPoint, size);
		    return screenBitmap;
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A window closed while running ends the run-time info thread and the panel timer's work.
            m_bRun = false;
            CloseRegKey_CU();
            PanelSim.psDeleteAll();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }
    }
}
