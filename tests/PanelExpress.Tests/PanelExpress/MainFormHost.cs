// Shared test helper: starts PanelExpress behind the licence check, as Program.Main does after it.
//
//   MainForm form = MainFormHost.Create();      // psInitProgramArgs, psInitDde, psSetPanelSimPath, user path,
//                                               // then new MainForm(), shown; ini/registry in a temp folder
//   KernelImportTable t = MainFormHost.Table;   // the callback table exactly as MainForm gave it to psInitKernel
//   MainFormHost.ClearKernelLog(); ... MainFormHost.KernelLog   // the stand-in kernel's call log (input, open, run)
//   using (MainFormHost.Answer<FmActivation>(f => f.Close())) { ...code that opens the modal dialog... }
//   MainFormHost.Close(form);                   // closes and disposes the form
//
// Message boxes: MainFormHost.Answer<Form>(f => ...) sees them too (Mono's MessageBoxForm), and
// MainFormHost.CloseMessageBoxes() returns a scope that closes every message box and records its text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PanelExpress;

namespace PanelExpress.Tests.PanelExpress
{
    internal static class MainFormHost
    {
        [DllImport("KernelV3_PE.dll")] static extern int psStandInGetImportTable(out KernelImportTable table);
        [DllImport("KernelV3_PE.dll")] static extern int psStandInLog(StringBuilder buf, int size);
        [DllImport("KernelV3_PE.dll")] static extern void psStandInClearLog();

        /// <summary>Folder of this run's PanelExpress.ini (the user path), a fresh temp folder.</summary>
        public static readonly string UserPath = Path.Combine(Path.GetTempPath(), "pe-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public static MainForm Create()
        {
            Directory.CreateDirectory(UserPath);
            PanelSim.peCmd.accepted = false;
            PanelSim.peCmd.run = false;
            PanelSim.peCmd.fileName = string.Empty;
            PanelSim.peCmd.autoNewData = false;
            PanelSim.peCmd.autoConnectDb = false;
            PanelSim.psInitProgramArgs(true, PanelSim.peCmd.run, PanelSim.peCmd.autoNewData);
            PanelSim.nOemNum = PanelSim.psGetOemNumber();
            PanelSim.appName = PanelSim.titleName = "PanelExpress";
            PanelSim.psInitDde(PanelSim.appName);
            PanelSim.psSetPanelSimPath(Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + Path.DirectorySeparatorChar);
            PanelSim.userPath.Clear().Append(UserPath);

            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static KernelImportTable Table
        {
            get { KernelImportTable t; psStandInGetImportTable(out t); return t; }
        }

        public static string KernelLog
        {
            get { StringBuilder sb = new StringBuilder(psStandInLog(null, 0) + 1); psStandInLog(sb, sb.Capacity); return sb.ToString(); }
        }

        public static void ClearKernelLog() { psStandInClearLog(); }

        /// <summary>While the scope lives, each newly shown form of type T is handed to act (on the UI thread).</summary>
        public static IDisposable Answer<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            HashSet<Form> seen = new HashSet<Form>();
            Exception failure = null;
            timer.Tick += (s, e) =>
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form f in open)
                    if (f is T && f.Visible && seen.Add(f))
                    {
                        // A failing answer closes the form (no test hangs on a modal dialog) and fails at the end of the scope.
                        try { act((T)f); }
                        catch (Exception ex) { failure = failure ?? ex; f.Close(); }
                    }
            };
            timer.Start();
            return new Scope(() => { timer.Stop(); timer.Dispose(); if (failure != null) throw new InvalidOperationException("dialog answer failed", failure); });
        }

        /// <summary>Texts of the message boxes closed by CloseMessageBoxes scopes.</summary>
        public static readonly List<string> MessageTexts = new List<string>();

        public static IDisposable CloseMessageBoxes()
        {
            return Answer<Form>(f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return;
                MessageTexts.Add(GetMessageText(f));
                f.Close();
            });
        }

        static string GetMessageText(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(f) : f.Text;
        }

        /// <summary>Pumps messages for at most ms milliseconds, until the condition holds.</summary>
        public static void Pump(int ms, Func<bool> until)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && !until()) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        public static void Close(MainForm form)
        {
            if (!form.IsDisposed) { form.Close(); form.Dispose(); }
            Application.DoEvents();
        }

        sealed class Scope : IDisposable
        {
            readonly Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end(); }
        }
    }
}
