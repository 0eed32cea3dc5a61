/*
 * Describes a table of native-callable entry points as a sequential struct whose fields are
 * delegates, each marshaled as one function pointer, so the struct stands for a C-style table of
 * functions. The nested delegate types fix each entry's signature and cdecl calling convention,
 * and the fields below them fix the order, which is the table layout. The entries cover LED and
 * string lookup, object init, draw, operate and destroy calls, file and folder dialogs, program
 * launching, databases and data tables, reports, and window frames. Filler entries occupy slots so
 * that later entries keep their positions.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PanelExpress
{
        /// <summary>
        /// Sequential layout makes the marshaler keep field declaration order, so every pointer
        /// lands at the slot its position implies; moving one field shifts all that follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct KernelImportTable
		{
			/// <summary>
			/// By default the bool parameter is marshaled as a 4-byte Win32 BOOL, not a single
			/// byte.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate void SetLED(int port, bool enable);

			/// <summary>
			/// CharSet.Auto marshals the string as UTF-16 on Windows NT-based systems; RunAnotherAP
			/// below uses Ansi instead.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate void LoadFileFromPM(int opType, string fileName);

			/// <summary>
			/// The char buffer is marked In and Out, so its contents go to the callee and whatever
			/// the callee writes is copied back into the same managed array; it is declared as 1024
			/// characters.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate void GetString(uint uID, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024), In, Out] char[] str);

			/// <summary>
			/// These four calls share leading objType, obj and dm arguments passed as raw pointers
			/// that the marshaler leaves untouched; draw adds an hdc handle and operate adds an op
			/// code.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peInitEObject(int objType, IntPtr obj, IntPtr dm);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peDrawEObject(int objType, IntPtr obj, IntPtr dm, IntPtr hdc);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peOperateEObject(int objType, IntPtr obj, IntPtr dm, int op);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peDestroyEObject(int objType, IntPtr obj, IntPtr dm);

			/// <summary>
			/// Like GetString, the selected path comes back through an In/Out char array, here
			/// declared as 256 characters; op is a 16-bit value and cnfrm a 4-byte BOOL.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet= CharSet.Auto)]
			public delegate int FileDialog(ushort op, string fileName, string extName, 
		[MarshalAs(UnmanagedType.LPArray, SizeConst = 256), In, Out] char[] selPathName, bool cnfrm);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate int FolderDialog(int op, [MarshalAs(UnmanagedType.LPArray, SizeConst = 256), In, Out] char[] selPathName);
			/// <summary>
			/// dateAndTime is a raw pointer, so the caller supplies memory whose layout the callee
			/// reads or fills.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int PickDateTimeDialog(int op, IntPtr dateAndTime);

			
			/// <summary>
			/// Both strings travel as raw pointers with separate length arguments, so no string
			/// conversion happens and CharSet has no effect; the caller provides both buffers.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate int peDisplayUnicodeKeypad(IntPtr curStr, int curStrLen, IntPtr newStr, int maxLen, bool cnfrm, int x1, int x2, int y);

			/// <summary>
			/// RunEXE returns nothing, while the _W forms below return an int and take an extra
			/// message pointer; the _Para forms take a parameter block pointer instead of a file
			/// name.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate void RunEXE(string fileName);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate int RunEXE_W(string fileName, IntPtr runExeMsg);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate void RunEXE_Para(IntPtr runPara);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int RunEXE_Para_W(IntPtr runPara, IntPtr runExeMsg);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate void ExitAP();

			/// <summary>
			/// Filler delegate types reserve table slots with a placeholder int-returning
			/// signature.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler1();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler2();

			/// <summary>
			/// Ansi marshals appPathname as one byte per character, unlike the Auto strings
			/// elsewhere in the table.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
			public delegate void RunAnotherAP(string appPathname, int par);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler3();

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peKillEObjects(int objType, IntPtr para1, IntPtr para2);

			
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler5();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler6();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler7();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler8();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler9();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler10();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler11();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler12();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler13();
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int filler14();

			/// <summary>
			/// Database and table names are passed as a pointer plus an explicit length sLength, so
			/// no automatic string marshaling is applied.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peCreateDatabase(int dbType, int sLength, IntPtr dbName, int options);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peOpenDatabase(int databaseId);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peCloseDatabase(int databaseId);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peCreateTable(int databaseId, int type, int sLength, IntPtr tableName, IntPtr tableAttr);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peGetRecPtr(int databaseId, int dataTableId, int iStart, int nRecord, IntPtr data);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peWriteRecord(int databaseId, int tableId, int byteCnt, IntPtr data);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate void peReportDbIoError(int opMsg, int err);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate int peRegUsingDataTable(int databaseId, int tableId, string condition);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate void peUnregUsingDataTable(int dataTableId);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peUpdateDataTable(int type, int dataTableId);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peReadReports(int totalBytes, IntPtr pReports);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peOpenReport(int reportId);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet= CharSet.Auto)]
			public delegate int peSavePic2Pdf(UInt16 screenNo, string screenName, IntPtr hCurrentScreen, string fileName, uint attr);

			[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
			public delegate int peLoadPicFromFile(string fileName, IntPtr w, IntPtr h); 

			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peGetCWinApp();

			/// <summary>
			/// Window frames are keyed by a one-byte wndId, the same key taken by the handle, move
			/// and close calls below.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate int peCreateWindowScreenFrame(byte wndId, UInt32 scrnNo, UInt16 x, UInt16 y, UInt16 width, UInt16 height, byte kpdRemainsOpen);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate IntPtr peGetWindowScreenHandle(byte wndId);
			/// <summary>
			/// The bool return is read as a 4-byte Win32 BOOL by default.
			/// </summary>
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate bool peMoveWindowScreenFrame(byte wndId, int offsetX, int offsetY);
			[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
			public delegate bool peCloseWindowScreenFrame(byte wndId);

			/// <summary>
			/// A null delegate field is marshaled as a null pointer, leaving that slot empty.
			/// </summary>
			public SetLED			pSetLED;				//	0
			public LoadFileFromPM 	pLoadFileFromPM;		//	whether file show FormPMLoadFile or not 
			public GetString 		pGetString;				//	0
			public peInitEObject	pPEInitEObject;			//	1 C/C++
			public peDrawEObject	pPEDrawEObject;			//	2 C/C++
			public peOperateEObject	pPEOperateEObject;		//	3 C/C++
			public peDestroyEObject	pPEDestroyEObject;		//	4 C/C++

			public FileDialog		pFileDialog;			//	0
			public FolderDialog		pFolderDialog;			//	0
			public PickDateTimeDialog pPickDateTimeDialog;	//	0
			public peDisplayUnicodeKeypad pDisplayUnicodeKeypad;	// 0

			public RunEXE			pRunEXE;				//	0
			public RunEXE_W			pRunEXE_W;				//	0
			public RunEXE_Para		pRunEXE_Para;			//	0
			public RunEXE_Para_W	pRunEXE_Para_W;			//	0
			public ExitAP			pExitAP;				//	0
			/// <summary>
			/// These filler fields hold slots between real entries so that pRunAnotherAP and
			/// pPEKillEObjects keep their positions.
			/// </summary>
			public filler1			pFiller1;
			public filler2			pFiller2;
			public RunAnotherAP 	pRunAnotherAP;			//	27 C/C++
			public filler3			pFiller3;
			public peKillEObjects	pPEKillEObjects;		//	5 C/C++

			/// <summary>
			/// Ten filler slots keep the database entries at their expected offsets.
			/// </summary>
			public filler5			pFiller5;
			public filler6			pFiller6;
			public filler7			pFiller7;
			public filler8			pFiller8;
			public filler9			pFiller9;
			public filler10			pFiller10;
			public filler11			pFiller11;
			public filler12			pFiller12;
			public filler13			pFiller13;
			public filler14			pFiller14;

			public peCreateDatabase pPECreateDatabase;		//	0
			public peOpenDatabase	pPEOpenDatabase;		//	0
			public peCloseDatabase	pPECloseDatabase;		//	0

			public peCreateTable	pPECreateTable;			//	0
			public peGetRecPtr		pPEGetRecPtr;			//	0
			public peWriteRecord	pPEWriteRecord;			//	0
			public peReportDbIoError pPEReportDbIoError;	//	0
			public peRegUsingDataTable pPERegUsingDataTable;	//	0
			public peUnregUsingDataTable pPEUnregUsingDataTable;//	0
			public peUpdateDataTable pPEUpdateDataTable;		//	0

			public peReadReports	pPEReadReports;			//	0
			public peOpenReport		pPEOpenReport;			//	0
			public peSavePic2Pdf	pPESavePic2Pdf;			//	0
			public peLoadPicFromFile pPELoadPicFromFile;	//	0

			public peGetCWinApp		pPEGetCWinApp;			//	no use

			public peCreateWindowScreenFrame pPECreateWindowScreenFrame;	//	0
			public peGetWindowScreenHandle pPEGetWindowScreenHandle;		//	0
			public peMoveWindowScreenFrame pPEMoveWindowScreenFrame;		//	0
			public peCloseWindowScreenFrame pPECloseWindowScreenFrame;		//	0
		}
}
