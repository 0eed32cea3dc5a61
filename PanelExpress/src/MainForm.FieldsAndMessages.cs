/*
 * Keeps the state of the main window and turns window messages into its actions. The constructor
 * builds the controls and starts a 50 ms keypress timer and a 100 ms progress timer. It then opens
 * the current-user registry key, creates the ini file, stores the window handle and runs
 * _method_Initialize. WndProc sends the camera, container, report, stop, rename and run message
 * numbers to their handlers. WM_SYSCOMMAND and WM_COPYDATA reach base.WndProc only when
 * OnSysCommand or OnCopyData returns false. Commands of a second start end in RunByCommand,
 * _btnStop_Click or OnClose, and each of these paths checks m_bRun before it acts.
 */
namespace PanelExpress
{
    using static KernelImportTable;
    using ReportManager;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml;

    public partial class MainForm : PEVistaStyleForm
    {
        /// <summary>
        /// Replaced in ResetBackgroundBrush by a brush built from m_bgColorAlpha and m_bgColor.
        /// </summary>
        private System.Drawing.SolidBrush m_bgBrush;
        private int m_bgColorAlpha;
        private IContainer components;
        private Panel _ChildFrame;
        private OpenFileDialog _opnFDlg;
        private const int ERROR_SECURITY_NO_KEY = -1;
        private const int ERROR_SECURITY_KEY_MISSING = -2;
        private const int ERROR_SECURITY_WRONG_KEY = -3;
        private const int ERROR_SECURITY_WRONG_USER_PSW = -4;
        private const int RND_CORNER_MAIN_FRAME = 10;
        private const int RND_CORNER_CHILD_FRAME = 5;
        private const int RND_CORNER_SYS_MENU = 0x10;
        public VistaButton _btnMain;
        private const int CLKPANEL_INTERVAL = 50;
        public System.Windows.Forms.Timer _clkPanel;
        /// <summary>
        /// ID_CMD_CLOSE through ID_CMD_RESTORE arrive as the wParam of WM_SYSCOMMAND and are
        /// dispatched in OnSysCommand.
        /// </summary>
        public const uint ID_CMD_CLOSE = 0x4d0;
        private const uint ID_CMD_FULLSCREEN = 0x4d1;
        private const uint ID_CMD_MINIMIZE = 0x4d2;
        private const uint ID_CMD_SHOW_IN_SYSTRAY = 0x4d3;
        private const uint ID_CMD_RESTORE = 0x4d4;
        public const uint ID_CMD_HIDE_TRAYICON = 0x4d5;
        /// <summary>
        /// Also used directly as a message number, which WndProc sends to _btnStop_Click.
        /// </summary>
        public const int ID_CMD_STOP = 0x4d6;
        public const int ID_CMD_RUN = 0x4d7;
        public const int ID_CMD_EXTERNAL_STOP = 0x4d8;
        public const int ID_CMD_EXTERNAL_CLOSE = 0x4d9;
        public const int ID_CMD_INIT_PROGRESS_INFO = 0x4da;
        public static INIT_PROGRESS_INFO _initProgressInfo;
        /// <summary>
        /// WM_INIT_CAMERA and WM_CLOSE_CAMERA are message numbers. WndProc returns their handler's
        /// code as the message result, so a SendMessage caller receives it.
        /// </summary>
        public const int WM_INIT_CAMERA = 0x4db;
        public const int WM_CLOSE_CAMERA = 0x4dc;
        public const int WM_DRAW_CAMERA = 0x4dd;
        private ToolStrip _ToolBar;
        public ToolStripTextBox _txtOpnFile;
        private ToolStripButton _btnLink;
        private ToolStripButton _btnStop;
        private ToolStripButton _btnReport;
        private ToolStripMenuItem _popItemReport;
        private ToolStripMenuItem _popItemRestore;
        private ToolStripDropDownButton _btnHelp;
        private ContextMenuStrip _popMnuPnlSimRClk;
        private Panel _ChildView;
        private ToolStripButton _btnOpen;
        private ContextMenuStrip _popMnuHelp;
        private ToolStripMenuItem _popItemActivate;
        private ToolStripMenuItem _popItemAboutUs;
        private ContextMenuStrip _popMnuSkinChange;
        private ToolStripMenuItem _popItemSkinMidnightBlue;
        private ToolStripMenuItem _popItemSkinSkyBlue;
        private ToolStripMenuItem _popItemSkinLawnGreen;
        private ToolStripMenuItem _popItemSkinLightGreen;
        private ToolStripMenuItem _popItemSkinSlateBlue;
        private ToolStripMenuItem _popItemSkinFirebrick;
        private ContextMenuStrip _popMnuTools;
        private ToolStripDropDownButton _btnTool;
        private ToolStripMenuItem _popMnuToolSetting;
        private ToolStripMenuItem _popMnuToolChangeColor;
        private ToolStripMenuItem _popItemLink;
        private ToolStripMenuItem _popItemSetting;
        private ToolStripMenuItem _popItemStop;
        private ToolStripMenuItem _popItemClose;
        private System.Windows.Forms.Timer _clkShow;
        private System.Windows.Forms.Timer _clkWatch;
        private System.Windows.Forms.Timer _clkStop;
        private System.Windows.Forms.Timer _clkPCCameraView;
        private ToolStripMenuItem _popMnnuToolLanguage;
        private ToolStripMenuItem toolStripMenuItem1;
        private ContextMenuStrip _popMenuLang;
        private ToolStripMenuItem _popMenuLangAuto;
        private ToolStripMenuItem _popMnuLangEN;
        private ToolStripMenuItem _popMnuLangCHS;
        private ToolStripMenuItem _popMnuLangCHT;
        public int m_nSysLangIndex;
        public int m_nUILangIndex;
        private System.Drawing.Point lastPt;
        private bool m_bRun;
        private bool m_bAutoRun;
        public bool m_bForceClose;
        public bool m_bSimulate;
        private bool m_isFullScreen;
        public bool m_bAlwayFullScreen;
        public bool m_bAutoFullScreen;
        public bool m_bDirectRun;
        public bool m_bDisableSystemHotkey;
        private Thread _thread_GetRunTimeInfo;
        private Thread _thread_CloseThreads;
        private Thread _thread_Initialize;
        private Thread _thread_Exit;
        private System.Threading.Timer m_timerShowPanel;
        private TimerCallback m_timeCallBackShowPanel;
        private const int SHOW_SECURITY_ERROR_INTERVAL = 1000;
        private const int CLKWATCH_INTERVAL = 0x2710;
        private const int CLKSTOP_INVTERAL = 0xea60;
        private const int CLKWATCH_TICK_LIMIT = 360;
        private const int CLKSTOP_TICK_LIMIT = 60;
        private static System.Timers.Timer _clkInitProgress;
        private static System.Timers.Timer _clkKeyPress;
        private int m_nRandomCount;
        private ushort m_usClockCount;
        public ulong m_uLicense;
        private int m_nVistaSecurity;
        public int m_nErrCode;
        public ArrayList m_strNetworkAdapters;
        private FmOptions _fmOptions;
        private FmLinkTable _fmLinkTable;
        private AboutBox _fmAboutBox;
        private KernelImportTable.FileDialog m_callBackFileDialog;
        private KernelImportTable.GetString m_callBackGetString;
        private LoadFileFromPM m_callBackLoadFileFromPM;
        private peInitEObject m_callBackPEInitEObject;
        private peDrawEObject m_callBackPEDrawEObject;
        private peOperateEObject m_callBackPEOperateEObject;
        private peKillEObjects m_callBackPEKillEObjects;
        private peDisplayUnicodeKeypad m_callBackPEDisplayUnicodeKeypad;
        private RunEXE m_callBackRunEXE;
        private RunEXE_W m_callBackRunEXE_W;
        private ExitAP m_callBackExitAP;
        private RunAnotherAP m_callBackRunAnotherAP;
        private peCreateDatabase m_callBackPECreateDatabase;
        private peOpenDatabase m_callBackPEOpenDatabase;
        private peCloseDatabase m_callBackPECloseDatabase;
        private peCreateTable m_callBackPECreateTable;
        private peGetRecPtr m_callBackPEGetRecPtr;
        private peWriteRecord m_callBackPEWriteRecord;
        private peReportDbIoError m_callBackPEReportDbIoError;
        private peRegUsingDataTable m_callBackPERegUsingDataTable;
        private peUnregUsingDataTable m_callBackPEUnregUsingDataTable;
        private peUpdateDataTable m_callBackPEUpdateDataTable;
        private peReadReports m_callBackPEReadReports;
        private peOpenReport m_callBackPEOpenReport;
        private peSavePic2Pdf m_callBackPESavePic2Pdf;
        private peLoadPicFromFile m_callBackPELoadPicFromFile;
        private FolderDialog m_callBackFolderDialog;
        private PickDateTimeDialog m_callBackPickDateTimeDialog;
        private peDestroyEObject m_callBackPEDestroyEObject;
        private RunEXE_Para m_callBackRunEXE_Para;
        private RunEXE_Para_W m_callBackRunEXE_Para_W;
        private peCreateWindowScreenFrame m_callBackPECreateWindowScreenFrame;
        private peGetWindowScreenHandle m_callBackPEGetWindowScreenHandle;
        private peMoveWindowScreenFrame m_callBackPEMoveWindowScreenFrame;
        private peCloseWindowScreenFrame m_callBackPECloseWindowScreenFrame;
        public string m_strlkpPath;
        private PEReportManager _fmReportManager;
        /// <summary>
        /// ID_REPORT_REFRESH and ID_REPORT_OPEN are handled as message numbers in WndProc, which
        /// passes their wParam to report_Refresh and report_Open.
        /// </summary>
        private const int ID_REPORT_REFRESH = 0x2715;
        private const int ID_REPORT_OPEN = 0x2716;
        public XmlDocument m_XmlDocument;
        private const int MAX_DATA_TABLE_COUNT = 0xff;
        private bool[] m_isDataTableIdUsed;
        private System.Threading.Timer m_timerConnectDb;
        private TimerCallback m_timeCallBackConnectDb;
        public bool m_bConnectDb;
        public bool m_bAutoConnectDb;
        private Thread m_threadSaveCameraFrame;
        private Thread _thread_RunExeProgram;
        private Bitmap m_screenBitmap;
        public const int SAVE_TO_PIC_FILE = 1;
        public const int START_RECORDING_VIDEO = 2;
        public const int STOP_RECORDING_VIDEO = 3;
        private static KernelImportTable.SetLED m_callBackSetLED;

        /// <summary>
        /// Static and null until something assigns it. The constructor calls OpenRegKey_CU before
        /// anything else reads it.
        /// </summary>
        public static Microsoft.Win32.RegistryKey g_regKeyCU = null;
        // Programs started by the RunEXE_Para callbacks (ExeInfo), kept to place, hide or close them.
        private ArrayList attachedExes = new ArrayList();
        // Keyboard layout ids of the UI languages: English (US), Chinese (Simplified), Chinese (Traditional).
        private int[] m_nLangIDs = { PEVistaStyleForm.LANG_ID_EN, PEVistaStyleForm.LANG_ID_CHS, PEVistaStyleForm.LANG_ID_CHT };
        /// <summary>
        /// Sized once to the number of serial ports present when the form is created, with every
        /// entry starting null. Ports that appear later do not change its length.
        /// </summary>
        public string[] m_strSerialPorts = new string[System.IO.Ports.SerialPort.GetPortNames().Length];
        // The form's own window: the target of the messages the callbacks post to themselves.
        public System.IntPtr m_hMainWindowHandle;
        public uint m_u32KeyHandle;
        private int _width_MainForm = 800;
        private int _height_MainForm = 600;
        private int m_nShow;
        private int m_nSecurityRandom;
        private bool m_bCatch;
        private bool m_bOnGoing;
        private bool m_bFirstDraw;
        private bool m_bFirstResize = true;
        private Color m_bgColor;
        private bool m_bShowTitleBar = true;
        public bool m_bPsw2Stop;
        public bool m_bDisableHotkey;
        public bool m_bDisablePopupMenu;
        public bool m_bDirectConnectDb;
        public int m_nConnectDbInterval = 5;

        /// <summary>
        /// Setting the property only stores the flag; nothing in this accessor redraws the frame.
        /// </summary>
        public bool IsShowTitleBar
        {
            get { return m_bShowTitleBar; }
            set { m_bShowTitleBar = value; }
        }

        /// <summary>
        /// Read-only view of m_bRun, the same flag OnCopyData and RunByCommand test before they
        /// stop or start a run.
        /// </summary>
        public bool IsRunning
        {
            get { return m_bRun; }
        }

        // Commands of a second start (program.cs), carried by WM_COPYDATA or, for a bare run, as the message.
        private const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// The standard Win32 system-command message. Its wParam carries either the ID_CMD values
        /// or SYSCOMMAND_TO_RESTORE_WINDOW.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SYSCOMMAND_TO_RESTORE_WINDOW = 1237;
        /// <summary>
        /// CMD_RUN_FILE comes both as a bare message, handled in WndProc, and as the WM_COPYDATA
        /// wParam. CMD_STOP_RUNNING and CMD_CLOSE_APP come only as the WM_COPYDATA wParam.
        /// </summary>
        private const int CMD_RUN_FILE = 1239;
        private const int CMD_STOP_RUNNING = 1240;
        private const int CMD_CLOSE_APP = 1241;
        private const int WM_RUN_EXE_PARA = 1246;
        private const int WM_RENAME_FILE = 0x1E240;

        public MainForm()
        {
            InitializeComponent();

            // The keypress timer fires after a pause in typing; the progress timer reports the start-up
            // progress to a launcher until _method_Initialize sets it to 100.
            _clkKeyPress = new System.Timers.Timer(50);
            _clkKeyPress.Elapsed += _clkKeyPress_Tick;
            _clkInitProgress = new System.Timers.Timer(100);
            _clkInitProgress.Elapsed += _clkInitProgress_Tick;
            // The progress timer starts before initialization so it can report during it. As a
            // System.Timers.Timer with no synchronizing object, its Elapsed handler runs on a
            // thread-pool thread rather than the UI thread.
            _clkInitProgress.Start();

            OpenRegKey_CU();
            CreateIniFile();

            // Posts of callbacks during an automatic run at start-up already reach this window.
            m_hMainWindowHandle = this.Handle;
            _method_Initialize();
        }

        public override void ResetBackgroundBrush()
        {
            // The base reset runs first. Then the brush is rebuilt with alpha m_bgColorAlpha over
            // m_bgColor; for example, 128 with Color.Blue gives a half-transparent blue.
            // Color.FromArgb throws if the alpha lies outside 0 to 255.
            base.ResetBackgroundBrush();
            m_bgBrush = new SolidBrush(Color.FromArgb(m_bgColorAlpha, m_bgColor));
        }

        /// <summary>
        /// A handled message returns without calling base.WndProc, and its result is set here or by
        /// its handler. Every unlisted message goes to the base form.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_INIT_CAMERA:
                    // The code is also kept in m_nLastError, so it can still be read after the
                    // message returns.
                    m.Result = (System.IntPtr)(m_nLastError = InitPCCameraView(m.WParam, m.LParam));
                    return;
                case WM_CLOSE_CAMERA:
                    m.Result = (System.IntPtr)(m_nLastError = KillPCCameraView(m.WParam, m.LParam));
                    return;
                // These five message numbers go to OnContainerMessage with the whole message by
                // reference, so that method can set the result itself.
                case 0x4df:
                case 0x4E1:
                case 0x4E2:
                case 0x4E3:
                case 0x4E4:
                    OnContainerMessage(ref m);
                    return;
                case WM_RUN_EXE_PARA:
                    OnRunExeProgram(m.WParam, m.LParam);
                    return;
                case ID_REPORT_OPEN:
                    report_Open(m.WParam);
                    return;
                case ID_REPORT_REFRESH:
                    report_Refresh(m.WParam);
                    return;
                case ID_CMD_STOP:
                    // ExitAP: the project asks to stop, as the Stop button does.
                    _btnStop_Click(this, System.EventArgs.Empty);
                    return;
                case WM_RENAME_FILE:
                    // Passed by reference so OnRenameFile can read both parameters and set the
                    // result.
                    OnRenameFile(ref m);
                    return;
                case CMD_RUN_FILE:
                    // A second start with a bare /R: run the open project.
                    RunByCommand(string.Empty);
                    return;
                case WM_SYSCOMMAND:
                    // Standard system commands such as minimize or move match nothing in
                    // OnSysCommand. It returns false for them, and they still reach base.WndProc.
                    if (OnSysCommand(m.WParam.ToInt32()))
                        return;
                    break;
                case WM_COPYDATA:
                    // lParam points to a COPYDATASTRUCT owned by the sender. That data is valid
                    // only while this message is handled, so OnCopyData copies the text out at
                    // once.
                    if (OnCopyData(m.WParam.ToInt32(), (Win32.CopyDataStruct)System.Runtime.InteropServices.Marshal.PtrToStructure(m.LParam, typeof(Win32.CopyDataStruct))))
                        return;
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Returns true when the command was handled here, which stops WndProc from passing it to
        /// the base form.
        /// </summary>
        private bool OnSysCommand(int cmd)
        {
            switch (cmd)
            {
                // The ID_CMD constants are uint, so each is cast to int to match the switch value.
                case (int)ID_CMD_CLOSE: OnClose(this, System.EventArgs.Empty); return true;
                case (int)ID_CMD_FULLSCREEN: OnFullScreen(this, System.EventArgs.Empty); return true;
                case (int)ID_CMD_MINIMIZE: OnMinimize(this, System.EventArgs.Empty); return true;
                case (int)ID_CMD_SHOW_IN_SYSTRAY: OnShowInSystemTray(this, System.EventArgs.Empty); return true;
                case (int)ID_CMD_RESTORE: _popItemRestore_Click(this, System.EventArgs.Empty); return true;
                case SYSCOMMAND_TO_RESTORE_WINDOW:
                    // A second start brings the running window back.
                    this.Show();
                    if (this.WindowState == FormWindowState.Minimized)
                        this.WindowState = FormWindowState.Normal;
                    this.Activate();
                    return true;
            }
            return false;
        }

        // WM_COPYDATA of program.cs: lpData is the ANSI text, "pw", "pw?file" or "file"; for a stop,
        // dwData 1 means a run was asked for too.
        private bool OnCopyData(int cmd, Win32.CopyDataStruct cds)
        {
            // Marshal.PtrToStringAnsi gives null for a zero pointer, and the fallback turns that
            // into an empty string.
            string text = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cds.lpData) ?? string.Empty;
            switch (cmd)
            {
                case CMD_RUN_FILE:
                    RunByCommand(text);
                    return true;
                case CMD_STOP_RUNNING:
                    // For "pw?file", sep is 2, so the stop gets "pw" and the run gets "file". For
                    // "pw", sep is -1, so the stop gets the whole text and the run gets an empty
                    // name, which means the open project.
                    int sep = text.IndexOf('?');
                    if (m_bRun)
                        _btnStop_Click(sep < 0 ? text : text.Substring(0, sep), null);
                    // m_bRun is read again after the stop, so the run is started only when the
                    // stop actually ended the run.
                    if (cds.dwData == 1 && !m_bRun)
                        RunByCommand(sep < 0 ? string.Empty : text.Substring(sep + 1));
                    return true;
                case CMD_CLOSE_APP:
                    if (m_bRun)
                        _btnStop_Click(text, null);
                    // The window closes only if nothing is running after the stop attempt.
                    // Otherwise the app stays open, but the message still counts as handled.
                    if (!m_bRun)
                        OnClose(this, System.EventArgs.Empty);
                    return true;
            }
            return false;
        }

        // Runs as the main button does with a command-line /R[:file].
        private void RunByCommand(string fileName)
        {
            if (m_bRun)
                return;
            PanelSim.peCmd.run = true;
            PanelSim.peCmd.fileName = fileName;
            // A synthetic single left click at 0,0 takes the same path as a click on the main
            // button.
            _btnMain_Click(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        // There is no WOW64 file-system redirection outside 64-bit Windows.
        public static bool Wow64DisableWow64FsRedirection(ref System.IntPtr oldValue) { return false; }
        /// <summary>
        /// Both methods do nothing to oldValue and report failure on every system.
        /// </summary>
        public static bool Wow64RevertWow64FsRedirection(System.IntPtr oldValue) { return false; }
    }
}
