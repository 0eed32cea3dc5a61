using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using WeifenLuo.WinFormsUI.Docking;

namespace ReportManager
{
    /// <summary>
    /// One report shown in a ReportViewer: the report's page setup, texts and table columns become
    /// the viewer's layout, the rows come from the data table. It tells parentHandle about the
    /// render: 10003 (wParam = total pages) when the toolbar needs it, 10004 (wParam = page) when
    /// the viewer moves to another page, 10006 when a render is done.
    /// </summary>
    internal class FmReportViewer : DockContent
    {
        public ReportViewer RptViewer = new ReportViewer();
        public IntPtr parentHandle = IntPtr.Zero;
        public bool printDisplayMode = false;
        public int printTotalPage = 0;
        public int currentPage = 1;
        // Index of the zoom box item: 5 is 100 percent.
        public int zoomType = 5;
        public string surchText = "";
        public bool NeedInitToolbar = false;

        private static readonly string[] datePatterns = {
            "yyyy-M-d", "yy-M-d", "M-d-yy", "d-M-yy", "yy.M.d", "M.d.yy", "d.M.yy", "yy/M/d", "M/d/yy", "d/M/yy" };
        private static readonly string[] timePatterns = { "H:m", "H:m:s" };

        public FmReportViewer()
        {
            RptViewer.Dock = DockStyle.Fill;
            RptViewer.RenderingComplete += new RenderingCompleteEventHandler(RptViewer_RenderingComplete);
            RptViewer.PageNavigation += new PageNavigationEventHandler(RptViewer_PageNavigation);
            Controls.Add(RptViewer);
            DockAreas = DockAreas.Document;
            ShowIcon = false;
            Text = "Report";
        }

        /// <summary>
        /// Lays the report out over the rows of data and renders it. Returns false when it cannot.
        /// </summary>
        public bool ShowReport(Report rpt, DataTable data)
        {
            try
            {
                LocalReport lr = RptViewer.LocalReport;
                const float cm = DataConvert.CMTOPX;
                lr.DisplayName = rpt.Attr.inputAttr.name;
                // Landscape (direction 1) turns the page.
                float width = rpt.PageSetup.width, height = rpt.PageSetup.height;
                if (rpt.PageSetup.direction == 1 && width < height)
                {
                    width = rpt.PageSetup.height;
                    height = rpt.PageSetup.width;
                }
                lr.PageSizePoints = new SizeF(width * cm, height * cm);
                lr.MarginLeft = rpt.PageSetup.leftMargin * cm;
                lr.MarginTop = rpt.PageSetup.topMargin * cm;
                lr.MarginRight = rpt.PageSetup.rightMargin * cm;
                lr.MarginBottom = rpt.PageSetup.bottomMargin * cm;

                lr.PageHeader.Clear();
                lr.PageHeaderHeight = 0;
                if (rpt.showHeader)
                {
                    AddTexts(lr.PageHeader, rpt.Header, 0);
                    lr.PageHeaderHeight = rpt.Header.height;
                }
                lr.Body.Clear();
                if (rpt.showTitle)
                    AddTexts(lr.Body, rpt.Title, 0);
                lr.Tail.Clear();
                if (rpt.showTail)
                {
                    // The tail follows the table: its stored places count from its first text.
                    int top = rpt.Tail.primary.location.Y;
                    foreach (TextStyle t in rpt.Tail.texts)
                        top = Math.Min(top, t.location.Y);
                    AddTexts(lr.Tail, rpt.Tail, top - 2);
                }
                lr.PageFooter.Clear();
                lr.PageFooterHeight = 0;
                if (rpt.showFooter)
                {
                    AddTexts(lr.PageFooter, rpt.Footer, 0);
                    lr.PageFooterHeight = rpt.Footer.height;
                }

                lr.Columns.Clear();
                lr.ShowTable = rpt.showTable;
                lr.TableX = rpt.Table.location.X;
                lr.TableY = rpt.Table.location.Y;
                lr.HeaderFont = rpt.Table.headerFont;
                lr.DataFont = rpt.Table.dataFont;
                lr.HeaderRowHeight = rpt.Table.headerHeight;
                lr.DataRowHeight = rpt.Table.dataRowHeight;
                lr.GridColor = rpt.Table.grids.dataGridColor;
                foreach (TableColumnStyle style in rpt.Table.columnsStyle)
                {
                    ReportLayoutColumn column = new ReportLayoutColumn();
                    column.Field = style.headerText;
                    // A column not named in the data is taken by its id.
                    if (!data.Columns.Contains(style.headerText) && style.ID >= 0 && style.ID < data.Columns.Count)
                        column.Field = data.Columns[style.ID].ColumnName;
                    column.Header = style.headerCaption.Length > 0 ? style.headerCaption : style.headerText;
                    column.Width = style.width;
                    column.Alignment = Alignment(style.dataGridAlign);
                    column.HeaderColor = style.headTextColor;
                    column.HeaderBackColor = style.headBgColor;
                    column.Color = style.dataGridDataColor;
                    column.BackColor = style.dataGridBackColor;
                    if (data.Columns.Contains(column.Field) && data.Columns[column.Field].DataType == typeof(DateTime))
                        column.Format = Pattern(datePatterns, style.dateFormat) + " " + Pattern(timePatterns, style.timeFormat);
                    lr.Columns.Add(column);
                }

                lr.DataSources.Clear();
                lr.DataSources.Add(new ReportDataSource(data.TableName, data));
                NeedInitToolbar = true;
                RptViewer.RefreshReport();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Pattern(string[] patterns, int format)
        {
            return format >= 0 && format < patterns.Length ? patterns[format] : patterns[0];
        }

        private static StringAlignment Alignment(int align)
        {
            switch (align)
            {
                case (int)AlignmentType.alRight:
                    return StringAlignment.Far;
                case (int)AlignmentType.alLeft:
                    return StringAlignment.Near;
                default:
                    return StringAlignment.Center;
            }
        }

        private static void AddTexts(List<ReportLayoutText> band, ReportText texts, int top)
        {
            ArrayList all = new ArrayList();
            all.Add(texts.primary);
            all.AddRange(texts.texts);
            foreach (TextStyle t in all)
            {
                ReportLayoutText text = new ReportLayoutText();
                text.Text = Caption(t);
                text.Bounds = new RectangleF(t.location.X, t.location.Y - top, t.size.Width, t.size.Height);
                text.Font = t.font;
                text.Color = t.color;
                text.BackColor = t.bgColor;
                text.Alignment = Alignment(t.align);
                band.Add(text);
            }
        }

        /// <summary>
        /// The caption with its placeholders filled: [Date] and [Time] now, [Page#]/[PageNumber]
        /// and [Total#]/[TotalPages] by the viewer on each page.
        /// </summary>
        private static string Caption(TextStyle t)
        {
            List<string> items = Report.ParseTextCaption(t.caption);
            if (items == null)
                return "";
            string text = "";
            DateTime now = DateTime.Now;
            foreach (string item in items)
            {
                switch (item)
                {
                    case "[Date]":
                        text += now.ToString(Pattern(datePatterns, t.dateFormat));
                        break;
                    case "[Time]":
                        text += " " + now.ToString(Pattern(timePatterns, t.timeFormat));
                        break;
                    case "[Page#]":
                    case "[PageNumber]":
                        text += t.pageNumFormat == (int)PageNumberFormat.HnnnH ? "-[PageNumber]-" : "[PageNumber]";
                        break;
                    case "[Total#]":
                    case "[TotalPages]":
                        text += t.totalPageFormat == (int)TotalPageFormat.SnnnS ? "/[TotalPages]" : "[TotalPages]";
                        break;
                    default:
                        text += item;
                        break;
                }
            }
            return text;
        }

        private void RptViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            if (NeedInitToolbar)
            {
                NeedInitToolbar = false;
                if (!printDisplayMode)
                    PmReportManager.SendMessage(parentHandle, 10003, RptViewer.LocalReport.GetTotalPages(), 0);
            }
            PmReportManager.SendMessage(parentHandle, (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_END_REFRESH, 0, 0);
        }

        private void RptViewer_PageNavigation(object sender, PageNavigationEventArgs e)
        {
            PmReportManager.SendMessage(parentHandle, 10004, e.NewPage, 0);
        }
    }
}
