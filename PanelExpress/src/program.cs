// Program.cs - Application start point.  

using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Text;

namespace PanelExpress
{
    /// <summary>
    /// Parses command-line switches into PanelSim.peCmd and forwards them to another running
    /// instance when one is found. Otherwise it checks permission and the OEM number, sets names
    /// and paths, and runs MainForm.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WM_COPYDATA carries a text payload to another process's window. The constants below are
        /// the command codes this class sends, either as that message's wParam or, for
        /// CMD_RUN_NOFILE, as the message id itself.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        private const uint SYSCOMMAND_TO_RESTORE_WINDOW = 1237;
        private const int CMD_RUN_FILE = 1239;
        private const int CMD_RUN_NOFILE = 1239;
        private const int CMD_STOP_RUNNING = 1240;
        private const int CMD_CLOSE_APP = 1241;

        /// <summary>
        /// Sends the parsed switches to another instance's window. It returns true only when the
        /// handle is non-zero and no close was requested. A zero handle sends nothing and returns
        /// false.
        /// </summary>
        private static bool RunPeCommand(bool isFindBinFile, IntPtr winHandle, bool cmdClose, string cmdClosePsw, bool cmdStop, string cmdStopPsw)
        {
            bool bRet = false;
            if (winHandle != IntPtr.Zero)
            {
                if (cmdClose)
                {
                    Win32.CopyDataString cds;
                    cds.dwData = IntPtr.Zero;
                    cds.lpData = cmdClosePsw;
                    // cbData counts the text's bytes in the system's default ANSI code page plus
                    // one terminating byte: "abc" gives 4.
                    cds.cbData = System.Text.Encoding.Default.GetBytes(cmdClosePsw).Length + 1;
                    Win32.SendMessage(winHandle, WM_COPYDATA, CMD_CLOSE_APP, ref cds);

                    // Returning false means that, when this was the last call in Main's loop, Main
                    // also sends the close to the window found by its title.
                    return false;
                }
                else
                {
                    // Only on the process path: a window that is neither normal nor maximized,
                    // such as a minimized one, is set back to normal placement and shown without
                    // activation. A maximized window keeps its state.
                    if (isFindBinFile)
                    {
                        Win32.WindowPlacement placement;
                        placement = new Win32.WindowPlacement();
                        Win32.GetWindowPlacement(winHandle, ref placement);

                        if (placement.showCmd != Win32.ShowWindowCmds.SW_SHOWNORMAL.GetHashCode())
                        {
                            if (placement.showCmd != Win32.ShowWindowCmds.SW_SHOWMAXIMIZED.GetHashCode())
                            {
                                placement.showCmd = Win32.ShowWindowCmds.SW_SHOWNORMAL.GetHashCode();
                                Win32.SetWindowPlacement(winHandle, placement);
                                Win32.ShowWindowAsync(winHandle, Win32.ShowWindowCmds.SW_SHOWNOACTIVATE.GetHashCode());
                            }
                        }
                    }

                    // On both paths the window is then raised and given focus, and the result
                    // becomes true whatever is sent afterwards.
                    Win32.SwitchToThisWindow(winHandle, 0);
                    Win32.BringWindowToTop(winHandle);
                    Win32.SetFocus(winHandle);

                    bRet = true;

                    if (isFindBinFile)
                        Win32.SendMessage(winHandle , Win32.WindowMessages.WM_SYSCOMMAND.GetHashCode() , (IntPtr)SYSCOMMAND_TO_RESTORE_WINDOW , IntPtr.Zero);

                    // With a stop request and /R also given, dwData becomes 1 and the text is the
                    // password, followed by ? and the file when one is set, e.g. "pw?a.pe3".
                    // Without /R, dwData is 0 and only the password is sent.
                    if (cmdStop)
                    {
                        Win32.CopyDataString cds;
                        if (PanelSim.peCmd.run)
                        {
                            cds.dwData = (IntPtr)Convert.ToInt32(PanelSim.peCmd.run);
                            string strCmd = cmdStopPsw;
                            if (PanelSim.peCmd.fileName != String.Empty)
                            {
                                strCmd += "?";
                                strCmd += PanelSim.peCmd.fileName;
                            }
                            cds.lpData = strCmd;
                            cds.cbData = System.Text.Encoding.Default.GetBytes(strCmd).Length + 1;
                        }
                        else
                        {
                            cds.dwData = IntPtr.Zero;
                            cds.lpData = cmdStopPsw;
                            cds.cbData = System.Text.Encoding.Default.GetBytes(cmdStopPsw).Length + 1;
                        }
                        Win32.SendMessage(winHandle, WM_COPYDATA, Program.CMD_STOP_RUNNING, ref cds);
                    }
                    else if (PanelSim.peCmd.run)
                    {
                        // Without /S, a /R with no file named sends a bare CMD_RUN_NOFILE message.
                        // Otherwise the file name goes under CMD_RUN_FILE.
                        if (PanelSim.peCmd.fileName == String.Empty)
                        {
                            Win32.SendMessage(winHandle, Program.CMD_RUN_NOFILE, IntPtr.Zero, IntPtr.Zero);
                        }
                        else
                        {
                            Win32.CopyDataString cds;
                            cds.dwData = IntPtr.Zero;
                            cds.lpData = PanelSim.peCmd.fileName;
                            cds.cbData = System.Text.Encoding.Default.GetBytes(PanelSim.peCmd.fileName).Length + 1;
                            Win32.SendMessage(winHandle, WM_COPYDATA, Program.CMD_RUN_FILE, ref cds);
                        }
                    }
                    else if (isFindBinFile && PanelSim.peCmd.fileName != String.Empty)
                    {
                        Win32.CopyDataString cds;
                        cds.dwData = IntPtr.Zero;
                        cds.lpData = cmdStopPsw;
                        cds.cbData = System.Text.Encoding.Default.GetBytes(cmdStopPsw).Length + 1;
                        Win32.SendMessage(winHandle, WM_COPYDATA, Program.CMD_STOP_RUNNING, ref cds);

                        cds.lpData = PanelSim.peCmd.fileName;
                        cds.cbData = System.Text.Encoding.Default.GetBytes(PanelSim.peCmd.fileName).Length + 1;
                        Win32.SendMessage(winHandle, WM_COPYDATA, Program.CMD_RUN_FILE, ref cds);
                    }
                }
            }

            return bRet;

        }


        // The main entry point for the application.
        [STAThread]
        static void Main(string[] args)
        {
            //----------------------command line argument---------------

            bool cmdClose = false;
            string cmdClosePsw = string.Empty;

            bool cmdStop = false;
            string cmdStopPsw = string.Empty;

            // peCmd is reset before parsing, so its fields hold only what this launch's arguments
            // set.
            PanelSim.peCmd.accepted = false;
            PanelSim.peCmd.run = false;
            PanelSim.peCmd.fileName = string.Empty;
            PanelSim.peCmd.autoNewData = false;
            PanelSim.peCmd.autoConnectDb = false;

            // The registry value decides whether switches are parsed. It is read only when
            // arguments exist. A missing key leaves accepted false, and a key without the value
            // counts as 1, that is, accepted.
            if (args.Length > 0)
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                PanelExpress.Properties.Resources.PE_REG_PATH, false);
                if (key != null)
                {
                    PanelSim.peCmd.accepted = ((int)key.GetValue(PanelExpress.Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, 1) > 0);
                    key.Close();
                }
            }

            if (PanelSim.peCmd.accepted)
            {
                int i, len, pos;
                string strOpt = "";
                string strTemp = "";
                // Each argument is cut at its '/' characters from the last to the first, and each
                // slice from a '/' up to the next one is one option. Text before the first '/' is
                // ignored. For example, "/R:a.pe3/DB" gives "/DB" (autoConnectDb), then "/R:a.pe3"
                // (run, with fileName "a.pe3").
                for (i = 0; i < args.Length; i++)
                {
                    len = args[i].Length;
                    pos = args[i].LastIndexOf("/");

                    // An argument with no '/' is taken whole as the file name. A later argument
                    // that sets the file name replaces it.
                    if (pos < 0)
                    {
                        PanelSim.peCmd.fileName = args[i];
                    }

                    while (pos >= 0)
                    {
                        // The option key is the slice's first three characters uppercased, or two
                        // for a two-character slice. So "/S" matches only when alone, while
                        // "/s:pw" becomes "/S:" with the password "pw".
                        strTemp = args[i].Substring(pos, len - pos);
                        if (strTemp.Length > 2)
                            strOpt = strTemp.Substring(0, 3).ToUpper();
                        else
                            strOpt = strTemp.Substring(0, 2).ToUpper();

                        switch (strOpt)
                        {
                            case "/S":
                                {
                                    cmdStop = true;
                                    break;
                                }
                            case "/S:":
                                {
                                    cmdStop = true;
                                    // A value after the colon runs to the end of its slice and is
                                    // trimmed. /I: instead compares its untrimmed text to ON,
                                    // ignoring case.
                                    cmdStopPsw = args[i].Substring(pos + 3, len - pos - 3).Trim();
                                    break;
                                }
                            case "/R":
                                {
                                    PanelSim.peCmd.run = true;
                                    break;
                                }
                            case "/R:":
                                {
                                    PanelSim.peCmd.run = true;
                                    PanelSim.peCmd.fileName = args[i].Substring(pos + 3, len - pos - 3).Trim();
                                    break;
                                }
                            case "/I:":
                                {
                                    PanelSim.peCmd.autoNewData = (args[i].Substring(pos + 3, len - pos - 3).ToUpper().Equals("ON"));
                                    break;
                                }
                            case "/DB":
                                {
                                    PanelSim.peCmd.autoConnectDb = true;
                                    break;
                                }
                            case "/X":
                                {
                                    cmdClose = true;
                                    break;
                                }
                            case "/X:":
                                {
                                    cmdClose = true;
                                    cmdClosePsw = args[i].Substring(pos + 3, len - pos - 3).Trim();
                                    break;
                                }
                            default:
                                {
                                    // An unknown key stores the whole slice, slash included, as
                                    // the file name.
                                    PanelSim.peCmd.fileName = strTemp;
                                    break;
                                }
                        }	//end switch( strOpt ) 

                        // len moves to this slash so the next slice ends here. Searching from pos
                        // - 1 finds the previous slash, and a slash at index 0 ends the loop.
                        len = pos;
                        if (pos > 0)
                            pos = args[i].LastIndexOf("/", pos - 1);
                        else
                            pos = -1;
                    }	//end while( pos )

                }		//end for ( i = 0; i < args.Length; i++ )

            }
            else
            {
                // When switches are not accepted, only the first argument is used, as a file name,
                // with no switch parsing.
                if (args.Length > 0)
                {
                    PanelSim.peCmd.fileName = args[0];
                }
            }



            // Check if there is another instance of the application. 
            ulong lupNum = 0;
            // The other-instance check runs only when the license type is 0 or psGetPermission
            // left lupNum at 0. retVal is checked only after this block, so commands are forwarded
            // even when retVal is non-zero.
            int retVal = PanelSim.psGetPermission(ref lupNum, true);
            if (PanelSim.psGetLicenseType() == 0 || lupNum == 0)
            {
                // More than one process with this name counts as another instance running.
                Process[] target = Process.GetProcessesByName("peData.bin");
                if (target.Length > 1)
                {
                    if (!PanelSim.peCmd.accepted)
                    {
                        // PanelSim.appName here still holds its value from before the OEM switch
                        // below assigns it. The warning appears only when switches are not
                        // accepted.
                        string str = string.Format("Another {0} function is running now", PanelSim.appName);
                        MessageBox.Show(null, str, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    bool bExecRetVal = false;
                    // Every matching process is sent the commands, including this one if it bears
                    // the name, but only the last call's result is kept.
                    foreach (Process p in target)
                    {
                        bExecRetVal = RunPeCommand(true, p.MainWindowHandle, cmdClose, cmdClosePsw, cmdStop, cmdStopPsw);

                    }
                    // If that result is false, the window titled with appName is tried without the
                    // restore steps. Either way, this launch then exits.
                    if (!bExecRetVal)
                    {
                        IntPtr winHandle = Win32.FindWindow(null, PanelSim.appName);
                        RunPeCommand(false, winHandle, cmdClose, cmdClosePsw, cmdStop, cmdStopPsw);
                    }

                    return;
                }
            }

            if (retVal != 0)
            {
                MessageBox.Show("The application was unable to run because the number of applications exceeds the licensed limitation.",
                                PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This call follows parsing so that run and autoNewData carry the switch values.
            PanelSim.psInitProgramArgs(true, PanelSim.peCmd.run, PanelSim.peCmd.autoNewData);

            // A value of -1 stops startup; any other number picks the names in the switch below.
            PanelSim.nOemNum = PanelSim.psGetOemNumber();
            if (PanelSim.nOemNum == -1)
            {
                MessageBox.Show("The program was unable to run because it was installed improperly or the registry keys were corrupted. Please use the administrator account to reinstall the program.",
                                PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // appName is what psInitDde and the window-title lookup use, and titleName is what
            // message boxes show. Two OEM cases share one name, and unknown numbers fall to the
            // default.
            switch (PanelSim.nOemNum)
            {
                case PanelSim.ENG_OEM:
                    PanelSim.appName = "CAST Engineer";
                    PanelSim.titleName = "CAST Engineer";
                    break;
                case PanelSim.IXLARIO_OEM:
                    PanelSim.appName = "Ixlario SCADA";
                    PanelSim.titleName = "Ixlario SCADA";
                    break;
                case PanelSim.SMARTPANEL_OEM:
                    PanelSim.appName = "Smart Panel";
                    PanelSim.titleName = "Smart Panel";
                    break;
                case PanelSim.ALMEVO_OEM:
                    PanelSim.appName = "LUI SCADA";
                    PanelSim.titleName = "LUI SCADA";
                    break;
                case PanelSim.VELRITIA_OEM:
                    PanelSim.appName = "Velritia HMI on PC";
                    PanelSim.titleName = "Velritia HMI on PC";
                    break;
                case PanelSim.SMARTVIEWLITE_OEM:
                case PanelSim.WEBACCESS_OEM:
                    PanelSim.appName = "WebAccess HMI Runtime";
                    PanelSim.titleName = "WebAccess HMI Runtime";
                    break;
                case PanelSim.MELLAVIK_OEM:
                    PanelSim.appName = "MELLAVIK-Datawatch";
                    PanelSim.titleName = "MELLAVIK-Datawatch";
                    break;
                case PanelSim.OBROVAN_OEM:
                    PanelSim.appName = "panelCONTROL";
                    PanelSim.titleName = "OBROVAN panelCONTROL";
                    break;
                case PanelSim.ELVOVO_OEM:
                    PanelSim.appName = "ViewPanel";
                    PanelSim.titleName = "ViewPanel";
                    break;
                case PanelSim.SELLELIO_OEM:
                    PanelSim.appName = "VM Expert";
                    PanelSim.titleName = "VM Expert";
                    break;
                case PanelSim.TALLELIO_OEM:
                    PanelSim.appName = "TALLELIO CS";
                    PanelSim.titleName = "TALLELIO CS";
                    break;
                case PanelSim.PREVIEW_OEM:
                    PanelSim.appName = "PREVIEW";
                    PanelSim.titleName = "PREVIEW";
                    break;
                default:
                    PanelSim.appName = "PanelExpress";
                    PanelSim.titleName = "PanelExpress";
                    break;
            }
            // DDE is set up after the switch so it receives the final appName.
            PanelSim.psInitDde(PanelSim.appName);

            // Folder of the executing assembly with its trailing separator, so "C:\App\pe.exe"
            // gives "C:\App\".
            string loadingPath = Assembly.GetExecutingAssembly().Location;
            loadingPath = System.IO.Path.GetDirectoryName(loadingPath) + System.IO.Path.DirectorySeparatorChar;
            PanelSim.psSetPanelSimPath(loadingPath);
            // A positive result from the call with null leads to a second call that fills
            // PanelSim.userPath. Otherwise the program folder is appended to userPath.
            if (PanelSim.psGetUserPath(null) > 0)
            {
                PanelSim.psGetUserPath(PanelSim.userPath);
            }
            else
            {
                PanelSim.userPath.Append(loadingPath);
            }

            // Both settings must come before the first window is created, since
            // SetCompatibleTextRenderingDefault throws after that. Application.Run blocks until
            // MainForm closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

    }
}
