/*
 * Login dialog that collects a database location and credentials, then registers the database
 * through the owning MainForm.RegUsingDatabase. The combo box always ends with a browse entry.
 * Picking it opens a folder browser for Access. For MySQL it starts a background scan: the local
 * IPv4 subnets are pinged, and each host that answers is tried as a MySQL server, one at a time.
 * Any other type lists SQL Server instances. The password box can hold either plain text or the
 * owner's encrypted form, and isEncrypt records which one it holds. The scan workers share
 * onLineIpList, dbIpList and autoEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Net.NetworkInformation;
using MySql.Data.MySqlClient;

namespace PanelExpress
{
    /// <summary>
    /// Result of probing one host: the address tried and the MySQL error number, which stays 0 when
    /// the connection opened.
    /// </summary>
    public class MySqlServerInfo
    {
        public string Ip = "";
        public int errorCode = 0;
    }

    public class FmDatabaseLogin : PEVistaStyleForm
    {
        private System.ComponentModel.IContainer components;
        private Label labPassWord;
        private Label labUserID;
        private TextBox txtPassWord;
        private TextBox txtUserName;
        private Button btnCancel;
        private Button btnConnect;
        /// <summary>
        /// The object passed to the constructor; the dialog writes the path, user name, password
        /// and remember flag back into it.
        /// </summary>
        public DBLoginInfo m_dbLoginInfo = null;
        private Label labServerName;
        private ComboBox cmbDBPath;
        private BackgroundWorker connectThread = new BackgroundWorker();
        private BackgroundWorker refreshThread = new BackgroundWorker();
        /// <summary>
        /// Set when a probe finishes, so the refresh loop starts the next probe only after the
        /// previous one ends; a BackgroundWorker cannot be started while it is still busy.
        /// </summary>
        private AutoResetEvent autoEvent = new AutoResetEvent(false);
        private FolderBrowserDialog folderBrowserDialog1;
        private Label label1;
        private TextBox txtDBName;
        private Label labDBName;
        /// <summary>
        /// Hosts that answered the MySQL probe; filled by connectThread_RunWorkerCompleted.
        /// </summary>
        private List<string> dbIpList = new List<string>();
        /// <summary>
        /// Hosts that answered a ping; locked on add because ping completions can arrive
        /// concurrently.
        /// </summary>
        private List<string> onLineIpList = new List<string>();
        /// <summary>
        /// Stays -1 until RegUsingDatabase returns a non-negative id.
        /// </summary>
        public int databaseId = -1;
        private CheckBox _chkRememberMe;
        /// <summary>
        /// True while the password box holds encrypted text rather than what the user typed.
        /// </summary>
        private bool isEncrypt = false;

        public FmDatabaseLogin(ref DBLoginInfo dbLoginInfo)
        {
            InitializeComponent();
            ChangeLanguage();
            LayoutComponent();
            ResetDrawRegion(); 
            ResetBackgroundBrush();

            m_dbLoginInfo = dbLoginInfo;
            if (m_dbLoginInfo != null)
            {
                txtDBName.Text = m_dbLoginInfo.dbName;
                if (m_dbLoginInfo.dbType == DatabaseType.access)
                {
                    label1.Text = m_resource.GetString("IDS_LABEL1_TEXT", s_resourceCulture);
                    labDBName.Text = m_resource.GetString("IDS_FILE_NAME", s_resourceCulture);
                    labServerName.Text = m_resource.GetString("IDS_FILE_PATH", s_resourceCulture);
                }
                if (m_dbLoginInfo.dbType == DatabaseType.oracle)
                {
                    labDBName.Text = m_resource.GetString("IDS_DBSERVICE_NAME", s_resourceCulture);
                    txtDBName.ReadOnly = false;
                    txtDBName.Enabled = true;
                }
                // A stored path becomes the first item; the browse entry is added next, so it is
                // always last.
                if ((m_dbLoginInfo.dbPath.Length) != 0)
                {
                    cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_dbLoginInfo.dbPath);
                }
                cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));
                // Selecting index 0 fires SelectedIndexChanged, but with two items index 0 is not
                // the last one, so no browse action starts.
                if ((m_dbLoginInfo.dbPath.Length) != 0) cmbDBPath.SelectedIndex = 0;

                txtUserName.Text = m_dbLoginInfo.userName;
                _chkRememberMe.Checked = m_dbLoginInfo.rememberMe;
                if (m_dbLoginInfo.rememberMe == true)
                {
                    txtPassWord.Text = m_dbLoginInfo.password;
                    // Set after assigning the text, because that assignment fires TextChanged,
                    // which clears the flag.
                    isEncrypt = true;
                }
            }

            if (m_dbLoginInfo.dbType == DatabaseType.access)
            {
                labUserID.Visible = false;
                txtUserName.Visible = false;
                labPassWord.Visible = false;
                txtPassWord.Visible = false;
            }

            // With no saved user name, focus goes to the path box; otherwise it goes to the
            // password.
            if (dbLoginInfo.userName == string.Empty)
            {
                cmbDBPath.TabIndex = 0;
                cmbDBPath.Focus();
            }
            else
            {
                txtPassWord.TabIndex = 0;
                txtPassWord.Focus();
            }

            connectThread.DoWork += new DoWorkEventHandler(connectThread_DoWork);
            connectThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(connectThread_RunWorkerCompleted);
            refreshThread.DoWork += new DoWorkEventHandler(refreshThread_DoWork);
            refreshThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(refreshThread_RunWorkerCompleted);
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            m_dbLoginInfo.dbPath = cmbDBPath.Text;
            m_dbLoginInfo.userName = txtUserName.Text;

            // If the box holds cipher text, it is decrypted to get the real password. Otherwise
            // the typed text is kept and the box is overwritten with its encrypted form, which
            // fires TextChanged, so isEncrypt is set true only afterwards.
            string strPassword = txtPassWord.Text;
            if (isEncrypt == true)
                strPassword = (Owner as MainForm).DecryptString(txtPassWord.Text);
            else
            {
                strPassword = txtPassWord.Text;
                txtPassWord.Text = (Owner as MainForm).EncryptString(txtPassWord.Text);
                isEncrypt = true;
            }

            // Only the encrypted text is stored, and only when Remember Me is checked.
            if (m_dbLoginInfo.rememberMe)
                m_dbLoginInfo.password = txtPassWord.Text;
            else
                m_dbLoginInfo.password = string.Empty;

            if (m_dbLoginInfo.dbType == DatabaseType.access)
            {
                // A missing Access file is created from dbPath + dbName and then checked again.
                if (Access.IsDbFileExist(m_dbLoginInfo) == false)
                    if (Access.CreateDBFile(m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName) == true)
                        Access.IsDbFileExist(m_dbLoginInfo);
            }

            this.Cursor = Cursors.WaitCursor;
            // RegUsingDatabase receives the plain password; a result of 0 or more closes the
            // dialog with OK.
            databaseId = (Owner as MainForm).RegUsingDatabase(m_dbLoginInfo, strPassword);
            this.Cursor = Cursors.Arrow;

            if (databaseId >= 0)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.txtPassWord.Focus();
                this.txtPassWord.SelectAll();
            }
        }

        private void cmbDBPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only when the last item, the browse entry, is chosen; for example, with items
            // [path, browse], index 1 equals Count - 1.
            if (cmbDBPath.Items.Count - 1 == cmbDBPath.SelectedIndex)
            {
                if (m_dbLoginInfo.dbType == DatabaseType.access)
                {
                    if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    {
                        string dbPath = folderBrowserDialog1.SelectedPath;
                        if (dbPath.Length != 0)
                        {
                            // The separator is appended because the connect code concatenates
                            // dbPath and dbName directly.
                            m_dbLoginInfo.dbPath = dbPath + Path.DirectorySeparatorChar;
                            cmbDBPath.Items.Clear();
                            cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_dbLoginInfo.dbPath);
                            cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));
                            // Re-entering this handler with index 0 does nothing, since the browse
                            // entry is now at index 1.
                            cmbDBPath.SelectedIndex = 0;
                        }
                    }
                    return;
                }
                else if (m_dbLoginInfo.dbType == DatabaseType.mySql)
                {
                    // The wait cursor is restored in refreshThread_RunWorkerCompleted, once the
                    // scan finishes.
                    if (!refreshThread.IsBusy)
                        refreshThread.RunWorkerAsync();
                    this.Cursor = Cursors.WaitCursor;
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    cmbDBPath.Items.Clear();
                    // Enumerates SQL Server instances synchronously on the UI thread.
                    DataTable table = SqlDataSourceEnumerator.Instance.GetDataSources();
                    int index = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        string svrInstance = row["ServerName"].ToString();
                        string instName = row["InstanceName"].ToString();
                        if (instName.Length != 0)
                        {
                            // A named instance is shown as server\instance, for example "SRV" and
                            // "SQLEXPRESS" become "SRV\SQLEXPRESS".
                            svrInstance += "\\";
                            svrInstance += instName;
                        }
                        cmbDBPath.Items.Insert(index, svrInstance);
                        index++;
                    }
                    cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Selects the first server when at least one server precedes the browse entry.
                if (cmbDBPath.Items.Count > 1)
                    cmbDBPath.SelectedIndex = 0;

                this.Cursor = Cursors.Arrow;
                return;
            }
        }

        private void _chkRememberMe_CheckedChanged(object sender, EventArgs e)
        {
            m_dbLoginInfo.rememberMe = _chkRememberMe.Checked;
        }

        void EnumComputers(string ipHeader)
        {
            // The counter starts at the number of pings sent (255, for hosts .1 to .255), and the
            // last completion to decrement it releases allDone.
            int pending = 255;
            ManualResetEvent allDone = new ManualResetEvent(false);
            try
            {
                for (int i = 1; i < 256; i++) //search all ip address in tested local network
                {
                    Ping pingSender = new Ping();
                    pingSender.PingCompleted += new PingCompletedEventHandler(PingIp_Completed);
                    pingSender.PingCompleted += delegate(object s, PingCompletedEventArgs pe)
                    {
                        if (Interlocked.Decrement(ref pending) == 0)
                            allDone.Set();
                    };
                    string ipAddress = ipHeader + "." + i.ToString();
                    // Each host gets 1000 ms to reply; the loop does not wait, so all pings run at
                    // once.
                    pingSender.SendAsync(ipAddress, 1000, null);
                }
                // Blocks the calling worker thread until every ping has completed.
                allDone.WaitOne();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        void PingIp_Completed(object sender, PingCompletedEventArgs e)
        {
            // Only successful replies are recorded.
            if (e.Reply.Status == IPStatus.Success)
                lock (onLineIpList)
                    onLineIpList.Add(e.Reply.Address.ToString());
        }

        void connectThread_DoWork(object sender, DoWorkEventArgs e)
        {
            string ipAddress = (string)e.Argument;
            MySqlServerInfo mySqlServerInfo = new MySqlServerInfo();
            mySqlServerInfo.Ip = ipAddress;
            // Connects as root to the host's default port; the outcome is judged by the error
            // number rather than by a successful login.
            string conString = "server=" + ipAddress + ";User Id=root;password=YOUR_PASSWORD";
            MySqlConnection myConnection = new MySqlConnection(conString);
            try
            {
                myConnection.Open();
            }
            catch (MySqlException myEx)
            {
                mySqlServerInfo.errorCode = myEx.Number;
            }
            finally
            {
                // The result is set in finally, so the completion handler gets the address even
                // when opening failed with a MySqlException.
                e.Result = mySqlServerInfo;
                myConnection.Close();
            }
        }

        void connectThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MySqlServerInfo mySqlServerInfo = (MySqlServerInfo)e.Result;
            if (mySqlServerInfo.errorCode == 1045 || mySqlServerInfo.errorCode == 0) // will connect success if database server working properly
                dbIpList.Add(mySqlServerInfo.Ip);
            // Always signalled, so the refresh loop moves on whether or not the host qualified.
            autoEvent.Set();
        }

        void refreshThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Rebuilds the list with the found hosts followed by the browse entry.
            cmbDBPath.Items.Clear();

            for (int i = 0; i < dbIpList.Count; i++)
                cmbDBPath.Items.Add(dbIpList[i]);

            cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));

            if (dbIpList.Count > 1)
                cmbDBPath.SelectedIndex = 0;

            cmbDBPath.Focus();
            cmbDBPath.SelectAll();
            this.Cursor = Cursors.Arrow;
        }

        void refreshThread_DoWork(object sender, DoWorkEventArgs e)
        {
            int pos = 0;
            onLineIpList.Clear();
            foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    string ipAddresString = ip.ToString();
                    pos = ipAddresString.LastIndexOf('.');
                    if (pos != -1)
                    {
                        string ipHeader = ipAddresString.Substring(0, pos);
                        EnumComputers(ipHeader);
                    }
                }
            }

            pos = 0;
            dbIpList.Clear();
            while (pos < onLineIpList.Count)
            {
                // Reset before starting the probe so an old signal cannot release WaitOne early.
                autoEvent.Reset();
                connectThread.RunWorkerAsync(onLineIpList[pos++]);
                autoEvent.WaitOne();
            }
        }

        void txtPassWord_TextChanged(object sender, EventArgs e)
        {
            // Any change to the text, including assignments made in code, marks it as plain text.
            isEncrypt = false;
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labUserID = new System.Windows.Forms.Label();
            labPassWord = new System.Windows.Forms.Label();
            txtUserName = new System.Windows.Forms.TextBox();
            txtPassWord = new System.Windows.Forms.TextBox();
            btnConnect = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            labServerName = new System.Windows.Forms.Label();
            cmbDBPath = new System.Windows.Forms.ComboBox();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            label1 = new System.Windows.Forms.Label();
            labDBName = new System.Windows.Forms.Label();
            txtDBName = new System.Windows.Forms.TextBox();
            _chkRememberMe = new System.Windows.Forms.CheckBox();
            _MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            _MainFrame.Controls.Add(_chkRememberMe);
            _MainFrame.Controls.Add(txtDBName);
            _MainFrame.Controls.Add(labDBName);
            _MainFrame.Controls.Add(label1);
            _MainFrame.Controls.Add(cmbDBPath);
            _MainFrame.Controls.Add(labServerName);
            _MainFrame.Controls.Add(btnCancel);
            _MainFrame.Controls.Add(btnConnect);
            _MainFrame.Controls.Add(txtPassWord);
            _MainFrame.Controls.Add(txtUserName);
            _MainFrame.Controls.Add(labPassWord);
            _MainFrame.Controls.Add(labUserID);
            _MainFrame.Location = new System.Drawing.Point(6, 26);
            _MainFrame.Size = new System.Drawing.Size(420, 173);
            // 
            // _picbIcon
            // 
            _picbIcon.Location = new System.Drawing.Point(12, 3);
            // 
            // _lblWndTitle
            // 
            _lblWndTitle.Location = new System.Drawing.Point(38, 9);
            _lblWndTitle.Size = new System.Drawing.Size(47, 14);
            _lblWndTitle.Text = "Login";
            // 
            // _TitleBar
            // 
            _TitleBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            _TitleBar.Location = new System.Drawing.Point(4, 26);
            _TitleBar.Size = new System.Drawing.Size(391, 143);
            // 
            // labUserID
            // 
            labUserID.AutoSize = true;
            labUserID.Location = new System.Drawing.Point(8, 89);
            labUserID.Name = "labUserID";
            labUserID.Size = new System.Drawing.Size(65, 11);
            labUserID.TabIndex = 1;
            labUserID.Text = "User name:";
            // 
            // labPassWord
            // 
            labPassWord.AutoSize = true;
            labPassWord.Location = new System.Drawing.Point(8, 114);
            labPassWord.Name = "labPassWord";
            labPassWord.Size = new System.Drawing.Size(59, 11);
            labPassWord.TabIndex = 2;
            labPassWord.Text = "Password:";
            // 
            // txtUserName
            // 
            txtUserName.Location = new System.Drawing.Point(121, 85);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new System.Drawing.Size(287, 20);
            txtUserName.TabIndex = 5;
            // 
            // txtPassWord
            // 
            txtPassWord.Location = new System.Drawing.Point(121, 111);
            txtPassWord.Name = "txtPassWord";
            txtPassWord.Size = new System.Drawing.Size(179, 20);
            txtPassWord.TabIndex = 6;
            txtPassWord.UseSystemPasswordChar = true;
            txtPassWord.TextChanged += new EventHandler(txtPassWord_TextChanged);
            // 
            // btnConnect
            // 
            btnConnect.Location = new System.Drawing.Point(102, 141);
            btnConnect.Name = "btnConnect";
            btnConnect.Size = new System.Drawing.Size(75, 23);
            btnConnect.TabIndex = 7;
            btnConnect.Text = "Connect";
            btnConnect.UseVisualStyleBackColor = true;
            btnConnect.Click += new EventHandler(btnConnect_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(244, 141);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // labServerName
            // 
            labServerName.AutoSize = true;
            labServerName.Location = new System.Drawing.Point(8, 64);
            labServerName.Name = "labServerName";
            labServerName.Size = new System.Drawing.Size(77, 11);
            labServerName.TabIndex = 10;
            labServerName.Text = "Server name:";
            // 
            // cmbDBPath
            // 
            cmbDBPath.FormattingEnabled = true;
            cmbDBPath.Location = new System.Drawing.Point(121, 60);
            cmbDBPath.Name = "cmbDBPath";
            cmbDBPath.Size = new System.Drawing.Size(287, 19);
            cmbDBPath.TabIndex = 15;
            cmbDBPath.SelectedIndexChanged += new EventHandler(cmbDBPath_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(8, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(359, 11);
            label1.TabIndex = 17;
            label1.Text = "Type the server name, or choose it from the drop-down list.";
            // 
            // labDBName
            // 
            labDBName.AutoSize = true;
            labDBName.Location = new System.Drawing.Point(8, 38);
            labDBName.Name = "labDBName";
            labDBName.Size = new System.Drawing.Size(89, 11);
            labDBName.TabIndex = 18;
            labDBName.Text = "Database name:";
            // 
            // txtDBName
            // 
            txtDBName.Enabled = false;
            txtDBName.Location = new System.Drawing.Point(121, 35);
            txtDBName.Name = "txtDBName";
            txtDBName.ReadOnly = true;
            txtDBName.Size = new System.Drawing.Size(287, 20);
            txtDBName.TabIndex = 19;
            // 
            // _chkRememberMe
            // 
            _chkRememberMe.AutoSize = true;
            _chkRememberMe.Location = new System.Drawing.Point(306, 114);
            _chkRememberMe.Name = "_chkRememberMe";
            _chkRememberMe.Size = new System.Drawing.Size(90, 15);
            _chkRememberMe.TabIndex = 20;
            _chkRememberMe.Text = "Remember Me";
            _chkRememberMe.UseVisualStyleBackColor = true;
            _chkRememberMe.CheckedChanged += new EventHandler(_chkRememberMe_CheckedChanged);
            // 
            // FmDatabaseLogin
            // 
            AcceptButton = btnConnect;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(432, 205);
            Name = "FmDatabaseLogin";
            Text = "UserInfor";
            _MainFrame.ResumeLayout(false);
            _MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
