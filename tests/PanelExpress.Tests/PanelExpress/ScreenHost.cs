using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// For the screen tests: MainForm started by MainFormHost, the callback table it gave
    /// psInitKernel, message boxes answered (their texts in Messages), and a message pump that
    /// waits for a condition.
    /// </summary>
    sealed class ScreenHost : IDisposable
    {
        public readonly MainForm Form = MainFormHost.Create();
        public readonly KernelImportTable Table = MainFormHost.Table;
        readonly IDisposable boxes = MainFormHost.CloseMessageBoxes();

        public ScreenHost() { MainFormHost.MessageTexts.Clear(); }

        public List<string> Messages { get { return MainFormHost.MessageTexts; } }

        public object Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>Runs the window's messages until the condition holds (true) or the time is up (false).</summary>
        public bool Pump(int ms, Func<bool> until)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (until())
                    return true;
            }
            return false;
        }

        public static IntPtr Alloc(object structure)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(structure));
            Marshal.StructureToPtr(structure, p, false);
            return p;
        }

        public void Dispose()
        {
            boxes.Dispose();
            MainFormHost.Close(Form);
        }
    }
}
