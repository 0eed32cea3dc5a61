/*
 * Declares the managed side of a native runtime kernel: integer code constants, static fields
 * shared across this partial class, and P/Invoke entry points into KernelV3_PE.dll. Every import
 * uses the Cdecl convention and CharSet.Auto, so on Windows each string crosses as a
 * null-terminated UTF-16 buffer, and each bool parameter or return value crosses as a 4-byte Win32
 * BOOL. Native results come back three ways: as a return value, through a ref argument the native
 * side writes into, or in a StringBuilder whose capacity is the buffer the native side fills. The
 * DLL is loaded on the first call to any of these methods, so a missing file or entry point only
 * shows up then, as DllNotFoundException or EntryPointNotFoundException.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PanelExpress
{
	
	internal partial class PanelSim
	{
        /// <summary>
        /// Plain int codes; because they are const, their values are substituted into each
        /// referencing expression at compile time.
        /// </summary>
        public const int EOBJ_WEB_CAMERA_VIEW = 70;
        public const int EOBJ_CONTAINER = 71;

		public const int NOBJ_FUNCTION_BUTTON			=  26;
		public const int NOBJ_PICTURE_DISPLAY			=  46;

        public const int BACNetUDP = 27;
		public const int FB_PRINT_SCREEN            = 6;
        public const int FB_SELECT_DATE_FOR_OBJECT  = 92;
        public const int FB_SELECT_DATE_AND_TIME_FOR_OBJECT = 93;
        /// <summary>
        /// FB_PRINT_CSV_FILE is 144, while PsFileSelection.FF_PRINT_CSV_FILE is 45, so a code from
        /// one set can't stand in for the other in a comparison.
        /// </summary>
        public const int FB_PRINT_CSV_FILE = 144;

        /// <summary>
        /// Mutable statics shared by every part of this partial class for the life of the process;
        /// nOemNum starts at 0 and productName starts empty.
        /// </summary>
        public static  int nOemNum = 0;
		public static string productName = "";
        /// <summary>
        /// appName and titleName start equal but are separate fields, so assigning one leaves the
        /// other unchanged.
        /// </summary>
        public static string appName = "HMI Runtime";
	    public static string titleName = "HMI Runtime";
        /// <summary>
        /// The starting capacity is 256 characters. Output-only imports such as psGetUserPath take
        /// no length argument, so a native call given this buffer must keep its text within that
        /// capacity.
        /// </summary>
        public static StringBuilder userPath = new StringBuilder( 256 );

        /// <summary>
        /// Static reference that stays null until something assigns it, so code reading it has to
        /// allow for null.
        /// </summary>
        public static PeCommand peCmd;

		/// <summary>
		/// Holds the same file name as every DllImport attribute below, but those attributes carry
		/// their own literal, so editing this constant does not change which library is loaded.
		/// </summary>
		private const string str = "KernelV3_PE.dll";

		#region DLL APIs

		#region Native Wrapper Functions
		
		/// <summary>
		/// Every member has an explicit value, and together they cover each integer from 0 through
		/// 45 exactly once, declared out of numeric order. Moving a line keeps its number, but
		/// editing a value changes what that integer selects.
		/// </summary>
		public enum PsFileSelection : int
		{
			FF_PRP_FOR_UPDATING = 0,                   // open fpsolution.prp for updating
			FF_PRP_FOR_BOOTING = 1,                    // open fpsolution.prp for booting
			FF_SPECIFIED_FOR_READ = 2,                 // open specified file for read (with dialog)
			FF_SPECIFIED_FOR_WRITE = 3,                // open specified file for write (with dialog)
			FF_SPECIFIED_FOR_APPEND = 4,               // open specified file for append (with dialog)
			FF_SPECIFIED_FOR_DELETE = 5,               // open specified file for delete (with dialog)
			FF_SPECIFIED_FOR_RENAME = 6,               // open specified file for rename (with dialog)

			FF_WRITE_RECIPE_TXT_FILE = 7,              // Export Recipe Group to .txt file
			FF_WRITE_RECIPE_DAT_FILE = 8,              // Export Recipe Group to .dat file

			FF_WRITE_LOGGED_DATA_FILE = 9,             // Export Data Logging data to .ldat file
            FF_WRITE_LOGGED_DATA_LDF_FILE = 19,        // Data Logging in the local file system(.LDF files) 
			FF_WRITE_LOGGED_DATA_PDF_FILE = 35,        // Data Logging in the local file system(.PDF files) 
			FF_WRITE_LOGGED_ALARM_FILE = 10,           // Export Alarm Logging data to file
			FF_WRITE_ALARM_COUNT_FILE = 11,            // Export Alarm Count data to file
			FF_WRITE_LOGGED_OP_FILE = 12,              // Export Operator Logging data to file
			FF_READ_LOGGED_OP_FILE = 39,              // Import Operator Logging data file
			FF_WRITE_PANEL_DATA_FILE = 13,             // Export Panel data to file

			FF_READ_RECIPE_TXT_FILE = 14,              // Import Recipe Group from .txt file
			FF_READ_RECIPE_DAT_FILE = 15,              // Import Recipe Group from .dat file
			FF_WRITE_PRP_FILE = 16,                    // Save panel project to file

			FF_PRINT_SCREEN_TO_FILE_256 = 17,
			FF_PRINT_SCREEN_TO_FILE_64K = 18,
            FF_PRINT_SCREEN_TO_FILE_JPG = 29,
			FF_READ_LOGGED_ALARMS_FILE = 32,

            FF_UPLOAD_FILE_TO_FTP = 36,                // Upload a Local File to an FTP server

			FF_READ_LOGGED_DATA_LDF_FILE = 20,
			FF_WRITE_LINE_CHART_DATA_FILE = 21,
			FF_READ_LINE_CHART_DATA_FILE = 22,
			FF_WRITE_SCATTER_CHART_DATA_FILE = 23,
			FF_READ_SCATTER_CHART_DATA_FILE = 24,
			FF_SPECIFIED_FOR_PATHNAME = 25,
			FF_SPECIFIED_FOR_PATHNAME_FOR_READ = 26,
            FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE = 33,
            FF_READ_LOGGED_DATA_FILE = 27,
			FF_SPECIFIED_FOR_READ_CSV = 28,
			FF_READ_JPG_FILE = 30,
            FF_TAKE_PICTURE = 31,
            FF_READ_PIC_FILE = 38,       //read target file to Pvc
			FF_SELECT_VIDEO_TO_PLAY = 34,
            FF_SPECIFIED_FOR_FTP_PATHNAME_FOR_WRITE = 40,
            FF_WRITE_BRAM_CONTENT_FILE = 41,
            FF_READ_BRAM_CONTENT_FILE = 42,
            FF_LOAD_M4V_VIDEO = 43,         //for loading .m4v format video
            FF_WRITE_HDATA_TABLE_DATA_FILE = 44, //Export object array variable to File
			FF_PRINT_SCREEN_TO_PDF_FILE = 37,
			FF_PRINT_CSV_FILE = 45
		}

        /// <summary>
        /// Implicit values are TS_DOWN = 0, TS_UP = 1, TS_HOLD = 2 and TS_MOVE = 3; inserting a
        /// member before the end renumbers every member after it.
        /// </summary>
        public enum PsMouseEv : int
        {
            TS_DOWN,
            TS_UP,
            TS_HOLD,
            TS_MOVE
        }

		/// <summary>
		/// Implicit values are KT_NOP = 0, KT_DOWN = 1 and KT_UP = 2; the trailing comma after
		/// KT_UP is legal and adds no member.
		/// </summary>
		public enum PsKeyEv : int
		{
			KT_NOP,
			KT_DOWN,
			KT_UP,
		}
		/// <summary>
		/// [In] limits marshaling to the caller-to-native direction, which is already the default
		/// for a string parameter.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
        public static extern void psSetPanelSimPath([In]string name);

		/// <summary>
		/// Native code writes into pszOut up to its capacity; userPath above is a StringBuilder of
		/// this shape.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetUserPath( StringBuilder pszOut );

		#region pure Kernel APIs
		 /// <summary>
		 /// Both arguments go in only; hmiClient crosses as a 4-byte BOOL, so the native side sees
		 /// true as nonzero.
		 /// </summary>
		 [DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psOpen ( string path, bool hmiClient );

		/// <summary>
		/// hWnd crosses as a raw handle with no ownership attached. The returned bool is read from
		/// a 4-byte BOOL, so any nonzero native result arrives as true.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern bool psInit( IntPtr hWnd, bool simulation, bool hmiClient, int par, int serverIpPort );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psRun( );

		/// <summary>
		/// ref passes the address of the caller's KernelImportTable, so native writes land back in
		/// the caller's variable. The struct's managed layout must match the DLL's expected layout
		/// field by field.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psInitKernel( ref KernelImportTable impTbl );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psSetWindowReady( bool bWindowReady );

		//screen drawing
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psDraw( byte wndId, Rectangle rect );

		//input session
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psAddTsInput( int type, int x, int y );

		/// <summary>
		/// The type parameter is a plain int, so passing a PsKeyEv member needs an explicit cast;
		/// for example, (int)PsKeyEv.KT_DOWN sends 1.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psAddKbdInput( int type, int fkCode, int skCode );

        // HMI support USB Barcode Scanner
        [DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psAddUsbScannerInput(int codeLen, string barCode);

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psResetTimeCtrlBlk( );

		//Link configuration
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psCloseThread( bool force );

		/// <summary>
		/// Returns a 16-bit signed short, so a port number above 32767 reads back negative; cast
		/// through ushort to recover it, e.g. 47808 arrives as -17728.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern short psGetLinkPort( int iLink );

		/// <summary>
		/// iLink selects which link's name is copied into pszOut.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetLinkName( int iLink, StringBuilder pszOut );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetPMVersion( StringBuilder pszOut );

		//------------------------------------------------------------
		// New APIs For Link
		//------------------------------------------------------------
		////////////////////////////////////////////////////////////////////
		//Link
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetTotalLinks ( );

		/// <summary>
		/// The bool result is unmarshaled from a 4-byte BOOL.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern bool psIsEthernet ( int iLink );

		/// <summary>
		/// psGetLinkPara, psGetOriginalLinkPara and psSetLinkPara share the same (iLink, iPara)
		/// addressing; the setter adds newValue as a third argument and returns nothing.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetLinkPara ( int iLink, int iPara );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetOriginalLinkPara ( int iLink, int iPara );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psSetLinkPara ( int iLink, int iPara, int newValue );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetLinkType ( int iLink, StringBuilder pszOut );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetPlcTypeName ( int iLink, StringBuilder pszOut );

		/// <summary>
		/// Adds a language index to the link and sub-link indexes before writing the name into
		/// pszOut.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetSubLinkName ( int iLink, int iSubLink, int iLanguage, StringBuilder pszOut );

		/// <summary>
		/// These are the sub-link counterparts of the link parameter calls, addressed by (iLink,
		/// iSubLink, iPara); psGetTotalSubLinks gives the sub-link count for one link.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetSubLinkPara( int iLink, int iSubLink, int iPara );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetOriginalSubLinkPara( int iLink, int iSubLink, int iPara );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psSetSubLinkPara ( int iLink, int iSubLink, int iPara, int newValue );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetTotalSubLinks( int iLink );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern bool psIsUseDefaultPort( int iLink );

		/// <summary>
		/// cx and cy are passed by reference and receive the size; C# requires both to be
		/// initialised before the call, and native code can see those incoming values.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psGetWndSize( int bmpDlgId, ref int cx, ref int cy );

		/// <summary>
		/// Link and sub-link indexes pair here the same way as in psEnableLink, psResetLinkPara and
		/// psIsLinkEnabled.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetLinkStatus(int iLink, int iSubLink);

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psEnableLink(int iLink, int iSubLink, bool enable);

		///////////////////////////////////////////////////////////////////
		// Later added
		[DllImport("KernelV3_PE.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetPlcBrandName( int i, StringBuilder pszOut );

		//Multilingual introduced 2003.11.01
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetTotalLanguages( );
		
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetLanguageName( int iLanguage, StringBuilder pszOut );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern int psGetCurrentLanguage( );

		[DllImport("KernelV3_PE.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psDeleteAll( );

		/// <summary>
		/// Takes the same 16-bit short as psGetLinkPort returns, so a port above 32767 has to be
		/// narrowed first; for example, unchecked((short)47808) gives -17728.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern void psSetLinkPort ( int iLink, short port );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention=CallingConvention.Cdecl)]
		public static extern bool psIsLinkParaModified( int iLink, int iSubLink );

		//4.0
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr psGetFrameWnd();

		/// <summary>
		/// Returns a byte rather than bool, so the result is a numeric code compared by value, not
		/// a 4-byte BOOL.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte psCheckPassword(string pszPassword);


		#endregion
		
		#region Timer Functions

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern void psInitGlib1( );

		/// <summary>
		/// Both timer calls take no arguments and return a bool converted from a 4-byte BOOL, so
		/// any nonzero native result reads as true.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool psResetTimer();

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ps17msTimer( );

		#endregion


		/// <summary>
		/// WndHandle crosses as a raw IntPtr, and uLicense is passed by reference, so the native
		/// side can write a 64-bit value back into the caller's variable.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern void psInitKey( IntPtr WndHandle, ref UInt64 uLicense );

		/// <summary>
		/// Returns an int, unlike psRun above, which returns nothing; the two are separate native
		/// entry points.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		public static extern int psRun1();

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetOemNumber();

        /// <summary>
        /// All three flags are 4-byte BOOLs of the same type, so swapping arguments still compiles;
        /// keep the order isPanelExpress, useRunCmd, autoNewData.
        /// </summary>
        [DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern void psInitProgramArgs(bool isPanelExpress, bool useRunCmd, bool autoNewData);

		//Activation
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern void psGetLicense(ref UInt64 nLicense, ref UInt16 random);

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern void psResetLinkPara(int iLink, int iSubLink);

		/// <summary>
		/// Uses the same (iLink, iSubLink) addressing as psGetLinkStatus, with a BOOL-backed bool
		/// result.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern bool psIsLinkEnabled(int iLink, int iSubLink);


		//2.2.15
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern void psPopUpCommErrMsg( int enable );


		//2.3.3
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern void psInitDde( String projName );		//2.3.3

		/// <summary>
		/// Writes a folder path into pszOut, so the StringBuilder needs enough capacity to hold a
		/// full path.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetDefaultFolder( StringBuilder pszOut );

		/// <summary>
		/// Takes a raw pointer; the marshaler does not manage the memory behind an IntPtr, so
		/// keeping that memory alive is the caller's job.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern void psRunExeDone( IntPtr pRunExeMsg );


		//2.3.10
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psActivate( IntPtr hWnd, String pszProductKey, ref UInt64 uLicense );

		/// <summary>
		/// The product key crosses as a UTF-16 string under CharSet.Auto; the result is a
		/// BOOL-backed bool.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern bool psRevoke( String pszProductKey );

		/// <summary>
		/// Returns data three ways at once: the int result, text in pszInfo, and a number through
		/// nValue. type and isFromLicense are inputs only.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetProductInfo( int type, StringBuilder pszInfo, ref int nValue, bool isFromLicense );

		/// <summary>
		/// Reads a product key and writes a computer name into pComputerName, whose capacity bounds
		/// the text the native side may write.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern bool psGetLicensedComputerInfo(String pszProductKey, StringBuilder pComputerName);

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetLastError( );

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetLicenseType();

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern bool psIsCurrentLicenseValid( int type, int value );


		//3.0.12
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psRemoteUpgrade(String pszFileName);	//only for HMI engine configuration

		//3.0.17
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern bool psIsUseDatabase();

		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psInitDataBase(); // for HMI engine

		/// <summary>
		/// Maps a type and a source id to an int; both inputs are passed by value, and nothing is
		/// written back.
		/// </summary>
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psGetTableAttrId(int type, int sourceId);
		
		//3.0.31
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern int psResetDatabase(bool isExit);

		//3.1.1
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern Int64 psGetUsedContainer();

		//3.1.3
		[DllImport("KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention  =CallingConvention.Cdecl)]
		public static extern UInt16 psGetTopScrnNo4ScrnSts( );

        //3.1.7
        [DllImport( "KernelV3_PE.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl )]
        public static extern int psGetPermission( ref UInt64 nLicense, bool newIncluded );


        #endregion
		#endregion
	}
}
