/*
 * A modal upgrade dialog lets the user choose an upgrade packet file (.upf) and passes its name to
 * PanelSim.psRemoteUpgrade. When the license type reported by PanelSim is 1, the name is prefilled
 * from a product-info query on load. The form closes with DialogResult.OK only when that call
 * returns 0. The same namespace also holds three plain data holders: DBLoginInfo, which
 * round-trips login settings through XML attributes, DBTableAttr, and DBDataTable, which starts
 * with a use count of 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace PanelExpress
{
    public class FmUpgrade : PEVistaStyleForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer   components;
        private System.Windows.Forms.Label _lblDeclaration;
        private System.Windows.Forms.Label _lblFileName;
        private System.Windows.Forms.TextBox _txtFileName;
        private System.Windows.Forms.Button _btnUpgrade;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnBrowse;
        private System.Windows.Forms.Label _lblNote;
        /// <summary>
        /// Output buffer with capacity 1024 that psGetProductInfo fills in FmUpgrade_Load; its text
        /// becomes the default file name.
        /// </summary>
        private StringBuilder hardwareID = new StringBuilder(1024);

        public FmUpgrade()
        {
            // InitializeComponent runs first so every control field is assigned before the
            // base-class calls that follow use the form.
            InitializeComponent();

            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            ChangeLanguage();

            // Remove the VISTA icon
            ShowVistaIcon = false;
        }

        public override void ChangeLanguage()
        {
            // Adds nothing of its own; the override only hands control to the base implementation.
            base.ChangeLanguage();
        }

        private void _btnUpgrade_Click(object sender, EventArgs e)
        {
            // The previous cursor is saved so it can be restored once the blocking upgrade call
            // returns, before any message box is shown.
            Cursor crShow = Cursor;
            Cursor = Cursors.WaitCursor;

            int nRet = 0;
            string strMsg = string.Empty;

            // The call blocks the UI thread; its int result is the only signal of success (0) or
            // failure (any other value).
            nRet = PanelSim.psRemoteUpgrade(_txtFileName.Text);

            Cursor = crShow;
            switch ( nRet )
            {
                case 0:
                    strMsg = m_resource.GetString("IDS_UPGRADE_DONE", s_resourceCulture); 
                    MessageBox.Show(this, strMsg, s_strPanelExpressTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    // Setting DialogResult on a modal form closes it and reports OK to the caller.
                    DialogResult = DialogResult.OK;
                    break;
                default:
                    // The failure code is inserted into the localized format string, so a return
                    // of -3 shows that message with -3 in place of its placeholder.
                    strMsg = string.Format(m_resource.GetString("IDS_UPGRADE_FAILED", s_resourceCulture), nRet);
                    MessageBox.Show(this, strMsg, s_strPanelExpressTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The dialog stays open, and the file name is focused and selected so the user
                    // can correct it and retry.
                    _txtFileName.Focus();
                    _txtFileName.SelectAll();
                    break;
            }
        }

        private void FmUpgrade_Load(object sender, EventArgs e)
        {
            int nHasSentinelKey = 0;
            _txtFileName.Focus();

            // The name is prefilled only for license type 1; otherwise the text box is left as the
            // designer set it, empty.
            if (PanelSim.psGetLicenseType() == 1)
            {
                int nRet = PanelSim.psGetProductInfo(4, hardwareID, ref nHasSentinelKey, true);
                // A negative return leaves the box untouched. A non-negative one makes the box
                // hold the buffer text plus ".upf", so an ID "AB12" gives "AB12.upf".
                if (nRet >= 0)
                {
                    _txtFileName.Text = hardwareID.ToString() + ".upf";
                }
            }
        }

        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "upf";
            dlg.Filter = "*.upf (Upgrade Packet File)|*.upf";
            // The dialog opens on the current text so a prefilled name is offered as the starting
            // choice.
            dlg.FileName = _txtFileName.Text;

            DialogResult dr = dlg.ShowDialog();
            // The text box changes only when the user confirms with OK; cancelling keeps the
            // previous name.
            if ( dr == DialogResult.OK && dlg.CheckFileExists )
            {
                _txtFileName.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this._lblDeclaration = new System.Windows.Forms.Label();
            this._lblFileName = new System.Windows.Forms.Label();
            this._txtFileName = new System.Windows.Forms.TextBox();
            this._btnUpgrade = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnBrowse = new System.Windows.Forms.Button();
            this._lblNote = new System.Windows.Forms.Label();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this._lblNote);
            this._MainFrame.Controls.Add(this._btnBrowse);
            this._MainFrame.Controls.Add(this._btnCancel);
            this._MainFrame.Controls.Add(this._btnUpgrade);
            this._MainFrame.Controls.Add(this._lblDeclaration);
            this._MainFrame.Controls.Add(this._lblFileName);
            this._MainFrame.Controls.Add(this._txtFileName);
            this._MainFrame.Location = new System.Drawing.Point(7, 28);
            this._MainFrame.Size = new System.Drawing.Size(388, 122);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(9, 7);
            this._lblWndTitle.Size = new System.Drawing.Size(87, 14);
            this._lblWndTitle.Text = "Upgrade...";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(400, 35);
            // 
            // _lblDeclaration
            // 
            this._lblDeclaration.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblDeclaration.Location = new System.Drawing.Point(8, 11);
            this._lblDeclaration.Name = "_lblDeclaration";
            this._lblDeclaration.Size = new System.Drawing.Size(371, 20);
            this._lblDeclaration.TabIndex = 0;
            this._lblDeclaration.Text = "Please use the file to upgrade the dongle.";
            // 
            // _lblFileName
            // 
            this._lblFileName.Location = new System.Drawing.Point(8, 35);
            this._lblFileName.Name = "_lblFileName";
            this._lblFileName.Size = new System.Drawing.Size(69, 20);
            this._lblFileName.TabIndex = 1;
            this._lblFileName.Text = "File Name:";
            // 
            // _txtFileName
            // 
            this._txtFileName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._txtFileName.Location = new System.Drawing.Point(77, 32);
            this._txtFileName.MaxLength = 16;
            this._txtFileName.Name = "_txtFileName";
            this._txtFileName.Size = new System.Drawing.Size(257, 21);
            this._txtFileName.TabIndex = 2;
            // 
            // _btnUpgrade
            // 
            this._btnUpgrade.Location = new System.Drawing.Point(163, 87);
            this._btnUpgrade.Name = "_btnUpgrade";
            this._btnUpgrade.Size = new System.Drawing.Size(117, 21);
            this._btnUpgrade.TabIndex = 6;
            this._btnUpgrade.Text = "Upgrade...";
            this._btnUpgrade.UseVisualStyleBackColor = true;
            this._btnUpgrade.Click += new System.EventHandler(this._btnUpgrade_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(299, 87);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(71, 21);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Location = new System.Drawing.Point(340, 31);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(38, 21);
            this._btnBrowse.TabIndex = 8;
            this._btnBrowse.Text = "...";
            this._btnBrowse.UseVisualStyleBackColor = true;
            this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
            // 
            // _lblNote
            // 
            this._lblNote.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblNote.Location = new System.Drawing.Point(8, 64);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(371, 20);
            this._lblNote.TabIndex = 9;
            // 
            // FmUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 156);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "FmUpgrade";
            this.Text = "FmUpgrade";
            this.Load += new System.EventHandler(this.FmUpgrade_Load);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    /// <summary>
    /// The MarshalAs attributes make each string marshal as an inline buffer of 256 characters when
    /// the object is passed to unmanaged code.
    /// </summary>
    [Serializable()]
    public class DBLoginInfo
    {
        public int classVersion;
        public int dbType;
        public int language;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string dbName;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string dbPath;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string userName;
        public bool rememberMe;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string password;


        public DBLoginInfo()
        {
            classVersion = 0;
            dbType = 0;
            language = 0;
            dbName = string.Empty;
            dbPath = string.Empty;
            userName = string.Empty;
            rememberMe = false;
            password = string.Empty;
        }

        /// <summary>
        /// XmlElement.GetAttribute returns an empty string for a missing attribute, so the numeric
        /// and boolean fields keep their current values unless the attribute is present. The four
        /// string fields are always overwritten and become empty when it is missing. A non-numeric
        /// or non-boolean value makes Convert throw.
        /// </summary>
        public void Read(System.Xml.XmlElement xmlElem)
        {
            string strTemp = xmlElem.GetAttribute("ClassVersion");
            if (strTemp.Length > 0)
            {
                classVersion = Convert.ToInt32(strTemp);
            }

            strTemp = xmlElem.GetAttribute("DatabaseType");
            if (strTemp.Length > 0)
            {
                dbType = Convert.ToInt32(strTemp);
            }

            strTemp = xmlElem.GetAttribute("Language");
            if (strTemp.Length > 0)
            {
                language = Convert.ToInt32(strTemp);
            }

            dbName = xmlElem.GetAttribute("DatabaseName");
            dbPath = xmlElem.GetAttribute("DatabasePath");
            userName = xmlElem.GetAttribute("UserName");

            strTemp = xmlElem.GetAttribute("RememberMe");
            if (strTemp.Length > 0)
            {
                rememberMe = Convert.ToBoolean(strTemp);
            }

            password = xmlElem.GetAttribute("Password");            
        }

        /// <summary>
        /// Write and Read use the same attribute names, so Read can restore what Write stored.
        /// </summary>
        public void Write(System.Xml.XmlElement xmlElem)
        {
            xmlElem.SetAttribute("ClassVersion", classVersion.ToString());
            xmlElem.SetAttribute("DatabaseType", dbType.ToString());
            xmlElem.SetAttribute("Language", language.ToString());

            string strTemp = dbName;
            // Only the part of the name before the first '.' is stored, so "plant.mdb" is written
            // as "plant" and a later Read returns the name without its extension.
            int nIndex = dbName.IndexOf('.');
            if (nIndex != -1)
            {
                strTemp = dbName.Substring(0, nIndex);
            }

            xmlElem.SetAttribute("DatabaseName", strTemp);
            xmlElem.SetAttribute("DatabasePath", dbPath);
            xmlElem.SetAttribute("UserName", userName);
            xmlElem.SetAttribute("RememberMe", rememberMe.ToString());
            xmlElem.SetAttribute("Password", password);
        }
    }

    public class DBTableAttr
    {
        public int type;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string name;
        public int recordLength;
        public string columnsName;
        /// <summary>
        /// Created with the object, so a new instance always has an empty list rather than null.
        /// </summary>
        public System.Collections.ArrayList columnList = new System.Collections.ArrayList();

        public DBTableAttr()
        { 
        }
    }

    /// <summary>
    /// 连接数据库的信息
    /// </summary>
    public class DBDataTable
    {
        /// <summary>
        /// 数据库ID（m_dbInfos中的ID)
        /// </summary>
        public int databaseId;
        /// <summary>
        /// 数据表属性ID（m_tableAttrs中的ID)
        /// </summary>
        public int tableAttrId;
        /// <summary>
        /// 数据表ID（m_dataTables中的ID
        /// </summary>
        public int dataTableId;
        /// <summary>
        /// 数据表连接数据的约束
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=256)]
        public string condition;
        /// <summary>
        /// 数据表
        /// </summary>
        public System.Data.DataTable dataTable;
        /// <summary>
        /// 被使用计数
        /// </summary>
        public int nUsedCount;
        public DBDataTable()
        {
            databaseId = 0;
            tableAttrId = 0;
            dataTableId = 0;
            // The use count begins at 1, so a newly created entry already counts its first user.
            nUsedCount = 1;
        }
    }
}
