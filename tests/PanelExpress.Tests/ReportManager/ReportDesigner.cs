using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ReportManager;
using Xunit;

namespace PanelExpress.Tests.ReportManager
{
    /// <summary>The report designer as an editor program hosts it, through PmReportManager.</summary>
    public class ReportDesigner
    {
        // Column buffer of a Watchdog report: per column an Int32 length, then the name in UTF-16.
        static IntPtr Columns(params string[] names)
        {
            IntPtr p = Marshal.AllocHGlobal(256);
            int pos = 0;
            foreach (string n in names)
            {
                Marshal.WriteInt32(p, pos, n.Length);
                byte[] b = Encoding.Unicode.GetBytes(n);
                Marshal.Copy(b, 0, IntPtr.Add(p, pos + 4), b.Length);
                pos += 4 + b.Length;
            }
            return p;
        }

        [Fact]
        public void HostOpensNewReportWithTwoColumnsAndRenamesIt()
        {
            PmReportManager designer = new PmReportManager(IntPtr.Zero);
            IntPtr columns = Columns("Time", "Operation");
            try
            {
                ReportInputAttr attr = new ReportInputAttr
                {
                    rptId = 7, name = "Operations", layout = Report.TITLE | Report.TABLE,
                    dataSource = (byte)PmReportManager.ParameterDataSources.Watchdog
                };
                Assert.True(designer.NewReport(attr, columns));
                designer.SetLanguage("en");
                designer.ShowReport();
                designer.ChangeReportName("Operation log");
                Application.DoEvents();

                Assert.Equal("Operation log (#7)", designer.Form.Text);
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("Report");
                designer.SaveReport(root, doc);
                Assert.Equal("OperationLogging", root.SelectSingleNode("DataSet/@Name").Value);
                XmlNodeList cols = root.SelectNodes("Table/Column/@HText");
                Assert.Equal(new[] { "Time", "Operation" }, new[] { cols[0].Value, cols[1].Value });
                Assert.Equal("Title", root.SelectSingleNode("Title/TextItem/@TCaption").Value);
            }
            finally
            {
                Marshal.FreeHGlobal(columns);
                designer.Form.Dispose();
            }
        }

        [Fact]
        public void SavedTemplateKeepsItsSections_ANewReportFromItHasTheChangedTitle()
        {
            string template = Path.Combine(Path.GetTempPath(), "pe-template-" + Guid.NewGuid().ToString("N") + ".xml");
            PmReportManager designer = new PmReportManager(IntPtr.Zero), next = new PmReportManager(IntPtr.Zero);
            IntPtr columns = Columns("Time", "Operation");
            try
            {
                ReportInputAttr attr = new ReportInputAttr
                {
                    rptId = 3, name = "Operations", layout = Report.TITLE | Report.TABLE,
                    dataSource = (byte)PmReportManager.ParameterDataSources.Watchdog
                };
                Assert.True(designer.NewReport(attr, columns));
                designer.ShowReport();
                // The title caption edited in the property pane.
                var pane = (FmReportProperties)typeof(FmPmReportManager).GetField("properties", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(designer.Form);
                Report data = pane.GetData();
                data.Title.primary.caption = "Boiler log";
                data.Title.primary.space = 9;
                data.Table.autoFormat = 1;
                pane.SetData(data);
                // The pane gives back the spacing and the table format it was set to.
                Report shown = pane.GetData();
                Assert.Equal(new[] { 9, 1 }, new[] { shown.Title.primary.space, shown.Table.autoFormat });

                designer.SaveTemplateFile(template);
                Assert.True(next.NewReport(attr, template, columns));
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("Report");
                next.SaveReport(root, doc);
                Assert.Equal("Boiler log", root.SelectSingleNode("Title/TextItem/@TCaption")?.Value);
                Assert.Equal(2, root.SelectNodes("Table/Column").Count);
            }
            finally
            {
                Marshal.FreeHGlobal(columns);
                designer.Form.Dispose();
                next.Form.Dispose();
                File.Delete(template);
            }
        }

        [Fact]
        public void ControllerReportNeedsSixColumns()
        {
            PmReportManager designer = new PmReportManager(IntPtr.Zero);
            IntPtr columns = Columns("Time", "Text", "", "", "", "");
            try
            {
                ReportInputAttr attr = new ReportInputAttr { rptId = 1, layout = Report.TABLE, dataSource = (byte)PmReportManager.ParameterDataSources.Controller };
                Assert.False(designer.NewReport(attr, columns));
            }
            finally
            {
                Marshal.FreeHGlobal(columns);
                designer.Form.Dispose();
            }
        }
    }
}
