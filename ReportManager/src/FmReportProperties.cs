/*
 * A dockable panel shows a report's settings in a PropertyGrid through a ReportAttr wrapper and
 * tells the parent form when the user edits one. Callers load a report with SetData and column
 * sets with SetColumn, and read edits back with GetData. ReportAttr receives this form and its
 * window handle, and the window procedure passes message 10007 on to ReportAttr as the X-axis
 * max/min tick state. An edited name sends a rename message to the parent form. Any other edit
 * sends a refresh message, except a legend location that equals the stored report's.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ReportManager
{
    class FmReportProperties : DockContent
    {
        /// <summary>
        /// The object the grid edits; every public method works through it.
        /// </summary>
        private ReportAttr reportAttr;
        /// <summary>
        /// The report last given to SetData or filled by GetData; the change handler compares
        /// legend locations against it.
        /// </summary>
        private Report reportData;
        private System.ComponentModel.IContainer components = null;
        public static bool haveError = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.PropertyGrid rptProperty;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmReportProperties));
            this.rptProperty = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // rptProperty
            // 
            resources.ApplyResources(this.rptProperty, "rptProperty");
            this.rptProperty.Location = new System.Drawing.Point(0, 0);
            this.rptProperty.Name = "rptProperty";
            this.rptProperty.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.rptProperty.TabIndex = 0;
            this.rptProperty.ToolbarVisible = false;
            this.rptProperty.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.rptProperty_PropertyValueChanged);
            // 
            // FmReportProperties
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.rptProperty);
            this.Name = "FmReportProperties";
            this.ResumeLayout(false);

        }

        public FmReportProperties()
        {
            InitializeComponent();

            // Double buffering with user painting reduces flicker when the panel redraws.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            // Reading Handle forces the window handle to exist before ReportAttr receives it.
            reportAttr = new ReportAttr(this, this.Handle);
            // Starts as an empty report until SetData replaces it.
            reportData = new Report();
            rptProperty.SelectedObject = reportAttr;
            // This overrides the designer's NoSort, so each property sits under a category item
            // whose label the change handler reads as Parent.Label.
            rptProperty.PropertySort = PropertySort.Categorized;
        }

        public void ChangeLanguage()
        {
            reportAttr.ChangeLanguage();
            // Refresh redraws the grid so the labels that ReportAttr switched become visible.
            rptProperty.Refresh();
        }

        internal Report GetData()
        {
            // Fills the existing report in place and returns that same instance.
            reportAttr.GetData(ref reportData);
            return reportData;
        }
        internal void SetColumn(ReportInputSets value)
        {
            reportAttr.SetColumnsData(value);
        }
        internal void SetData(Report value)
        {
            reportAttr.SetData(value);
            // Keeps the caller's instance, so a later GetData fills that same object.
            reportData = value;
        }

        internal void RefreshPropertyGrid()
        {
            rptProperty.Refresh();
        }

        internal void ChangeRptName(string newName){
            reportAttr.SetRptName(newName);
            // A name set from code does not redraw the grid by itself, so it is refreshed here.
            rptProperty.Refresh();
        }
        
        internal string GetRptName()
        {
            return reportAttr.GetRptName();
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Message 10001 is swallowed here rather than passed to the base handler.
                case 10001:
                    break;

                case 10007:
                    int tickState = (int)m.WParam;
                    // Only a WParam of 1 enables the state; any other value disables it.
                    reportAttr.SetXAxisMaxMinTickState(tickState == 1 ? true : false);
                    break;

                // Other messages keep the base window behaviour.
                default: base.DefWndProc(ref m); break;
            }
        }

        private void rptProperty_PropertyValueChanged(object s,
        PropertyValueChangedEventArgs e)
        {
            // Parent is the category item only because the grid is categorized.
            string strCategory = e.ChangedItem.Parent.Label;
            string strSibling = e.ChangedItem.Label;
            // Labels may carry tab characters, so they are stripped before comparing.
            strCategory = strCategory.Replace("\t", "");
            strSibling = strSibling.Replace("\t", "");

            // Each label is checked in both display languages; a new language needs its label
            // added here.
            if (strCategory.Equals("General") || strCategory.Equals("常规"))
            {
                if (strSibling.Equals("Name") || strSibling.Equals("名称"))
                {
                    // A name change sends only 10005 and returns, so the main window gets no 10001
                    // for it.
                    PmReportManager.SendMessage(this.ParentForm.Handle, (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_RENAME, 0, 0);
                    return;
                }

            }
            if (strCategory.Equals("Legend") || strCategory.Equals("图例"))
            {
                if (strSibling.Equals("Location") || strSibling.Equals("位置"))
                {
                    // The location value is cast to string; a value of any other type would throw
                    // here.
                    string str = (string)e.ChangedItem.Value;
                    // A legend location equal to the one in the last stored report sends no
                    // notification.
                    if (str.Equals(reportData.Chart.legend.location))
                        {
                            return;
                        }
                }

            }
            // Any edit not handled above ends here and asks the parent form to refresh.
            PmReportManager.SendMessage(this.ParentForm.Handle, (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_REFRESH, 0, 0);
        }
    }
}
