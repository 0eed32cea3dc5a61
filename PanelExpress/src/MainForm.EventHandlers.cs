/*
 * Runs the toolbar, popup menu, simulation view and timer events of the main window, all acting on
 * a shared run state in m_bRun. A left click on the main button initialises the PanelSim engine,
 * starts timers and the runtime-info thread, and switches the toolbar into run mode. The stop
 * handler reverses this when its checks allow, from the toolbar, the menu or a command that passes
 * its password as the sender. While running, mouse input on the child view is forwarded to the
 * simulator as touch events and the view repaints from the screen. Menu items change window size,
 * language and skin, saving choices to the registry when its key is open.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;
using PanelExpress.Properties;
using ReportManager;

namespace PanelExpress
{
    public partial class MainForm : PEVistaStyleForm
    {

        #region _ToolBar
        /// <summary>
        /// Starts a run or asks for a file; either way, a running link table is told to start its
        /// thread.
        /// </summary>
        public void _btnMain_Click(object sender, EventArgs e)
        {
            // While the cursor shows the wait state, which _btnStop_Click sets during shutdown,
            // the click is ignored.
            if (Cursor == Cursors.WaitCursor)
                return;

            // Only a left mouse click acts; a call with plain EventArgs skips straight to the
            // link-table step.
            if (e is MouseEventArgs && (e as MouseEventArgs).Button == MouseButtons.Left)
            {
                // Consumes a pending command-line request once: a file differing from the dialog's
                // current name is loaded as both PE3 and XML, then the request is cleared.
                if (PanelSim.peCmd.run)
                {
                    if (PanelSim.peCmd.fileName != String.Empty && PanelSim.peCmd.fileName != _opnFDlg.FileName)
                    {
                        _opnFDlg.FileName = PanelSim.peCmd.fileName;
                        OpenPE3File();
                        OpenXMLFile();
                    }
                    PanelSim.peCmd.run = false;
                    PanelSim.peCmd.fileName = String.Empty;
                }

                // With no file name yet the click opens a file instead of running; a click during
                // a run does nothing here.
                if (_opnFDlg.FileName == String.Empty)
                {
                    OpenFile();
                }
                else if (m_bRun == false)
                {
                    // The run goes on only when the dialog's CheckFileExists flag is set;
                    // otherwise state is reset.
                    if (_opnFDlg.CheckFileExists)
                    {
                        if (m_bAlwayFullScreen == true || m_bAutoFullScreen == true)
                        {
                            // Requests full screen and polls the window state, giving up after
                            // about 201 waits of CLKPANEL_INTERVAL ms so a window that never
                            // maximises cannot hang the click.
                            if (this.WindowState != FormWindowState.Maximized)
                            {
                                OnFullScreen(_btnMain, e);
                                int nWaitCount = 0;
                                while (this.WindowState != FormWindowState.Maximized)
                                {
                                    if (nWaitCount++ > 200)
                                        break;
                                    Thread.Sleep(CLKPANEL_INTERVAL);
                                }
                                // Only the always-full-screen option marks the session as full
                                // screen; auto full screen leaves m_isFullScreen as it was.
                                if (m_bAlwayFullScreen == true)
                                    m_isFullScreen = true;
                            }
                        }
                        try
                        {
                            // Engine start-up draws into the child view's window handle; a failed
                            // init ends the click silently.
                            if (!PanelSim.psInit(_ChildView.Handle, m_bSimulate, false, 0, 0))
                                return;

                            // A licence type of 0 shows the activation dialog, and the run goes on
                            // after it closes.
                            if (PanelSim.psGetLicenseType() == 0)
                            {
                                FmActivation fmActivation = new FmActivation();
                                fmActivation.ShowDialog(this);
                            }

                            PanelSim.psInitGlib1();

                            // The database is set up only once: after a positive result is stored,
                            // m_databaseID stays at 0 or more and this block is skipped.
                            if (m_databaseID < 0)
                            {
                                int nRet = PanelSim.psInitDataBase();
                                // Results -1 and 0 are ignored, -2 shows an open error, and any
                                // other value n stores n - 1; for example 3 gives database id 2.
                                switch (nRet)
                                {
                                    case -1:
                                    case 0:
                                        break;
                                    case -2:
                                        MessageBox.Show(this,
                                            m_resource.GetString("IDS_DB_ERR_OPEN", PEVistaStyleForm.s_resourceCulture),
                                            PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        break;
                                    default:
                                        m_databaseID = nRet - 1;
                                        break;
                                }
                            }

                            // Engine run codes become the error codes read by _clkShow_Tick: -1 to
                            // -1, -2 to -3, -3 to -4, and 0 to -2 without starting the timer;
                            // other results leave m_nErrCode unchanged.
                            switch (PanelSim.psRun1())
                            {
                                case -1:
                                    m_nErrCode = -1;
                                    _clkShow.Enabled = true;
                                    _clkShow.Start();
                                    break;
                                case -2:
                                    m_nErrCode = -3;
                                    _clkShow.Enabled = true;
                                    _clkShow.Start();
                                    break;
                                case -3:
                                    m_nErrCode = -4;
                                    _clkShow.Enabled = true;
                                    _clkShow.Start();
                                    break;
                                case 0:
                                    m_nErrCode = -2;
                                    break;
                            }
                            // A short pause before the view is shown and focused.
                            Thread.Sleep(200);

                            _ChildView.Visible = true;
                            _ChildView.Focus();

                            _btnStop.Enabled = true;
                            _popItemActivate.Enabled = false;

                            // Reports are enabled only if the report manager exists and reports it
                            // can load.
                            if (_fmReportManager != null &&  _fmReportManager.CanLoad())
                                _btnReport.Enabled = true;

                            if (WindowState == FormWindowState.Normal)
                            {
                                NormalizeMainForm();
                            }
                            else
                            {
                                ResizeChildView();
                            }

                            // A finished Thread cannot be started again, so a stopped runtime-info
                            // thread is replaced by a new one on GetRuntimeInfo.
                            if (_thread_GetRunTimeInfo.ThreadState == System.Threading.ThreadState.Unstarted)
                            {
                                _thread_GetRunTimeInfo.Start();
                            }
                            else if (_thread_GetRunTimeInfo.ThreadState == System.Threading.ThreadState.Stopped)
                            {
                                _thread_GetRunTimeInfo = new Thread(new ThreadStart(GetRuntimeInfo));
                                _thread_GetRunTimeInfo.Start();
                            }

                            // The old show-panel timer is disposed so that only one timer calls
                            // m_timeCallBackShowPanel, first at once and then every
                            // CLKPANEL_INTERVAL ms.
                            if (m_timerShowPanel != null)
                                m_timerShowPanel.Dispose();
                            m_timerShowPanel = new System.Threading.Timer(
                                new System.Threading.TimerCallback(m_timeCallBackShowPanel), null, 0, CLKPANEL_INTERVAL);

                            // With the database connection option on, the connect callback fires
                            // at once and then every m_nConnectDbInterval × CLKSTOP_TICK_LIMIT ×
                            // SHOW_SECURITY_ERROR_INTERVAL ms.
                            if (m_bConnectDb == true)
                            {
                                if (m_timerConnectDb != null)
                                    m_timerConnectDb.Dispose();

                                m_nConnectDbInterval = 1;
                                m_timerConnectDb = new System.Threading.Timer(
                                    new System.Threading.TimerCallback(m_timeCallBackConnectDb), null, 0, m_nConnectDbInterval * CLKSTOP_TICK_LIMIT * SHOW_SECURITY_ERROR_INTERVAL);
                            }
                            
                            _clkWatch.Enabled = true;
                            _clkWatch.Start();

                            _btnOpen.Enabled = false;
                            _btnMain.Visible = false;

                            _clkPCCameraView.Enabled = true;
                            _clkPCCameraView.Start();

                            // m_bRun is set last, after all timers are started; the paint and
                            // mouse handlers check it before they touch the engine.
                            m_bRun = true;
                            m_bFirstDraw = true;
                            m_nRandomCount = 0;

                            // Any shape region on the child frame is dropped so the frame paints
                            // as a full rectangle during the run.
                            if (_ChildFrame.Region != null)
                            {
                                _ChildFrame.Region.Dispose();
                                _ChildFrame.Region = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure at any step resets state and shows the exception text.
                            ResetVariables();
                            MessageBox.Show(this, ex.Message, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        ResetVariables();
                    }
                }
            }

            if (_fmLinkTable != null && m_bRun)
            {
                _fmLinkTable.m_bIsRunning = m_bRun;
                _fmLinkTable.StartThread();
            }
        }
        private void _btnOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }
        /// <summary>
        /// Ends a run or applies the after-stop option; a String sender marks a call from a
        /// command, and its text is used as the password.
        /// </summary>
        private void _btnStop_Click(object sender, EventArgs e)
        {
            Boolean bInvokeByCmd = false;
            String strCmdPw = "";
            if (sender != null &&  sender.GetType().Name == "String")
            {
                bInvokeByCmd = true;
                strCmdPw = sender.ToString();
            }

            // The after-stop option is read only for user stops; the value must be stored as an
            // integer, because it is cast to int.
            if (!bInvokeByCmd)
            {
                // Registry option: 0 stops normally, 1 closes the app, 2 closes and then shuts
                // Windows down. A command stop skips this option.
                // Without the key (it could not be opened) the stop is a normal one.
                int PE_OPTION_AFTER_STOP = (g_regKeyCU != null) ? (int)g_regKeyCU.GetValue(PanelExpress.Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 0) : 0;
                if (PE_OPTION_AFTER_STOP == 1)
                {
                    OnClose(null, null);
                    return;
                }
                else if (PE_OPTION_AFTER_STOP == 2)
                {
                    OnClose(null, null);

                    // Shutdown follows only if closing really ended the run; it calls WMI
                    // Win32Shutdown on each Win32_OperatingSystem instance.
                    if (!m_bRun)
                    {
                        ManagementClass mcWinOS = new ManagementClass("Win32_OperatingSystem");
                        mcWinOS.Get();

                        //you can't shutdown without security privileges 
                        mcWinOS.Scope.Options.EnablePrivileges = true;
                        ManagementBaseObject mboShutdown = mcWinOS.GetMethodParameters("Win32Shutdown");

                        //Flag 1 means we want to shut down the system. Use "2" to reboot. 
                        mboShutdown["Flags"] = "1";
                        mboShutdown["Reserved"] = "0";

                        foreach (ManagementObject manObj in mcWinOS.GetInstances())
                        {
                            manObj.InvokeMethod("Win32Shutdown", mboShutdown, null);
                        }
                    }

                    this.Cursor = Cursors.Arrow;
                    return;
                }
            }

            // Stopping needs one of three things: m_nRandomCount above CLKWATCH_TICK_LIMIT, no
            // password option, or a password that passes.
            if (m_bRun)
            {
                bool bCanStop;

                if (m_nRandomCount > CLKWATCH_TICK_LIMIT)
                {
                    bCanStop = true;
                }
                else if (m_bPsw2Stop)
                {
                    if (bInvokeByCmd == true)
                    {
                        // For a command stop the engine checks the passed text; only results above
                        // 4 permit the stop, and lower ones show a no-authority message.
                        byte bResult = PanelSim.psCheckPassword(strCmdPw);

                        if (bResult > 4)
                        {
                            bCanStop = true;
                        }
                        else
                        {
                            bCanStop = false;
                            MessageBox.Show(this,
                                m_resource.GetString("IDS_PASSWORD_NO_AUTHORITY", PEVistaStyleForm.s_resourceCulture),
                                PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        // A user stop asks for the password in a dialog, and only OK permits the
                        // stop.
                        FmEnterPassword frmEnterPassword = new FmEnterPassword(0);

                        if (frmEnterPassword.ShowDialog(this) == DialogResult.OK)
                            bCanStop = true;
                        else
                            bCanStop = false;

                        frmEnterPassword.Dispose();
                    }
                }
                else
                {
                    bCanStop = true;
                }

                if (bCanStop == true)
                {
                    m_bRun = false;
                    // A form that has an owner keeps its view visible and its toolbar as it is;
                    // only an unowned form returns to the idle layout.
                    if (this.Owner == null)
                        _ChildView.Visible = false;
                    _btnMain.Text = "Run";

                    _clkPanel.Stop();
                    _clkPanel.Enabled = false;
                    _clkWatch.Stop();
                    _clkWatch.Enabled = false;
                    _clkPCCameraView.Stop();
                    _clkPCCameraView.Enabled = false;

                    // Waits for the runtime-info thread up to 8 × 400 ms, about 3.2 s, then aborts
                    // it if it is still running.
                    int nWaitCount = 0;
                    while ((_thread_GetRunTimeInfo.ThreadState == System.Threading.ThreadState.Running) && nWaitCount++ < 8)
                    {
                        Thread.Sleep(400);
                    }
                    if ((_thread_GetRunTimeInfo.ThreadState == System.Threading.ThreadState.Running))
                    {
                        _thread_GetRunTimeInfo.Abort();
                    }
                    nWaitCount = 0;

                    if (m_timerShowPanel != null)
                    {
                        m_timerShowPanel.Dispose();
                        m_timerShowPanel = null;
                    }

                    if (m_timerConnectDb != null)
                    {
                        m_timerConnectDb.Dispose();
                        m_timerConnectDb = null;
                    }

                    // The stop clock is halted and its tick count cleared, so a later run starts
                    // counting from zero.
                    if (_clkStop.Enabled)
                    {
                        _clkStop.Stop();
                        _clkStop.Enabled = false;
                        m_usClockCount = 0;
                    }

                    // The wait cursor stays set, so _btnMain_Click ignores clicks until something
                    // else clears it.
                    Cursor = Cursors.WaitCursor;

                    // Programs started with ROF_AUTO_CLOSE end with the run.
                    CloseAttachedProcs();
                    // Closing threads runs on a separate thread, so the UI thread can go on
                    // restoring the window.
                    _thread_CloseThreads = new Thread(new ThreadStart(CloseThreads));
                    _thread_CloseThreads.Start();

                    // Leaves full screen through the restore handler and polls for the normal
                    // state, giving up after about 201 waits.
                    if (m_isFullScreen)
                    {
                        _popItemRestore_Click(_btnStop, e);
                        nWaitCount = 0;
                        while (WindowState != FormWindowState.Normal)
                        {
                            if (nWaitCount++ > 200)
                                break;
                            Thread.Sleep(CLKPANEL_INTERVAL);
                        }
                    }
                    m_nRandomCount = 0;

                    if (this.Owner == null)
                    {
                        _btnMain.Visible = true;
                        _btnOpen.Enabled = true;
                        _btnStop.Enabled = false;
                        _popItemActivate.Enabled = true;
                        _btnReport.Enabled = false;

                        _ChildFrame.Invalidate();

                        // In a normal window the form is hidden while it is relaid out; 792×566 is
                        // the frame size the restore handler computes for an 800×600 form.
                        if (this.WindowState == FormWindowState.Normal)
                        {
                            this.Visible = false;
                            Hide();

                            _MainFrame.Size = new Size(792, 566);

                            LayoutComponent();
                            ResetDrawRegion_MainForm();

                            ResetBackgroundBrush();
                            ResizeMainButton();

                            Visible = true;
                            Show();
                        }
                    }
                }
            }

            // The link table's running flag is synced even when the stop was refused.
            if (_fmLinkTable != null)
                _fmLinkTable.m_bIsRunning = m_bRun;
        }      
        /// <summary>
        /// Keeps at most one live link table: a new one is made if none exists or the old one was
        /// disposed, and otherwise the open one gets focus.
        /// </summary>
        private void _btnLink_Click(object sender, EventArgs e)
        {
            if (_fmLinkTable == null)
            {
                _fmLinkTable = new FmLinkTable(IsRunning, m_strlkpPath, m_strNetworkAdapters.Count, m_strSerialPorts);
                _fmLinkTable.Show(this);
            }
            else if(_fmLinkTable.IsDisposed)
            {
                _fmLinkTable = new FmLinkTable(IsRunning, m_strlkpPath, m_strNetworkAdapters.Count, m_strSerialPorts);
                _fmLinkTable.Show(this);
            }
            else
            {
                _fmLinkTable.Focus();
            }
        }
        /// <summary>
        /// Options and About are modal; their fields keep the disposed forms, which the skin
        /// handler checks with IsDisposed.
        /// </summary>
        private void _btnTool_Click(object sender, EventArgs e)
        {            
            _fmOptions = new FmOptions();
            _fmOptions.ShowDialog(this);
            _fmOptions.Dispose();
        }
        private void _btnHelp_Click(object sender, EventArgs e)
        {           
            _fmAboutBox = new AboutBox();
            _fmAboutBox.ShowDialog(this);
            _fmAboutBox.Dispose();
        }
        #endregion
        #region _ChildView
        /// <summary>
        /// While running, the engine draws into the view first, and the first draw of a run pauses
        /// SHOW_SECURITY_ERROR_INTERVAL ms once.
        /// </summary>
        private void _ChildView_Paint(object sender, PaintEventArgs e)
        {
            if (m_bRun)
            {
                PanelSim.psSetWindowReady(true);
                Rectangle childrect = _ChildView.ClientRectangle;
                PanelSim.psDraw(0, childrect);
                if (m_bFirstDraw)
                {
                    Thread.Sleep(SHOW_SECURITY_ERROR_INTERVAL);
                }
                m_bFirstDraw = false;
            }
            try
            {
                // The clip area is copied from the screen at its screen position and drawn back at
                // the same client point, under a lock on _ChildView.
                System.Threading.Monitor.Enter(_ChildView);
                Bitmap bmp = ClipImage(_ChildView.PointToScreen(new Point(e.ClipRectangle.X, e.ClipRectangle.Y)),
                    new Point(0, 0), new Size(e.ClipRectangle.Width, e.ClipRectangle.Height));
                e.Graphics.DrawImage(bmp, new Point(e.ClipRectangle.X, e.ClipRectangle.Y));
                bmp.Dispose();
            }
            catch (Exception ex)
            {
                // Capture errors show as a warning and do not end the paint.
                MessageBox.Show(ex.Message, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            System.Threading.Monitor.Exit(_ChildView);
        }
        /// <summary>
        /// Any button press while running sends TS_DOWN at the raw point, unless an error message
        /// is pending on _clkShow.
        /// </summary>
        private void _ChildView_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_bRun && !_clkShow.Enabled)
            {
                PanelSim.psAddTsInput((int)PanelSim.PsMouseEv.TS_DOWN, e.X, e.Y);
                lastPt = new Point(e.X, e.Y);
                _ChildView.Focus();
                // Mouse capture is released, so a drag that leaves the view does not keep its
                // events; MouseLeave then sends the closing TS_UP.
                _ChildView.Capture = false;
            }
        }
        /// <summary>
        /// A left release sends TS_UP at a point clamped inside the engine's view size.
        /// </summary>
        private void _ChildView_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bRun && !_clkShow.Enabled)
            {
                if (e.Button == MouseButtons.Left)
                {
                    int nX, nY, nViewWidth = 0, nViewHeight = 0;

                    nX = e.X;
                    nY = e.Y;

                    PanelSim.psGetWndSize(-1, ref nViewWidth, ref nViewHeight);
                    // Clamping example with a view 800 wide: x -5 becomes 3 and x 805 becomes 798;
                    // on the y axis 0 or less becomes 2 and the height or more becomes height - 2.
                    if (e.X <= 0)
                    {
                        nX = 3;
                    }
                    else if (e.X >= nViewWidth)
                    {
                        nX = nViewWidth - 2;
                    }

                    if (e.Y <= 0)
                    {
                        nY = 2;
                    }
                    else if (e.Y >= nViewHeight)
                    {
                        nY = nViewHeight - 2;
                    }

                    PanelSim.psAddTsInput((int)PanelSim.PsMouseEv.TS_UP, nX, nY);
                    // lastPt keeps the last point sent, which MouseLeave reuses.
                    lastPt = new Point(nX, nY);
                }
            }
        }
        /// <summary>
        /// Left-button drags send TS_MOVE with the same clamping as MouseUp.
        /// </summary>
        private void _ChildView_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bRun && !_clkShow.Enabled)
            {
                if (e.Button == MouseButtons.Left)
                {
                    int nX, nY, nViewWidth = 0, nViewHeight = 0;

                    nX = e.X;
                    nY = e.Y;

                    PanelSim.psGetWndSize(-1, ref nViewWidth, ref nViewHeight);
                    if (e.X <= 0)
                    {
                        nX = 3;
                    }
                    else if (e.X >= nViewWidth)
                    {
                        nX = nViewWidth - 2;
                    }

                    if (e.Y <= 0)
                    {
                        nY = 2;
                    }
                    else if (e.Y >= nViewHeight)
                    {
                        nY = nViewHeight - 2;
                    }
                    PanelSim.psAddTsInput((int)PanelSim.PsMouseEv.TS_MOVE, nX, nY);
                    lastPt = new Point(nX, nY);
                }
            }
        }
        /// <summary>
        /// Leaving the view while running sends TS_UP at the last sent point, even without a press
        /// before it.
        /// </summary>
        private void _ChildView_MouseLeave(object sender, EventArgs e)
        {
            if (m_bRun && !_clkShow.Enabled)
            {
                PanelSim.psAddTsInput((int)PanelSim.PsMouseEv.TS_UP, lastPt.X, lastPt.Y);
            }
        }
        #endregion
        #region _popItem
        private void _popItemClose_Click(object sender, EventArgs e)
        {
            OnClose(sender, e);
        }
        private void _popItemStop_Click(object sender, EventArgs e)
        {
            _btnStop_Click(sender, e);
        }
        private void _popItemSetting_Click(object sender, EventArgs e)
        {
            _btnTool_Click(sender, e);
        }
        private void _popItemLink_Click(object sender, EventArgs e)
        {
            _btnLink_Click(sender, e);
        }
        /// <summary>
        /// Opens the report manager with a zero window handle.
        /// </summary>
        private void _popItemReport_Click(object sender, EventArgs e)
        {
            report_Open(IntPtr.Zero);
        }
        /// <summary>
        /// Returns from full screen to a normal window; nothing happens unless the window is
        /// maximised, and the always-full-screen option blocks it during a run.
        /// </summary>
        private void _popItemRestore_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                if (!m_bAlwayFullScreen || !m_bRun)
                {
                    // The view is hidden during the relayout and shown again at the end.
                    if (m_bRun)
                        _ChildView.Visible = false;

                    // Both frame regions are disposed and cleared, so the relayout below rebuilds
                    // them for the new size.
                    if (_MainFrame.Region != null)
                    {
                        _MainFrame.Region.Dispose();
                        _MainFrame.Region = null;
                    }
                    if (_ChildFrame.Region != null)
                    {
                        _ChildFrame.Region.Dispose();
                        _ChildFrame.Region = null;
                    }

                    this.WindowState = FormWindowState.Normal;
                    // The frame fills the form minus 30 + 4 pixels in height and 4 + 4 in width.
                    _MainFrame.Height = Height - 30 - 4;
                    _MainFrame.Width = Width - 4 - 4;

                    if (m_bRun)
                    {
                        int nViewWidth = 0, nViewHeight = 0;
                        PanelSim.psGetWndSize(-1, ref nViewWidth, ref nViewHeight);
                        Rectangle monitor = Screen.GetWorkingArea(this);
                        // Target width is the view width plus 24, capped at the working area; a
                        // 1000 px view on a 1280 px area gives 1024, and a 1300 px view gives
                        // 1280.
                        int newWidth = nViewWidth + 24;
                        newWidth = (monitor.Width > newWidth) ? newWidth : monitor.Width;
                        if (this.Width != newWidth)
                            NormalizeMainForm();
                    }

                    LayoutComponent();
                    ResetDrawRegion();
                    ResetDrawRegion(_ChildFrame, RND_CORNER_CHILD_FRAME);

                    ResetBackgroundBrush();

                    _TitleBar.Visible = true;
                    _ToolBar.Visible = true;

                    // The child frame sits 4 px in, overlaps the toolbar by 4 px and fills the
                    // rest of the frame.
                    _ChildFrame.Location = new Point(4, _ToolBar.Height - 4);
                    _ChildFrame.Size = new Size(_MainFrame.Width - 6, _MainFrame.Height - _ToolBar.Height);

                    ResizeChildView();
                    ResizeMainButton();

                    if (m_bRun)
                    {
                        _ChildView.Visible = true;
                    }

                    m_isFullScreen = false;
                }
            }
        }
        /// <summary>
        /// Licence type 1 offers the upgrade dialog; any other type offers activation.
        /// </summary>
        private void _popItemActivate_Click(object sender, EventArgs e)
        {
            if (PanelSim.psGetLicenseType() == 1)
            {
                FmUpgrade fmUpgrade = new FmUpgrade();
                fmUpgrade.ShowDialog(this);
            }
            else
            {
                FmActivation fmActivation = new FmActivation();
                fmActivation.ShowDialog(this);
            }
        }
        private void _popItemAboutUs_Click(object sender, EventArgs e)
        {
            _btnHelp_Click(sender, e);
        }
        /// <summary>
        /// Switches the UI language from a menu item and updates the checkmarks; senders that are
        /// not owned menu items are ignored.
        /// </summary>
        private void _popItemChangeLanguage(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem;

            if (sender is ToolStripMenuItem)
            {
                menuItem = sender as ToolStripMenuItem;
            }
            else
            {
                return;
            }

            if (menuItem.Owner == null)
            {
                return;
            }
            else
            {
                // Every item in the owning menu is cast to ToolStripMenuItem, so the menu must
                // hold only such items.
                foreach (ToolStripMenuItem tmp in menuItem.Owner.Items)
                {
                    tmp.Checked = false;
                }
                menuItem.Checked = true;
            }
            // Starts from the current language, so an unknown sender leaves nLangID unchanged and
            // nothing is applied.
            int nLangID = m_nLangIDs[m_nUILangIndex];

            if (sender == _popMenuLangAuto)
                nLangID = m_nLangIDs[m_nSysLangIndex];
            else if (sender == _popMnuLangEN)
                nLangID = PEVistaStyleForm.LANG_ID_EN;
            else if (sender == _popMnuLangCHS)
                nLangID = PEVistaStyleForm.LANG_ID_CHS;
            else if (sender == _popMnuLangCHT)
                nLangID = PEVistaStyleForm.LANG_ID_CHT;

            // The language is applied only when it changes; a fixed choice is saved to the
            // registry.
            if (nLangID != m_nLangIDs[m_nUILangIndex])
            {
                if (sender != _popMenuLangAuto && g_regKeyCU != null)
                {
                    g_regKeyCU.SetValue(Resources.PE_LANGUAGE, nLangID);
                }
                ChangeLanguage(nLangID, false);
            }

            // Auto removes the saved language even when it matches the current one; false means a
            // missing value raises no error.
            if (sender == _popMenuLangAuto && g_regKeyCU != null)
            {
                g_regKeyCU.DeleteValue(Resources.PE_LANGUAGE, false);
            }
        }
        /// <summary>
        /// Applies the skin color at the chosen item's index; BGMColorList needs an entry for every
        /// item in the menu.
        /// </summary>
        private void _popItemChangeSkin(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem;

            if (sender is ToolStripMenuItem)
            {
                menuItem = sender as ToolStripMenuItem;
            }
            else
            {
                return;
            }

            if (menuItem.Owner == null)
            {
                return;
            }
            else
            {
                foreach (ToolStripMenuItem tmp in menuItem.Owner.Items)
                {
                    tmp.Checked = false;
                }
                menuItem.Checked = true;
            }
            int nIndex = menuItem.Owner.Items.IndexOf(menuItem);
            // The first item has a zero mask alpha; all the others use VISTA_FORM_SKIN_ALPHA.
            if (nIndex == 0)
            {
                this.BackGroundMaskAlpha = m_bgColorAlpha = 0;
            }
            else
            {
                this.BackGroundMaskAlpha = m_bgColorAlpha = VISTA_FORM_SKIN_ALPHA;
            }

            s_colorFrame = BGMColorList[nIndex];
            this.BackGroundMaskColor = BGMColorList[nIndex];
            m_bgColor = BGMColorList[nIndex];

            ResetBackgroundBrush();
            this.Invalidate(true);

            // Each open child form takes the new mask color and repaints; disposed ones are
            // skipped.
            if (_fmLinkTable != null && !_fmLinkTable.IsDisposed)
            {
                _fmLinkTable.BackGroundMaskColor = this.BackGroundMaskColor;
                _fmLinkTable.ResetBackgroundBrush();
                _fmLinkTable.Invalidate();
            }

            if (_fmOptions != null && !_fmOptions.IsDisposed)
            {
                _fmOptions.BackGroundMaskColor = this.BackGroundMaskColor;
                _fmOptions.ResetBackgroundBrush();
                _fmOptions.Invalidate();
            }

            if (_fmAboutBox != null && !_fmAboutBox.IsDisposed)
            {
                _fmAboutBox.BackGroundMaskColor = this.BackGroundMaskColor;
                _fmAboutBox.ResetBackgroundBrush();
                _fmAboutBox.Invalidate();
            }

            ChangeSkin_ReportManager();
            // The item index is saved as the theme number (when the key could be opened).
            if (g_regKeyCU != null)
                g_regKeyCU.SetValue(PanelExpress.Properties.Resources.PE_REG_KEY_THEME_COLOR_NUM, nIndex);
        }
        #endregion
        #region Timer Events
        /// <summary>
        /// Each tick while running resets the engine timer; if that fails the run ends, though the
        /// threads and timers stopped by _btnStop_Click are left as they are.
        /// </summary>
        private void _clkPanel_Tick(object sender, EventArgs e)
        {
            if (m_bRun == false)
            {
                return;
            }
            if (!PanelSim.psResetTimer())
            {
                m_bRun = false;
                _ChildView.Visible = false;
                _btnMain.Text = "Run";
                _clkPanel.Stop();
                _clkPanel.Enabled = false;
                _clkWatch.Stop();
                _clkWatch.Enabled = false;
                _clkPCCameraView.Stop();
                _clkPCCameraView.Enabled = false;

                _btnMain.Visible = true;
                _btnOpen.Enabled = true;
                _btnStop.Enabled = false;
                _btnReport.Enabled = false;

                _ChildFrame.Invalidate();

                if (this.WindowState == FormWindowState.Normal)
                {
                    this.Visible = false;
                    Hide();

                    // The form goes back to its stored size, not to a fixed frame size.
                    this.Size = new Size(_width_MainForm, _height_MainForm);

                    LayoutComponent();
                    ResetDrawRegion();

                    ResetBackgroundBrush();
                    ResizeMainButton();

                    Visible = true;
                    Show();
                }
            }
            else
            {
                // Counter example: 0 becomes 300, then falls by 3 per tick back to 0; a value off
                // a multiple of 3, such as 301 then 298, clears m_bOnGoing when m_bCatch is set.
                if (m_nShow < 2)
                {
                   m_nShow += 300;
                }
                else
                {
                    m_nShow -= 3;
                    if (((m_nShow % 3) > 0) && m_bCatch)
                        m_bOnGoing = false;
                }
            }
        }
        /// <summary>
        /// Closes the form during a run once the count passes CLKSTOP_TICK_LIMIT; post-increment
        /// compares the old value, so the close comes on tick CLKSTOP_TICK_LIMIT + 2.
        /// </summary>
        private void _clkStop_Tick(object sender, EventArgs e)
        {
            if ((m_usClockCount++) > CLKSTOP_TICK_LIMIT && m_bRun)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Shows the stored run error once: the timer is stopped first, so the message box cannot
        /// trigger further ticks.
        /// </summary>
        private void _clkShow_Tick(object sender, EventArgs e)
        {
            _clkShow.Stop();

            switch (m_nErrCode)
            {
                case -1:
                    MessageBox.Show(this,
                        m_resource.GetString("IDS_NO_USB_KEY", PEVistaStyleForm.s_resourceCulture),
                        PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case -2:
                    MessageBox.Show(this,
                        m_resource.GetString("IDS_USB_KEY_MISSING", PEVistaStyleForm.s_resourceCulture),
                        PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case -3:
                    // Code -3 adds the engine's last error number, formatted into the
                    // IDS_ERROR_CODE text, to the version message.
                    string strErrMsg = string.Format(m_resource.GetString("IDS_ERROR_CODE", PEVistaStyleForm.s_resourceCulture), PanelSim.psGetLastError());
                    MessageBox.Show(this,
                        m_resource.GetString("IDS_USB_KEY_WRONG_VERSION", PEVistaStyleForm.s_resourceCulture) + strErrMsg,                        
                        PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case -4:
                    MessageBox.Show(this,
                        m_resource.GetString("IDS_USB_KEY_WRONG_USER_PSW", PEVistaStyleForm.s_resourceCulture),
                        PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;

                default:
                    MessageBox.Show(this, "No Error - ASSERT",
                        PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }

            // Disabling the timer opens mouse input to the simulator again, since the view
            // handlers check _clkShow.Enabled.
            _clkShow.Enabled = false;
        }
        #endregion
    }
}
