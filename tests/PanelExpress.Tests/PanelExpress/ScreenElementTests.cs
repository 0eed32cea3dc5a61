using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ObriNix;
using Xunit;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// Elements the kernel places on the screen, through the callbacks it got from psInitKernel:
    /// containers (video player, CAD viewer), the PC camera view, window-screen frames.
    /// </summary>
    public class ScreenElementTests : IDisposable
    {
        readonly ScreenHost host = new ScreenHost();
        readonly string dir = Path.Combine(Path.GetTempPath(), "pe-screen-" + Guid.NewGuid().ToString("N"));

        public ScreenElementTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            host.Dispose();
            Directory.Delete(dir, true);
        }

        static IntPtr NewContainer(int type, int id, int left, int top)
        {
            return ScreenHost.Alloc(new Container_PV
            {
                objType = 0x47, containerType = (ushort)type, containerId = (ushort)id,
                rect = new Rect_PV { left = (ushort)left, top = (ushort)top, right = (ushort)(left + 159), bottom = (ushort)(top + 119) }
            });
        }

        static IntPtr Data(string str, ushort para)
        {
            return ScreenHost.Alloc(new Container_DM { vEnabled = 1, para = para, strLen = (ushort)str.Length, str = Marshal.StringToHGlobalUni(str) });
        }

        ArrayList Containers { get { return (ArrayList)host.Field("containerList"); } }

        /// <summary>A two-second grey clip, 64x48 at 25 frames a second (YUV4MPEG2, which VLC reads).</summary>
        string MakeVideo()
        {
            string file = Path.Combine(dir, "clip.y4m");
            using (var s = File.Create(file))
            {
                var header = Encoding.ASCII.GetBytes("YUV4MPEG2 W64 H48 F25:1 Ip A1:1 C420jpeg\n");
                s.Write(header, 0, header.Length);
                for (int i = 0; i < 50; i++)
                {
                    var frame = Enumerable.Repeat((byte)(60 + i), 64 * 48).Concat(Enumerable.Repeat((byte)128, 64 * 48 / 2)).ToArray();
                    s.Write(Encoding.ASCII.GetBytes("FRAME\n"), 0, 6);
                    s.Write(frame, 0, frame.Length);
                }
            }
            return file;
        }

        [Fact]
        public void Containers_VideoPlaysAndCadViewerSaysNotInstalled_MovedAndDestroyed()
        {
            var init = host.Table.pPEInitEObject;
            var draw = host.Table.pPEDrawEObject;
            var operate = host.Table.pPEOperateEObject;
            var destroy = host.Table.pPEDestroyEObject;
            var kill = host.Table.pPEKillEObjects;
            ((Control)host.Field("_ChildView")).Visible = true;     // a project runs
            host.Form.SetupContainers(1 << MainForm.CONTAINER_VLC_VIDEO | 1 << MainForm.CONTAINER_CAD);
            IntPtr video = NewContainer(MainForm.CONTAINER_VLC_VIDEO, 1, 10, 10), cad = NewContainer(MainForm.CONTAINER_CAD, 2, 200, 10);
            IntPtr videoData = Data(MakeVideo(), 0x19), cadData = Data("/tmp/plant.dwg", 0);   // 0x19: toolbar, play, resume

            init(0x47, video, videoData);
            init(0x47, cad, cadData);
            draw(0x47, video, videoData, IntPtr.Zero);
            draw(0x47, cad, cadData, IntPtr.Zero);
            operate(0x47, video, videoData, MainForm.CONTAINER_OP_CONTROLS);
            Assert.True(host.Pump(3000, () => Containers.Count == 2 && host.Messages.Count > 0));

            var player = (Container)Containers[0];
            var viewer = (Container)Containers[1];
            Assert.IsType<ECtrl_VLCMPlayer>(player.control);
            Assert.IsType<ECtrl_AutoCAD>(viewer.control);
            Assert.Equal(new Rectangle(10, 10, 160, 120), player.panel.Bounds);
            Assert.Contains("Please Install Autodesk DWG TrueView 2014", host.Messages.Single());
            ((ECtrl_AutoCAD)viewer.control).ZoomIn();      // not installed: nothing to zoom
            Assert.True(host.Pump(5000, () => ((ECtrl_VLCMPlayer)player.control).CurrentPlayTime() > 0.2), "the clip plays");
            Assert.Equal(libvlc_state_t.libvlc_Playing, ((ECtrl_VLCMPlayer)player.control).MediaPlayerState);

            // Moved: drawn at a new place. Destroyed: the video by its object, then all that is left.
            Marshal.StructureToPtr(new Rect_PV { left = 20, top = 150, right = 179, bottom = 269 }, IntPtr.Add(video, 4), false);
            draw(0x47, video, videoData, IntPtr.Zero);
            Assert.True(host.Pump(2000, () => player.panel.Bounds == new Rectangle(20, 150, 160, 120)));
            destroy(0x47, video, videoData);
            Assert.True(host.Pump(2000, () => Containers.Count == 1 && player.control.IsDisposed));
            kill(0x47, IntPtr.Zero, IntPtr.Zero);
            Assert.True(host.Pump(2000, () => Containers.Count == 0 && viewer.panel.IsDisposed));
        }

        [Fact]
        public void CameraView_FindsNoDeviceAndSaysSo()
        {
            IntPtr camera = Marshal.AllocHGlobal(64);
            Marshal.WriteInt32(camera, 0);        // camera id 0

            Assert.Equal(-3, host.Table.pPEInitEObject(70, camera, IntPtr.Zero));      // no free device
            Assert.Equal(-2, host.Table.pPEKillEObjects(70, camera, IntPtr.Zero));    // none was started
        }

        [Fact]
        public void WindowScreenFrame_OpensMovesAndCloses()
        {
            var panelView = (Control)host.Field("_ChildView");
            MainFormHost.ClearKernelLog();

            Assert.Equal(0, host.Table.pPECreateWindowScreenFrame(3, 12, 10, 20, 200, 100, 0));
            IntPtr handle = host.Table.pPEGetWindowScreenHandle(3);
            var frame = (Form)Control.FromHandle(handle);
            Assert.Equal(new Rectangle(panelView.PointToScreen(new Point(10, 20)), new Size(200, 100)), frame.Bounds);
            Assert.True(host.Pump(2000, () => MainFormHost.KernelLog.Contains("psDraw(3,")), "the kernel draws it");

            Assert.True(host.Table.pPEMoveWindowScreenFrame(3, 30, -5));
            Assert.Equal(panelView.PointToScreen(new Point(40, 15)), frame.Location);
            Assert.True(host.Table.pPECloseWindowScreenFrame(3));
            Assert.True(frame.IsDisposed);
            Assert.False(host.Table.pPECloseWindowScreenFrame(3));
            Assert.Equal(IntPtr.Zero, host.Table.pPEGetWindowScreenHandle(3));
        }
    }
}
