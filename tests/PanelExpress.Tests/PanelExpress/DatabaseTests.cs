using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;
using KIT = PanelExpress.KernelImportTable;

namespace PanelExpress.Tests.PanelExpress
{
    /// <summary>
    /// Database logging against the MariaDB that .ci/run starts, driven as the kernel drives it: through the
    /// callbacks MainForm hands to psInitKernel, with the login dialog filled in and pressed as a user would.
    /// Server settings: PE_DB_SERVER, PE_DB_PORT, PE_DB_USER, PE_DB_PASSWORD (defaults 127.0.0.1, 3306,
    /// pe_test, pe_test_pw; the user may create databases named pe_test*).
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        static readonly string Host = Env("PE_DB_SERVER", "127.0.0.1");
        static readonly string Port = Env("PE_DB_PORT", "3306");
        static readonly string User = Env("PE_DB_USER", "pe_test");
        static readonly string Password = Env("PE_DB_PASSWORD", "pe_test_pw");
        // The server as typed into the dialog; another port rides along in the connection string.
        static readonly string Server = Port == "3306" ? Host : Host + ";Port=" + Port;

        readonly string dir = Path.Combine(Path.GetTempPath(), "pe-db-" + Guid.NewGuid().ToString("N"));
        readonly List<MainForm> forms = new List<MainForm>();
        readonly List<IntPtr> buffers = new List<IntPtr>();
        KIT table;
        /// <summary>Texts of the message boxes shown; each was answered Yes.</summary>
        readonly List<string> boxes = new List<string>();
        /// <summary>What the user does in the login dialog, one step each time it is open.</summary>
        readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        // Two timers: Mono does not fire a timer again while its Tick runs, and a step's Tick waits in a message box.
        readonly Timer answer = new Timer { Interval = 100 }, user = new Timer { Interval = 100 };

        public DatabaseTests()
        {
            Directory.CreateDirectory(dir);
            answer.Tick += Answer;
            answer.Start();
            user.Tick += Act;
            user.Start();
        }

        public void Dispose()
        {
            user.Dispose();
            answer.Dispose();
            foreach (MainForm f in forms) MainFormHost.Close(f);
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Name == "FmReportManager").ToList()) f.Dispose();
            foreach (IntPtr p in buffers) Marshal.FreeHGlobal(p);
            Directory.Delete(dir, true);
        }

        static string Env(string name, string def) { return Environment.GetEnvironmentVariable(name) ?? def; }

        void Answer(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                if (f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && f.DialogResult == DialogResult.None)
                {
                    boxes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = DialogResult.Yes;
                }
        }

        void Act(object sender, EventArgs e)
        {
            Form login = Application.OpenForms.OfType<FmDatabaseLogin>().FirstOrDefault();
            if (login != null && login.Visible && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
                (steps.Count > 0 ? steps.Dequeue() : Cancel)(login);
        }

        static Control Ctl(Form f, string name) { return f.Controls.Find(name, true)[0]; }

        static Action<Form> Login(string server, string user, string password, bool remember)
        {
            return f =>
            {
                Ctl(f, "cmbDBPath").Text = server;
                Ctl(f, "txtUserName").Text = user;
                Ctl(f, "txtPassWord").Text = password;
                ((CheckBox)Ctl(f, "_chkRememberMe")).Checked = remember;
                ((Button)Ctl(f, "btnConnect")).PerformClick();
            };
        }

        static readonly Action<Form> Cancel = f => ((Button)Ctl(f, "btnCancel")).PerformClick();

        /// <summary>A program start with project.pe3 open (its .xml read): a new MainForm and the callbacks it gave the kernel.</summary>
        MainForm Start()
        {
            MainForm form = MainFormHost.Create();
            forms.Add(form);
            ((OpenFileDialog)typeof(MainForm).GetField("_opnFDlg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).FileName = Path.Combine(dir, "project.pe3");
            typeof(MainForm).GetMethod("OpenXMLFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            table = MainFormHost.Table;
            return form;
        }

        IntPtr Buffer(byte[] bytes)
        {
            IntPtr p = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
            buffers.Add(p);
            Marshal.Copy(bytes, 0, p, bytes.Length);
            return p;
        }

        int CreateDatabase(DBType type, string name, int options = 0)
        {
            return table.pPECreateDatabase((int)type, name.Length, Buffer(Encoding.Unicode.GetBytes(name)), options);
        }

        /// <summary>The column buffer as Database.CreateTable reads it: a count, then per column its type, string length, name length and UTF-16 name.</summary>
        int CreateTable(int db, DBOption type, string name, params object[] columns)
        {
            var b = new List<byte>(BitConverter.GetBytes(columns.Length / 3));
            for (int i = 0; i < columns.Length; i += 3)
            {
                string col = (string)columns[i + 2];
                b.AddRange(BitConverter.GetBytes((int)(tagDbSchemaType)columns[i]));
                b.AddRange(BitConverter.GetBytes((int)columns[i + 1]));
                b.AddRange(BitConverter.GetBytes(col.Length));
                b.AddRange(Encoding.Unicode.GetBytes(col));
            }
            return table.pPECreateTable(db, (int)type, name.Length, Buffer(Encoding.Unicode.GetBytes(name)), Buffer(b.ToArray()));
        }

        int WriteRecord(int db, int tableAttr, byte[] data)
        {
            return table.pPEWriteRecord(db, tableAttr, data.Length, Buffer(data));
        }

        /// <summary>RegUsingDataTable, UpdateDataTable and GetRecPtr, as the kernel reads a table: the first bytes GetRecPtr fills in.</summary>
        byte[] Read(int db, int tableAttr, int type, string condition, int rows, int bytes, out int count)
        {
            int dataTable = table.pPERegUsingDataTable(db, tableAttr, condition);
            count = table.pPEUpdateDataTable(type, dataTable);
            var buf = new byte[4096];
            IntPtr p = Buffer(buf);
            int ret = table.pPEGetRecPtr(db, dataTable, 0, rows, p);
            Marshal.Copy(p, buf, 0, buf.Length);
            return buf.Take(bytes < 0 ? ret : bytes).ToArray();
        }

        static object Query(string db, string sql)
        {
            using (var c = new MySqlConnection(string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4}", Host, Port, db, User, Password)))
            {
                c.Open();
                return new MySqlCommand(sql, c).ExecuteScalar();
            }
        }

        static string ColumnsOf(string db, string table)
        {
            return (string)Query(db, "SELECT GROUP_CONCAT(COLUMN_NAME ORDER BY ORDINAL_POSITION) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '" + table + "'");
        }

        /// <summary>A fresh MySQL database, made and connected through the login dialog; its database id.</summary>
        int Connect(string db)
        {
            Query("information_schema", "DROP DATABASE IF EXISTS " + db);
            Start();
            steps.Enqueue(Login(Server, User, Password, false));
            return CreateDatabase(DBType.MySQL, db.ToUpper());
        }

        [Fact]
        public void LoginDialog_CreatesTheDatabase_SavesTheLogin_AndTheNextStartReconnectsFromIt()
        {
            Query("information_schema", "DROP DATABASE IF EXISTS pe_test_login");
            Start();
            steps.Enqueue(Login(Server, User, Password, true));

            Assert.Equal(0, CreateDatabase(DBType.MySQL, "PE_Test_Login"));
            Assert.Contains("pe_test_login", boxes.Single());
            Assert.Equal("pe_test_login", Query("information_schema", "SELECT SCHEMA_NAME FROM SCHEMATA WHERE SCHEMA_NAME = 'pe_test_login'"));
            XElement saved = XDocument.Load(Path.Combine(dir, "project.xml")).Root.Elements().Single();
            Assert.Equal(Server, (string)saved.Attribute("DatabasePath"));
            Assert.Equal(User, (string)saved.Attribute("UserName"));
            Assert.Equal("True", (string)saved.Attribute("RememberMe"));
            Assert.NotEqual(Password, (string)saved.Attribute("Password"));

            // The next start reads project.xml; the dialog comes up filled in and Connect is all it takes.
            Start();
            string shownServer = null;
            steps.Enqueue(f => { shownServer = Ctl(f, "cmbDBPath").Text; ((Button)Ctl(f, "btnConnect")).PerformClick(); });

            Assert.Equal(0, CreateDatabase(DBType.MySQL, "PE_Test_Login"));
            Assert.Equal(Server, shownServer);
            Assert.Single(boxes);
        }

        [Fact]
        public void CreateTable_MakesTheTable_AndRenamesAnOlderOneWithOtherColumns()
        {
            int db = Connect("pe_test_table");

            Assert.Equal(1, CreateTable(db, DBOption.Datalogger, "Tank", tagDbSchemaType.wDateTime, 0, "Time", tagDbSchemaType.wSignedWord, 0, "Level"));
            Assert.Equal("Index,Time,Level", ColumnsOf("pe_test_table", "tank"));

            Assert.Equal(2, CreateTable(db, DBOption.Datalogger, "Tank", tagDbSchemaType.wDateTime, 0, "Time", tagDbSchemaType.wSignedWord, 0, "Level", tagDbSchemaType.wUnicodeString2, 8, "Note"));
            Assert.Equal("Index,Time,Level,Note", ColumnsOf("pe_test_table", "tank"));
            string renamed = (string)Query("pe_test_table", "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME LIKE 'tank\\_%'");
            Assert.Equal("Index,Time,Level", ColumnsOf("pe_test_table", renamed));

            // The same layout again is the table already made; a last column of a type that adds none is left out.
            Assert.Equal(2, CreateTable(db, DBOption.Datalogger, "Tank", tagDbSchemaType.wDateTime, 0, "Time", tagDbSchemaType.wSignedWord, 0, "Level", tagDbSchemaType.wUnicodeString2, 8, "Note"));
            Assert.Equal(3, CreateTable(db, DBOption.Datalogger, "Pump", tagDbSchemaType.wSignedWord, 0, "Speed", tagDbSchemaType.wBit, 0, "Run"));
            Assert.Equal("Index,Speed", ColumnsOf("pe_test_table", "pump"));
        }

        [Fact]
        public void AlarmTextAndDataloggerRecords_AreWrittenAndReadBack()
        {
            int db = Connect("pe_test_records");
            int alarms = CreateTable(db, DBOption.Alarm, "Alarms", tagDbSchemaType.wUnicodeString2, 8, "State", tagDbSchemaType.wDateTimeString, 0, "Time", tagDbSchemaType.wUnicodeString2, 40, "Message");
            string text = "ON\u001F24-03-05\u001F08:15:30\u001FTank 'A' high\r\n"
                        + "OFF\u001F24-03-05\u001F08:20:00\u001FTank 'A' high\r\n"
                        + "ON\u001F24-03-06\u001F09:00:01\u001FPump 2 stopped\r\n";

            Assert.Equal(text.Length - 2, WriteRecord(db, alarms, Encoding.Unicode.GetBytes(text)));
            Assert.Equal(text, Encoding.Unicode.GetString(Read(db, alarms, (int)DBOption.Alarm, null, 3, -1, out int count)));
            Assert.Equal(3, count);

            // Datalogger records: BCD date and time (seconds first), a short, an int, 8 UTF-16 characters.
            int levels = CreateTable(db, DBOption.Datalogger, "Levels", tagDbSchemaType.wDateTime, 0, "Time", tagDbSchemaType.wSignedWord, 0, "Level", tagDbSchemaType.wSignedLongWord, 0, "Count", tagDbSchemaType.wUnicodeString2, 8, "Note");
            Func<byte, short, int, string, byte[]> record = (second, level, n, note) =>
                new byte[] { second, 0x15, 0x08, 0x05, 0x03, 0x24 }.Concat(BitConverter.GetBytes(level)).Concat(BitConverter.GetBytes(n))
                    .Concat(Encoding.Unicode.GetBytes(note.PadRight(8, '\0'))).ToArray();
            byte[] r1 = record(0x30, 120, 70000, "O'Neil"), r2 = record(0x31, -5, 1, "low"), r3 = record(0x32, 300, 2, "ok");

            Assert.Equal(84, WriteRecord(db, levels, r1.Concat(r2).Concat(r3).ToArray()));
            Assert.Equal(r1.Concat(r3), Read(db, levels, (int)DBOption.Datalogger, "Level > 0", 2, 56, out count));
            Assert.Equal(2, count);
        }

        [Theory]
        [InlineData(DBType.SQL)]
        [InlineData(DBType.Access)]
        [InlineData(DBType.Oracle)]
        public void SqlServerAccessAndOracle_Refuse_AndTheProgramGoesOn(DBType type)
        {
            Query("information_schema", "DROP DATABASE IF EXISTS pe_test_after");
            Start();
            // No SQL Server listens here: a one-second connect timeout instead of the default 15 s.
            steps.Enqueue(Login(type == DBType.Access ? dir : type == DBType.SQL ? Host + ";Connect Timeout=1" : Host, "sa", "secret", false));
            steps.Enqueue(Cancel);

            Assert.Equal(-2, CreateDatabase(type, "PE_Test_Other", type == DBType.Access ? 1 : 0));
            Assert.Empty(boxes);

            steps.Enqueue(Login(Server, User, Password, false));
            Assert.Equal(0, CreateDatabase(DBType.MySQL, "PE_Test_After"));
        }

        [Fact]
        public void LoginDialog_WrongPassword_StaysOpenWithThePasswordSelected_AndRegistersNothing()
        {
            MainForm form = Start();
            var seen = new List<object>();
            steps.Enqueue(Login(Server, User, "wrong", false));
            steps.Enqueue(f =>
            {
                var password = (TextBox)Ctl(f, "txtPassWord");
                seen.AddRange(new object[] { f.Visible, password.SelectionLength == password.TextLength, form.m_dbList.m_list.Count });
                Cancel(f);
            });

            Assert.Equal(-2, CreateDatabase(DBType.MySQL, "PE_Test_Login"));
            Assert.Equal(new object[] { true, true, 0 }, seen);
            Assert.Empty(boxes);
        }

        // A project's report list beside it (Line1.pe3 -> Line1.reports.xml): one report on the operation log.
        const string OperationsReport = @"<Reports><Report ID='1' Name='Operations' DataSourceID='0'>
  <DataSet Name='OperationLogging'><Fields><Field Name='Time' ID='0'/><Field Name='Operation' ID='1'/></Fields></DataSet>
  <PageSetup Size='3' Direction='0' Width='21' Height='29.7' LeftMargin='2' TopMargin='2' RightMargin='2' BottomMargin='2'/>
  <Table Visible='1' Location='0,0' HHeight='20' DataRowHeight='18'>
    <Column Width='160' HText='Time' HCaption='Time'/><Column Width='200' HText='Operation' HCaption='Operation'/></Table>
</Report></Reports>";

        [Fact]
        public void RunningProjectLogsTheOperatorsInput_AndItsReportShowsThoseRows()
        {
            Query("information_schema", "DROP DATABASE IF EXISTS pe_test_ops");
            string pe3 = Path.Combine(dir, "PE_Test_Ops.pe3");
            File.WriteAllText(pe3, "project");
            File.WriteAllText(Path.Combine(dir, "PE_Test_Ops.reports.xml"), OperationsReport);
            MainForm form = MainFormHost.Create();
            forms.Add(form);
            ((OpenFileDialog)typeof(MainForm).GetField("_opnFDlg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).FileName = pe3;
            form.OpenPE3File();                 // as OpenFile opens a chosen project
            typeof(MainForm).GetMethod("OpenXMLFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);

            // Main button, until the run's "no key" message has been answered.
            Action run = () =>
            {
                int shown = boxes.Count;
                using (MainFormHost.Answer<FmActivation>(f => f.Close()))
                    form._btnMain_Click(form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                MainFormHost.Pump(5000, () => boxes.Skip(shown).Any(b => b.StartsWith("No licence key")));
            };
            // Run: the login dialog for the project's database; creating it and its table is answered Yes.
            steps.Enqueue(Login(Server, User, Password, false));
            run();
            Action<string, object> call = (name, e) => typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new[] { form, e });
            call("_ChildView_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 80, 0));
            call("_ChildView_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 150, 0));
            call("MainForm_KeyDown", new KeyEventArgs(Keys.F3));

            // Report, and the report double-clicked in the project's list.
            var report = (ToolStripButton)typeof(MainForm).GetField("_btnReport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            report.PerformClick();
            Form window = Application.OpenForms.Cast<Form>().Last(f => f.Name == "FmReportManager");
            TreeView tree = ReportManager.ReportViewing.All<TreeView>(window).Single();
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.Nodes[0].Nodes[0], MouseButtons.Left, 2, 0, 0) });
            System.Data.DataTable rows = null;
            MainFormHost.Pump(5000, () => (rows = ReportManager.ReportViewing.All<Microsoft.Reporting.WinForms.ReportViewer>(window)
                .Select(v => v.LocalReport.DataSources.Count > 0 ? v.LocalReport.DataSources[0].Value as System.Data.DataTable : null)
                .LastOrDefault(t => t != null && t.Rows.Count > 0)) != null);

            Assert.NotNull(rows);
            Assert.Equal(new[] { "touch 120,80", "touch 200,150", "key 114" }, rows.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Operation"]));
            Assert.Equal(3, Convert.ToInt32(Query("pe_test_ops", "SELECT COUNT(*) FROM operationlog")));

            // Stop, then a project without a report list in the same window: its Run leaves Report disabled.
            StartTests.Stop(form, "1234");
            MainFormHost.Pump(5000, () => form.Cursor != Cursors.WaitCursor);     // clicks wait until the run has ended
            string pe3Without = Path.Combine(dir, "Rep2.pe3");
            File.WriteAllText(pe3Without, "project");
            StartTests.Open(form, pe3Without);
            run();
            Assert.True(form.IsRunning);
            Assert.False(report.Enabled);
        }

        [Fact]
        public void CreateTable_TheServerRefuses_IsNotTakenForSuccess()
        {
            int db = Connect("pe_test_refused");

            Assert.Equal((int)DBOption.DBOperationFail, CreateTable(db, DBOption.Datalogger, "Tank", tagDbSchemaType.wSignedWord, 0, new string('L', 65)));
        }

        [Fact]
        public void WriteRecord_IntoATableThatIsGone_ReportsTheFailure()
        {
            int db = Connect("pe_test_gone");
            int tank = CreateTable(db, DBOption.Datalogger, "Tank", tagDbSchemaType.wSignedWord, 0, "Level", tagDbSchemaType.wSignedWord, 0, "Flow");
            Query("pe_test_gone", "DROP TABLE tank");

            Assert.Equal(-3, WriteRecord(db, tank, new byte[] { 1, 0, 2, 0 }));
        }
    }
}
