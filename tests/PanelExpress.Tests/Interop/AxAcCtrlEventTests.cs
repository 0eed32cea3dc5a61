using AxACCTRLLib;
using Xunit;

namespace PanelExpress.Tests.Interop
{
    public class AxAcCtrlEventTests
    {
        [Fact]
        public void MulticasterRaisesFileResolveAndHandsTheAnswerBack()
        {
            var ax = new AxAcCtrl();
            _IAcCtrlEvents_OnFileResolveEvent seen = null;
            ax.OnFileResolve += (s, e) => { seen = e; e.outFilename = "/tmp/resolved.dwg"; e.eCode = 7; };
            var sink = new AxAcCtrlEventMulticaster(ax);

            string outName = "in"; int code = 1;
            sink.OnFileResolve("parent.dwg", "xref", ref outName, ref code);

            Assert.Equal("parent.dwg", seen.inParentFilename);
            Assert.Equal("xref", seen.inEmbeddedName);
            Assert.Equal("/tmp/resolved.dwg", outName);
            Assert.Equal(7, code);
        }

        [Fact]
        public void ImageResolveWithoutHandlerLeavesTheInputs()
        {
            var sink = new AxAcCtrlEventMulticaster(new AxAcCtrl());
            string outName = "same"; int code = 3;
            sink.OnImageResolve("parent.dwg", "image.png", ref outName, ref code);
            Assert.Equal("same", outName);
            Assert.Equal(3, code);
        }
    }
}
