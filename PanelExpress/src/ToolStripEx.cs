/*
 * Clips a tool strip to a shape with square top corners and rounded bottom corners.
 * CreateRoundedRectanglePath builds the outline. OnPaint turns that outline into the control's
 * Region and rebuilds it only after a size change. The outline leaves the bottom 2 pixels outside
 * the region, matching the bottom margin set in the constructor.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace PanelExpress
{
    public class ToolStripEx : ToolStrip
    {
        private Size regionSize;

        /// <summary>
        /// ManagerRenderMode draws with the application-wide ToolStripManager renderer. The 2-pixel
        /// bottom margin matches the 2 pixels that OnPaint cuts off the clip shape.
        /// </summary>
        public ToolStripEx()
        {
            RenderMode = ToolStripRenderMode.ManagerRenderMode;
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2); //給邊框空間
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A repaint at the cached size with a region already set skips the rebuild, so only
            // the first paint and resizes fall through.
            if (regionSize == this.Size && this.Region != null)
            {
                return;
            }
            GraphicsPath path = ToolStripEx.CreateRoundedRectanglePath(
                new Rectangle(0, 0, this.Width, this.Height-2), 5);

            //必須使用反鋸齒（Anti-aliasing），曲線才會平滑
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The old region is disposed only after the new one is assigned, so the control never
            // holds a disposed region.
            System.Drawing.Region oldRegion = this.Region;
            this.Region = new System.Drawing.Region(path);
            regionSize = this.Size;
            path.Dispose();
            if (oldRegion != null)
            {
                oldRegion.Dispose();
            }
        }

        internal static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            //建立圓角路徑（曲線）
            GraphicsPath roundedRect = new GraphicsPath();
            // Only the bottom corners are rounded. The top and right edges are straight lines, and
            // arcs of diameter 2×cornerRadius sit in the bottom-right and bottom-left corners. For
            // a 100×30 rect with radius 5, the arc boxes start at (90,20) and (0,20), and
            // CloseFigure joins the left edge back to (0,0).
            roundedRect.AddLine(rect.X, rect.Y, rect.X + rect.Width, rect.Y);
            roundedRect.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
            roundedRect.AddArc(rect.X + rect.Width - (cornerRadius * 2), rect.Y + rect.Height - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - (cornerRadius * 2), rect.Bottom, rect.X + (cornerRadius * 2), rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - (cornerRadius * 2), rect.X, rect.Y + (cornerRadius * 2));
            roundedRect.CloseFigure();

            return roundedRect;
        }
    }
}
