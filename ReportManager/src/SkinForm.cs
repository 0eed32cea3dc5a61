/*
 * Builds a borderless report window whose title bar, three edge strips and window buttons are
 * drawn from a shared background image and then covered with a semi-transparent colour mask.
 * SetSkinStyle must run before the form is shown: it makes that chrome visible, records the normal
 * size, clips the form and system menu to rounded regions and creates the mask brush that every
 * paint handler uses. Mouse handlers on the title and edge panels note on MouseMove which zone the
 * cursor is in, and on MouseDown send a move or resize request to the window through
 * PmReportManager. Activation changes the mask colour and alpha and enables or disables child
 * controls, while SizeChanged and Resize keep the panels, document area and clip region in step
 * with the form size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ReportManager.Properties;
using Microsoft.Reporting;
namespace ReportManager
{
    class SkinForm : Form//shadow Form
    {
        #region variables	//全部的变量
        /// <summary>
        /// Size of the bounding square for each corner arc in ResetDrawRegion, and also the gap
        /// kept between the system menu and the form's right edge.
        /// </summary>
        private const int RND_CORNER_MAIN_FORM = 12;

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click as a click on the
        /// caption, so the borderless form can be dragged from the title controls.
        /// </summary>
        protected const int WM_NCLBUTTONDOWN = 0xA1;
        protected const int HT_CAPTION = 0x2;
        /// <summary>
        /// Used with the WMSZ_ values below as the command of WM_SYSCOMMAND.
        /// </summary>
        protected const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Each value is SC_SIZE (0xF000) plus a Win32 WMSZ edge code, so sending it through
        /// WM_SYSCOMMAND starts the system sizing loop from that edge or corner.
        /// </summary>
        protected const int WMSZ_LEFT = 0xF001;
        protected const int WMSZ_RIGHT = 0xF002;
        protected const int WMSZ_TOP = 0xF003;
        protected const int WMSZ_TOPLEFT = 0xF004;
        protected const int WMSZ_TOPRIGHT = 0xF005;
        protected const int WMSZ_BOTTOM = 0xF006;
        protected const int WMSZ_BOTTOMLEFT = 0xF007;
        protected const int WMSZ_BOTTOMRIGHT = 0xF008;
        #endregion


        
        /// <summary>
        /// Title strip 29 px high holding the system menu, icon and caption label; it also acts as
        /// the top resize and move zone.
        /// </summary>
        protected PanelNew _panelTitle;
        /// <summary>
        /// 5 px strip along the bottom edge that handles bottom and bottom-corner resizing.
        /// </summary>
        protected PanelNew panel_bottom;
        /// <summary>
        /// 4 px strip on the left edge; it is hidden when the form is maximized.
        /// </summary>
        protected PanelNew panel_left;
        protected PanelNew panel_right;
        protected PictureBox _pictureBoxIcon;
        /// <summary>
        /// Holds close, full-screen and minimize items in that order; full-screen and minimize
        /// start hidden and disabled.
        /// </summary>
        protected MenuStrip _SystemMenu;
        protected ToolStripMenuItem _menuItemClose;
        protected ToolStripMenuItem _menuItemFullScreen;
        protected ToolStripMenuItem _menuItemMin;
        protected Label _labelTitleBar;
        /// <summary>
        /// Document area; it is added to Controls only by SetSkinStyle(1).
        /// </summary>
        protected WeifenLuo.WinFormsUI.Docking.DockPanel _dockPanelDocument;
        /// <summary>
        /// Mask alpha applied on activation whenever the mask colour is not MidnightBlue.
        /// </summary>
        protected const int VISTA_FORM_SKIN_ALPHA = 80;
        /// <summary>
        /// Set by the title MouseMove when the cursor is in the inner zone and cleared on the next
        /// title MouseDown, so a drag needs a fresh MouseMove first.
        /// </summary>
        private bool wndMove = false;
        /// <summary>
        /// 窗体蒙板底层颜色,蒙板底层颜色搞不清原理,但Tab标签和文档区域都要蒙一层MidnightBlue色皮肤才折衷:P
        /// </summary>
        protected static Color s_colorFrame = Color.MidnightBlue;
        /// <summary>
        /// Edge-zone flags: MouseMove sets one of them for its panel and MouseDown turns the set
        /// flag into a WM_SYSCOMMAND resize and clears it.
        /// </summary>
        private bool zoomLeft = false;
        private bool zoomRight = false;
        private bool zoomBottom = false;
        private bool zoomBottomLeft = false;
        private bool zoomBottomRight = false;
        private bool zoomTop = false;
        private bool zoomTopLeft = false;
        private bool zoomTopRight = false;
        /// <summary>
        /// Left and right edges of the title strip, which resize with WMSZ_LEFT and WMSZ_RIGHT.
        /// </summary>
        private bool zoomTopH = false;
        private bool zoomTopV = false;

        /// <summary>
        /// The configured mask colour; m_BackGroundBrushColor is the colour actually painted, which
        /// differs from this one only while the form is inactive.
        /// </summary>
        private Color m_BackGroundMaskColor = Color.MidnightBlue;
        private Color m_BackGroundBrushColor = Color.MidnightBlue;

        /// <summary>
        /// Brush shared by every paint handler; it stays null until ResetBackgroundBrush runs, so
        /// paint handlers must not run before that.
        /// </summary>
        private SolidBrush m_lgbBackGround;
        /// <summary>
        /// Alpha of the mask brush, 0 to 255 as Color.FromArgb requires; this class sets it to 0,
        /// 80 or 150.
        /// </summary>
        private int m_nBGMaskAlpha;
        /// <summary>
        /// Source image for all chrome painting; it must be set through BackGroundImage before the
        /// runtime paint handlers run, as they pass it straight to DrawImage.
        /// </summary>
        private Image backGroundImage;
        /// <summary>
        /// Size restored by SetFormDefaultSize; the defaults match the designer ClientSize of
        /// 982x658, and SetSkinStyle(1) and SizeChanged in the Normal state overwrite them.
        /// </summary>
        private Size _formRawSize = new Size(982, 658);
        private Size _documentRawSize = new Size(974, 596);
        /// <summary>
        /// Stays 0 until SetSkinStyle; only style 1 turns on the Resize and SizeChanged handling
        /// and the picture-box icon.
        /// </summary>
        private byte skinStyle;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// When false, every sizing, maximize and restore path exits early, but the title strip's
        /// inner zone can still move the window.
        /// </summary>
        public bool couldChangeSize = true;



        /// <summary>
        /// General Constructor
        /// </summary>
        public SkinForm()
        {
            // Controls must exist before the handlers below are attached to them.
            InitializeComponent();
            // Skinned painting is attached only when GlobalClass.RunTimeMode is true; otherwise
            // the panels and menu items keep their default painting.
            if (GlobalClass.RunTimeMode)
            {
                _panelTitle.Paint += new PaintEventHandler(_panelTitle_Paint);
                this.panel_left.Paint += new PaintEventHandler(panel_left_Paint);
                this.panel_right.Paint += new PaintEventHandler(panel_right_Paint);
                this.panel_bottom.Paint += new PaintEventHandler(panel_bottom_Paint);
                this._labelTitleBar.Paint += new PaintEventHandler(_labelTitleBar_Paint);
                this._menuItemClose.Paint += new PaintEventHandler(MaskBarButton);
                this._menuItemFullScreen.Paint += new PaintEventHandler(MaskBarButton);
                this._menuItemMin.Paint += new PaintEventHandler(MaskBarButton);
            }
            //改变默认的用户绘图方式
            this.SetStyle(ControlStyles.UserPaint, true);
            // Together with UserPaint and DoubleBuffer this routes all drawing through WM_PAINT
            // into an off-screen buffer, so the image plus mask is not drawn twice.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            // Lower limit on how far the system sizing loop can shrink the form.
            this.MinimumSize = new Size(329, 241);
        }

        #region common methods//通用方法
        /// <summary>
        /// 设定标题栏风格 值为(1|2)
        /// </summary>
        /// <param name="style">1为dfWINMOBILE,2为dfAUTOHIDENOTICEICON</param>
        public void SetSkinStyle(byte style)
        {
            // Stored so SetIcon, Resize and SizeChanged can branch on it later.
            this.skinStyle = style;
            switch (style)
            {
                // Style 1 shows the docking document area, makes the form an MDI container and
                // records the current sizes as the restore size.
                case 1:
                    {
                        // ResizeRedraw repaints the whole form on every size change, so stretched
                        // chrome images never keep stale parts.
                        SetStyle(ControlStyles.ResizeRedraw, true);
                        _dockPanelDocument.Visible = true;
                        this.Controls.Add(_dockPanelDocument);
                        this._panelTitle.Visible = true;
                        this.panel_left.Visible = true;
                        this.panel_right.Visible = true;
                        this.panel_bottom.Visible = true;

                        this.IsMdiContainer = true;
                        _formRawSize.Width = this.Width;
                        _formRawSize.Height = this.Height;
                        _documentRawSize.Width = this._dockPanelDocument.Width;
                        _documentRawSize.Height = this._dockPanelDocument.Height;
                        // Puts the menu flush right with a margin; with the default width 982 and
                        // menu width 76 the menu lands at x = 982 - 76 - 12 = 894, y = -2.
                        _SystemMenu.Location = new Point(this.Width - _SystemMenu.Width - RND_CORNER_MAIN_FORM, -2);
                        // Clips the form to its rounded outline at the current size.
                        ResetDrawRegion();
                        // Sets the mask back to the static frame colour, so any mask colour set
                        // earlier is replaced here.
                        m_BackGroundMaskColor = s_colorFrame;
                        ResetBackgroundBrush();

                        // Passing false rounds only the bottom two corners of the menu, with 15 px
                        // arcs.
                        ResetDrawRegion(_SystemMenu, 15, false);
                        break;
                    }
                // Style 2 shows the same chrome without the document area and shrinks the menu to
                // the close button alone.
                case 2:
                    {
                        this._panelTitle.Visible = true;
                        this.panel_left.Visible = true;
                        this.panel_right.Visible = true;
                        this.panel_bottom.Visible = true;

                        _menuItemClose.Width = 28;
                        // Menu width follows the close item, so with 28 px and the default form
                        // width the menu sits at x = 982 - 28 - 12 = 942.
                        _SystemMenu.Width = _menuItemClose.Width;
                        _SystemMenu.Location = new Point(this.Width - _SystemMenu.Width - RND_CORNER_MAIN_FORM, -2);
                        ResetDrawRegion();
                        m_BackGroundMaskColor = s_colorFrame;
                        ResetBackgroundBrush();
                        ResetDrawRegion(_SystemMenu, 15, false);
                        break;
                    }
            }
        }


        /// <summary>
        /// value must be an Icon, or the cast throws.
        /// </summary>
        public void SetIcon(object value)
        {
            // Style 1 shows the icon as a bitmap in the title picture box; any other style sets
            // the form's own Icon.
            if (this.skinStyle == 1)
            {
                Icon icon = (Icon)value;
                _pictureBoxIcon.Image = icon.ToBitmap();
            }
            else
            {
                Icon = (Icon)value;
            }
        }
        #endregion



        #region Disposal//销毁接口区域
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the mask brush and regions are not.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion//销毁接口区域结束

        #region override callback//虚函数回调区域

        /// <summary>
        /// Restores the active look only in the Normal state; a maximized or minimized form keeps
        /// whatever mask it had.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (this.WindowState == FormWindowState.Normal)
            {
                // The default MidnightBlue mask gets alpha 0, so the chrome shows the raw image;
                // any other colour is laid over at alpha 80.
                if (m_BackGroundMaskColor == Color.MidnightBlue)
                {
                    m_nBGMaskAlpha = 0;
                }
                else
                {
                    m_nBGMaskAlpha = VISTA_FORM_SKIN_ALPHA;
                }
                // Reverts the painted colour from the lighter inactive shade back to the
                // configured mask colour.
                m_BackGroundBrushColor = m_BackGroundMaskColor;
                ResetBackgroundBrush();

                // 启用菜单项
                foreach (ToolStripMenuItem ctrl in _SystemMenu.Items)
                {
                    if (ctrl.Visible)
                    {
                        ctrl.Enabled = true;
                    }
                }
                foreach (Control ctrl in this.Controls)
                {
                    // A child named toolStrip_report is never switched by activation changes.
                    if (ctrl.Visible && !ctrl.Name.Equals("toolStrip_report"))
                    {
                        ctrl.Enabled = true;
                    }
                }
                // Repaints so the new brush shows across all panels.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Dims the chrome and disables controls while the form is inactive, but only in the Normal
        /// state.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (this.WindowState == FormWindowState.Normal)
            {
                // A stronger alpha than the active 80 makes the wash clearly visible.
                m_nBGMaskAlpha = 150;
                if (m_BackGroundMaskColor == Color.MidnightBlue)
                {
                    // With the default mask the inactive wash is plain white at alpha 150.
                    m_BackGroundBrushColor = Color.White;
                }
                else
                {
                    // Any other mask is averaged with white channel by channel with integer
                    // division; for mask (0, 0, 128) this gives ((255+0)/2, (255+0)/2,
                    // (255+128)/2) = (127, 127, 191).
                    m_BackGroundBrushColor = Color.FromArgb((Color.White.R + m_BackGroundMaskColor.R) / 2, (Color.White.G + m_BackGroundMaskColor.G) / 2, (Color.White.B + m_BackGroundMaskColor.B) / 2);
                }
                ResetBackgroundBrush();
                // 不启用菜单项

                foreach (ToolStripMenuItem ctrl in _SystemMenu.Items)
                {
                    if (ctrl.Visible)
                    {
                        ctrl.Enabled = false;
                    }
                }
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl.Visible && !ctrl.Name.Equals("toolStrip_report"))
                    {
                        ctrl.Enabled = false;
                    }
                }
                this.Invalidate();
            }
            // Clears any resize cursor left by the edge panels, whatever the window state.
            this.Cursor = Cursors.Default;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With this flag Windows paints all descendants bottom to top in one
                // double-buffered pass, which keeps the overlapping skinned panels from
                // flickering.
                cp.ExStyle |= 0x02000000;//WS_EX_COMPOSITED （C#中 0x02000000精确分层）
                return cp;
            }
        }
        #endregion//虚函数回调区域结束

        #region WinForm
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            _panelTitle = new PanelNew();
            panel_bottom = new PanelNew();
            panel_left = new PanelNew();
            panel_right = new PanelNew();
            _pictureBoxIcon = new PictureBox();
            _SystemMenu = new MenuStrip();
            _menuItemClose = new ToolStripMenuItem();
            _menuItemFullScreen = new ToolStripMenuItem();
            _menuItemMin = new ToolStripMenuItem();
            _labelTitleBar = new Label();
            _dockPanelDocument = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            _panelTitle.SuspendLayout();
            panel_bottom.SuspendLayout();
            panel_left.SuspendLayout();
            panel_right.SuspendLayout();
            _SystemMenu.SuspendLayout();
            _pictureBoxIcon.SuspendLayout();
            _labelTitleBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_pictureBoxIcon)).BeginInit();
            SuspendLayout();
            // 
            // _panelTitle
            // 
            _panelTitle.Controls.Add(_SystemMenu);
            _panelTitle.Controls.Add(_pictureBoxIcon);
            _panelTitle.Controls.Add(_labelTitleBar);
            _panelTitle.Location = new Point(-1, 0);
            _panelTitle.Name = "_panelTitle";
            _panelTitle.Size = new Size(983, 29);
            _panelTitle.TabIndex = 0;
            _panelTitle.Visible = false;
            _panelTitle.MouseMove += new MouseEventHandler(_panelTitle_MouseMove);
            _panelTitle.MouseDown += new MouseEventHandler(_panelTitle_MouseDown);
            // 
            // _SystemMenu
            // 
            _SystemMenu.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            _SystemMenu.AutoSize = false;
            _SystemMenu.BackColor = Color.Transparent;
            _SystemMenu.Dock = DockStyle.None;
            _SystemMenu.Font = new Font("宋体", 8.25F);
            _SystemMenu.GripMargin = new Padding(0);
            _SystemMenu.Items.AddRange(new ToolStripItem[] { _menuItemClose, _menuItemFullScreen, _menuItemMin });
            _SystemMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            _SystemMenu.Location = new Point(886, -4);
            _SystemMenu.Margin = new Padding(0, 0, 0, 2);
            _SystemMenu.Name = "_SystemMenu";
            _SystemMenu.Padding = new Padding(0);
            _SystemMenu.Size = new Size(76, 20);
            _SystemMenu.TabIndex = 0;
            _SystemMenu.Text = "_SystemMenu";
            // 
            // _menuItemClose
            // 
            _menuItemClose.Alignment = ToolStripItemAlignment.Right;
            _menuItemClose.AutoSize = false;
            _menuItemClose.BackColor = Color.Transparent;
            _menuItemClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _menuItemClose.Font = new Font("宋体", 8.25F);
            _menuItemClose.Image = global::ReportManager.Properties.Resources.close;
            _menuItemClose.ImageScaling = ToolStripItemImageScaling.None;
            _menuItemClose.Margin = new Padding(-4, 0, 0, 2);
            _menuItemClose.MergeAction = MergeAction.MatchOnly;
            _menuItemClose.Name = "_menuItemClose";
            _menuItemClose.Padding = new Padding(0, 0, 10, 0);
            _menuItemClose.Size = new Size(28, 18);
            _menuItemClose.Text = " ";
            _menuItemClose.Click += new EventHandler(button_close_Click);
            // 
            // _menuItemFullScreen
            // 
            _menuItemFullScreen.Alignment = ToolStripItemAlignment.Right;
            _menuItemFullScreen.AutoSize = false;
            _menuItemFullScreen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _menuItemFullScreen.Enabled = false;
            _menuItemFullScreen.Font = new Font("宋体", 8.25F);

            _menuItemFullScreen.Image = global::ReportManager.Properties.Resources.btn_FullScreen;
            _menuItemFullScreen.ImageScaling = ToolStripItemImageScaling.None;
            _menuItemFullScreen.Margin = new Padding(-3, 0, 0, 2);
            _menuItemFullScreen.MergeAction = MergeAction.MatchOnly;
            _menuItemFullScreen.Name = "_menuItemFullScreen";
            _menuItemFullScreen.Padding = new Padding(0);
            _menuItemFullScreen.Size = new Size(28, 18);
            _menuItemFullScreen.Visible = false;
            _menuItemFullScreen.Click += new EventHandler(_menuItemFullScreen_Click);
            // 
            // _menuItemMin
            // 
            _menuItemMin.Alignment = ToolStripItemAlignment.Right;
            _menuItemMin.AutoSize = false;
            _menuItemMin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _menuItemMin.Enabled = false;
            _menuItemMin.Font = new Font("宋体", 8.25F);
            _menuItemMin.Image = global::ReportManager.Properties.Resources.btn_Min;
            _menuItemMin.ImageScaling = ToolStripItemImageScaling.None;
            _menuItemMin.Margin = new Padding(-3, 0, 0, 2);
            _menuItemMin.MergeAction = MergeAction.MatchOnly;
            _menuItemMin.Name = "_menuItemMin";
            _menuItemMin.Padding = new Padding(1, 0, 0, 0);
            _menuItemMin.Size = new Size(27, 18);
            _menuItemMin.Text = "_";
            _menuItemMin.Visible = false;
            _menuItemMin.Click += new EventHandler(_menuItemMin_Click);
            // 
            // _pictureBoxIcon
            // 
            _pictureBoxIcon.BackColor = Color.Transparent;
            _pictureBoxIcon.Location = new Point(12, 6);
            _pictureBoxIcon.Name = "_pictureBoxIcon";
            _pictureBoxIcon.Size = new Size(20, 20);
            _pictureBoxIcon.SizeMode = PictureBoxSizeMode.Zoom;
            _pictureBoxIcon.TabIndex = 1;
            _pictureBoxIcon.TabStop = false;
            _pictureBoxIcon.MouseDown += new MouseEventHandler(_pictureBoxIcon_MouseDown);
            // 
            // _labelTitleBar
            // 
            _labelTitleBar.AutoSize = false;
            _labelTitleBar.BackColor = Color.Transparent;
            _labelTitleBar.Font = new Font("宋体", 10F, FontStyle.Bold);
            _labelTitleBar.ForeColor = Color.White;
            _labelTitleBar.Location = new Point(36, 7);
            _labelTitleBar.Name = "_labelTitleBar";
            _labelTitleBar.Size = new Size(111, 14);
            _labelTitleBar.TabIndex = 3;
            _labelTitleBar.Text = "ReportManager";
            _labelTitleBar.MouseDown += new MouseEventHandler(_labelTitleBar_MouseDown);
            // 
            // _dockPanelDocument
            // 
            _dockPanelDocument.AutoSize = false;
            _dockPanelDocument.Cursor = global::System.Windows.Forms.Cursors.Default;
            _dockPanelDocument.Location = new Point(4, 58);
            _dockPanelDocument.Name = "_dockPanelDocument";
            _dockPanelDocument.Size = new Size(972, 595);
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new Font("微软雅黑", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = SystemColors.Control;
            dockPanelGradient2.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = SystemColors.ControlLight;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new Font("微软雅黑", 9F);
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = SystemColors.Control;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = SystemColors.ControlLight;
            dockPanelGradient3.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = Color.Transparent;
            tabGradient7.StartColor = Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            _dockPanelDocument.Skin = dockPanelSkin1;
            _dockPanelDocument.TabIndex = 4;
            _dockPanelDocument.Visible = false;
            // 
            // panel_bottom
            // 
            panel_bottom.Location = new Point(-1, 653);
            panel_bottom.Name = "panel_bottom";
            panel_bottom.Size = new Size(982, 5);
            panel_bottom.TabIndex = 0;
            panel_bottom.Visible = false;
            panel_bottom.MouseMove += new MouseEventHandler(panel_bottom_MouseMove);
            panel_bottom.MouseDown += new MouseEventHandler(panel_bottom_MouseDown);
            // 
            // panel_left
            // 
            panel_left.Location = new Point(0, 29);
            panel_left.Name = "panel_left";
            panel_left.Size = new Size(4, 658);
            panel_left.TabIndex = 1;
            panel_left.Visible = false;
            panel_left.MouseMove += new MouseEventHandler(panel_left_MouseMove);
            panel_left.MouseDown += new MouseEventHandler(panel_left_MouseDown);
            // 
            // panel_right
            // 
            panel_right.Location = new Point(978, 29);
            panel_right.Name = "panel_right";
            panel_right.Size = new Size(4, 658);
            panel_right.TabIndex = 1;
            panel_right.Visible = false;
            panel_right.MouseMove += new MouseEventHandler(panel_right_MouseMove);
            panel_right.MouseDown += new MouseEventHandler(panel_right_MouseDown);
            // 
            // SkinForm
            // 
            ClientSize = new Size(982, 658);
            Controls.Add(_panelTitle);
            Controls.Add(panel_left);
            Controls.Add(panel_right);
            Controls.Add(panel_bottom);
            Cursor = global::System.Windows.Forms.Cursors.Default;
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "SkinForm";
            Text = "MainForm";
            SizeChanged += new EventHandler(SkinForm_SizeChanged);
            Resize += new EventHandler(MainForm_Resize);
            _panelTitle.ResumeLayout(false);
            _panelTitle.PerformLayout();
            panel_bottom.ResumeLayout(false);
            panel_bottom.PerformLayout();
            panel_left.ResumeLayout(false);
            panel_left.PerformLayout();
            panel_right.ResumeLayout(false);
            panel_right.PerformLayout();
            _pictureBoxIcon.ResumeLayout(false);
            _pictureBoxIcon.PerformLayout();
            _labelTitleBar.ResumeLayout(false);
            _labelTitleBar.PerformLayout();
            _SystemMenu.ResumeLayout(false);
            _SystemMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_pictureBoxIcon)).EndInit();
            ResumeLayout(false);

        }
        #endregion//以下的分区是WinForm

        #region 鼠标响应区域
        /// <summary>
        /// Toggles between the work-area maximized layout and the recorded normal size; the item
        /// starts hidden and disabled.
        /// </summary>
        private void _menuItemFullScreen_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                SetFormMaximumSize();
            }
            else
            {
                SetFormDefaultSize();
            }
        }
        private void _menuItemMin_Click(object sender, EventArgs e)
        {
            // Skips setting the state when the form is already minimized.
            if (this.WindowState != FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }
        /// <summary>
        /// A double click on the icon toggles maximize and restore; a single left press starts a
        /// window drag unless the form is maximized.
        /// </summary>
        private void _pictureBoxIcon_MouseDown(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (e.Button == MouseButtons.Left)
            {
                // Clicks is 2 only for the second press of a double click, so the first press of
                // that pair has already started a drag.
                if (e.Clicks == 2)
                {
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        SetFormMaximumSize();
                    }
                    else
                    {
                        SetFormDefaultSize();
                    }
                }
                else
                {
                    if (this.WindowState != FormWindowState.Maximized)
                    {
                        // Releasing capture first lets the window take the mouse for the drag that
                        // the message starts.
                        PmReportManager.ReleaseCapture();
                        PmReportManager.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Same behaviour as the icon: double click toggles maximize and restore, a single left
        /// press drags.
        /// </summary>
        private void _labelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks == 2)
                {
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        SetFormMaximumSize();
                    }
                    else
                    {
                        SetFormDefaultSize();
                    }
                }
                else
                {
                    if (this.WindowState != FormWindowState.Maximized)
                    {
                        PmReportManager.ReleaseCapture();
                        PmReportManager.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the title strip into zones with a 5 px margin: the top-left and top-right 5x5
        /// corners resize diagonally, the rest of the left and right 5 px columns resize
        /// horizontally, the top 5 px rows resize vertically, and the inner area moves the window.
        /// </summary>
        private void _panelTitle_MouseMove(object sender, MouseEventArgs e)
        {
             Point cursorThisControl = e.Location;
             // With sizing switched off only the inner move zone is recognised, so the window can
             // still be dragged.
             if (!couldChangeSize)
             {
                 this.Cursor = Cursors.Default;
                 // Coordinates exactly on a boundary, such as X = 5 with Y = 10, match no zone, so
                 // every flag keeps its previous value.
                 if (cursorThisControl.X > 5 && cursorThisControl.X < this.Width - 5 && cursorThisControl.Y > 5)
                 {
                     this.Cursor = Cursors.Default;
                     zoomTopLeft = false;
                     zoomTopRight = false;
                     zoomTop = false;
                     wndMove = true;
                     zoomTopH = false;
                     zoomTopV = false;
                 }
                 return;
             }
            // A maximized form has no resize or move zones, so stale flags from before maximizing
            // remain.
            if (this.WindowState != FormWindowState.Maximized)
            {
                if (e.Clicks < 2)
                {
                    if (cursorThisControl.X > 5 && cursorThisControl.X < this.Width - 5 && cursorThisControl.Y > 5)
                    {
                        this.Cursor = Cursors.Default;
                        zoomTopLeft = false;
                        zoomTopRight = false;
                        zoomTop = false;
                        wndMove = true;
                        zoomTopH = false;
                        zoomTopV = false;
                    }

                    // Left column: Y below 5 means the top-left corner, otherwise the left edge.
                    if (cursorThisControl.X < 5)
                    {
                        if (cursorThisControl.Y < 5)
                        {
                            this.Cursor = Cursors.SizeNWSE;
                            zoomTopLeft = true;
                            zoomTopRight = false;
                            zoomTop = false;
                            wndMove = false;
                            zoomTopH = false;
                            zoomTopV = false;
                        }
                        else
                        {
                            this.Cursor = Cursors.SizeWE;
                            zoomTopLeft = false;
                            zoomTopRight = false;
                            zoomTop = false;
                            wndMove = false;
                            zoomTopH = true;
                            zoomTopV = false;
                        }
                    }
                    else
                    {
                        // Right column, judged against the form width because the strip spans the
                        // whole form.
                        if (cursorThisControl.X > this.Width - 5)
                        {
                            if (cursorThisControl.Y < 5)
                            {
                                this.Cursor = Cursors.SizeNESW;
                                zoomTopLeft = false;
                                zoomTopRight = true;
                                zoomTop = false;
                                wndMove = false;
                                zoomTopH = false;
                                zoomTopV = false;
                            }
                            else
                            {
                                this.Cursor = Cursors.SizeWE;
                                zoomTopLeft = false;
                                zoomTopRight = false;
                                zoomTop = false;
                                wndMove = false;
                                zoomTopH = false;
                                zoomTopV = true;
                            }
                        }
                        else
                        {
                            // Between the side columns only the top 5 px rows resize; the inner
                            // area was handled above.
                            if (cursorThisControl.Y < 5)
                            {
                                this.Cursor = Cursors.SizeNS;
                                zoomTopLeft = false;
                                zoomTopRight = false;
                                zoomTop = true;
                                wndMove = false;
                                zoomTopH = false;
                                zoomTopV = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Acts on whichever flag the last MouseMove set; each branch clears its flag after sending
        /// its message so a later press cannot repeat it.
        /// </summary>
        private void _panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Lets a move through even when sizing is off, matching the reduced MouseMove zones.
            if (!couldChangeSize && !wndMove)
                return;
            if (zoomTop)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_TOP, 0);
                zoomTop = false;
            }

            if (zoomTopLeft)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_TOPLEFT, 0);
                zoomTopLeft = false;
            }

            if (zoomTopRight)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_TOPRIGHT, 0);
                zoomTopRight = false;
            }

            // The left column of the title strip resizes from the left edge.
            if (zoomTopH)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_LEFT, 0);
                zoomTopH = false;
            }

            // The right column of the title strip resizes from the right edge.
            if (zoomTopV)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                zoomTopV = false;
            }

            if (wndMove)
            {
                // Only a left press drags, but wndMove is cleared for any button.
                if (e.Button == MouseButtons.Left)
                {
                    PmReportManager.ReleaseCapture();
                    PmReportManager.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
                wndMove = false;
            }
            //双击放大显示器
            if (e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    SetFormMaximumSize();
                }
                else
                {
                    SetFormDefaultSize();
                }
            }
        }

        /// <summary>
        /// The whole left strip is a resize zone, so moving over it arms zoomLeft and shows the
        /// horizontal cursor.
        /// </summary>
        private void panel_left_MouseMove(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (this.WindowState != FormWindowState.Maximized)
            {
                this.Cursor = Cursors.SizeWE;
                zoomLeft = true;
            }
        }
        /// <summary>
        /// Starts the left-edge sizing loop only if MouseMove armed it.
        /// </summary>
        private void panel_left_MouseDown(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (zoomLeft)
            {
                this.Cursor = Cursors.SizeWE;
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_LEFT, 0);
                zoomLeft = false;
            }
        }
        private void panel_right_MouseMove(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (this.WindowState != FormWindowState.Maximized)
            {
                this.Cursor = Cursors.SizeWE;
                zoomRight = true;
            }
        }
        /// <summary>
        /// Starts the right-edge sizing loop only if MouseMove armed it.
        /// </summary>
        private void panel_right_MouseDown(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (zoomRight)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                zoomRight = false;
            }
        }

        /// <summary>
        /// Splits the bottom strip by X: under 5 px is the bottom-left corner, past Width - 5 the
        /// bottom-right corner, and anything else the bottom edge.
        /// </summary>
        private void panel_bottom_MouseMove(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (this.WindowState != FormWindowState.Maximized)
            {
                Point cursorThisControl = e.Location;
                if (cursorThisControl.X < 5)
                {
                    this.Cursor = Cursors.SizeNESW;
                    zoomBottomLeft = true;
                    zoomBottomRight = false;
                    zoomBottom = false;
                }
                else
                {
                    if (cursorThisControl.X > this.Width - 5)
                    {
                        this.Cursor = Cursors.SizeNWSE;
                        zoomBottomLeft = false;
                        zoomBottomRight = true;
                        zoomBottom = false;
                    }
                    else
                    {
                        this.Cursor = Cursors.SizeNS;
                        zoomBottomLeft = false;
                        zoomBottomRight = false;
                        zoomBottom = true;
                    }
                }
            }
        }
        /// <summary>
        /// At most one bottom flag is set by MouseMove, so at most one of these sizing loops
        /// starts.
        /// </summary>
        private void panel_bottom_MouseDown(object sender, MouseEventArgs e)
        {
            if (!couldChangeSize)
                return;
            if (zoomBottom)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                zoomBottom = false;
            }

            if (zoomBottomLeft)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMLEFT, 0);
                zoomBottomLeft = false;
            }

            if (zoomBottomRight)
            {
                PmReportManager.ReleaseCapture();
                PmReportManager.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                zoomBottomRight = false;
            }
        }


        /// <summary>
        /// Limits the maximized size to the primary screen's working area, 2 px wider, so the form
        /// does not cover the taskbar.
        /// </summary>
        protected virtual void SetFormMaximumSize()
        {
            if (!couldChangeSize)
                return;
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width + 2, Screen.PrimaryScreen.WorkingArea.Height);
            this.WindowState = FormWindowState.Maximized;
            // Moves the document area to the left edge and fills the work area under the 58 px
            // header.
            if (this._dockPanelDocument.Visible)
            {
                this._dockPanelDocument.Location = new Point(0, 58);
                this._dockPanelDocument.Width = Screen.PrimaryScreen.WorkingArea.Width;
                this._dockPanelDocument.Height = Screen.PrimaryScreen.WorkingArea.Height - 58;
            }
            this._panelTitle.Width = Screen.PrimaryScreen.WorkingArea.Width + 2;
            // The edge strips are hidden because a maximized form cannot be resized.
            this.panel_bottom.Visible = false;
            this.panel_left.Visible = false;
            this.panel_right.Visible = false;
        }

        /// <summary>
        /// Shows the edge strips again and returns to _formRawSize; with 982x658 the document area
        /// becomes 973x594 at (4, 58) and the bottom strip sits at y = 653.
        /// </summary>
        protected virtual void SetFormDefaultSize()
        {
            if (!couldChangeSize)
                return;
            this.panel_bottom.Visible = true;
            this.panel_left.Visible = true;
            this.panel_right.Visible = true;
            this.Width = _formRawSize.Width;
            this.Height = _formRawSize.Height;
            this.WindowState = FormWindowState.Normal;
            this._dockPanelDocument.Location = new Point(4, 58);
            // The 9 and 64 px margins leave room for the side strips and for the title and header
            // above the document area.
            this._dockPanelDocument.Width = this.Width - 9;
            this._dockPanelDocument.Height = this.Height - 64;
            this._panelTitle.Width = _formRawSize.Width + 4;

            this.panel_bottom.Location = new Point(-1, this.Height - 5);
            this.panel_bottom.Width = this.Width + 4;
            this.panel_bottom.Height = 5;

            this.panel_left.Height = this.Height;
            this.panel_right.Height = this.Height;
        }


        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        /// <summary>
        /// Style 1 only: a maximized form is clipped to its client rectangle and a normal one to a
        /// rounded outline, while a minimized one keeps its current region.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (this.skinStyle == 1)
            {
                Region rgn = null;
                switch (this.WindowState)
                {
                    case FormWindowState.Maximized:
                        {
                            rgn = new Region(this.ClientRectangle);
                            break;
                        }
                    case FormWindowState.Normal:
                        {
                            using (GraphicsPath graphicsPath = new GraphicsPath())
                            {
                                // Arcs connected in one GraphicsPath are joined by straight lines,
                                // so four 16 px corner arcs make the whole outline; at width 982
                                // the right arcs start at x = 982 - 16 - 1 = 965.
                                int edgeSize = 16; //12+4 
                                graphicsPath.AddArc(0, 0, edgeSize, edgeSize, 180, 90);
                                graphicsPath.AddArc(this.Width - edgeSize - 1, 0, edgeSize, edgeSize, 270, 90);
                                graphicsPath.AddArc(this.Width - edgeSize - 1, this.Height - edgeSize - 1, edgeSize, edgeSize, 0, 90);
                                graphicsPath.AddArc(0, this.Height - edgeSize - 1, edgeSize, edgeSize, 90, 90);
                                rgn = new Region(graphicsPath);
                            }
                            break;
                        }
                    case FormWindowState.Minimized:
                        {
                            return;
                        }
                }
                this.Region = rgn;
            }
        }

        /// <summary>
        /// Sizes the label to its measured text plus 1 px, then draws the patch of the background
        /// image at (36, 7), the label's location in the title strip, under the text and the mask
        /// brush.
        /// </summary>
        private void _labelTitleBar_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);

            SizeF sizeFTrue = e.Graphics.MeasureString(_labelTitleBar.Text, _labelTitleBar.Font);
            _labelTitleBar.Width = (int)sizeFTrue.Width + 1;
            _labelTitleBar.Height = (int)sizeFTrue.Height + 1;
            e.Graphics.DrawImage(backGroundImage, new RectangleF(0, 0, _labelTitleBar.Width, _labelTitleBar.Height), new RectangleF(36, 7, _labelTitleBar.Width, _labelTitleBar.Height), GraphicsUnit.Pixel);
            e.Graphics.DrawString(_labelTitleBar.Text, _labelTitleBar.Font, new SolidBrush(_labelTitleBar.ForeColor), 0, 0);

            e.Graphics.FillRectangle(m_lgbBackGround, new RectangleF(0, 0, _labelTitleBar.Width, _labelTitleBar.Height));
        }

        /// <summary>
        /// Maximized draws the image without 6 px at each side, stretched to Width + 2; normal
        /// stretches the whole image width to Width + 4; both take the top 29 rows and then lay the
        /// mask over them.
        /// </summary>
        private void _panelTitle_Paint(object sender, PaintEventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                e.Graphics.DrawImage(backGroundImage, new Rectangle(-1 , 0, this.Width + 2, 29), new Rectangle(6, 0, backGroundImage.Width - 12, 29), GraphicsUnit.Pixel);
                e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, this.Width, 29));
            }
            else
            {
                e.Graphics.DrawImage(backGroundImage, new Rectangle(-1, 0, this.Width + 4, 29), new Rectangle(0, 0, backGroundImage.Width, 29), GraphicsUnit.Pixel);
                e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, this.Width + 4, 29));
            }
        }
        /// <summary>
        /// Stretches a 4 px column of the image, from x = 20 and y = 5, to the form height, then
        /// masks it.
        /// </summary>
        private void panel_left_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(backGroundImage, new Rectangle(0, 0, 4, this.Height), new Rectangle(20, 5, 4, backGroundImage.Height), GraphicsUnit.Pixel);
            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, 4, this.Height));
        }
        /// <summary>
        /// Stretches image rows 20 to 24 across the form width plus 2 px and masks them.
        /// </summary>
        private void panel_bottom_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(backGroundImage,
                new Rectangle(-1, 0, this.Width + 2, 5),
            new Rectangle(0, 20, backGroundImage.Width, 5),
                GraphicsUnit.Pixel);

            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(-1, 0, this.Width + 2, 5));
        }
        /// <summary>
        /// Uses the same 4 px source column as the left strip, drawn 5 px wide.
        /// </summary>
        private void panel_right_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(backGroundImage, new Rectangle(0, 0, 5, this.Height), new Rectangle(20, 5, 4, backGroundImage.Height), GraphicsUnit.Pixel);
            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, 5, this.Height));
        }

        /// <summary>
        /// Shared by all three menu items; sender must be a ToolStripMenuItem, and the item's full
        /// bounds are covered with the mask brush.
        /// </summary>
        private void MaskBarButton(object sender, PaintEventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, item.Width, item.Height));
        }
        /// <summary>
        /// Setting the image does not repaint; the new image shows on the next paint.
        /// </summary>
        public Image BackGroundImage
        {
            get { return backGroundImage; }
            set { backGroundImage = value; }
        }

        /// <summary>
        /// 应用程序主窗体框架线颜色,蒙板遮罩颜色
        /// </summary>
        public Color BackGroundMaskColor
        {
            get { return m_BackGroundMaskColor; }
            // Changes both the configured and the painted colour, but painting uses the new colour
            // only after ResetBackgroundBrush rebuilds the brush.
            set
            {
                m_BackGroundMaskColor = value;
                m_BackGroundBrushColor = value;
            }
        }
        /// <summary>
        /// Like the colour, a new alpha takes effect only after ResetBackgroundBrush; activation
        /// changes overwrite it.
        /// </summary>
        public int BackGroundMaskAlpha
        {
            get { return m_nBGMaskAlpha; }
            set { m_nBGMaskAlpha = value; }
        }

        /// <summary>
        /// ResetBackgroundBrush,该窗口分颜色块的函数
        /// </summary>
        public virtual void ResetBackgroundBrush()
        {
            // Creates a new brush from the current alpha and painted colour each call; an alpha
            // outside 0 to 255 makes FromArgb throw.
            m_lgbBackGround = new SolidBrush(Color.FromArgb(m_nBGMaskAlpha, m_BackGroundBrushColor));
        }

        /// <summary>
        /// Maximized forms are clipped to the plain client rectangle; otherwise the outline is
        /// traced clockwise from the top edge, with a 12 px arc at each corner.
        /// </summary>
        public void ResetDrawRegion()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.Region = new Region(this.ClientRectangle);
            }
            else
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddLine(RND_CORNER_MAIN_FORM, 0, this.Width - RND_CORNER_MAIN_FORM, 0);
                gp.AddArc(this.Width - RND_CORNER_MAIN_FORM, 0, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 270, 90);

                gp.AddLine(this.Width, RND_CORNER_MAIN_FORM, this.Width, this.Height - RND_CORNER_MAIN_FORM);
                gp.AddArc(this.Width - RND_CORNER_MAIN_FORM, this.Height - RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 0, 90);

                gp.AddLine(this.Width - RND_CORNER_MAIN_FORM, this.Height, RND_CORNER_MAIN_FORM, this.Height);
                gp.AddArc(0, this.Height - RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 90, 90);

                gp.AddLine(0, this.Height - RND_CORNER_MAIN_FORM, 0, RND_CORNER_MAIN_FORM);
                gp.AddArc(0, 0, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 180, 90);
                // The old region is disposed before it is replaced.
                if (this.Region != null)
                    this.Region.Dispose();
                this.Region = new Region(gp);
            }
        }
        /// <summary>
        /// Same clockwise rounded outline as the form version, with all four corners of the given
        /// control rounded by nCornerRadius.
        /// </summary>
        public void ResetDrawRegion(Control ctrl, int nCornerRadius)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(nCornerRadius, 0, ctrl.Width - nCornerRadius, 0);
            gp.AddArc(ctrl.Width - nCornerRadius, 0, nCornerRadius, nCornerRadius, 270, 90);

            gp.AddLine(ctrl.Width, nCornerRadius, ctrl.Width, ctrl.Height - nCornerRadius);
            gp.AddArc(ctrl.Width - nCornerRadius, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 0, 90);

            gp.AddLine(ctrl.Width - nCornerRadius, ctrl.Height, nCornerRadius, ctrl.Height);
            gp.AddArc(0, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 90, 90);

            gp.AddLine(0, ctrl.Height - nCornerRadius, 0, nCornerRadius);
            gp.AddArc(0, 0, nCornerRadius, nCornerRadius, 180, 90);
            if (ctrl.Region != null)
                ctrl.Region.Dispose();
            ctrl.Region = new Region(gp);
        }

        /// <summary>
        /// bUpSide true rounds only the two top corners; false keeps the top square and rounds only
        /// the bottom two.
        /// </summary>
        public void ResetDrawRegion(Control ctrl, int nCornerRadius, bool bUpSide)
        {
            GraphicsPath gp = new GraphicsPath();
            if (bUpSide)
            {
                gp.AddLine(nCornerRadius, 0, ctrl.Width - nCornerRadius, 0);
                gp.AddArc(ctrl.Width - nCornerRadius, 0, nCornerRadius, nCornerRadius, 270, 90);
                gp.AddLine(ctrl.Width, nCornerRadius, ctrl.Width, ctrl.Height);
              
                gp.AddLine(ctrl.Width, ctrl.Height, 0, ctrl.Height);
                gp.AddLine(0, ctrl.Height, 0, nCornerRadius);
                gp.AddArc(0, 0, nCornerRadius, nCornerRadius, 180, 90);
            }
            else
            {
                gp.AddLine(0, 0, ctrl.Width, 0 );
                gp.AddLine(ctrl.Width, 0, ctrl.Width, ctrl.Height - nCornerRadius);
                gp.AddArc(ctrl.Width - nCornerRadius, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 0, 90);

                gp.AddLine(ctrl.Width - nCornerRadius, ctrl.Height, nCornerRadius, ctrl.Height);
                gp.AddArc(0, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 90, 90);

                gp.AddLine(0, ctrl.Height - nCornerRadius, 0,0);
            }
            if (ctrl.Region != null)
                ctrl.Region.Dispose();
            ctrl.Region = new Region(gp);
        }
        /// <summary>
        /// Style 1 only: after each size change it realigns the title, edge strips and document
        /// area to the new size.
        /// </summary>
        private void SkinForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.skinStyle == 1)
            {
                this._panelTitle.Width = this.Width + 4;

                this.panel_left.Height = this.Height;
                // The right strip is placed 5 px in from the right edge, 29 px below the top,
                // under the title strip.
                this.panel_right.Location = new Point(this.Width - 5, 29);
                this.panel_right.Height = this.Height;

                this.panel_bottom.Location = new Point(-1, this.Height - 5);
                this.panel_bottom.Width = this.Width + 4;
                this.panel_bottom.Height = 5;

                this._dockPanelDocument.Width = this.Width - 9;
                this._dockPanelDocument.Height = this.Height - 64;
                // Only a normal-state size is recorded, so restoring from maximized goes back to
                // the last size the user chose.
                if (this.WindowState == FormWindowState.Normal)
                {
                    _formRawSize = this.Size;
                    _documentRawSize = this._dockPanelDocument.Size;
                }
                // Drops any resize cursor left over from the edge drag that caused this change.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
