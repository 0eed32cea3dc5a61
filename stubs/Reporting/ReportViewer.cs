// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (Microsoft Report Viewer control), which no
// package serves for Mono/Linux. No report-definition engine: the LocalReport lays out the rows and
// texts it is given page by page (see LocalReport.cs); this control draws the current page, pages,
// zooms, finds text and prints. Only the members ReportManager uses, plus the two events of the
// real control that tell its host about rendering and page changes.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public enum ZoomMode { Percent, FullPage, PageWidth }

    public sealed class Warning
    {
    }

    public sealed class RenderingCompleteEventArgs : EventArgs
    {
        public RenderingCompleteEventArgs(Warning[] warnings, Exception exception) { Warnings = warnings; Exception = exception; }
        public Warning[] Warnings { get; private set; }
        public Exception Exception { get; private set; }
    }

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public sealed class PageNavigationEventArgs : EventArgs
    {
        public PageNavigationEventArgs(int newPage) { NewPage = newPage; }
        public int NewPage { get; private set; }
    }

    public delegate void PageNavigationEventHandler(object sender, PageNavigationEventArgs e);

    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly Panel canvas = new Panel();
        private int currentPage;
        private ZoomMode zoomMode = ZoomMode.Percent;
        private int zoomPercent = 100;
        private DisplayMode displayMode = DisplayMode.Normal;
        private string findText = "";
        private int findPage;

        public event RenderingCompleteEventHandler RenderingComplete;
        public event PageNavigationEventHandler PageNavigation;

        public ReportViewer()
        {
            AutoScroll = true;
            BackColor = SystemColors.ControlDark;
            canvas.BackColor = Color.White;
            canvas.Paint += Canvas_Paint;
            canvas.Visible = false;
            Controls.Add(canvas);
        }

        public LocalReport LocalReport { get { return localReport; } }

        public DisplayMode DisplayMode { get { return displayMode; } }

        /// <summary>1-based page shown; 0 while nothing is rendered.</summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                int total = localReport.GetTotalPages();
                if (total == 0) return;
                value = Math.Max(1, Math.Min(value, total));
                if (value == currentPage) return;
                currentPage = value;
                LayoutCanvas();
                if (PageNavigation != null) PageNavigation(this, new PageNavigationEventArgs(value));
            }
        }

        public ZoomMode ZoomMode
        {
            get { return zoomMode; }
            set { zoomMode = value; LayoutCanvas(); }
        }

        public int ZoomPercent
        {
            get { return zoomPercent; }
            set { zoomPercent = value; LayoutCanvas(); }
        }

        /// <summary>Changing the mode renders the report again, like the real control.</summary>
        public void SetDisplayMode(DisplayMode mode)
        {
            if (mode == displayMode) return;
            displayMode = mode;
            LayoutCanvas();
            RaiseRenderingComplete(null);
        }

        /// <summary>Lays the report out again from its data and shows page 1, then raises RenderingComplete.</summary>
        public void RefreshReport()
        {
            Exception error = null;
            try
            {
                localReport.Paginate();
                currentPage = localReport.GetTotalPages() > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                error = ex;
                currentPage = 0;
            }
            findText = "";
            findPage = 0;
            LayoutCanvas();
            RaiseRenderingComplete(error);
        }

        /// <summary>As with the real control, RenderingComplete comes after the call that started the
        /// render has returned (through the message loop); without a window handle it comes at once.</summary>
        private void RaiseRenderingComplete(Exception error)
        {
            RenderingCompleteEventArgs e = new RenderingCompleteEventArgs(new Warning[0], error);
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)delegate { if (RenderingComplete != null) RenderingComplete(this, e); });
            else if (RenderingComplete != null)
                RenderingComplete(this, e);
        }

        /// <summary>Rendering is synchronous here, so there is never anything to cancel.</summary>
        public bool CancelRendering(int millisecondsTimeout)
        {
            return true;
        }

        /// <summary>Drops the rendered pages (the page number stays); the data stays for the next RefreshReport.</summary>
        public void Clear()
        {
            localReport.ClearPages();
            findText = "";
            findPage = 0;
            LayoutCanvas();
        }

        /// <summary>Goes to the first page at or after startPage holding text; returns it, or 0.</summary>
        public int Find(string text, int startPage)
        {
            findText = text ?? "";
            findPage = 0;
            return FindFrom(Math.Max(1, startPage));
        }

        /// <summary>Goes to the next page holding the text of the last Find; returns it, or 0.</summary>
        public int FindNext()
        {
            if (findText.Length == 0 || findPage == 0) return 0;
            return FindFrom(findPage + 1);
        }

        private int FindFrom(int page)
        {
            int total = localReport.GetTotalPages();
            for (int p = page; p <= total; p++)
            {
                if (localReport.PageContains(p, findText))
                {
                    findPage = p;
                    CurrentPage = p;
                    canvas.Invalidate();
                    return p;
                }
            }
            canvas.Invalidate();
            return 0;
        }

        /// <summary>Shows the print dialog and prints every page of the report on OK.</summary>
        public DialogResult PrintDialog()
        {
            using (PrintDocument doc = localReport.CreatePrintDocument())
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = doc;
                dlg.UseEXDialog = true;
                DialogResult r = dlg.ShowDialog(this);
                if (r == DialogResult.OK) doc.Print();
                return r;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutCanvas();
        }

        /// <summary>Scale from report points to screen pixels for the zoom mode.</summary>
        internal float Scale()
        {
            SizeF page = localReport.PageSizePoints;
            float px = 96f / 72f;
            switch (zoomMode)
            {
                case ZoomMode.PageWidth:
                    return Math.Max(0.05f, (ClientSize.Width - 20) / page.Width);
                case ZoomMode.FullPage:
                    return Math.Max(0.05f, Math.Min((ClientSize.Width - 20) / page.Width, (ClientSize.Height - 20) / page.Height));
                default:
                    return px * zoomPercent / 100f;
            }
        }

        private void LayoutCanvas()
        {
            if (currentPage < 1 || localReport.GetTotalPages() == 0)
            {
                canvas.Visible = false;
                return;
            }
            float s = Scale();
            SizeF page = localReport.PageSizePoints;
            canvas.Size = new Size((int)(page.Width * s), (int)(page.Height * s));
            canvas.Location = new Point(Math.Max(10, (ClientSize.Width - canvas.Width) / 2) + AutoScrollPosition.X, 10 + AutoScrollPosition.Y);
            canvas.Visible = true;
            canvas.Invalidate();
        }

        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            if (currentPage < 1) return;
            float s = Scale();
            e.Graphics.ScaleTransform(s, s);
            localReport.DrawPage(e.Graphics, currentPage, displayMode == DisplayMode.PrintLayout, findPage == currentPage ? findText : "");
        }
    }
}
