/*
 * Partial MainForm holding the handlers through which PanelSim-driven code reaches the UI,
 * receiving raw pointers, UTF-16 character buffers and PanelSim type or operation codes. They
 * cover screen printing, file, folder, date and text-entry dialogs, localized message strings,
 * embedded objects, reports and launching programs. Dialog outcomes come back as integers and
 * chosen paths are written into the caller's char buffers with a trailing NUL. Many handlers do
 * not do the work themselves but send or post a window message to m_hMainWindowHandle. Screen
 * printing crops a bitmap into the shared field m_screenBitmap first, then prints it on the UI
 * thread and disposes it.
 */
namespace PanelExpress
{
    using PanelExpress.Properties;
    using ReportManager;
    using System;
    using System.Data;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class MainForm : PEVistaStyleForm
    {
        /// <summary>
        /// PrintPage handler for the screen capture: draws m_screenBitmap unscaled with its
        /// top-left corner at the margin corner, so a bitmap wider than the margin area is clipped
        /// rather than shrunk.
        /// </summary>
        private void OnPrintScreen(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(this.m_screenBitmap, new System.Drawing.Point(e.MarginBounds.X, e.MarginBounds.Y));
        }

        /// <summary>
        /// Prints m_screenBitmap as a single page and disposes it afterwards, so
        /// OperateFunctionButton has to fill the field before each call.
        /// </summary>
        private void _method_PrintScreen()
        {
            System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
            document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnPrintScreen);
            // Saved page settings replace the printer defaults only when Print returns some; with
            // OriginAtMargins false the drawing origin stays at the page corner, so the
            // MarginBounds offset used in OnPrintScreen is what places the image at the margin.
            System.Drawing.Printing.PageSettings pageSettings = Print.GetPageSettings();
            if (pageSettings != null)
            {
                document.DefaultPageSettings = pageSettings;
                document.OriginAtMargins = false;
            }

            try
            {
                // Print runs the whole job before returning, so the bitmap is still valid while
                // OnPrintScreen draws it.
                document.Print();
            }
            catch (System.Drawing.Printing.InvalidPrinterException exception)
            {
                // A missing or invalid printer is reported to the user; the bitmap is still
                // disposed below.
                MessageBox.Show(exception.Message);
            }

            this.m_screenBitmap.Dispose();
        }

        /// <summary>
        /// Handles function-button operations; FB_PRINT_SCREEN returns 0 once printing has been
        /// started or queued, FB_PRINT_CSV_FILE returns Print.PrintCsv's result, and any other op
        /// returns 0 without doing anything.
        /// </summary>
        private int OperateFunctionButton(nint obj, nint dm, int op)
        {
            switch (op)
            {
                case PanelSim.FB_PRINT_SCREEN:
                    // For a screen print, obj points to a RectWH_PV giving the area to keep and dm
                    // is a GDI bitmap handle of the full screen.
                    var rectWH = (RectWH_PV)Marshal.PtrToStructure(obj, typeof(RectWH_PV));
                    System.Drawing.Rectangle rectscrn = new System.Drawing.Rectangle(rectWH.x, rectWH.y, rectWH.width, rectWH.height);
                    System.Drawing.Bitmap sourceBitmap = System.Drawing.Image.FromHbitmap(dm);
                    if (sourceBitmap == null)
                    {
                        return -1;
                    }

                    // Crops the source into a new bitmap of the rectangle's size: with x=100,
                    // y=50, width=320, height=240 the result is 320x240 and holds source pixels
                    // 100..419 across and 50..289 down, drawn at 0,0.
                    this.m_screenBitmap = new System.Drawing.Bitmap(rectscrn.Width, rectscrn.Height);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(this.m_screenBitmap);
                    graphics.DrawImage(sourceBitmap, 0, 0, rectscrn, System.Drawing.GraphicsUnit.Pixel);
                    graphics.Dispose();
                    // Printing must run on the form's thread; from another thread BeginInvoke
                    // queues it and this method returns before the page is printed.
                    MethodInvoker method = new MethodInvoker(this._method_PrintScreen);
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(method);
                    }
                    else
                    {
                        method();
                    }

                    break;

                case PanelSim.FB_PRINT_CSV_FILE:
                    // For a CSV print, obj points to the file path as a UTF-16 string.
                    string csvFilePath = Marshal.PtrToStringUni(obj);
                    return Print.PrintCsv(csvFilePath);
            }

            return 0;
        }

        /// <summary>
        /// Makes sure the per-user INI file exists, at userPath + title + ".ini", and stores that
        /// path in g_iniFilePath. Returns false with g_iniFilePath set to null when any step
        /// throws.
        /// </summary>
        private bool CreateIniFile()
        {
            try
            {
                g_iniFilePath = PanelSim.userPath + PEVistaStyleForm.s_strPanelExpressTitle + ".ini";
                // An existing file is left untouched, so the defaults below are written only on
                // first creation and never overwrite options the user has already changed.
                if (!System.IO.File.Exists(g_iniFilePath))
                {
                    // Encoding.Unicode writes a UTF-16 byte-order mark followed by the two header
                    // lines; the using block closes the file before the Profile defaults are set.
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(new System.IO.FileStream(g_iniFilePath, System.IO.FileMode.Create), System.Text.Encoding.Unicode))
                    {
                        writer.WriteLine("[File Information]");
                        writer.WriteLine("Version=1.0.0");
                    }

                    // First-run defaults for the Profile options; most are 0, while
                    // PE_REG_PSW_2_STOP, PE_REG_KEY_CMD_ACCEPTED, PE_REG_KEY_CAPTIONBAR and
                    // PE_REG_KEY_CONNECT_DB_AUTO are 1 and PE_REG_KEY_CONNECT_DB_INTERVAL is 5.
                    Profile.SetOption(Resources.PE_REG_KEY_DISABLE_HOT_KEY, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_AUTO_FULL_SCREEN, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_DIRECT_RUN, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_ERR_MSG, 0);
                    Profile.SetOption(Resources.PE_REG_PSW_2_STOP, 1);
                    Profile.SetOption(Resources.PE_REG_KEY_AFTER_STOP_APP, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_CMD_ACCEPTED, 1);
                    Profile.SetOption(Resources.PE_REG_KEY_CAPTIONBAR, 1);
                    Profile.SetOption(Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_ON_TOP, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_FORCE_CLOSE, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_CONNECT_DB, 0);
                    Profile.SetOption(Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, 5);
                    Profile.SetOption(Resources.PE_REG_KEY_CONNECT_DB_AUTO, 1);
                }
            }
            catch (Exception ex)
            {
                g_iniFilePath = null;
                MessageBox.Show("Main Profile Operation Error: " + ex.Message, PEVistaStyleForm.s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows an open or save dialog chosen by op and writes the selected path into selPathName.
        /// Returns 2 for an op it does not recognise, and 1 or 2 after the user confirms or
        /// declines. In all other cases it returns the dialog result as an int, which is 1 for OK
        /// and 2 for Cancel. A confirmed FF_SPECIFIED_FOR_DELETE also deletes the file, and
        /// FF_SPECIFIED_FOR_RENAME hands the rename to the main form.
        /// </summary>
        public static int FileSelection(ushort op, string fileName, string extName, char[] selPathName, bool cnfrm)
        {
            bool openForRead;
            string defaultExt;
            string filter;
            System.Text.StringBuilder builder = new System.Text.StringBuilder(0x80);
            string path = new string(selPathName);
            // Each branch sets three things: whether an open dialog (true) or a save dialog
            // (false) is used, the default extension, and the filter; calling GetHashCode on a
            // PsFileSelection member gives the number compared with op.
            if ((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ_CSV.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_DELETE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_RENAME.GetHashCode()))
            {
                openForRead = true;
                defaultExt = extName;
                // Builds the filter from the caller's extension, for example "log" becomes
                // "(*.log)|*.log".
                builder.AppendFormat("(*.{0})|*.{1}", extName, extName);
                filter = builder.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_WRITE.GetHashCode())
            {
                openForRead = false;
                defaultExt = extName;
                builder.AppendFormat("(*.{0})|*.{1}", extName, extName);
                filter = builder.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_APPEND.GetHashCode())
            {
                openForRead = false;
                defaultExt = extName;
                builder.AppendFormat("(*.{0})|*.{1}", extName, extName);
                filter = builder.ToString();
            }
            else if ((op == PanelSim.PsFileSelection.FF_PRP_FOR_UPDATING.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRP_FOR_BOOTING.GetHashCode()))
            {
                openForRead = true;
                defaultExt = "prp";
                filter = "(*.prp)|*.prp";
            }
            else if ((op == PanelSim.PsFileSelection.FF_READ_RECIPE_TXT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_ALARMS_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_OP_FILE.GetHashCode()))
            {
                openForRead = true;
                // The extension check ignores case, so "CSV" selects the csv filter, while any
                // other value, "dat" for example, falls back to txt.
                if (extName.ToLower().CompareTo("csv") == 0)
                {
                    defaultExt = "csv";
                    filter = "(*.csv)|*.csv";
                }
                else
                {
                    defaultExt = "txt";
                    filter = "(*.txt)|*.txt";
                }
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_RECIPE_DAT_FILE.GetHashCode())
            {
                openForRead = true;
                defaultExt = "prd";
                filter = "(*.prd)|*.prd";
            }
            else if ((op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_TXT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_ALARM_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_ALARM_COUNT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_OP_FILE.GetHashCode()))
            {
                openForRead = false;
                if (extName.ToLower().CompareTo("csv") == 0)
                {
                    defaultExt = "csv";
                    filter = "(*.csv)|*.csv";
                }
                else
                {
                    defaultExt = "txt";
                    filter = "(*.txt)|*.txt";
                }
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_DAT_FILE.GetHashCode())
            {
                openForRead = false;
                defaultExt = "prd";
                filter = "(*.prd)|*.prd";
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_PANEL_DATA_FILE.GetHashCode())
            {
                openForRead = false;
                defaultExt = "plf";
                filter = "(*.plf)|*.plf";
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_PRP_FILE.GetHashCode())
            {
                openForRead = false;
                defaultExt = "prd";
                filter = "(*.prp)|*.prp";
            }
            else if (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_256.GetHashCode())
            {
                openForRead = false;
                defaultExt = "bmp";
                filter = "(*.bmp)|*.bmp";
            }
            else if (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_JPG.GetHashCode())
            {
                openForRead = false;
                defaultExt = "jpg";
                filter = "(*.jpg)|*.jpg";
            }
            else if (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_LDF_FILE.GetHashCode())
            {
                openForRead = false;
                defaultExt = "ldf";
                filter = "(*.ldf)|*.ldf";
            }
            else if ((op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_PDF_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_PDF_FILE.GetHashCode()))
            {
                openForRead = false;
                defaultExt = "pdf";
                filter = "(*.pdf)|*.pdf";
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_LDF_FILE.GetHashCode())
            {
                openForRead = true;
                defaultExt = "ldf";
                filter = "(*.ldf)|*.ldf";
            }
            else if ((op == PanelSim.PsFileSelection.FF_WRITE_LINE_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_SCATTER_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_HDATA_TABLE_DATA_FILE.GetHashCode()))
            {
                openForRead = false;
                defaultExt = "csv";
                filter = "(*.csv)|*.csv";
            }
            else if ((op == PanelSim.PsFileSelection.FF_READ_LINE_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_SCATTER_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRINT_CSV_FILE.GetHashCode()))
            {
                openForRead = true;
                defaultExt = "csv";
                filter = "(*.csv)|*.csv";
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME.GetHashCode())
            {
                openForRead = false;
                defaultExt = extName;
                builder.AppendFormat("(*.{0})|*.{1}", extName, extName);
                filter = builder.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_READ.GetHashCode() || op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE.GetHashCode())
            {
                openForRead = true;
                defaultExt = extName;
                builder.AppendFormat("(*.{0})|*.{1}", extName, extName);
                filter = builder.ToString();
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_JPG_FILE.GetHashCode())
            {
                openForRead = true;
                defaultExt = "jpg";
                filter = "(*.jpg)|*.jpg";
            }
            else if (op == PanelSim.PsFileSelection.FF_LOAD_M4V_VIDEO.GetHashCode())
            {
                openForRead = true;
                defaultExt = "m4v";
                filter = "(*.m4v)|*.m4v";
            }
            else if (op == PanelSim.PsFileSelection.FF_READ_PIC_FILE.GetHashCode())
            {
                openForRead = true;
                defaultExt = "jpg";
                // Several filter entries are offered here; the dialog starts on the first one,
                // Bitmap, even though DefaultExt is jpg.
                filter = "Bitmap Files (*.bmp;*.dib)|*.bmp|JPEG (*.jpg;*.jpeg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif|PNG (*.png)|*.png";
            }
            else
            {
                // Of the ops left over, only the FTP upload is supported; any other op returns 2
                // without showing a dialog.
                if (op != PanelSim.PsFileSelection.FF_UPLOAD_FILE_TO_FTP.GetHashCode())
                {
                    return 2;
                }

                openForRead = true;
                defaultExt = "*";
                filter = "(*.*)|*.*";
            }

            DialogResult result;
            // The dialog is owned by the frame window that PanelSim returns, so it stays modal to
            // that window.
            IWin32Window window = new WindowWrapper(PanelSim.psGetFrameWnd());
            // The builder is constructed from a first call with null and then passed to the same
            // function to be filled; the text becomes the starting directory.
            System.Text.StringBuilder dirName = new System.Text.StringBuilder(PanelSim.psGetDefaultFolder(null));
            PanelSim.psGetDefaultFolder(dirName);
            string initialDirectory = dirName.ToString();
            string initialFileName = fileName;
            // A non-empty fileName is split: its directory replaces the default folder only when
            // that directory exists, and only the bare name goes into the dialog. A relative name
            // resolves against the current directory.
            if (fileName.Length != 0)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(fileName);
                if (info.Directory.Exists)
                {
                    initialDirectory = info.Directory.FullName;
                }

                initialFileName = info.Name;
            }

            if (openForRead)
            {
                OpenFileDialog openDialog = new OpenFileDialog
                {
                    DefaultExt = defaultExt,
                    Filter = filter,
                    InitialDirectory = initialDirectory,
                    FileName = initialFileName
                };
                result = openDialog.ShowDialog(window);
                path = openDialog.FileName;
            }
            else
            {
                SaveFileDialog saveDialog = new SaveFileDialog
                {
                    DefaultExt = defaultExt,
                    Filter = filter,
                    InitialDirectory = initialDirectory,
                    FileName = initialFileName
                };
                result = saveDialog.ShowDialog(window);
                path = saveDialog.FileName;
            }

            // The process working directory is changed to the starting directory whether or not
            // the user picked a file.
            Environment.CurrentDirectory = initialDirectory;
            if (result == DialogResult.OK)
            {
                // selPathName must have room for the path plus one NUL; for example, a
                // 40-character path needs at least 41 elements.
                path.CopyTo(0, selPathName, 0, path.Length);
                selPathName[path.Length] = '\0';
                string caption;
                System.Text.StringBuilder messageBuilder = new System.Text.StringBuilder(0x100);
                // Delete: with cnfrm the user must answer Yes or the call returns 2. Once deleted,
                // the op matches neither check below, so the call returns 1 (OK) at the end.
                if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_DELETE.GetHashCode())
                {
                    if (cnfrm)
                    {
                        messageBuilder.AppendFormat(Resources.PE_IDS_1229, path);
                        caption = Resources.PE_IDS_1228;
                        if (MessageBox.Show(window, messageBuilder.ToString(), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                        {
                            return 2;
                        }
                    }

                    System.IO.File.Delete(path);
                }
                else if (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_RENAME.GetHashCode())
                {
                    // The rename request goes to this program's main window (OnRenameFile); there is
                    // no peData.bin process here.
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form is MainForm)
                        {
                            nint hWnd = form.Handle;
                            // The confirm flag travels as wParam 1 or 0. SendMessage waits for
                            // OnRenameFile, so its result of 1 or 2 is returned directly, and 0 is
                            // returned if no MainForm is open.
                            nint wParam = new System.IntPtr(System.Convert.ToInt32(cnfrm));
                            return Win32.SendMessage(hWnd, WM_RENAME_FILE, wParam, path);
                        }
                    }

                    return 0;
                }

                // Read-type ops with cnfrm ask the user to confirm the chosen file: Yes returns 1,
                // No returns 2. Without cnfrm they fall through and return 1 from the dialog
                // result.
                if ((((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ_CSV.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRP_FOR_UPDATING.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRP_FOR_BOOTING.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_RECIPE_TXT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_RECIPE_DAT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_LDF_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_ALARMS_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LOGGED_OP_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_LINE_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_SCATTER_CHART_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_READ.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME_FOR_DELETE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_READ_JPG_FILE.GetHashCode())) || (op == PanelSim.PsFileSelection.FF_READ_PIC_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_UPLOAD_FILE_TO_FTP.GetHashCode())) && cnfrm)
                {
                    messageBuilder.AppendFormat(Resources.PE_IDS_1231, path);
                    caption = Resources.PE_IDS_1230;
                    if (MessageBox.Show(window, messageBuilder.ToString(), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        return 1;
                    }

                    return 2;
                }

                // Write-type ops return 1 straight away without cnfrm, or 1 or 2 after the user
                // answers the overwrite-style question.
                if ((((((op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_WRITE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_APPEND.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_TXT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_ALARM_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_ALARM_COUNT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_OP_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_RECIPE_DAT_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_PANEL_DATA_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_PRP_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_256.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_FILE_JPG.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_LDF_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_WRITE_LOGGED_DATA_PDF_FILE.GetHashCode()) || (op == PanelSim.PsFileSelection.FF_PRINT_SCREEN_TO_PDF_FILE.GetHashCode())) || (op == PanelSim.PsFileSelection.FF_WRITE_LINE_CHART_DATA_FILE.GetHashCode())) || (op == PanelSim.PsFileSelection.FF_WRITE_SCATTER_CHART_DATA_FILE.GetHashCode())) || (op == PanelSim.PsFileSelection.FF_WRITE_HDATA_TABLE_DATA_FILE.GetHashCode())) || (op == PanelSim.PsFileSelection.FF_SPECIFIED_FOR_PATHNAME.GetHashCode()))
                {
                    if (cnfrm)
                    {
                        messageBuilder.AppendFormat(Resources.PE_IDS_1233, path);
                        caption = Resources.PE_IDS_1232;
                        if (MessageBox.Show(window, messageBuilder.ToString(), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            return 1;
                        }

                        return 2;
                    }

                    return 1;
                }
            }

            // Reached on Cancel, or on OK for ops not listed above (for example FF_PRINT_CSV_FILE
            // or a confirmed delete), so the result is 1 or 2.
            return (int)result;
        }

        /// <summary>
        /// Shows a folder browser owned by the frame window, starting at PanelSim's default folder
        /// rather than at selPathName's current contents. On OK it writes the folder plus a NUL
        /// into selPathName, and it always returns the DialogResult as an int.
        /// </summary>
        public static int FolderSelection(int op, char[] selPathName)
        {
            IWin32Window window = new WindowWrapper(PanelSim.psGetFrameWnd());
            System.Text.StringBuilder defaultFolder = new System.Text.StringBuilder(PanelSim.psGetDefaultFolder(null));
            PanelSim.psGetDefaultFolder(defaultFolder);
            string path = new string(selPathName);
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "Please select a folder for subsequent operation :",
                RootFolder = Environment.SpecialFolder.Personal,
                SelectedPath = defaultFolder.ToString(),
                ShowNewFolderButton = true
            };
            DialogResult result = dialog.ShowDialog(window);
            if (result == DialogResult.OK)
            {
                path = dialog.SelectedPath;
                path.CopyTo(0, selPathName, 0, path.Length);
                selPathName[path.Length] = '\0';
            }

            return (int)result;
        }

        /// <summary>
        /// Shows FmDateTime, which is built from the caller's dateAndTime pointer, modally over the
        /// frame window and returns its DialogResult as an int.
        /// </summary>
        public static int DateTimeSelection(int op, nint dateAndTime)
        {
            DialogResult result = System.Windows.Forms.DialogResult.OK;
            IWin32Window owner = new WindowWrapper(PanelSim.psGetFrameWnd());
            FmDateTime time = new FmDateTime(dateAndTime);
            result = time.ShowDialog(owner);
            return (int)result;
        }

        /// <summary>
        /// Writes the localized message for message id uID into str, NUL-terminated.
        /// </summary>
        public void GetString(uint uID, char[] str)
        {
            string s = string.Empty;
            // An id not listed leaves s empty, so only the NUL is written at str[0].
            switch (uID)
            {
                case 0x4c3:
                    // Literal backslash-n pairs in the resource text become real line breaks; this
                    // message also has PanelSim.productName inserted at its {0} placeholder.
                    s = string.Format(m_resource.GetString("IDS_OPENLOGFILEERR", s_resourceCulture).Replace(@"\n", "\n"),
                                      PanelSim.productName);
                    break;

                case 0x4c4:
                    s = m_resource.GetString("IDS_WRITELOGFILEERR", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                case 0x4c5:
                    s = m_resource.GetString("IDS_CREATELOGFILEERR", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                case 0x4c6:
                    s = m_resource.GetString("IDS_FAILEDTOOPENBRAMFILE", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                case 0x4c8:
                    s = m_resource.GetString("IDS_INCORRECTBRAM", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                case 0x4c9:
                    s = m_resource.GetString("IDS_FAILTOCREATEBRAMFILE", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                case 0x4cb:
                    s = m_resource.GetString("IDS_OVERWRITEEXISTINGDATFILE", s_resourceCulture).Replace(@"\n", "\n");
                    break;

                // This entry is a window title, so it is used without the line-break replacement.
                case 0xf14e:
                    s = m_resource.GetString("_lblWndTitle.Text", s_resourceCulture);
                    break;

                case 0x4d5:
                    s = m_resource.GetString("IDS_CLEAROPLOG", s_resourceCulture).Replace(@"\n", "\n");
                    break;
            }

            // str must hold at least s.Length + 1 characters.
            s.CopyTo(0, str, 0, s.Length);
            str[s.Length] = '\0';
        }

        /// <summary>
        /// Opens the given file in place of the current one, stopping a running session first; an
        /// empty name does nothing.
        /// </summary>
        public void LoadFileFromPM(int nType, string fileName)
        {
            if (fileName != string.Empty)
            {
                // The name is put on _opnFDlg before OpenPE3File runs.
                this._opnFDlg.FileName = fileName;
                if (this.m_bRun)
                {
                    this._btnStop_Click(this, null);
                    int waitCount = 0;
                    // Polls m_bRun every 5 ms for at most 20001 rounds (the 0x4e20 limit is
                    // 20000), so roughly 100 seconds or more, then opens the file whether or not
                    // the stop has completed.
                    while (this.m_bRun)
                    {
                        if (waitCount++ > 0x4e20)
                        {
                            break;
                        }

                        System.Threading.Thread.Sleep(5);
                    }
                }

                this.OpenPE3File();
            }
        }

        /// <summary>
        /// The rename request FileSelection sends (0x1E240): lParam is the chosen file's path
        /// (UTF-16), wParam the kernel's confirm flag, which the rename dialog itself answers.
        /// Result 1 when the file was renamed, 2 when cancelled or the rename failed.
        /// </summary>
        private void OnRenameFile(ref Message m)
        {
            string path = Marshal.PtrToStringUni(m.LParam);
            FmRenameFile dlg = new FmRenameFile(System.IO.Path.GetFileName(path));
            // Result is set to 2 in advance, so cancelling, entering an empty name, keeping the
            // same name or a failed move all report 2. For example, renaming C:\data\a.csv to
            // b.csv moves it to C:\data\b.csv and reports 1.
            m.Result = (System.IntPtr)2;
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && dlg.m_strNewName.Length > 0)
            {
                string newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), dlg.m_strNewName);
                if (newPath == path)
                    return;
                try
                {
                    System.IO.File.Move(path, newPath);
                    m.Result = (System.IntPtr)1;
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(this, ex.Message, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Shows the Unicode editor near the child view and, on OK, writes its text as UTF-16 into
        /// newStr, returning 0; otherwise it returns -1 and leaves newStr unchanged.
        /// </summary>
        public int DisplayUnicodeKeypad(nint curStr, int curStrLen, nint newStr, int maxLen, bool cnfrm, int x1, int x2, int y)
        {
            // Screen position: the form's left edge plus _ChildView's left plus 8 pixels across,
            // and the summed tops of the form, _MainFrame, _ChildFrame and _ChildView down.
            System.Drawing.Point point = new System.Drawing.Point((this._ChildView.Left + base.Left) + 8, ((this._ChildView.Top + this._MainFrame.Top) + this._ChildFrame.Top) + base.Top);
            FmUnicodeEditorDlg dlg = new FmUnicodeEditorDlg(curStr, curStrLen, newStr, maxLen, cnfrm, x1, x2, y, point);
            IWin32Window owner = new WindowWrapper(PanelSim.psGetFrameWnd());
            if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
            {
                // newStr must point to at least maxLen*2 writable bytes. Zeroing them first leaves
                // the text NUL-terminated when it is shorter: with maxLen 10 and "AB", bytes 0..3
                // hold the text and bytes 4..19 stay zero.
                byte[] destination = new byte[maxLen * 2];
                Marshal.Copy(destination, 0, newStr, destination.Length);
                destination = Encoding.Unicode.GetBytes(dlg.m_newStr);
                Marshal.Copy(destination, 0, newStr, destination.Length);
                return 0;
            }

            return -1;
        }

        public void ExitAP()
        {
            // Posted, not sent, so the stop command runs later on the main window's thread and
            // this call returns at once.
            Win32.PostMessage(this.m_hMainWindowHandle, ID_CMD_STOP, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        public void RunAnotherAP(string appPathname, int par)
        {
        }

        /// <summary>
        /// Sets up an embedded object by messaging the main window. The camera view uses
        /// SendMessage, which waits for the handler, so m_nLastError is read after it has run. The
        /// container uses PostMessage, which returns before the handler runs, so the value returned
        /// there comes from earlier processing.
        /// </summary>
        private int InitEObject(int objType, nint obj, nint dm)
        {
            switch (objType)
            {
                case PanelSim.EOBJ_WEB_CAMERA_VIEW:
                    Win32.SendMessage(this.m_hMainWindowHandle, WM_INIT_CAMERA, obj, dm);
                    return m_nLastError;

                case PanelSim.EOBJ_CONTAINER:
                    Win32.PostMessage(this.m_hMainWindowHandle, 0x4dfu, obj, dm);
                    return m_nLastError;
            }

            return 0;
        }

        /// <summary>
        /// Draws an embedded object; the camera view and picture display draw straight to hdc,
        /// while the container hands its drawing over to the main window.
        /// </summary>
        private int DrawEObject(int objType, nint obj, nint dm, nint hdc)
        {
            switch (objType)
            {
                case PanelSim.EOBJ_WEB_CAMERA_VIEW:
                    return this.DrawPCCameraView(obj, dm, hdc);

                case PanelSim.EOBJ_CONTAINER:
                    Container_PV containerPv = (Container_PV)Marshal.PtrToStructure(obj, typeof(Container_PV));
                    // The container struct is copied into newly allocated unmanaged memory, so the
                    // posted message carries a pointer that no longer depends on obj. The block is
                    // not freed here; whoever handles message 0x4E3 owns it.
                    nint ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Container_PV)));
                    Marshal.StructureToPtr(containerPv, ptr, false);
                    Win32.PostMessage(this.m_hMainWindowHandle, 0x4E3, ptr, dm);
                    return m_nLastError;

                case PanelSim.NOBJ_PICTURE_DISPLAY:
                    return PIC.Draw(obj, dm, hdc);
            }

            return 0;
        }

        /// <summary>
        /// Routes an operation to the camera view, the function button or the container; other
        /// object types return 0.
        /// </summary>
        private int OperateEObject(int objType, nint obj, nint dm, int op)
        {
            switch (objType)
            {
                case PanelSim.EOBJ_WEB_CAMERA_VIEW:
                    return this.OperatePCCameraView(obj, dm, op);

                case PanelSim.NOBJ_FUNCTION_BUTTON:
                    return this.OperateFunctionButton(obj, dm, op);

                case PanelSim.EOBJ_CONTAINER:
                    // The posted message carries only obj and dm, so the operation code is passed
                    // on through opContainer.type before posting.
                    opContainer.type = op;
                    Win32.PostMessage(this.m_hMainWindowHandle, 0x4E2, obj, dm);
                    return m_nLastError;
            }

            return 0;
        }

        /// <summary>
        /// Only containers need a destroy step, and for them it is posted to the main window; every
        /// other type returns 0.
        /// </summary>
        private int DestroyEObject(int objType, nint obj, nint dm)
        {
            if (objType == PanelSim.EOBJ_CONTAINER)
            {
                Win32.PostMessage(this.m_hMainWindowHandle, 0x4E1, obj, dm);
                return m_nLastError;
            }

            return 0;
        }

        /// <summary>
        /// Removes all objects of a type: the camera close is sent and waited for, while the
        /// container removal is posted.
        /// </summary>
        private int KillEObjects(int objType, nint para1, nint para2)
        {
            switch (objType)
            {
                case PanelSim.EOBJ_WEB_CAMERA_VIEW:
                    Win32.SendMessage(this.m_hMainWindowHandle, WM_CLOSE_CAMERA, para1, para2);
                    return m_nLastError;

                case PanelSim.EOBJ_CONTAINER:
                    Win32.PostMessage(this.m_hMainWindowHandle, 0x4E4, para1, para2);
                    return m_nLastError;
            }

            return 0;
        }

        private void _btnReport_Click(object sender, System.EventArgs e)
        {
            this._fmReportManager.OpenReport(0);
        }

        /// <summary>
        /// Copies totalBytes of report definitions from unmanaged memory into a stream and passes
        /// it, along with this form's handle, to the report manager, which is created on first use.
        /// With zero bytes nothing is read and no manager is created.
        /// </summary>
        public int ReadReports(int totalBytes, nint pReports)
        {
            if (totalBytes != 0)
            {
                byte[] buffer = new byte[totalBytes];
                Marshal.Copy(pReports, buffer, 0, totalBytes);
                System.IO.MemoryStream input = new System.IO.MemoryStream();
                input.Write(buffer, 0, totalBytes);
                if (this._fmReportManager == null)
                {
                    this._fmReportManager = new PEReportManager();
                }

                this._fmReportManager.ReadReports(input, base.Handle);
            }

            return 0;
        }

        /// <summary>
        /// Posts the open request with reportId as wParam and returns 0 before any report opens.
        /// </summary>
        public int OpenReport(int reportId)
        {
            Win32.PostMessage(this.m_hMainWindowHandle, ID_REPORT_OPEN, reportId, 0);
            return 0;
        }

        private void report_Open(nint param)
        {
            if (this._fmReportManager != null)
            {
                // Only the low 8 bits of the id survive the byte cast; for example, 258 opens
                // report 2.
                this._fmReportManager.OpenReport((byte)((int)param));
            }
        }

        private void ChangeSkin_ReportManager()
        {
            if (this._fmReportManager != null)
            {
                this._fmReportManager.SetBackgroundColor(this.BackGroundMaskColor);
            }
        }

        private void ChangeLanguage_ReportManager()
        {
            if (this._fmReportManager != null)
            {
                // Convert.ToUInt16 throws OverflowException if m_nUILangIndex is outside 0..65535.
                this._fmReportManager.ChangeLanguage(System.Convert.ToUInt16(this.m_nUILangIndex));
            }
        }

        /// <summary>
        /// Fills a report with rows from the current database. param points to a
        /// ReportRefreshMessage giving the report id, its data source and an optional condition.
        /// </summary>
        private void report_Refresh(nint param)
        {
            ReportRefreshMessage message;
            message = (ReportRefreshMessage)Marshal.PtrToStructure(param, typeof(ReportRefreshMessage));
            // Nothing happens unless m_databaseID indexes an existing database.
            if ((this.m_databaseID >= 0) && (this.m_databaseID < this.m_dbList.m_list.Count))
            {
                Database database = (Database)this.m_dbList.m_list[this.m_databaseID];
                int dbTableAttrID = PanelSim.psGetTableAttrId(message.dataSource, message.dataSourceId);
                // psGetTableAttrId returns a 1-based table number, so values of 0 or less, and
                // values above the list count, are skipped; id 1 maps to m_tableAttrList[0].
                if ((dbTableAttrID > 0) && (dbTableAttrID <= database.m_tableAttrList.Count))
                {
                    DBTableAttr dba = (DBTableAttr)database.m_tableAttrList[dbTableAttrID - 1];
                    string selectCmd = $"SELECT * FROM {dba.name}";
                    // The condition is appended verbatim: with table Batch and condition "id > 5"
                    // the query is "SELECT * FROM Batch where id > 5"; an empty condition selects
                    // the whole table.
                    if (message.condition != string.Empty)
                    {
                        selectCmd += " where ";
                        selectCmd += message.condition;
                    }

                    // The database is opened only around this one query, and the report is
                    // refreshed only if Fill reports success.
                    database.Open();
                    DataTable table = new DataTable();
                    if (database.Fill(selectCmd, ref table))
                    {
                        this._fmReportManager.Refresh(message.rptId, table);
                    }

                    database.Close();
                }
            }
        }

        /// <summary>
        /// Starts the program whose path GetFilePath resolves from fileName. An empty result shows
        /// a file-not-found message, and a failure to start shows the exception's message; neither
        /// is passed back to the caller.
        /// </summary>
        public void RunExeProgram(string fileName)
        {
            string cmdLine = this.GetFilePath(fileName);
            if (cmdLine == string.Empty)
            {
                MessageBox.Show(string.Format(m_resource.GetString("IDS_FILE_NOT_EXIST", s_resourceCulture), fileName), this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start(cmdLine);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
