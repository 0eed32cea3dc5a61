using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PanelExpress.Tests.PanelExpress
{
    // Start-up (Program.Main, MainForm) and the main window's own jobs, against the stand-in kernel.
    public class StartTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static object Call(object target, string name, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            return t.GetMethod(name, Any, null, Array.ConvertAll(args, a => a.GetType() == typeof(MainForm) ? typeof(object) : a.GetType()), null)
                    .Invoke(target is Type ? null : target, args);
        }

        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        // Stop button with the password dialog answered: the password typed and OK, or Cancel.
        internal static void Stop(MainForm form, string password)
        {
            using (MainFormHost.Answer<FmEnterPassword>(f =>
            {
                Field<Control>(f, "_pwdtxtPassword").Text = password ?? "";
                Field<IButtonControl>(f, password == null ? "_btnCancel" : "_btnOK").PerformClick();
            }))
            {
                Call(form, "_btnStop_Click", form, EventArgs.Empty);
            }
        }

        internal static string NewProject()
        {
            string dir = Path.Combine(MainFormHost.UserPath, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string pe3 = Path.Combine(dir, "demo.pe3");
            File.WriteAllText(pe3, "project");
            return pe3;
        }

        internal static void Open(MainForm form, string pe3)
        {
            Field<OpenFileDialog>(form, "_opnFDlg").FileName = pe3;
            form.OpenPE3File();
        }

        // A run's "no key" message comes a second after the start.
        static bool NoKeyShownSince(int shown) => MainFormHost.MessageTexts.FindIndex(shown, t => t.StartsWith("No licence key")) >= 0;

        // Main button: runs the open project; the licence dialog and the "no key" message are closed.
        internal static void Run(MainForm form)
        {
            int shown = MainFormHost.MessageTexts.Count;
            using (MainFormHost.Answer<FmActivation>(f => f.Close()))
            using (MainFormHost.CloseMessageBoxes())
            {
                form._btnMain_Click(form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                MainFormHost.Pump(5000, () => NoKeyShownSince(shown));
            }
        }

        [Fact]
        public void StartCommandStopsAtTheLicenceMessage()
        {
            MainFormHost.MessageTexts.Clear();
            using (MainFormHost.CloseMessageBoxes())
                typeof(MainForm).Assembly.GetType("PanelExpress.Program").GetMethod("Main", Any).Invoke(null, new object[] { new string[0] });

            Assert.Contains(MainFormHost.MessageTexts, t => t.Contains("exceeds the licensed limitation"));
            foreach (Form f in Application.OpenForms)
                Assert.IsNotType<MainForm>(f);

            // With options accepted, the file is the argument without a '/', wherever it stands.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Properties.Resources.PE_REG_PATH))
                key.SetValue(Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, 1);
            using (MainFormHost.CloseMessageBoxes())
                typeof(MainForm).Assembly.GetType("PanelExpress.Program").GetMethod("Main", Any).Invoke(null, new object[] { new[] { "/DB", "line.pe3" } });
            Assert.Equal("line.pe3", PanelSim.peCmd.fileName);
        }

        [Fact]
        public void MainWindowOpensBehindTheLicenceCheck()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Assert.True(form.Visible);
                Assert.Equal("PanelExpress", Field<Label>(form, "_lblWndTitle").Text);
                Assert.True(form._btnMain.Visible);
                Assert.True(Field<ToolStrip>(form, "_ToolBar").Visible);
                // The kernel holds the form's own callbacks, and the ini file exists with its defaults.
                Assert.NotNull(MainFormHost.Table.pFileDialog);
                Assert.True(Profile.GetOption_ToBool(Properties.Resources.PE_REG_PSW_2_STOP, false));
            }
            finally { MainFormHost.Close(form); }
        }

        [Fact]
        public void SkinAndLanguageMenusChangeTheWindow()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Field<ToolStripMenuItem>(form, "_popItemSkinFirebrick").PerformClick();
                Assert.Equal(Color.Firebrick, form.BackGroundMaskColor);
                Assert.Equal(5, (int)MainForm.g_regKeyCU.GetValue(Properties.Resources.PE_REG_KEY_THEME_COLOR_NUM));

                Field<ToolStripMenuItem>(form, "_popMnuLangCHT").PerformClick();
                Assert.Equal(1028, PEVistaStyleForm.s_resourceCulture.LCID);
                Assert.Equal(1028, (int)MainForm.g_regKeyCU.GetValue(Properties.Resources.PE_LANGUAGE));
                Assert.True(Field<ToolStripMenuItem>(form, "_popMnuLangCHT").Checked);

                Field<ToolStripMenuItem>(form, "_popMnuLangEN").PerformClick();
                Assert.Equal(1033, PEVistaStyleForm.s_resourceCulture.LCID);
            }
            finally { MainFormHost.Close(form); }
        }

        [Fact]
        public void TitleBarFullScreenAndClose()
        {
            // Without a window manager (Xvfb) X11 keeps the window state itself normal; the form's
            // full-screen layout is what shows: no title bar, the frame at the top left corner.
            MainForm form = MainFormHost.Create();
            Field<ToolStripMenuItem>(form, "_menuItemFullScreen").PerformClick();
            Assert.False(Field<Panel>(form, "_TitleBar").Visible);
            Assert.Equal(Point.Empty, Field<Panel>(form, "_MainFrame").Location);

            Field<ToolStripMenuItem>(form, "_menuItemClose").PerformClick();
            Application.DoEvents();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void OpenWritesTheLinkFileBesideTheProjectAndTheIni()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                string pe3 = NewProject();
                MainFormHost.ClearKernelLog();
                Open(form, pe3);

                Assert.Contains("psOpen(" + pe3 + ")", MainFormHost.KernelLog);
                Assert.Equal("demo", Field<ToolStripTextBox>(form, "_txtOpnFile").Text);
                string lkp = Path.ChangeExtension(pe3, ".lkp");
                Assert.Equal("3", Profile.GetString("1", "Retry Count", lkp));
                Assert.Equal("1000", Profile.GetString("1-2", "Timeout", lkp));
                Assert.Equal(pe3, Profile.GetOption(Properties.Resources.PE_REG_KEY_PREV_FILE));
            }
            finally { MainFormHost.Close(form); }
        }

        [Fact]
        public void OpenOfAMissingFileReportsItAndKeepsNoProject()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                MainFormHost.MessageTexts.Clear();
                using (MainFormHost.CloseMessageBoxes())
                    Open(form, Path.Combine(MainFormHost.UserPath, "missing.pe3"));

                Assert.Contains(MainFormHost.MessageTexts, t => t.StartsWith("Failed to open") && t.Contains("missing.pe3"));
                Assert.False(File.Exists(Path.Combine(MainFormHost.UserPath, "missing.lkp")));
            }
            finally { MainFormHost.Close(form); }
        }

        [Fact]
        public void RunReportsNoKeyTakesInputAndStopAsksThePassword()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Open(form, NewProject());
                MainFormHost.ClearKernelLog();
                MainFormHost.MessageTexts.Clear();
                Run(form);

                Assert.True(form.IsRunning, string.Join("|", MainFormHost.MessageTexts));
                string log = MainFormHost.KernelLog;
                Assert.True(log.IndexOf("psInit(") < log.IndexOf("psInitGlib1()") && log.IndexOf("psInitGlib1()") < log.IndexOf("psRun1()"));
                Assert.Contains(MainFormHost.MessageTexts, t => t.StartsWith("No licence key"));

                // Keys and touches reach the kernel's input calls.
                Call(form, "MainForm_KeyUp", form, new KeyEventArgs(Keys.F1));
                Call(form, "_ChildView_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, 12, 34, 0));
                Assert.Contains("psAddKbdInput(2," + (int.MinValue | (int)Keys.F1) + ",-1)", MainFormHost.KernelLog);
                Assert.Contains("psAddTsInput(0,12,34)", MainFormHost.KernelLog);

                // Stop asks the password (FmEnterPassword); the project's password stops the run.
                MainFormHost.ClearKernelLog();
                Stop(form, "1234");
                Assert.False(form.IsRunning);
                Assert.Contains("psCloseThread(", MainFormHost.KernelLog);
            }
            finally { MainFormHost.Close(form); }
        }
        [Fact]
        public void RunShowsThePanelViewInsideTheMainWindow()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Open(form, NewProject());
                Run(form);
                Panel view = Field<Panel>(form, "_ChildView");

                // A view left in Mono's hidden parking window has its screen place there, not on the form.
                Assert.True(form.RectangleToScreen(form.ClientRectangle).Contains(view.RectangleToScreen(view.ClientRectangle)),
                            view.RectangleToScreen(view.ClientRectangle) + " not in " + form.RectangleToScreen(form.ClientRectangle));
                Stop(form, "1234");
            }
            finally { MainFormHost.Close(form); }
        }

        [Fact]
        public void CancelledStopPasswordKeepsTheRunGoing()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Open(form, NewProject());
                Run(form);
                Stop(form, null);
                Assert.True(form.IsRunning);
                Stop(form, "1234");
            }
            finally { MainFormHost.Close(form); }
        }

        // A second start sends its options to the running window (program.cs finds it by its title;
        // here it is this test's window, since other tests' windows may carry the same title).
        static void SecondStart(MainForm form, string fileName, bool run, bool stop, string stopPassword)
        {
            PanelSim.peCmd.run = run;
            PanelSim.peCmd.fileName = fileName;
            int shown = MainFormHost.MessageTexts.Count;
            using (MainFormHost.Answer<FmActivation>(f => f.Close()))
            using (MainFormHost.CloseMessageBoxes())
            {
                typeof(MainForm).Assembly.GetType("PanelExpress.Program").GetMethod("RunPeCommand", Any)
                    .Invoke(null, new object[] { false, form.Handle, false, "", stop, stopPassword });
                MainFormHost.Pump(5000, () => !run || NoKeyShownSince(shown));
            }
        }

        [Fact]
        public void SecondStartRunsAFileAndStopsWithThePassword()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                string pe3 = NewProject();
                SecondStart(form, pe3, true, false, "");
                Assert.True(form.IsRunning);
                Assert.Equal(pe3, Field<OpenFileDialog>(form, "_opnFDlg").FileName);

                // /S:pw with a password of too low a level is refused with a message; the right one stops.
                MainFormHost.MessageTexts.Clear();
                SecondStart(form, "", false, true, "0000");
                Assert.True(form.IsRunning);
                Assert.Contains(MainFormHost.MessageTexts, t => t.Contains("no authority"));

                SecondStart(form, "", false, true, "1234");
                Assert.False(form.IsRunning);
            }
            finally { MainFormHost.Close(form); }
        }
    }
}
