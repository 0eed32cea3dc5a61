using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using ReportManager;
using Xunit;

namespace PanelExpress.Tests.ReportManager
{
    /// <summary>
    /// Report viewing at run time, driven through PEReportManager as MainForm drives it: the
    /// report list goes to ReadReports, OpenReport opens, and the host window answers each refresh
    /// request (0x2715) with the rows through Refresh, as MainForm.report_Refresh does.
    /// </summary>
    public class ReportViewing : IDisposable
    {
        // Two reports on the data loggers: #1 with a title, a two-column table and a page footer, #2 with one column.
        const string List = @"<Reports>
<Report ID='1' Name='Temperatures' DataSourceID='0'>
  <DataSet Name='DataLoggers'><Fields><Field Name='Date_Time' ID='0'/><Field Name='Temp' ID='1'/></Fields></DataSet>
  <PageSetup Size='3' Direction='0' Width='21' Height='29.7' LeftMargin='2' TopMargin='2' RightMargin='2' BottomMargin='2'/>
  <Title Visible='1'><TextItem TCaption='Temperature log' BLocation='0,0' BSize='300,30'/></Title>
  <Table Visible='1' Location='0,34' HHeight='20' DataRowHeight='18'>
    <Column Width='160' HText='Date_Time' HCaption='Time'/><Column Width='100' HText='Temp' HCaption='Temperature'/></Table>
  <Footer Visible='1' Height='20'><TextItem TCaption='Page [Page#] of [Total#]' BLocation='0,0' BSize='400,20'/></Footer>
</Report>
<Report ID='2' Name='Pressures' DataSourceID='1'>
  <DataSet Name='DataLoggers'><Fields><Field Name='Bar' ID='0'/></Fields></DataSet>
  <PageSetup Size='3' Direction='0' Width='21' Height='29.7' LeftMargin='2' TopMargin='2' RightMargin='2' BottomMargin='2'/>
  <Table Visible='1' Location='0,0' HHeight='20' DataRowHeight='18'><Column Width='100' HText='Bar' HCaption='Pressure'/></Table>
</Report>
</Reports>";

        /// <summary>Stands where MainForm is: answers the refresh request with rows, counts 5026.</summary>
        class Host : Form
        {
            public PEReportManager Pe;
            public int Rows = 100, Done;
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 0x2715)
                {
                    var r = (ReportRefreshMessage)Marshal.PtrToStructure(m.WParam, typeof(ReportRefreshMessage));
                    var t = new DataTable();
                    t.Columns.Add("Date_Time", typeof(DateTime));
                    t.Columns.Add("Temp", typeof(double));
                    t.Columns.Add("Bar", typeof(double));
                    for (int i = 1; i <= Rows; i++)
                        t.Rows.Add(new DateTime(2026, 12, 13, 8, 0, 0).AddMinutes(i), 20 + i / 100.0, 1000 + i + r.rptId);
                    Pe.Refresh(r.rptId, t);
                }
                else if (m.Msg == 5026) Done++;
                else base.WndProc(ref m);
            }
        }

        readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        readonly Host host = new Host();
        readonly PEReportManager pe = new PEReportManager();

        public ReportViewing()
        {
            host.Pe = pe;
            host.Show();
            var input = new MemoryStream();
            byte[] list = Encoding.UTF8.GetBytes(List);
            input.Write(list, 0, list.Length);
            pe.ReadReports(input, host.Handle);
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) f.Dispose();
            host.Dispose();
        }

        static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 5000) { Application.DoEvents(); Thread.Sleep(5); }
            Application.DoEvents();
        }

        internal static IEnumerable<T> All<T>(Control c) where T : Control
        {
            foreach (Control x in c.Controls)
            {
                if (x is T) yield return (T)x;
                foreach (T y in All<T>(x)) yield return y;
            }
        }

        static Form Window() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Name == "FmReportManager" && f.Visible);
        static ToolStrip Bar(Form w) => (ToolStrip)w.Controls.Find("toolStrip_report", true)[0];
        static void Click(Form w, string item) { Bar(w).Items[item].PerformClick(); Application.DoEvents(); }

        static ReportViewer Shown(Form w) => All<ReportViewer>(w).LastOrDefault(v => v.LocalReport.GetTotalPages() > 0);

        [Fact]
        public void OpenAllReportsShowsTheDoubleClickedReportAndItsToolbarActsOnIt()
        {
            pe.OpenReport(0);
            Form w = Window();
            TreeView tree = All<TreeView>(w).Single();
            Assert.Equal(new[] { "Temperatures (#1)", "Pressures (#2)" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            // A double-click on the tree node (FmReportsList sends 10002 to the window).
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.Nodes[0].Nodes[0], MouseButtons.Left, 2, 0, 0) });
            Pump(() => host.Done > 0);
            ReportViewer v = Shown(w);
            int total = v.LocalReport.GetTotalPages();
            Assert.True(total > 1);
            Assert.True(Bar(w).Enabled);
            Assert.Equal(total.ToString(), Bar(w).Items["toolStripLabel_totalpage"].Text);

            Click(w, "toolStripButton_next");
            Assert.Equal(2, v.CurrentPage);
            Click(w, "toolStripButton_last");
            Assert.Equal(total, v.CurrentPage);
            Assert.False(Bar(w).Items["toolStripButton_next"].Enabled);
            Click(w, "toolStripButton_first");
            Assert.Equal("1", Bar(w).Items["toolStripTextBox_current"].Text);

            ((ToolStripComboBox)Bar(w).Items["toolStripComboBox_zoom"]).SelectedIndex = 1;
            Assert.Equal(ZoomMode.FullPage, v.ZoomMode);

            // Find goes to the page holding the 90th row's value, 20.9.
            Bar(w).Items["toolStripTextBox_surch"].Text = "20.9";
            Click(w, "toolStripLabel_surch");
            Assert.True(v.CurrentPage > 1);
            Assert.Equal(v.CurrentPage.ToString(), Bar(w).Items["toolStripTextBox_current"].Text);

            // Print layout: the page count comes from the PDF render on the worker.
            int done = host.Done;
            Click(w, "toolStripButton_priview");
            Pump(() => host.Done > done);
            Assert.Equal(DisplayMode.PrintLayout, v.DisplayMode);
            Assert.Equal(total.ToString(), Bar(w).Items["toolStripLabel_totalpage"].Text);

            // Page setup: landscape holds fewer rows a page; a margin box emptied and OK pressed at once counts as 0.
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FmPageSetup");
                if (d == null) return;
                t.Stop();
                ((RadioButton)d.Controls.Find("_radLandscape", true)[0]).Checked = true;
                d.Controls.Find("_txtLeft", true)[0].Text = "";
                ((Button)d.Controls.Find("_btnOk", true)[0]).PerformClick();
            };
            t.Start();
            done = host.Done;
            Click(w, "toolStripButton_pageset");
            Pump(() => host.Done > done);
            Assert.Equal(DisplayMode.Normal, v.DisplayMode);
            Assert.True(v.LocalReport.GetTotalPages() > total);
        }

        [Fact]
        public void OpenOneReportByIdAndExportItToPdfAndExcel()
        {
            pe.OpenReport(1);
            Pump(() => host.Done > 0);
            Form w = Window();
            Assert.Equal("Temperatures (#1)", w.Text);
            Assert.Empty(All<TreeView>(w).Where(x => x.Visible));
            ReportViewer v = Shown(w);
            Assert.Equal(1, v.CurrentPage);
            Assert.Equal(v.LocalReport.GetTotalPages().ToString(), Bar(w).Items["toolStripLabel_totalpage"].Text);

            string pdf = Path.Combine(Path.GetTempPath(), "viewer-export.pdf"), xls = Path.ChangeExtension(pdf, ".xls");
            File.Delete(pdf);
            File.Delete(xls);
            Save(w, "pDFToolStripMenuItem", pdf);
            Save(w, "excelToolStripMenuItem", xls);

            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            string text = PdfText(pdf);
            Assert.Contains("Temperature log", text);
            Assert.Contains("20.73", text);
            Assert.Contains("Page 1 of", text);
            string sheet = File.ReadAllText(xls);
            Assert.Contains("<Data ss:Type=\"String\">Temperature</Data>", sheet);
            Assert.Contains("<Data ss:Type=\"Number\">21</Data>", sheet);
        }

        /// <summary>Clicks the export item and answers its save dialog with the file name.</summary>
        static void Save(Form w, string item, string file)
        {
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != w && f.Modal);
                if (d == null) return;
                t.Stop();
                All<ComboBox>(d).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                All<Button>(d).First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
            t.Start();
            var export = (ToolStripSplitButton)Bar(w).Items["toolStripButton_export"];
            export.DropDownItems[item].PerformClick();
            t.Dispose();
        }

        static string PdfText(string pdf)
        {
            var p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        [Fact]
        public void AWrongReportIdOpensNoWindow()
        {
            pe.OpenReport(9);
            Application.DoEvents();
            Assert.Null(Window());
            Assert.Equal(0, host.Done);
        }

        [Fact]
        public void AnEmptyTableShowsOnePageWithTheTableHeader()
        {
            host.Rows = 0;
            pe.OpenReport(1);
            Pump(() => host.Done > 0);
            Form w = Window();
            ReportViewer v = Shown(w);
            Assert.Equal("1", Bar(w).Items["toolStripLabel_totalpage"].Text);
            Assert.Equal(0, v.Find("2026", 1));
            Assert.Equal(1, v.Find("Temperature", 1));
        }
    }
}
