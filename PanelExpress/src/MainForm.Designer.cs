namespace PanelExpress
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._ToolBar = new System.Windows.Forms.ToolStrip();
            this._txtOpnFile = new System.Windows.Forms.ToolStripTextBox();
            this._btnHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this._popMnuHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popItemActivate = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemAboutUs = new System.Windows.Forms.ToolStripMenuItem();
            this._btnTool = new System.Windows.Forms.ToolStripDropDownButton();
            this._popMnuTools = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popMnuToolSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuToolChangeColor = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuSkinChange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popItemSkinMidnightBlue = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSkinSkyBlue = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSkinLawnGreen = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSkinLightGreen = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSkinSlateBlue = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSkinFirebrick = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnnuToolLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this._popMenuLang = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popMenuLangAuto = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuLangEN = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuLangCHS = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuLangCHT = new System.Windows.Forms.ToolStripMenuItem();
            this._btnOpen = new System.Windows.Forms.ToolStripButton();
            this._btnLink = new System.Windows.Forms.ToolStripButton();
            this._btnStop = new System.Windows.Forms.ToolStripButton();
            this._btnReport = new System.Windows.Forms.ToolStripButton();
            this._popItemReport = new System.Windows.Forms.ToolStripMenuItem();
            this._popMnuPnlSimRClk = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._popItemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemLink = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this._popItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this._ChildFrame = new System.Windows.Forms.Panel();
            this._ChildView = new System.Windows.Forms.Panel();
            this._btnMain = new PanelExpress.VistaButton();
            this._opnFDlg = new System.Windows.Forms.OpenFileDialog();
            this._clkPanel = new System.Windows.Forms.Timer(this.components);
            this._clkShow = new System.Windows.Forms.Timer(this.components);
            this._clkWatch = new System.Windows.Forms.Timer(this.components);
            this._clkStop = new System.Windows.Forms.Timer(this.components);
            this._clkPCCameraView = new System.Windows.Forms.Timer(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this._ToolBar.SuspendLayout();
            this._popMnuHelp.SuspendLayout();
            this._popMnuTools.SuspendLayout();
            this._popMnuSkinChange.SuspendLayout();
            this._popMenuLang.SuspendLayout();
            this._popMnuPnlSimRClk.SuspendLayout();
            this._ChildFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // _notifyIconMain
            // 
            this._notifyIconMain.ContextMenuStrip = this._popMnuHelp;
            // 
            // _MainFrame
            // 
            this._MainFrame.BackColor = System.Drawing.Color.MidnightBlue;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._MainFrame.BackgroundImage = global::PanelExpress.Properties.Resources.MainFormBar_CAST;
                    break;
                default:
                    this._MainFrame.BackgroundImage = global::PanelExpress.Properties.Resources.MainFormBar;
                    break;
            }
            this._MainFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._MainFrame.Controls.Add(this._ChildFrame);
            this._MainFrame.Controls.Add(this._ToolBar);
            this._MainFrame.Location = new System.Drawing.Point(3, 31);
            this._MainFrame.Size = new System.Drawing.Size(795, 560);
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(1482, 30);
            // 
            // _ToolBar
            // 
            this._ToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._ToolBar.AutoSize = false;
            this._ToolBar.BackColor = System.Drawing.Color.Transparent;
            this._ToolBar.Dock = System.Windows.Forms.DockStyle.None;
            this._ToolBar.GripMargin = new System.Windows.Forms.Padding(0);
            this._ToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolBar.ImageScalingSize = new System.Drawing.Size(0, 0);
            this._ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._txtOpnFile,
            this._btnHelp,
            this._btnTool,
            this._btnOpen,
            this._btnLink,
            this._btnStop,
            this._btnReport});
            this._ToolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolBar.Location = new System.Drawing.Point(4, -2);
            this._ToolBar.Name = "_ToolBar";
            this._ToolBar.Padding = new System.Windows.Forms.Padding(0);
            this._ToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._ToolBar.Size = new System.Drawing.Size(791, 42);
            this._ToolBar.Stretch = true;
            this._ToolBar.TabIndex = 2;
            this._ToolBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this._ToolBar_MouseDown);
            // 
            // _txtOpnFile
            // 
            this._txtOpnFile.AutoSize = false;
            this._txtOpnFile.Margin = new System.Windows.Forms.Padding(8, 0, 1, 0);
            this._txtOpnFile.Name = "_txtOpnFile";
            this._txtOpnFile.ReadOnly = true;
            this._txtOpnFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._txtOpnFile.Size = new System.Drawing.Size(200, 28);
            this._txtOpnFile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this._txtOpnFile.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this._txtOpnFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // _btnHelp
            // 
            this._btnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._btnHelp.AutoSize = false;
            this._btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._btnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnHelp.DropDown = this._popMnuHelp;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnHelp.Image = global::PanelExpress.Properties.Resources.Help_CAST;
                    break;
                default:
                    this._btnHelp.Image = global::PanelExpress.Properties.Resources.Help;
                    break;
            }
            this._btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnHelp.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._btnHelp.Size = new System.Drawing.Size(48, 34);
            this._btnHelp.Text = "&Help";
            // 
            // _popMnuHelp
            // 
            this._popMnuHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._popItemActivate,
            this._popItemAboutUs});
            this._popMnuHelp.Name = "_popMnuPnlSimRClk";
            this._popMnuHelp.OwnerItem = this._btnHelp;
            this._popMnuHelp.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._popMnuHelp.Size = new System.Drawing.Size(197, 26);
            // 
            // _popItemActivate
            // 
            this._popItemActivate.Name = "_popItemActivate";
            this._popItemActivate.Size = new System.Drawing.Size(196, 22);
            this._popItemActivate.Text = "Activate/Recover...";
            this._popItemActivate.Click += new System.EventHandler(this._popItemActivate_Click);
            // 
            // _popItemAboutUs
            // 
            this._popItemAboutUs.Name = "_popItemAboutUs";
            this._popItemAboutUs.Size = new System.Drawing.Size(196, 22);
            this._popItemAboutUs.Text = "About PanelExpress...";
            this._popItemAboutUs.Click += new System.EventHandler(this._popItemAboutUs_Click);
            // 
            // _btnTool
            // 
            this._btnTool.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._btnTool.AutoSize = false;
            this._btnTool.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnTool.DropDown = this._popMnuTools;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnTool.Image = global::PanelExpress.Properties.Resources.Tools_CAST;
                    break;
                default:
                    this._btnTool.Image = global::PanelExpress.Properties.Resources.Tools;
                    break;
            }
            this._btnTool.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnTool.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._btnTool.Name = "_btnTool";
            this._btnTool.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._btnTool.Size = new System.Drawing.Size(48, 34);
            this._btnTool.Text = "&Tools";
            this._btnTool.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // _popMnuTools
            // 
            this._popMnuTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._popMnuToolSetting,
            this._popMnuToolChangeColor,
            this._popMnnuToolLanguage});
            this._popMnuTools.Name = "_popMnuPnlSimRClk";
            this._popMnuTools.OwnerItem = this._btnTool;
            this._popMnuTools.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._popMnuTools.ShowCheckMargin = true;
            this._popMnuTools.ShowImageMargin = false;
            this._popMnuTools.Size = new System.Drawing.Size(161, 70);
            // 
            // _popMnuToolSetting
            // 
            this._popMnuToolSetting.Name = "_popMnuToolSetting";
            this._popMnuToolSetting.Size = new System.Drawing.Size(160, 22);
            this._popMnuToolSetting.Text = "&Options...";
            this._popMnuToolSetting.Click += new System.EventHandler(this._btnTool_Click);
            // 
            // _popMnuToolChangeColor
            // 
            this._popMnuToolChangeColor.DropDown = this._popMnuSkinChange;
            this._popMnuToolChangeColor.Name = "_popMnuToolChangeColor";
            this._popMnuToolChangeColor.Size = new System.Drawing.Size(160, 22);
            this._popMnuToolChangeColor.Text = "&Color Selection";
            // 
            // _popMnuSkinChange
            // 
            this._popMnuSkinChange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._popItemSkinMidnightBlue,
            this._popItemSkinSkyBlue,
            this._popItemSkinLawnGreen,
            this._popItemSkinLightGreen,
            this._popItemSkinSlateBlue,
            this._popItemSkinFirebrick});
            this._popMnuSkinChange.Name = "_popMnuPnlSimRClk";
            this._popMnuSkinChange.OwnerItem = this._popMnuToolChangeColor;
            this._popMnuSkinChange.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._popMnuSkinChange.ShowCheckMargin = true;
            this._popMnuSkinChange.ShowImageMargin = false;
            this._popMnuSkinChange.Size = new System.Drawing.Size(137, 136);
            // 
            // _popItemSkinMidnightBlue
            // 
            this._popItemSkinMidnightBlue.Checked = true;
            this._popItemSkinMidnightBlue.CheckState = System.Windows.Forms.CheckState.Checked;
            this._popItemSkinMidnightBlue.Name = "_popItemSkinMidnightBlue";
            this._popItemSkinMidnightBlue.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinMidnightBlue.Text = "Default";
            this._popItemSkinMidnightBlue.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popItemSkinSkyBlue
            // 
            this._popItemSkinSkyBlue.Name = "_popItemSkinSkyBlue";
            this._popItemSkinSkyBlue.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinSkyBlue.Text = "Sky Blue";
            this._popItemSkinSkyBlue.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popItemSkinLawnGreen
            // 
            this._popItemSkinLawnGreen.Name = "_popItemSkinLawnGreen";
            this._popItemSkinLawnGreen.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinLawnGreen.Text = "Lawn Green";
            this._popItemSkinLawnGreen.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popItemSkinLightGreen
            // 
            this._popItemSkinLightGreen.Name = "_popItemSkinLightGreen";
            this._popItemSkinLightGreen.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinLightGreen.Text = "Light Green";
            this._popItemSkinLightGreen.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popItemSkinSlateBlue
            // 
            this._popItemSkinSlateBlue.Name = "_popItemSkinSlateBlue";
            this._popItemSkinSlateBlue.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinSlateBlue.Text = "Slate Blue";
            this._popItemSkinSlateBlue.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popItemSkinFirebrick
            // 
            this._popItemSkinFirebrick.Name = "_popItemSkinFirebrick";
            this._popItemSkinFirebrick.Size = new System.Drawing.Size(136, 22);
            this._popItemSkinFirebrick.Text = "Fire Brick";
            this._popItemSkinFirebrick.Click += new System.EventHandler(this._popItemChangeSkin);
            // 
            // _popMnnuToolLanguage
            // 
            this._popMnnuToolLanguage.DropDown = this._popMenuLang;
            this._popMnnuToolLanguage.Name = "_popMnnuToolLanguage";
            this._popMnnuToolLanguage.Size = new System.Drawing.Size(160, 22);
            this._popMnnuToolLanguage.Text = "&Language";
            // 
            // _popMenuLang
            // 
            this._popMenuLang.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._popMenuLangAuto,
            this._popMnuLangEN,
            this._popMnuLangCHS,
            this._popMnuLangCHT});
            this._popMenuLang.Name = "_popMnuPnlSimRClk";
            this._popMenuLang.OwnerItem = this._popMnnuToolLanguage;
            this._popMenuLang.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._popMenuLang.ShowCheckMargin = true;
            this._popMenuLang.ShowImageMargin = false;
            this._popMenuLang.Size = new System.Drawing.Size(197, 92);
            // 
            // _popMenuLangAuto
            // 
            this._popMenuLangAuto.Checked = true;
            this._popMenuLangAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this._popMenuLangAuto.Name = "_popMenuLangAuto";
            this._popMenuLangAuto.Size = new System.Drawing.Size(196, 22);
            this._popMenuLangAuto.Text = "&Auto";
            this._popMenuLangAuto.Click += new System.EventHandler(this._popItemChangeLanguage);
            // 
            // _popMnuLangEN
            // 
            this._popMnuLangEN.Name = "_popMnuLangEN";
            this._popMnuLangEN.Size = new System.Drawing.Size(196, 22);
            this._popMnuLangEN.Text = "English";
            this._popMnuLangEN.Click += new System.EventHandler(this._popItemChangeLanguage);
            // 
            // _popMnuLangCHS
            // 
            this._popMnuLangCHS.Name = "_popMnuLangCHS";
            this._popMnuLangCHS.Size = new System.Drawing.Size(196, 22);
            this._popMnuLangCHS.Text = "Chinese (Simplified)";
            this._popMnuLangCHS.Click += new System.EventHandler(this._popItemChangeLanguage);
            // 
            // _popMnuLangCHT
            // 
            this._popMnuLangCHT.Name = "_popMnuLangCHT";
            this._popMnuLangCHT.Size = new System.Drawing.Size(196, 22);
            this._popMnuLangCHT.Text = "Chinese (Traditional)";
            this._popMnuLangCHT.Click += new System.EventHandler(this._popItemChangeLanguage);
            // 
            // _btnOpen
            // 
            this._btnOpen.AutoSize = false;
            this._btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnOpen.Image = global::PanelExpress.Properties.Resources.ReOpen_CAST;
                    break;
                default:
                    this._btnOpen.Image = global::PanelExpress.Properties.Resources.ReOpen;
                    break;
            }
            this._btnOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnOpen.Margin = new System.Windows.Forms.Padding(0, 0, 25, 3);
            this._btnOpen.Name = "_btnOpen";
            this._btnOpen.Size = new System.Drawing.Size(34, 34);
            this._btnOpen.Text = "Open";
            this._btnOpen.Click += new System.EventHandler(this._btnOpen_Click);
            // 
            // _btnLink
            // 
            this._btnLink.AutoSize = false;
            this._btnLink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._btnLink.Enabled = false;
            this._btnLink.ForeColor = System.Drawing.Color.White;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnLink.Image = global::PanelExpress.Properties.Resources.Links_CAST;
                    break;
                default:
                    this._btnLink.Image = global::PanelExpress.Properties.Resources.Links;
                    break;
            }
            this._btnLink.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnLink.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnLink.Margin = new System.Windows.Forms.Padding(5, 0, 0, 3);
            this._btnLink.Name = "_btnLink";
            this._btnLink.Size = new System.Drawing.Size(74, 34);
            this._btnLink.Text = "Links";
            this._btnLink.MouseHover += new System.EventHandler(this._Toolbar_btn_MouseHover);
            this._btnLink.MouseLeave += new System.EventHandler(this._Toolbar_btn_MouseLeave);
            this._btnLink.Click += new System.EventHandler(this._btnLink_Click);
            // 
            // _btnStop
            // 
            this._btnStop.AutoSize = false;
            this._btnStop.BackColor = System.Drawing.Color.Transparent;
            this._btnStop.Enabled = false;
            this._btnStop.ForeColor = System.Drawing.Color.White;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._btnStop.Image = global::PanelExpress.Properties.Resources.Stop_CAST;
                    break;
                default:
                    this._btnStop.Image = global::PanelExpress.Properties.Resources.Stop;
                    break;
            }
            this._btnStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnStop.Margin = new System.Windows.Forms.Padding(5, 0, 0, 3);
            this._btnStop.Name = "_btnStop";
            this._btnStop.Size = new System.Drawing.Size(74, 34);
            this._btnStop.Text = "Stop";
            this._btnStop.MouseHover += new System.EventHandler(this._Toolbar_btn_MouseHover);
            this._btnStop.MouseLeave += new System.EventHandler(this._Toolbar_btn_MouseLeave);
            this._btnStop.Click += new System.EventHandler(this._btnStop_Click);
            // 
            // _btnReport
            // 
            this._btnReport.AutoSize = false;
            this._btnReport.BackColor = System.Drawing.Color.Transparent;
            this._btnReport.Enabled = false;
            this._btnReport.ForeColor = System.Drawing.Color.White;
            this._btnReport.Image = global::PanelExpress.Properties.Resources.Report;
            this._btnReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnReport.Margin = new System.Windows.Forms.Padding(5, 0, 0, 3);
            this._btnReport.Name = "_btnReport";
            this._btnReport.Size = new System.Drawing.Size(74, 34);
            this._btnReport.Text = "Report";
            this._btnReport.MouseHover += new System.EventHandler(this._Toolbar_btn_MouseHover);
            this._btnReport.MouseLeave += new System.EventHandler(this._Toolbar_btn_MouseLeave);
            this._btnReport.Click += new System.EventHandler(this._btnReport_Click);
            // 
            // _popMnuPnlSimRClk
            // 
            this._popMnuPnlSimRClk.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._popItemRestore,
            this._popItemLink,
            this._popItemReport,
            this._popItemSetting,
            this._popItemStop,
            this._popItemClose});
            this._popMnuPnlSimRClk.Name = "_popMnuPnlSimRClk";
            this._popMnuPnlSimRClk.Size = new System.Drawing.Size(125, 114);
            // 
            // _popItemRestore
            // 
            this._popItemRestore.Name = "_popItemRestore";
            this._popItemRestore.Size = new System.Drawing.Size(124, 22);
            this._popItemRestore.Text = "&Restore";
            this._popItemRestore.Click += new System.EventHandler(this._popItemRestore_Click);
            // 
            // _popItemLink
            // 
            this._popItemLink.Name = "_popItemLink";
            this._popItemLink.Size = new System.Drawing.Size(124, 22);
            this._popItemLink.Text = "Link...";
            this._popItemLink.Click += new System.EventHandler(this._popItemLink_Click);
            // 
            // _popItemReport
            // 
            this._popItemReport.Name = "_popItemReport";
            this._popItemReport.Size = new System.Drawing.Size(124, 22);
            this._popItemReport.Text = "Re&port";
            this._popItemReport.Click += new System.EventHandler(this._popItemReport_Click);
            // 
            // _popItemSetting
            // 
            this._popItemSetting.Name = "_popItemSetting";
            this._popItemSetting.Size = new System.Drawing.Size(124, 22);
            this._popItemSetting.Text = "Setting..";
            this._popItemSetting.Click += new System.EventHandler(this._popItemSetting_Click);
            // 
            // _popItemStop
            // 
            this._popItemStop.Name = "_popItemStop";
            this._popItemStop.Size = new System.Drawing.Size(124, 22);
            this._popItemStop.Text = "&Stop";
            this._popItemStop.Click += new System.EventHandler(this._popItemStop_Click);
            // 
            // _popItemClose
            // 
            this._popItemClose.Name = "_popItemClose";
            this._popItemClose.Size = new System.Drawing.Size(124, 22);
            this._popItemClose.Text = "&Close";
            this._popItemClose.Click += new System.EventHandler(this._popItemClose_Click);
            // 
            // _ChildFrame
            // 
            this._ChildFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._ChildFrame.AutoScroll = true;
            this._ChildFrame.BackColor = System.Drawing.Color.Transparent;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_CAST;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 9:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_IxlaRio;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 12:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_Honeywell;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 22:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_LUI;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 23:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_Velritia;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 24:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_HMIRuntime;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 26:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_MELLAVIK;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 28:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_OBROVAN;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 29:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_VP;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                case 34:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK_VM;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
                default:
                    this._ChildFrame.BackgroundImage = global::PanelExpress.Properties.Resources.PanelSimBK;
                    this._ChildFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                    break;
            }
            this._ChildFrame.CausesValidation = false;
            this._ChildFrame.Controls.Add(this._ChildView);
            this._ChildFrame.Controls.Add(this._btnMain);
            this._ChildFrame.Location = new System.Drawing.Point(4, 38);
            this._ChildFrame.Margin = new System.Windows.Forms.Padding(0);
            this._ChildFrame.Name = "_ChildFrame";
            this._ChildFrame.Size = new System.Drawing.Size(788, 518);
            this._ChildFrame.TabIndex = 3;
            this._ChildFrame.Paint += new System.Windows.Forms.PaintEventHandler(this._ChildFrame_Paint);
            this._ChildFrame.MouseClick += new System.Windows.Forms.MouseEventHandler(this._ChildFrame_MouseClick);
            // 
            // _ChildView
            // 
            this._ChildView.BackColor = System.Drawing.Color.WhiteSmoke;
            this._ChildView.Location = new System.Drawing.Point(14, 30);
            this._ChildView.Name = "_ChildView";
            this._ChildView.Size = new System.Drawing.Size(507, 328);
            this._ChildView.TabIndex = 1;
            this._ChildView.Visible = false;
            this._ChildView.Paint += new System.Windows.Forms.PaintEventHandler(this._ChildView_Paint);
            this._ChildView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._ChildView_MouseMove);
            this._ChildView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._ChildFrame_MouseClick);
            this._ChildView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._ChildView_MouseDown);
            this._ChildView.MouseUp += new System.Windows.Forms.MouseEventHandler(this._ChildView_MouseUp);
            this._ChildView.MouseLeave += new System.EventHandler(this._ChildView_MouseLeave);
            this._ChildView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this._ChildView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this._ChildView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            // 
            // _btnMain
            // 
            this._btnMain.BackColor = System.Drawing.Color.Transparent;
            this._btnMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnMain.BackgroundImage")));
            this._btnMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._btnMain.ButtonImageSourceName = "Open";
            this._btnMain.ButtonText = null;
            this._btnMain.HoverGlowColor = System.Drawing.Color.MediumSpringGreen;
            this._btnMain.Location = new System.Drawing.Point(534, 144);
            this._btnMain.Margin = new System.Windows.Forms.Padding(0);
            this._btnMain.Name = "_btnMain";
            this._btnMain.PressedGlowColor = System.Drawing.Color.MidnightBlue;
            this._btnMain.Size = new System.Drawing.Size(160, 182);
            this._btnMain.TabIndex = 0;
            this._btnMain.Click += new System.EventHandler(this._btnMain_Click);
            // 
            // _opnFDlg
            // 
            this._opnFDlg.DefaultExt = "pld";
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._opnFDlg.Filter = "*.pe3 (CAST Engineer V3 File)|*.pe3";
                    break;
                case 9:
                    this._opnFDlg.Filter = "*.pe3 (IxlaRio V3 File)|*.pe3";
                    break;
                case 22:
                    this._opnFDlg.Filter = "*.pe3 (LUI SCADA V3 File)|*.pe3";
                    break;
                case 23:
                    this._opnFDlg.Filter = "*.pe3 (Velritia HMI on PC V3 File)|*.pe3";
                    break;
                case 24:
                    this._opnFDlg.Filter = "*.pe3 (WebAccess HMI Runtime V3 File)|*.pe3";
                    break;
                case 26:
                    this._opnFDlg.Filter = "*.pe3 (MELLAVIK-Brinomex V3 File)|*.pe3";
                    break;
                case 28:
                    this._opnFDlg.Filter = "*.pe3 (panelCONTROL V3 File)|*.pe3";
                    break;
                case 29:
                    this._opnFDlg.Filter = "*.pe3 (ViewPanel V3 File)|*.pe3";
                    break;
                case 34:
                    this._opnFDlg.Filter = "*.pe3 (VM Expert V3 File)|*.pe3";
                    break;
                default:
                    this._opnFDlg.Filter = "*.pe3 (PanelExpress V3 File)|*.pe3";
                    break;
            }
            // 
            // _clkPanel
            // 
            this._clkPanel.Interval = MainForm.CLKPANEL_INTERVAL;
            this._clkPanel.Tick += new System.EventHandler(this._clkPanel_Tick);
            // 
            // _clkShow
            // 
            this._clkShow.Interval = MainForm.SHOW_SECURITY_ERROR_INTERVAL;
            this._clkShow.Tick += new System.EventHandler(this._clkShow_Tick);
            // 
            // _clkWatch
            // 
            this._clkWatch.Interval = MainForm.CLKWATCH_INTERVAL;
            this._clkWatch.Tick += new System.EventHandler(this._clkWatch_Tick);
            // 
            // _clkStop
            // 
            this._clkStop.Interval = MainForm.CLKSTOP_INVTERAL;
            this._clkStop.Tick += new System.EventHandler(this._clkStop_Tick);
            // 
            // _clkPCCameraView
            // 
            this._clkPCCameraView.Interval = 17;
            this._clkPCCameraView.Tick += new System.EventHandler(this._clkPCCameraView_Tick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Aquamarine;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            // MainMenuStrip keeps the base form's title-bar menu: Mono's setter throws on null.
            this.MinimizeBox = true;
            this.Name = "MainForm";
            this.ShowIcon = true;
            this.ShowInTaskbar = true;
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.Controls.SetChildIndex(this._picbIcon, 0);
            this.Controls.SetChildIndex(this._lblWndTitle, 0);
            this.Controls.SetChildIndex(this._TitleBar, 0);
            this.Controls.SetChildIndex(this._MainFrame, 0);
            this._MainFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this._ToolBar.ResumeLayout(false);
            this._ToolBar.PerformLayout();
            this._popMnuHelp.ResumeLayout(false);
            this._popMnuTools.ResumeLayout(false);
            this._popMnuSkinChange.ResumeLayout(false);
            this._popMenuLang.ResumeLayout(false);
            this._popMnuPnlSimRClk.ResumeLayout(false);
            this._ChildFrame.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
