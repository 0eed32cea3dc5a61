namespace PanelExpress
{
    using KernelImportTable;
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
        private System.Drawing.SolidBrush m_bgBrush;
        private int m_bgColorAlpha;
        private IContainer components;
        private Panel _ChildFrame;
        private OpenFileDialog _opnFDlg;
        /// <summary>
        /// Security error codes are negative and distinct from one another.
        /// </summary>
        private const int ERROR_SECURITY_NO_KEY = -1;
        private const int ERROR_SECURITY_KEY_MISSING = -2;
        private const int ERROR_SECURITY_WRONG_KEY = -3;
        private const int ERROR_SECURITY_WRONG_USER_PSW = -4;
        private const int RND_CORNER_MAIN_FRAME = 10;
        private const int RND_CORNER_CHILD_FRAME = 5;
        /// <summary>
        /// 0x10 is 16, against 10 for the main frame and 5 for child frames.
        /// </summary>
        private const int RND_CORNER_SYS_MENU = 0x10;
        public VistaButton _btnMain;
        private const int CLKPANEL_INTERVAL = 50;
        /// <summary>
        /// Windows Forms timers tick on the UI thread, so this one may touch controls directly.
        /// </summary>
        public System.Windows.Forms.Timer _clkPanel;
        /// <summary>
        /// Command and message IDs run from 0x4d0 to 0x4dd without gaps. A new one must take an
        /// unused value so that no two commands share an ID.
        /// </summary>
        public const uint ID_CMD_CLOSE = 0x4d0;
        private const uint ID_CMD_FULLSCREEN = 0x4d1;
        private const uint ID_CMD_MINIMIZE = 0x4d2;
        private const uint ID_CMD_SHOW_IN_SYSTRAY = 0x4d3;
        private const uint ID_CMD_RESTORE = 0x4d4;
        public const uint ID_CMD_HIDE_TRAYICON = 0x4d5;
        public const int ID_CMD_STOP = 0x4d6;
        public const int ID_CMD_RUN = 0x4d7;
        public const int ID_CMD_EXTERNAL_STOP = 0x4d8;
        public const int ID_CMD_EXTERNAL_CLOSE = 0x4d9;
        public const int ID_CMD_INIT_PROGRESS_INFO = 0x4da;
        public static INIT_PROGRESS_INFO _initProgressInfo;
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
        public int m_nSysLangID;
        public int m_nUILangID;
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
        /// <summary>
        /// System.Threading.Timer callbacks run on thread-pool threads, not on the UI thread.
        /// </summary>
        private System.Threading.Timer m_timerShowPanel;
        private TimerCallback m_timeCallBackShowPanel;
        private const int SHOW_SECURITY_ERROR_INTERVAL = 1000;
        /// <summary>
        /// 0x2710 is 10000. With CLKWATCH_TICK_LIMIT at 360 ticks this totals 3,600,000, which is
        /// one hour when counted in milliseconds.
        /// </summary>
        private const int CLKWATCH_INTERVAL = 0x2710;
        /// <summary>
        /// 0xea60 is 60000. Sixty ticks of it also total 3,600,000.
        /// </summary>
        private const int CLKSTOP_INVTERAL = 0xea60;
        private const int CLKWATCH_TICK_LIMIT = 360;
        private const int CLKSTOP_TICK_LIMIT = 60;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
        /// set, so handlers must marshal to the UI thread before touching controls. Both timers are
        /// static and shared by all instances.
        /// </summary>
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
        /// <summary>
        /// These delegates are held in fields so each one stays reachable for the form's lifetime.
        /// A delegate kept only in a local could be collected while a caller still holds it.
        /// </summary>
        private KernelImportTable.FileDialog m_callBackFileDialog;
        private KernelImportTable.GetString m_callBackGetString;
        private LoadFileFromPM m_callBackLoadFileFromPM;
        private peInitEObject m_callBackPEInitEObject;
        private peDrawEObject m_callBackPEDrawEObject;
        private peOperateEObject m_callBackPEOperateEObject;
        private peKillEObject m_callBackPEKillEObject;
        private peDisplayUnicodeKeypad m_callBackPEDisplayUnicodeKeypad;
        private RunEXE m_callBackRunEXE;
        private RunEXE_W m_callBackRunEXE_W;
        private ExitAP m_callBackExitAP;
        private RunAP m_callBackRunAP;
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
        public string m_strlkpPath;
        private PEReportManager _fmReportManager;
        private const int ID_REPORT_REFRESH = 0x2715;
        private const int ID_REPORT_OPEN = 0x2716;
        public XmlDocument m_XmlDocument;
        /// <summary>
        /// 0xff is 255.
        /// </summary>
        private const int MAX_DATA_TABLE_COUNT = 0xff;
        private bool[] m_isDataTableIdUsed;
        /// <summary>
        /// As with the panel timer, this callback runs on a thread-pool thread.
        /// </summary>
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
        /// <summary>
        /// Static, so this callback is shared by every instance and outlives any one form.
        /// </summary>
        private static KernelImportTable.SetLED m_callBackSetLED;

        /// <summary>
        /// Runs on both the disposing and the finalizer path. The registry key close and
        /// psDeleteAll happen whatever the flag is, and before the designer components are
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.CloseRegKey_CU();
            PanelSim.psDeleteAll();
            // components stays null when the designer added no components, and this check keeps
            // disposal from throwing in that case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base form is disposed last, after this form's own cleanup has run.
            base.Dispose(disposing);
        }
    }
}
