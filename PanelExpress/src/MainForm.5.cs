/*
 * Serves as the bridge the native panel runtime (PanelSim) calls into for tasks it cannot do
 * itself. These tasks are file pickers that write the chosen path into a caller-supplied char
 * buffer, localized strings looked up by numeric ID, and loading a project file after stopping the
 * run. It also shows a Unicode keypad that writes into an unmanaged buffer and launches external
 * programs. When the caller wants to wait, a worker thread writes the exit code back into the
 * caller's RunExeMsg memory and then calls psRunExeDone. Embedded object callbacks are dispatched
 * by numeric type code. The print button stores a cropped screenshot in m_screenBitmap, which the
 * print routine later consumes and disposes.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.IO.Ports;
using System.Data.OleDb;
using PanelExpress;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Text;
using DShowNET;
using System.Diagnostics;
using System.Management;
using System.Reflection;

namespace PanelExpress
{
    public partial class MainForm : PEVistaStyleForm
    {
        /// <summary>
        /// Returned by InitEObject and KillEObject right after a synchronous SendMessage, so the
        /// value they report is whatever this holds once the message handler has run.
        /// </summary>
        private static int m_nLastError = 0;
        private static char[] m_barCode = new char[1024];
        public static int m_nChars = 0;
        public static Microsoft.Win32.RegistryKey g_regKeyCU = null;
        private static bool m_isConnectingDb = false;
        /// <summary>
        /// Sequential layout with an inline 256-character status buffer, so the native side sees a
        /// fixed-size text block followed directly by the int percentage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct INIT_PROGRESS_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strStatus;
            public int nPercent;
        };
        
        /// <summary>
        /// Three single-byte fields come first, followed by 256 inline UTF-16 characters. Field
        /// order and sizes must stay as declared for the native side to read it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ReportRefreshMessage
        {
            public byte rptId;
            public byte dataSource;
            public byte dataSourceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string condition;
        };

        /// <summary>
        /// Read straight from unmanaged memory, so field order and sizes fix the byte offsets.
        /// msgId takes bytes 0-3, reqId 4-7, mcrId 8-9, busy 10 and filler 11, which puts result at
        /// offset 12. WaitForExit writes the exit code at that offset, so reordering or resizing
        /// any earlier field breaks it.
        /// </summary>
        private struct RunExeMsg
        {
            public int msgId;
            public int reqId;
            public UInt16 mcrId;
            public byte busy;
            public byte filler;
            public int result;
            /// <summary>
            /// 520 bytes hold up to 260 UTF-16 characters. RunExeProgram_Wait cuts the name off at
            /// the first NUL.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 520)]
            public Byte[] filename;
            private IntPtr hProcess;
        }

        private static Dictionary<int, Camera> cameraList = null;
        private static ArrayList deviceList = null;
        private delegate void SaveBmpPara(Bitmap bmpCurrentFrame, PCCameraView_ToFile toFile, PCCameraView_PV obj);
        /// <summary>
        /// Packs the unmanaged message pointer and the started process into one object, because
        /// ParameterizedThreadStart passes only a single argument to WaitForExit.
        /// </summary>
        private struct ThreadPara
        {
            public IntPtr runExeMsg;
            public Process proc;
        };

        /// <summary>
        /// Maps op to an open or save dialog, a default extension and a filter. It shows the dialog
        /// owned by the native frame window and, on OK, copies the chosen path NUL-terminated into
        /// selPathName. Return values: 2 for an unknown op or a declined confirmation, 1 for a
        /// confirmed Yes. Otherwise it returns (int)DialogResult, so 1 for OK and 2 for Cancel. The
        /// delete op removes the file itself. The rename op hands the path to another process and
        /// returns that process's reply.
        /// </summary>
        public static int FileSelection(UInt16 op, string fileName, string extName, Char[] selPathName, bool cnfrm)
        {
            string txtExt = "txt", prpExt = "prp", jpgExt = "jpg", plfExt = "plf", prdExt = "prd", ldfExt = "ldf";
            string csvExt = "csv";
            string pdfExt = "pdf";
            string txtFilter = "(*.txt)|*.txt";
            string prpFilter = "(*.prp)|*.prp";
            string jpgFilter = "(*.jpg)|*.jpg";
            string plfFilter = "(*.plf)|*.plf";
            string prdFilter = "(*.prd)|*.prd";
            string ldfFilter = "(*.ldf)|*.ldf";
            string customFilter = "(*.{0})|*.{1}";
            string csvFilter = "(*.csv)|*.csv";
            string pdfFilter = "(*.pdf)|*.pdf";
            string picFilter = "Bitmap Files (*.bmp;*.dib)|*.bmp|JPEG (*.jpg;*.jpeg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif|PNG (*.png)|*.png";
            bool m_bOpenMode;
            string sDefExt, sFilter;
            String str = new string(selPathName);


            // Extensions shorter than three characters, including the empty string, fall back to
            // "*". For example, "db" becomes "*", which yields the filter "(*.*)|*.*".
            if (extName.Length < 3)
            {
                extName = "*";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(128);

            // Each test compares op with the enum member's GetHashCode(), which is used here as
            // that member's numeric code.
            if ((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ.GetHashCode()) || 
                (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ_CSV.GetHashCode()) ||
                (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_DELETE.GetHashCode()) ||
                (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_RENAME.GetHashCode()) )
            {
                m_bOpenMode = true;
                sDefExt = extName;
                // Builds the filter from the caller's extension. For example, "dat" gives
                // "(*.dat)|*.dat" with default extension "dat". Each branch appends only once to
                // the empty builder.
                sb.AppendFormat(customFilter, extName, extName);
                sFilter = sb.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_WRITE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = extName;
                sb.AppendFormat(customFilter, extName, extName);
                sFilter = sb.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_APPEND.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = extName;
                sb.AppendFormat(customFilter, extName, extName);
                sFilter = sb.ToString();
            }
            else if ((op == PanelSim.PsFileSelection.FF_PRP_FOR_UPDATING.GetHashCode())
                  || (op == PanelSim.PsFileSelection.FF_PRP_FOR_BOOTING.GetHashCode()))
            {
                m_bOpenMode = true;
                sDefExt = prpExt;
                sFilter = prpFilter;
            }
            else if ((op == PanelSim.PsFileSelection.FF_READ_RECIPE_TXT_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_READ_LOGGED_ALARMS_FILE.GetHashCode()))
            {
                m_bOpenMode = true;
                // CSV is chosen only when extName equals "csv" ignoring case. Any other extension,
                // including the "*" fallback, gives the txt filter.
                if (extName.ToLower().CompareTo(csvExt) == 0)
                {
                    sDefExt = csvExt;
                    sFilter = csvFilter;
                }
                else
                {
                    sDefExt = txtExt;
                    sFilter = txtFilter;
                }
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_RECIPE_DAT_FILE.GetHashCode())
            {
                m_bOpenMode = true;
                sDefExt = prdExt;
                sFilter = prdFilter;
            }
            else if ((op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_TXT_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_ALARM_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_WRITE_ALARM_COUNT_FILE.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_OP_FILE.GetHashCode()))
            {
                m_bOpenMode = false;
                if (extName.ToLower().CompareTo(csvExt) == 0)
                {
                    sDefExt = csvExt;
                    sFilter = csvFilter;
                }
                else
                {
                    sDefExt = txtExt;
                    sFilter = txtFilter;
                }
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_DAT_FILE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = prdExt;
                sFilter = prdFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_PANEL_DATA_FILE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = plfExt;
                sFilter = plfFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_PRP_FILE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = prpExt;
                sFilter = prpFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_JPG.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = jpgExt;
                sFilter = jpgFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_LDF_FILE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = ldfExt;
                sFilter = ldfFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_PDF_FILE.GetHashCode()
                    || op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_PDF_FILE.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = pdfExt;
                sFilter = pdfFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_LDF_FILE.GetHashCode())
            {
                m_bOpenMode = true;
                sDefExt = ldfExt;
                sFilter = ldfFilter;
            }
            else if ((op == PanelSim.PsFileSelection.FF_WRITE_LINE_CHART_DATA_FILE.GetHashCode())
                  || (op == PanelSim.PsFileSelection.FF_WRITE_SCATTER_CHART_DATA_FILE.GetHashCode()))
            {
                m_bOpenMode = false;
                sDefExt = csvExt;
                sFilter = csvFilter;
            }
            else if ((op == PanelSim.PsFileSelection.FF_READ_LINE_CHART_DATA_FILE.GetHashCode())
                  || (op == PanelSim.PsFileSelection.FF_READ_SCATTER_CHART_DATA_FILE.GetHashCode()))
            {
                m_bOpenMode = true;
                sDefExt = csvExt;
                sFilter = csvFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME.GetHashCode())
            {
                m_bOpenMode = false;
                sDefExt = extName;
                sb.AppendFormat(customFilter, extName, extName);
                sFilter = sb.ToString();
            }
            else if ((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_READ.GetHashCode()) ||
                    (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE.GetHashCode()))
            {
                m_bOpenMode = true;
                sDefExt = extName;
                sb.AppendFormat(customFilter, extName, extName);
                sFilter = sb.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_JPG_FILE.GetHashCode())
            {
                m_bOpenMode = true;
                sDefExt = jpgExt;
                sFilter = jpgFilter;
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_PIC_FILE.GetHashCode())
            {
                m_bOpenMode = true;
                sDefExt = jpgExt;
                sFilter = picFilter;
            }
            else
            {
                // An unrecognized op shows no dialog and returns the same 2 that a cancelled
                // dialog produces.
                return 2;
            }

            DialogResult result;
            // Wrapping the native frame handle makes the dialog modal to the panel's frame window
            // rather than to this form.
            IWin32Window owner = new WindowWrapper(PanelSim.psGetFrameWnd());

            #region for PEVista win7, the current directory changes every time running filedialog.
            // The folder is captured before the dialog because the dialog can change the process's
            // current directory. It serves as the dialog's starting folder and is restored as the
            // current directory afterwards.
            System.Text.StringBuilder oldpath = new System.Text.StringBuilder(PanelSim.psGetDefaultFolder(null));        // still keep old path after file dialog.
            PanelSim.psGetDefaultFolder(oldpath);
            #endregion
                        
            // Read, delete and rename ops use an OpenFileDialog. All other ops use a
            // SaveFileDialog, which by default prompts before replacing an existing file.
            if (m_bOpenMode)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.DefaultExt = sDefExt;
                dlg.Filter = sFilter;
                dlg.InitialDirectory = oldpath.ToString();
                dlg.FileName = fileName;

                result = dlg.ShowDialog(owner);
                str = dlg.FileName;
            }
            else
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.DefaultExt = sDefExt;
                dlg.Filter = sFilter;
                dlg.InitialDirectory = oldpath.ToString();
                dlg.FileName = fileName;

                result = dlg.ShowDialog(owner);
                str = dlg.FileName;
            }

            // Set it back to previous directory
            System.Environment.CurrentDirectory = oldpath.ToString();

            // On Cancel, selPathName is left untouched and (int)DialogResult.Cancel, which is 2,
            // is returned.
            if (result == DialogResult.OK)
            {
                // The caller's buffer must hold the path length plus one for the terminator. A
                // shorter buffer makes the copy or the NUL store throw.
                str.CopyTo(0, selPathName, 0, str.Length);
                selPathName[str.Length] = '\0';
                string sMsgBoxTitle;
                System.Text.StringBuilder sb_fs = new System.Text.StringBuilder(256);
                // For delete, declining the confirmation returns 2 even though the path was
                // already copied. On Yes, or with no confirmation requested, the file is deleted
                // and control falls through to return 1.
                if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_DELETE.GetHashCode())
                {
                    if (cnfrm)
                    {
                        sb_fs.AppendFormat(Properties.Resources.PE_IDS_1229, str);
                        sMsgBoxTitle = Properties.Resources.PE_IDS_1228;
                        if (MessageBox.Show(owner, sb_fs.ToString(), sMsgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            return 2;
                    }

                    File.Delete(str);
                }
                else
                    if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_RENAME.GetHashCode())
                    {
                        // 查找Process.
                        Process[] runningAP = Process.GetProcessesByName("peData.bin");
                        // Rename is delegated to the first running process named "peData.bin". Its
                        // main window receives a custom message carrying the path and the confirm
                        // flag, and its reply becomes the return value. With no such process, 0 is
                        // returned and nothing is renamed.
                        if (runningAP.Length > 0)
                        {
                            IntPtr hwnd = runningAP[0].MainWindowHandle;
                            // The confirm flag travels as the wParam value: 1 for true, 0 for
                            // false.
                            IntPtr strCmdPara = new IntPtr(Convert.ToInt32(cnfrm));
                            int cmd = Win32.SendMessage(hwnd, 0x0001E240, strCmdPara, str);
                            return cmd;
                        }
                        return 0;
                    }
                    else
                        if ((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ.GetHashCode())                  || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ_CSV.GetHashCode())               || (op == PanelSim.PsFileSelection.FF_PRP_FOR_UPDATING.GetHashCode())                 || (op == PanelSim.PsFileSelection.FF_PRP_FOR_BOOTING.GetHashCode())                  || (op == PanelSim.PsFileSelection.FF_READ_RECIPE_TXT_FILE.GetHashCode())             || (op == PanelSim.PsFileSelection.FF_READ_RECIPE_DAT_FILE.GetHashCode())             || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_LDF_FILE.GetHashCode())        || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_FILE.GetHashCode())            || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_ALARMS_FILE.GetHashCode())           || (op == PanelSim.PsFileSelection.FF_READ_LINE_CHART_DATA_FILE.GetHashCode())        || (op == PanelSim.PsFileSelection.FF_READ_SCATTER_CHART_DATA_FILE.GetHashCode())     || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_READ.GetHashCode())      || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE.GetHashCode())    || (op == PanelSim.PsFileSelection.FF_READ_JPG_FILE.GetHashCode())                    || (op == PanelSim.PsFileSelection.FF_READ_PIC_FILE.GetHashCode())                    || (op == PanelSim.PsFileSelection.FF_UPLOAD_FILE_TO_FTP.GetHashCode()))
                        {
                            // For read-type ops with confirmation, Yes returns 1 and No returns 2.
                            // Without confirmation, control falls through to return 1 for OK.
                            if (cnfrm)
                            {
                                sb_fs.AppendFormat(Properties.Resources.PE_IDS_1231, str);
                                sMsgBoxTitle = Properties.Resources.PE_IDS_1230;
                                if (MessageBox.Show(owner, sb_fs.ToString(), sMsgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    return 1;
                                return 2;
                            }
                        }
                        else
                            if ((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_WRITE.GetHashCode())                 || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_APPEND.GetHashCode())                || (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_TXT_FILE.GetHashCode())            || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_FILE.GetHashCode())           || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_ALARM_FILE.GetHashCode())          || (op == PanelSim.PsFileSelection.FF_WRITE_ALARM_COUNT_FILE.GetHashCode())           || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_OP_FILE.GetHashCode())             || (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_DAT_FILE.GetHashCode())            || (op == PanelSim.PsFileSelection.FF_WRITE_PANEL_DATA_FILE.GetHashCode())            || (op == PanelSim.PsFileSelection.FF_WRITE_PRP_FILE.GetHashCode())                   || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_JPG.GetHashCode())         || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_LDF_FILE.GetHashCode())       || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_PDF_FILE.GetHashCode())       || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_PDF_FILE.GetHashCode())         || (op == PanelSim.PsFileSelection.FF_WRITE_SCATTER_CHART_DATA_FILE.GetHashCode())    || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME.GetHashCode()))
                            {
                                // Write-type ops follow the same rule with their own prompt: Yes
                                // returns 1, No returns 2, and no confirmation falls through to 1.
                                if (cnfrm)
                                {
                                    sb_fs.AppendFormat(Properties.Resources.PE_IDS_1233, str);
                                    sMsgBoxTitle = Properties.Resources.PE_IDS_1232;
                                    if (MessageBox.Show(owner, sb_fs.ToString(), sMsgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        return 1;
                                    return 2;
                                }
                            }
            }

            // Reached for OK without a confirmation prompt, giving 1.
            return (int)result;
        }
        /// <summary>
        /// Resolves a numeric string ID to a localized resource string and turns literal
        /// two-character "\n" sequences into real newlines. It then copies the text NUL-terminated
        /// into the caller's buffer, which must hold the length plus one. An unknown ID leaves
        /// strID empty, so only a NUL is written at index 0.
        /// </summary>
        public void GetString(UInt32 uID, char[] str)
        {
            string strID = string.Empty;

            switch (uID)
            {
                case 61774: // window title
                    strID = m_resource.GetString("_lblWndTitle.Text", PEVistaStyleForm.s_resourceCulture);
                    break;
                case 1219:
                    // This message alone has a format placeholder, which is filled with the
                    // product name after the newline conversion.
                    strID = String.Format(m_resource.GetString("IDS_OPENLOGFILEERR", s_resourceCulture).Replace("\\n", "\n"), PanelSim.productName);
                    break;
                case 1220:
                    strID = m_resource.GetString("IDS_WRITELOGFILEERR", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1221:
                    strID = m_resource.GetString("IDS_CREATELOGFILEERR", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1222:
                    strID = m_resource.GetString("IDS_FAILEDTOOPENBRAMFILE", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1224:
                    strID = m_resource.GetString("IDS_INCORRECTBRAM", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1225:
                    strID = m_resource.GetString("IDS_FAILTOCREATEBRAMFILE", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1227:
                    strID = m_resource.GetString("IDS_OVERWRITEEXISTINGDATFILE", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
                case 1237:
                    strID = m_resource.GetString("IDS_CLEAROPLOG", PEVistaStyleForm.s_resourceCulture).Replace("\\n", "\n");
                    break;
            }
            strID.CopyTo(0, str, 0, strID.Length);
            str[strID.Length] = '\0';
        }

        /// <summary>
        /// An empty name does nothing. If a run is in progress, it requests a stop and waits before
        /// the name is placed in _opnFDlg and OpenPE3File is called.
        /// </summary>
        public void LoadFileFromPM(int nType, String fileName)
        {
            if (fileName != String.Empty)
            {
                _opnFDlg.FileName = fileName;
                if (m_bRun)
                {
                    _btnStop_Click(this, null);
                    int count = 0;
                    while (m_bRun)
                    {
                        // Polls every 5 ms and gives up after 20001 polls, at least about 100
                        // seconds. The file is then opened even if m_bRun is still set.
                        if (count++ > 20000)
                            break;
                        System.Threading.Thread.Sleep(5);
                    }
                }
                OpenPE3File();
            }
        }
        /// <summary>
        /// Shows the Unicode editor positioned over the child view. On OK, it clears maxLen UTF-16
        /// characters (maxLen*2 bytes) of newStr and writes the new text there as UTF-16 with no
        /// explicit terminator. It returns 0 on OK and -1 otherwise. newStr must point to at least
        /// maxLen*2 writable bytes.
        /// </summary>
        public int DisplayUnicodeKeypad(IntPtr curStr, int curStrLen, IntPtr newStr, int maxLen, bool cnfrm, int x1, int x2, int y)
        {
            // X is the child view's left edge plus the form's left plus 8. Y adds up the tops of
            // the child view, main frame, child frame and form.
            Point loc = new Point(_ChildView.Left + this.Left + 8, _ChildView.Top + _MainFrame.Top + _ChildFrame.Top + this.Top);

            FmUnicodeEditorDlg tuke = new FmUnicodeEditorDlg(curStr, curStrLen, newStr, maxLen, cnfrm, x1, x2, y, loc);
            IWin32Window owner = new WindowWrapper(PanelSim.psGetFrameWnd());
            if (tuke.ShowDialog(owner) == DialogResult.OK)
            {
                // A freshly allocated byte array is all zeros, so copying it clears the whole
                // caller buffer first. The zeros left after shorter text then act as its
                // terminator.
                Byte[] b = new Byte[maxLen * 2];
                Marshal.Copy(b, 0, newStr, b.Length);

                // 写入文本
                b = Encoding.Unicode.GetBytes(tuke.m_newStr);
                Marshal.Copy(b, 0, newStr, b.Length);

                return 0;
            }
            else
            {
                return -1;
            }
        }
        
        /// <summary>
        /// Resolves the name through GetFilePath and starts it without waiting. Only an empty
        /// resolved path shows the not-found message. A failed start shows the exception text
        /// instead of throwing.
        /// </summary>
        public void RunExeProgram(String fileName)
        {
            String path = GetFilePath(fileName);
            if (path == String.Empty)
            {
                MessageBox.Show(String.Format(m_resource.GetString("IDS_FILE_NOT_EXIST", s_resourceCulture), path),
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Process.Start(path);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Starts the program named inside the caller's RunExeMsg and returns at once. A worker
        /// thread later writes the exit code back into the same memory, so pRunExeMsg must stay
        /// valid until psRunExeDone is called. It returns 1 once started, and 0 for an empty path
        /// or a start failure.
        /// </summary>
        public int RunExeProgram_Wait(IntPtr pRunExeMsg)
        {
            RunExeMsg runExeMsg = (RunExeMsg)Marshal.PtrToStructure(pRunExeMsg, typeof(RunExeMsg));

            UnicodeEncoding uniEncoding = new UnicodeEncoding();
            // Decodes all 520 bytes as 260 UTF-16 characters and keeps the text before the first
            // NUL. For example, "tool" followed by zeros gives "tool". With no NUL present,
            // IndexOf returns -1 and Substring throws before anything starts.
            String fileNameStr = uniEncoding.GetString(runExeMsg.filename, 0, 520);
            fileNameStr = fileNameStr.Substring(0, fileNameStr.IndexOf('\0'));

            String path = GetFilePath(fileNameStr);
            if (path == String.Empty)
            {
                MessageBox.Show(String.Format(m_resource.GetString("IDS_FILE_NOT_EXIST", s_resourceCulture), path),
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            try
            {
                Process proc = Process.Start(path);
                // The wait thread is created only when Process.Start returns a process object.
                // Without one, the caller gets 1 but no completion notice.
                if (proc != null)
                {
                    ThreadPara threadPara;
                    threadPara.runExeMsg = pRunExeMsg;
                    threadPara.proc = proc;
                    // Each call replaces the stored thread reference, while earlier wait threads
                    // keep running on their own.
                    _thread_RunExeProgram = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(WaitForExit));
                    _thread_RunExeProgram.Start(threadPara);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Runs on the worker thread. It blocks until the program exits, stores ExitCode at byte
        /// offset 12 (the result field, after 4+4+2+1+1 bytes), and only then notifies the runtime,
        /// so the result is in place before psRunExeDone reads the message.
        /// </summary>
        private void WaitForExit(Object data)
        {
            ThreadPara threadPara = (ThreadPara)data;
            threadPara.proc.WaitForExit();
            Marshal.WriteInt32(threadPara.runExeMsg, 12, threadPara.proc.ExitCode);
            PanelSim.psRunExeDone(threadPara.runExeMsg);
        }

        /// <summary>
        /// Returns the name unchanged if it is an existing file. Otherwise it looks for a subkey
        /// matching the name plus ".exe" under SYS_REG_APP_PATH and uses that subkey's default
        /// value as the path. If none matches, it searches SYS_REG_UNINSTALL_PATH for an entry
        /// whose DisplayName equals the name without ".exe" and builds the path from its
        /// InstallLocation. Registry errors are swallowed, so the result is the name as far as it
        /// got.
        /// </summary>
        private string GetFilePath(String fileName)
        {
            bool ShellExecuteType = true;

            if (!File.Exists(fileName))
            {
                string name = fileName;
                try
                {
                    // The check is case-insensitive. "tool" becomes "tool.exe", while "Tool.EXE"
                    // is kept as is.
                    if (fileName.ToLower().LastIndexOf(".exe") < 0)
                    {
                        name += ".exe";
                    }
                    RegistryKey rkApp = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_APP_PATH);
                    if (rkApp != null)
                    {
                        string[] subKeyNames = rkApp.GetSubKeyNames();
                        foreach (string keyName in subKeyNames)
                        {
                            // This comparison is case-sensitive, so a subkey "Tool.exe" does not
                            // match "tool.exe".
                            if (String.Compare(keyName, name) == 0)
                            {
                                RegistryKey rkTemp = rkApp.OpenSubKey(keyName);
                                if (rkTemp == null)
                                {
                                    break;
                                }
                                // The subkey's unnamed default value is taken as the full path.
                                // Clearing ShellExecuteType skips the uninstall search.
                                fileName = rkTemp.GetValue("").ToString();
                                ShellExecuteType = false;
                                rkTemp.Close();
                                break;
                            }
                        }
                        rkApp.Close();
                    }
                    if (ShellExecuteType)
                    {
                        name = fileName;
                        // Strips everything from the last ".exe" on, so "Tool.exe" is matched as
                        // "Tool". The test uses > 0, so a name that begins with ".exe" is left
                        // whole.
                        if (fileName.ToLower().LastIndexOf(".exe") > 0)
                        {
                            name = fileName.Substring(0, fileName.ToLower().LastIndexOf(".exe"));
                        }
                        RegistryKey rkUninstall = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_UNINSTALL_PATH);
                        if (rkUninstall != null)
                        {
                            string[] subKeyNames = rkUninstall.GetSubKeyNames();
                            foreach (string keyName in subKeyNames)
                            {
                                try
                                {
                                    RegistryKey rkTemp = rkUninstall.OpenSubKey(keyName);
                                    if (rkTemp != null)
                                    {
                                        // An entry without DisplayName makes GetValue return null,
                                        // and ToString then throws. The inner catch skips that
                                        // entry and moves on to the next.
                                        string tempName = rkTemp.GetValue("DisplayName").ToString();
                                        if (String.Compare(tempName, name, true) == 0)
                                        {
                                            string installPath = rkTemp.GetValue("InstallLocation").ToString();
                                            // InstallLocation is concatenated as stored, so it
                                            // needs a trailing separator. For example, "...\Tool\"
                                            // + "Tool" + ".exe".
                                            fileName = installPath + name + ".exe";
                                            break;
                                        }
                                        rkTemp.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    String error = e.Message;
                                }
                            }
                            rkUninstall.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    String error = e.Message;
                }
            }

            return fileName;
        }

        /// <summary>
        /// Posts message 1238 to this process's main window. PostMessage queues it and returns at
        /// once, so the exit happens later on the window's thread.
        /// </summary>
        public void ExitAP()
        {
            Process curProc = Process.GetCurrentProcess();
            IntPtr hwnd = curProc.MainWindowHandle;
            Win32.PostMessage((IntPtr)hwnd, 1238u, IntPtr.Zero, IntPtr.Zero);
        }
        public void RunAP(String appPathname)
        {
        }
        /// <summary>
        /// For type 70, it sends WM_INIT_CAMERA to the main window with obj and dm as message
        /// parameters and returns m_nLastError afterwards. Every other type returns 0 without doing
        /// anything.
        /// </summary>
        private int InitEObject(Int32 objType, IntPtr obj, IntPtr dm)
        {
            Process curProc = Process.GetCurrentProcess();
            IntPtr hwnd = curProc.MainWindowHandle;

            switch (objType)
            {
                case 70://psButtonCAMERA:
                    Win32.SendMessage(hwnd, WM_INIT_CAMERA, obj, dm);
                    return m_nLastError;
            }
            return 0;
        }
        /// <summary>
        /// Draw callback selected by type code: 46 goes to PIC.Draw and 70 to DrawPCCameraView, and
        /// each returns the callee's result. Other types draw nothing and return 0.
        /// </summary>
        private int DrawEObject(Int32 objType, IntPtr obj, IntPtr dm, IntPtr hdc)
        {
            Process curProc = Process.GetCurrentProcess();
            IntPtr hwnd = curProc.MainWindowHandle;

            switch (objType)
            {
                case 46://psProgramFIGURE:
                    return PIC.Draw(obj, dm, hdc);
                case 70: //psButtonCAMERA:
                    return DrawPCCameraView(obj, dm, hdc);
            }
            return 0;
        }
        /// <summary>
        /// Operate callback: 26 goes to the function-button handler and 70 to the camera view.
        /// Other types return 0.
        /// </summary>
        private int OperateEObject(Int32 objType, IntPtr obj, IntPtr dm, Int32 op)
        {
            switch (objType)
            {
                case 26: //psProgramBUTTON:
                    return OperateFunctionButton(obj, dm, op);
                case 70: //psButtonCAMERA:
                    return OperatePCCameraView(obj, dm, op);
            }
            return 0;
        }
        /// <summary>
        /// Mirror of InitEObject. Type 70 sends WM_CLOSE_CAMERA synchronously and returns
        /// m_nLastError.
        /// </summary>
        private int KillEObject(Int32 objType, IntPtr obj, IntPtr dm)
        {
            Process curProc = Process.GetCurrentProcess();
            IntPtr hwnd = curProc.MainWindowHandle;

            switch (objType)
            {
                case 70: //psButtonCAMERA:
                    Win32.SendMessage(hwnd, WM_CLOSE_CAMERA, obj, dm);
                    return m_nLastError;
            }
            return 0;
        }
        /// <summary>
        /// Draws the captured bitmap unscaled at the top-left of the page margins. HasMorePages
        /// stays false, so exactly one page is printed.
        /// </summary>
        private void OnPrintScreen(Object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(m_screenBitmap, new Point(e.MarginBounds.X, e.MarginBounds.Y));
        }
        
        /// <summary>
        /// Prints through a PrintDocument with default settings, showing a message if the printer
        /// is invalid. Only InvalidPrinterException is caught. The bitmap is disposed afterwards,
        /// so every capture is used for one print only.
        /// </summary>
        private void _method_PrintScreen()
        {
            PrintDocument p = new PrintDocument();
            p.PrintPage += new PrintPageEventHandler(OnPrintScreen);
            try
            {
                p.Print();
            }
            catch (InvalidPrinterException ex)
            {
                MessageBox.Show(ex.Message);
            }
            m_screenBitmap.Dispose();
        }

        /// <summary>
        /// Handles op 6 only. obj points to a RectWH_PV giving the region, and dm is a bitmap
        /// handle. The region is cropped into m_screenBitmap and printed on the form's thread. Any
        /// other op does nothing and returns 0.
        /// </summary>
        private int OperateFunctionButton(IntPtr obj, IntPtr dm, Int32 op)
        {
            switch (op)
            {
                case 6://OP_PRINT:
                    RectWH_PV wh = (RectWH_PV)Marshal.PtrToStructure(obj, typeof(RectWH_PV));
                    Rectangle sourceRectangle = new Rectangle(wh.x, wh.y, wh.width, wh.height);

                    // Image.FromHbitmap builds a managed bitmap from the handle passed in dm.
                    Bitmap originBitmap = Image.FromHbitmap(dm);
                    if (originBitmap == null)
                        return -1;

                    m_screenBitmap = new Bitmap(sourceRectangle.Width, sourceRectangle.Height);
                    Graphics g = Graphics.FromImage(m_screenBitmap);
                    // Copies only the source rectangle to the new bitmap's origin. For example, a
                    // region (100, 50, 200, 80) becomes a 200×80 image holding those pixels.
                    g.DrawImage(originBitmap, 0, 0, sourceRectangle, GraphicsUnit.Pixel);
                    g.Dispose();

                    MethodInvoker method = new MethodInvoker(_method_PrintScreen);
                    // From another thread, BeginInvoke queues the print and returns, so 0 comes
                    // back before printing is done. On the form's own thread, the print runs
                    // before returning.
                    if (this.InvokeRequired)
                        BeginInvoke(method);
                    else
                        method();

                    break;
            }
            return 0;
        }
    }
}
