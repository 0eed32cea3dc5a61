/*
 * Wraps the exports of Kernel.dll as static P/Invoke methods and keeps a few process-wide values
 * beside them. Every import uses the cdecl convention and CharSet.Auto, so strings cross as UTF-16
 * on current Windows and the caller cleans the stack. Text results come back through StringBuilder
 * arguments that native code writes into, so each builder must be created with enough capacity
 * before the call, as userPath is with 256. The link functions take a link index iLink and, where
 * present, a sub-link index iSubLink, and their reads, original-value reads and writes share these
 * indices. The DLL is loaded on the first call of any import, and a missing DLL or entry point
 * surfaces then as an exception.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace PanelExpress
{
    class PanelSim
    {
        /// <summary>
        /// Members carry explicit values 0 to 3. psAddTsInput takes its type as a plain int, so its
        /// signature does not tie it to this enum and the marshaler passes any int unchecked.
        /// </summary>
        public enum PsMouseEv
        {
            TS_DOWN = 0,
            TS_UP = 1,
            TS_HOLD = 2,
            TS_MOVE = 3
        }

        /// <summary>
        /// Explicit values 0 to 2, with KT_NOP at 0, which is also what default(PsKeyEv) yields.
        /// </summary>
        public enum PsKeyEv
        {
            KT_NOP = 0,
            KT_DOWN = 1,
            KT_UP = 2
        }

        /// <summary>
        /// [In] marks the string as read-only for the native side, so nothing is copied back after
        /// the call.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psSetPanelSimPath", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psSetPanelSimPath([In] String name);
        /// <summary>
        /// The marshaler hands native code a buffer sized from pszOut's Capacity and copies the
        /// text back up to the first null, so a builder of capacity 256, such as userPath, bounds
        /// the result.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetUserPath", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetUserPath(StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psOpen", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psOpen(String path);
        /// <summary>
        /// Boolean parameters and returns are marshaled as 4-byte Win32 BOOL values by default, and
        /// any nonzero return reads as true.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psInit", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool psInit(IntPtr hWnd, Boolean simulation);
        [DllImport("Kernel.dll", EntryPoint = "psInitGlib", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitGlib(IntPtr wnd);
        [DllImport("Kernel.dll", EntryPoint = "psRun", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psRun();
        /// <summary>
        /// ref passes the table's address, so native writes to its fields are visible in the
        /// caller's variable after the call returns.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psInitKernel", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psInitKernel(ref KernelImportTable impTbl);
        [DllImport("Kernel.dll", EntryPoint = "psSetWindowReady", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psSetWindowReady(Boolean bWindowReady);
        /// <summary>
        /// Rectangle is passed by value, so its four Int32 fields X, Y, Width and Height are copied
        /// onto the stack rather than passed through a pointer.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psDraw", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psDraw(Rectangle rect);
        /// <summary>
        /// Passing (int)PsMouseEv.TS_MOVE as type sends 3, alongside the x and y coordinates.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psAddTsInput", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psAddTsInput(int type, int x, int y);
        /// <summary>
        /// type is a plain int; PsKeyEv members cast to 0, 1 or 2.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psAddKbdInput", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psAddKbdInput(int type, int fkCode, int skCode);
        /// <summary>
        /// codeLen travels as its own argument; the marshaler does not derive it from barCode.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psAddUsbScannerInput", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psAddUsbScannerInput(int codeLen, String barCode);
        [DllImport("Kernel.dll", EntryPoint = "psResetTimeCtrlBlk", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psResetTimeCtrlBlk();
        [DllImport("Kernel.dll", EntryPoint = "psCloseThread", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psCloseThread(Boolean force);
        /// <summary>
        /// Returns a 16-bit signed value, the same short type that psSetLinkPort accepts.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetLinkPort", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern short psGetLinkPort(int iLink);
        [DllImport("Kernel.dll", EntryPoint = "psGetLinkName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLinkName(int iLink, StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psGetPMVersion", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetPMVersion(StringBuilder pszOut);
        /// <summary>
        /// The iLink arguments of the link functions are plain ints, and these declarations do no
        /// range checking, so the native side receives whatever index is passed.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetTotalLinks", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetTotalLinks();
        [DllImport("Kernel.dll", EntryPoint = "psIsEthernet", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psIsEthernet(int iLink);
        /// <summary>
        /// psGetLinkPara, psGetOriginalLinkPara and psSetLinkPara take the same (iLink, iPara)
        /// pair, and the setter adds newValue. The sub-link trio below inserts iSubLink between the
        /// two.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLinkPara(int iLink, int iPara);
        [DllImport("Kernel.dll", EntryPoint = "psGetOriginalLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetOriginalLinkPara(int iLink, int iPara);
        [DllImport("Kernel.dll", EntryPoint = "psSetLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psSetLinkPara(int iLink, int iPara, int newValue);
        [DllImport("Kernel.dll", EntryPoint = "psGetLinkType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLinkType(int iLink, StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psGetPlcTypeName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetPlcTypeName(int iLink, StringBuilder pszOut);
        /// <summary>
        /// iLanguage is an int, the same type that psGetCurrentLanguage returns and
        /// psGetLanguageName accepts.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetSubLinkName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetSubLinkName(int iLink, int iSubLink, int iLanguage, StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psGetSubLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetSubLinkPara(int iLink, int iSubLink, int iPara);
        [DllImport("Kernel.dll", EntryPoint = "psGetOriginalSubLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetOriginalSubLinkPara(int iLink, int iSubLink, int iPara);
        [DllImport("Kernel.dll", EntryPoint = "psSetSubLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psSetSubLinkPara(int iLink, int iSubLink, int iPara, int newValue);
        [DllImport("Kernel.dll", EntryPoint = "psGetTotalSubLinks", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetTotalSubLinks(int iLink);
        [DllImport("Kernel.dll", EntryPoint = "psIsUseDefaultPort", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psIsUseDefaultPort(int iLink);
        /// <summary>
        /// cx and cy are ref, so the caller supplies two int variables and reads them after the
        /// call. The function returns nothing else.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetWndSize", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psGetWndSize(int bmpDlgId, ref int cx, ref int cy);
        [DllImport("Kernel.dll", EntryPoint = "psGetLinkStatus", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLinkStatus(int iLink, int iSubLink);
        [DllImport("Kernel.dll", EntryPoint = "psEnableLink", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psEnableLink(int iLink, int iSubLink, Boolean enable);
        [DllImport("Kernel.dll", EntryPoint = "psGetPlcBrandName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetPlcBrandName(int i, StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psGetTotalLanguages", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetTotalLanguages();
        [DllImport("Kernel.dll", EntryPoint = "psGetLanguageName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLanguageName(int iLanguage, StringBuilder pszOut);
        [DllImport("Kernel.dll", EntryPoint = "psGetCurrentLanguage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetCurrentLanguage();
        [DllImport("Kernel.dll", EntryPoint = "psDeleteAll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psDeleteAll();
        [DllImport("Kernel.dll", EntryPoint = "psSetLinkPort", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psSetLinkPort(int iLink, short port);
        [DllImport("Kernel.dll", EntryPoint = "psIsLinkParaModified", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psIsLinkParaModified(int iLink, int iSubLink);
        [DllImport("Kernel.dll", EntryPoint = "psGetFrameWnd", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr psGetFrameWnd();
        /// <summary>
        /// Declared to return a byte, so only 8 bits of the native return value are read, unlike
        /// the 4-byte BOOL returns of the other imports.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psCheckPassword", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte psCheckPassword(String pszPassword);
        [DllImport("Kernel.dll", EntryPoint = "psInitGlib1", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitGlib1();
        [DllImport("Kernel.dll", EntryPoint = "psResetTimer", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psResetTimer();
        [DllImport("Kernel.dll", EntryPoint = "ps17msTimer", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean ps17msTimer();
        /// <summary>
        /// uLicense is an unsigned 64-bit value passed by reference. psActivate and psGetLicense
        /// take the same ref UInt64, so one variable can be handed to each.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psInitKey", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitKey(IntPtr WndHandle, ref UInt64 uLicense);
        [DllImport("Kernel.dll", EntryPoint = "psRun1", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psRun1();
        [DllImport("Kernel.dll", EntryPoint = "psGetOemNumber", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetOemNumber();
        [DllImport("Kernel.dll", EntryPoint = "psInitProgramArgs", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitProgramArgs(Boolean isPanelExpress, Boolean useRunCmd, Boolean autoNewData);
        /// <summary>
        /// Both outputs come back through ref: a 64-bit value in nLicense and a 16-bit value in
        /// random.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetLicense", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psGetLicense(ref UInt64 nLicense, ref UInt16 random);
        [DllImport("Kernel.dll", EntryPoint = "psResetLinkPara", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psResetLinkPara(int iLink, int iSubLink);
        [DllImport("Kernel.dll", EntryPoint = "psIsLinkEnabled", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psIsLinkEnabled(int iLink, int iSubLink);
        /// <summary>
        /// enable is an int rather than a Boolean, so callers pass a number directly instead of a
        /// BOOL-marshaled flag.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psPopUpCommErrMsg", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psPopUpCommErrMsg(int enable);
        [DllImport("Kernel.dll", EntryPoint = "psInitDde", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitDde(String projName);
        [DllImport("Kernel.dll", EntryPoint = "psGetDefaultFolder", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetDefaultFolder(StringBuilder pszOut);
        /// <summary>
        /// Takes a raw pointer. The marshaler neither inspects nor copies what it points to, so
        /// that memory must stay valid for as long as the native call uses it.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psRunExeDone", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psRunExeDone(IntPtr pRunExeMsg);
        [DllImport("Kernel.dll", EntryPoint = "psActivate", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psActivate(IntPtr hWnd, String pszProductKey, ref UInt64 uLicense);
        [DllImport("Kernel.dll", EntryPoint = "psRevoke", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psRevoke(String pszProductKey);
        /// <summary>
        /// Returns text through pszInfo and a number through nValue in one call, and isFromLicense
        /// crosses as a 4-byte BOOL.
        /// </summary>
        [DllImport("Kernel.dll", EntryPoint = "psGetProductInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetProductInfo(int type, StringBuilder pszInfo, ref int nValue, Boolean isFromLicense);
        [DllImport("Kernel.dll", EntryPoint = "psGetLastError", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLastError();
        [DllImport("Kernel.dll", EntryPoint = "psGetLicenseType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetLicenseType();
        [DllImport("Kernel.dll", EntryPoint = "psIsCurrentLicenseValid", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean psIsCurrentLicenseValid(int type, int value);
        [DllImport("Kernel.dll", EntryPoint = "psRemoteUpgrade", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psRemoteUpgrade(String pszFileName);
        [DllImport("Kernel.dll", EntryPoint = "psInitDataBase", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psInitDataBase();
        [DllImport("Kernel.dll", EntryPoint = "psGetTableAttrId", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psGetTableAttrId(int type, int sourceId);
        [DllImport("Kernel.dll", EntryPoint = "psResetDatabase", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int psResetDatabase(Boolean isExit);

        /// <summary>
        /// Only the first member has an explicit value and the rest count up by one, so
        /// FF_PRP_FOR_BOOTING is 1, FF_SPECIFIED_FOR_READ is 2, and FF_READ_LOGGED_OP_FILE, the
        /// 40th member, is 39. Inserting or reordering members shifts every later value.
        /// </summary>
        public enum PsFileSelection
        {
            FF_PRP_FOR_UPDATING = 0,
            FF_PRP_FOR_BOOTING,
            FF_SPECIFIED_FOR_READ,
            FF_SPECIFIED_FOR_WRITE,
            FF_SPECIFIED_FOR_APPEND,
            FF_SPECIFIED_FOR_DELETE,
            FF_SPECIFIED_FOR_RENAME,
            FF_WRITE_RECIPE_TXT_FILE,
            FF_WRITE_RECIPE_DAT_FILE,
            FF_WRITE_LOGGED_DATA_FILE,
            FF_WRITE_LOGGED_ALARM_FILE,
            FF_WRITE_ALARM_COUNT_FILE,
            FF_WRITE_LOGGED_OP_FILE,
            FF_WRITE_PANEL_DATA_FILE,
            FF_READ_RECIPE_TXT_FILE,
            FF_READ_RECIPE_DAT_FILE,
            FF_WRITE_PRP_FILE,
            FF_PRINT_SCREEN_TO_FILE_256,
            FF_PRINT_SCREEN_TO_FILE_64K,
            FF_WRITE_LOGGED_DATA_LDF_FILE,
            FF_READ_LOGGED_DATA_LDF_FILE,
            FF_WRITE_LINE_CHART_DATA_FILE,
            FF_READ_LINE_CHART_DATA_FILE,
            FF_WRITE_SCATTER_CHART_DATA_FILE,
            FF_READ_SCATTER_CHART_DATA_FILE,
            FF_SPECIFIED_FOR_PATHNAME,
            FF_SPECIFIED_FOR_PATHNAME_FOR_READ,
            FF_READ_LOGGED_DATA_FILE,
            FF_SPECIFIED_FOR_READ_CSV,
            FF_PRINT_SCREEN_TO_FILE_JPG,
            FF_READ_JPG_FILE,
            FF_TAKE_PICTURE,
            FF_READ_LOGGED_ALARMS_FILE,
            FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE,
            FF_SELECT_VIDEO_TO_PLAY,
            FF_WRITE_LOGGED_DATA_PDF_FILE,
            FF_UPLOAD_FILE_TO_FTP,
            FF_PRINT_SCREEN_TO_PDF_FILE,
            FF_READ_PIC_FILE,
            FF_READ_LOGGED_OP_FILE
        }

        /// <summary>
        /// Starts at 0 and has the same int type that psGetOemNumber returns. Like the other static
        /// fields, it holds one value for the whole process.
        /// </summary>
        public static int nOemNum = 0;
        public static String productName = "";
        /// <summary>
        /// appName and titleName start with the same text but are separate fields, so assigning one
        /// leaves the other unchanged.
        /// </summary>
        public static String appName = "HMI Runtime";
        public static String titleName = "HMI Runtime";
        /// <summary>
        /// const values are copied into each referencing call site at compile time, so changing one
        /// of these numbers requires rebuilding the code that uses it.
        /// </summary>
        public const int EOBJ_WEB_CAMERA_VIEW = 70;
        public const int EOBJ_CRYSTAL_REPORT_VIEW = 71;
        /// <summary>
        /// Capacity 256 sizes the buffer that native calls such as psGetUserPath write into. There
        /// is one shared instance, so each call that writes into it replaces the text left by the
        /// previous call.
        /// </summary>
        public static StringBuilder userPath = new StringBuilder(256);
        public const int NOBJ_FUNCTION_BUTTON = 26;
        public const int NOBJ_PICTURE_DISPLAY = 46;
        public const int BACNetUDP = 27;
        public const int FB_PRINT_SCREEN = 6;
        /// <summary>
        /// Has no initializer, so it holds the default value of PeCommand until something assigns
        /// it.
        /// </summary>
        public static PeCommand peCmd;
    }
}
