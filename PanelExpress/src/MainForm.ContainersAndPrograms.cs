/*
 * Hosts the kernel's media and CAD containers as panels on the child view, opens frameless pop-up
 * frames for window screens that the kernel paints, starts external programs for the kernel and
 * reports their exit, resolves program names to paths through the registry, and starts or closes
 * the system on-screen keyboard. Container state lives in the static containerList:
 * SetupContainers must run when a project opens, or every later container message fails with -1.
 * Window-screen frames are kept by id in windowScreenFrames, and all access to them is marshalled
 * to the window's thread. Program runs can finish their kernel request later, on a waiting thread
 * that writes the exit code into the kernel's message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Threading;
using Microsoft.Win32;
using System.Management;
using System.Data;
using System.IO;
using ReportManager;
using System.Data.SqlClient;

using System.IO.Ports;

namespace PanelExpress
{
    public partial class MainForm : PEVistaStyleForm
    {

        #region os keyboard
        private static bool m_isConnectingDb = false;
        public static string m_strLog4DbPath = null;
        #endregion

        #region make log data feature
        /// <summary>
        /// Laid out for marshalling: the status is an inline buffer of 256 characters, and
        /// CharSet.Auto picks the platform's character width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct INIT_PROGRESS_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strStatus;
            public int nPercent;
        }

        /// <summary>
        /// CreateWindowScreenFrame fills the view-relative fields; PopupWindowScreen adds the
        /// screen point p and the parent handle, then keeps the struct in the frame's Tag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct INIT_WINDOW_SCREEN
        {
            public byte wndId;
            public uint scrnNo;
            public UInt16 x;
            public UInt16 y;
            public UInt16 width;
            public UInt16 height;
            public Byte kpdRemainsOpen;
            public Point p;
            public IntPtr parent;
        }
        /// <summary>
        /// Wraps PopupWindowScreen so CreateWindowScreenFrame can run it through OnWindowThread.
        /// </summary>
        private delegate void PopupDialog(INIT_WINDOW_SCREEN initData);


        #endregion

        #region tag track container feature
        /// <summary>
        /// Null while the open project uses no containers; otherwise an ArrayList of Container.
        /// Being static, it is shared by every MainForm instance.
        /// </summary>
        static ArrayList containerList = null;
        /// <summary>
        /// OperateContainer reads its type as the operate code and writes the outcome to its
        /// result.
        /// </summary>
        public static Container_OP opContainer = new Container_OP();

        /// <summary>
        /// Container kinds (Container_PV.containerType), numbered in the order Container.type lists
        /// them (video, vlc_video, w3, l3, i, s); no caller gives a number for the CAD
        /// viewer, so it takes the next one (inferred, like the bit-per-kind reading of
        /// psGetUsedContainer). Both video kinds are played by ECtrl_VLCMPlayer.
        /// </summary>
        public const int CONTAINER_VIDEO = 0, CONTAINER_VLC_VIDEO = 1, CONTAINER_CAD = 6;
        /// <summary>Operate code 1: apply Container_DM.para as the control's bit word.</summary>
        public const int CONTAINER_OP_CONTROLS = 1;

        /// <summary>
        /// Called when a project is opened, with psGetUsedContainer() (a bit per container kind the
        /// project uses): drops the previous project's containers and, when the project uses any,
        /// starts the list that the container messages fill.
        /// </summary>
        public void SetupContainers(Int64 usedContainers)
        {
            // The old panels must be removed from _ChildView while the list still holds them;
            // replacing the list first would leave them on the view with nothing referring to
            // them.
            KillContainers();
            // Example: usedContainers 0 leaves the list null, so each later create message returns
            // -1 and creates no control.
            containerList = (usedContainers != 0) ? new ArrayList() : null;
        }

        /// <summary>
        /// The container messages posted by InitEObject (0x4df), DestroyEObject (0x4E1),
        /// OperateEObject (0x4E2), DrawEObject (0x4E3, a copy of the Container_PV to free here) and
        /// KillEObjects (0x4E4), handled on the window's thread; WParam is the object, LParam its
        /// Container_DM. The result goes to m_nLastError.
        /// </summary>
        public void OnContainerMessage(ref Message m)
        {
            // The finally block frees the DrawEObject copy even when a handler throws.
            try
            {
                switch (m.Msg)
                {
                    case 0x4df:
                        m_nLastError = CreateContainer(m.WParam);
                        break;
                    case 0x4E1:
                        // An unknown object makes FindContainer return null, DestroyContainer then
                        // returns false, and the result becomes -1.
                        m_nLastError = DestroyContainer(FindContainer(m.WParam)) ? 0 : -1;
                        break;
                    case 0x4E2:
                        m_nLastError = OperateContainer(FindContainer(m.WParam), m.LParam);
                        break;
                    case 0x4E3:
                        m_nLastError = DrawContainer(m.WParam, m.LParam);
                        break;
                    case 0x4E4:
                        KillContainers();
                        m_nLastError = 0;
                        break;
                }
            }
            finally
            {
                // Only DrawEObject's WParam is a copy owned by this handler; the other messages
                // pass the kernel's own object, which must not be freed here.
                if (m.Msg == 0x4E3)
                {
                    Marshal.FreeHGlobal(m.WParam);
                }
            }
        }

        /// <summary>
        /// Treats right and bottom as inclusive edges: left 10 and right 109 give a width of 100.
        /// </summary>
        private static Rectangle ContainerBounds(Container_PV pv)
        {
            return Rectangle.FromLTRB(pv.rect.left, pv.rect.top, pv.rect.right + 1, pv.rect.bottom + 1);
        }

        /// <summary>
        /// Matches by object pointer, so it finds only containers made from the same address the
        /// kernel passed to InitEObject; null when there is no list or no match.
        /// </summary>
        private Container FindContainer(IntPtr obj)
        {
            if (containerList != null)
            {
                foreach (Container c in containerList)
                {
                    if (c.obj == obj)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>A panel at the object's rectangle on the view, holding the player or the CAD viewer.</summary>
        private int CreateContainer(IntPtr obj)
        {
            // No project containers: returns -1 before reading the object.
            if (containerList == null)
            {
                return -1;
            }
            // The struct is read once to pick the control; obj itself is kept as the key for later
            // destroy and operate messages.
            Container_PV pv = (Container_PV)Marshal.PtrToStructure(obj, typeof(Container_PV));
            Control control;
            switch (pv.containerType)
            {
                case CONTAINER_VIDEO:
                case CONTAINER_VLC_VIDEO:
                    control = new ObriNix.ECtrl_VLCMPlayer();
                    break;
                case CONTAINER_CAD:
                    control = new ECtrl_AutoCAD();
                    break;
                // Any other containerType gets no control and reports -1, and nothing is added to
                // the list.
                default:
                    return -1;
            }
            Container c = new Container();
            c.type = pv.containerType;
            c.id = pv.containerId;
            c.obj = obj;
            c.control = control;
            c.panel = new Panel();
            c.panel.Bounds = ContainerBounds(pv);
            // Fill docking lets the control follow the panel, so DrawContainer only has to set the
            // panel's bounds.
            control.Dock = DockStyle.Fill;
            c.panel.Controls.Add(control);
            _ChildView.Controls.Add(c.panel);
            // Brought to the front so the panel sits above the view's other child controls.
            c.panel.BringToFront();
            // Added only once fully built, so an early -1 leaves the list unchanged.
            containerList.Add(c);
            return 0;
        }

        /// <summary>
        /// Moves the panel to the object's rectangle, shows or hides it by vEnabled, and gives a new
        /// string (the media URL or the drawing's path) to the control.
        /// </summary>
        private int DrawContainer(IntPtr pvCopy, IntPtr dm)
        {
            // Both structs are read before the null-list check; pvCopy is still freed by the
            // caller's finally block.
            Container_PV pv = (Container_PV)Marshal.PtrToStructure(pvCopy, typeof(Container_PV));
            Container_DM data = (Container_DM)Marshal.PtrToStructure(dm, typeof(Container_DM));
            Container c = null;
            if (containerList == null)
            {
                return -1;
            }
            // Matches by type and id rather than by pointer, because pvCopy is a copy whose
            // address differs from the obj stored at creation. There is no break, so with
            // duplicates the last match wins.
            foreach (Container item in containerList)
            {
                if (item.type == pv.containerType && item.id == pv.containerId)
                {
                    c = item;
                }
            }
            if (c == null)
            {
                return -1;
            }
            c.panel.Bounds = ContainerBounds(pv);
            c.SetVisible(data.vEnabled != 0);
            // strLen is a count of UTF-16 characters; a null pointer gives null, which leaves the
            // control's string unchanged.
            string str = (data.str == IntPtr.Zero) ? null : Marshal.PtrToStringUni(data.str, data.strLen);
            // A new string is pushed only when it differs from the last one, so repeated draws do
            // not reload the player or drawing. A string that arrives while hidden is not stored,
            // so it is applied at the first visible draw.
            if (c.Visible && !string.IsNullOrEmpty(str) && str != c.str)
            {
                c.str = str;
                // The else branch assumes ECtrl_AutoCAD, which holds because CreateContainer makes
                // only these two control types.
                if (c.control is ObriNix.ECtrl_VLCMPlayer)
                {
                    ((ObriNix.ECtrl_VLCMPlayer)c.control).URL = str;
                }
                else
                {
                    ((ECtrl_AutoCAD)c.control).CADFilePath = str;
                }
            }
            return 0;
        }

        /// <summary>opContainer.type holds the operate code OperateEObject was given.</summary>
        private int OperateContainer(Container c, IntPtr dm)
        {
            // Reset first, so a missing container or any other operate code reports -1.
            opContainer.result = -1;
            if (c != null && opContainer.type == CONTAINER_OP_CONTROLS)
            {
                // para is read only for the controls operation and handed to the control as its
                // bit word.
                ushort para = ((Container_DM)Marshal.PtrToStructure(dm, typeof(Container_DM))).para;
                if (c.control is ObriNix.ECtrl_VLCMPlayer)
                {
                    ((ObriNix.ECtrl_VLCMPlayer)c.control).ControlsMethod(para);
                }
                else
                {
                    ((ECtrl_AutoCAD)c.control).ControlsMethod(para);
                }
                opContainer.result = 0;
            }
            return opContainer.result;
        }

        /// <summary>
        /// Order: out of the list, off the view, then the control is disposed before the panel that
        /// held it.
        /// </summary>
        private bool DestroyContainer(Container c)
        {
            if (c == null)
            {
                return false;
            }
            containerList.Remove(c);
            _ChildView.Controls.Remove(c.panel);
            c.control.Dispose();
            c.panel.Dispose();
            return true;
        }

        private void KillContainers()
        {
            // Always takes index 0 because DestroyContainer removes that item; a foreach would
            // fail as the list changes underneath it.
            while (containerList != null && containerList.Count > 0)
            {
                DestroyContainer((Container)containerList[0]);
            }
        }
        #endregion

        #region window screen
        /// <summary>Open pop-up frames of window screens, by window id.</summary>
        private static Dictionary<byte, Form> windowScreenFrames = new Dictionary<byte, Form>();

        /// <summary>
        /// From another thread, Invoke blocks until the call has run on the window's thread and
        /// returns its result. Every windowScreenFrames access goes through here, which is why the
        /// dictionary has no lock.
        /// </summary>
        private T OnWindowThread<T>(Func<T> call)
        {
            return this.InvokeRequired ? (T)this.Invoke(call) : call();
        }

        /// <summary>
        /// Opens a frameless pop-up for window screen wndId at (x, y) of the view, width x height;
        /// the kernel draws it (psDraw with its id) whenever it paints. An open frame with the same
        /// id is replaced. Returns 0.
        /// </summary>
        public int CreateWindowScreenFrame(byte wndId, UInt32 scrnNo, UInt16 x, UInt16 y, UInt16 width, UInt16 height, byte kpdRemainsOpen)
        {
            // Only the kernel's values are set here; p and parent need the window thread and are
            // filled in by PopupWindowScreen.
            INIT_WINDOW_SCREEN initData = new INIT_WINDOW_SCREEN();
            initData.wndId = wndId;
            initData.scrnNo = scrnNo;
            initData.x = x;
            initData.y = y;
            initData.width = width;
            initData.height = height;
            initData.kpdRemainsOpen = kpdRemainsOpen;
            PopupDialog popup = new PopupDialog(this.PopupWindowScreen);
            // Always returns 0, once the frame has been shown.
            return OnWindowThread(() => { popup(initData); return 0; });
        }

        private void PopupWindowScreen(INIT_WINDOW_SCREEN initData)
        {
            // Replaces any open frame with the same id; on this thread the close runs directly.
            CloseWindowScreenFrame(initData.wndId);
            // View coordinates become screen coordinates: x 50, y 20 on a view whose origin is at
            // screen (200, 100) gives (250, 120).
            initData.p = _ChildView.PointToScreen(new Point(initData.x, initData.y));
            initData.parent = this.Handle;
            Form frame = new Form();
            frame.FormBorderStyle = FormBorderStyle.None;
            frame.ShowInTaskbar = false;
            frame.StartPosition = FormStartPosition.Manual;
            frame.Bounds = new Rectangle(initData.p, new Size(initData.width, initData.height));
            frame.Tag = initData;
            // Each paint hands the window id and the clip rectangle to the kernel, which draws the
            // window screen.
            frame.Paint += (sender, e) => PanelSim.psDraw(initData.wndId, e.ClipRectangle);
            // Registered before Show, so GetWindowScreenHandle can find the frame as soon as it
            // appears.
            windowScreenFrames[initData.wndId] = frame;
            // Showing it with this form as owner keeps the frame above the main form.
            frame.Show(this);
        }

        public IntPtr GetWindowScreenHandle(byte wndId)
        {
            // Returns a zero handle for an id with no open frame.
            return OnWindowThread(() => windowScreenFrames.ContainsKey(wndId) ? windowScreenFrames[wndId].Handle : IntPtr.Zero);
        }

        /// <summary>Moves the frame by the offset; false when no frame has that id.</summary>
        public bool MoveWindowScreenFrame(byte wndId, int offsetX, int offsetY)
        {
            return OnWindowThread(() =>
            {
                Form frame;
                if (!windowScreenFrames.TryGetValue(wndId, out frame))
                {
                    return false;
                }
                // The move is relative: a frame at (250, 120) moved by (-10, 5) ends at (240,
                // 125).
                frame.Location = new Point(frame.Left + offsetX, frame.Top + offsetY);
                return true;
            });
        }

        public bool CloseWindowScreenFrame(byte wndId)
        {
            return OnWindowThread(() =>
            {
                Form frame;
                if (!windowScreenFrames.TryGetValue(wndId, out frame))
                {
                    return false;
                }
                // The entry is dropped before Close, so the id is free for a new frame; false when
                // no frame has that id.
                windowScreenFrames.Remove(wndId);
                frame.Close();
                return true;
            });
        }
        #endregion

        #region smartCam
        static Dictionary<int, DShowNET.Camera> cameraList = null;
        private static ArrayList deviceList = null;

        private delegate void SaveBmpPara(Bitmap bmpCurrentFrame, PCCameraView_ToFile toFile, PCCameraView_PV obj);
        #endregion

        #region Send BannerCameraHeader to Win32CreateFile 
        /// <summary>
        /// Seven ints with sequential layout, so IMAGE_HEADER_SIZE below comes to 28 bytes.
        /// </summary>
        private struct SmartCamera_ImageHeader
        {
            public int version;
            public int type;
            public int size;
            public int totalFrame;
            public int width;
            public int height;
            public int reserved;
        }

        private struct SmartCamera_ImageProp
        {
            public int x0;
            public int y0;
            public int dx;
            public int dy;
            public int incrx;
            public int incry;
        }

        struct BannerCameraHeader
        {
            public UInt32 Version;
            public UInt32 ImageSizeBytes;
            public UInt32 ImageFrameNumber;
            public UInt16 ImageWidth;
            public UInt16 ImageHeight;
            public UInt16 ImageType;
        }
        public static int IMAGE_HEADER_SIZE = Marshal.SizeOf(typeof(SmartCamera_ImageHeader));
        #endregion

        #region RemoteMonitoring
        /// <summary>
        /// Three single bytes followed by an inline buffer of 256 UTF-16 characters for the
        /// condition.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ReportRefreshMessage
        {
            public byte rptId;
            public byte dataSource;
            public byte dataSourceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string condition;
        }

        #endregion

        #region Running Program as a attachment
        /// <summary>
        /// Mirrors the kernel's run message: msgId at 0, reqId at 4, mcrId at 8, busy at 10, filler
        /// at 11 and result at 12, which is the offset WaitForExit writes to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RunExeMsg
        {
            public Int32 msgId;
            public Int32 reqId;
            public UInt16 mcrId;
            public byte busy;
            public byte filler;
            public Int32 result;
            public IntPtr hProcess;
            public Int32 processId;
        }

        /// <summary>
        /// Bit flags combined in RunExePara.flags; for example ROF_POS | ROF_TOPMOST is 0x0A.
        /// </summary>
        public enum RunOpFlag { ROF_ARG = 0x01, ROF_POS = 0x02, ROF_SIZE = 0x04, ROF_TOPMOST = 0x08, ROF_RUN_ONCE = 0x10, ROF_HIDE = 0x20, ROF_AUTO_CLOSE = 0x40 };
        [StructLayout(LayoutKind.Sequential)]
        public struct RunExePara
        {
            /// <summary>
            /// filename and arguments are fixed 260-byte buffers decoded as ASCII, so any trailing
            /// NULs stay in the decoded strings.
            /// </summary>
            public UInt16 flags;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public byte[] filename;
            // option
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public byte[] arguments;

            // Position
            public UInt16 x;
            public UInt16 y;

            // Size
            public UInt16 cx;
            public UInt16 cy;
        }

        #region ThreadPara
        /// <summary>
        /// Boxed and handed to WaitForExit: the kernel's message to complete and the process to
        /// wait on.
        /// </summary>
        private struct ThreadPara
        {
            public IntPtr runExeMsg;
            public Process proc;
        }
        #endregion

        #region Exe Process info
        /// <summary>
        /// One entry in attachedExes for each program started with ROF_RUN_ONCE or ROF_AUTO_CLOSE,
        /// holding the last parameters used for it.
        /// </summary>
        public struct ExeInfo
        {
            public RunExePara para;
            public string fullPathName;
            public string processName;
            public IntPtr MainWindowHandle;
        }
        #endregion

        /// <summary>
        /// Starts the program and returns 1 at once; the kernel request is completed later by
        /// WaitForExit. Returns 0 after showing an error.
        /// </summary>
        public int RunExeProgram_Wait(string fileName, IntPtr pRunExeMsg)
        {
            RunExeMsg runMsg = (RunExeMsg)Marshal.PtrToStructure(pRunExeMsg, typeof(RunExeMsg));
            // The name ends at its first NUL; one marshalled from the kernel's char* has none and is
            // taken whole.
            int nul = fileName.IndexOf('\0');
            if (nul >= 0)
                fileName = fileName.Substring(0, nul);
            string full_path = GetFilePath(fileName);

            if (full_path == string.Empty)
            {
                MessageBox.Show(string.Format(m_resource.GetString("IDS_FILE_NOT_EXIST", s_resourceCulture), full_path), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            try
            {
                // Process.Start returns null when no new process is started; in that case no
                // waiting thread is made.
                Process proc = System.Diagnostics.Process.Start(full_path);
                if (proc != null)
                {
                    ThreadPara para;
                    para.runExeMsg = pRunExeMsg;
                    para.proc = proc;
                    // Each call overwrites _thread_RunExeProgram; an earlier waiting thread keeps
                    // running on its own.
                    _thread_RunExeProgram = new Thread(new ParameterizedThreadStart(WaitForExit));
                    _thread_RunExeProgram.Start(para);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            return 1;
        }
        /// <summary>
        /// Runs on its own thread and blocks until the program exits. The exit code goes into the
        /// result field at offset 12 (4 + 4 + 2 + 1 + 1 bytes before it), and psRunExeDone then
        /// hands the message back to the kernel.
        /// </summary>
        private void WaitForExit(object data)
        {
            ThreadPara para = (ThreadPara)data;
            para.proc.WaitForExit();
            Marshal.WriteInt32(IntPtr.Add(para.runExeMsg, 12), para.proc.ExitCode);
            PanelSim.psRunExeDone(para.runExeMsg);
        }

        /// <summary>
        /// Compares full paths without regard to case by lowering both; returns the index in
        /// attachedExes, or -1.
        /// </summary>
        public int FindProcess(string fileName)
        {
            for (int i = 0; i < attachedExes.Count; i++)
            {
                if (((ExeInfo)attachedExes[i]).fullPathName.ToLower().CompareTo(fileName.ToLower()) == 0)
                {
                    return i;
                }
            }

            return -1;
        }
        /// <summary>
        /// For ROF_AUTO_CLOSE entries, kills the first running process with the stored name. A
        /// failure is shown as a warning and the loop goes on.
        /// </summary>
        public void CloseAttachedProcs()
        {
            for (int i = 0; i < attachedExes.Count; i++)
            {
                if (((((ExeInfo)attachedExes[i]).para.flags) & (UInt16)RunOpFlag.ROF_AUTO_CLOSE) != 0)
                {
                    Process[] ps;
                    try
                    {
                        ps = Process.GetProcessesByName(((ExeInfo)attachedExes[i]).processName);
                        if (ps.Length > 0)
                        {
                            ps[0].Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, ((ExeInfo)attachedExes[i]).processName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Position is compared only when the new call sets ROF_POS, and size only when it sets
        /// ROF_SIZE; the topmost bit is compared either way. Example: stored y 20, new y 30 with
        /// ROF_POS set gives true.
        /// </summary>
        public bool isExeInfoChanged(int index, RunExePara current)
        {
            ExeInfo org = (ExeInfo)attachedExes[index];
            if ((current.flags & (UInt16)RunOpFlag.ROF_POS) != 0)
            {
                if (org.para.x != current.x)
                {
                    return true;
                }
                if (org.para.y != current.y)
                {
                    return true;
                }
            }
            if ((current.flags & (UInt16)RunOpFlag.ROF_SIZE) != 0)
            {
                if (org.para.cx != current.cx)
                {
                    return true;
                }
                if (org.para.cy != current.cy)
                {
                    return true;
                }
            }
            if (((org.para.flags) & (UInt16)RunOpFlag.ROF_TOPMOST) != ((current.flags) & (UInt16)RunOpFlag.ROF_TOPMOST))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tests one flag bit in both words: type 0x20, org 0x30 and current 0x10 give 0x20 against
        /// 0, so true.
        /// </summary>
        public bool isFlagChanged(UInt16 type, int org, UInt16 current)
        {
            if ((org & type) != (current & type))
            {
                return true;
            }
            return false;
        }

        #region RunExeProgram
        /// <summary>
        /// The run happens on the main window's thread; a zero LParam means no kernel message waits
        /// for the exit.
        /// </summary>
        public void RunExeProgram_Para(IntPtr runPara)
        {
            Win32.PostMessage(m_hMainWindowHandle, WM_RUN_EXE_PARA, runPara, IntPtr.Zero);
        }
        /// <summary>
        /// Passes the kernel's message so the exit can be reported; returns 1 before the program is
        /// even started.
        /// </summary>
        public int RunExeProgram_Para_Wait(IntPtr runPara, IntPtr pRunExeMsg)
        {
            Win32.PostMessage(m_hMainWindowHandle, WM_RUN_EXE_PARA, runPara, pRunExeMsg);
            return 1;
        }

        /// <summary>
        /// Starts the program or reuses a tracked one, applies hide or restore, position, size and
        /// topmost, records it in attachedExes, and optionally waits for its exit. Returns 0 on
        /// success and -1 after showing an error.
        /// </summary>
        public int OnRunExeProgram(IntPtr runPara, IntPtr runMsg)
        {
            Process proc = null;

            int index = -1;
            bool isChanged = false;

            RunExePara runData = (RunExePara)Marshal.PtrToStructure(runPara, typeof(RunExePara));
            // The decoded name keeps the buffer's trailing NULs; processName is later cut at the
            // first NUL for this reason.
            string full_path = GetFilePath(System.Text.Encoding.ASCII.GetString(runData.filename));

            if (full_path == string.Empty)
            {
                MessageBox.Show(string.Format(m_resource.GetString("IDS_FILE_NOT_EXIST", s_resourceCulture), full_path), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            try
            {
                if ((runData.flags & (UInt16)RunOpFlag.ROF_RUN_ONCE) != 0)
                {
                    index = FindProcess(full_path);
                    if (index != -1)
                    {
                        ExeInfo exeInfo = (ExeInfo)attachedExes[index];
                        // A tracked entry is reused only while a process with its stored name is
                        // still running; the first match is taken.
                        Process[] psr = Process.GetProcessesByName(exeInfo.processName);
                        if (psr.Length > 0)
                        {
                            isChanged = isExeInfoChanged(index, runData);
                            proc = psr[0];

                            // The window is hidden or restored only when the ROF_HIDE bit differs
                            // from the one stored for this program.
                            if (isFlagChanged((UInt16)RunOpFlag.ROF_HIDE, exeInfo.para.flags, runData.flags))
                            {
                                if ((runData.flags & (UInt16)RunOpFlag.ROF_HIDE) != 0)
                                {
                                    Win32.ShowWindow(exeInfo.MainWindowHandle, Win32.ShowWindowCmds.SW_HIDE);
                                }
                                else
                                {
                                    Win32.ShowWindow(exeInfo.MainWindowHandle, Win32.ShowWindowCmds.SW_RESTORE);
                                    // Polls every 100 ms with no time limit until the restored
                                    // process reports a main window (Mono on Unix reports none).
                                    while (Environment.OSVersion.Platform != PlatformID.Unix && proc.MainWindowHandle == IntPtr.Zero)
                                    {
                                        System.Threading.Thread.Sleep(100);
                                        proc.Refresh();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The tracked program has exited, so its entry is dropped and a fresh
                            // process is started below.
                            attachedExes.RemoveAt(index);
                            index = -1;
                            proc = null;
                        }
                    }
                }


                // Reached on a first launch, with no ROF_RUN_ONCE, or after a stale entry;
                // arguments are passed only when ROF_ARG is set.
                if (proc == null)
                {
                    proc = new Process();
                    proc.StartInfo.FileName = full_path;
                    if ((runData.flags & (UInt16)RunOpFlag.ROF_ARG) != 0)
                    {
                        proc.StartInfo.Arguments = System.Text.Encoding.ASCII.GetString(runData.arguments);
                    }
                    proc.Start();
                    // Same wait after a fresh start; a program that never shows a window keeps
                    // this thread here (on Windows; Mono on Unix reports no main window).
                    while (Environment.OSVersion.Platform != PlatformID.Unix && proc.MainWindowHandle == IntPtr.Zero)
                    {
                        System.Threading.Thread.Sleep(100);
                        proc.Refresh();
                    }
                }

                // SetWindowPos
                if (index == -1 || (index != -1 & isChanged))
                {
                    IntPtr hWndInsertAfter = IntPtr.Zero;
                    int X, Y, cx, cy;
                    X = Y = cx = cy = 0;
                    // Starts from a fixed base flag value; SWP_NOMOVE and SWP_NOSIZE are added
                    // below for what the call does not ask for.
                    UInt32 uFlags = 0x20;
                    bool isPosChanged = false;

                    if ((runData.flags & (UInt16)RunOpFlag.ROF_POS) != 0)
                    {
                        // runData.x and runData.y are relative to the child view, so the view's
                        // position is built from the form's and frames' offsets and added to them.
                        Point pt = new Point(this._ChildView.Left + this.Left + 8, this._ChildView.Top + this._MainFrame.Top + this._ChildFrame.Top + this.Top);
                        X = runData.x + pt.X;
                        Y = runData.y + pt.Y;

                        isPosChanged = true;
                    }
                    else
                    {
                        uFlags |= (UInt32)Win32.SetWindowPosFlags.SWP_NOMOVE;
                    }

                    if ((runData.flags & (UInt16)RunOpFlag.ROF_SIZE) != 0)
                    {
                        cx = runData.cx;
                        cy = runData.cy;

                        isPosChanged = true;
                    }
                    else
                    {
                        uFlags |= (UInt32)Win32.SetWindowPosFlags.SWP_NOSIZE;
                    }

                    if ((runData.flags & (UInt16)RunOpFlag.ROF_TOPMOST) != 0)
                    {
                        // A handle of -1 is the value SetWindowPos takes for the topmost position.
                        hWndInsertAfter = new IntPtr(-1);
                        isPosChanged = true;
                    }

                    // Example: a fresh start with none of ROF_POS, ROF_SIZE or ROF_TOPMOST leaves
                    // both values false, so SetWindowPos is not called.
                    if (isPosChanged | isChanged)
                    {
                        Win32.SetWindowPos(proc.MainWindowHandle, hWndInsertAfter, X, Y, cx, cy, uFlags);
                    }
                }

                // Only ROF_RUN_ONCE or ROF_AUTO_CLOSE programs are tracked; a reused entry takes
                // the new parameters, so the next comparison is made against them.
                if ((runData.flags & (UInt16)RunOpFlag.ROF_RUN_ONCE) != 0 || (runData.flags & (UInt16)RunOpFlag.ROF_AUTO_CLOSE) != 0)
                {
                    if (index != -1)
                    {
                        ExeInfo exeInfo = (ExeInfo)attachedExes[index];
                        exeInfo.para = runData;
                        attachedExes[index] = exeInfo;
                    }
                    else
                    {
                        ExeInfo exeInfo;
                        exeInfo.para = runData;
                        exeInfo.fullPathName = full_path;
                        // The process name is the started file's name (up to its NUL) without its
                        // extension, as the system names an .exe's process. The window handle is taken
                        // once at first launch; later hide and restore calls use this stored handle.
                        exeInfo.processName = Path.GetFileNameWithoutExtension(full_path.Split('\0')[0]);
                        exeInfo.MainWindowHandle = proc.MainWindowHandle;
                        attachedExes.Add(exeInfo);
                    }
                }

                // runMsg is non-zero only when the post came from RunExeProgram_Para_Wait.
                if (runMsg != IntPtr.Zero)
                {
                    try
                    {
                        if (proc != null)
                        {
                            ThreadPara para;
                            para.runExeMsg = runMsg;
                            para.proc = proc;
                            _thread_RunExeProgram = new Thread(new ParameterizedThreadStart(WaitForExit));
                            _thread_RunExeProgram.Start(para);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            return 0;
        }
        #endregion
        #endregion

        #region Internal Functions
        // get the full path (if exe name is part of tha path, find the full path in registry)
        private string GetFilePath(string fileName)
        {
            // An existing path is returned as is. Otherwise the name is looked up first under the
            // registry's App Paths key, then among uninstall entries by display name.
            bool notInAppPaths = true;
            if (System.IO.File.Exists(fileName) == false)
            {
                string file_name = fileName;
                try
                {
                    // A bare name gets the extension: "notepad" becomes "notepad.exe".
                    if (fileName.ToLower().LastIndexOf(".exe") < 0)
                    {
                        file_name += ".exe";
                    }
                    RegistryKey rk;

                    rk = Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_APP_PATH, false);
                    if (rk != null)
                    {
                        foreach (string str in rk.GetSubKeyNames())
                        {
                            // This comparison is case-sensitive, unlike the display-name match
                            // further down.
                            if (string.Compare(str, file_name) == 0)
                            {
                                RegistryKey rk_app = rk.OpenSubKey(str, false);
                                if (rk_app == null)
                                {
                                    break;
                                }
                                // The key's default value holds the program's full path.
                                fileName = rk_app.GetValue("").ToString();
                                notInAppPaths = false;
                                rk_app.Close();
                                break;
                            }
                        }
                        rk.Close();
                    }

                    if (notInAppPaths)			// if exe file name only (not in the registry)
                    {					// check uninstall program (ex. notepad++, winscp ...)
                        file_name = fileName;
                        // The extension is stripped only when something precedes it: "winscp.exe"
                        // becomes "winscp".
                        if (fileName.ToLower().LastIndexOf(".exe") > 0)
                        {
                            file_name = fileName.Substring(0, fileName.ToLower().LastIndexOf(".exe"));
                        }

                        rk = Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_UNINSTALL_PATH, false);
                        if (rk != null)
                        {
                            foreach (string str in rk.GetSubKeyNames())
                            {
                                try
                                {
                                    RegistryKey rk_app = rk.OpenSubKey(str, false);
                                    if (rk_app != null)
                                    {
                                        // Matches DisplayName without regard to case, then builds
                                        // InstallLocation + name + ".exe".
                                        if (string.Compare(rk_app.GetValue("DisplayName").ToString(), file_name, true) == 0)
                                        {
                                            fileName = rk_app.GetValue("InstallLocation").ToString() + file_name + ".exe";
                                            break;
                                        }
                                        rk_app.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An entry missing either value throws; it is skipped and the
                                    // search goes on with the next key.
                                    string message = ex.Message;
                                }
                            }
                            rk.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any registry failure leaves fileName as it was.
                    string message = e.Message;
                }
            }


            // When no lookup matches, the input comes back unchanged.
            return fileName;
        }

        /// <summary>
        /// Holds the result of the last container message handled by OnContainerMessage.
        /// </summary>
        private static int m_nLastError = 0;
        private static char[] m_barCode = new char[1024];
        public static int m_nChars = 0;
        public static string g_iniFilePath = null;

        #region Processor Type
        /// <summary>
        /// Returns the system's address width as text, "64" or "32" (WMI's Win32_Processor is not
        /// available under Mono).
        /// </summary>
        private static string DetectSystem32or64()
        {
            return Environment.Is64BitOperatingSystem ? "64" : "32";
        }
        #endregion

        #region osk.exe windows os keyboard
        public static bool m_bRunOsk = false;
        private static string processName = "osk";

        /// <summary>
        /// Starts osk.exe when none is running. On a 64-bit system, file system redirection is
        /// turned off for the start so that a 32-bit process reaches the System32 copy, and it is
        /// turned back on only if it was actually turned off.
        /// </summary>
        public static void RunOsKeyboard(String[] Args)
        {
            String bits = DetectSystem32or64();
            Process[] other = Process.GetProcessesByName(processName);
            if (other.Length == 0)
            {
                IntPtr oldValue;
                oldValue = new IntPtr();
                bool bypassed = false;

                // if 64bit os, 32bit process is not possible in system32 folder, disable it
                if (bits == "64")
                    bypassed = MainForm.Wow64DisableWow64FsRedirection(ref oldValue);
                // osk.exe in System32 folder

                using (Process app = new Process())
                {
                    app.StartInfo.FileName = processName + ".exe";
                    app.Start();
                }

                // clean the disabling
                if (bits == "64")
                    if (bypassed) MainForm.Wow64RevertWow64FsRedirection(oldValue);
            }
            else
            {
                // A keyboard that is already running gets the move system command instead of a
                // second copy; GetHashCode on these enums yields their integer values.
                Win32.SendMessage(other[0].MainWindowHandle, Win32.WindowMessages.WM_SYSCOMMAND.GetHashCode(),
                                new IntPtr(Win32.SysMnuCmdValues.SC_MOVE.GetHashCode()), new System.IntPtr(0));
            }
        }// end RunOsKeyboard
        /// <summary>
        /// Closes the main window of the first running osk process; does nothing when none is
        /// running.
        /// </summary>
        public static void CloseOsKeyboard()
        {
            Process[] other = Process.GetProcessesByName(processName);
            if (other.Length != 0)
            {
                other[0].CloseMainWindow();
                return;
            }
        }
        #endregion
        #endregion


    }

}
