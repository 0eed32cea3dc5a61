/*
 * A base borderless window that draws its own frame. It clips the form to a rounded outline and
 * paints a translucent tint over a stretched background image. OnPaintBackground draws the title
 * text and icon itself, and a small menu strip holds the close, full-screen, minimize and tray
 * buttons. Activation and deactivation change the tint's color and alpha, rebuild the shared brush
 * m_lgbBackGround and enable or disable the visible buttons; the same brush repaints each button.
 * A left mouse-down is passed to Windows as a caption click, which lets the user drag the form.
 * Language switching walks the control tree and reloads text, position, size and font from
 * resources, keeping the current value for any key that is missing.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


using System.Globalization;

using System.Resources;


namespace PanelExpress
{
    /// <summary>
    /// Vista风格的窗口基类
    /// </summary>
    public class PEVistaStyleForm : Form
    {
        /// <summary>
        /// Static palette of six colors. MidnightBlue, the first entry, is also the color that
        /// OnActivated and OnDeactivate treat as the untinted default.
        /// </summary>
        protected static Color[] BGMColorList = {Color.MidnightBlue, Color.SkyBlue
                                               , Color.LawnGreen, Color.LightGreen
                                               , Color.SlateBlue, Color.Firebrick
                                                };

        #region 成员变量 Member variables
        /// <summary>
        /// Holds one of the LANG_ID_* codes and is read by ChangeLanguage. Because it is static,
        /// one setting applies to every form of this type.
        /// </summary>
        public static int s_nCurrentLangID = LANG_ID_EN;

        /// <summary>
        /// Owns the tray NotifyIcon, so Dispose releases the icon together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// When true, OnPaintBackground draws the form's Icon inside the bounds of the hidden
        /// _picbIcon.
        /// </summary>
        private bool m_bShowIcon = true;

        /// <summary>
        /// The color actually painted. It equals the mask color while the form is active and is
        /// blended toward white while it is inactive.
        /// </summary>
        private Color m_BackGroundBrushColor = Color.MidnightBlue;
        /// <summary>
        /// The tint chosen by the user. The activation handlers derive the painted color and alpha
        /// from it.
        /// </summary>
        private Color m_BackGroundMaskColor = Color.MidnightBlue;

        public BackgroundStyles m_BackgroundStyle = BackgroundStyles.ForwardDiagonalGradient;

        /// <summary>
        /// A single brush shared by the form background and every system menu button. It is
        /// replaced by ResetBackgroundBrush and must exist before the first paint.
        /// </summary>
        private SolidBrush m_lgbBackGround;
        /// <summary>
        /// Used as the alpha argument of Color.FromArgb, so it must lie between 0 and 255. It
        /// starts at 0, which makes the first brush fully transparent.
        /// </summary>
        private int   m_nBGMaskAlpha;

        protected bool m_bStartMove = false;
        protected int m_nMouseDX;
        protected int m_nMouseDY;
        #endregion

        /// <summary>
        /// 是否在绘制窗口边框上显示图标
        /// </summary>
        protected bool ShowVistaIcon
        {
            get
            {
                return m_bShowIcon;
            }
            set
            {
                m_bShowIcon = value;
            }
        }

        /// <summary>
        /// 窗口背景遮色
        /// </summary>
        public Color BackGroundMaskColor
        {
            get
            {
                return m_BackGroundMaskColor;
            }
            set
            {
                // Both colors change, but nothing is repainted until ResetBackgroundBrush runs,
                // either directly or through OnActivated.
                m_BackGroundMaskColor = value;
                m_BackGroundBrushColor = value;
            }
        }

        /// <summary>
        /// 窗口背景遮色的Alpha值
        /// </summary>
        public int BackGroundMaskAlpha
        {
            get
            {
                return m_nBGMaskAlpha;
            }
            set
            {
                // Takes effect only at the next ResetBackgroundBrush. OnActivated and OnDeactivate
                // overwrite it whenever the form is in Normal state.
                m_nBGMaskAlpha = value;
            }
        }

        #region 构造函数/析构函数 Constructor/Destructor
        /// <summary>
        /// PEVistaStyleForm的构造函数
        /// </summary>
        public PEVistaStyleForm()
        {
            // Must run first: it creates the controls that the paint handlers read.
            InitializeComponent();

            // Builds the brush before any paint. With the defaults (alpha 0, MidnightBlue) it is
            // invisible.
            ResetBackgroundBrush();
        }

        /// <summary>
        /// PEVistaStyleForm的析构函数
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 事件(委托)处理函数 Callbacks
        /// <summary>
        /// 系统托盘图标被单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnTrayIconClicked(object sender, EventArgs e)
        {
            // The tray Click passes a MouseEventArgs at run time. The type check guards other
            // callers, and only the left button toggles the window, so a right click does nothing.
            if ((e is MouseEventArgs) && ((e as MouseEventArgs).Button == MouseButtons.Left))
            {
                ChangeWindowState();
            }
        }

        /// <summary>
        /// 界面被最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnMinimize(object sender, EventArgs e)
        {
            // Unlike the tray button, this keeps the form shown and only minimizes it.
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// 最小化到Vista系统托盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnShowInSystemTray(object sender, EventArgs e)
        {
            // Shares the toggle with the tray icon. Since the form is visible when its own button
            // is clicked, this path hides the form to the tray.
            ChangeWindowState();
        }

        /// <summary>
        /// 移动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnDropperToolMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Drops the mouse capture taken on mouse-down; without this, Windows would not
                // start its own move loop.
                Win32.ReleaseCapture();
                // Tells Windows the left button went down on the caption of this.Handle, so
                // dragging any hooked child moves the whole borderless form.
                Win32.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);      
            }
        }

        /// <summary>
        /// 关闭应用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnClose(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 全屏应用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnFullScreen(object sender, EventArgs e)
        {
            // Hides the title strip so _MainFrame can cover the whole window.
            _TitleBar.Visible = false;

            // Must precede ResetDrawRegion, which chooses the plain rectangular region only when
            // the form is maximized.
            this.WindowState = FormWindowState.Maximized;
            // Moves the content panel from (FRAME_MARGIN, TITLE_BAR_HEIGHT) to the origin and
            // stretches it to the full form size.
            this._MainFrame.Location = new Point(0, 0);
            this._MainFrame.Size = this.Size;

            this.Focus();
            ResetDrawRegion();       
        }

        /// <summary>
        /// 绘制自定义背景区域
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints BackColor and the stretched BackgroundImage first, so the mask
            // below is blended on top of them.
            base.OnPaintBackground(e);

            // Covers the whole form. Alpha 0 leaves the image unchanged, 80 adds a light tint and
            // 150 a heavier wash.
            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, this.Width, this.Height));

            // The title label is hidden, so its text is drawn here with the label's font, color
            // and position.
            e.Graphics.DrawString(_lblWndTitle.Text, _lblWndTitle.Font, new SolidBrush(_lblWndTitle.ForeColor), _lblWndTitle.Location);
            if (m_bShowIcon)
            {
                // The icon picture box is also hidden; the icon is rendered at its bounds instead.
                e.Graphics.DrawImage(this.Icon.ToBitmap(), new Rectangle(_picbIcon.Location, _picbIcon.Size));
            }
        }

        /// <summary>
        /// 处理窗口成为顶层时的效果
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Maximized or minimized windows keep their current tint.
            if (this.WindowState == FormWindowState.Normal)
            {
                // An untouched default mask gets alpha 0, so only the background image shows. Any
                // other color gets the constant alpha of 80.
                if(m_BackGroundMaskColor == Color.MidnightBlue)
                {
                    m_nBGMaskAlpha = 0;
                }
                else
                {
                    m_nBGMaskAlpha = VISTA_FORM_SKIN_ALPHA;
                }

                // Undoes the white-blended color that OnDeactivate set.
                this.m_BackGroundBrushColor = m_BackGroundMaskColor;

                ResetBackgroundBrush();

                // Re-enables only visible buttons. Hidden ones, such as full screen, minimize and
                // tray, stay disabled as InitializeComponent left them.
                foreach (ToolStripMenuItem item in _SystemMenu.Items)
                {
                    if (item.Visible)
                    {
                        item.Enabled = true;
                    }
                }

                // Repaints the background and, through MaskBarButton, the buttons with the new
                // brush.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 处理窗口在进入非前表时的效果
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            if (this.WindowState == FormWindowState.Normal)
            {
                // An inactive window always gets a stronger alpha of 150.
                m_nBGMaskAlpha = 150;

                if (m_BackGroundMaskColor == Color.MidnightBlue)
                {
                    // With the default mask, an inactive window is washed toward plain white.
                    m_BackGroundBrushColor = Color.White;
                }
                else
                {
                    // Averages each channel with white. For example, Firebrick (178,34,34) becomes
                    // (216,144,144). FromArgb yields an opaque color here; the brush applies the
                    // alpha later.
                    m_BackGroundBrushColor = Color.FromArgb((Color.White.R + m_BackGroundMaskColor.R) >> 1,
                                                            (Color.White.G + m_BackGroundMaskColor.G) >> 1,
                                                            (Color.White.B + m_BackGroundMaskColor.B) >> 1);
                }

                ResetBackgroundBrush();

                // Disables the visible buttons, so they cannot be clicked until the form is active
                // again.
                foreach (ToolStripMenuItem item in _SystemMenu.Items)
                {
                    if (item.Visible)
                    {
                        item.Enabled = false;
                    }
                }

                this.Invalidate();
            }
        }
        #endregion

        #region 成员函数 Member functions

        /// <summary>
        /// 在系统托盘与窗口可见状态间切换
        /// </summary>
        private void ChangeWindowState()
        {
            // The tray icon is shown only while the form is hidden, so there is always exactly one
            // way back to the window.
            if (this.Visible == true)
            {
                this.WindowState = FormWindowState.Minimized;            
                _notifyIconMain.Visible = true;                     
                this.Hide();         
            }
            else
            {
                // The form is shown before its state is restored to Normal.
                this.Show();                        
                this.WindowState = FormWindowState.Normal;
                _notifyIconMain.Visible = false;
            }           
        }

        /// <summary>
        /// 根据当前状态绘制按钮背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MaskBarButton(object sender, PaintEventArgs e)
        {
            // Each button is a ToolStripMenuItem hooked in InitializeComponent. Its coordinates
            // start at 0,0, so the rectangle covers the whole item.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Fills with the form's own brush, so the buttons follow the active or inactive tint.
            e.Graphics.FillRectangle(m_lgbBackGround, new Rectangle(0, 0, item.Width, item.Height));
        }
        #endregion

        #region 辅助函数 Helper functions
        /// <summary>
        /// 获取指定资源，如果指定的语言中不含该资源，则返回当前值。
        /// </summary>
        protected object GetSafeValue(ResourceManager resources, string name, object currentValue, CultureInfo resourceCulture)
        {
            // Keys are a control name plus a property suffix, such as "_MainFrame.Size". GetObject
            // returns null when no entry exists for the culture or its fallbacks.
            object valueToReturn = resources.GetObject(name, resourceCulture);
            if (valueToReturn == null)
            {
                // For a missing key the caller's current value is returned, so the later cast
                // yields the existing property.
                return currentValue;
            }
            return valueToReturn;
        }

        /// <summary>
        /// 修补不同区域的文字和字体
        /// </summary>
        /// <param name="control"></param>
        /// <param name="resources"></param>
        /// <param name="resourceCulture"></param>
        /// <param name="resourceFont"></param>
        protected void ReloadTextForSelectedControls(Control control, ResourceManager resources, CultureInfo resourceCulture, Font resourceFont)
        {
            // Now do the strings and fonts
            if (control is AxHost || 
                control is ButtonBase || 
                control is GroupBox || 
                control is Label || 
                control is ScrollableControl || 
                control is StatusBar ||
                control is TabControl ||
                control is ToolBar)
            {
                // Only the listed control kinds reload Text. For other controls,
                // ChangeLanguage_Controls sets only layout and font.
                control.Text = (string)GetSafeValue(resources, control.Name + ".Text", control.Text, resourceCulture);
                Point location = (Point)GetSafeValue(resources, control.Name + ".Location", control.Location, resourceCulture);
                control.Location = new System.Drawing.Point(location.X, location.Y);
                control.Size = (System.Drawing.Size)GetSafeValue(resources, control.Name + ".Size", control.Size, resourceCulture);
                // The font is applied even when no resource entries exist. On a Control, a null
                // font makes it inherit its parent's font.
                control.Font = resourceFont;
            }
        }

        /// <summary>
        /// 修补不同区域的ToolStrip组件的文字和字体，左边菜单之类
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="resources"></param>
        /// <param name="resourceCulture"></param>
        /// <param name="resourceFont"></param>
        protected void ChangeLanguage_ToolStripItems(ToolStrip parent, ResourceManager resources, CultureInfo resourceCulture, Font resourceFont)
        {
            // Localizes ToolStripItems, which are not in Controls and would otherwise be skipped
            // by the control walk.
            if (parent.Items.Count > 0)
            {
                foreach (ToolStripItem item in parent.Items)
                {
                    item.Text = (string)GetSafeValue(resources, item.Name + ".Text", item.Text, resourceCulture);
                    item.Size = (System.Drawing.Size)GetSafeValue(resources, item.Name + ".Size", item.Size, resourceCulture);
                    item.Font = resourceFont;

                    // Recurses into drop-downs so that nested submenus are localized at every
                    // depth.
                    if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).DropDown != null)
                    {
                        ChangeLanguage_ToolStripItems(((ToolStripDropDownItem)item).DropDown, resources, resourceCulture, resourceFont);
                    }
                }
            }
        }

        /// <summary>
        /// 修补不同区域的文字、字体和布局
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="resources"></param>
        /// <param name="resourceCulture"></param>
        /// <param name="resourceFont"></param>
        protected void ChangeLanguage_Controls(Control parent, ResourceManager resources, CultureInfo resourceCulture, Font resourceFont)
        {
            // Only children of parent are updated. The form passed by ChangeLanguage keeps its own
            // Text and layout.
            foreach (Control ctrl in parent.Controls)
            {
                // Suspends layout so several property changes cause one layout pass at
                // ResumeLayout.
                ctrl.SuspendLayout();
                Point location = (Point)GetSafeValue(resources, ctrl.Name + ".Location", ctrl.Location, resourceCulture);
                ctrl.Location = new System.Drawing.Point(location.X, location.Y);
                ctrl.Size = (System.Drawing.Size)GetSafeValue(resources, ctrl.Name + ".Size", ctrl.Size, resourceCulture);
                ctrl.Font = resourceFont;

                ReloadTextForSelectedControls(ctrl, resources, resourceCulture, resourceFont);

                // Children are handled before the ToolStrip or grid logic below, so nested
                // containers are localized depth-first.
                if (ctrl.Controls.Count > 0)
                {
                    ChangeLanguage_Controls(ctrl, resources, resourceCulture, resourceFont);
                }

                if (ctrl is ToolStrip)
                {
                    ChangeLanguage_ToolStripItems(ctrl as ToolStrip, resources, resourceCulture, resourceFont);
                }
                else if (ctrl is DataGridView)
                {
                    DataGridView dgv = ctrl as DataGridView;
                    // Grid headers use the key "<column name>.HeaderText"; a grid without columns
                    // keeps its font.
                    if (dgv.Columns.Count > 0)
                    {
                        dgv.Font = resourceFont;
                        foreach (DataGridViewColumn col in dgv.Columns)
                        {
                            col.HeaderText = (string)GetSafeValue(resources, col.Name + ".HeaderText", col.HeaderText, resourceCulture);
                        }
                    }
                }
                else if (ctrl is TreeListView)
                {
                    TreeListView tlv = ctrl as TreeListView;
                    // List view column headers are looked up by column Name plus ".Text".
                    if (tlv.Columns.Count > 0)
                    {
                        tlv.Font = resourceFont;
                        foreach (ColumnHeader col in tlv.Columns)
                        {
                            col.Text = (string)GetSafeValue(resources, col.Name + ".Text", col.Text, resourceCulture);
                        }
                    }
                }

                ctrl.ResumeLayout();
            }
        }

        /// <summary>
        /// 重新绘制主窗体区域，左上角、右上角、左下角和右下角为圆角
        /// </summary>
        public void ResetDrawRegion()
        {
            // A maximized window takes a plain rectangle equal to the client area and returns
            // early.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.Region = new Region(this.ClientRectangle);
                return;
            }

            // RND_CORNER_MAIN_FORM (12) is the bounding-box width and height of each arc. The
            // curve radius is therefore 6, and the straight edges stop 12 pixels from each corner.
            // The path joins each edge to the next arc with a short line. For a 1158-pixel width,
            // the top edge runs from x=12 to x=1146.
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(RND_CORNER_MAIN_FORM, 0, this.Width - RND_CORNER_MAIN_FORM, 0);
            gp.AddArc (this.Width - RND_CORNER_MAIN_FORM, 0, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 270, 90);
            gp.AddLine(this.Width, RND_CORNER_MAIN_FORM, this.Width, this.Height - RND_CORNER_MAIN_FORM);
            gp.AddArc (this.Width - RND_CORNER_MAIN_FORM, this.Height - RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 0, 90);
            gp.AddLine(this.Width - RND_CORNER_MAIN_FORM, this.Height, RND_CORNER_MAIN_FORM, this.Height);
            gp.AddArc (0, this.Height - RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 90, 90);
            gp.AddLine(0, this.Height - RND_CORNER_MAIN_FORM, 0, RND_CORNER_MAIN_FORM);
            gp.AddArc (0, 0, RND_CORNER_MAIN_FORM, RND_CORNER_MAIN_FORM, 180, 90);

            // The old region is disposed before it is replaced.
            if (this.Region != null)
            {
                this.Region.Dispose();
            }
            // Computed from the current Width and Height, so it must be called again after any
            // size change.
            this.Region = new Region(gp);
        }

        /// <summary>
        /// 重新绘制控件区域，左上角、右上角、左下角和右下角为圆角
        /// </summary>
        /// <param name="ctrl"></param>
        public void ResetDrawRegion(Control ctrl, int nCornerRadius)
        {
            // Same outline as the form version, with the caller's value used as the arc box size.
            // It has no maximized case.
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
            {
                ctrl.Region.Dispose();
            }
            ctrl.Region = new Region(gp);
        }

        /// <summary>
        /// 重新绘制控件区域，根据参数为上边或下边设置为圆角
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="nCornerRadius"></param>
        /// <param name="bUpSide"></param>
        public void ResetDrawRegion(Control ctrl, int nCornerRadius, bool bUpSide)
        {
            GraphicsPath gp = new GraphicsPath();
            // True rounds only the two top corners and keeps the bottom square; false does the
            // reverse.
            if (bUpSide)
            {
                gp.AddLine(nCornerRadius, 0, ctrl.Width - nCornerRadius, 0);
                gp.AddArc(ctrl.Width - nCornerRadius, 0, nCornerRadius, nCornerRadius, 270, 90);
                gp.AddLine(ctrl.Width, nCornerRadius, ctrl.Width, ctrl.Height);
                gp.AddLine(ctrl.Width, ctrl.Height, 0, ctrl.Height);
                gp.AddLine(0, ctrl.Height , 0, nCornerRadius);
                gp.AddArc(0, 0, nCornerRadius, nCornerRadius, 180, 90);
            }
            else
            {
                gp.AddLine(0, 0, ctrl.Width, 0);
                gp.AddLine(ctrl.Width, 0, ctrl.Width, ctrl.Height - nCornerRadius);
                gp.AddArc (ctrl.Width - nCornerRadius, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 0, 90);
                gp.AddLine(ctrl.Width - nCornerRadius, ctrl.Height, nCornerRadius, ctrl.Height);
                gp.AddArc (0, ctrl.Height - nCornerRadius, nCornerRadius, nCornerRadius, 90, 90);
                gp.AddLine(0, ctrl.Height - nCornerRadius, 0, 0);
            }

            if (ctrl.Region != null)
            {
                ctrl.Region.Dispose();
            }
            ctrl.Region = new Region(gp);
        }
        
        /// <summary>
        /// 重新排列组件位置
        /// </summary>
        public void LayoutComponent()
        {
            // Sizes the form around _MainFrame. For a 1150x813 frame this gives 30+813+4 = 847
            // high and 1150+4+4 = 1158 wide.
            this.Height = TITLE_BAR_HEIGHT + _MainFrame.Height + FRAME_MARGIN;
            this.Width = _MainFrame.Width + FRAME_MARGIN + FRAME_MARGIN;

            _MainFrame.Top = TITLE_BAR_HEIGHT;
            _MainFrame.Left = FRAME_MARGIN;

            // Right-aligns the menu inside the rounded corner. For the example, x = 1158−12−109 =
            // 1037 and y = 2−4 = −2.
            _SystemMenu.Location = new Point(
                this.Width - RND_CORNER_MAIN_FORM - _SystemMenu.Width,
                2 - FRAME_MARGIN);
        }

        /// <summary>
        /// 重置模板化界面背景绘制画刷
        /// </summary>
        public virtual void ResetBackgroundBrush()
        {
            // The alpha must be 0–255, or FromArgb throws. The new brush replaces the shared one.
            m_lgbBackGround = new SolidBrush(Color.FromArgb(m_nBGMaskAlpha, m_BackGroundBrushColor));
        }
        #endregion

        #region 国际化相关函数

        /// <summary>
        /// 切换界面语言
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // Every branch builds the same manager for the runtime type, so the derived form's
            // resources are used. The language actually comes from s_resourceCulture.
            switch (s_nCurrentLangID)
            {
                case LANG_ID_EN:
                    m_resource = new System.Resources.ResourceManager(GetType());
                    break;

                case LANG_ID_CHS:
                    m_resource = new System.Resources.ResourceManager(GetType());
                    break;

                case LANG_ID_CHT:
                    m_resource = new System.Resources.ResourceManager(GetType());
                    break;

                default:    // ENGLISH
                    m_resource = new System.Resources.ResourceManager(GetType());
                    break;
            }
            // A null s_resourceCulture makes ResourceManager use the current UI culture.
            ChangeLanguage_Controls(this, m_resource, s_resourceCulture, s_resourceFont);
        }

        /// <summary>
        /// Replaced on every ChangeLanguage call.
        /// </summary>
        public ResourceManager m_resource;

        /// <summary>
        /// Static, so one culture is shared by all forms of this type.
        /// </summary>
        public static CultureInfo s_resourceCulture;

        /// <summary>
        /// Despite its prefix, this is an instance field; each form holds its own font.
        /// </summary>
        public Font s_resourceFont;
        #endregion

        #region 成员变量 Member variables
        public enum BackgroundStyles
        {
            BackwardDiagonalGradient,
            ForwardDiagonalGradient,
            HorizontalGradient,
            VerticalGradient,
            Solid
        }
        #endregion

        #region 成员变量 Member variables        
        /// <summary>
        /// All of these are created in InitializeComponent. _TitleBar, _picbIcon and _lblWndTitle
        /// start hidden, so a drag in the title area reaches the form's own MouseDown handler.
        /// </summary>
        protected NotifyIcon _notifyIconMain;
        protected Panel _MainFrame;

        protected MenuStrip _SystemMenu;
        protected ToolStripMenuItem _menuItemClose;
        protected ToolStripMenuItem _menuItemFullScreen;
        protected ToolStripMenuItem _menuItemMin;
        protected ToolStripMenuItem _menuItemNotify;

        protected PictureBox _picbIcon;
        protected Label _lblWndTitle;
        protected Panel _TitleBar;
        #endregion

        #region 常量定义 Constants
        /// <summary>
        /// 遮罩透明度常量
        /// </summary>
        protected const int VISTA_FORM_SKIN_ALPHA = 80;

        /// <summary>
        /// 标题条高度
        /// </summary>
        public   const int TITLE_BAR_HEIGHT  = 30;

        /// <summary>
        /// 框架边界宽度
        /// </summary>
        public   const int FRAME_MARGIN  = 4;

        /// <summary>
        /// 框架圆角半径
        /// </summary>
        private const int RND_CORNER_MAIN_FORM = 12;
        
        /// <summary>
        /// 语言ID
        /// </summary>

        public   const int LANG_ID_EN   = 1033;
        /// <summary>
        /// These are the Windows locale identifiers for US English (1033), Simplified Chinese
        /// (2052) and Traditional Chinese (1028).
        /// </summary>
        public   const int LANG_ID_CHS  = 2052;
        public   const int LANG_ID_CHT  = 1028;
        /// <summary>
        /// Mirrors the constants as a typed enum with the same numeric values.
        /// </summary>
        public enum LangID { ENGLISH = LANG_ID_EN, CHINESE = LANG_ID_CHS, CHINESE_TRADITIONAL = LANG_ID_CHT }

        /// <summary>
        /// The Windows message for a left button press in the non-client area.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// The hit-test code for the caption. It is sent with the message above to start a window
        /// move.
        /// </summary>
        public const int HT_CAPTION       = 0x02;
        #endregion

        #region 成员变量 Member variables
        /// <summary>
        /// Read from PanelSim.titleName once, when the type is initialized; later changes to
        /// titleName do not update it.
        /// </summary>
        public static String s_strPanelExpressTitle = PanelSim.titleName;
        

        /// <summary>
        /// Shared static frame color, set to the same default as the mask color.
        /// </summary>
        protected static Color s_colorFrame = Color.MidnightBlue;
        #endregion

        #region 窗口界面设计器生成代码
        /// <summary>
        /// 从标题条生成系统菜单
        /// </summary>
        private void InitializeComponent()
        {
            #region 资源初始化
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PEVistaStyleForm));
            this._notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
            this._MainFrame = new System.Windows.Forms.Panel();
            this._SystemMenu = new System.Windows.Forms.MenuStrip();
            this._menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemMin = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemNotify = new System.Windows.Forms.ToolStripMenuItem();
            this._picbIcon = new System.Windows.Forms.PictureBox();
            this._lblWndTitle = new System.Windows.Forms.Label();
            this._TitleBar = new System.Windows.Forms.Panel();
            this._SystemMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            #endregion

            #region 系统托盘设置
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this._notifyIconMain.Icon = PanelExpress.Properties.Resources.icon_CAST;
                    break;
                case 50:
                    this._notifyIconMain.Icon = PanelExpress.Properties.Resources.icon_TALLELIO;
                    break;
                default:
                    this._notifyIconMain.Icon = PanelExpress.Properties.Resources.icon;
                    break;
            }
            this._notifyIconMain.Text = PanelSim.titleName;
            this._notifyIconMain.Click += new System.EventHandler(this.OnTrayIconClicked);
            #endregion

            #region 主内容面板设置
            this._MainFrame.BackColor = System.Drawing.SystemColors.Control;
            this._MainFrame.Location = new System.Drawing.Point(FRAME_MARGIN, TITLE_BAR_HEIGHT);
            this._MainFrame.Margin = new System.Windows.Forms.Padding(0);
            this._MainFrame.Name = "_MainFrame";
            this._MainFrame.Size = new System.Drawing.Size(1150, 813);
            this._MainFrame.TabIndex = 1;
            #endregion

            #region 标题条系统菜单设置
            this._SystemMenu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._SystemMenu.AutoSize = false;
            this._SystemMenu.BackColor = Color.Transparent;
            this._SystemMenu.Dock = System.Windows.Forms.DockStyle.None;
            this._SystemMenu.Font = new System.Drawing.Font("宋体", 8.25f);
            this._SystemMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this._SystemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._menuItemClose, this._menuItemFullScreen, this._menuItemMin, this._menuItemNotify });
            this._SystemMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._SystemMenu.Location = new System.Drawing.Point(1025, 3);
            this._SystemMenu.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this._SystemMenu.Name = "_SystemMenu";
            this._SystemMenu.Padding = new System.Windows.Forms.Padding(0);
            this._SystemMenu.Size = new System.Drawing.Size(109, 20);
            this._SystemMenu.TabIndex = 0;
            this._SystemMenu.Text = "menuStrip1";
            #endregion

            #region 新建主窗体控制按钮：关闭
            this._menuItemClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._menuItemClose.AutoSize = false;
            this._menuItemClose.BackColor = Color.Transparent;
            this._menuItemClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._menuItemClose.Font = new System.Drawing.Font("宋体", 8.25f);
            if (PanelSim.nOemNum == 8)
            {
                this._menuItemClose.Image = PanelExpress.Properties.Resources.Close_CAST;
            }
            else
            {
                this._menuItemClose.Image = PanelExpress.Properties.Resources.Close;
            }
            this._menuItemClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._menuItemClose.Margin = new System.Windows.Forms.Padding(-2, 0, 0, 2);
            this._menuItemClose.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this._menuItemClose.Name = "_menuItemClose";
            this._menuItemClose.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this._menuItemClose.Size = new System.Drawing.Size(36, TITLE_BAR_HEIGHT);
            this._menuItemClose.Text = " ";
            this._menuItemClose.Paint += new System.Windows.Forms.PaintEventHandler(this.MaskBarButton);
            this._menuItemClose.Click += new System.EventHandler(this.OnClose);
            #endregion

            #region 新建主窗体控制按钮：全屏
            this._menuItemFullScreen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._menuItemFullScreen.AutoSize = false;
            this._menuItemFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._menuItemFullScreen.Enabled = false;
            this._menuItemFullScreen.Font = new System.Drawing.Font("宋体", 8.25f);
            if (PanelSim.nOemNum == 8)
            {
                this._menuItemFullScreen.Image = PanelExpress.Properties.Resources.FullScreen_CAST;
            }
            else
            {
                this._menuItemFullScreen.Image = PanelExpress.Properties.Resources.FullScreen;
            }
            this._menuItemFullScreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._menuItemFullScreen.Margin = new System.Windows.Forms.Padding(-3, 0, -1, 2);
            this._menuItemFullScreen.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this._menuItemFullScreen.Name = "_menuItemFullScreen";
            this._menuItemFullScreen.Padding = new System.Windows.Forms.Padding(0);
            this._menuItemFullScreen.Size = new System.Drawing.Size(28, TITLE_BAR_HEIGHT);
            this._menuItemFullScreen.Visible = false;
            this._menuItemFullScreen.Paint += new System.Windows.Forms.PaintEventHandler(this.MaskBarButton);
            this._menuItemFullScreen.Click += new System.EventHandler(this.OnFullScreen);
            #endregion

            #region 新建主窗体控制按钮：最小化
            this._menuItemMin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._menuItemMin.AutoSize = false;
            this._menuItemMin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._menuItemMin.Enabled = false;
            this._menuItemMin.Font = new System.Drawing.Font("宋体", 8.25f);
            if (PanelSim.nOemNum == 8)
            {
                this._menuItemMin.Image = PanelExpress.Properties.Resources.Minimize_CAST;
            }
            else
            {
                this._menuItemMin.Image = PanelExpress.Properties.Resources.Minimize;
            }
            this._menuItemMin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._menuItemMin.Margin = new System.Windows.Forms.Padding(-3, 0, 0, 2);
            this._menuItemMin.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this._menuItemMin.Name = "_menuItemMin";
            this._menuItemMin.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this._menuItemMin.Size = new System.Drawing.Size(27, TITLE_BAR_HEIGHT);
            this._menuItemMin.Text = "_";
            this._menuItemMin.Visible = false;
            this._menuItemMin.Paint += new System.Windows.Forms.PaintEventHandler(this.MaskBarButton);
            this._menuItemMin.Click += new System.EventHandler(this.OnMinimize);
            #endregion

            #region 新建主窗体控制按钮：最小化到托盘
            this._menuItemNotify.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._menuItemNotify.AutoSize = false;
            this._menuItemNotify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._menuItemNotify.Enabled = false;
            this._menuItemNotify.Font = new System.Drawing.Font("宋体", 8.25f);
            if (PanelSim.nOemNum == 8)
            {
                this._menuItemNotify.Image = PanelExpress.Properties.Resources.Notify_CAST;
            }
            else
            {
                this._menuItemNotify.Image = PanelExpress.Properties.Resources.Notify;
            }
            this._menuItemNotify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._menuItemNotify.Margin = new System.Windows.Forms.Padding(-2, 0, 0, 2);
            this._menuItemNotify.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this._menuItemNotify.Name = "_menuItemNotify";
            this._menuItemNotify.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this._menuItemNotify.Size = new System.Drawing.Size(27, TITLE_BAR_HEIGHT);
            this._menuItemNotify.Text = ".";
            this._menuItemNotify.Visible = false;
            this._menuItemNotify.Paint += new System.Windows.Forms.PaintEventHandler(this.MaskBarButton);
            this._menuItemNotify.Click += new System.EventHandler(this.OnShowInSystemTray);
            #endregion

            #region 标题条图标区域
            this._picbIcon.BackColor = Color.Transparent;
            this._picbIcon.Location = new System.Drawing.Point(RND_CORNER_MAIN_FORM, 6);
            this._picbIcon.Name = "_picbIcon";
            this._picbIcon.Size = new System.Drawing.Size(20, 20);
            this._picbIcon.TabIndex = 2;
            this._picbIcon.TabStop = false;
            this._picbIcon.Visible = false;
            this._picbIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDropperToolMouseDown);
            #endregion

            #region 标题条标签区域
            this._lblWndTitle.AutoSize = true;
            this._lblWndTitle.BackColor = Color.Transparent;
            this._lblWndTitle.Font = new System.Drawing.Font("宋体", 10f, System.Drawing.FontStyle.Bold);
            this._lblWndTitle.ForeColor = Color.White;
            this._lblWndTitle.Location = new System.Drawing.Point(36, 7);
            this._lblWndTitle.Name = "_lblWndTitle";
            this._lblWndTitle.Size = new System.Drawing.Size(111, 14);
            this._lblWndTitle.TabIndex = 3;
            this._lblWndTitle.Text = PanelSim.titleName;
            this._lblWndTitle.Visible = false;
            this._lblWndTitle.MouseDown += new MouseEventHandler(this.OnDropperToolMouseDown);
            #endregion

            #region 标题条区域（用于响应标题条菜单条之外区域的鼠标事件）
            this._TitleBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._TitleBar.BackColor = Color.Transparent;
            this._TitleBar.Location = new Point(0, 176);
            this._TitleBar.Name = "_TitleBar";
            this._TitleBar.Size = new Size(1155, 35);
            this._TitleBar.TabIndex = 4;
            this._TitleBar.Visible = false;
            this._TitleBar.MouseDown += new MouseEventHandler(this.OnDropperToolMouseDown);
            #endregion

            #region 主窗口设置
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 11f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.DodgerBlue;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this.BackgroundImage = PanelExpress.Properties.Resources.PEVistaFrame_CAST;
                    break;
                case 50:
                    this.BackgroundImage = PanelExpress.Properties.Resources.PEVistaFrame_TALLELIO;
                    break;
                default:
                    this.BackgroundImage = PanelExpress.Properties.Resources.PEVistaFrame;
                    break;
            }
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1156, 843);
            this.ControlBox = false;
            this.Controls.Add(this._SystemMenu);
            this.Controls.Add(this._lblWndTitle);
            this.Controls.Add(this._MainFrame);
            this.Controls.Add(this._TitleBar);
            this.Controls.Add(this._picbIcon);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 8.25f);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            switch (PanelSim.nOemNum)
            {
                case 8:
                    this.Icon = PanelExpress.Properties.Resources.icon_CAST;
                    break;
                case 50:
                    this.Icon = PanelExpress.Properties.Resources.icon_TALLELIO;
                    break;
                default:
                    this.Icon = PanelExpress.Properties.Resources.icon;
                    break;
            }
            this.MainMenuStrip = this._SystemMenu;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PEVistaStyleForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = PanelSim.titleName;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDropperToolMouseDown);
            this._SystemMenu.ResumeLayout(false);
            this._SystemMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion
        }
        #endregion
    }
}
