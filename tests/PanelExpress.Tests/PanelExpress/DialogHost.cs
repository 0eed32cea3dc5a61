using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// For the dialog tests: a shown MainForm, the callbacks it handed to psInitKernel, and a
    /// driver for modal dialogs. Steps wait in order; when a visible form of the step's kind
    /// appears, the step runs inside that form's own message loop (BeginInvoke from a WinForms
    /// timer). Message boxes are steps too (their text is kept); a box nobody expects is answered
    /// with its last button, and a dialog left open for 15 s is closed.
    /// </summary>
    sealed class DialogHost : IDisposable
    {
        [DllImport("KernelV3_PE.dll")]
        static extern int psStandInGetImportTable(IntPtr[] table);

        public readonly MainForm Form;
        public readonly List<string> Messages = new List<string>();
        readonly IntPtr[] table = new IntPtr[50];
        readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
        bool busy;

        public DialogHost()
        {
            // The options this test saves go to a PanelExpress.ini of its own (a fresh user path).
            PanelSim.userPath.Clear().Append(Path.Combine(Path.GetTempPath(), "pe-dialogs-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar);
            Directory.CreateDirectory(PanelSim.userPath.ToString());
            Form = new MainForm();
            Form.Show();
            Pump(300);
            psStandInGetImportTable(table);
            // The kernel calls the dialogs while the panel runs, after psInit got the panel window.
            PanelSim.psInit(Get<Control>(Form, "_ChildView").Handle, true, false, 0, 0);
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>The callback in import-table slot n (KernelImportTable.cs), as the kernel calls it.</summary>
        public T Slot<T>(int n) where T : class
        {
            return (T)(object)Marshal.GetDelegateForFunctionPointer(table[n], typeof(T));
        }

        public DialogHost When<T>(Action<T> act) where T : Form
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => act((T)f)));
            return this;
        }

        public DialogHost When(string formText, Action<Form> act)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.Text == formText && !IsBox(f), act));
            return this;
        }

        /// <summary>The next message box: its text is kept, then the button named is clicked.</summary>
        public DialogHost Box(string button)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(IsBox, f => { Keep(f); Click(f, button); }));
            return this;
        }

        public bool Done { get { return steps.Count == 0; } }

        static bool IsBox(Form f) { return f.GetType().Name == "MessageBoxForm"; }

        void Keep(Form box)
        {
            Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
        }

        void Tick(object sender, EventArgs e)
        {
            if (busy)
                return;
            List<Form> forms = new List<Form>();
            foreach (Form f in Application.OpenForms)
                forms.Add(f);
            for (int i = forms.Count - 1; i >= 0; i--)
            {
                Form f = forms[i];
                if (!f.Visible || f == Form)
                    continue;
                if (!seen.ContainsKey(f))
                    seen[f] = DateTime.Now;
                Action<Form> act = null;
                if (steps.Count > 0 && steps.Peek().Key(f))
                    act = steps.Dequeue().Value;
                else if (IsBox(f))
                    act = b => { Keep(b); Click(b, null); };
                else if (DateTime.Now - seen[f] > TimeSpan.FromSeconds(15))
                    act = d => d.Close();
                if (act == null)
                    continue;
                busy = true;
                f.BeginInvoke((Action)(() =>
                {
                    busy = false;
                    try { act(f); }
                    catch (Exception ex) { Messages.Add(ex.ToString()); }
                }));
                return;
            }
        }

        /// <summary>Clicks the button with this text (without its &amp;), or else the last button.</summary>
        public static void Click(Control parent, string text)
        {
            Button last = null;
            foreach (Button b in Buttons(parent))
            {
                if (text != null && b.Text.Replace("&", "") == text)
                {
                    b.PerformClick();
                    return;
                }
                last = b;
            }
            last.PerformClick();
        }

        static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in new List<Control>(ControlsOf(parent)))
            {
                if (c is Button)
                    yield return (Button)c;
                foreach (Button b in Buttons(c))
                    yield return b;
            }
        }

        static IEnumerable<Control> ControlsOf(Control parent)
        {
            foreach (Control c in parent.Controls)
                yield return c;
        }

        /// <summary>A field of the program's object (private ones too).</summary>
        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Calls a method of the program's object as its event would (private ones too).</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>Runs the window's messages until the condition holds or the time is up.</summary>
        public bool Pump(int ms, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until != null && until())
                    return true;
                Thread.Sleep(20);
            }
            return until == null;
        }

        public void Dispose()
        {
            timer.Dispose();
            Form.Close();
            Form.Dispose();
            Pump(100);
            Directory.Delete(PanelSim.userPath.ToString(), true);
        }
    }
}
