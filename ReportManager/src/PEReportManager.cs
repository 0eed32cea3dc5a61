using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ReportManager
{
    /// <summary>
    /// The reports of the running project, as read from the kernel's report list.
    /// </summary>
    internal class ReportList
    {
        public List<Report> m_list = new List<Report>();
    }

    /// <summary>
    /// The host's entry point for viewing reports at run time. The host (PanelExpress MainForm)
    /// hands over the report list, opens all reports or one report, and answers each refresh
    /// request (message 10005 to the host window) with the rows through Refresh.
    /// The report list is XML: a root element holding one Report element per report, with the
    /// attributes ID (byte), Name, DataSourceID (byte) and Layout (byte) and, as children, the
    /// sections Report.Write writes (DataSet, PageSetup, Header, Title, Table, Chart, Tail, Footer).
    /// </summary>
    public class PEReportManager
    {
        internal static ReportList _reportList = new ReportList();

        private IntPtr hostHandle = IntPtr.Zero;
        private string language = "en";
        private Color backgroundColor = Color.Empty;
        // The window with the tree of all reports (OpenReport(0)), built again after a new list.
        private FmReportManager allReports;
        private bool listChanged = true;
        // The window of OpenReport(id): single-report mode cannot go back to the tree, so each
        // such call gets a new window.
        private FmReportManager singleReport;

        public PEReportManager()
        {
        }

        /// <summary>True when the project has reports to open.</summary>
        public bool CanLoad()
        {
            return _reportList.m_list.Count > 0;
        }

        /// <summary>
        /// Parses the report list; the host writes it into the stream and passes it positioned
        /// at its end. hostHwnd receives the refresh requests.
        /// </summary>
        public void ReadReports(MemoryStream input, IntPtr hostHwnd)
        {
            hostHandle = hostHwnd;
            input.Seek(0, SeekOrigin.Begin);
            XmlDocument doc = new XmlDocument();
            doc.Load(input);
            _reportList.m_list.Clear();
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("Report"))
            {
                Report rpt = new Report();
                rpt.Read(node);
                Report.GetAttribute(node, "ID", ref rpt.Attr.inputAttr.rptId);
                Report.GetAttribute(node, "Name", ref rpt.Attr.inputAttr.name);
                Report.GetAttribute(node, "DataSourceID", ref rpt.Attr.inputAttr.dataSourceId);
                Report.GetAttribute(node, "Layout", ref rpt.Attr.inputAttr.layout);
                rpt.appType = 0;
                _reportList.m_list.Add(rpt);
            }
            listChanged = true;
        }

        /// <summary>
        /// 0 opens the window with the tree of all reports; any other id opens that report alone.
        /// An id with no report opens nothing.
        /// </summary>
        public void OpenReport(byte rptId)
        {
            if (rptId == 0)
            {
                if (allReports == null || allReports.IsDisposed)
                {
                    allReports = NewWindow(0);
                    listChanged = true;
                }
                if (listChanged)
                {
                    allReports.InitPeReportManger();
                    listChanged = false;
                }
                allReports.SetLanguage(language);
                allReports.Show();
                allReports.Activate();
            }
            else
            {
                if (singleReport != null && !singleReport.IsDisposed)
                    singleReport.Dispose();
                singleReport = NewWindow(1);
                singleReport.Show();
                singleReport.InitSingleRpt();
                if (singleReport.ShowSingleRpt(rptId))
                {
                    singleReport.SetLanguage(language);
                    singleReport.Activate();
                }
                else
                {
                    singleReport.Dispose();
                    singleReport = null;
                }
            }
        }

        private FmReportManager NewWindow(byte isSingle)
        {
            FmReportManager fm = new FmReportManager();
            fm.mainFormHandle = hostHandle;
            fm.isSingleRpt = isSingle;
            if (!backgroundColor.IsEmpty)
                fm.SetBackgroundColor(backgroundColor);
            return fm;
        }

        /// <summary>
        /// The host's answer to a refresh request: the rows of report rptId. They go into the
        /// requesting window's current data, which keeps its data set name.
        /// </summary>
        public void Refresh(short rptId, DataTable table)
        {
            foreach (FmReportManager fm in new FmReportManager[] { allReports, singleReport })
            {
                if (fm == null || fm.IsDisposed)
                    continue;
                DataTable data = fm.currentData;
                data.Clear();
                data.Columns.Clear();
                foreach (DataColumn column in table.Columns)
                    data.Columns.Add(column.ColumnName, column.DataType);
                foreach (DataRow row in table.Rows)
                    data.Rows.Add(row.ItemArray);
            }
        }

        public void SetBackgroundColor(Color bkColor)
        {
            backgroundColor = bkColor;
            foreach (FmReportManager fm in new FmReportManager[] { allReports, singleReport })
            {
                if (fm != null && !fm.IsDisposed)
                    fm.SetBackgroundColor(bkColor);
            }
        }

        /// <summary>languageIndex is the host's language index: 0 English, 1 Simplified Chinese, 2 Traditional Chinese.</summary>
        public void ChangeLanguage(ushort languageIndex)
        {
            switch (languageIndex)
            {
                case 1:
                    language = "zh-CN";
                    break;
                case 2:
                    language = "zh-TW";
                    break;
                default:
                    language = "en";
                    break;
            }
            foreach (FmReportManager fm in new FmReportManager[] { allReports, singleReport })
            {
                if (fm != null && !fm.IsDisposed)
                    fm.SetLanguage(language);
            }
        }
    }
}
