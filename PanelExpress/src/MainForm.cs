/*
 * Starts and runs the main window of the panel simulator. _method_Initialize builds a table of
 * managed callbacks and gives it to the native kernel through PanelSim.psInitKernel. It then
 * registers the licence window, reads saved options when an ini path is set, chooses a language
 * and a file to reopen, and may start the run at once. Key handlers turn navigation, function,
 * Enter and Escape keys into kernel up/down events, while KeyPress buffers characters for a timer
 * that sends them as one key or as a scanner string. Static progress methods send the shared
 * _initProgressInfo structure to the process's main window with WM_COPYDATA.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Management;
using Microsoft.Win32;
using System.Collections;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Net.Mail;
using System.Net.Sockets;
using PanelExpress.Properties;

using _MainFrame = PanelExpress.MainForm;


namespace PanelExpress
{
    public partial class MainForm : PEVistaStyleForm
    {
        /// <summary>
        /// Startup runs in a fixed order: kernel callbacks, then the licence handle, then saved
        /// options, then layout, ports and hotkeys, and finally the optional auto-start.
        /// psInitKernel is the first PanelSim call in this method.
        /// </summary>
        private void _method_Initialize()
        {

            this._clkPanel.Interval = CLKPANEL_INTERVAL;

            //--------------------- Language -----------------------

            m_nSysLangIndex = 0;
            // The current UI culture's keyboard layout id is matched against m_nLangIDs. The first
            // match becomes the system language index, and with no match the index stays 0.
            int keyboardLayoutId = System.Threading.Thread.CurrentThread.CurrentUICulture.KeyboardLayoutId;
            for (int i = 0; i < m_nLangIDs.Length; i++)
            {
                if (keyboardLayoutId == m_nLangIDs[i])
                {
                    this.m_nSysLangIndex = i;
                    break;
                }
            }
            m_nUILangIndex = 0;

            // If the working area is smaller than the design size in either width or height, the
            // form falls back to 640x480. For example, a work area that is wide enough but shorter
            // than _height_MainForm still triggers the fallback.
            Rectangle wa = Screen.GetWorkingArea(this);
            if ((wa.Size.Width < _width_MainForm) || (wa.Size.Height < _height_MainForm))
            {
                this._width_MainForm = 640;
                this._height_MainForm = 480;
            }
            // 調整大小,符合Frame大小
            this._MainFrame.Size = new Size(_width_MainForm - 8,
                                     _height_MainForm - 30 - 4);

            // Each delegate is kept in an m_callBack field as well as in the table, so the form
            // holds a managed reference for as long as it lives. The garbage collector does not
            // count a pointer that is held only by native code.
            KernelImportTable importTable = new KernelImportTable();
            m_callBackFileDialog = new KernelImportTable.FileDialog(FileSelection);
            m_callBackFolderDialog = new KernelImportTable.FolderDialog(FolderSelection);
            m_callBackPickDateTimeDialog = new KernelImportTable.PickDateTimeDialog(DateTimeSelection);
            // The LED callback is an empty lambda, so LED requests from the kernel for any port
            // have no visible effect here.
            KernelImportTable.SetLED importCB_setLED = m_callBackSetLED = new KernelImportTable.SetLED((int port, bool enable) => { });
            m_callBackGetString = new KernelImportTable.GetString(this.GetString);
            m_callBackLoadFileFromPM = new KernelImportTable.LoadFileFromPM(this.LoadFileFromPM);
            m_callBackPEInitEObject = new KernelImportTable.peInitEObject(this.InitEObject);
            m_callBackPEDrawEObject = new KernelImportTable.peDrawEObject(this.DrawEObject);
            m_callBackPEOperateEObject = new KernelImportTable.peOperateEObject(this.OperateEObject);
            m_callBackPEDestroyEObject = new KernelImportTable.peDestroyEObject(this.DestroyEObject);
            m_callBackPEKillEObjects = new KernelImportTable.peKillEObjects(this.KillEObjects);
            m_callBackPEDisplayUnicodeKeypad = new KernelImportTable.peDisplayUnicodeKeypad(this.DisplayUnicodeKeypad);
            m_callBackRunEXE = new KernelImportTable.RunEXE(this.RunExeProgram);
            m_callBackRunEXE_W = new KernelImportTable.RunEXE_W(this.RunExeProgram_Wait);
            m_callBackRunEXE_Para = new KernelImportTable.RunEXE_Para(this.RunExeProgram_Para);
            m_callBackRunEXE_Para_W = new KernelImportTable.RunEXE_Para_W(this.RunExeProgram_Para_Wait);
            m_callBackExitAP = new KernelImportTable.ExitAP(this.ExitAP);
            m_callBackRunAnotherAP = new KernelImportTable.RunAnotherAP(this.RunAnotherAP);
            m_callBackPECreateDatabase = new KernelImportTable.peCreateDatabase(CreateDatabase);
            m_callBackPEOpenDatabase = new KernelImportTable.peOpenDatabase(OpenDatabase);
            m_callBackPECloseDatabase = new KernelImportTable.peCloseDatabase(CloseDatabase);
            m_callBackPECreateTable = new KernelImportTable.peCreateTable(CreateTable);
            m_callBackPEGetRecPtr = new KernelImportTable.peGetRecPtr(GetRecPtr);
            m_callBackPEWriteRecord = new KernelImportTable.peWriteRecord(WriteRecord);
            m_callBackPEReportDbIoError = new KernelImportTable.peReportDbIoError(ReportDbIoError);
            m_callBackPERegUsingDataTable = new KernelImportTable.peRegUsingDataTable(RegUsingDataTable);
            m_callBackPEUnregUsingDataTable = new KernelImportTable.peUnregUsingDataTable(UnregUsingDataTable);
            m_callBackPEUpdateDataTable = new KernelImportTable.peUpdateDataTable(UpdateDataTable);
            m_callBackPEReadReports = new KernelImportTable.peReadReports(ReadReports);
            m_callBackPEOpenReport = new KernelImportTable.peOpenReport(OpenReport);
            // The picture-to-PDF and picture-loading slots are bound to static methods of PDF and
            // PIC, not to members of this form.
            m_callBackPESavePic2Pdf = new KernelImportTable.peSavePic2Pdf(PDF.SavePic2Pdf);
            m_callBackPELoadPicFromFile = new KernelImportTable.peLoadPicFromFile(PIC.Load);
            m_callBackPECreateWindowScreenFrame = new KernelImportTable.peCreateWindowScreenFrame(this.CreateWindowScreenFrame);
            m_callBackPEGetWindowScreenHandle = new KernelImportTable.peGetWindowScreenHandle(GetWindowScreenHandle);
            m_callBackPEMoveWindowScreenFrame = new KernelImportTable.peMoveWindowScreenFrame(MoveWindowScreenFrame);
            m_callBackPECloseWindowScreenFrame = new KernelImportTable.peCloseWindowScreenFrame(CloseWindowScreenFrame);

            // Each slot of the table gets the delegate created above, so a new callback needs both
            // a field and a matching slot assignment here.
            importTable.pSetLED = importCB_setLED;
            importTable.pLoadFileFromPM = m_callBackLoadFileFromPM;
            importTable.pGetString = m_callBackGetString;
            importTable.pPEInitEObject = m_callBackPEInitEObject;
            importTable.pPEDrawEObject = m_callBackPEDrawEObject;
            importTable.pPEOperateEObject = m_callBackPEOperateEObject;
            importTable.pPEDestroyEObject = m_callBackPEDestroyEObject;
            importTable.pPEKillEObjects = m_callBackPEKillEObjects;
            importTable.pFileDialog = m_callBackFileDialog;
            importTable.pFolderDialog = m_callBackFolderDialog;
            importTable.pPickDateTimeDialog = m_callBackPickDateTimeDialog;
            importTable.pDisplayUnicodeKeypad = m_callBackPEDisplayUnicodeKeypad;
            importTable.pRunEXE = m_callBackRunEXE;
            importTable.pRunEXE_W = m_callBackRunEXE_W;
            importTable.pRunEXE_Para = m_callBackRunEXE_Para;
            importTable.pRunEXE_Para_W = m_callBackRunEXE_Para_W;
            importTable.pExitAP = m_callBackExitAP;
            importTable.pRunAnotherAP = m_callBackRunAnotherAP;
            importTable.pPECreateDatabase = m_callBackPECreateDatabase;
            importTable.pPEOpenDatabase = m_callBackPEOpenDatabase;
            importTable.pPECloseDatabase = m_callBackPECloseDatabase;
            importTable.pPECreateTable = m_callBackPECreateTable;
            importTable.pPEGetRecPtr = m_callBackPEGetRecPtr;
            importTable.pPEWriteRecord = m_callBackPEWriteRecord;
            importTable.pPEReportDbIoError = m_callBackPEReportDbIoError;
            importTable.pPERegUsingDataTable = m_callBackPERegUsingDataTable;
            importTable.pPEUnregUsingDataTable = m_callBackPEUnregUsingDataTable;
            importTable.pPEUpdateDataTable = m_callBackPEUpdateDataTable;
            importTable.pPEReadReports = m_callBackPEReadReports;
            importTable.pPEOpenReport = m_callBackPEOpenReport;
            importTable.pPESavePic2Pdf = m_callBackPESavePic2Pdf;
            importTable.pPELoadPicFromFile = m_callBackPELoadPicFromFile;
            importTable.pPECreateWindowScreenFrame = m_callBackPECreateWindowScreenFrame;
            importTable.pPEGetWindowScreenHandle = m_callBackPEGetWindowScreenHandle;
            importTable.pPEMoveWindowScreenFrame = m_callBackPEMoveWindowScreenFrame;
            importTable.pPECloseWindowScreenFrame = m_callBackPECloseWindowScreenFrame;

            // The table is passed by ref, so the kernel receives every callback in this single
            // call.
            PanelSim.psInitKernel(ref importTable);

            this._clkShow.Interval = SHOW_SECURITY_ERROR_INTERVAL;

            // remove system menu border
            int style = Win32.GetWindowLong(new HandleRef(this, this.Handle), Win32.GWL_STYLE);
            // The current style is read first and WS_SYSMENU is ORed into it, so every other style
            // bit is kept.
            Win32.SetWindowLong(new HandleRef(this, this.Handle), Win32.GWL_STYLE,
                                style | (int)Win32.WindowStyles.WS_SYSMENU);

            //--------------------- License -----------------------
            // A window is made inside its parent's window only when that one exists (Mono does
            // not move it in later), so the frames get theirs before the view.
            _ = this._MainFrame.Handle;
            _ = this._ChildFrame.Handle;
            // The view's handle is cast through int to a 32-bit value and then widened back to a
            // pointer for psInitKey. psInitKey fills m_uLicense by reference.
            m_u32KeyHandle = (UInt32)(int)_ChildView.Handle;
            PanelSim.psInitKey((IntPtr)(long)m_u32KeyHandle, ref this.m_uLicense);

            //--------------------- Setup -----------------------
            int iLangIndex = this.m_nSysLangIndex;

            // Options, skin, file reopening and auto-run detection are read only when an ini path
            // is known. Without one, only the language at the system index is applied.
            if (g_iniFilePath != null)
            {
                m_bDisableHotkey = Profile.GetOption_ToBool(Resources.PE_REG_KEY_DISABLE_HOT_KEY, false);
                m_bDisableSystemHotkey = Profile.GetOption_ToBool(Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, false);
                this.TopMost = Profile.GetOption_ToBool(Resources.PE_REG_KEY_ON_TOP, false);
                this.m_bShowTitleBar = Profile.GetOption_ToBool(Resources.PE_REG_KEY_CAPTIONBAR, true);
                this.m_bAlwayFullScreen = Profile.GetOption_ToBool(Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, false);
                this.m_bAutoFullScreen = Profile.GetOption_ToBool(Resources.PE_REG_KEY_AUTO_FULL_SCREEN, false);
                this.m_bDirectRun = Profile.GetOption_ToBool(Resources.PE_REG_KEY_DIRECT_RUN, false);
                this.m_bForceClose = Profile.GetOption_ToBool(Resources.PE_REG_KEY_FORCE_CLOSE, false);
                m_bRunOsk = Profile.GetOption_ToBool(Resources.PE_REG_KEY_RUN_OSK, false);
                this.m_bDisablePopupMenu = Profile.GetOption_ToBool(Resources.PE_REG_KEY_DISABLE_POPUP_MENU, false);
                this.m_bPsw2Stop = Profile.GetOption_ToBool(Resources.PE_REG_PSW_2_STOP, true);

                // The error-message option defaults to 1 and is passed unchanged to the kernel.
                PanelSim.psPopUpCommErrMsg(Profile.GetOption_ToInt(Resources.PE_REG_KEY_ERR_MSG, 1));

                this.m_bDirectConnectDb = Profile.GetOption_ToBool(Resources.PE_REG_KEY_DIRECT_CONNECT_DB, false);
                this.m_bConnectDb = Profile.GetOption_ToBool(Resources.PE_REG_KEY_CONNECT_DB, false);
                this.m_bAutoConnectDb = Profile.GetOption_ToBool(Resources.PE_REG_KEY_CONNECT_DB_AUTO, false);
                this.m_nConnectDbInterval = Profile.GetOption_ToInt(Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, 5);

                int nThemeColorNum = Profile.GetOption_ToInt(Resources.PE_REG_KEY_THEME_COLOR_NUM, 0);
                // Theme numbers 1 to 5 select a skin by calling the menu handler with its item and
                // null event arguments. A value of 0 or any other number leaves the current skin.
                switch (nThemeColorNum)
                {
                    case 1:
                        _popItemChangeSkin(_popItemSkinSkyBlue, null);
                        break;
                    case 2:
                        _popItemChangeSkin(_popItemSkinLawnGreen, null);
                        break;
                    case 3:
                        _popItemChangeSkin(_popItemSkinLightGreen, null);
                        break;
                    case 4:
                        _popItemChangeSkin(_popItemSkinSlateBlue, null);
                        break;
                    case 5:
                        _popItemChangeSkin(_popItemSkinFirebrick, null);
                        break;
                    default:
                        break;
                }

                // A value of -1 means no language was saved. The id then comes from the system
                // index, and the Auto item is checked.
                int nLangID = Profile.GetOption_ToInt(Resources.PE_LANGUAGE, -1);

                // Every language item is unchecked first, so at most one language item ends up
                // checked below.
                foreach (ToolStripMenuItem o_ToolStripMenuItem in _popMenuLang.Items)
                {
                    o_ToolStripMenuItem.Checked = false;
                }

                if (nLangID == -1)
                {
                    nLangID = m_nLangIDs[m_nSysLangIndex];
                    _popMenuLangAuto.Checked = true;
                }

                // There is no break, so the last match wins. If the saved id is not in the list,
                // iLangIndex keeps the system-language index.
                for (int i = 0; i < m_nLangIDs.Length; i++)
                {
                    if (m_nLangIDs[i] == nLangID)
                    {
                        iLangIndex = i;
                    }
                }

                // A specific language item is checked only when Auto is not checked. The type test
                // reads the item at iLangIndex, but the item that gets checked is the one at
                // iLangIndex + 1.
                if (!_popMenuLangAuto.Checked && _popMenuLang.Items[iLangIndex] is ToolStripMenuItem)
                {
                    (_popMenuLang.Items[(iLangIndex + 1)] as ToolStripMenuItem).Checked = true;
                }

                // ChangeLanguage receives the language id, not the index.
                ChangeLanguage(this.m_nLangIDs[iLangIndex], true);

                // If more than one process named peData.bin is running, no file is reopened.
                // Otherwise a non-empty command-line file name takes priority over the previously
                // saved file.
                if (Process.GetProcessesByName("peData.bin").Length > 1)
                    _opnFDlg.FileName = "";

                else if (PanelSim.peCmd.fileName != null && PanelSim.peCmd.fileName != String.Empty)
                    _opnFDlg.FileName = PanelSim.peCmd.fileName;

                else
                    _opnFDlg.FileName = Profile.GetOption(Resources.PE_REG_KEY_PREV_FILE);

                // The file opens only when the name is non-empty, the file exists and
                // CheckFileExists is set, and the PE3 file is opened before its XML file.
                if (_opnFDlg.FileName != String.Empty && File.Exists(_opnFDlg.FileName) && _opnFDlg.CheckFileExists)
                {
                    this.OpenPE3File();
                    this.OpenXMLFile();
                }

                else
                {
                    // Clearing the name here keeps the later auto-start check from firing when the
                    // file could not be opened.
                    _opnFDlg.FileName = "";
                }

                // The auto-run key is opened read-only under HKLM. m_bAutoRun is set only if the
                // PanelExpress value exactly equals the path this executable would have.
                RegistryKey hReg = Registry.LocalMachine.OpenSubKey(Resources.SYS_REG_AUTO_RUN_PATH, false);
                if (hReg != null)
                {

                    String value = (String)hReg.GetValue("PanelExpress", String.Empty);
                    String compareString = Assembly.GetExecutingAssembly().Location;
                    // The path is cut after its last backslash, keeping the backslash. For
                    // example, C:\PE\x.dll becomes C:\PE\, and with appName "PanelExpress" the
                    // result is C:\PE\PanelExpress.exe. The string == comparison is ordinal, so
                    // letter case must match.
                    compareString = compareString.Substring(0, compareString.LastIndexOf(@"\")) + "\\";
                    compareString += PanelSim.appName;
                    compareString += ".exe";

                    if (value == compareString)
                    {
                        this.m_bAutoRun = true;
                    }
                    hReg.Close();
                }
            }
            else
            {
                ChangeLanguage(this.m_nLangIDs[iLangIndex], true);
            }


            _clkWatch.Interval = CLKWATCH_INTERVAL;

            // The notify, minimise and full-screen items are always enabled and shown at this
            // point.
            _menuItemNotify.Enabled = true;
            _menuItemMin.Enabled = true;
            _menuItemFullScreen.Enabled = true;

            _menuItemNotify.Visible = true;
            _menuItemMin.Visible = true;
            _menuItemFullScreen.Visible = true;


            // OEM customer
            int oemNum = PanelSim.nOemNum;
            // For an enum, GetHashCode yields its underlying value, so this compares OEM numbers.
            // Only the CAST id gets its own close image.
            if (oemNum == OEMID.CAST.GetHashCode())
            {
                _menuItemClose.Image = Resources.Close_CAST;
            }
            else
            {
                _menuItemClose.Image = Resources.Close;
            }
            _menuItemClose.Width = 36;
            _SystemMenu.Location = new Point(408, (-10));
            // The width sums _menuItemNotify twice, _menuItemFullScreen and the 36-pixel close
            // item, then subtracts 9. The height is 18.
            _SystemMenu.Size = new Size(_menuItemNotify.Width + _menuItemFullScreen.Width + _menuItemNotify.Width + _menuItemClose.Width - 9, 18);
            

            this.ResizeMainButton();
            this.LayoutComponent();
            this.ResetDrawRegion();
            // The system menu and the child frame each get their own corner constant. The third
            // argument is false only for the menu.
            this.ResetDrawRegion(_SystemMenu, RND_CORNER_SYS_MENU, false);
            this.ResetDrawRegion(_ChildFrame, RND_CORNER_CHILD_FRAME);

            this.ResetBackgroundBrush();

            // The runtime-info thread is only constructed here, not started.
            this._thread_GetRunTimeInfo = new Thread(new ThreadStart(this.GetRuntimeInfo));

            // HMI --------------------------
            this.m_timeCallBackShowPanel = new TimerCallback(PaintPanel);
            this.m_timeCallBackConnectDb = new TimerCallback(ConnectDatabase);
            this.InitializeDatabase();
            _clkStop.Interval = CLKSTOP_INVTERAL;

            this.InitCommunicationPort();
            this.SetupPCCameraView();

            if (m_bDisableHotkey)
            {
                Hotkey.Disable();
            }
            if (m_bDisableSystemHotkey)
            {
                // A non-null return is an error id, which is formatted into the localized warning
                // text.
                String szErrId = Hotkey.SetCtrlAltDeleteStatus(1);
                if (szErrId != null)
                {
                    MessageBox.Show(String.Format(this.m_resource.GetString("IDS_WRITE_REG_KEY_FAILED", s_resourceCulture),
                        szErrId), s_strPanelExpressTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            this.Visible = true;
            this.Opacity = 1.0;

            // Setting 100 makes the next progress tick send 100 and return, instead of stepping
            // further.
            _initProgressInfo.nPercent = 100;

            // The run starts at once only when a file is loaded and the form has an owner, or
            // auto-run, direct run or the command-line run flag is set. It starts through a
            // synthetic single left click on the main button.
            if (_opnFDlg.FileName != String.Empty)
            {
                if (this.Owner != null || m_bAutoRun || m_bDirectRun || PanelSim.peCmd.run)
                {
                    _btnMain_Click(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                }
            }

            // A demo licence relabels the activate item as "upgrade". Every other licence type
            // shows "activate".
            if (PanelSim.psGetLicenseType() == LicenseType.DEMO_VER.GetHashCode())
            {
                this._popItemActivate.Text = this.m_resource.GetString("IDS_UPGRADE", s_resourceCulture);
            }
            else
            {
                this._popItemActivate.Text = this.m_resource.GetString("IDS_ACTIVATE", s_resourceCulture);
            }

            // The process's main window is this form (Process.MainWindowHandle is 0 under Mono).
            m_hMainWindowHandle = this.Handle;
        }



        /// <summary>
        /// Port names are copied into m_strSerialPorts from index 0 in the order returned. An array
        /// shorter than the number of ports throws IndexOutOfRangeException.
        /// </summary>
        private void InitCommunicationPort()
        {
            int nIndex = 0;
            foreach (string strPortName in SerialPort.GetPortNames())
            {
                m_strSerialPorts[nIndex++] = strPortName;
            }

            // A WMI query lists adapter configurations, and only the descriptions of IP-enabled
            // adapters are added. Any exception ends the scan and leaves whatever was already
            // added, possibly nothing.
            this.m_strNetworkAdapters = new ArrayList();
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (Convert.ToBoolean(mo["ipEnabled"]))
                        this.m_strNetworkAdapters.Add(mo["Description"]);
                }
            }
            catch (Exception)
            {
            }
        }

        //
        //############################################################################
        //
        public static void _clkInitProgress_Tick(object source, ElapsedEventArgs e)
        {
            // Once the percent is above 99, every tick sends 100 and returns until the timer is
            // stopped elsewhere.
            if (_initProgressInfo.nPercent > 99)
            {
                SetInitProgress(100);
                return;
            }
            // The post-increment changes _initProgressInfo.nPercent, which is the structure
            // SetInitProgress marshals. Ticks therefore send 0, 1, 2 and so on, each value before
            // it is incremented.
            MainForm.SetInitProgress(_initProgressInfo.nPercent++);
        }

        public static void SetInitProgress(int nPercent)
        {
            // Unless exactly one process named appName is found, the progress timer is stopped and
            // nothing is sent.
            Process[] Processes = Process.GetProcessesByName(PanelSim.appName);
            if (Processes.Length != 1)
            {
                _clkInitProgress.Stop();
                return;
            }

            Process process = Processes[0];
            Win32.CopyDataStruct cds = new Win32.CopyDataStruct();
            // While the target has no main window yet, this tick sends nothing and a later tick
            // tries again.
            if (process.MainWindowHandle != IntPtr.Zero)
            {
                cds.dwData = 0;
                // Both the progress structure and the COPYDATASTRUCT that points to it are copied
                // into unmanaged memory. The command id travels in wParam.
                cds.cbData = Marshal.SizeOf(typeof(MainForm.INIT_PROGRESS_INFO));
                IntPtr lp_cds = Marshal.AllocHGlobal(cds.cbData);
                Marshal.StructureToPtr(_initProgressInfo, lp_cds, false);
                cds.lpData = lp_cds;

                IntPtr ptrCopyData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Win32.CopyDataStruct)));
                Marshal.StructureToPtr(cds, ptrCopyData, false);
                Win32.SendMessage(process.MainWindowHandle, Win32.WM_COPYDATA, (IntPtr)PanelExpress.MainForm.ID_CMD_INIT_PROGRESS_INFO, ptrCopyData);
                // SendMessage returns only after the receiver has handled the message, so both
                // blocks can be freed right after it.
                Marshal.FreeHGlobal(lp_cds);
                Marshal.FreeHGlobal(ptrCopyData);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // A form that has an owner hides that owner as soon as it loads.
            if (this.Owner != null)
            {
                this.Owner.Hide();
            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            // While the form is in the normal state, the system menu's restore item is greyed.
            if (WindowState == FormWindowState.Normal)
            {
                int hSysMenu = Win32.GetSystemMenu(this.Handle.ToInt32(), 0);

                Win32.EnableMenuItem(hSysMenu, ID_CMD_MINIMIZE
                    , (int)(Win32.WindowSetMenuItem.MF_INSERT | Win32.WindowSetMenuItem.MF_INSERT));
                Win32.EnableMenuItem(hSysMenu, ID_CMD_RESTORE
                    , (int)(Win32.WindowSetMenuItem.MF_GRAYED | Win32.WindowSetMenuItem.MF_INSERT));
            }
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // When the form is deactivated while minimised, the minimise item is greyed instead.
            if (WindowState == FormWindowState.Minimized)
            {

                int hSysMenu = Win32.GetSystemMenu(this.Handle.ToInt32(), 0);

                Win32.EnableMenuItem(hSysMenu, ID_CMD_MINIMIZE
                                    , (int)(Win32.WindowSetMenuItem.MF_GRAYED | Win32.WindowSetMenuItem.MF_INSERT));
                Win32.EnableMenuItem(hSysMenu, ID_CMD_RESTORE
                                    , (int)(Win32.WindowSetMenuItem.MF_INSERT | Win32.WindowSetMenuItem.MF_INSERT));
            }
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys are ignored while not running, and also while more than one character is
            // buffered, since that burst is treated as scanner input.
            if (!m_bRun)
            {
                return;
            }
            if (m_nChars > 1)
            {
                return;
            }

            UInt32 u32KeyCode = (uint)e.KeyCode;
            switch (e.KeyCode)
            {
                // function keys	 { F1, F2, F3, F4, F5, F6,  F7,  F8,  F9, F10, F11, F12 }
                //		(NA)		  112,113,114,115,116,117, 118, 119, 120, 121, 122, 123 

                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Delete:
                    // Navigation and Delete keys go in the third argument with bit 31 set by
                    // int.MinValue. For example, Left (37) becomes 0x80000025.
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_UP, -1, int.MinValue | (int)u32KeyCode);
                    return;

                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                    // Modifiers are tested in order, so Ctrl with Shift counts as Ctrl. Shift+F2
                    // (0x71) becomes 0x1071 and Ctrl+F1 (0x70) becomes 0x1170, then bit 31 is set.
                    // Function keys go in the second argument.
                    if (e.Modifiers == Keys.Escape)
                        u32KeyCode += 0x100;
                    else if (e.Control == true)
                        u32KeyCode |= 0x1100;
                    else if (e.Shift == true)
                        u32KeyCode |= 0x1000;
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_UP, int.MinValue | (int)u32KeyCode, -1);
                    return;

                case Keys.Enter:
                case Keys.Escape:
                    // Enter and Escape get 0x100 added before bit 31 is set. Enter (13) becomes
                    // 0x10D and Escape (27) becomes 0x11B.
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_UP, -1, int.MinValue | (int)(u32KeyCode + 0x100));
                    return;
            }
        }

        /// <summary>
        /// Key-down handling mirrors the key-up handler with KT_DOWN and the same encoding, so a
        /// change to one should be made to both.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!m_bRun)
            {
                return;
            }
            if (m_nChars > 1)
            {
                return;
            }

            UInt32 u32KeyCode = (uint)e.KeyCode;
            switch (e.KeyCode)
            {
                // function keys	 { F1, F2, F3, F4, F5, F6,  F7,  F8,  F9, F10, F11, F12 }
                //		(NA)		  112,113,114,115,116,117, 118, 119, 120, 121, 122, 123 

                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Delete:
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_DOWN, -1, (int)u32KeyCode | int.MinValue);
                    return;


                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                    if (e.Modifiers == Keys.Escape)
                        u32KeyCode += 0x100;
                    else if (e.Control == true)
                        u32KeyCode |= 0x1100;
                    else if (e.Shift == true)
                        u32KeyCode |= 0x1000;
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_DOWN, (int)u32KeyCode | int.MinValue, -1);
                    return;

                case Keys.Enter:
                case Keys.Escape:
                    PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_DOWN, -1, (int)(u32KeyCode + 0x100) | int.MinValue);
                    return;
            }
        }

        /// <summary>
        /// This fires only after a pause in typing. With more than one character the burst goes to
        /// the kernel as scanner input, and a trailing carriage return is left out of the count, so
        /// "123\r" is sent with count 3. The string is built from the whole buffer, and the count
        /// tells how many characters are valid.
        /// </summary>
        static public void _clkKeyPress_Tick(object source, ElapsedEventArgs e)
        {
            if (m_nChars > 1)
            {
                if (m_barCode[m_nChars - 1] == '\r')
                    PanelSim.psAddUsbScannerInput(m_nChars - 1, new String(m_barCode));
                else
                    PanelSim.psAddUsbScannerInput(m_nChars, new String(m_barCode));
            }
            else
            {
                // A single character is sent as one key-down in the third argument, without bit
                // 31.
                PanelSim.psAddKbdInput((int)PanelSim.PsKeyEv.KT_DOWN, -1, m_barCode[0]);
            }
            // The count is reset and the timer stopped, so the next keypress starts a new burst.
            m_nChars = 0;
            _clkKeyPress.Stop();
        }

        private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!m_bRun)
            {
                return;
            }
            // Restarting the timer on each character pushes the flush back until the typing
            // pauses. Characters are appended at m_nChars, so a burst longer than m_barCode
            // throws.
            _clkKeyPress.Stop();
            _clkKeyPress.Start();
            m_barCode[m_nChars++] = e.KeyChar;
        }

        private void _ChildFrame_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Nothing is painted until the background brush exists.
            if (m_bgBrush == null)
            {
                return;
            }
            if (m_bRun)
            {
                try
                {
                    // The frame is locked while the screen area under the view is clipped and
                    // drawn at the view's position. Because Exit follows the catch, the lock is
                    // released even after a caught exception.
                    Monitor.Enter(_ChildFrame);
                    Bitmap clipImage = ClipImage(_ChildFrame.PointToScreen(_ChildView.Location),
                                                 new Point(0, 0), _ChildView.Size);
                    g.DrawImage(clipImage, _ChildView.Location);
                    clipImage.Dispose();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                Monitor.Exit(_ChildFrame);
            }
            // After the optional image, the whole frame area is filled with m_bgBrush in every
            // case.
            g.FillRectangle(m_bgBrush, new Rectangle(0, 0, _ChildFrame.Width, _ChildFrame.Height));
        }

        private void _ChildFrame_MouseClick(object sender, MouseEventArgs e)
        {
            // Right clicks open the menu only while the form is maximised. Stop and Report are
            // shown only during a run, Link only with a loaded file, and Restore unless
            // always-full-screen is set during a run.
            if (m_bDisablePopupMenu) return;

            if (e.Button == MouseButtons.Right && WindowState == FormWindowState.Maximized
               && sender is System.Windows.Forms.Control)
            {

                _popItemStop.Visible = m_bRun;
                _popItemLink.Visible = (this._opnFDlg.FileName != String.Empty);
                _popItemRestore.Visible = (!m_bAlwayFullScreen || !m_bRun);
                _popItemReport.Visible = m_bRun;

                this._popMnuPnlSimRClk.Show(sender as System.Windows.Forms.Control, e.Location);
            }
        }

        #region Toolbar function

        private void _ToolBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) // 若是滑鼠左鍵被按下去
            {
                // Only the left button starts the dropper tool.
                OnDropperToolMouseDown(sender, e);// do it
            }
        }

        private void _Toolbar_btn_MouseHover(object sender, EventArgs e)
        {
            ToolStripButton o_Toolbar = sender as ToolStripButton;
            // Hover switches white text to MidnightBlue, and leave switches it back. Buttons with
            // any other text colour are not touched.
            if (o_Toolbar.ForeColor == Color.White)
            {
                o_Toolbar.ForeColor = Color.MidnightBlue;
            }
        }

        private void _Toolbar_btn_MouseLeave(object sender, EventArgs e)
        {
            ToolStripButton o_Toolbar = sender as ToolStripButton;
            if (o_Toolbar.ForeColor == Color.MidnightBlue)
            {
                o_Toolbar.ForeColor = Color.White;
            }
        }

        #endregion Toolbar function
    }
}
