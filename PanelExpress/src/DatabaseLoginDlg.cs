using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using MySql.Data.MySqlClient;
using System.Threading;
using System.ComponentModel;

namespace PanelExpress
{
    public class MySqlServerInfo
    {
        public int errorCode = 0;
        public string Ip = "";
    }

    /// <summary>
    /// Login dialog for three kinds of store, chosen by dbType: 0 is a local folder, 1 a MySQL
    /// server found by scanning the LAN, anything else a SQL Server instance. The last combo item
    /// is always the browse entry that starts the search.
    /// </summary>
    public class FmDatabaseLogin : PEVistaStyleForm
    {
        public DBLoginInfo m_dbLoginInfo;
        public int databaseId = -1;
        /// <summary>
        /// True while txtPassWord holds the encrypted form of the password rather than what the
        /// user typed.
        /// </summary>
        bool isEncrypt = false;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labPassWord;
        private System.Windows.Forms.Label labUserID;
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConnect;
        private Label labServerName;
        private ComboBox cmbDBPath;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label label1;
        private TextBox txtDBName;
        private Label labDBName;
        private CheckBox _chkRememberMe;
        private BackgroundWorker connectThread = new BackgroundWorker();
        private BackgroundWorker refreshThread = new BackgroundWorker();
        private AutoResetEvent autoEvent = new AutoResetEvent(false);
        private List<string> dbIpList = new List<string>();
        private List<string> onLineIpList = new List<string>();

        public FmDatabaseLogin(DBLoginInfo dbLoginInfo)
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
                if (m_dbLoginInfo.dbType == 0)
                {
                    label1.Text = m_resource.GetString("IDS_LABEL1_TEXT", s_resourceCulture);
                    labDBName.Text = m_resource.GetString("IDS_FILE_NAME", s_resourceCulture);
                    labServerName.Text = m_resource.GetString("IDS_FILE_PATH", s_resourceCulture);
                }

                if (m_dbLoginInfo.dbPath.Length != 0)
                {
                    // Inserting at Count appends, so the saved path lands at index 0, ahead of the
                    // browse entry.
                    cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_dbLoginInfo.dbPath);
                }
                cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));

                if (m_dbLoginInfo.dbPath.Length != 0)
                {
                    cmbDBPath.SelectedIndex = 0;
                }
              
                txtUserName.Text = m_dbLoginInfo.userName;
                _chkRememberMe.Checked = m_dbLoginInfo.rememberMe;
                if (m_dbLoginInfo.rememberMe)
                {
                    txtPassWord.Text = m_dbLoginInfo.password;
                    isEncrypt = true;
                }
            }
            if (m_dbLoginInfo.dbType == 0)
            {
                labUserID.Visible = false;
                txtUserName.Visible = false;
                labPassWord.Visible = false;
                txtPassWord.Visible = false;
            }

            // With no saved user name, start at the server or path box; otherwise only the
            // password is still needed.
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

            //define worker thread to process heavy work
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
            string tmpPassWord = txtPassWord.Text;

            // An unchanged saved password is decrypted only for the connect call. Typed text is
            // replaced in the box by its encrypted form.
            if (isEncrypt)
            {
                tmpPassWord = (Owner as MainForm).DecryptString(txtPassWord.Text);
            }
            else
            {
                tmpPassWord = txtPassWord.Text;
                // This assignment fires TextChanged and clears isEncrypt, so the next line has to
                // come after it. A retry without editing then decrypts the same value again.
                txtPassWord.Text = (Owner as MainForm).EncryptString(txtPassWord.Text);
                isEncrypt = true;
            }
            // The stored password is always the encrypted text, or empty when Remember Me is off.
            if (m_dbLoginInfo.rememberMe)
            {
                m_dbLoginInfo.password = txtPassWord.Text;
            }
            else
            {
                m_dbLoginInfo.password = "";
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            databaseId = (Owner as MainForm).RegUsingDatabase(m_dbLoginInfo, tmpPassWord);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;

            // A negative id means the connect failed. The dialog stays open with the password
            // selected.
            if (databaseId >= 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                txtPassWord.Focus();
                txtPassWord.SelectAll();
            }
        }

        private void cmbDBPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only picking the last item, the browse entry, starts a folder pick or a server
            // search. Other picks are plain values.
            if (cmbDBPath.Items.Count - 1 == cmbDBPath.SelectedIndex)
            {
                if (m_dbLoginInfo.dbType == 0)
                 {
                    if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    {
                        m_dbLoginInfo.dbPath = folderBrowserDialog1.SelectedPath;
                        cmbDBPath.Items.Insert(0, m_dbLoginInfo.dbPath);
                        cmbDBPath.SelectedIndex = 0;
                    }
                }
                else if(m_dbLoginInfo.dbType == 1)
                {
                    if (!refreshThread.IsBusy)
                        refreshThread.RunWorkerAsync();
                    this.Cursor = Cursors.WaitCursor;
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        cmbDBPath.Items.Clear();
                        SqlDataSourceEnumerator instance = SqlDataSourceEnumerator.Instance;
                        DataTable dataSources = instance.GetDataSources();
                        int databaseIndex = 0;
                        string serverName;
                        string instanceName;
                        foreach (DataRow dataSource in dataSources.Rows)
                        {
                            serverName = dataSource["ServerName"].ToString();
                            
                            instanceName = dataSource["InstanceName"].ToString();
                            if (instanceName.Length != 0)
                            {
                                // Named instances are addressed as "server\instance", e.g.
                                // "HOST\SQLEXPRESS"; the default instance is the bare server name.
                                serverName += "\\";
                                serverName += instanceName;
                            }
                            cmbDBPath.Items.Insert(databaseIndex, serverName);
                            databaseIndex++;
                        }
                        cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // Select a found server only when there is one, so the browse entry is not
                    // selected again and does not restart the search.
                    if (cmbDBPath.Items.Count > 1)
                    {
                       cmbDBPath.SelectedIndex = 0;
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                }
            }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labUserID = new System.Windows.Forms.Label();
            this.labPassWord = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labServerName = new System.Windows.Forms.Label();
            this.cmbDBPath = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.labDBName = new System.Windows.Forms.Label();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this._chkRememberMe = new System.Windows.Forms.CheckBox();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this._chkRememberMe);
            this._MainFrame.Controls.Add(this.txtDBName);
            this._MainFrame.Controls.Add(this.labDBName);
            this._MainFrame.Controls.Add(this.label1);
            this._MainFrame.Controls.Add(this.cmbDBPath);
            this._MainFrame.Controls.Add(this.labServerName);
            this._MainFrame.Controls.Add(this.btnCancel);
            this._MainFrame.Controls.Add(this.btnConnect);
            this._MainFrame.Controls.Add(this.txtPassWord);
            this._MainFrame.Controls.Add(this.txtUserName);
            this._MainFrame.Controls.Add(this.labPassWord);
            this._MainFrame.Controls.Add(this.labUserID);
            this._MainFrame.Location = new System.Drawing.Point(6, 26);
            this._MainFrame.Size = new System.Drawing.Size(420, 173);
            // 
            // _picbIcon
            // 
            this._picbIcon.Location = new System.Drawing.Point(12, 3);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(38, 9);
            this._lblWndTitle.Size = new System.Drawing.Size(47, 14);
            this._lblWndTitle.Text = "Login";
            // 
            // _TitleBar
            // 
            this._TitleBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left))));
            this._TitleBar.Location = new System.Drawing.Point(4, 26);
            this._TitleBar.Size = new System.Drawing.Size(391, 143);
            // 
            // labUserID
            // 
            this.labUserID.AutoSize = true;
            this.labUserID.Location = new System.Drawing.Point(8, 89);
            this.labUserID.Name = "labUserID";
            this.labUserID.Size = new System.Drawing.Size(65, 11);
            this.labUserID.TabIndex = 1;
            this.labUserID.Text = "User name:";
            // 
            // labPassWord
            // 
            this.labPassWord.AutoSize = true;
            this.labPassWord.Location = new System.Drawing.Point(8, 114);
            this.labPassWord.Name = "labPassWord";
            this.labPassWord.Size = new System.Drawing.Size(59, 11);
            this.labPassWord.TabIndex = 2;
            this.labPassWord.Text = "Password:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(121, 85);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(287, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // txtPassWord
            // 
            this.txtPassWord.Location = new System.Drawing.Point(121, 111);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.Size = new System.Drawing.Size(179, 20);
            this.txtPassWord.TabIndex = 6;
            this.txtPassWord.UseSystemPasswordChar = true;
            this.txtPassWord.TextChanged += new System.EventHandler(this.txtPassWord_TextChanged);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(102, 141);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 7;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(244, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // labServerName
            // 
            this.labServerName.AutoSize = true;
            this.labServerName.Location = new System.Drawing.Point(8, 64);
            this.labServerName.Name = "labServerName";
            this.labServerName.Size = new System.Drawing.Size(77, 11);
            this.labServerName.TabIndex = 10;
            this.labServerName.Text = "Server name:";
            // 
            // cmbDBPath
            // 
            this.cmbDBPath.FormattingEnabled = true;
            this.cmbDBPath.Location = new System.Drawing.Point(121, 60);
            this.cmbDBPath.Name = "cmbDBPath";
            this.cmbDBPath.Size = new System.Drawing.Size(287, 19);
            this.cmbDBPath.TabIndex = 15;
            this.cmbDBPath.SelectedIndexChanged += new System.EventHandler(this.cmbDBPath_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(359, 11);
            this.label1.TabIndex = 17;
            this.label1.Text = "Type the server name, or choose it from the drop-down list.";
            // 
            // labDBName
            // 
            this.labDBName.AutoSize = true;
            this.labDBName.Location = new System.Drawing.Point(8, 38);
            this.labDBName.Name = "labDBName";
            this.labDBName.Size = new System.Drawing.Size(89, 11);
            this.labDBName.TabIndex = 18;
            this.labDBName.Text = "Database name:";
            // 
            // txtDBName
            // 
            this.txtDBName.Enabled = false;
            this.txtDBName.Location = new System.Drawing.Point(121, 35);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.ReadOnly = true;
            this.txtDBName.Size = new System.Drawing.Size(287, 20);
            this.txtDBName.TabIndex = 19;
            // 
            // _chkRememberMe
            // 
            this._chkRememberMe.AutoSize = true;
            this._chkRememberMe.Location = new System.Drawing.Point(306, 114);
            this._chkRememberMe.Name = "_chkRememberMe";
            this._chkRememberMe.Size = new System.Drawing.Size(90, 15);
            this._chkRememberMe.TabIndex = 20;
            this._chkRememberMe.Text = "Remember Me";
            this._chkRememberMe.UseVisualStyleBackColor = true;
            this._chkRememberMe.CheckedChanged += new System.EventHandler(this._chkRememberMe_CheckedChanged);
            // 
            // FmDatabaseLogin
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 205);
            this.Name = "FmDatabaseLogin";
            this.Text = "UserInfor";
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void _chkRememberMe_CheckedChanged(object sender, EventArgs e)
        {
            m_dbLoginInfo.rememberMe = _chkRememberMe.Checked;
        }

        /// <summary>
        /// Any edit, including a programmatic Text assignment, marks the box as holding plain text.
        /// </summary>
        private void txtPassWord_TextChanged(object sender, EventArgs e)
        {
            isEncrypt = false;
        }

        // expensive
        private void EnumComputers(string ipHeader)
        {
            int pending = 255;
            ManualResetEvent allDone = new ManualResetEvent(false);
            try
            {
                // Create and configure a Ping object.  
                for (int i = 1; i <= 255; i++)
                {
                    Ping pingSender = new Ping();
                    pingSender.PingCompleted += new PingCompletedEventHandler(PingIp_Completed);
                    pingSender.PingCompleted += delegate(object s, PingCompletedEventArgs pe)
                    {
                        if (Interlocked.Decrement(ref pending) == 0)
                            allDone.Set();
                    };
                    string ip = ipHeader + "." + i.ToString();
                    pingSender.SendAsync(ip, 1000, null);
                }
                allDone.WaitOne();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }
        }

        // This event fired from EnumComputers asynchronously.
        private void PingIp_Completed(object sender, PingCompletedEventArgs e)
        {
            if (e.Reply.Status == IPStatus.Success)
            {
                lock (onLineIpList)
                    onLineIpList.Add(e.Reply.Address.ToString());
            }
        }

        /// <summary>
        /// Probes one address with a MySQL login and reports only the error number. A result of 0
        /// means the login succeeded.
        /// </summary>
        private void connectThread_DoWork(object sender, DoWorkEventArgs e)
        {
            string ip = (string)e.Argument;
            MySqlServerInfo mySqlInfo = new MySqlServerInfo();
            mySqlInfo.Ip = ip;
            string myConnectionString = "server=" + ip + ";User Id=root;password=<password>";

            MySqlConnection mySqlConn = new MySqlConnection(myConnectionString);
            try
            {
                mySqlConn.Open();
            }
            catch (MySql.Data.MySqlClient.MySqlException myErr)
            {
                mySqlInfo.errorCode = myErr.Number;
            }
            finally
            {
                e.Result = mySqlInfo;
                mySqlConn.Close();
            }
        }

        private void connectThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MySqlServerInfo mySqlInfo = (MySqlServerInfo)e.Result;
            // 1045 is MySQL's access-denied error: the login failed, but a MySQL server answered
            // at that address, so it is listed.
            if (mySqlInfo.errorCode == 1045 || mySqlInfo.errorCode == 0)
            {
                dbIpList.Add(mySqlInfo.Ip);
            }
            // Releases refreshThread_DoWork, which waits for this before starting the next probe.
            autoEvent.Set();
        }

        private void refreshThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Rebuilds the list as the found servers followed by the browse entry, keeping the
            // browse entry last.
            cmbDBPath.Items.Clear();
            for (int i = 0; i < dbIpList.Count; i++)
            {
                cmbDBPath.Items.Add(dbIpList[i]);
            }
            cmbDBPath.Items.Insert(cmbDBPath.Items.Count, m_resource.GetString("IDS_FOLDER_BROWSER", s_resourceCulture));
            if (dbIpList.Count > 0)
            {
              cmbDBPath.SelectedIndex = 0;
            }
            cmbDBPath.Focus();
            cmbDBPath.SelectAll();
            this.Cursor = Cursors.Arrow;
        }

        private void refreshThread_DoWork(object sender, DoWorkEventArgs e)
        {
            onLineIpList.Clear();
            string hostName = Dns.GetHostName();
            IPAddress[] address = Dns.GetHostAddresses(hostName);
            int dotPos = 0;
            foreach (IPAddress ip in address)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    string ipString = ip.ToString();
                    dotPos = ipString.LastIndexOf('.');
                    if (dotPos != -1)
                    {
                        string myIpHeader = ipString.Substring(0, dotPos);
                        EnumComputers(myIpHeader);
                    }
                }
            }

            //connect to the MySQl Server to query database
            dotPos = 0;
            dbIpList.Clear();
            while (dotPos < onLineIpList.Count)
            {
                // Probes run one at a time. A BackgroundWorker throws if started while busy, so
                // each run waits until the completion handler sets autoEvent.
                autoEvent.Reset();
                connectThread.RunWorkerAsync(onLineIpList[dotPos++]);
                autoEvent.WaitOne();
            }
        }
    }
}
