/*
 * Hosts a report editor in a split window, with a preview viewer docked on the left and a property
 * editor on the right. A caller builds a report in one of three ways: from a saved XML template
 * (NewReport with a file path), from layout flag bits (NewReport with a layout), or from an
 * already filled public propertiesData (LoadReport). It then calls ShowReport. Column descriptions
 * come from an unmanaged memory block, and they are turned into placeholder data tables so the
 * layout can be previewed without real data. On each refresh, section positions are stacked
 * vertically, then the report and placeholder table go to the viewer. Custom window messages carry
 * refresh and rename events back to the main window handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.Globalization;
using ReportManager.Properties;


namespace ReportManager
{
    /// <summary>
    /// The form is hidden on close rather than destroyed, so one instance is reused. propertiesData
    /// must be assigned by NewReport or by the caller before SetLanguage, ChangeReportName,
    /// LoadReport or ShowReport run, because each of them dereferences it.
    /// </summary>
    class FmPmReportManager : Form
    {

        /// <summary>
        /// Resource manager for this form's type, created on Load.
        /// </summary>
        private ResourceManager _Resource;
        private CultureInfo _cultureInfo;
        /// <summary>
        /// Window handle that receives the WM_REPORT_MANAGER_* notifications sent from DefWndProc.
        /// </summary>
        public IntPtr mainFormHandle = new IntPtr();
        public System.Data.DataTable currentData = new System.Data.DataTable();
        /// <summary>
        /// The report being edited. It is replaced on every refresh with what the property editor
        /// returns, then written back to the editor with computed positions.
        /// </summary>
        public Report propertiesData = null;
        Report lastPropertiesData = new Report();
        /// <summary>
        /// Preview pane. It is embedded as a child control in Load, not shown as its own window.
        /// </summary>
        FmReportViewer rptViewer = new FmReportViewer();
        /// <summary>
        /// Placeholder rows handed to the viewer. Table builders fill it in NewReport and
        /// LoadReport. When the chart is visible, ReportRefresh replaces it with chart rows, and it
        /// becomes null if the data source is not Register.
        /// </summary>
        DataTable virtualTable = new DataTable();
        /// <summary>
        /// Property editor pane. It is the source of truth for report settings whenever
        /// ReportRefresh or SaveTemplateFile reads it back.
        /// </summary>
        FmReportProperties properties = new FmReportProperties();
        /// <summary>
        /// Name, id and data source of the current report. It is copied into propertiesData before
        /// each render, so the rendered report always carries the latest name.
        /// </summary>
        ReportInputAttr outAttr = new ReportInputAttr();
        public bool isActive = false;
        /// <summary>
        /// Runs property read-back and layout on a worker thread. Its two handlers are attached in
        /// the constructor.
        /// </summary>
        private BackgroundWorker propertiesDataWorker = new BackgroundWorker();

        /// <summary>
        /// Throws InvalidCastException unless parent is a PmReportManager, which is later used to
        /// check that report names are unique.
        /// </summary>
        public FmPmReportManager(Object parent)
        {
            InitializeComponent();
            _parentObject = (PmReportManager)parent;
            Icon = Resources.report;
            ShowInTaskbar = false;
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the form paint
            // through an off-screen buffer, which reduces flicker while the panes redraw.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            propertiesDataWorker.DoWork += new DoWorkEventHandler(propertiesDataWorker_DoWork);
            propertiesDataWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(propertiesDataWorker_RunWorkerCompleted);
            // Keeps the property pane at a fixed width when the form is resized; only the preview
            // pane grows or shrinks.
            _splitContainerManager.FixedPanel = FixedPanel.Panel2;
        }

        /// <summary>
        /// Embeds both child forms. WinForms refuses to add a top-level form as a child control, so
        /// TopLevel must be cleared before each Controls.Add.
        /// </summary>
        private void FmPmReportManager_Load(object sender, EventArgs e)
        {
            _Resource = new ResourceManager(GetType());
            _cultureInfo = CultureInfo.CurrentUICulture;
            rptViewer.TopLevel = false;
            rptViewer.FormBorderStyle = FormBorderStyle.None;
            rptViewer.Dock = DockStyle.Fill;
            _splitContainerManager.Panel1.Controls.Add(rptViewer);
            properties.TopLevel = false;
            properties.FormBorderStyle = FormBorderStyle.None;
            properties.Dock = DockStyle.Fill;
            _splitContainerManager.Panel2.Controls.Add(properties);
        }

        /// <summary>
        /// Switches the UI culture of the calling thread, so later resource lookups on this thread
        /// use it. The editor then reloads its texts and the title is rebuilt. An unknown culture
        /// name makes GetCultureInfo throw before anything changes, and a null propertiesData
        /// throws after the culture has already switched.
        /// </summary>
        public void SetLanguage(string cultureInfo)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(cultureInfo);
            properties.ChangeLanguage();
            this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
            propertiesData.language = cultureInfo;
        }
        
        public void SetFormSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Handles the custom report messages that reach the default window procedure. Every other
        /// message goes to the base implementation, so normal window behaviour is unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Rebuilds and renders the preview, then tells the main window a refresh happened.
                case (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_REFRESH:
                    ReportRefresh();
                    PmReportManager.SendMessage(mainFormHandle, PmReportManager.WM_REPORT_MANAGER_REFRESH, 0, 0);
                    break;

                // Validates a name typed in the property editor. On any rejection the editor is
                // reset to the previous name, so the editor and outAttr never disagree.
                case (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_RENAME:
                    string newName = properties.GetRptName();
                    if (newName.Length > 256)
                    {
                        properties.ChangeRptName(outAttr.name);
                        MessageBox.Show("Report name length shall not be greater than 256!");
                        break;
                    }
                    // CheckName returns -1 when another report already uses the name. The current
                    // report's id is passed so that it does not collide with itself.
                    int result = _parentObject.CheckName(outAttr.rptId, newName);
                    if (result == -1)
                    {
                        properties.ChangeRptName(outAttr.name);
                        MessageBox.Show("Report name must be unique!");
                        break;
                    }
                    else
                    {
                        outAttr.name = newName;
                        propertiesData.Attr.inputAttr = outAttr;
                        this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
                        IntPtr namePtr;
                        // The new name is copied into an unmanaged UTF-16 buffer whose address
                        // travels as the message's lParam. The buffer is freed as soon as
                        // SendMessage returns, so the receiver can only read it during that call.
                        namePtr = Marshal.StringToHGlobalUni(newName);
                        PmReportManager.SendMessage(mainFormHandle, PmReportManager.WM_REPORT_MANAGER_RENAME, new IntPtr(outAttr.rptId), (long)namePtr);
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(namePtr);
                    }
                    break;
                // Sent once the viewer finishes rendering. It undoes the disabled state set in
                // ReportRefresh and forwards the end of the refresh to the main window.
                case (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_END_REFRESH:
                    this.SetCtrlEnable();
                    PmReportManager.SendMessage(mainFormHandle, PmReportManager.WM_REPORT_MANAGER_END_REFRESH, 0, 0);
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private void FmReportManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding instead keeps the form, its child panes and its
            // report alive for the next ShowReport.
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// Shows a wait cursor and disables both panes while the viewer renders. SetCtrlEnable
        /// reverses it when WM_REPORT_PROPERTIES_END_REFRESH arrives.
        /// </summary>
        private void SetCtrlDisEnable()
        {
            this.Cursor = Cursors.WaitCursor;
            properties.Cursor = Cursors.WaitCursor;
            rptViewer.Cursor = Cursors.WaitCursor;
            if (properties != null)
            {
                properties.Enabled = false;
            }
            if (rptViewer != null)
            {
                rptViewer.Enabled = false;
            }
        }

        /// <summary>
        /// Reverses SetCtrlDisEnable, re-enabling both panes and restoring the default cursors.
        /// </summary>
        private void SetCtrlEnable()
        {
            if (properties != null)
            {
                properties.Enabled = true;
            }
            if (rptViewer != null)
            {
                rptViewer.Enabled = true;
            }
            this.Cursor = Cursors.Default;
            properties.Cursor = Cursors.Default;
            rptViewer.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Creates a report from a saved template plus the column block at columnsAttr. It returns
        /// false if the file is missing, the data source yields no columns, or column parsing
        /// reports an error. In those failure cases after the file is read, propertiesData still
        /// holds the loaded template.
        /// </summary>
        public bool NewReport(ReportInputAttr inputAttr, string tmpFilePath, IntPtr columnsAttr)
        {
            propertiesData = ReadRDFromTmpFile(tmpFilePath);
            if (propertiesData == null) return false;
            int errCode = 0;
            Dictionary<object, int> dataItems = GetDataSets(inputAttr.dataSource, columnsAttr, propertiesData.Chart.visible, ref errCode);
            if (propertiesData != null && dataItems.Count > 0 && errCode == 0)
            {
                propertiesData.Attr.columnsAttr = dataItems;
                propertiesData.Attr.inputAttr = inputAttr;
                outAttr = inputAttr;
                this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
                // The columns are the new report's own: the template's column styles give way to
                // the ones created for them.
                propertiesData.Table.columnsStyle.Clear();
                // create is true here, so one column style is added per column to the list that
                // was just cleared.
                if (propertiesData.Table.showTable) virtualTable = CreateVirtualDataForTable(true, inputAttr.dataSource, dataItems, propertiesData.Table.columnsStyle);
                // The editor receives the column set before the report data, so the data's column
                // references can be resolved against it.
                properties.SetColumn(propertiesData.Attr);
                properties.SetData(propertiesData);
                properties.RefreshPropertyGrid();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a report from layout flag bits rather than a file. It uses the same column
        /// parsing and success test as the template overload, but it does not clear the existing
        /// column styles.
        /// </summary>
        public bool NewReport(ReportInputAttr inputAttr, IntPtr columnsAttr)
        {
            propertiesData = GetDefaultTemplate(inputAttr.layout);
            int errCode = 0;
            Dictionary<object, int> dataItems = GetDataSets(inputAttr.dataSource, columnsAttr, propertiesData.Chart.visible, ref errCode);
            if (dataItems.Count > 0 && errCode == 0)
            {
                propertiesData.Attr.columnsAttr = dataItems;
                propertiesData.Attr.inputAttr = inputAttr;
                outAttr = inputAttr;
                this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
                if (propertiesData.Table.showTable) virtualTable = CreateVirtualDataForTable(true, inputAttr.dataSource, dataItems, propertiesData.Table.columnsStyle);
                properties.SetColumn(propertiesData.Attr);
                properties.SetData(propertiesData);
                properties.RefreshPropertyGrid();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reopens a report whose propertiesData the caller already assigned. It passes create as
        /// false, so the column styles saved with the report are kept and no new ones are added.
        /// </summary>
        public void LoadReport()
        {
            outAttr = propertiesData.Attr.inputAttr;
            this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
            if (propertiesData.Table.showTable)
            {
                virtualTable = CreateVirtualDataForTable(false, propertiesData.Attr.inputAttr.dataSource, propertiesData.Attr.columnsAttr, propertiesData.Table.columnsStyle);
            }
            properties.SetColumn(propertiesData.Attr);
            properties.SetData(propertiesData);
            properties.RefreshPropertyGrid();
        }

        /// <summary>
        /// The viewer receives this form's handle before the first refresh, and the refresh renders
        /// the initial preview.
        /// </summary>
        public void ShowReport()
        {
            rptViewer.parentHandle = this.Handle;
            rptViewer.Show();
            properties.Show();
            ReportRefresh();
        }

        /// <summary>
        /// Renames the report from outside the editor. Unlike the rename message, no length or
        /// uniqueness check is made here.
        /// </summary>
        public void ChangeReportName(string newName)
        {
            outAttr.name = newName;
            propertiesData.Attr.inputAttr = outAttr;
            this.Text = outAttr.name + " (#" + outAttr.rptId.ToString() + ")";
            properties.ChangeRptName(newName);
        }

        /// <summary>
        /// Runs after the background layout finishes. A null result means the editor reported an
        /// error, and nothing changes.
        /// </summary>
        void propertiesDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result == null) return;
                propertiesData = (Report)e.Result;
                if (propertiesData.Chart.visible)
                {
                    virtualTable = CreateVirtualDataForChart(propertiesData.Attr.inputAttr.dataSource, propertiesData.Attr.columnsAttr);
                }
                if (virtualTable != null)
                {
                    // appType is set to 1 before every hand-off to the viewer, both here and in
                    // ReportRefresh.
                    propertiesData.appType = 1;
                    rptViewer.ShowReport(propertiesData, virtualTable);
                }
                propertiesData.Attr.inputAttr = outAttr;
                properties.SetData(propertiesData);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("propertiesDataWorker_DoWork catch error:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The FmReportProperties instance is passed as the worker
        /// argument. The static haveError flag is reset here so that the next read starts clean.
        /// </summary>
        void propertiesDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                FmReportProperties property;
                property = (FmReportProperties)e.Argument;
                Report tmpPropertiesData = property.GetData();
                if (FmReportProperties.haveError)
                {
                    FmReportProperties.haveError = false;
                    e.Result = null;
                    return;
                }
                CalculateLocation(tmpPropertiesData);
                e.Result = tmpPropertiesData;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("propertiesDataWorker_DoWork catch error:" + ex.Message);
            }
        }

        /// <summary>
        /// Reads the current settings back from the editor, lays them out, and renders them. The
        /// viewer is only called when there is placeholder data. Otherwise the panes stay enabled
        /// and no end-of-refresh message is expected.
        /// </summary>
        private void ReportRefresh()
        {
            try
            {
                propertiesData = properties.GetData();
                // With every section hidden there is nothing to lay out or preview, so the refresh
                // stops early.
                if (!propertiesData.Header.visible && !propertiesData.Footer.visible
                    && !propertiesData.Title.visible && !propertiesData.Tail.visible
                    && !propertiesData.Table.showTable && !propertiesData.Chart.visible)
                {
                    return;
                }
                // haveError is static and stays set until it is cleared. Without this reset, every
                // later refresh would be skipped.
                if (FmReportProperties.haveError)
                {
                    FmReportProperties.haveError = false;
                    return;
                }
                propertiesData.Attr.inputAttr = outAttr;
                // Layout has to run before rendering, because the viewer uses the positions this
                // computes.
                CalculateLocation(propertiesData);
                if (propertiesData.Chart.visible)
                {
                    // Chart previews are regenerated on every refresh, so changes to axis marks or
                    // intervals show at once. When the chart is hidden, the table data from
                    // NewReport or LoadReport is reused.
                    virtualTable = CreateVirtualDataForChart(propertiesData.Attr.inputAttr.dataSource, propertiesData.Attr.columnsAttr);
                }
                if (virtualTable != null)
                {
                    SetCtrlDisEnable();
                    propertiesData.appType = 1;
                    rptViewer.ShowReport(propertiesData, virtualTable);
                }
                // Writes the computed positions, and any added y-axis series, back into the
                // editor.
                properties.SetData(propertiesData);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("FmReportManager.ReportRefresh Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds an empty report whose sections are switched on by bits in layout. Each flag is
        /// tested on its own, so any mix is allowed. For example, a value with only the TITLE and
        /// TABLE bits set gives a report with a captioned title and a table at the origin.
        /// </summary>
        private Report GetDefaultTemplate(byte layout)
        {
            Report reportData = new Report();
            if ((layout & Report.TAIL) == Report.TAIL)
            {
                reportData.showTail = true;
                reportData.Tail.visible = true;
                reportData.Tail.primary.caption = "Tail";
            }
            if ((layout & Report.TITLE) == Report.TITLE)
            {
                reportData.showTitle = true;
                reportData.Title.visible = true;
                reportData.Title.primary.caption = "Title";
            }
            if ((layout & Report.HEADER_FOOTER) == Report.HEADER_FOOTER)
            {
                reportData.showHeader = true;
                reportData.showFooter = true;
                reportData.Header.visible = true;
                reportData.Footer.visible = true;
                reportData.Header.primary.caption = "Header";
                reportData.Footer.primary.caption = "Footer";
            }
            if ((layout & Report.CHART) == Report.CHART)
            {
                reportData.showChart = true;
                reportData.Chart.visible = true;
                // The chart starts at (2, 2) with a 400 x 300 plot and a y-axis maximum of 100.
                reportData.Chart.general.location = new Point(2, 2);
                reportData.Chart.general.chartWidth = 400;
                reportData.Chart.general.chartHeight = 300;
                reportData.Chart.yAxis.maxMark = 100;
            }
            if ((layout & Report.TABLE) == Report.TABLE)
            {
                reportData.showTable = true;
                reportData.Table.showTable = true;
                reportData.Table.location = new Point(0, 0);
            }

            return reportData;
        }

        /// <summary>
        /// Parses the Register/Coil column block. It is an int32 count, then for each column an
        /// int32 character count, that many UTF-16 characters, and fixed attribute fields. The
        /// columns are added to DataItems keyed by ColumnAttr, with their index as the value. It
        /// returns -1 for a count of zero or less, or when no real columns were added.
        /// </summary>
        private int ReadColumnsData(IntPtr basePtr, Dictionary<object, int> DataItems, bool isChart)
        {
            try
            {
                IntPtr ptr = basePtr;
                int iPos = 0;
                int nItems = System.Runtime.InteropServices.Marshal.ReadInt32(ptr, iPos);
                if (nItems > 0)
                {
                    // Worked offsets: the count sits at byte 0, the first name length at byte 4
                    // and the name at byte 8. A two-character name uses bytes 8 to 11, so that
                    // column's dataType byte is at offset 12.
                    iPos += Marshal.SizeOf(nItems);
                }
                else
                {
                    return -1;
                }
                for (int j = 0; j < nItems; j++)
                {
                    int nLen = Marshal.ReadInt32(ptr, iPos);
                    if (nLen > 0)
                    {
                        iPos += Marshal.SizeOf(nLen);
                        ColumnAttr columnAttr = new ColumnAttr();
                        columnAttr.name = Marshal.PtrToStringUni(IntPtr.Add(ptr, iPos), nLen);
                        columnAttr.name.Replace(' ', '_');
                        // Names are UTF-16, so the offset advances by two bytes per character.
                        iPos += (nLen * 2);
                        columnAttr.dataType = Marshal.ReadByte(ptr, iPos);
                        iPos++;
                        columnAttr.strLen = Marshal.ReadByte(ptr, iPos);
                        // Each attribute field advances the offset by the marshalled size of its
                        // own field type.
                        iPos += Marshal.SizeOf(columnAttr.strLen);
                        columnAttr.displayType = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.displayType);
                        columnAttr.nDigit = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.nDigit);
                        columnAttr.nFracDigit = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.nFracDigit);
                        columnAttr.scaling = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.scaling);
                        // gain and offset are each rebuilt from four raw bytes with BitConverter,
                        // so they are read in the machine's byte order.
                        byte[] floatBytes = new byte[4];
                        floatBytes[0] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[1] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[2] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[3] = Marshal.ReadByte(ptr, iPos++);
                        columnAttr.gain = BitConverter.ToSingle(floatBytes, 0);
                        floatBytes[0] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[1] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[2] = Marshal.ReadByte(ptr, iPos++);
                        floatBytes[3] = Marshal.ReadByte(ptr, iPos++);
                        columnAttr.offset = BitConverter.ToSingle(floatBytes, 0);
                        columnAttr.rangeCheck = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.rangeCheck);
                        columnAttr.iTextTable = Marshal.ReadByte(ptr, iPos);
                        iPos += Marshal.SizeOf(columnAttr.iTextTable);
                        // Both string-number bounds are read as signed 16-bit values and then
                        // converted to unsigned. Convert.ToUInt16 throws OverflowException on a
                        // negative value, which the catch below turns into a message box.
                        columnAttr.firstStrNo = Convert.ToUInt16(Marshal.ReadInt16(ptr, iPos));
                        iPos += Marshal.SizeOf(columnAttr.firstStrNo);
                        columnAttr.lastStrNo = Convert.ToUInt16(Marshal.ReadInt16(ptr, iPos));
                        iPos += Marshal.SizeOf(columnAttr.lastStrNo);
                        DataItems.Add(columnAttr, j);
                    }
                }
                // In chart mode, GetDataSets has already added the x and y axis columns. A
                // dictionary holding only those two means the block contributed nothing.
                int fixedColumnCount = 0;
                if (isChart)
                {
                    fixedColumnCount = 2;
                }
                else
                {
                    fixedColumnCount = 0;
                }
                if (DataItems.Count == fixedColumnCount)
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // After an exception, 0 is returned, so callers see success with whatever columns
                // were parsed before the failure.
                System.Windows.Forms.MessageBox.Show("ReadColumnsData Error:" + ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Turns the unmanaged column block into a column dictionary for the given data source. Any
        /// failure is signalled by setting errorCode to -1. Data sources that match no case return
        /// an empty dictionary, which NewReport treats as failure.
        /// </summary>
        private Dictionary<object, int> GetDataSets(int dataType, IntPtr basePtr, bool chart, ref int errorCode)
        {
            Dictionary<object, int> DataItems = new Dictionary<object, int>();
            int ptrIncr = 0;
            switch (dataType)
            {
                // Controller blocks hold exactly six length-prefixed UTF-16 names, with no count
                // header. Fewer than six valid names sets the error code. A repeated name makes
                // Dictionary.Add throw, and that exception is not caught here.
                case (int)PmReportManager.ParameterDataSources.Controller:
                    for (int j = 0; j < 6; j++)
                    {
                        int nLen = Marshal.ReadInt32(basePtr, ptrIncr);
                        if (nLen > 0)
                        {
                            ptrIncr += Marshal.SizeOf(nLen);
                            string name = Marshal.PtrToStringUni(IntPtr.Add(basePtr, ptrIncr), nLen);
                            name.Replace(" ", "");
                            ptrIncr += (nLen * 2);
                            DataItems.Add(name, j);
                        }
                    }
                    if (DataItems.Count != 6)
                    {
                        errorCode = -1;
                    }
                    break;
                // Watchdog blocks hold exactly two length-prefixed names, in the same layout as
                // Controller.
                case (int)PmReportManager.ParameterDataSources.Watchdog:
                    for (int j = 0; j < 2; j++)
                    {
                        int nLen = Marshal.ReadInt32(basePtr, ptrIncr);
                        if (nLen > 0)
                        {
                            ptrIncr += Marshal.SizeOf(nLen);
                            // UTF-16, which keeps the two-bytes-per-character step below consistent.
                            string name = System.Runtime.InteropServices.Marshal.PtrToStringUni(IntPtr.Add(basePtr, ptrIncr), nLen);
                            name.Replace(' ', '_');
                            ptrIncr += (nLen * 2);
                            DataItems.Add(name, j);
                        }
                    }
                    if (DataItems.Count != 2)
                    {
                        errorCode = -1;
                    }
                    break;
                case (int)PmReportManager.ParameterDataSources.Register:
                case (int)PmReportManager.ParameterDataSources.Coil:
                    // For charts, two axis pseudo-columns with index -1 are added before the real
                    // columns, so they come first in the dictionary. CreateVirtualDataForChart
                    // later writes the axis values into them by name.
                    if (chart)
                    {
                        ColumnAttr xAxisColumn = new ColumnAttr();
                        xAxisColumn.name = Report.xAxis;
                        xAxisColumn.dataType = 0;
                        xAxisColumn.displayType = 0;
                        ColumnAttr yAxisColumn = new ColumnAttr();
                        yAxisColumn.name = Report.yAxis;
                        yAxisColumn.dataType = 0;
                        yAxisColumn.displayType = 0;
                        DataItems.Add(xAxisColumn, -1);
                        DataItems.Add(yAxisColumn, -1);
                    }                        
                    errorCode = ReadColumnsData(basePtr, DataItems, chart);
                    break;
            }
            return DataItems;
        }

        /// <summary>
        /// Builds a 16-row placeholder table for previewing the report table, with every column
        /// typed as string. When create is true it also appends one column style per column to
        /// columnsStyle, whose ID is the column's index in the dictionary.
        /// </summary>
        private DataTable CreateVirtualDataForTable(bool create, byte dataType, Dictionary<object, int> columns, ArrayList columnsStyle)
        {
            DataTable data = new DataTable();
            switch (dataType)
            {
                // Controller keys are plain names. Only the first column's style gets an explicit
                // width of 100 and the date and time formats set to 0.
                case (int)PmReportManager.ParameterDataSources.Controller:
                    data.TableName = Report.GetDataSetName(dataType, "en");
                    int i = 0;                    
                    foreach (object column in columns.Keys)
                    {
                        data.Columns.Add((string)column, typeof(string));
                        if (create)
                        {
                            if (i == 0)
                            {
                                TableColumnStyle Style = new TableColumnStyle();
                                Style.dateFormat = 0;
                                Style.timeFormat = 0;
                                Style.width = 100;
                                Style.ID = (int)columns[column];
                                Style.headerText = (string)column;
                                columnsStyle.Add(Style);
                            }
                            else
                            {
                                TableColumnStyle Style = new TableColumnStyle();
                                Style.ID = (int)columns[column];
                                Style.headerText = (string)column;
                                columnsStyle.Add(Style);
                            }
                        }
                        i++;
                    }
                    for (i = 0; i < 16; i++)
                    {
                        data.NewRow();
                        // Each row supplies six values, which matches the six columns GetDataSets
                        // requires for Controller.
                        data.Rows.Add(new object[] { "2010/12/31 23:59:59", "99", "1", "AAAAAA", "AAA", "A..." });
                    }                   
                    break;
                case (int)PmReportManager.ParameterDataSources.Watchdog:
                    data.TableName = Report.GetDataSetName(dataType, "en");
                    i = 0;
                    // Watchdog columns follow the Controller pattern, but each row supplies two
                    // values to match its two columns.
                    foreach (string column in columns.Keys)
                    {
                        data.Columns.Add(column, typeof(string));
                        if (create)
                        {
                            if (i == 0)
                            {
                                TableColumnStyle Style = new TableColumnStyle();
                                Style.dateFormat = 0;
                                Style.timeFormat = 0;
                                Style.width = 100;
                                Style.ID = (int)columns[column];
                                Style.headerText = column.ToString();
                                columnsStyle.Add(Style);
                            }
                            else
                            {
                                TableColumnStyle Style = new TableColumnStyle();
                                Style.ID = (int)columns[column];
                                Style.headerText = column.ToString();
                                columnsStyle.Add(Style);
                            }
                        }
                        i++;
                    }
                    for (i = 0; i < 16; i++)
                    {
                        data.NewRow();
                        data.Rows.Add(new object[] { "2010/12/31 23:59:59", "A..." });
                    }
                    break;
                // Register and Coil keys are ColumnAttr objects. Each cell gets sample text sized
                // from that column's digit settings. The same value repeats down all 16 rows,
                // because it depends only on the column.
                case (int)PmReportManager.ParameterDataSources.Register:
                case (int)PmReportManager.ParameterDataSources.Coil:
                    data.TableName = Report.GetDataSetName(dataType, "en");
                    foreach (object column in columns.Keys)
                    {
                        ColumnAttr attr = (ColumnAttr)column;
                        data.Columns.Add(attr.name, typeof(string));
                        if (create)
                        {
                            TableColumnStyle Style = new TableColumnStyle();
                            Style.ID = (int)columns[column];
                            Style.headerText = attr.name;
                            columnsStyle.Add(Style);
                        }
                    }
                    for (i = 0; i < 16; i++)
                    {
                        DataRow row = data.NewRow();
                        int j = 0;
                        foreach (object column in columns.Keys)
                        {
                            ColumnAttr attr = (ColumnAttr)column;
                            string sData = CreateRowData(attr.dataType, attr.nDigit, attr.nFracDigit, attr.displayType);
                            row[j] = sData;
                            j++;
                        }
                        data.Rows.Add(row);
                    }
                    break;
            }
            return data;
        }

        /// <summary>
        /// Builds chart placeholder data, but only for the Register data source; any other source
        /// returns null and ReportRefresh skips rendering. It also changes propertiesData.Chart,
        /// adding a y-axis series when none exists.
        /// </summary>
        private DataTable CreateVirtualDataForChart(byte dataType, Dictionary<object, int> columns)
        {
            if (dataType == (int)PmReportManager.ParameterDataSources.Register)
            {
                DataTable data = new DataTable();
                data.TableName = Report.GetDataSetName(dataType, "en");
                bool bAddColumn = true;
                // The search stops at the first series bound to the y-axis column, so at most one
                // is ever added.
                for (int i = 0; i < propertiesData.Chart.yDataSets.Count; i++)
                {
                    ChartValue chartValue = (ChartValue)propertiesData.Chart.yDataSets[i];
                    if (chartValue.dataItem.Equals(Report.yAxis))
                    {
                        bAddColumn = false;
                        break;
                    }
                }
                if (bAddColumn)
                {
                    ChartValue chartValue = new ChartValue();
                    chartValue.connectedLine.borderStyle = 3;
                    chartValue.dataItem = Report.yAxis;
                    chartValue.ID = -1;
                    propertiesData.Chart.yDataSets.Add(chartValue);
                }
                // Keys can be plain names or ColumnAttr objects. Both become object-typed columns
                // so they can hold numbers or date text.
                foreach (object column in columns.Keys)
                {
                    string name = "";
                    if (column is string)
                    {
                        name = (string)column;
                    }
                    else
                    {
                        ColumnAttr attr = (ColumnAttr)column;
                        name = attr.name;
                    }
                    data.Columns.Add(name, typeof(Object));
                }
                System.Random random = new Random();
                int xInterVal = 0;
                int yInterVal = 0;
                // Value step per grid line, computed as maxMark divided by majorGridInterval and
                // truncated to int. For example, a y-axis with maxMark 100 and interval 4 gives a
                // step of 25. A non-positive interval leaves the step at 0, and the row index is
                // used instead.
                if (propertiesData.Chart.xAxis.majorGridInterval > 0)
                {
                    xInterVal = (int)(propertiesData.Chart.xAxis.maxMark / propertiesData.Chart.xAxis.majorGridInterval);
                } 
                if (propertiesData.Chart.yAxis.majorGridInterval > 0)
                {
                    yInterVal = (int)(propertiesData.Chart.yAxis.maxMark / propertiesData.Chart.yAxis.majorGridInterval);
                }
                    // The number of rows equals the x-axis majorGridInterval, so an interval of 0
                    // or less produces an empty table.
                    if (propertiesData.Chart.xDataSet.dataItem == "Date")
                    {
                        DateTime dateTime = new DateTime();
                        dateTime = DateTime.Now;
                        // "Date" axes step one day per row, starting the day after the current
                        // time.
                        for (int i = 1; i < propertiesData.Chart.xAxis.majorGridInterval + 1; i++)
                        {
                            DataRow dr = data.NewRow();
                            dateTime = dateTime.AddDays(1);
                            for (int j = 0; j < columns.Count; j++)
                            {
                                // Every column first gets a random integer from minMark up to, but
                                // not including, maxMark. Random.Next throws if minMark is greater
                                // than maxMark. The two axis columns are then overwritten by name
                                // below.
                                dr[j] = random.Next(propertiesData.Chart.yAxis.minMark, propertiesData.Chart.yAxis.maxMark);
                            }
                            if (xInterVal > 0)
                            {
                                dr[Report.xAxis] = dateTime.ToLongDateString() + " " + dateTime.ToLongTimeString();
                            }
                            else
                            {
                                dr[Report.xAxis] = dateTime.ToLongDateString() + " " + dateTime.ToLongTimeString();
                            }
                            if (yInterVal > 0)
                            {
                                // With the example step of 25 and five rows, the y column reads
                                // 25, 50, 75, 100 and 125.
                                dr[Report.yAxis] = (i * yInterVal);
                            }
                            else
                            {
                                dr[Report.yAxis] = i;
                            }
                            data.Rows.Add(dr);
                        }
                    }
                    else if (propertiesData.Chart.xDataSet.dataItem == "Time")
                    {
                        DateTime dateTime = new DateTime();
                        dateTime = DateTime.Now;
                        // "Time" axes step one minute and two seconds per row.
                        for (int i = 1; i < propertiesData.Chart.xAxis.majorGridInterval + 1; i++)
                        {
                            DataRow dr = data.NewRow();
                            dateTime = dateTime.AddMinutes(1);
                            dateTime = dateTime.AddSeconds(2);
                            for (int j = 0; j < columns.Count; j++)
                            {
                                dr[j] = random.Next(propertiesData.Chart.yAxis.minMark, propertiesData.Chart.yAxis.maxMark);
                            }
                            if (xInterVal > 0)
                            {
                                dr[Report.xAxis] = dateTime.ToLongDateString() + " " + dateTime.ToLongTimeString();
                            }
                            else
                            {
                                dr[Report.xAxis] = dateTime.ToLongDateString() + " " + dateTime.ToLongTimeString();
                            }
                            if (yInterVal > 0)
                            {
                                dr[Report.yAxis] = (i * yInterVal);
                            }
                            else
                            {
                                dr[Report.yAxis] = i;
                            }
                            data.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        // Any other x data item is numeric, so row i gets i times the x step, or
                        // just i when the step is 0.
                        for (int i = 1; i < propertiesData.Chart.xAxis.majorGridInterval + 1; i++)
                        {
                            DataRow dr = data.NewRow();
                            for (int j = 0; j < columns.Count; j++)
                            {
                                dr[j] = random.Next(propertiesData.Chart.yAxis.minMark, propertiesData.Chart.yAxis.maxMark);
                            }
                            if (xInterVal > 0)
                            {
                                dr[Report.xAxis] = (i * xInterVal);
                            }
                            else
                            {
                                dr[Report.xAxis] = i;
                            }
                            if (yInterVal > 0)
                            {
                                dr[Report.yAxis] = (i * yInterVal);
                            }
                            else
                            {
                                dr[Report.yAxis] = i;
                            }
                            data.Rows.Add(dr);
                        }
                    }
                return data;
            }
            return null;
        }

        /// <summary>
        /// Produces a sample value string whose width reflects the column's digit settings. The
        /// data type sets a first guess, and a matching display type replaces it. Text-like and
        /// Chinese display types return at once without trimming. If an exception occurs, a message
        /// box is shown and the string as it stood at that point is returned.
        /// </summary>
        private string CreateRowData(byte dataType, byte Digit, byte FracDigit, byte displayType)
        {
            string rowData = "";
            try
            {
                switch (dataType)
                {
                    case (int)Report.DATATYPE.CHAR:
                        rowData = "9999";
                        break;
                    case (int)Report.DATATYPE.SHORT:
                        rowData = "99999999";
                        break;
                    case (int)Report.DATATYPE.LONG:
                        rowData = "-9999999999";
                        break;
                }
                switch (displayType)
                {
                    case (int)Report.DATADISPLAYTYPE.DECIMAL:
                        rowData = "99999";
                        break;
                    case (int)Report.DATADISPLAYTYPE.DECIMAL32:
                        rowData = "9999999999";
                        break;
                    case (int)Report.DATADISPLAYTYPE.SIGNED_DEC:
                        rowData = "-99999";
                        break;
                    case (int)Report.DATADISPLAYTYPE.SIGNED_DEC32:
                        rowData = "-9999999999";
                        break;
                    case (int)Report.DATADISPLAYTYPE.HEX:
                        rowData = "FFFF";
                        break;
                    case (int)Report.DATADISPLAYTYPE.HEX32:
                        rowData = "FFFFFFFF";
                        break;
                    case (int)Report.DATADISPLAYTYPE.OCTAL:
                        rowData = "777777";
                        break;
                    case (int)Report.DATADISPLAYTYPE.OCT32:
                        rowData = "77777777777";
                        break;
                    case (int)Report.DATADISPLAYTYPE.PASSWORD:
                        rowData = "******";
                        break;
                    case (int)Report.DATADISPLAYTYPE.PHPP:
                    case (int)Report.DATADISPLAYTYPE.UTF8:
                    case (int)Report.DATADISPLAYTYPE.ASCII:
                    case (int)Report.DATADISPLAYTYPE.UNICODE:
                    case (int)Report.DATADISPLAYTYPE.HEX16:
                    case (int)Report.DATADISPLAYTYPE.ALRINO_CDC:
                        rowData = "ABCD";
                        return rowData;
                    case (int)Report.DATADISPLAYTYPE.HEX8:
                        rowData = "999";
                        break;
                    case (int)Report.DATADISPLAYTYPE.SIGN8:
                        rowData = "-999";                        
                        break;
                    case (int)Report.DATADISPLAYTYPE.RADIX40:
                        rowData = "FF";
                        break;
                    case (int)Report.DATADISPLAYTYPE.EXPONENT:
                        rowData = "-9e+99";
                        break;
                    case (int)Report.DATADISPLAYTYPE.BINARY8:
                        rowData = "11111111";
                        break;
                    case (int)Report.DATADISPLAYTYPE.BINARY16:
                        rowData = "1111111111111111";
                        break;
                    case (int)Report.DATADISPLAYTYPE.BINARY32:
                        rowData = "11111111111111111111111111111111";
                        break;
                    case (int)Report.DATADISPLAYTYPE.UTF8_CHINESE:
                        rowData = "汉汉汉汉";
                        return rowData;
                    case (int)Report.DATADISPLAYTYPE.UTF16_CHINESE:
                        rowData = "漢漢漢漢";
                        return rowData;
                }
                // The sample is cut to Digit characters, plus one for a leading minus sign. When
                // FracDigit is above zero, a decimal point then leaves FracDigit digits after it.
                // For example, SIGNED_DEC "-99999" with Digit 4 and FracDigit 2 becomes "-9999",
                // then "-99.99".
                if (rowData.Length > 0)
                {
                    if (rowData[0] == '-')
                    {
                        rowData = rowData.Substring(0, Digit + 1);
                    }
                    else
                    {
                        rowData = rowData.Substring(0, Digit);
                    }
                    if (FracDigit > 0)
                    {
                        int position = Digit - FracDigit;
                        // When every digit is fractional, a zero is put before the point. For
                        // example, DECIMAL with Digit 3 and FracDigit 3 gives "999", which becomes
                        // "0.999".
                        if (position == 0)
                        {
                            if (rowData[0] == '-')
                            {
                                rowData = "-0." + rowData.Substring(1, rowData.Length - 1);
                            }
                            else
                            {
                                rowData = "0." + rowData;
                            }
                        }
                        else
                        {
                            if (rowData[0] == '-')
                            {
                                rowData = rowData.Substring(0, position + 1) + "." + rowData.Substring(position + 1, FracDigit);
                            }
                            else
                            {
                                rowData = rowData.Substring(0, position) + "." + rowData.Substring(position, FracDigit);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("CreateRowData Error:" + ex.Message);
            }

            return rowData;
        }

        private Type GetDataType(byte type)
        {
            switch (type)
            {
                case (int)Report.DATATYPE.BOOL:
                    return typeof(ushort);
                case (int)Report.DATATYPE.BYTE:
                    return typeof(uint);
                case (int)Report.DATATYPE.WORD:
                    return typeof(Int16);
                case (int)Report.DATATYPE.DWORD:
                    return typeof(Int32);
                case (int)Report.DATATYPE.CHAR:
                    return typeof(string);
                case (int)Report.DATATYPE.SHORT:
                    return typeof(string);
                case (int)Report.DATATYPE.LONG:
                    return typeof(Single);
                case (int)Report.DATATYPE.FLOAT:
                    return typeof(string);
                case (int)Report.DATATYPE.STRING:
                    return typeof(byte);
                case (int)Report.DATATYPE.WSTRING:
                    return typeof(string);
                default:
                    return typeof(void);
            }
        }

        /// <summary>
        /// Saves the page setup and the visible-section layout as an XML template with a
        /// ReportTemplate root, the same root ReadRDFromTmpFile looks for. The current editor
        /// values are read first. The column and input attributes are not copied, so a template
        /// binds to no data source.
        /// </summary>
        public void SaveTemplateFile(string filePath)
        {
            XmlDocument xd = new XmlDocument();
            XmlElement root = xd.CreateElement("ReportTemplate");
            propertiesData = properties.GetData();
            Report template = new Report();
            template.PageSetup = propertiesData.PageSetup;
            template.Header = propertiesData.Header;
            template.Title = propertiesData.Title;
            template.Table = propertiesData.Table;
            template.Chart = propertiesData.Chart;
            template.Tail = propertiesData.Tail;
            template.Footer = propertiesData.Footer;
            // Write writes only the sections whose show flag is set.
            template.showHeader = propertiesData.showHeader;
            template.showTitle = propertiesData.showTitle;
            template.showTable = propertiesData.showTable;
            template.showChart = propertiesData.showChart;
            template.showTail = propertiesData.showTail;
            template.showFooter = propertiesData.showFooter;
            template.Write(root, xd);
            xd.AppendChild(root);
            xd.Save(filePath);
        }

        /// <summary>
        /// Loads a report from a template file, returning null when the file does not exist.
        /// Setting XmlResolver to null stops the XML loader from fetching external DTDs or
        /// entities.
        /// </summary>
        private Report ReadRDFromTmpFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            XmlNode root;
            root = doc.SelectSingleNode("ReportTemplate");
            Report propertyData = new Report();
            propertyData.Read(root);
            return propertyData;
        }

        /// <summary>
        /// Returns the horizontal pixel offset of a box within the printable width, which is the
        /// page width minus both margins in centimetres, converted with CMTOPX. Results are clamped
        /// at 0. For example, if the printable width converts to 600 pixels and the box is 200
        /// wide, RIGHT gives 400 and CENTER gives 200. LEFT always gives 1, and any other align
        /// value gives 0.
        /// </summary>
        private float GetLocationOfX(int align, PageSetup page, int boxWidth)
        {
            float locationX = 0;
            switch (align)
            {
                case (int)Report.ALIGN.RIGHT:
                    locationX = (page.width - page.leftMargin - page.rightMargin) * DataConvert.CMTOPX - boxWidth;
                    locationX = (locationX < 0) ? (float)0 : locationX;
                    break;
                case (int)Report.ALIGN.CENTER:
                    locationX = (page.width - page.leftMargin - page.rightMargin) * DataConvert.CMTOPX / 2 - boxWidth / 2;
                    locationX = (locationX < 0) ? (float)0 : locationX;
                    break;
                case (int)Report.ALIGN.LEFT:
                    locationX = 1;
                    break;
            }
            return locationX;
        }

        /// <summary>
        /// Assigns positions to every visible section by stacking items downward. currentY tracks
        /// the bottom of the last item. currentTBY tracks the top of the last item that started a
        /// new line, so a text whose position is false shares the previous line's Y. Items with
        /// tbVisible set keep their stored location and only move currentY. Header and footer are
        /// laid out from their own origins. Title, table, chart and tail share one running Y.
        /// </summary>
        private void CalculateLocation(Report data)
        {
            int currentY = 0;
            int currentTBY = 0;
            if (data.showHeader)
            {
                if (!data.Header.primary.tbVisible)
                {
                    data.Header.primary.location.X = (int)GetLocationOfX(data.Header.primary.align, data.PageSetup, data.Header.primary.size.Width);
                    data.Header.primary.location.Y = currentY;
                    currentTBY = data.Header.primary.location.Y;
                    currentY = data.Header.primary.location.Y + data.Header.primary.size.Height;
                }
                else
                {
                    currentY += data.Header.primary.size.Height;
                }
                for (int i = 0; i < data.Header.texts.Count; i++)
                {
                    TextStyle text = (TextStyle)data.Header.texts[i];
                    if (!text.tbVisible)
                    {
                        text.location.X = (int)GetLocationOfX(text.align, data.PageSetup, text.size.Width);
                        if (text.position)
                        {
                            // A text that starts a new line sits space pixels below the current
                            // bottom. For example, after a 30-pixel primary at Y 0, a 20-pixel
                            // text with space 5 lands at Y 35, and currentY becomes 55.
                            text.location.Y = currentY + text.space;
                            currentY = text.location.Y + text.size.Height;
                            currentTBY = text.location.Y;
                        }
                        else
                        {
                            text.location.Y = currentTBY;
                            currentY = currentTBY + text.size.Height;
                        }
                    }
                    else
                    {
                        currentY = text.location.Y + text.size.Height;
                    }
                }
            }
            // Title layout restarts at 0, independent of the header.
            currentY = 0;
            currentTBY = 0;
            if (data.showTitle)
            {
                if (!data.Title.primary.tbVisible)
                {
                    data.Title.primary.location.X = (int)GetLocationOfX(data.Title.primary.align, data.PageSetup, data.Title.primary.size.Width);
                    data.Title.primary.location.Y = currentY;
                    // A title wider than the full page width is shrunk to the printable width
                    // between the margins.
                    if (data.Title.primary.size.Width > data.PageSetup.width * DataConvert.CMTOPX)
                    {
                        data.Title.primary.size.Width = (int)((data.PageSetup.width - data.PageSetup.leftMargin - data.PageSetup.rightMargin) * DataConvert.CMTOPX);
                    }
                    currentY = data.Title.primary.location.Y + data.Title.primary.size.Height;
                    currentTBY = data.Title.primary.location.Y;
                }
                else
                {
                    currentY = data.Title.primary.location.Y + data.Title.primary.size.Height;
                }
                for (int i = 0; i < data.Title.texts.Count; i++)
                {
                    TextStyle text = (TextStyle)data.Title.texts[i];
                    if (!text.tbVisible)
                    {
                        text.location.X = (int)GetLocationOfX(text.align, data.PageSetup, text.size.Width);
                        if (text.position)
                        {
                            text.location.Y = currentY + text.space;
                            currentY = text.location.Y + text.size.Height;
                            currentTBY = text.location.Y;
                        }
                        else
                        {
                            text.location.Y = currentTBY;
                            currentY = currentTBY + text.size.Height;
                        }
                    }
                    else
                    {
                        currentY = text.location.Y + text.size.Height;
                    }
                }
            }
            if (data.showTable)
            {
                int dataWidth = 0;
                // The table's width is the sum of its column style widths, and the table is
                // centred using that total.
                for (int i = 0; i < data.Table.columnsStyle.Count; i++)
                {
                    TableColumnStyle columnStyle = (TableColumnStyle)data.Table.columnsStyle[i];
                    dataWidth += columnStyle.width;
                }
                data.Table.location.X = (int)GetLocationOfX((int)Report.ALIGN.CENTER, data.PageSetup, dataWidth);
                if (data.Table.location.X < 0)
                {
                    data.Table.location.X = (int)(data.PageSetup.leftMargin * DataConvert.CMTOPX);
                }
                // The table is placed 2 pixels below the title. Only its header height and one
                // data row height, plus 2, are reserved before the chart or tail, so in the
                // earlier example it starts at Y 57.
                data.Table.location.Y = currentY + 2;
                currentY = currentY + data.Table.headerHeight + (int)data.Table.dataRowHeight + 2;
                currentTBY = currentY;
            }
            if (data.showChart)
            {
                // The chart is centred by its plot width and placed 2 pixels below whatever
                // precedes it.
                data.Chart.general.location.X = (int)GetLocationOfX((int)Report.ALIGN.CENTER, data.PageSetup, data.Chart.general.chartWidth);
                data.Chart.general.location.Y = currentY + 2;
                currentY = currentY + data.Chart.general.chartHeight + 2;
                currentTBY = currentY;
            }
            if (data.showTail)
            {
                if (!data.Tail.primary.tbVisible)
                {
                    data.Tail.primary.location.X = (int)GetLocationOfX(data.Tail.primary.align, data.PageSetup, data.Tail.primary.size.Width);
                    // The tail's primary text goes 2 pixels below the table or chart, then its
                    // texts follow the same new-line and same-line rules as the other sections.
                    data.Tail.primary.location.Y = currentY + 2;
                    currentY = data.Tail.primary.location.Y + data.Tail.primary.size.Height;
                    currentTBY = data.Tail.primary.location.Y;
                }
                else
                {
                    currentY = data.Tail.primary.location.Y + data.Tail.primary.size.Height;
                }
                for (int i = 0; i < data.Tail.texts.Count; i++)
                {
                    TextStyle text = (TextStyle)data.Tail.texts[i];
                    if (!text.tbVisible)
                    {
                        text.location.X = (int)GetLocationOfX(text.align, data.PageSetup, text.size.Width);
                        if (text.position)
                        {
                            text.location.Y = currentY + text.space;
                            currentY = text.location.Y + text.size.Height;
                            currentTBY = text.location.Y;
                        }
                        else
                        {
                            text.location.Y = currentTBY;
                            currentY = currentTBY + text.size.Height;
                        }
                    }
                    else
                    {
                        currentY = text.location.Y + text.size.Height;
                    }
                }
            }
            // Footer layout restarts at Y 2, independent of the body sections.
            currentY = 2;
            currentTBY = 0;
            if (data.showFooter)
            {
                if (!data.Footer.primary.tbVisible)
                {
                    data.Footer.primary.location.X = (int)GetLocationOfX(data.Footer.primary.align, data.PageSetup, data.Footer.primary.size.Width);
                    data.Footer.primary.location.Y = currentY;
                    currentY = data.Footer.primary.location.Y + data.Footer.primary.size.Height;
                    currentTBY = data.Footer.primary.location.Y;
                }
                else
                {
                    currentY = data.Footer.primary.location.Y + data.Footer.primary.size.Height;
                }
                for (int i = 0; i < data.Footer.texts.Count; i++)
                {
                    TextStyle text = (TextStyle)data.Footer.texts[i];
                    if (!text.tbVisible)
                    {
                        text.location.X = (int)GetLocationOfX(text.align, data.PageSetup, text.size.Width);
                        if (text.position)
                        {
                            text.location.Y = currentY + text.space;
                            currentY = text.location.Y + text.size.Height;
                            currentTBY = text.location.Y;
                        }
                        else
                        {
                            text.location.Y = currentTBY;
                            currentY = currentTBY + text.size.Height;
                        }
                    }
                    else
                    {
                        currentY = text.location.Y + text.size.Height;
                    }
                }
            }
        }

        private void FmPmReportManager_Resize(object sender, EventArgs e)
        {
        }

        #region
        /// <summary>
        /// Container for designer-created components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a borderless form filled by a split container whose left panel starts
        /// 700 pixels wide. Load, Resize and FormClosing handlers are also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this._splitContainerManager = new System.Windows.Forms.SplitContainer();
            this._splitContainerManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainerManager
            // 
            this._splitContainerManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainerManager.Location = new System.Drawing.Point(0, 0);
            this._splitContainerManager.Name = "_splitContainerManager";
            this._splitContainerManager.Size = new System.Drawing.Size(981, 658);
            this._splitContainerManager.SplitterDistance = 700;
            this._splitContainerManager.TabIndex = 0;
            // 
            // FmPmReportManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(981, 658);
            this.Controls.Add(this._splitContainerManager);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FmPmReportManager";
            this.Text = "FmPmReportManager";
            this.Load += new System.EventHandler(this.FmPmReportManager_Load);
            this.Resize += new System.EventHandler(this.FmPmReportManager_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmReportManager_FormClosing);
            this._splitContainerManager.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer _splitContainerManager;
        /// <summary>
        /// The owning PmReportManager, used for name uniqueness checks during renames.
        /// </summary>
        private PmReportManager _parentObject;

    }
}
