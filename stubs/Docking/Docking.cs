// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanelSuite). DockPanelSuite 3.1.1 cannot show a
// DockContent here without a theme that no served package has, so this is a small working
// replacement with the members ReportManager uses: a DockPanel holds documents as tabs and
// left/right/top/bottom contents in side areas; the skin classes only keep what is set on them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI
{
    // ChartValueAttr.cs names this namespace; it held the old (2.x) docking types.
    internal static class NamespaceDoc { }
}

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState { Unknown, Float, DockTopAutoHide, DockLeftAutoHide, DockBottomAutoHide, DockRightAutoHide, Document, DockTop, DockLeft, DockBottom, DockRight, Hidden }

    [Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }

    public interface IDockContent
    {
        DockContentHandler DockHandler { get; }
    }

    public class DockContentHandler
    {
        public DockContentHandler(DockContent content) { Content = content; }
        public DockContent Content { get; }
        public string TabText { get => Content.TabText; set => Content.TabText = value; }
    }

    public class DockContent : Form, IDockContent
    {
        private string tabText;
        internal TabPage page;
        internal Control host;

        public DockContent()
        {
            DockHandler = new DockContentHandler(this);
            DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document | DockAreas.Float;
        }

        public DockContentHandler DockHandler { get; }
        public DockPanel DockPanel { get; private set; }
        public DockState DockState { get; private set; } = DockState.Unknown;
        public DockAreas DockAreas { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>Text of the tab; the form's Text when not set.</summary>
        public string TabText
        {
            get => string.IsNullOrEmpty(tabText) ? Text : tabText;
            set
            {
                tabText = value;
                if (page != null) page.Text = TabText;
            }
        }

        public void Show(DockPanel dockPanel) => Show(dockPanel, DockState.Document);

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (DockPanel != dockPanel || DockState != dockState)
            {
                if (DockPanel != null) DockPanel.Remove(this);
                DockPanel = dockPanel;
                DockState = dockState;
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
                Dock = DockStyle.Fill;
                dockPanel.Add(this, dockState);
            }
            Visible = true;
            Activate();
        }

        /// <summary>Brings the content's tab to the front when it is docked; else activates the form.</summary>
        public new void Activate()
        {
            if (DockPanel != null) DockPanel.Select(this);
            else base.Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && DockPanel != null)
            {
                DockPanel p = DockPanel;
                DockPanel = null;
                p.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Documents as tabs filling the panel; side contents in areas split off at its edges.</summary>
    public class DockPanel : Panel
    {
        private readonly TabControl documents = new TabControl();
        private bool changing;

        public DockPanel()
        {
            documents.Dock = DockStyle.Fill;
            documents.SelectedIndexChanged += (s, e) => { if (!changing) OnActiveDocumentChanged(EventArgs.Empty); };
            Controls.Add(documents);
        }

        public event EventHandler ActiveDocumentChanged;
        public DockPanelSkin Skin { get; set; } = new DockPanelSkin();

        public IDockContent ActiveDocument
        {
            get
            {
                TabPage p = documents.SelectedTab;
                return p == null ? null : p.Tag as IDockContent;
            }
        }

        protected virtual void OnActiveDocumentChanged(EventArgs e) => ActiveDocumentChanged?.Invoke(this, e);

        internal void Add(DockContent c, DockState state)
        {
            if (state == DockState.Document || state == DockState.Float || state == DockState.Unknown)
            {
                TabPage page = new TabPage(c.TabText) { Tag = c };
                if (Skin?.DockPaneStripSkin?.TextFont != null) documents.Font = Skin.DockPaneStripSkin.TextFont;
                page.Controls.Add(c);
                c.page = page;
                c.host = page;
                changing = true;
                documents.TabPages.Add(page);
                changing = false;
                return;
            }
            // A side area: the content under a caption, with a splitter towards the documents.
            DockStyle side;
            switch (state)
            {
                case DockState.DockRight: case DockState.DockRightAutoHide: side = DockStyle.Right; break;
                case DockState.DockTop: case DockState.DockTopAutoHide: side = DockStyle.Top; break;
                case DockState.DockBottom: case DockState.DockBottomAutoHide: side = DockStyle.Bottom; break;
                default: side = DockStyle.Left; break;
            }
            Panel area = new Panel { Dock = side, Tag = c };
            if (side == DockStyle.Left || side == DockStyle.Right) area.Width = Math.Max(120, Width / 4);
            else area.Height = Math.Max(80, Height / 4);
            Label caption = new Label { Dock = DockStyle.Top, Height = 20, Text = c.TabText, BackColor = SystemColors.ControlLight, TextAlign = ContentAlignment.MiddleLeft };
            area.Controls.Add(c);
            area.Controls.Add(caption);
            Splitter splitter = new Splitter { Dock = side };
            area.Disposed += (s, e) => splitter.Dispose();
            SuspendLayout();
            Controls.Add(splitter);
            Controls.Add(area);
            // Side areas are laid out before the documents that fill the rest.
            documents.BringToFront();
            ResumeLayout();
            c.host = area;
        }

        internal void Remove(DockContent c)
        {
            Control host = c.host;
            c.host = null;
            c.page = null;
            if (host == null) return;
            host.Controls.Remove(c);
            if (host is TabPage page)
            {
                bool wasActive = documents.SelectedTab == page;
                changing = true;
                documents.TabPages.Remove(page);
                changing = false;
                page.Dispose();
                if (wasActive) OnActiveDocumentChanged(EventArgs.Empty);
            }
            else
            {
                Controls.Remove(host);
                host.Dispose();
            }
        }

        internal void Select(DockContent c)
        {
            if (c.page != null && documents.SelectedTab != c.page)
                documents.SelectedTab = c.page;
            else if (c.page != null && !changing)
                OnActiveDocumentChanged(EventArgs.Empty);
        }
    }

    // Skin classes: they keep what SkinForm sets on them; the tab font is used for the document tabs.
    public class DockPanelGradient
    {
        public Color StartColor { get; set; } = SystemColors.Control;
        public Color EndColor { get; set; } = SystemColors.Control;
        public LinearGradientMode LinearGradientMode { get; set; } = LinearGradientMode.Horizontal;
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; } = SystemColors.ControlText;
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
        public TabGradient TabGradient { get; set; } = new TabGradient();
        public Font TextFont { get; set; } = SystemFonts.MenuFont;
    }

    public class DockPaneStripGradient
    {
        public TabGradient ActiveTabGradient { get; set; } = new TabGradient();
        public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
        public TabGradient InactiveTabGradient { get; set; } = new TabGradient();
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; } = new TabGradient();
        public TabGradient InactiveCaptionGradient { get; set; } = new TabGradient();
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; } = new DockPaneStripGradient();
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; } = new DockPaneStripToolWindowGradient();
        public Font TextFont { get; set; } = SystemFonts.MenuFont;
    }

    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; } = new AutoHideStripSkin();
        public DockPaneStripSkin DockPaneStripSkin { get; set; } = new DockPaneStripSkin();
    }
}
