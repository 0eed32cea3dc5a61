// Stand-in for the project's Win32 class (user32/gdi32/wininet wrappers), which 18 files use and no file
// of this tree defines. Members called only. Messages go to the WinForms control of this program
// that owns the handle (Control.FromHandle, its WndProc): SendMessage synchronously, PostMessage through
// BeginInvoke; FindWindow looks among this program's open forms; menu, placement and GDI calls do nothing
// and return 0. Payloads: WM_COPYDATA with CopyDataString carries a COPYDATASTRUCT whose lpData is an ANSI
// string (Marshal.PtrToStringAnsi); SendMessage(h, msg, wParam, string) passes lParam as a UTF-16 string
// (Marshal.PtrToStringUni), valid during the call.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PanelExpress
{
    public static class Win32
    {
        public const int GWL_STYLE = -16;
        public const int WM_COPYDATA = 0x004A;
        public const int SM_CXSCREEN = 0;
        public const int SM_CYSCREEN = 1;

        public enum ShowWindowCmds { SW_HIDE = 0, SW_SHOWNORMAL = 1, SW_SHOWMINIMIZED = 2, SW_SHOWMAXIMIZED = 3, SW_SHOWNOACTIVATE = 4, SW_RESTORE = 9 }
        public enum WindowMessages { WM_SYSCOMMAND = 0x0112 }
        public enum SysMnuCmdValues : uint { SC_MOVE = 0xF010 }
        [Flags] public enum WindowSetMenuItem { MF_INSERT = 0x0, MF_GRAYED = 0x1, MF_BYPOSITION = 0x400 }
        [Flags] public enum WindowStyles : uint { WS_SYSMENU = 0x00080000, WS_CLIPCHILDREN = 0x02000000 }
        [Flags] public enum SetWindowPosFlags : uint { SWP_NOSIZE = 0x1, SWP_NOMOVE = 0x2 }
        [Flags] public enum InternetConnectionState { INTERNET_CONNECTION_MODEM = 1, INTERNET_CONNECTION_LAN = 2, INTERNET_CONNECTION_PROXY = 4, INTERNET_CONNECTION_OFFLINE = 0x20 }

        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataString { public IntPtr dwData; public int cbData; [MarshalAs(UnmanagedType.LPStr)] public string lpData; }
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct { public nint dwData; public int cbData; public IntPtr lpData; }   // COPYDATASTRUCT: dwData is pointer-sized
        [StructLayout(LayoutKind.Sequential)]
        public struct WindowPlacement { public int length; public int flags; public int showCmd; public System.Drawing.Point ptMinPosition; public System.Drawing.Point ptMaxPosition; public System.Drawing.Rectangle rcNormalPosition; }
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect { public int Left, Top, Right, Bottom; public int Width { get { return Right - Left; } } public int Height { get { return Bottom - Top; } } }

        static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        // Runs the control's WndProc with the message on its own thread and returns Message.Result.
        static int Deliver(Control c, Message m)
        {
            Func<int> call = () => { object[] a = { m }; wndProc.Invoke(c, a); return ((Message)a[0]).Result.ToInt32(); };
            return c.InvokeRequired ? (int)c.Invoke(call) : call();
        }

        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = Control.FromHandle(hWnd);
            return c == null ? 0 : Deliver(c, Message.Create(hWnd, msg, wParam, lParam));
        }

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return SendMessage(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam)
        {
            IntPtr p = Marshal.StringToHGlobalUni(lParam);
            try { return SendMessage(hWnd, msg, wParam, p); } finally { Marshal.FreeHGlobal(p); }
        }

        public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref CopyDataString cds)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyDataString)));
            Marshal.StructureToPtr(cds, p, false);
            try { return SendMessage(hWnd, msg, (IntPtr)wParam, p); }
            finally { Marshal.DestroyStructure(p, typeof(CopyDataString)); Marshal.FreeHGlobal(p); }
        }

        public static bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null || !c.IsHandleCreated)
                return false;
            c.BeginInvoke((Action)(() => Deliver(c, Message.Create(hWnd, (int)msg, wParam, lParam))));
            return true;
        }

        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return PostMessage(hWnd, (uint)msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        public static IntPtr FindWindow(string className, string windowName)
        {
            foreach (Form f in Application.OpenForms)
                if (windowName == null || f.Text == windowName)
                    return f.Handle;
            return IntPtr.Zero;
        }

        public static IntPtr SetFocus(IntPtr hWnd)
        {
            Control c = Control.FromHandle(hWnd);
            if (c != null) c.Focus();
            return IntPtr.Zero;
        }

        public static bool GetClientRect(IntPtr hWnd, ref Rect r)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null) return false;
            r.Left = r.Top = 0; r.Right = c.ClientSize.Width; r.Bottom = c.ClientSize.Height;
            return true;
        }

        public static int GetSystemMetrics(int index)
        {
            System.Drawing.Rectangle b = Screen.PrimaryScreen.Bounds;
            return index == SM_CXSCREEN ? b.Width : index == SM_CYSCREEN ? b.Height : 0;
        }

        // wininet: the machine's own network state (no traffic); the licence server is the kernel stand-in's.
        public static bool InternetGetConnectedState(ref InternetConnectionState state, int reserved)
        {
            bool up = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            state = up ? InternetConnectionState.INTERNET_CONNECTION_LAN : InternetConnectionState.INTERNET_CONNECTION_OFFLINE;
            return up;
        }

        // Placement, z-order, style and capture: nothing to do.
        public static bool GetWindowPlacement(IntPtr hWnd, ref WindowPlacement placement) { return false; }
        public static bool SetWindowPlacement(IntPtr hWnd, WindowPlacement placement) { return false; }
        public static bool ShowWindow(IntPtr hWnd, ShowWindowCmds cmd) { return false; }
        public static bool ShowWindowAsync(IntPtr hWnd, int cmd) { return false; }
        public static void SwitchToThisWindow(IntPtr hWnd, int altTab) { }
        public static bool BringWindowToTop(IntPtr hWnd) { return false; }
        public static bool SetWindowPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags) { return false; }
        public static int GetWindowLong(HandleRef hWnd, int index) { return 0; }
        public static int SetWindowLong(HandleRef hWnd, int index, int value) { return 0; }
        public static bool ReleaseCapture() { return false; }

        // System menu: there is none.
        public static int GetSystemMenu(int hWnd, int revert) { return 0; }
        public static int EnableMenuItem(int hMenu, uint id, int flags) { return 0; }
        public static int DeleteMenu(int hMenu, int position, int flags) { return 0; }
        public static int AppendMenu(int hMenu, int flags, uint id, string text) { return 0; }

        // GDI: no device contexts here.
        public static IntPtr GetDesktopWindow() { return IntPtr.Zero; }
        public static IntPtr GetDC(IntPtr hWnd) { return IntPtr.Zero; }
        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC) { return 0; }
        public static IntPtr CreateCompatibleDC(IntPtr hDC) { return IntPtr.Zero; }
        public static IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height) { return IntPtr.Zero; }
        public static IntPtr SelectObject(IntPtr hDC, IntPtr obj) { return IntPtr.Zero; }
        public static bool BitBlt(IntPtr hDest, int x, int y, int width, int height, IntPtr hSrc, int xSrc, int ySrc, int rop) { return false; }
        public static bool DeleteDC(IntPtr hDC) { return false; }
        public static bool DeleteObject(IntPtr obj) { return false; }
    }
}
