using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static PanelExpress.Tests.PanelExpress.DialogHost;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// The dialogs, opened where the program opens them (toolbar handlers of MainForm, kernel
    /// callbacks), and driven from inside their own message loops.
    /// </summary>
    public class DialogTests : IDisposable
    {
        readonly DialogHost host = new DialogHost();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void Options_CheckBoxAndDbInterval_ReachTheNextStart_IntervalAloneToo()
        {
            bool forceClose = false;
            host.When<FmOptions>(f =>
            {
                forceClose = !Get<CheckBox>(f, "_chkbForceClose").Checked;
                Get<CheckBox>(f, "_chkbForceClose").Checked = forceClose;
                Get<CheckBox>(f, "_chkConnectDB").Checked = true;
                Get<ComboBox>(f, "_cmbDBTimer").SelectedIndex = 3;     // 30
                Get<Button>(f, "_btnOk").PerformClick();
            });
            Call(host.Form, "_btnTool_Click", host.Form, EventArgs.Empty);
            host.When<FmOptions>(f =>
            {
                Get<ComboBox>(f, "_cmbDBTimer").SelectedIndex = 5;     // 50, nothing else
                Get<Button>(f, "_btnOk").PerformClick();
            });
            Call(host.Form, "_btnTool_Click", host.Form, EventArgs.Empty);

            // The next start reads them, and its dialog shows them.
            MainForm next = new MainForm();
            bool shownForceClose = !forceClose;
            object shownInterval = null;
            try
            {
                Assert.Equal(forceClose, next.m_bForceClose);
                Assert.Equal(50, next.m_nConnectDbInterval);
                host.When<FmOptions>(f =>
                {
                    shownForceClose = Get<CheckBox>(f, "_chkbForceClose").Checked;
                    shownInterval = Get<ComboBox>(f, "_cmbDBTimer").SelectedItem;
                    Get<Button>(f, "_btnCancel").PerformClick();
                });
                Call(next, "_btnTool_Click", next, EventArgs.Empty);
            }
            finally { MainFormHost.Close(next); }

            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(forceClose, shownForceClose);
            Assert.Equal(50, shownInterval);
        }

        [Fact]
        public void Options_StopPasswordWithAnotherBox_AsksForThePasswordAndRefusesAWrongOne()
        {
            bool before = Profile.GetOption_ToBool(Properties.Resources.PE_REG_PSW_2_STOP, true);
            bool hotkeys = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, false);
            host.When<FmOptions>(f =>
                {
                    // The Alt+F4 box comes before the stop-password box on the page.
                    Get<CheckBox>(f, "_chkDisableHotkey").Checked = !hotkeys;
                    Get<CheckBox>(f, "_chkbPsw2Stop").Checked = !before;
                    Get<Button>(f, "_btnOk").PerformClick();
                })
                .When<FmEnterPassword>(p =>
                {
                    Get<MaskedTextBox>(p, "_pwdtxtPassword").Text = "wrong";
                    Get<Button>(p, "_btnOK").PerformClick();
                })
                .Box("OK")
                .When<FmEnterPassword>(p => Get<Button>(p, "_btnCancel").PerformClick())
                .When<FmOptions>(f => Get<Button>(f, "_btnOk").PerformClick())
                .When<FmEnterPassword>(p =>
                {
                    Get<MaskedTextBox>(p, "_pwdtxtPassword").Text = "1234";
                    Get<Button>(p, "_btnOK").PerformClick();
                });
            Call(host.Form, "_btnTool_Click", host.Form, EventArgs.Empty);

            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(new[] { "Wrong password or you haven't the authority!" }, host.Messages);
            Assert.Equal(!before, Profile.GetOption_ToBool(Properties.Resources.PE_REG_PSW_2_STOP, true));
            Assert.Equal(!hotkeys, Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, false));
            Assert.Equal(!before, host.Form.m_bPsw2Stop);
        }

        [Fact]
        public void About_ShowsTheKernelsLicenceAndRevokeIsRefused()
        {
            string[] details = null;
            bool revokeShown = true;
            host.When<AboutBox>(a =>
                {
                    ListBox list = Get<ListBox>(a, "_listProductDetails");
                    details = new string[list.Items.Count];
                    list.Items.CopyTo(details, 0);
                    revokeShown = Get<Button>(a, "_btnRevoke").Visible;
                    Call(a, "_btnRevoke_Click", a, EventArgs.Empty);
                    a.Close();
                })
                .Box("OK");
            Call(host.Form, "_btnHelp_Click", host.Form, EventArgs.Empty);

            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(new[] { "License type: None", "Maximum programs: 1", "Maximum tags: 0", "Maximum links: 0", "Advanced features: None" }, details);
            Assert.False(revokeShown);
            Assert.Equal(Online ? "Revoking the license failed (error 1)." : NoInternet, host.Messages[0]);
        }

        static bool Online { get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); } }
        const string NoInternet = "No Internet connection was found. Connect this computer to the Internet and try again.";

        [Fact]
        public void Activation_IsRefusedByTheKernel_EmptyKeyAsksFirst()
        {
            // Without a network the dialog stops at its "no Internet" message before the key is looked at.
            bool online = Online;
            host.When<FmActivation>(a =>
                {
                    Get<TextBox>(a, "_txtProductKey").Text = "";
                    Get<Button>(a, "_btnActivate").PerformClick();
                });
            if (online)
                host.Box("Yes").Box("OK")
                    .When<FmActivation>(a =>
                    {
                        Get<TextBox>(a, "_txtProductKey").Text = "$ABCD1234EFGH5678";
                        Get<Button>(a, "_btnActivate").PerformClick();
                    });
            host.Box("OK")
                .When<FmActivation>(a => Get<Button>(a, "_btnCancel").PerformClick());
            Call(host.Form, "_popItemActivate_Click", host.Form, EventArgs.Empty);

            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(online ? new[] {
                    "The product key is empty or shorter than a floating key. Activate or recover with it anyway?",
                    "Activation failed (error 1).", "Activation failed (error 1)." } : new[] { NoInternet }, host.Messages);
            Assert.Equal(0, PanelSim.psGetLicenseType());
        }

        [Fact]
        public void Upgrade_IsRefusedByTheKernel()
        {
            host.When<FmUpgrade>(u =>
                {
                    Get<TextBox>(u, "_txtFileName").Text = "0000.upf";
                    Get<Button>(u, "_btnUpgrade").PerformClick();
                })
                .Box("OK")
                .When<FmUpgrade>(u => Get<Button>(u, "_btnCancel").PerformClick());
            new FmUpgrade().ShowDialog(host.Form);

            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(new[] { "Upgrade failed (error 1)." }, host.Messages);
        }
            static string Str(char[] buf)
        {
            return new string(buf).Split('\0')[0];
        }

        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pe-dialogs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void FileSelection_OpenSaveDeleteAndRename_AsTheKernelCallsThem()
        {
            var fileDialog = host.Slot<KernelImportTable.FileDialog>(7);
            string dir = TempDir(), a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "a");
            char[] sel = new char[256];

            host.When("Open", d => Click(d, "Open"));
            Assert.Equal(1, fileDialog((ushort)PanelSim.PsFileSelection.FF_SPECIFIED_FOR_READ, a, "txt", sel, false));
            Assert.Equal(a, Str(sel));

            host.When("Save As", d => Click(d, "Save")).Box("Yes");
            Assert.Equal(1, fileDialog((ushort)PanelSim.PsFileSelection.FF_SPECIFIED_FOR_WRITE, b, "txt", sel, true));
            Assert.Equal(b, Str(sel));

            host.When("Open", d => Click(d, "Open"))
                .When<FmRenameFile>(r =>
                {
                    Assert.Equal("a.txt", Get<TextBox>(r, "txtOriginalName").Text);
                    Get<TextBox>(r, "txtNewName").Text = "c.txt";
                    Get<Button>(r, "btnOK").PerformClick();
                });
            Assert.Equal(1, fileDialog((ushort)PanelSim.PsFileSelection.FF_SPECIFIED_FOR_RENAME, a, "txt", sel, false));
            Assert.True(File.Exists(Path.Combine(dir, "c.txt")));
            Assert.False(File.Exists(a));

            string c = Path.Combine(dir, "c.txt");
            host.When("Open", d => Click(d, "Open")).Box("Yes");
            Assert.Equal(1, fileDialog((ushort)PanelSim.PsFileSelection.FF_SPECIFIED_FOR_DELETE, c, "txt", sel, true));
            Assert.False(File.Exists(c));
            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(2, host.Messages.Count);
        }

        [Fact]
        public void FolderSelection_ReturnsTheChosenFolder()
        {
            var folderDialog = host.Slot<KernelImportTable.FolderDialog>(8);
            char[] sel = new char[256];
            host.When("Browse For Folder", d =>
            {
                foreach (Control c in d.Controls)
                    if (c is TreeView)
                        ((TreeView)c).SelectedNode = ((TreeView)c).Nodes[0];
                Click(d, "OK");
            });
            Assert.Equal(1, folderDialog(0, sel));
            Assert.True(Directory.Exists(Str(sel)), Str(sel));
        }

        [Fact]
        public void DateTimeSelection_ShowsTheKernelsDateAndWritesTheChosenOneBack()
        {
            var pick = host.Slot<KernelImportTable.PickDateTimeDialog>(9);
            IntPtr dt = Marshal.AllocHGlobal(12);
            short[] given = { 2026, 12, 13, 8, 30, 0 };
            Marshal.Copy(given, 0, dt, 6);
            DateTime shown = DateTime.MinValue;
            host.When<FmDateTime>(d =>
            {
                MonthCalendar cal = Get<MonthCalendar>(d, "_mcDate");
                DateTimePicker time = Get<DateTimePicker>(d, "_dtpTime");
                shown = cal.SelectionStart.Date + time.Value.TimeOfDay;
                cal.SetDate(new DateTime(2027, 1, 2));
                time.Value = new DateTime(2027, 1, 2, 17, 45, 10);
                Get<Button>(d, "_btnOk").PerformClick();
            });
            Assert.Equal(1, pick(0, dt));
            short[] back = new short[6];
            Marshal.Copy(dt, back, 0, 6);
            Marshal.FreeHGlobal(dt);
            Assert.Equal(new DateTime(2026, 12, 13, 8, 30, 0), shown);
            Assert.Equal(new short[] { 2027, 1, 2, 17, 45, 10 }, back);
        }

        [Fact]
        public void UnicodeKeypad_RefusesTextBeyondTheMaximum()
        {
            var keypad = host.Slot<KernelImportTable.peDisplayUnicodeKeypad>(10);
            const int max = 8;
            IntPtr cur = Marshal.AllocHGlobal(max * 2), res = Marshal.AllocHGlobal(max * 2);
            byte[] init = new byte[max * 2];
            Encoding.Unicode.GetBytes("abc").CopyTo(init, 0);
            Marshal.Copy(init, 0, cur, init.Length);
            string before = null;
            host.When<FmUnicodeEditorDlg>(d =>
            {
                TextBox box = Get<TextBox>(d, "txtUnicodeText");
                before = box.Text;
                box.SelectionStart = box.Text.Length;
                foreach (char ch in "d\u00e9f\u4e2dhijkl")
                    Win32.SendMessage(box.Handle, 0x102, ch, 1);
                Get<Button>(d, "btnOK").PerformClick();
            });
            Assert.Equal(0, keypad(cur, 3, res, max, false, 10, 100, 10));
            byte[] got = new byte[max * 2];
            Marshal.Copy(res, got, 0, got.Length);
            Marshal.FreeHGlobal(cur);
            Marshal.FreeHGlobal(res);
            Assert.Equal("abc", before);
            Assert.Equal("abcd\u00e9f\u4e2dh", Encoding.Unicode.GetString(got));
        }

        [Fact]
        public void GetString_GivesTheKernelTheProgramsText()
        {
            var getString = host.Slot<KernelImportTable.GetString>(2);
            char[] buf = new char[1024];
            getString(0x4c4, buf);
            Assert.Equal(host.Form.m_resource.GetString("IDS_WRITELOGFILEERR", PEVistaStyleForm.s_resourceCulture).Replace(@"\n", "\n"), Str(buf));
            Assert.NotEqual("", Str(buf));
        }
            /// <summary>Opens a project in the kernel and its .lkp as OpenPE3File does; shows the link table.</summary>
        FmLinkTable OpenLinkTable()
        {
            string pe3 = Path.Combine(TempDir(), "panel.pe3");
            File.WriteAllText(pe3, "pe3");
            Assert.Equal(0, PanelSim.psOpen(pe3, false));
            PanelSim.psResetLinkPara(-1, -1);
            LinkParameter lkp = new LinkParameter();
            host.Form.m_strlkpPath = lkp.CreateLkpFile(pe3);
            lkp.SetKenelParam(host.Form.m_strlkpPath);
            Call(host.Form, "_btnLink_Click", host.Form, EventArgs.Empty);
            FmLinkTable table = Get<FmLinkTable>(host.Form, "_fmLinkTable");
            host.Pump(200);
            return table;
        }

        static string[] Cells(ListViewItem item)
        {
            string[] cells = new string[5];
            for (int i = 0; i < 5; i++)
                cells[i] = item.SubItems[i].Text;
            return cells;
        }

        /// <summary>Selects the row, clicks its Communication cell and picks the choice in the editor (null: none).</summary>
        static void SwitchLink(FmLinkTable table, TreeListViewItem row, string choice)
        {
            TreeListView list = Get<TreeListView>(table, "treeListView1");
            row.Selected = true;
            row.Focused = true;
            int x = list.Columns[0].Width + list.Columns[1].Width + list.Columns[2].Width + 5, y = row.Bounds.Top + 3;
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Call(list, "OnMouseDown", click);
            Call(list, "OnMouseUp", click);
            ComboBox editor = Get<ComboBox>(table, "cmbCommunication");
            Assert.True(editor.Visible);
            if (choice != null)
                editor.SelectedItem = choice;
        }

        [Fact]
        public void Links_TableListsTheKernelsLinks_AndSwitchesOneOffAndOn()
        {
            FmLinkTable table = OpenLinkTable();
            TreeListView list = Get<TreeListView>(table, "treeListView1");

            Assert.Equal(2, list.Items.Count);
            Assert.Equal(5, ((ListView)list).Items.Count);
            Assert.Equal(new[] { "1", "Link 1 (Ethernet)", "Ethernet 1", "On", "--" }, Cells(list.Items[0]));
            Assert.Equal(new[] { "1-2", "PLC 2", "-", "On", "--" }, Cells(list.Items[0].Items[1]));
            Assert.Equal(new[] { "2", "Link 2 (COM1)", "COM1", "On", "--" }, Cells(list.Items[1]));

            TreeListViewItem link2 = list.Items[1];
            SwitchLink(table, link2, "Off");
            Assert.False(PanelSim.psIsLinkEnabled(1, -1));
            Assert.Equal("0", Profile.GetString("2", "Communication", host.Form.m_strlkpPath));
            Assert.Equal("Off", link2.SubItems[3].Text);
            Assert.Equal("--", link2.Items[0].SubItems[3].Text);

            SwitchLink(table, link2, "On");
            Assert.True(PanelSim.psIsLinkEnabled(1, -1));
            Assert.Equal("1", Profile.GetString("2", "Communication", host.Form.m_strlkpPath));
            Assert.Equal("On", link2.Items[0].SubItems[3].Text);
            Assert.True(Get<Button>(table, "btnResetAll").Enabled);
            table.Dispose();
        }

        [Fact]
        public void Links_EditorOpenedAndLeft_ChangesNothing_ResetAllTurnsALinkOnAgain()
        {
            FmLinkTable table = OpenLinkTable();
            TreeListView list = Get<TreeListView>(table, "treeListView1");
            string lkp = host.Form.m_strlkpPath;
            Assert.False(Get<Button>(table, "btnResetAll").Enabled);    // a freshly opened project

            // Link 2 off; its sub-link 2-1 ("--") clicked, the editor left without a choice.
            SwitchLink(table, list.Items[1], "Off");
            SwitchLink(table, list.Items[1].Items[0], null);
            list.Focus();
            Assert.Equal("--", list.Items[1].Items[0].SubItems[3].Text);
            Assert.Equal(1, PanelSim.psGetSubLinkPara(1, 0, 2));
            Assert.Equal("1", Profile.GetString("2-1", "Communication", lkp));

            host.When<FmEnterPassword>(p =>
            {
                Get<MaskedTextBox>(p, "_pwdtxtPassword").Text = "1234";
                Get<Button>(p, "_btnOK").PerformClick();
            });
            Get<Button>(table, "btnResetAll").PerformClick();
            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.True(PanelSim.psIsLinkEnabled(1, -1));
            Assert.Equal("1", Profile.GetString("2", "Communication", lkp));
            Assert.Equal("On", Get<TreeListView>(table, "treeListView1").Items[1].SubItems[3].Text);
            table.Dispose();
        }

        [Fact]
        public void Links_PropertiesOfALinkAndASubLink_AreSaved_ResetAllAsksForThePassword()
        {
            FmLinkTable table = OpenLinkTable();
            TreeListView list = Get<TreeListView>(table, "treeListView1");
            string lkp = host.Form.m_strlkpPath;

            host.When<FmLinkProperties>(p =>
            {
                Assert.Equal("1000", Get<TextBox[]>(p, "_txtValues")[8].Text);
                Get<TextBox[]>(p, "_txtValues")[8].Text = "2500";
                Get<Button>(p, "_btnSave").PerformClick();
            });
            list.Items[1].Focused = true;
            Call(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(2500, PanelSim.psGetLinkPara(1, 9));
            Assert.Equal("2500", Profile.GetString("2", "Timeout", lkp));

            host.When<FmSubLinkProperties>(p =>
            {
                Get<ComboBox>(p, "_cmbCommunication").SelectedIndex = 1;
                Get<TextBox[]>(p, "_txtValues")[3].Text = "7";
                Get<Button>(p, "_btnSave").PerformClick();
            });
            list.Items[0].Items[1].Focused = true;
            Call(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(0, PanelSim.psGetSubLinkPara(0, 1, 2));
            Assert.Equal(7, PanelSim.psGetSubLinkPara(0, 1, 10));
            Assert.Equal("7", Profile.GetString("1-2", "Priority", lkp));
            Assert.Equal("Off", list.Items[0].Items[1].SubItems[3].Text);
            // A new open of the project (the kernel at the project's values) reads the saved sub-link back.
            PanelSim.psResetLinkPara(-1, -1);
            new LinkParameter().SetKenelParam(lkp);
            Assert.Equal(7, PanelSim.psGetSubLinkPara(0, 1, 10));

            host.When<FmEnterPassword>(p =>
            {
                Get<MaskedTextBox>(p, "_pwdtxtPassword").Text = "1234";
                Get<Button>(p, "_btnOK").PerformClick();
            });
            Get<Button>(table, "btnResetAll").PerformClick();
            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal(1000, PanelSim.psGetLinkPara(1, 9));
            Assert.Equal("1000", Profile.GetString("2", "Timeout", lkp));
            Assert.Equal("1", Profile.GetString("1-2", "Communication", lkp));
            Assert.False(PanelSim.psIsLinkParaModified(-1, -1));
            table.Dispose();
        }
            [Fact]
        public void UnicodeKeypad_Cancel_ReturnsMinus1AndLeavesTheTextAlone()
        {
            var keypad = host.Slot<KernelImportTable.peDisplayUnicodeKeypad>(10);
            IntPtr cur = Marshal.StringToHGlobalUni("xyz\0\0\0"), res = Marshal.StringToHGlobalUni("old\0\0\0");
            host.When<FmUnicodeEditorDlg>(d => Get<Button>(d, "btnCancel").PerformClick());
            Assert.Equal(-1, keypad(cur, 3, res, 6, false, 0, 0, 0));
            Assert.Equal("old", Marshal.PtrToStringUni(res));
            Marshal.FreeHGlobal(cur);
            Marshal.FreeHGlobal(res);
        }

        [Fact]
        public void Links_ResetAllWhileRunning_IsRefusedAfterThePassword()
        {
            FmLinkTable table = OpenLinkTable();
            PanelSim.psSetLinkPara(1, 9, 2500);
            table.m_bIsRunning = true;
            host.When<FmEnterPassword>(p =>
                {
                    Get<MaskedTextBox>(p, "_pwdtxtPassword").Text = "1234";
                    Get<Button>(p, "_btnOK").PerformClick();
                })
                .Box("OK");
            Call(table, "btnResetAll_Click", table, EventArgs.Empty);
            Assert.True(host.Done, string.Join(" | ", host.Messages));
            Assert.Equal("Stop " + PanelSim.productName + " before resetting the link parameters.", host.Messages[0]);
            Assert.Equal(2500, PanelSim.psGetLinkPara(1, 9));
            table.m_bIsRunning = false;
            table.Dispose();
        }
    }
}
