/*
 * Holds two plain records: Container_OP pairs a type code with a result, and Container ties a
 * panel, control, native handle, text and point to a type and id. Both start at -1 until assigned.
 * SetVisible keeps Visible and the panel in step, so panel must be set before it is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PanelExpress
{
    public class Container_OP
    {
        public int type; //Fun code:  1, 100, 101
        public int result;

        public Container_OP()
        {
            type = -1;
            result = -1;
        }
    }


    public class Container
    {
        public int type; //video, vlc_video, w3 ,l3 ,i,s
        public int id;
        public Panel panel;
        public Control control;
        public System.IntPtr obj;
        public string str;
        public Point pt;
        public bool Visible;

        public Container()
        {
            type = -1;
            id = -1;
            panel = null;
            control = null;
            obj = System.IntPtr.Zero;
            str = null;
            pt = new Point(0, 0);
            Visible = true;
        }

        /// <summary>
        /// Returns at once when the flag already matches, so repeated calls skip the focus change
        /// and the pause. Showing raises and focuses the panel; hiding clears str.
        /// </summary>
        public void SetVisible(bool flag)
        {
            if (this.Visible == flag) return;

            this.Visible = flag;
            this.panel.Visible = flag;

            if (this.Visible)
            {
                this.panel.BringToFront();
                this.panel.Focus();
            }
            else
            {
                str = null;
            }

            // The 200 ms sleep blocks the calling thread, and only when obj holds a non-zero
            // handle.
            if (this.obj != System.IntPtr.Zero)
            {
                System.Threading.Thread.Sleep(200);
            }
        }
    }
}
