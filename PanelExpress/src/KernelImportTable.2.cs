/*
 * Holds managed delegates, each bound to an unmanaged Cdecl entry point, for LEDs, file loading,
 * string lookup, object lifecycle, dialogs, a keypad, launching programs, databases, reports and
 * picture files. A caller fills or marshals the struct, then invokes a field to call into native
 * code. Invoking a field left unset throws NullReferenceException. Strings are converted according
 * to each delegate's CharSet, while IntPtr arguments leave buffer allocation, lengths and
 * lifetimes to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    /// <summary>
    /// A struct with no layout attribute defaults to sequential layout. If it is marshaled from
    /// native memory, each delegate field maps to the function pointer at its position, so
    /// inserting or reordering fields shifts every later entry.
    /// </summary>
    struct KernelImportTable
    {
        /// <summary>
        /// Unless overridden, bool parameters marshal as 4-byte Win32 BOOL values.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetLED(int port, bool enable);
        public SetLED pSetLED;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate void LoadFileFromPM(int opType, string fileName);
        public LoadFileFromPM pLoadFileFromPM;

        /// <summary>
        /// The In, Out marking copies characters that the native side writes into str back into the
        /// managed array. With CharSet.Auto these are 2-byte characters on Windows.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate void GetString(uint uID, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] char[] str);
        public GetString pGetString;

        /// <summary>
        /// The four object delegates share the objType, obj and dm arguments, so one pair of native
        /// pointers identifies an object across init, draw, operate and kill. Draw adds an hdc
        /// handle and operate adds an operation code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peInitEObject(int objType, IntPtr obj, IntPtr dm);
        public peInitEObject pPEInitEObject;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peDrawEObject(int objType, IntPtr obj, IntPtr dm, IntPtr hdc);
        public peDrawEObject pPEDrawEObject;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peOperateEObject(int objType, IntPtr obj, IntPtr dm, int op);
        public peOperateEObject pPEOperateEObject;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peKillEObject(int objType, IntPtr obj, IntPtr dm);
        public peKillEObject pPEKillEObject;

        /// <summary>
        /// selPathName is an in/out character buffer, declared by SizeConst as 256 elements, that
        /// receives the selected path.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate int FileDialog(ushort op, string fileName,string extName, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] char[] selPathName, bool cnfrm);
        public FileDialog pFileDialog;
        /// <summary>
        /// curStr and newStr are raw pointers with separate lengths, so the caller allocates both
        /// buffers and must keep maxLen within newStr's capacity.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate int peDisplayUnicodeKeypad(IntPtr curStr, int curStrLen, IntPtr newStr, int maxLen, bool cnfrm, 
                                         int x1, int x2, int y);
        public peDisplayUnicodeKeypad pDisplayUnicodeKeypad;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate void RunEXE(string fileName);
        public RunEXE pRunEXE;
        /// <summary>
        /// Unlike RunEXE, this takes a pointer to a message block rather than a marshaled string,
        /// and it returns an int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int RunEXE_W(IntPtr runExeMsg);
        public RunEXE_W pRunEXE_W;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ExitAP();
        public ExitAP pExitAP;

        /// <summary>
        /// CharSet.Ansi converts appPathname to a narrow code-page string, unlike the
        /// Auto-marshaled strings elsewhere in this struct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public delegate void RunAP(string appPathname);
        public RunAP pRunAP;

        /// <summary>
        /// The name is passed as a raw pointer plus an explicit length, not as a marshaled string,
        /// so the caller controls its encoding and lifetime.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peCreateDatabase(int dbType, int sLength, IntPtr dbName, int options);
        public peCreateDatabase pPECreateDatabase;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peOpenDatabase(int databaseId);
        public peOpenDatabase pPEOpenDatabase;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peCloseDatabase(int databaseId);
        public peCloseDatabase pPECloseDatabase;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peCreateTable(int databaseId, int type, int sLength, IntPtr tableName, IntPtr tableAttr);
        public peCreateTable pPECreateTable;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peGetRecPtr(int databaseId, int dataTableId, int iStart, int nRecord, IntPtr data);
        public peGetRecPtr pPEGetRecPtr;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peWriteRecord(int databaseId, int tableId, int byteCnt, IntPtr data);
        public peWriteRecord pPEWriteRecord;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void peReportDbIoError(int opMsg, int err);
        public peReportDbIoError pPEReportDbIoError;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate int peRegUsingDataTable(int databaseId, int tableId, string condition);
        public peRegUsingDataTable pPERegUsingDataTable;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate void peUnregUsingDataTable(int dataTableId);
        public peUnregUsingDataTable pPEUnregUsingDataTable;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peUpdateDataTable(int dataTableId);
        public peUpdateDataTable pPEUpdateDataTable;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peReadReports(int totalBytes, IntPtr pReports);
        public peReadReports pPEReadReports;
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int peOpenReport(int reportId);
        public peOpenReport pPEOpenReport;

        /// <summary>
        /// Both strings use CharSet.Auto, while the screen is passed as a raw handle.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate int peSavePic2Pdf(ushort screenNo, string screenName, IntPtr hCurrentScreen, string fileName, uint attr);
        public peSavePic2Pdf pPESavePic2Pdf;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public delegate int peLoadPicFromFile(string fileName, IntPtr w, IntPtr h);
        public peLoadPicFromFile pPELoadPicFromFile;
    }
}
