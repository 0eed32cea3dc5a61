using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// What the kernel asks MainForm to put out, through the callbacks it got from psInitKernel:
    /// a picture as PDF, pictures loaded and drawn, printed screens and CSV files, other programs.
    /// </summary>
    public class ScreenOutputTests : IDisposable
    {
        readonly ScreenHost host = new ScreenHost();
        readonly string dir = Path.Combine(Path.GetTempPath(), "pe-screen-" + Guid.NewGuid().ToString("N"));

        public ScreenOutputTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            host.Dispose();
            Directory.Delete(dir, true);
        }

        static Bitmap Picture()
        {
            var b = new Bitmap(120, 80);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.Yellow);
                g.FillRectangle(Brushes.Red, 40, 20, 40, 40);
            }
            return b;
        }

        static string Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        [Fact]
        public void SavePic2Pdf_PutsTheScreenOnAPdfPage()
        {
            string pdf = Path.Combine(dir, "screen.pdf");
            var save = host.Table.pPESavePic2Pdf;

            Assert.Equal(0, save(7, "Boiler", Picture().GetHbitmap(), pdf, 1));

            Assert.Contains("Boiler(#7);120x", Run("pdftotext", pdf + " -"));   // the caption runs off the narrow page
            Run("pdftoppm", "-png -r 72 -singlefile " + pdf + " " + Path.Combine(dir, "page"));
            using (var page = new Bitmap(Path.Combine(dir, "page.png")))
            {
                Assert.Equal(140, page.Width);              // the picture plus 10-point margins
                Color centre = page.GetPixel(70, 50), corner = page.GetPixel(15, 15);
                Assert.True(centre.R > 200 && centre.G < 60, "red square: " + centre);
                Assert.True(corner.R > 200 && corner.G > 200 && corner.B < 60, "yellow ground: " + corner);
            }
        }

        [Fact]
        public void SavePic2Pdf_UnwritablePath_ShowsTheErrorAndReturnsMinus2()
        {
            var save = host.Table.pPESavePic2Pdf;

            Assert.Equal(-2, save(1, "Main", Picture().GetHbitmap(), "/nonexistent-dir/screen.pdf", 0));
            Assert.Contains(host.Messages, m => m.Contains("/nonexistent-dir/screen.pdf"));
        }

        [Fact]
        public void LoadPicFromFile_PngAndJpeg_ThenDrawnScaledIntoTheScreen()
        {
            var load = host.Table.pPELoadPicFromFile;
            var draw = host.Table.pPEDrawEObject;
            IntPtr w = Marshal.AllocHGlobal(4), h = Marshal.AllocHGlobal(4);
            string png = Path.Combine(dir, "a.png"), jpg = Path.Combine(dir, "b.jpg");
            Picture().Save(png, ImageFormat.Png);
            new Bitmap(Picture(), 60, 40).Save(jpg, ImageFormat.Jpeg);

            Assert.Equal(0, load(jpg, w, h));
            Assert.Equal(new[] { 60, 40 }, new[] { Marshal.ReadInt32(w), Marshal.ReadInt32(h) });
            Assert.Equal(0, load(png, w, h));
            Assert.Equal(new[] { 120, 80 }, new[] { Marshal.ReadInt32(w), Marshal.ReadInt32(h) });

            // A graphic display at (10, 5) on the screen, at 50 %: the red square lands at 30..50, 15..35.
            var pv = new GraphicDisplay4PE_PV { objType = 46, rect = new Rect_PV { left = 10, top = 5, right = 69, bottom = 44 } };
            var dm = new GraphicDisplay_DM { zoomRate = 50, filler = new byte[2], writeCmnd = new IoCmnd2_PV { moreOutData = new uint[8] } };
            using (var screen = new Bitmap(100, 60))
            {
                using (var g = Graphics.FromImage(screen))
                {
                    g.Clear(Color.White);
                    IntPtr hdc = g.GetHdc();
                    Assert.Equal(0, draw(46, ScreenHost.Alloc(pv), ScreenHost.Alloc(dm), hdc));
                    g.ReleaseHdc(hdc);
                }
                Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(40, 25).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), screen.GetPixel(12, 7).ToArgb());
                Assert.Equal(Color.White.ToArgb(), screen.GetPixel(80, 50).ToArgb());
            }
        }

        [Fact]
        public void LoadPicFromFile_MissingFile_ReturnsMinus1()
        {
            IntPtr w = Marshal.AllocHGlobal(4), h = Marshal.AllocHGlobal(4);
            Assert.Equal(-1, host.Table.pPELoadPicFromFile(Path.Combine(dir, "none.png"), w, h));
        }

        /// <summary>The PDF files cups-pdf writes for the printer's jobs (its Out folder, ~/PDF).</summary>
        static string[] PrintedPages()
        {
            string outDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            return Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf") : new string[0];
        }

        string NewPrintedPage(string[] before)
        {
            string page = null;
            host.Pump(30000, () => (page = PrintedPages().Except(before).FirstOrDefault()) != null && new FileInfo(page).Length > 0);
            Thread.Sleep(500);
            return page;
        }

        [Fact]
        public void FunctionButtonPrintScreen_ThePageReachesThePrinter()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "needs a printer: CUPS with cups-pdf (see README)");
            var operate = host.Table.pPEOperateEObject;
            var before = PrintedPages();
            IntPtr region = ScreenHost.Alloc(new RectWH_PV { x = 20, y = 10, width = 100, height = 70 });

            // The kernel calls from its own thread; the print runs on the window's.
            int result = -99;
            var kernel = new Thread(() => result = operate(26, region, Picture().GetHbitmap(), 6));
            kernel.Start();
            host.Pump(5000, () => !kernel.IsAlive);

            Assert.Equal(0, result);
            string page = NewPrintedPage(before);
            Assert.NotNull(page);
            Assert.StartsWith("%PDF", File.ReadAllText(page).Substring(0, 4));
        }

        [Fact]
        public void FunctionButtonPrintCsv_TheTableReachesThePrinter()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "needs a printer: CUPS with cups-pdf (see README)");
            string csv = Path.Combine(dir, "log.csv");
            File.WriteAllText(csv, "Time,Temperature\n08:00,21.5\n09:00,23.25\n");
            var before = PrintedPages();

            Assert.Equal(0, host.Table.pPEOperateEObject(26, Marshal.StringToHGlobalUni(csv), IntPtr.Zero, 0x90));

            string page = NewPrintedPage(before);
            Assert.NotNull(page);
            string text = Run("pdftotext", "\"" + page + "\" -");
            Assert.Contains("Temperature", text);
            Assert.Contains("23.25", text);
        }

        [Fact]
        public void FunctionButtonPrintCsv_MissingFile_ShowsTheErrorAndReturnsMinus1()
        {
            string csv = Path.Combine(dir, "none.csv");
            Assert.Equal(-1, host.Table.pPEOperateEObject(26, Marshal.StringToHGlobalUni(csv), IntPtr.Zero, 0x90));
            Assert.Contains(host.Messages, m => m.Contains("none.csv"));
        }

        [StructLayout(LayoutKind.Sequential)]
        struct RunExeMsg { public int msgId, reqId; public ushort mcrId; public byte busy, filler; public int result; public IntPtr hProcess; public int processId; }

        static IntPtr RunPara(ushort flags, string file, string args)
        {
            var para = new MainForm.RunExePara { flags = flags, filename = new byte[260], arguments = new byte[260] };
            Encoding.ASCII.GetBytes(file).CopyTo(para.filename, 0);
            Encoding.ASCII.GetBytes(args).CopyTo(para.arguments, 0);
            return ScreenHost.Alloc(para);
        }

        [DllImport("KernelV3_PE.dll", EntryPoint = "psStandInGetImportTable")]
        static extern int ImportSlots([Out] IntPtr[] slots);

        [Fact]
        public unsafe void RunExe_StartsTheProgramsAndReportsExitCodesWhereAsked()
        {
            string marker = Path.Combine(dir, "ran"), script = Path.Combine(dir, "job.sh");
            File.WriteAllText(script, "#!/bin/sh\necho ran > " + marker + "\nexit 7\n");
            Run("chmod", "+x " + script);
            IntPtr msgW = ScreenHost.Alloc(new RunExeMsg { result = -1 }), msgParaW = ScreenHost.Alloc(new RunExeMsg { result = -1 });
            ushort arg = (ushort)MainForm.RunOpFlag.ROF_ARG;

            host.Table.pRunEXE(script);                                        // no wait
            Assert.True(host.Pump(5000, () => File.Exists(marker)));
            // RunEXE_W as the kernel calls it: through the table's function pointer, a char* name without NUL.
            var slots = new IntPtr[50];
            ImportSlots(slots);
            var runExeW = (delegate* unmanaged[Cdecl]<IntPtr, IntPtr, int>)slots[(int)Marshal.OffsetOf(typeof(KernelImportTable), "pRunEXE_W") / IntPtr.Size];
            Assert.Equal(1, runExeW(Marshal.StringToHGlobalAnsi(script), msgW));   // waits: exit code 7
            host.Table.pRunEXE_Para(RunPara(arg, "/bin/sh", "-c \"echo para > " + marker + "2\""));
            Assert.Equal(1, host.Table.pRunEXE_Para_W(RunPara(arg, "/bin/sh", "-c \"exit 5\""), msgParaW));

            Assert.True(host.Pump(10000, () => Marshal.ReadInt32(msgW, 12) == 7 && Marshal.ReadInt32(msgParaW, 12) == 5),
                        "exit codes: " + Marshal.ReadInt32(msgW, 12) + ", " + Marshal.ReadInt32(msgParaW, 12));
            Assert.True(host.Pump(5000, () => File.Exists(marker + "2")));
            Assert.Empty(host.Messages);

            // During a run: Stop ends the program started with ROF_AUTO_CLOSE, the one started without it keeps
            // running. Each is a copy of sleep under a name of its own, so that no other process shares it.
            string auto = Path.Combine(dir, "pe" + Guid.NewGuid().ToString("N").Substring(0, 8)), keep = auto + "k";
            Run("cp", "/bin/sleep " + auto);
            Run("cp", "/bin/sleep " + keep);
            Func<string, Process[]> named = file => Process.GetProcessesByName(Path.GetFileName(file));
            StartTests.Open(host.Form, StartTests.NewProject());
            StartTests.Run(host.Form);
            host.Table.pRunEXE_Para(RunPara((ushort)(arg | (ushort)MainForm.RunOpFlag.ROF_AUTO_CLOSE), auto, "60"));
            host.Table.pRunEXE_Para(RunPara(arg, keep, "60"));
            Assert.True(host.Pump(5000, () => named(auto).Length == 1 && named(keep).Length == 1));
            StartTests.Stop(host.Form, "1234");
            Process kept = named(keep).Single();
            Assert.True(host.Pump(5000, () => named(auto).Length == 0));
            kept.Kill();
        }
    }
}
