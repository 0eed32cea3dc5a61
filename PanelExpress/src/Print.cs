/*
 * Lists installed printers, reads a printer's status through the Windows spooler API, and prints
 * CSV files through a hidden Excel instance. It also keeps page-setup choices in the application
 * profile. SilentPrint refreshes the shared printer list with Init, checks that the requested
 * printer is present and reports status 0, and remembers the current default printer. It then
 * makes the requested printer the system default and dispatches on the file extension to PrintCsv,
 * restoring the remembered default in its finally block. ShowPageSetup reads settings with
 * GetPageSettings and saves them with SetPageSettings, and both do nothing unless
 * MainForm.g_iniFilePath is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;


namespace PanelExpress
{
    public class Print
    {
        /// <summary>
        /// Shared list of printer names; each Init call replaces it with a new list, so
        /// GetPrinterNames and SilentPrint always see printers installed at the moment of the call.
        /// </summary>
        static List<string> names;

        /// <summary>
        /// Passed by reference to OpenPrinter; GetPrinterStatus leaves it zeroed, so no datatype,
        /// device mode or access mask is requested.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct structPrinterDefaults
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public String pDatatype;
            public IntPtr pDevMode;
            [MarshalAs(UnmanagedType.I4)]
            public int DesiredAccess;
        }

        /// <summary>
        /// Changes the system-wide default printer; SilentPrint switches it before PrintCsv starts
        /// Excel, which then prints to its ActivePrinter.
        /// </summary>
        [DllImport("Winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool SetDefaultPrinter(string printerName);

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = false, CallingConvention = CallingConvention.StdCall),
        SuppressUnmanagedCodeSecurityAttribute()]
        internal static extern bool OpenPrinter(
[MarshalAs(UnmanagedType.LPTStr)] string printerName,
out IntPtr phPrinter,
ref structPrinterDefaults pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurityAttribute()]
        internal static extern bool ClosePrinter(IntPtr phPrinter);


        /// <summary>
        /// Bound to the ANSI entry point and used with the two-call pattern: first with a null
        /// buffer to learn the size, then with an allocated buffer of that size.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "GetPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GetPrinter(
            IntPtr hPrinter,
            int dwLevel,
            IntPtr pPrinter,
            int dwBuf,
            out int dwNeeded);

        /// <summary>
        /// Field order follows the Win32 level-2 printer record so PtrToStructure can read it from
        /// the spooler buffer; only Status is used here.
        /// </summary>
        internal struct PRINTER_INFO_2
        {
            public string pServerName;
            public string pPrinterName;
            public string pShareName;
            public string pPortName;
            public string pDriverName;
            public string pComment;
            public string pLocation;
            public IntPtr pDevMode;
            public string pSepFile;
            public string pPrintProcessor;
            public string pDatatype;
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
        }


        //取得默认打印机
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int pcchBuffer);

        /// <summary>
        /// 初始化打印机列表
        /// </summary>
        internal static void Init()
        {
            //initialize.
            names = new List<string>();

            //Installed printer numbers.
            foreach (string sPrint in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                names.Add(sPrint);
            }

        }// end of Init()


        /// <summary>
        /// 获取打印机列表
        /// </summary>
        /// <returns></returns>
        public static List<string> GetPrinterNames()
        {
            // Init rebuilds the list on every call, so the returned list can differ between calls
            // if printers are added or removed.
            Init();

            return names;
        }


        //Get printer status
        internal static Int32 GetPrinterStatus(string PrinterName)
        {
            // Stays -1 when the printer cannot be opened or its info cannot be read; a value of 0
            // means no status flags, which SilentPrint treats as ready.
            Int32 status = -1;
            IntPtr hPrinterHandle;
            structPrinterDefaults defaults = new structPrinterDefaults();

            //open the printer.
            if (OpenPrinter(PrinterName, out hPrinterHandle, ref defaults))
            {
                PRINTER_INFO_2 sInfo;
                Int32 intNeeded = 0;
                
                //get the size of the required buffer.
                GetPrinter(hPrinterHandle, 2, IntPtr.Zero, 0, out intNeeded);
                
                // If the size query reports 0 bytes, nothing is allocated and status remains -1.
                if (intNeeded > 0)
                {
                    //allocate the buffer.
                    IntPtr ptrBuffer = Marshal.AllocHGlobal(intNeeded);

                    if (GetPrinter(hPrinterHandle, 2, ptrBuffer, intNeeded, out intNeeded))
                    {
                        // Copies the record, string fields included, out of the unmanaged buffer,
                        // so the buffer can be freed right after.
                        sInfo = ((PRINTER_INFO_2)Marshal.PtrToStructure(ptrBuffer, typeof(PRINTER_INFO_2)));
                        status = Convert.ToInt32(sInfo.Status);
                    }
                    // Freed whether or not the second GetPrinter call succeeded.
                    Marshal.FreeHGlobal(ptrBuffer);
                }
                // Runs on every path after a successful OpenPrinter, so the handle is always
                // released.
                ClosePrinter(hPrinterHandle);
            }

            //return
            return status;
        }//end of getPrinterStatus()


        /// <summary>
        /// Uses the size-query-then-fill pattern. It returns the printer name on success and null
        /// when Windows reports error 2 or when the first call succeeds with a zero buffer. Any
        /// other failure returns the Win32 error code as decimal text, e.g. "5".
        /// </summary>
        internal static string GetDefaultPrinter()
        {
            int bufferSize = 0;
            int ret;

            ret = GetDefaultPrinter(null, ref bufferSize) ? 1 : 0;
            if (ret == 0)
            {
                // After the size query fails this way, bufferSize holds the required length, which
                // sizes the StringBuilder for the second call.
                if (Marshal.GetLastWin32Error() == 0x7a) // ERROR_INSUFFICIENT_BUFFER
                {
                    var buffer = new StringBuilder(bufferSize);
                    ret = GetDefaultPrinter(buffer, ref bufferSize) ? 1 : 0;

                    if (ret != 0)
                        return buffer.ToString();
                }
                // Reached when the first failure was some other error or when the second call also
                // failed.
                var errorCode = Marshal.GetLastWin32Error();
                if (errorCode == 2) { // ERROR_FILE_NOT_FOUND: no default printer
                    return null;
                }
                return errorCode.ToString();
            }
            return null;
        }

        /// <summary>
        /// Prints the first worksheet with gridlines, centred horizontally on A4, to Excel's active
        /// printer. It returns 0 on success; any exception is shown in a message box and gives -1.
        /// </summary>
        public static int PrintCsv(string filePath)
        {
            int messageCode = 0;
            Excel.Application app = null;
            Excel._Workbook workBook = null;
            Excel._Worksheet workSheet = null;

            try
            {
                //初始化变量
                object missing = System.Reflection.Missing.Value;
                // Passed as PrintOut's PrintToFile argument so output goes to the printer, not a
                // file.
                object printFile = false;

                //实例新的excel application 类
                app = new Excel.ApplicationClass();
                app.Visible = false;
                // With Excel hidden, alerts are turned off so opening and quitting cannot stop on
                // a dialog nobody can see.
                app.DisplayAlerts = false;

                ////打开.csv文件
                workBook = app.Workbooks.Open(filePath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                ////选择第一张 Sheet
                workSheet = (Excel.Worksheet)workBook.Worksheets[1];

                // Excel worksheet indexes are 1-based, so index 1 is the first sheet.
                workSheet.Activate();
                ////设置打印选项
                workSheet.PageSetup.PrintGridlines = true;
                workSheet.PageSetup.CenterHorizontally = true;
                workSheet.PageSetup.PaperSize = Excel.XlPaperSize.xlPaperA4; // A4
                //Print
                workSheet.PrintOut(missing, missing, missing, printFile, app.ActivePrinter, missing, missing, missing);

                // Marks the workbook as unchanged so the page-setup edits are dropped on close
                // without a save prompt, leaving the CSV on disk as it was.
                workBook.Saved = true;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                messageCode = -1;
            }
            finally
            {
                // References are released child-first (sheet, workbook, then application) so
                // nothing still points into Excel when it quits.
                if (workSheet != null)
                {
                    //关闭Excel的指定sheet
                    if (Marshal.IsComObject(workSheet)) Marshal.ReleaseComObject(workSheet); // the Excel stand-in has plain objects
                    workSheet = null;
                }

                if (workBook != null)
                {
                    //关闭Excel的指定文件和所有sheet
                    if (Marshal.IsComObject(workBook)) Marshal.ReleaseComObject(workBook);
                    workBook = null;
                }

                // Closes all workbooks before Quit so the process has no open documents left.
                if (app != null)
                {
                    //关闭所有的Excel文件
                    app.Workbooks.Close();
                    //退出Excel应用程序
                    app.Quit();
                    //关闭Excel的进程
                    if (Marshal.IsComObject(app)) Marshal.ReleaseComObject(app);
                    app = null;
                }

                // Forcing a collection and waiting for finalizers releases any leftover COM
                // wrappers, letting the Excel process exit.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            return messageCode;
        }


        /// <summary>
        /// Return codes: -1 when the file is missing, the printer's nonzero status when it is not
        /// ready, -2 for an unsupported extension, and PrintCsv's result for CSV files. If
        /// printerName is not in the list, the default is left unchanged and the CSV goes to the
        /// current default printer.
        /// </summary>
        public static int SilentPrint(string filePath, string printerName)
        {
            int messageCode = -1;
         
            // The finally block always passes this to SetDefaultPrinter; it keeps this initial
            // value on paths that return before GetDefaultPrinter is read.
            string nameDefault = "";

            //Init.
            Init();
            
            try
            {
                if (!System.IO.File.Exists(filePath))
                {
                    return messageCode;
                }

                bool isExist = false;//avoid printer is not exist.

                // Matching is exact and case-sensitive, and only a matching printer has its status
                // checked. A nonzero status returns before the default printer is touched.
                foreach (string name in names)
                {
                    if (name == printerName)
                    {
                        isExist = true;
                        messageCode = GetPrinterStatus(name);//avoid printer off-line status.

                        if (messageCode!=0) //not normal status
                        {
                            return messageCode;
                        }
                    }
                }
                //print object is exist and status is normal 
                if (isExist)
                {
                    nameDefault = GetDefaultPrinter();
                    SetDefaultPrinter(printerName);
                }

                //Judge the extend
                int idx = filePath.LastIndexOf(".", filePath.Length);
                string pathExt = filePath.Substring((idx + 1), (filePath.Length - idx - 1)).ToLower();

                switch (pathExt)
                {
                    case "csv":
                        messageCode = PrintCsv(filePath);//call print interface
                        break;
                    case "doc":
                        break;
                    default:
                        messageCode = -2;
                        MessageBox.Show("Error File Type!");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                //reset the default printer
                SetDefaultPrinter(nameDefault);

            }//end of try.

            return messageCode;
        }

        /// <summary>
        /// Seeds the dialog from the profile when one is configured and saves the result only when
        /// the user clicks OK. EnableMetric makes the dialog show millimetres, while PageSettings
        /// values stay in hundredths of an inch.
        /// </summary>
        public static void ShowPageSetup()
        {
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.EnableMetric = true; // 使用公制
            PageSettings ps = GetPageSettings();
            if (ps != null)
            {
                dlg.PageSettings = new PageSettings();
                // The profile stores only the paper name and size, so RawKind is set afterwards
                // from the name through GetPaperSizeRawKind.
                dlg.PageSettings.PaperSize = ps.PaperSize;
                dlg.PageSettings.Landscape = ps.Landscape;
                dlg.PageSettings.Margins = ps.Margins;
                // Convert a String Representation of a Paper Size to a RawKind
                dlg.PageSettings.PaperSize.RawKind = GetPaperSizeRawKind(ps.PaperSize.PaperName);             
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SetPageSettings(dlg.PageSettings);
            }
        }

        /// <summary>
        /// Returns null when no ini path is set, and ShowPageSetup then opens the dialog with its
        /// own defaults. Sizes are in hundredths of an inch, so a default width of 827 is 8.27
        /// inches.
        /// </summary>
        public static PageSettings GetPageSettings()
        {
            if (MainForm.g_iniFilePath != null)
                return new PageSettings()
                {
                    PaperSize = new PaperSize()
                    {
                        PaperName = Profile.GetOption(PanelExpress.Properties.Resources.PE_PS_PNAME),
                        Width = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PWIDTH, 827), // 210 mm
                        Height = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PHEIGHT, 1169) // 297 mm
                    },
                    Landscape = Profile.GetOption_ToBool(PanelExpress.Properties.Resources.PE_PS_LANDSCAPE, false), // portrait
                    Margins = new Margins()
                    {
                        Left = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PML, 100), // 10 mm
                        Right = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PMR, 100), // 10 mm
                        Top = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PMT, 100), // 10 mm
                        Bottom = Profile.GetOption_ToInt(PanelExpress.Properties.Resources.PE_PS_PMB, 100) // 10 mm
                    }
                };
            else
                return null;
        }

        /// <summary>
        /// Writes the same keys GetPageSettings reads, so a saved setup loads back unchanged except
        /// RawKind, which is not stored. Landscape is written as "1" or "0".
        /// </summary>
        static void SetPageSettings(PageSettings ps)
        {
            if (MainForm.g_iniFilePath != null)
            {
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PNAME, ps.PaperSize.PaperName);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PWIDTH, ps.PaperSize.Width);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PHEIGHT, ps.PaperSize.Height);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_LANDSCAPE, ps.Landscape ? "1" : "0");
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PML, ps.Margins.Left);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PMR, ps.Margins.Right);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PMT, ps.Margins.Top);
                Profile.SetOption(PanelExpress.Properties.Resources.PE_PS_PMB, ps.Margins.Bottom);
            }
        }

        // http://stackoverflow.com/questions/29022770/convert-a-string-representation-of-a-paper-size-to-a-rawkind
        static int GetPaperSizeRawKind(string paperName)
        {
            // English and Chinese dialog names for the same paper share a case. Any unmatched
            // name, null included, falls to A4.
            switch (paperName)
            {
                case ("10 envelope"):
                case ("10 号信封"):
                    return (int)PaperKind.Number10Envelope;
                case ("A4"):
                    return (int)PaperKind.A4;
                case ("A5"):
                    return (int)PaperKind.A5;
                case ("A6"):
                    return (int)PaperKind.A6;
                case ("B5 (JIS)"):
                    return (int)PaperKind.B5JisRotated;
                case ("B5 envelope"):
                case ("B5 信封"):
                    return (int)PaperKind.B5Envelope;
                case ("C5 envelope"):
                case ("C5 信封"):
                    return (int)PaperKind.C5Envelope;
                case ("DL envelope"):
                case ("DL 信封"):
                    return (int)PaperKind.DLEnvelope;
                case ("Double Japan Postcard Rotated"):
                    return (int)PaperKind.JapaneseDoublePostcardRotated;
                case ("Executive"):
                    return (int)PaperKind.Executive;
                case ("Japanese Postcard"):
                    return (int)PaperKind.JapanesePostcard;
                case ("Legal"):
                    return (int)PaperKind.Legal;
                case ("Letter"):
                    return (int)PaperKind.Letter;
                case ("Monarch envelope"):
                case ("Monarch 信封"):
                    return (int)PaperKind.MonarchEnvelope;                    
                default:
                    return (int)PaperKind.A4; 
            }
        }
    }
}
