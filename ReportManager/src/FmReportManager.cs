/*
 * Hosts report viewers and drives them through one shared toolbar for paging, zoom, search, print
 * layout, page setup and Excel or PDF export. There are two modes. InitPeReportManger docks one
 * tab per report, with a report tree on the left. InitSingleRpt and ShowSingleRpt embed one
 * borderless viewer directly in the form. The fields activeViewer, currentRptValue,
 * ReportTotalPage and currentData hold the state that every handler works on. A refresh first
 * calls SetCtrlDisEnable, then asks mainFormHandle for data and renders. Controls come back
 * through DefWndProc, through the BackgroundWorker that counts print-layout pages, or through the
 * zero-page branches of ResertToolBar and RefreshRptThread.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Reporting.WinForms;
using WeifenLuo.WinFormsUI.Docking;
namespace ReportManager
{
    /// <summary>
    /// Closing only hides this form (see FmReportManager_FormClosing), so one instance lives on and
    /// is set up again by calling InitPeReportManger or InitSingleRpt.
    /// </summary>
    internal class FmReportManager : SkinForm
    {
        private ResourceManager _Resource = null;//资源对象 

        /// <summary>
        /// Refreshed to the current UI culture on Load and on every ChangeLanguage call.
        /// </summary>
        private CultureInfo _cultureInfo;
        /// <summary>
        /// Window that receives refresh requests (message 10005) and the 5026 notification. While
        /// it is zero, SendRefreshMessage sends nothing.
        /// </summary>
        public IntPtr mainFormHandle = new IntPtr();
        /// <summary>
        /// Table passed to FmReportViewer.ShowReport. Its TableName is reset from
        /// Report.GetDataSetName before each render, and ResertToolBar restores a viewer's saved
        /// page only when this table has rows.
        /// </summary>
        public DataTable currentData = new DataTable();
        /// <summary>
        /// While 0, SetLanguage also sets the tree tab text and the title bar. Any other value
        /// leaves the title as ShowSingleRpt set it.
        /// </summary>
        public byte isSingleRpt = 0;

        /// <summary>
        /// One viewer per Report from PEReportManager._reportList, rebuilt by InitPeReportManger. A
        /// value can be a disposed viewer; ShowReportViewers replaces it the next time that report
        /// is chosen.
        /// </summary>
        private Dictionary<Report, FmReportViewer> reportViewers;
        /// <summary>
        /// Maps tab and tree-node text of the form "name (#id)" to the report id. ShowReportViewers
        /// and ActiveDocumentChanged look reports up by this text.
        /// </summary>
        private Dictionary<string, byte> reportNameList;
        private Dictionary<byte, DataTable> reportDataTables;
        /// <summary>
        /// Stays null in single-report mode. ClientSizeChanged and SetFormMaximumSize use a null
        /// value to tell which layout they are sizing.
        /// </summary>
        private FmReportsList reportTree;
        /// <summary>
        /// Viewer that every toolbar handler acts on. It is switched by tab activation, tree
        /// double-click or InitSingleRpt.
        /// </summary>
        private FmReportViewer activeViewer;

        /// <summary>
        /// Upper bound for page navigation. It is set from message 10003, from
        /// LocalReport.GetTotalPages, or from the print-layout page count worked out by the worker.
        /// </summary>
        private int ReportTotalPage = 0;
        /// <summary>
        /// True while ShowReportViewers shows a viewer, so the ActiveDocumentChanged raised by that
        /// Show is ignored.
        /// </summary>
        private bool refreshOwner = false;
        /// <summary>
        /// Report being shown in activeViewer. Refresh, page setup and PDF export read it, so it
        /// must be set before those buttons are used.
        /// </summary>
        private Report currentRptValue;
        /// <summary>
        /// Set while InitPeReportManger closes old viewers. The next ActiveDocumentChanged clears
        /// it and returns without acting.
        /// </summary>
        private bool isCloseWnd = false;

        /// <summary>
        /// Renders the active report to PDF off the UI thread to count print-layout pages. Its
        /// handlers are attached once, in the constructor.
        /// </summary>
        private BackgroundWorker workThreadGetPrintPage = new BackgroundWorker();
        /// <summary>
        /// Installed by SetCtrlDisEnable and removed when a refresh finishes or fails.
        /// UmFilterROKey forwards its isROKey flag.
        /// </summary>
        private UserMessageFilter umFilter = new UserMessageFilter();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip_report;
        private System.Windows.Forms.ToolStripButton toolStripButton_first;
        private System.Windows.Forms.ToolStripButton toolStripButton_prev;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox_current;
        private System.Windows.Forms.ToolStripLabel toolStripLabel_sign;
        private System.Windows.Forms.ToolStripLabel toolStripLabel_totalpage;
        private System.Windows.Forms.ToolStripButton toolStripButton_next;
        private System.Windows.Forms.ToolStripButton toolStripButton_last;
        private System.Windows.Forms.ToolStripButton toolStripButton_stop;
        private System.Windows.Forms.ToolStripButton toolStripButton_refresh;
        private System.Windows.Forms.ToolStripButton toolStripButton_print;
        private System.Windows.Forms.ToolStripButton toolStripButton_priview;
        private System.Windows.Forms.ToolStripButton toolStripButton_pageset;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton_export;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox_zoom;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox_surch;
        private System.Windows.Forms.ToolStripButton toolStripLabel_surch;
        private System.Windows.Forms.ToolStripButton toolStripLabel_next;

        /// <summary>
        /// Passes straight through to umFilter.isROKey, with no copy kept here.
        /// </summary>
        public bool UmFilterROKey
        {
            set
            {
                umFilter.isROKey = value;
            }
            get
            {
                return umFilter.isROKey;
            }
        }


        public FmReportManager()
        {
            InitializeComponent();
            // Control.CheckForIllegalCrossThreadCalls is static, so this turns off the
            // cross-thread check for every control in the process, not just this form.
            CheckForIllegalCrossThreadCalls = false;
            // Mono sizes a tool strip text box to its text: the two boxes keep a usable width.
            toolStripTextBox_current.TextBox.MinimumSize = new Size(40, 0);
            toolStripTextBox_current.TextBox.PerformLayout();
            toolStripTextBox_surch.TextBox.MinimumSize = new Size(100, 0);
            toolStripTextBox_surch.TextBox.PerformLayout();

            CenterToParent();
            SetSkinStyle(1);

            //set titlebar 
            SetIcon(Properties.Resources.peIcon);

            BackGroundImage = Properties.Resources.PEVistaFrame;
            // Each call moves a control to index 0. When the three calls are done, the tool strip
            // is first, the document dock panel second and the title panel third in the z-order.
            Controls.SetChildIndex(_panelTitle, 0);
            Controls.SetChildIndex(_dockPanelDocument, 0);
            Controls.SetChildIndex(toolStrip_report, 0);

            this.ShowInTaskbar = true;
            this.Icon = Properties.Resources.peIcon;
            _menuItemFullScreen.Visible = true;
            _menuItemMin.Visible = true;

            // RunWorkerAsync is only started from toolStripButton_priview_Click; the completed
            // handler then updates the toolbar.
            workThreadGetPrintPage.DoWork += new DoWorkEventHandler(workThreadGetPrintPage_DoWork);
            workThreadGetPrintPage.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workThreadGetPrintPage_RunWorkerCompleted);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar in the order the items appear on screen. Text and sizes come from the
        /// form's resources, and each Click or TextChanged event is wired to its handler below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmReportManager));
            this.toolStrip_report = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_first = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_prev = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBox_current = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel_sign = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel_totalpage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton_next = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_last = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_stop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_print = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_priview = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_pageset = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_export = new System.Windows.Forms.ToolStripSplitButton();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBox_zoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripTextBox_surch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel_surch = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel_next = new System.Windows.Forms.ToolStripButton();
            this._panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).BeginInit();
            this.toolStrip_report.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_right
            // 
            resources.ApplyResources(this.panel_right, "panel_right");
            // 
            // toolStrip_report
            // 
            resources.ApplyResources(this.toolStrip_report, "toolStrip_report");
            this.toolStrip_report.BackgroundImage = global::ReportManager.Properties.Resources.toolBarBk;
            this.toolStrip_report.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_first,
            this.toolStripButton_prev,
            this.toolStripTextBox_current,
            this.toolStripLabel_sign,
            this.toolStripLabel_totalpage,
            this.toolStripButton_next,
            this.toolStripButton_last,
            this.toolStripButton_stop,
            this.toolStripButton_refresh,
            this.toolStripButton_print,
            this.toolStripButton_priview,
            this.toolStripButton_pageset,
            this.toolStripButton_export,
            this.toolStripComboBox_zoom,
            this.toolStripTextBox_surch,
            this.toolStripLabel_surch,
            this.toolStripLabel_next});
            this.toolStrip_report.Name = "toolStrip_report";
            // 
            // toolStripButton_first
            // 
            this.toolStripButton_first.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_first.Image = global::ReportManager.Properties.Resources.firstPage;
            this.toolStripButton_first.Name = "toolStripButton_first";
            resources.ApplyResources(this.toolStripButton_first, "toolStripButton_first");
            this.toolStripButton_first.Click += new System.EventHandler(this.toolStripButton_first_Click);
            // 
            // toolStripButton_prev
            // 
            this.toolStripButton_prev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_prev.Image = global::ReportManager.Properties.Resources.prevPage;
            resources.ApplyResources(this.toolStripButton_prev, "toolStripButton_prev");
            this.toolStripButton_prev.Name = "toolStripButton_prev";
            this.toolStripButton_prev.Click += new System.EventHandler(this.toolStripButton_prev_Click);
            // 
            // toolStripTextBox_current
            // 
            resources.ApplyResources(this.toolStripTextBox_current, "toolStripTextBox_current");
            this.toolStripTextBox_current.Name = "toolStripTextBox_current";
            this.toolStripTextBox_current.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTextBox_current.Height = 12;
            this.toolStripTextBox_current.Padding = new Padding(0, 6, 0, 6);
            this.toolStripTextBox_current.TextChanged += new System.EventHandler(this.toolStripTextBox_current_TextChanged);
            // 
            // toolStripLabel_sign
            // 
            this.toolStripLabel_sign.Name = "toolStripLabel_sign";
            resources.ApplyResources(this.toolStripLabel_sign, "toolStripLabel_sign");
            // 
            // toolStripLabel_totalpage
            // 
            this.toolStripLabel_totalpage.Name = "toolStripLabel_totalpage";
            resources.ApplyResources(this.toolStripLabel_totalpage, "toolStripLabel_totalpage");
            // 
            // toolStripButton_next
            // 
            this.toolStripButton_next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_next.Image = global::ReportManager.Properties.Resources.nextPage;
            resources.ApplyResources(this.toolStripButton_next, "toolStripButton_next");
            this.toolStripButton_next.Name = "toolStripButton_next";
            this.toolStripButton_next.Click += new System.EventHandler(this.toolStripButton_next_Click);
            // 
            // toolStripButton_last
            // 
            this.toolStripButton_last.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_last.Image = global::ReportManager.Properties.Resources.lastPage;
            resources.ApplyResources(this.toolStripButton_last, "toolStripButton_last");
            this.toolStripButton_last.Name = "toolStripButton_last";
            this.toolStripButton_last.Click += new System.EventHandler(this.toolStripButton_last_Click);
            // 
            // toolStripButton_stop
            // 
            this.toolStripButton_stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_stop.Image = global::ReportManager.Properties.Resources.stop;
            resources.ApplyResources(this.toolStripButton_stop, "toolStripButton_stop");
            this.toolStripButton_stop.Name = "toolStripButton_stop";
            this.toolStripButton_stop.Click += new System.EventHandler(this.toolStripButton_stop_Click);
            // 
            // toolStripButton_refresh
            // 
            this.toolStripButton_refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_refresh.Image = global::ReportManager.Properties.Resources.refresh;
            resources.ApplyResources(this.toolStripButton_refresh, "toolStripButton_refresh");
            this.toolStripButton_refresh.Name = "toolStripButton_refresh";
            this.toolStripButton_refresh.Click += new System.EventHandler(this.toolStripButton_refresh_Click);
            // 
            // toolStripButton_print
            // 
            this.toolStripButton_print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_print.Image = global::ReportManager.Properties.Resources.print;
            resources.ApplyResources(this.toolStripButton_print, "toolStripButton_print");
            this.toolStripButton_print.Name = "toolStripButton_print";
            this.toolStripButton_print.Click += new System.EventHandler(this.toolStripButton_print_Click);
            // 
            // toolStripButton_priview
            // 
            this.toolStripButton_priview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_priview.Image = global::ReportManager.Properties.Resources.preview;
            resources.ApplyResources(this.toolStripButton_priview, "toolStripButton_priview");
            this.toolStripButton_priview.Name = "toolStripButton_priview";
            this.toolStripButton_priview.Click += new System.EventHandler(this.toolStripButton_priview_Click);
            // 
            // toolStripButton_pageset
            // 
            this.toolStripButton_pageset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_pageset.Image = global::ReportManager.Properties.Resources.pageSet;
            resources.ApplyResources(this.toolStripButton_pageset, "toolStripButton_pageset");
            this.toolStripButton_pageset.Name = "toolStripButton_pageset";
            this.toolStripButton_pageset.Click += new System.EventHandler(this.toolStripButton_pageset_Click);
            // 
            // toolStripButton_export
            // 
            this.toolStripButton_export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.pDFToolStripMenuItem});
            this.toolStripButton_export.Image = global::ReportManager.Properties.Resources.save;
            resources.ApplyResources(this.toolStripButton_export, "toolStripButton_export");
            this.toolStripButton_export.Name = "toolStripButton_export";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            resources.ApplyResources(this.excelToolStripMenuItem, "excelToolStripMenuItem");
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            resources.ApplyResources(this.pDFToolStripMenuItem, "pDFToolStripMenuItem");
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // toolStripComboBox_zoom
            // 
            resources.ApplyResources(this.toolStripComboBox_zoom, "toolStripComboBox_zoom");
            this.toolStripComboBox_zoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox_zoom.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBox_zoom.Items"),
            resources.GetString("toolStripComboBox_zoom.Items1"),
            resources.GetString("toolStripComboBox_zoom.Items2"),
            resources.GetString("toolStripComboBox_zoom.Items3"),
            resources.GetString("toolStripComboBox_zoom.Items4"),
            resources.GetString("toolStripComboBox_zoom.Items5"),
            resources.GetString("toolStripComboBox_zoom.Items6"),
            resources.GetString("toolStripComboBox_zoom.Items7"),
            resources.GetString("toolStripComboBox_zoom.Items8")});
            this.toolStripComboBox_zoom.Margin = new System.Windows.Forms.Padding(6, 2, 0, 2);
            this.toolStripComboBox_zoom.Name = "toolStripComboBox_zoom";
            this.toolStripComboBox_zoom.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox_zoom_SelectedIndexChanged);
            // 
            // toolStripTextBox_surch
            // 
            resources.ApplyResources(this.toolStripTextBox_surch, "toolStripTextBox_surch");
            this.toolStripTextBox_surch.Name = "toolStripTextBox_surch";
            this.toolStripTextBox_surch.Padding = new Padding(8, 4, 0, 4);
            this.toolStripTextBox_surch.TextChanged += new System.EventHandler(this.toolStripTextBox_surch_TextChanged);
            // 
            // toolStripLabel_surch
            // 
            this.toolStripLabel_surch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripLabel_surch, "toolStripLabel_surch");
            this.toolStripLabel_surch.Image = global::ReportManager.Properties.Resources.find;
            this.toolStripLabel_surch.Name = "toolStripLabel_surch";
            this.toolStripLabel_surch.Click += new System.EventHandler(this.toolStripLabel_surch_Click);
            // 
            // toolStripLabel_next
            // 
            this.toolStripLabel_next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripLabel_next, "toolStripLabel_next");
            this.toolStripLabel_next.Image = global::ReportManager.Properties.Resources.findNext;
            this.toolStripLabel_next.Name = "toolStripLabel_next";
            this.toolStripLabel_next.Click += new System.EventHandler(this.toolStripLabel_next_Click);
            // 
            // FmReportManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip_report);
            this.Name = "FmReportManager";
            this.Load += new System.EventHandler(this.FmReportManagerN_Load);
            this.ClientSizeChanged += new System.EventHandler(this.FmReportManager_ClientSizeChanged);
            this.SizeChanged += new System.EventHandler(this.FmReportManager_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmReportManager_FormClosing);
            this.Controls.SetChildIndex(this.panel_bottom, 0);
            this.Controls.SetChildIndex(this.panel_right, 0);
            this.Controls.SetChildIndex(this.panel_left, 0);
            this.Controls.SetChildIndex(this._panelTitle, 0);
            this._panelTitle.ResumeLayout(false);
            this._panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).EndInit();
            this.toolStrip_report.ResumeLayout(false);
            this.toolStrip_report.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Starts with the toolbar disabled. It is enabled only once a report reports a page count
        /// (ResertToolBar) or a refresh ends (SetCtrlEnable).
        /// </summary>
        private void FmReportManagerN_Load(object sender, EventArgs e)
        {
            _Resource = new ResourceManager(this.GetType());
            _cultureInfo = CultureInfo.CurrentUICulture;

            // The tool strip sits at y 29. Viewers placed at y 58 in InitSingleRpt and
            // SetFormDefaultSize start below it.
            toolStrip_report.Location = new Point(4, 29);
            toolStrip_report.Cursor = Cursors.Default;
            toolStrip_report.Enabled = false;
            Cursor = Cursors.Default;
            SetLanguage(CultureInfo.CurrentUICulture.Name);
        }

        /// <summary>
        /// ApplyResources only sets the named properties of each top-level control. Nested controls
        /// and tool strip items are not reached, which is why SetLanguage walks the toolbar items
        /// itself.
        /// </summary>
        public void ChangeLanguage()
        {
            _cultureInfo = CultureInfo.CurrentUICulture;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FmReportManager));
            foreach (Control c in Controls)
            {
                resources.ApplyResources(c, c.Name);
            }
        }

        /// <summary>
        /// CultureInfo.GetCultureInfo throws CultureNotFoundException for an unknown name. Only the
        /// calling thread's UI culture changes.
        /// </summary>
        public void SetLanguage(string cultureInfo)
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(cultureInfo);
            ChangeLanguage();

            ComponentResourceManager resources = new ComponentResourceManager(typeof(FmReportManager));
            if (toolStrip_report != null)
            {
                foreach (ToolStripItem c in toolStrip_report.Items)
                {
                    resources.ApplyResources(c, c.Name);
                }

                // ApplyResources on the combo does not refill its Items, so entries 0 and 1 are
                // overwritten here. These indices match cases 0 and 1 of
                // toolStripComboBox_zoom_SelectedIndexChanged.
                toolStripComboBox_zoom.Items[0] = resources.GetString("IDS_PAGE_WIDTH", CultureInfo.CurrentUICulture);
                toolStripComboBox_zoom.Items[1] = resources.GetString("IDS_PAGE_WHOLE", CultureInfo.CurrentUICulture);
            }
            if (isSingleRpt == 0)
            {
                if (reportTree != null)
                    reportTree.TabText = resources.GetString("IDS_RPTTREE_TITLE", CultureInfo.CurrentUICulture);

                _labelTitleBar.Text = resources.GetString("IDS_RMPE_TITLE", CultureInfo.CurrentUICulture);
                this.Text = _labelTitleBar.Text;
            }
        }

        /// <summary>
        /// Handles custom messages sent to this form's handle, which viewers receive as
        /// parentHandle. Unknown messages fall through to the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case (int)PmReportManager.Msgs.MsgDblClickX: //显示报表view  
                    ShowReportViewers();
                    break;
                // WParam carries the final page count. ResertToolBar then rebuilds the navigation
                // state from it.
                case 10003: //WM_REFRESHREPORT 获取最终页数
                    ReportTotalPage = m.WParam.ToInt32();
                    ResertToolBar();
                    break;
                case 10004:
                    // Setting the text raises toolStripTextBox_current_TextChanged, which
                    // validates the number and moves the viewer to that page.
                    toolStripTextBox_current.Text = m.WParam.ToString();
                    break;
                case (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_END_REFRESH:
                    // In print layout, the worker's completed handler re-enables the controls and
                    // sends 5026, so this branch does nothing then.
                    if (!activeViewer.printDisplayMode)
                    {
                        SetCtrlEnable();
                        PmReportManager.SendMessage(this.mainFormHandle, 5026, 0, 0);
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;

            }
        }

        /// <summary>
        /// Only the embedded single-report viewer is resized here; docked viewers follow the dock
        /// panel. For example, an 800 by 600 form gives a viewer 791 by 537.
        /// </summary>
        private void FmReportManager_ClientSizeChanged(object sender, EventArgs e)
        {
            if (reportTree == null && activeViewer != null)
            {
                activeViewer.Width = this.Width - 9;
                activeViewer.Height = this.Height - 63;
            }

            if (toolStrip_report != null)
                toolStrip_report.Width = this.Width - 9;
        }

        /// <summary>
        /// Fills the primary screen's working area. With a 1920 by 1040 area, the single viewer
        /// becomes 1920 by 982, below the 58-pixel toolbar band.
        /// </summary>
        protected override void SetFormMaximumSize()
        {
            base.SetFormMaximumSize();
            if (reportTree == null && activeViewer != null)
            {
                activeViewer.Location = new System.Drawing.Point(0, 58);
                activeViewer.Width = Screen.PrimaryScreen.WorkingArea.Width;
                activeViewer.Height = Screen.PrimaryScreen.WorkingArea.Height - 58;
            }
            toolStrip_report.Width = Screen.PrimaryScreen.WorkingArea.Width;
        }

        protected override void SetFormDefaultSize()
        {
            base.SetFormDefaultSize();
            if (activeViewer != null)
                activeViewer.Location = new Point(4, 58);
            toolStrip_report.Width = this.Width - 9;
        }

        /// <summary>
        /// Cancels the close and hides the form, so viewers and dictionaries survive until the next
        /// Init call.
        /// </summary>
        private void FmReportManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// Does nothing when the report list is empty. Otherwise it disposes the old viewers,
        /// empties the dictionaries, creates one unshown viewer per report and fills the tree. Any
        /// exception, such as a duplicate report name, ends the setup part-way and shows a message
        /// box.
        /// </summary>
        public void InitPeReportManger()
        {
            toolStrip_report.Enabled = false;
            if (PEReportManager._reportList.m_list.Count > 0)
            {
                try
                {
                    if (reportViewers == null)
                    {
                        reportViewers = new Dictionary<Report, FmReportViewer>();
                    }
                    else
                    {
                        foreach (Report rpt in reportViewers.Keys)
                        {
                            if (!reportViewers[rpt].IsDisposed)
                            {
                                // The handler is detached before each Dispose and Close, so
                                // closing tabs does not run the activation logic against viewers
                                // that are being torn down.
                                _dockPanelDocument.ActiveDocumentChanged -= new EventHandler(_dockPanelDocument_ActiveDocumentChanged);
                                reportViewers[rpt].Dispose();
                                isCloseWnd = true;
                                reportViewers[rpt].Close();
                            }
                        }
                        // Clearing after the loop avoids changing the dictionary while its keys
                        // are being enumerated.
                        reportViewers.Clear();

                    }
                    if (reportNameList == null)
                    {
                        reportNameList = new Dictionary<string, byte>();
                    }
                    else
                    {
                        reportNameList.Clear();
                    }
                    if (reportDataTables == null)
                    {
                        reportDataTables = new Dictionary<byte, DataTable>();
                    }
                    else
                    {
                        reportDataTables.Clear();
                    }
                    // The tree is created only once and reused on later calls; only its items are
                    // added again.
                    if (reportTree == null)
                    {
                        reportTree = new FmReportsList(_dockPanelDocument);
                    }
                    this._dockPanelDocument.ActiveDocumentChanged += new EventHandler(_dockPanelDocument_ActiveDocumentChanged);
                    string[] items = new string[PEReportManager._reportList.m_list.Count];
                    for (int i = 0; i < PEReportManager._reportList.m_list.Count; i++)
                    {
                        Report data = PEReportManager._reportList.m_list[i];
                        string name = "";
                        // Builds the tab and node text, for example "Sales (#3)". This same text
                        // is the key of reportNameList.
                        name = data.Attr.inputAttr.name + " (#" + data.Attr.inputAttr.rptId.ToString()+")";
                        // Viewers are not shown here. ShowReportViewers shows one the first time
                        // its node is chosen, which it detects by the handle not being created
                        // yet.
                        FmReportViewer reportView = new FmReportViewer();
                        reportView.TabText = name;
                        // Dictionary.Add throws on a repeated name, and the catch below then
                        // reports it.
                        reportNameList.Add(name, data.Attr.inputAttr.rptId);
                        reportViewers.Add(data, reportView);
                        items[i] = name;
                    }
                    reportTree.AddItems(items);
                    reportTree.Show(_dockPanelDocument, DockState.DockLeft);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("InitPeReportManger" + e.Message);
                }
            }

        }

        /// <summary>
        /// Hides the tree and the dock panel and embeds a new viewer as a borderless child control
        /// below the toolbar. Call this before ShowSingleRpt, which uses activeViewer.
        /// </summary>
        public void InitSingleRpt()
        {
            if (reportTree != null)
            {
                reportTree.Visible = false;
                reportTree.Hide();
            }
            if (_dockPanelDocument != null)
            {
                _dockPanelDocument.Visible = false;
                _dockPanelDocument.Hide();
            }
            activeViewer = new FmReportViewer();
            activeViewer.TopLevel = false;
            activeViewer.FormBorderStyle = FormBorderStyle.None;
            activeViewer.Location = new Point(4, 58);
            activeViewer.Width = this.Width - 8;
            activeViewer.Height = this.Height - 62;

            this.Controls.Add(activeViewer);

            activeViewer.Show();
        }

        /// <summary>
        /// Takes the first report whose id equals rptID and returns false if none matches. It sets
        /// parentHandle, asks the host for data, names the data table, sets the title, disables the
        /// controls and then renders.
        /// </summary>
        public bool ShowSingleRpt(byte rptID)
        {
            for (int i = 0; i < PEReportManager._reportList.m_list.Count; i++)
            {
                if (rptID.Equals(PEReportManager._reportList.m_list[i].Attr.inputAttr.rptId))
                {
                    activeViewer.parentHandle = this.Handle;
                    SendRefreshMessage(PEReportManager._reportList.m_list[i].Attr.inputAttr);
                    currentData.TableName = Report.GetDataSetName(PEReportManager._reportList.m_list[i].Attr.inputAttr.dataSource, "en");
                    _labelTitleBar.Text = PEReportManager._reportList.m_list[i].Attr.inputAttr.name + " (#" + PEReportManager._reportList.m_list[i].Attr.inputAttr.rptId.ToString()+")";
                    this.Text = _labelTitleBar.Text;
                    currentRptValue = PEReportManager._reportList.m_list[i];
                    SetCtrlDisEnable();
                    RefreshRptThread();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Installs the message filter and locks the toolbar, dock panel and viewer with wait
        /// cursors. SetCtrlEnable, or the zero-page branches of ResertToolBar and RefreshRptThread,
        /// undo it.
        /// </summary>
        private void SetCtrlDisEnable()
        {
            Application.AddMessageFilter(this.umFilter);
            toolStrip_report.Enabled = false;
            _dockPanelDocument.Enabled = false;
            activeViewer.RptViewer.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            toolStrip_report.Cursor = Cursors.WaitCursor;
            _dockPanelDocument.Cursor = Cursors.WaitCursor;
            activeViewer.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Reverses SetCtrlDisEnable. It assumes activeViewer is set, because it touches
        /// activeViewer.RptViewer.
        /// </summary>
        private void SetCtrlEnable()
        {
            Application.RemoveMessageFilter(this.umFilter);
            toolStrip_report.Enabled = true;
            _dockPanelDocument.Enabled = true;
            activeViewer.RptViewer.Enabled = true;
            this.Cursor = Cursors.Default;
            toolStrip_report.Cursor = Cursors.Default;
            _dockPanelDocument.Cursor = Cursors.Default;
            activeViewer.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the navigation state from ReportTotalPage and the viewer's current page. For 5
        /// pages: on page 1, first and prev are off and next and last are on; on page 5 the
        /// reverse; on page 3 all are on. With 1 page all are off and the box is read-only.
        /// </summary>
        private void ResertToolBar()
        {
            try
            {
                if (ReportTotalPage > 0)
                {
                    toolStrip_report.Enabled = true;
                    toolStripLabel_totalpage.Text = ReportTotalPage.ToString();
                    // The viewer's saved currentPage is restored only when currentData has rows;
                    // otherwise the viewer keeps its own page.
                    if (currentData.Rows.Count > 0)
                    {
                        activeViewer.RptViewer.CurrentPage = activeViewer.currentPage;
                    }
                    if (activeViewer.RptViewer.CurrentPage > 0)
                    {
                        // Setting this text raises toolStripTextBox_current_TextChanged, which
                        // sets the same page again and stores it in activeViewer.currentPage.
                        this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
                        if (activeViewer.RptViewer.CurrentPage == 1)
                        {
                            this.toolStripButton_first.Enabled = false;
                            this.toolStripButton_prev.Enabled = false;
                            if (ReportTotalPage > 1)
                            {
                                this.toolStripButton_next.Enabled = true;
                                this.toolStripButton_last.Enabled = true;
                                this.toolStripTextBox_current.ReadOnly = false;
                            }
                            else
                            {
                                this.toolStripButton_next.Enabled = false;
                                this.toolStripButton_last.Enabled = false;
                                this.toolStripTextBox_current.ReadOnly = true;
                            }
                        }
                        else if (activeViewer.RptViewer.CurrentPage == ReportTotalPage)
                        {
                            this.toolStripButton_next.Enabled = false;
                            this.toolStripButton_last.Enabled = false;
                            if (ReportTotalPage > 1)
                            {
                                this.toolStripButton_first.Enabled = true;
                                this.toolStripButton_prev.Enabled = true;
                                this.toolStripTextBox_current.ReadOnly = false;
                            }
                            else
                            {
                                this.toolStripButton_first.Enabled = false;
                                this.toolStripButton_prev.Enabled = false;
                                this.toolStripTextBox_current.ReadOnly = true;
                            }
                        }
                        else
                        {
                            this.toolStripButton_first.Enabled = true;
                            this.toolStripButton_prev.Enabled = true;
                            this.toolStripButton_next.Enabled = true;
                            this.toolStripButton_last.Enabled = true;
                            this.toolStripTextBox_current.ReadOnly = false;
                        }
                        // Restores the zoom saved on the viewer. A change of index raises the zoom
                        // handler, which applies it. A value outside -1 to 8 throws and ends up in
                        // the catch below.
                        toolStripComboBox_zoom.SelectedIndex = activeViewer.zoomType;
                        // Setting this text raises toolStripTextBox_surch_TextChanged. Unless the
                        // viewer is in print layout, that enables search and disables find-next.
                        toolStripTextBox_surch.Text = activeViewer.surchText;
                        if (!activeViewer.surchText.Equals(""))
                        {
                            toolStripLabel_surch.Enabled = true;
                        }
                    }
                }
                else
                {
                    // A count of 0 means nothing to show. The filter is removed and the dock panel
                    // freed, but the viewer and toolbar stay disabled.
                    Application.RemoveMessageFilter(this.umFilter);

                    this._dockPanelDocument.Enabled = true;
                    activeViewer.RptViewer.Enabled = false;
                    this.toolStrip_report.Enabled = false;
                    this.Cursor = Cursors.Default;
                    this.toolStrip_report.Cursor = Cursors.Default;
                    this._dockPanelDocument.Cursor = Cursors.Default;
                    activeViewer.Cursor = Cursors.Default;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ResertToolBar" + e.Message);
            }
        }

        /// <summary>
        /// Copies the report's id and data-source fields into unmanaged memory and sends the
        /// pointer as WParam of message 10005. The buffer is freed as soon as the call returns, so
        /// the receiver must read it during the call.
        /// </summary>
        private void SendRefreshMessage(ReportInputAttr value)
        {
            try
            {
                if (mainFormHandle != System.IntPtr.Zero)
                {
                    ReportRefreshMessage rrm = new ReportRefreshMessage();
                    rrm.rptId = value.rptId;
                    rrm.dataSource = value.dataSource;
                    rrm.dataSourceId = value.dataSourceId;
                    IntPtr myptr = Marshal.AllocHGlobal(Marshal.SizeOf(rrm));
                    Marshal.StructureToPtr(rrm, myptr, true);
                    PmReportManager.SendMessage(mainFormHandle, 10005, myptr.ToInt64(), 0);
                    Marshal.FreeHGlobal(myptr);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("SendRefreshMessage" + e.Message);
            }
        }

        /// <summary>
        /// Keeps activeViewer, currentRptValue and the toolbar in step with the tab the user
        /// activates. The tree's own tab is ignored, and an unknown tab text throws
        /// KeyNotFoundException, which the catch reports.
        /// </summary>
        private void _dockPanelDocument_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // Consumes the one-shot flag set while InitPeReportManger closed old viewers.
            if (isCloseWnd)
            {
                isCloseWnd = false;
                return;
            }
            if (!refreshOwner)
            {
                try
                {
                    IDockContent content = _dockPanelDocument.ActiveDocument;
                    if (content != null)
                    {
                        Type t = content.GetType();
                        if (t.Name.Equals("FmReportsList"))
                        {
                            return;
                        }
                        else
                        {
                            // Highlights the matching tree node so the tree follows tab switches.
                            reportTree.SetCurrentNode(content.DockHandler.TabText);

                            byte rptID = reportNameList[content.DockHandler.TabText];

                            foreach (Report rpt in reportViewers.Keys)
                            {
                                // Stops at the first disposed viewer met in key order, whether or
                                // not it belongs to the activated report.
                                if (reportViewers[rpt].IsDisposed)
                                {
                                    return;
                                }
                                if (rpt.Attr.inputAttr.rptId == rptID)
                                {
                                    activeViewer = reportViewers[rpt];
                                    activeViewer.parentHandle = this.Handle;
                                    currentRptValue = rpt;
                                    // In print layout the count comes from the worker's PDF page
                                    // count, because GetTotalPages reflects the normal view.
                                    if (activeViewer.printDisplayMode)
                                    {
                                        ReportTotalPage = activeViewer.printTotalPage;
                                    }
                                    else
                                    {
                                        ReportTotalPage = activeViewer.RptViewer.LocalReport.GetTotalPages();
                                    }
                                    ResertToolBar();

                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("_dockPanelDocument_ActiveDocumentChanged" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs when the tree sends MsgDblClickX. An empty node name or an id of 0 does nothing. If
        /// the chosen report is already active and alive, nothing happens. A disposed viewer is
        /// recreated and rendered, an unshown one is shown and rendered, and a shown one is only
        /// activated.
        /// </summary>
        private void ShowReportViewers()
        {
            if (!reportTree.CurrentNodeName.Equals(""))
            {
                try
                {

                    byte rptID = reportNameList[reportTree.CurrentNodeName];

                    if (rptID > 0)
                    {
                        foreach (Report rpt in reportViewers.Keys)
                        {
                            if (rpt.Attr.inputAttr.rptId == rptID)
                            {
                                if (reportViewers[rpt].Equals(activeViewer) && !activeViewer.IsDisposed)
                                {
                                    return;
                                }
                                if (reportViewers[rpt].IsDisposed)
                                {
                                    reportViewers[rpt] = new FmReportViewer();
                                    reportViewers[rpt].TabText = reportTree.CurrentNodeName;
                                    activeViewer = reportViewers[rpt];
                                    activeViewer.parentHandle = this.Handle;
                                    SendRefreshMessage(rpt.Attr.inputAttr);
                                    currentData.TableName = Report.GetDataSetName(rpt.Attr.inputAttr.dataSource, "en");
                                    // refreshOwner stays true only while Show runs, so the
                                    // ActiveDocumentChanged raised by Show does not switch state a
                                    // second time.
                                    refreshOwner = true;
                                    activeViewer.Show(_dockPanelDocument);
                                    currentRptValue = rpt;
                                    refreshOwner = false;

                                    SetCtrlDisEnable();
                                    // The controls disabled just above are re-enabled later
                                    // through DefWndProc or the failure branch of
                                    // RefreshRptThread.
                                    RefreshRptThread();
                                    break;
                                }
                                else
                                {
                                    activeViewer = reportViewers[rpt];
                                    activeViewer.parentHandle = this.Handle;
                                    currentRptValue = rpt;
                                    // A created handle means this viewer has already rendered, so
                                    // it only needs activating and a fresh page count.
                                    if (activeViewer.IsHandleCreated)
                                    {
                                        activeViewer.Activate();
                                        ReportTotalPage = activeViewer.RptViewer.LocalReport.GetTotalPages();
                                        ResertToolBar();
                                        break;
                                    }
                                    else
                                    {
                                        SendRefreshMessage(rpt.Attr.inputAttr);
                                        currentData.TableName = Report.GetDataSetName(rpt.Attr.inputAttr.dataSource, "en");
                                        refreshOwner = true;
                                        activeViewer.Show(_dockPanelDocument);
                                        currentRptValue = rpt;
                                        refreshOwner = false;

                                        SetCtrlDisEnable();
                                        RefreshRptThread();
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("ShowReportViewers" + e.Message);
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread. It leaves print layout, sets appType to 0 and
        /// asks the viewer to render currentRptValue with currentData. On success the controls stay
        /// disabled until WM_REPORT_PROPERTIES_END_REFRESH reaches DefWndProc. On failure the
        /// filter is removed and the viewer and toolbar are left disabled.
        /// </summary>
        private void RefreshRptThread()
        {
            try
            {
                if (activeViewer.printDisplayMode)
                {
                    activeViewer.RptViewer.SetDisplayMode(DisplayMode.Normal);
                    activeViewer.printDisplayMode = false;
                }
                currentRptValue.appType = 0;
                if (activeViewer.ShowReport(currentRptValue, currentData))
                {
                    activeViewer.NeedInitToolbar = true;
                }
                else
                {
                    Application.RemoveMessageFilter(this.umFilter);

                    this._dockPanelDocument.Enabled = true;
                    activeViewer.RptViewer.Enabled = false;
                    this.toolStrip_report.Enabled = false;
                    this.Cursor = Cursors.Default;
                    this.toolStrip_report.Cursor = Cursors.Default;
                    this._dockPanelDocument.Cursor = Cursors.Default;
                    activeViewer.Cursor = Cursors.Default;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("RefreshRptThread" + e.Message);
            }
        }

        public void SetBackgroundColor(Color bkColor)
        {
        }

        public void SetCloseBtnImage(Image closeImage)
        {
            this._menuItemClose.Image = closeImage;
        }

        private void FmReportManager_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns an X offset in pixels inside the printable width, which is the page width minus
        /// both margins, in centimetres times DataConvert.CMTOPX. RIGHT and CENTER are clamped at
        /// 0; LEFT and any other value give 0. For a box 101 wide, CENTER subtracts 50, because
        /// boxWidth / 2 is integer division.
        /// </summary>
        private float GetLocationOfX(int align, PageSetup page, int boxWidth)
        {
            float returnValue = 0;
            switch (align)
            {
                case (int)Report.ALIGN.RIGHT://right                       
                    returnValue = (page.width - page.leftMargin - page.rightMargin) * DataConvert.CMTOPX - boxWidth;
                    returnValue = returnValue < 0 ? 0 : returnValue;
                    break;
                case (int)Report.ALIGN.CENTER://center
                    returnValue = (page.width - page.leftMargin - page.rightMargin) * DataConvert.CMTOPX / 2 - boxWidth / 2;
                    returnValue = returnValue < 0 ? 0 : returnValue;
                    break;
                case (int)Report.ALIGN.LEFT://left
                    returnValue = 0;
                    break;
                default:
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Lays out the report sections top to bottom. Header starts at 0. Title starts at 0 again,
        /// and table, chart and tail continue from the title's running offset; footer restarts at
        /// 2. Texts whose tbVisible is true keep their location and only push the offset past
        /// themselves.
        /// </summary>
        private void CalculateLocation(Report data)
        {
            int offsetHeight = 0;
            int lastHeight = 0;
            if (data.showHeader)
            {
                if (!data.Header.primary.tbVisible)
                {
                    // Only items whose tbVisible is false get a computed position; the else branch
                    // moves the offset past the item's current size.
                    data.Header.primary.location.X = (int)(GetLocationOfX(data.Header.primary.align, data.PageSetup, data.Header.primary.size.Width));
                    data.Header.primary.location.Y = offsetHeight;
                    lastHeight = data.Header.primary.location.Y;
                    offsetHeight = data.Header.primary.location.Y + data.Header.primary.size.Height;
                }
                else
                {
                    offsetHeight += data.Header.primary.size.Height;
                }

                for (int i = 0; i < data.Header.texts.Count; ++i)
                {

                    TextStyle tagText = (TextStyle)data.Header.texts[i];
                    if (!tagText.tbVisible)
                    {
                        tagText.location.X = (int)(GetLocationOfX(tagText.align, data.PageSetup, tagText.size.Width));
                        // position true stacks the text below, after a gap of space. false puts it
                        // on the row of the last stacked item. For example, a primary 30 high at Y
                        // 0, then a text with true, space 5 and height 20, lands at Y 35 and moves
                        // the offset to 55. A following false text 25 high also lands at Y 35, and
                        // the offset becomes 60.
                        if (tagText.position)//TRUE is down ,false is next
                        {
                            tagText.location.Y = offsetHeight + tagText.space;
                            offsetHeight = tagText.location.Y + tagText.size.Height;
                            lastHeight = tagText.location.Y;
                        }
                        else
                        {
                            tagText.location.Y = lastHeight;
                            offsetHeight = lastHeight + tagText.size.Height;
                        }
                    }
                    else
                    {
                        offsetHeight = tagText.location.Y + tagText.size.Height;
                    }

                }
            }
            offsetHeight = 0;
            lastHeight = 0;
            if (data.showTitle)
            {
                if (!data.Title.primary.tbVisible)
                {
                    data.Title.primary.location.X = (int)(GetLocationOfX(data.Title.primary.align, data.PageSetup, data.Title.primary.size.Width));
                    data.Title.primary.location.Y = offsetHeight;
                    // A title wider than the page is cut down to the printable width in pixels.
                    if (data.Title.primary.size.Width > data.PageSetup.width * 28.346)
                    {
                        data.Title.primary.size.Width = (int)((data.PageSetup.width - data.PageSetup.leftMargin - data.PageSetup.rightMargin)*DataConvert.CMTOPX );
                    }
                    offsetHeight = data.Title.primary.location.Y + data.Title.primary.size.Height;
                    lastHeight = data.Title.primary.location.Y;
                }
                else
                {
                    offsetHeight = data.Title.primary.location.Y + data.Title.primary.size.Height;
                }

                for (int i = 0; i < data.Title.texts.Count; ++i)
                {
                    TextStyle tagText = (TextStyle)data.Title.texts[i];
                    if (!tagText.tbVisible)
                    {
                        tagText.location.X = (int)(GetLocationOfX(tagText.align, data.PageSetup, tagText.size.Width));
                        if (tagText.position)//TRUE is down ,false is next
                        {
                            tagText.location.Y = offsetHeight + tagText.space;
                            offsetHeight = tagText.location.Y + tagText.size.Height;
                            lastHeight = tagText.location.Y;
                        }
                        else
                        {
                            tagText.location.Y = lastHeight;
                            offsetHeight = lastHeight + tagText.size.Height;
                        }
                    }
                    else
                    {
                        offsetHeight = tagText.location.Y + tagText.size.Height;
                    }
                }
            }
            if (data.showTable)
            {
                int tableWidth = 0;
                for (int i = 0; i < data.Table.columnsStyle.Count; ++i)
                {
                    TableColumnStyle tagColumn = (TableColumnStyle)data.Table.columnsStyle[i];
                    tableWidth += tagColumn.width;
                }
                // The literal 1 is matched against the Report.ALIGN cases in GetLocationOfX.
                // tableWidth is the sum of all column widths.
                data.Table.location.X = (int)(GetLocationOfX(1, data.PageSetup, tableWidth));
                if (data.Table.location.X < 0)
                {
                    data.Table.location.X = (int)(data.PageSetup.leftMargin*28.346);
                }
                data.Table.location.Y = offsetHeight + 2;
                // Reserves the header plus one data row, plus a 2-pixel gap, before the chart or
                // tail.
                offsetHeight += data.Table.headerHeight + data.Table.dataRowHeight + 2;
                lastHeight = offsetHeight;
            }
            if (data.showChart)
            {
                data.Chart.general.location.X = (int)(GetLocationOfX(1, data.PageSetup, data.Chart.general.chartWidth));
                data.Chart.general.location.Y = offsetHeight + 2;
                offsetHeight += data.Chart.general.chartHeight + 2;
                lastHeight = offsetHeight;
            }
            if (data.showTail)
            {
                if (!data.Tail.primary.tbVisible)
                {
                    data.Tail.primary.location.X = (int)(GetLocationOfX(data.Tail.primary.align, data.PageSetup, data.Tail.primary.size.Width));
                    data.Tail.primary.location.Y = offsetHeight + 2;
                    offsetHeight = data.Tail.primary.location.Y + data.Tail.primary.size.Height;
                    lastHeight = data.Tail.primary.location.Y;
                }
                else
                {
                    offsetHeight = data.Tail.primary.location.Y + data.Tail.primary.size.Height;
                }

                for (int i = 0; i < data.Tail.texts.Count; ++i)
                {
                    TextStyle tagText = (TextStyle)data.Tail.texts[i];
                    if (!tagText.tbVisible)
                    {
                        tagText.location.X = (int)(GetLocationOfX(tagText.align, data.PageSetup, tagText.size.Width));
                        if (tagText.position)//TRUE is down ,false is next
                        {
                            tagText.location.Y = offsetHeight + tagText.space;
                            offsetHeight = tagText.location.Y + tagText.size.Height;
                            lastHeight = tagText.location.Y;
                        }
                        else
                        {
                            tagText.location.Y = lastHeight;
                            offsetHeight = lastHeight + tagText.size.Height;
                        }
                    }
                    else
                    {
                        offsetHeight = tagText.location.Y + tagText.size.Height;
                    }
                }
            }

            // The footer is measured in its own band, so its offset restarts at 2 instead of
            // continuing from the body.
            offsetHeight = 2;
            lastHeight = 0;

            if (data.showFooter)
            {
                if (!data.Footer.primary.tbVisible)
                {
                    data.Footer.primary.location.X = (int)(GetLocationOfX(data.Footer.primary.align, data.PageSetup, data.Footer.primary.size.Width));
                    data.Footer.primary.location.Y = offsetHeight;
                    offsetHeight = data.Footer.primary.location.Y + data.Footer.primary.size.Height;
                    lastHeight = data.Footer.primary.location.Y;
                }
                else
                {
                    offsetHeight = data.Footer.primary.location.Y + data.Footer.primary.size.Height;
                }

                for (int i = 0; i < data.Footer.texts.Count; ++i)
                {
                    TextStyle tagText = (TextStyle)data.Footer.texts[i];
                    if (!tagText.tbVisible)
                    {
                        tagText.location.X = (int)(GetLocationOfX(tagText.align, data.PageSetup, tagText.size.Width));
                        if (tagText.position)//TRUE is down ,false is next
                        {
                            tagText.location.Y = offsetHeight + tagText.space;
                            offsetHeight = tagText.location.Y + tagText.size.Height;
                            lastHeight = tagText.location.Y;
                        }
                        else
                        {
                            tagText.location.Y = lastHeight;
                            offsetHeight = lastHeight + tagText.size.Height;
                        }
                    }
                    else
                    {
                        offsetHeight = tagText.location.Y + tagText.size.Height;
                    }
                }
            }

        }

        /// <summary>
        /// Sums the primary height and every text's height, adding space for texts with position
        /// true. It also counts same-row texts, which CalculateLocation overlaps. For example, a
        /// primary of 30 plus (true, 20, space 5) plus (false, 25) gives 80.
        /// </summary>
        private int GetTailHeight(ReportText data)
        {
            int height = 0;
            height += data.primary.size.Height;
            for (int i = 0; i < data.texts.Count; ++i)
            {
                TextStyle tagText = (TextStyle)data.texts[i];
                if (tagText.position)
                {
                    height += tagText.size.Height + tagText.space;
                }
                else
                {
                    height += tagText.size.Height;
                }
            }
            return height;
        }

        /// <summary>
        /// Estimates printed pages for the table alone and returns 0 when showTable is false.
        /// Header and footer heights come off the printable height. A table wider than the page
        /// multiplies the pages by the number of column strips. If rowsPerPage stays 0, the
        /// division below throws DivideByZeroException.
        /// </summary>
        private int GetPrintPages(Report data, int count)
        {
            int pageWidth = (int)((data.PageSetup.width - data.PageSetup.leftMargin - data.PageSetup.rightMargin) * DataConvert.CMTOPX);
            int pageHeight = (int)((data.PageSetup.height - data.PageSetup.topMargin - data.PageSetup.bottomMargin) * DataConvert.CMTOPX);
            int printPage = 0;
            if (data.showHeader)
            {
                pageHeight -= data.Header.height;
            }
            if (data.showFooter)
            {
                pageHeight -= data.Footer.height;
            }
            if (data.showTable)
            {
                int tableWidth = 0;
                for (int i = 0; i < data.Table.columnsStyle.Count; ++i)
                {
                    TableColumnStyle tagColumn = (TableColumnStyle)data.Table.columnsStyle[i];
                    tableWidth += tagColumn.width;
                }
                int columnTurns = 1;
                // Counts column strips. A width of 1500 on a 700-pixel page goes 800 and then 100,
                // which gives 3 strips.
                while (tableWidth - pageWidth > 0)
                {
                    columnTurns += 1;
                    tableWidth -= pageWidth;
                }
                int tailHeight = 0;

                if (data.showTail)
                {
                    tailHeight = GetTailHeight(data.Tail);
                }
                int rowsPerPage = 0;
                // rowsPerPage ends up as data rows per page. 650 usable after the header with
                // rows of 20 gives 32, because the loop stops once 20 or less remains.
                int validHeight = pageHeight - data.Table.headerHeight;
                while (validHeight > data.Table.dataRowHeight)
                {
                    rowsPerPage += 1;
                    validHeight -= data.Table.dataRowHeight;
                }
                // With 70 rows at 32 per page there are 2 full pages and 6 rows left over.
                int fullPages = count / rowsPerPage;
                printPage += fullPages;
                int remainingRows = count % rowsPerPage;
                // Starts the last-page height from Table.location.X plus the tail height, and adds
                // a header and the leftover rows only when any rows remain.
                int leftHeight = data.Table.location.X + tailHeight;
                if (remainingRows > 0)
                {
                    leftHeight += data.Table.headerHeight + data.Table.dataRowHeight * remainingRows;
                }
                validHeight = pageHeight;
                // Adds one page for each printable height the leftover takes, rounding up. A
                // leftover of 300 on a 700 height adds 1, so 70 rows give 3 pages before the strip
                // multiplier.
                while (leftHeight > 0)
                {
                    printPage += 1;
                    leftHeight -= validHeight;
                }
                printPage *= columnTurns;
            }
            return printPage;
        }

        /// <summary>
        /// Setting the text below raises TextChanged, which applies page 1 again and saves it to
        /// activeViewer.currentPage.
        /// </summary>
        private void toolStripButton_first_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                activeViewer.RptViewer.CurrentPage = 1;
                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();

                this.toolStripButton_next.Enabled = true;
                this.toolStripButton_last.Enabled = true;

                this.toolStripButton_first.Enabled = false;
                this.toolStripButton_prev.Enabled = false;

            }

        }

        private void toolStripButton_prev_Click(object sender, EventArgs e)
        {
            // The guard keeps the page from dropping below 1 even when the button was not disabled
            // in time.
            if (activeViewer != null && activeViewer.RptViewer.CurrentPage != 1)
            {
                activeViewer.RptViewer.CurrentPage -= 1;
                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();

                this.toolStripButton_next.Enabled = true;
                this.toolStripButton_last.Enabled = true;

                if (activeViewer.RptViewer.CurrentPage == 1)
                {
                    this.toolStripButton_first.Enabled = false;
                    this.toolStripButton_prev.Enabled = false;

                    this.toolStripButton_next.Enabled = true;
                    this.toolStripButton_last.Enabled = true;

                }
            }
        }

        /// <summary>
        /// Checks a typed page and moves there. Empty text is ignored. "0" or any non-digit
        /// character shows a message and restores the current page. A number outside 1 to
        /// ReportTotalPage is reset silently; "00" passes the first check, converts to 0 and is
        /// reset here. A valid page is also saved as activeViewer.currentPage for ResertToolBar.
        /// </summary>
        private void toolStripTextBox_current_TextChanged(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                string page = toolStripTextBox_current.Text;
                if (page.Trim() == string.Empty)
                {
                    return;
                }
                if (page.Length == 1 && page[0] == '0')
                {
                    MessageBox.Show("Page number must be a positive integer greater than zero!");
                    // Putting the current page back raises this handler again, and that pass
                    // succeeds.
                    toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
                    return;
                }
                for (int i = 0; i < page.Length; ++i)
                {
                    if (!char.IsNumber(page[i]))
                    {
                        MessageBox.Show("Page number must be a positive integer greater than zero!");
                        toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
                        return;
                    }
                }
                int currentPage = Convert.ToInt32(page);
                if (currentPage > 0 && currentPage < this.ReportTotalPage + 1)
                {
                    activeViewer.RptViewer.CurrentPage = currentPage;
                    activeViewer.currentPage = currentPage;
                    if (currentPage == 1)
                    {
                        this.toolStripButton_next.Enabled = true;
                        this.toolStripButton_last.Enabled = true;

                        this.toolStripButton_first.Enabled = false;
                        this.toolStripButton_prev.Enabled = false;
                    }
                    else if (currentPage == this.ReportTotalPage)
                    {
                        this.toolStripButton_next.Enabled = false;
                        this.toolStripButton_last.Enabled = false;

                        this.toolStripButton_first.Enabled = true;
                        this.toolStripButton_prev.Enabled = true;
                    }
                    else
                    {
                        this.toolStripButton_next.Enabled = true;
                        this.toolStripButton_last.Enabled = true;

                        this.toolStripButton_first.Enabled = true;
                        this.toolStripButton_prev.Enabled = true;
                    }
                }
                else
                {
                    toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
                }
            }
        }

        private void toolStripButton_next_Click(object sender, EventArgs e)
        {
            // Does nothing on the last page, so ReportTotalPage is never exceeded.
            if (activeViewer != null && activeViewer.RptViewer.CurrentPage != this.ReportTotalPage)
            {
                activeViewer.RptViewer.CurrentPage += 1;
                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();

                this.toolStripButton_first.Enabled = true;
                this.toolStripButton_prev.Enabled = true;

                if (activeViewer.RptViewer.CurrentPage == this.ReportTotalPage)
                {
                    this.toolStripButton_next.Enabled = false;
                    this.toolStripButton_last.Enabled = false;

                    this.toolStripButton_first.Enabled = true;
                    this.toolStripButton_prev.Enabled = true;

                }
            }
        }

        private void toolStripButton_last_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                // Relies on ReportTotalPage matching this viewer; it is refreshed whenever the
                // active viewer changes.
                activeViewer.RptViewer.CurrentPage = this.ReportTotalPage;
                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();

                this.toolStripButton_next.Enabled = false;
                this.toolStripButton_last.Enabled = false;

                this.toolStripButton_first.Enabled = true;
                this.toolStripButton_prev.Enabled = true;
            }
        }

        private void toolStripButton_stop_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                // Cancels rendering without waiting (timeout 0), then clears the view. The page
                // box then shows whatever page the cleared viewer reports.
                activeViewer.RptViewer.CancelRendering(0);
                activeViewer.RptViewer.Clear();

                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
            }
        }

        /// <summary>
        /// Asks the host for fresh data for currentRptValue, leaves print layout and re-renders
        /// from page 1. The controls disabled here are re-enabled through DefWndProc.
        /// </summary>
        private void toolStripButton_refresh_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                SetCtrlDisEnable();
                SendRefreshMessage(currentRptValue.Attr.inputAttr);
                if (activeViewer.printDisplayMode)
                {
                    activeViewer.RptViewer.SetDisplayMode(DisplayMode.Normal);
                    activeViewer.printDisplayMode = false;
                }
                activeViewer.NeedInitToolbar = true;

                activeViewer.RptViewer.RefreshReport();
                activeViewer.RptViewer.CurrentPage = 1;
                this.toolStripTextBox_current.Text = activeViewer.RptViewer.CurrentPage.ToString();
            }
        }

        private void toolStripButton_print_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                activeViewer.RptViewer.PrintDialog();
            }
        }

        /// <summary>
        /// Runs on the UI thread when the PDF page count is done. A count above 0 is saved on the
        /// active viewer for later tab switches. Every other viewer still in print layout goes back
        /// to Normal, so only the active one stays in print layout. Search is disabled because
        /// toolStripTextBox_surch_TextChanged ignores print layout.
        /// </summary>
        private void workThreadGetPrintPage_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoWork sets Result on every path, so this unboxing cast receives an int, 0 on
            // failure.
            ReportTotalPage = (int)e.Result;

            if (ReportTotalPage > 0)
            {
                activeViewer.printTotalPage = ReportTotalPage;
                ResertToolBar();
            }

            if (reportViewers != null)
            {
                foreach (Report rpt in reportViewers.Keys)
                {
                    if (reportViewers[rpt].printDisplayMode && !reportViewers[rpt].Equals(activeViewer))
                    {
                        reportViewers[rpt].printDisplayMode = false;
                        reportViewers[rpt].RptViewer.SetDisplayMode(DisplayMode.Normal);
                    }
                }
            }
            SetCtrlEnable();
            this.toolStripLabel_surch.Enabled = false;
            toolStripLabel_next.Enabled = false;
            PmReportManager.SendMessage(mainFormHandle, 5026, 0, 0);
        }

        /// <summary>
        /// Runs on the worker thread with the ReportViewer passed by the preview button. It renders
        /// the whole report to PDF and counts page objects in the output.
        /// </summary>
        private void workThreadGetPrintPage_DoWork(object sender, DoWorkEventArgs e)
        {
            ReportViewer rpv = e.Argument as ReportViewer;
            if (rpv == null)
            {
                e.Result = 0;
                return;
            }
            Warning[] warnings = null;
            string[] streamIds = null;
            string encoding = string.Empty;
            string mimeType = string.Empty;
            string extension = string.Empty;
            try
            {
                byte[] buffer = rpv.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streamIds, out warnings);

                // Matches "/Type /Page" followed by a character other than "s". "/Type /Page\n"
                // counts, but the "/Type /Pages" tree node does not.
                Regex r = new Regex(@"/Type\s*/Page[^s]");
                // Decodes the PDF bytes with Encoding.Default only so the regex can scan the ASCII
                // keywords; the text is not kept.
                string s = System.Text.Encoding.Default.GetString(buffer);
                MatchCollection m = r.Matches(s);
                e.Result = m.Count;
            }
            catch (Exception ex)
            {
                e.Result = 0;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Toggles print layout. Entering sets 100% zoom and starts the worker; the toolbar
        /// disabled by SetCtrlDisEnable stops a second click while it is busy. Leaving re-enables
        /// search, goes back to Normal and recounts pages with GetTotalPages.
        /// </summary>
        private void toolStripButton_priview_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                SetCtrlDisEnable();
                if (!activeViewer.printDisplayMode)
                {
                    activeViewer.NeedInitToolbar = true;
                    activeViewer.printDisplayMode = true;
                    activeViewer.RptViewer.SetDisplayMode(DisplayMode.PrintLayout);
                    activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                    activeViewer.RptViewer.ZoomPercent = 100;
                    workThreadGetPrintPage.RunWorkerAsync(activeViewer.RptViewer);
                }
                else
                {
                    this.toolStripLabel_surch.Enabled = true;
                    toolStripLabel_next.Enabled = true;
                    activeViewer.NeedInitToolbar = true;
                    activeViewer.printDisplayMode = false;
                    activeViewer.RptViewer.SetDisplayMode(DisplayMode.Normal);
                    ReportTotalPage = activeViewer.RptViewer.LocalReport.GetTotalPages();
                    ResertToolBar();
                }
            }

        }

        /// <summary>
        /// Shows the page setup dialog for the active report. On OK with data, it stores the new
        /// page setup, recomputes positions with CalculateLocation and re-renders. Without
        /// reportViewers (single mode) it edits currentRptValue directly.
        /// </summary>
        private void toolStripButton_pageset_Click(object sender, EventArgs e)
        {
            FmPageSetup pageSetup = new FmPageSetup(2);
            if (reportViewers != null)
                foreach (Report key in reportViewers.Keys)
                {
                    // Only the key whose viewer is the active one is edited, and it also becomes
                    // currentRptValue.
                    if (reportViewers[key].Equals(activeViewer))
                    {
                        pageSetup.SetData(key.PageSetup);
                        if (pageSetup.ShowDialog() == DialogResult.OK && pageSetup.GetData() != null)
                        {
                            key.PageSetup = pageSetup.GetData();
                            currentRptValue = key;
                            CalculateLocation(currentRptValue);
                            RefreshRptThread();
                        }
                    }
                }
            else
            {
                pageSetup.SetData(currentRptValue.PageSetup);
                if (pageSetup.ShowDialog() == DialogResult.OK && pageSetup.GetData() != null)
                {
                    currentRptValue.PageSetup = pageSetup.GetData();
                    CalculateLocation(currentRptValue);
                    RefreshRptThread();
                }
            }

        }

        /// <summary>
        /// Renders the whole report to Excel before asking for a file name, so cancelling the
        /// dialog discards the rendered bytes. FileMode.Create overwrites an existing file.
        /// </summary>
        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                Warning[] warnings = null;
                string[] streamids = null;
                string mimeType = string.Empty;
                string encoding = string.Empty;
                string extension = string.Empty;
                // Device info sets only a zero left margin; other Excel settings keep the renderer
                // defaults.
                string deviceInfo = "<DeviceInfo> <MarginLeft>0pt</MarginLeft></DeviceInfo>";
                try
                {
                    byte[] buffer = activeViewer.RptViewer.LocalReport.Render("Excel",
                                        deviceInfo, out mimeType, out encoding, out extension,
                                                    out streamids, out warnings);
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.AddExtension = true;
                    sfd.DefaultExt = ".xls";
                    sfd.Filter = "Excel|*.xls";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = sfd.FileName;
                        using (FileStream fs = new FileStream(fileName, FileMode.Create))
                        {
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                // Page size and margins come from currentRptValue in centimetres. ToString formats
                // the numbers with the invariant culture.
                string deviceInfo = "<DeviceInfo>" +
                    "  <PageWidth>" + currentRptValue.PageSetup.width.ToString(CultureInfo.InvariantCulture) + "cm</PageWidth>" +
                    "  <PageHeight>" + currentRptValue.PageSetup.height.ToString(CultureInfo.InvariantCulture) + "cm</PageHeight>" +
                    "  <MarginTop>" + currentRptValue.PageSetup.topMargin.ToString(CultureInfo.InvariantCulture) + "cm</MarginTop>" +
                    "  <MarginLeft>" + currentRptValue.PageSetup.leftMargin.ToString(CultureInfo.InvariantCulture) + "cm</MarginLeft>" +
                    "  <MarginRight>" + currentRptValue.PageSetup.rightMargin.ToString(CultureInfo.InvariantCulture) + "cm</MarginRight>" +
                    "  <MarginBottom>" + currentRptValue.PageSetup.bottomMargin.ToString(CultureInfo.InvariantCulture) + "cm</MarginBottom>" +
                    "</DeviceInfo>";

                Warning[] warnings = null;
                string[] streamids = null;
                string mimeType = string.Empty;
                string encoding = string.Empty;
                string extension = string.Empty;
                try
                {
                    // Rendering happens before the save dialog, as in the Excel export, and any
                    // render or write error is shown in a message box.
                    byte[] buffer = activeViewer.RptViewer.LocalReport.Render("PDF",
                                        deviceInfo, out mimeType, out encoding, out extension,
                                                    out streamids, out warnings);
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.AddExtension = true;
                    sfd.DefaultExt = ".pdf";
                    sfd.Filter = "FDF|*.pdf";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = sfd.FileName;
                        using (FileStream fs = new FileStream(fileName, FileMode.Create))
                        {
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }
        }

        /// <summary>
        /// Applies the chosen zoom and stores the index on the viewer so ResertToolBar can restore
        /// it after a tab switch. Index -1, meaning no selection, matches no case and leaves the
        /// zoom as it was.
        /// </summary>
        private void toolStripComboBox_zoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                int index = toolStripComboBox_zoom.SelectedIndex;
                activeViewer.zoomType = index;
                switch (index)
                {
                    case 0://pagewidth
                        activeViewer.RptViewer.ZoomMode = ZoomMode.PageWidth;
                        break;
                    case 1://whole page
                        activeViewer.RptViewer.ZoomMode = ZoomMode.FullPage;
                        break;
                    case 2://500
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 500;
                        break;
                    case 3://200
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 200;
                        break;
                    case 4://150
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 150;
                        break;
                    case 5://100
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 100;
                        break;
                    case 6://75
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 75;
                        break;
                    case 7://50
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 50;
                        break;
                    case 8://25
                        activeViewer.RptViewer.ZoomMode = ZoomMode.Percent;
                        activeViewer.RptViewer.ZoomPercent = 25;
                        break;
                }
            }

        }

        /// <summary>
        /// Stores non-empty text on the viewer as its search string, unless the viewer is in print
        /// layout. Clearing the box leaves the stored surchText as it was. Find-next is disabled
        /// until a new search runs.
        /// </summary>
        private void toolStripTextBox_surch_TextChanged(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                string surchString = toolStripTextBox_surch.Text;
                if (surchString != "" && !activeViewer.printDisplayMode)
                {
                    toolStripLabel_surch.Enabled = true;
                    toolStripLabel_next.Enabled = false;
                    activeViewer.surchText = surchString;
                }
            }
        }

        private void toolStripLabel_surch_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                string surchContent = toolStripTextBox_surch.Text;
                if (surchContent.Trim() == string.Empty)
                {
                    return;
                }
                // Searches the trimmed text from page 1 and then allows find-next.
                activeViewer.RptViewer.Find(surchContent.Trim(), 1);
                toolStripLabel_next.Enabled = true;
            }
        }

        private void toolStripLabel_next_Click(object sender, EventArgs e)
        {
            if (activeViewer != null)
            {
                string surchContent = toolStripTextBox_surch.Text;
                if (surchContent.Trim() == string.Empty)
                {
                    return;
                }

                // FindNext returns the page of the next match, or 0 when there is none; at 0,
                // find-next is disabled until a new search runs.
                int nextNum = activeViewer.RptViewer.FindNext();
                if (nextNum == 0)
                {
                    toolStripLabel_next.Enabled = false;

                }
            }
        }

    }
}
