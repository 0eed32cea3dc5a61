using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace ReportManager
{
    /// <summary>
    /// The report designer as a host program opens it: it owns one FmPmReportManager (preview and
    /// property pane) and hands the host's calls on to it. Also holds the message numbers and the
    /// in-process SendMessage the designer and viewer forms use to talk to each other and to the
    /// host window.
    /// </summary>
    public class PmReportManager
    {
        /// <summary>Sent to the host window: the report was changed and redrawn / renamed (WParam id, LParam UTF-16 name) / drawing ended.</summary>
        public const int WM_REPORT_MANAGER_REFRESH = 0x8000 + 0x301;
        public const int WM_REPORT_MANAGER_RENAME = 0x8000 + 0x302;
        public const int WM_REPORT_MANAGER_END_REFRESH = 0x8000 + 0x303;

        /// <summary>Messages to the designer window: from the property pane (10001, 10005) and from the viewer when it has drawn (10006).</summary>
        public enum REPORTMANAGERMESSAGE
        {
            WM_REPORT_PROPERTIES_REFRESH = 10001,
            WM_REPORT_PROPERTIES_RENAME = 10005,
            WM_REPORT_PROPERTIES_END_REFRESH = 10006
        }

        public enum Msgs
        {
            MsgParamChanged = 10001,
            MsgDblClickX = 10002
        }

        /// <summary>Data source of a report (ReportInputAttr.dataSource); below Register the columns are plain names.</summary>
        public enum ParameterDataSources
        {
            Controller = 0,
            Watchdog = 1,
            Register = 2,
            Coil = 3
        }

        private readonly FmPmReportManager form;

        /// <summary>Names of the host's reports by id; CheckName refuses a name another report has.</summary>
        public Dictionary<byte, string> ReportNames = new Dictionary<byte, string>();

        /// <param name="hostHandle">Window that gets the WM_REPORT_MANAGER_* messages (zero: none).</param>
        public PmReportManager(IntPtr hostHandle)
        {
            form = new FmPmReportManager(this);
            form.mainFormHandle = hostHandle;
        }

        /// <summary>The designer window (borderless; a host may also put it in a panel with TopLevel false).</summary>
        public Form Form => form;

        /// <summary>
        /// A new report with the sections of inputAttr.layout. columnsAttr is the host's column
        /// buffer: Controller 6 and Watchdog 2 names (each an Int32 length and UTF-16 characters);
        /// Register and Coil an Int32 count and one record per column (see ColumnAttr).
        /// </summary>
        public bool NewReport(ReportInputAttr inputAttr, IntPtr columnsAttr) => form.NewReport(inputAttr, columnsAttr);

        /// <summary>A new report from a template file saved by SaveTemplateFile.</summary>
        public bool NewReport(ReportInputAttr inputAttr, string templateFile, IntPtr columnsAttr) => form.NewReport(inputAttr, templateFile, columnsAttr);

        /// <summary>Opens a report saved by SaveReport.</summary>
        public void LoadReport(ReportInputAttr inputAttr, XmlNode node)
        {
            Report report = new Report();
            report.Read(node);
            report.Attr.inputAttr = inputAttr;
            form.propertiesData = report;
            form.LoadReport();
        }

        /// <summary>Writes the report as last drawn into elem (the format LoadReport reads).</summary>
        public void SaveReport(XmlElement elem, XmlDocument doc) => form.propertiesData.Write(elem, doc);

        /// <summary>Shows the window and draws the preview.</summary>
        public void ShowReport()
        {
            form.Show();
            form.ShowReport();
        }

        public void SetLanguage(string cultureName) => form.SetLanguage(cultureName);
        public void SaveTemplateFile(string filePath) => form.SaveTemplateFile(filePath);
        public void ChangeReportName(string newName) => form.ChangeReportName(newName);

        /// <summary>-1 when another report (other id) already has this name, else 0.</summary>
        public int CheckName(byte rptId, string name)
        {
            foreach (KeyValuePair<byte, string> r in ReportNames)
                if (r.Key != rptId && r.Value == name)
                    return -1;
            return 0;
        }

        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Delivers a message to the control of this program that has the window handle, through
        /// its WndProc (so to the DefWndProc overrides), on the control's thread, and returns its
        /// result; 0 when no control has the handle.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, long lParam)
        {
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (c == null)
                return 0;
            // A caption press (WM_NCLBUTTONDOWN, HTCAPTION) or SC_SIZE + edge (WM_SYSCOMMAND) starts
            // the system's move or size loop, which returns when the button is released.
            long w = wParam.ToInt64();
            if (c is Form f && ((msg == 0xA1 && w == 2) || (msg == 0x112 && (w & 0xFFF0) == 0xF000)))
            {
                MoveLoop(f, msg == 0xA1 ? 0 : (int)(w & 0xF));
                return 0;
            }
            object[] args = { Message.Create(hWnd, msg, wParam, new IntPtr(lParam)) };
            if (c.InvokeRequired)
                c.Invoke(new Action(() => wndProc.Invoke(c, args)));
            else
                wndProc.Invoke(c, args);
            return (int)((Message)args[0]).Result.ToInt64();
        }

        public static int SendMessage(IntPtr hWnd, int msg, long wParam, long lParam) => SendMessage(hWnd, msg, new IntPtr(wParam), lParam);

        /// <summary>Moves (edge 0) or sizes the form from a WMSZ edge (1 left ... 8 bottom-right) while the left button is down.</summary>
        private static void MoveLoop(Form f, int edge)
        {
            Point start = Control.MousePosition;
            Rectangle from = f.Bounds;
            while ((Control.MouseButtons & MouseButtons.Left) != 0 && !f.IsDisposed)
            {
                int dx = Control.MousePosition.X - start.X, dy = Control.MousePosition.Y - start.Y;
                Rectangle b = from;
                if (edge == 0) b.Offset(dx, dy);
                if (edge == 1 || edge == 4 || edge == 7) { b.X += dx; b.Width -= dx; }
                if (edge == 2 || edge == 5 || edge == 8) b.Width += dx;
                if (edge == 3 || edge == 4 || edge == 5) { b.Y += dy; b.Height -= dy; }
                if (edge >= 6) b.Height += dy;
                if (b != f.Bounds) f.Bounds = b;
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Nothing holds the mouse in this process's windows; there is nothing to release.</summary>
        public static bool ReleaseCapture() => true;
    }

    /// <summary>Panel of the skinned frame (title bar and borders), drawn double-buffered.</summary>
    internal class PanelNew : Panel
    {
        public PanelNew()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
    }

    /// <summary>
    /// Installed while a report renders: swallows mouse clicks and wheel, and, when isROKey is set,
    /// also keys, so the user cannot act on the half-built view.
    /// </summary>
    internal class UserMessageFilter : IMessageFilter
    {
        public bool isROKey;

        public bool PreFilterMessage(ref Message m)
        {
            int msg = m.Msg;
            if (msg >= 0x0201 && msg <= 0x020E)      // WM_LBUTTONDOWN .. WM_MOUSEHWHEEL (not WM_MOUSEMOVE)
                return true;
            if (msg >= 0x00A1 && msg <= 0x00A9)      // WM_NCLBUTTONDOWN .. WM_NCMBUTTONDBLCLK
                return true;
            if (isROKey && msg >= 0x0100 && msg <= 0x0109)  // WM_KEYDOWN .. WM_UNICHAR
                return true;
            return false;
        }
    }
}
