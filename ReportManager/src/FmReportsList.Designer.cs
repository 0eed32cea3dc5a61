using ReportManager.Properties;

namespace ReportManager
{
	partial class FmReportsList
	{
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmReportsList));
            this.reportList = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // reportList
            // 
            this.reportList.AccessibleDescription = null;
            this.reportList.AccessibleName = null;
            resources.ApplyResources(this.reportList, "reportList");
            this.reportList.BackgroundImage = null;
            this.reportList.Font = null;
            this.reportList.Name = "reportList";
            this.reportList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.reportList_NodeMouseDoubleClick);
            // 
            // FmReportsList
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.reportList);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = null;
            this.Name = "FmReportsList";
            this.TabText = null;
            this.ToolTipText = null;
            this.SizeChanged += new System.EventHandler(this.FmReportsList_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmReportsList_FormClosing);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TreeView reportList;
		private System.Windows.Forms.TreeNode rootNode;
		private System.Windows.Forms.ImageList nodeImage;
		private WeifenLuo.WinFormsUI.Docking.DockPanel parentDockPane1;
		private string currentNodeName = "";
	}
}
