/*
 * Gives the kernel's database and PC-camera callbacks their managed side inside the main form. For
 * databases, CreateDatabase resolves a login from the saved logins, the login dialog or the
 * remembered password, and RegUsingDatabase turns it into a connected Database whose index in
 * m_dbList.m_list becomes the database id. OpenDatabase, CloseDatabase, CreateTable and
 * WriteRecord take that id. RegUsingDataTable hands out reference-counted data table ids from
 * m_isDataTableIdUsed; UpdateDataTable fills them, GetRecPtr reads them and UnregUsingDataTable
 * releases them. InitializeDatabase must run before any data table is registered. For cameras,
 * SetupPCCameraView enumerates devices before InitPCCameraView binds one to a camera id from 0 to
 * 3, and recording stores drawn frames as JPEGs in a temporary PEPT_ folder that a background
 * thread later joins into an AVI file.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Resources;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using ReportManager;

namespace PanelExpress
{
    public partial class MainForm : PEVistaStyleForm
    {
        /// <summary>
        /// The databases in use (DatabaseList.m_list, indexed by database id) and the saved logins.
        /// </summary>
        public DatabaseList m_dbList = new DatabaseList();
        /// <summary>
        /// The DBDataTable entries registered by RegUsingDataTable.
        /// </summary>
        public System.Collections.ArrayList m_dataTableList = new System.Collections.ArrayList();
        /// <summary>
        /// Id of the database the kernel connected in _method_ConnectDatabase. It is -1 or another
        /// negative value when no connection was made; otherwise it is the psResetDatabase result
        /// or the psInitDataBase return minus one.
        /// </summary>
        public int m_databaseID = -1;
        /// <summary>
        /// Encrypts the remembered database password in the project's .xml file: TripleDES with
        /// this program's own key and IV.
        /// </summary>
        private SymmetricAlgorithm mCSP = new TripleDESCryptoServiceProvider();
        /// <summary>
        /// Base64 text that EncryptString and DecryptString decode into the TripleDES key on every
        /// call. Changing it leaves passwords already stored in project .xml files unreadable.
        /// </summary>
        private const string _KeyGen = "A5odsTihYIHNok9I861okpdhGx1nEVbm";
        /// <summary>
        /// Base64 text decoded into the TripleDES IV. Together with the fixed key it makes equal
        /// passwords encrypt to equal text.
        /// </summary>
        private const string _IVGen = "7aa5G59pUxU=";

        /// <summary>
        /// Asks the kernel to reconnect its database and falls back to a full initialisation when
        /// the reset fails. The outcome is left in m_databaseID.
        /// </summary>
        private void _method_ConnectDatabase()
        {
            // Re-entry guard: a call made while a connection attempt is already running returns at
            // once.
            if (m_isConnectingDb)
            {
                return;
            }

            // The flag is set before the kernel calls, so any nested call made during them returns
            // at the guard above.
            m_isConnectingDb = true;

            // begin to reconnect database
            m_databaseID = PanelSim.psResetDatabase(false);

            // not successful
            if (m_databaseID < 0)
            {
                if(m_isConnectingDb == true)
                {
                    int ret = PanelSim.psInitDataBase();
                    // Result mapping: -1 and 0 leave m_databaseID negative without any message,
                    // and -2 shows the open-error warning. Any other value n gives the id n-1; for
                    // example, 3 becomes 2.
                    switch (ret)
                    {
                        case -1:
                        case 0:
                            break;
                        case -2:
                            MessageBox.Show(this, m_resource.GetString("IDS_DB_ERR_OPEN", s_resourceCulture), s_strPanelExpressTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;//some errors resulted in connecting failure
                        default:
                            m_databaseID = ret - 1;
                            break;
                    }
                }
            }

            // The flag is cleared on every path that reaches here, so the next request can run.
            m_isConnectingDb = false;
        }
        
        /// <summary>
        /// Allocates one in-use flag per possible data table id. RegUsingDataTable and
        /// UnregUsingDataTable index this array, so this method must run before either of them.
        /// </summary>
        public void InitializeDatabase()
        {
            m_isDataTableIdUsed = new bool[MAX_DATA_TABLE_COUNT];
            for (int i = 0; i < m_isDataTableIdUsed.Length; i++)
            {
                m_isDataTableIdUsed[i] = false;
            }
        }

        /// <summary>
        /// For Access logins, finds the database file on disk, preferring .mdb over .accdb. It
        /// completes dbPath and dbName on the login it receives while it checks. Other database
        /// types return true without any check.
        /// </summary>
        public bool IsDbFileExist(DBLoginInfo dbLoginInfo)
        {            
            if (dbLoginInfo.dbType == (int)DBType.Access)
            {
                //Access
                string s = dbLoginInfo.dbPath.Substring(dbLoginInfo.dbPath.Length - 1, 1);
                // Adds a trailing separator when it is missing; for example, "C:\data" becomes
                // "C:\data\". This lets dbPath + dbName form the full file path.
                if (!s.Equals(Path.DirectorySeparatorChar.ToString()))
                {
                    dbLoginInfo.dbPath += Path.DirectorySeparatorChar;
                }

                // .mdb is tested first, so when both files exist the .mdb file is used.
                if (File.Exists(dbLoginInfo.dbPath + dbLoginInfo.dbName + ".mdb"))
                {
                    dbLoginInfo.dbName += ".mdb";
                }
                else if (File.Exists(dbLoginInfo.dbPath + dbLoginInfo.dbName + ".accdb"))
                {
                    dbLoginInfo.dbName += ".accdb";
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the database id, which is the Database's index in m_dbList.m_list, or a negative
        /// code. -3 means the connection failed, -4 means the user declined creation, -5 means
        /// creation failed and -6 means opening failed. A new Database joins the list only after it
        /// has opened, so a failed attempt uses up no id.
        /// </summary>
        public int RegUsingDatabase(DBLoginInfo dbLoginInfo, string strPassword)
        {
            Database db = null;            

            // Default prompt naming the database. Access logins replace it further down with the
            // full file path.
            string msg = String.Format(m_resource.GetString("IDS_CREATE_DATABASE", s_resourceCulture), dbLoginInfo.dbName);

            int databaseId = m_dbList.IsDbExist(dbLoginInfo);
            // Reuses the Database already registered for this login; the range check keeps the
            // index returned by IsDbExist inside m_list.
            if (databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                //get database instance
                db = (Database)m_dbList.m_list[databaseId];
            }
            else
            {
                // Picks the Database subclass from the numeric dbType code.
                switch ((DBType)dbLoginInfo.dbType)
                {
                    case DBType.Access:
                        db = new Access();
                        break;

                    case DBType.MySQL:
                        db = new MySQL();
                        break;

                    case DBType.SQL:
                        db = new SQL();
                        break;

                    case DBType.Oracle:
                        db = new Oracle();
                        break;

                    default:
                        MessageBox.Show(this, "RegUsingDatabase - ASSERT", s_strPanelExpressTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }
            }

            // IsConnected receives the plaintext password; CreateDatabase decrypts a remembered
            // password before calling here.
            bool ret = db.IsConnected(dbLoginInfo, strPassword);
            if (ret == true)
            {
                ret = db.IsCreated();
                if (ret == false)
                {
                    if (dbLoginInfo.dbType == (int)DBType.Access)
                    {
                        msg = String.Format(m_resource.GetString("IDS_CREATE_FILE", s_resourceCulture), dbLoginInfo.dbPath + dbLoginInfo.dbName);
                    }

                    // Creation needs the user's consent; answering No returns -4 without creating
                    // or opening anything.
                    if (MessageBox.Show(this, msg, s_strPanelExpressTitle, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (false == db.Create())
                        {
                            return -5;
                        }
                        if (false == db.Open())
                        {
                            return -6;
                        }
                    }
                    else
                    {
                        return -4;
                    }
                }
                else
                {
                    //database or file exists
                    if (false == db.Open())
                    {
                        return -6;
                    }
                }
            }
            else
            {
                return -3;
            }

            // A negative id here means the Database is new. ArrayList.Add returns its index, which
            // becomes its id, and existing entries keep their index.
            if (databaseId < 0)
            {
                databaseId = m_dbList.m_list.Add(db);
            }

            return databaseId;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of Value with TripleDES under the constant key and IV, and
        /// returns the result as Base64. This is the form in which the remembered password is
        /// stored.
        /// </summary>
        public string EncryptString(string Value)
        {
            mCSP.Key = Convert.FromBase64String(_KeyGen);
            mCSP.IV = Convert.FromBase64String(_IVGen);

            ICryptoTransform ct = mCSP.CreateEncryptor(mCSP.Key, mCSP.IV);

            byte[] byt = Encoding.UTF8.GetBytes(Value);

            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

            cs.Write(byt, 0, byt.Length);

            // FlushFinalBlock writes the padded final block. Without it the output would be cut
            // short and would not decrypt.
            cs.FlushFinalBlock();

            cs.Close();

            // MemoryStream.ToArray still returns the data after the CryptoStream has closed ms.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Inverse of EncryptString. Value must be Base64 text produced by EncryptString: other
        /// text raises a FormatException or a cryptographic exception instead of returning.
        /// </summary>
        public string DecryptString(string Value)
        {
            mCSP.Key = Convert.FromBase64String(_KeyGen);
            mCSP.IV = Convert.FromBase64String(_IVGen);

            ICryptoTransform ct = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);

            byte[] byt = Convert.FromBase64String(Value);

            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

            cs.Write(byt, 0, byt.Length);

            cs.FlushFinalBlock();

            cs.Close();

            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// Create a new database to compatible with new database functions.
        /// </summary>
        /// <param name="dbType">Access/MySQL/SQL</param>
        /// <param name="sLength">The length of dbName</param>
        /// <param name="dbName">The name of database</param>
        /// <param name="options">0 for showing database login window, 1 for automatic connecting database</param>
        /// <returns>>= 0 for success, < 0 for failure</returns>
        public int CreateDatabase(int dbType, int sLength, System.IntPtr dbName, int options)
        {
            // Returned unchanged only on paths that return before ret is assigned.
            int ret = -1;
            string dbPassword = string.Empty;
            string dbNameString;
            DBLoginInfo dbLoginInfo = new DBLoginInfo();

            // Reads exactly sLength UTF-16 characters from the native buffer, so no terminator is
            // needed.
            dbNameString = Marshal.PtrToStringUni(dbName, sLength);

            dbLoginInfo.dbType = dbType;
            if (dbNameString == string.Empty)
            {
                return -1;
            }

            // Access logins need a folder. With options 0 it is the project file's folder; with
            // options 1 it comes from a saved login with the same name.
            if (dbType == (int)DBType.Access)
            {
                //Access
                dbLoginInfo.dbName += dbNameString;
                if (options == 0)
                {
                    // Uses the folder of the opened project file, so the .mdb or .accdb file is
                    // expected next to it. IsDbFileExist returns -1 here when neither file exists.
                    dbLoginInfo.dbPath = Path.GetDirectoryName(_opnFDlg.FileName) + Path.DirectorySeparatorChar;
                    if (false == IsDbFileExist(dbLoginInfo))
                    {
                        return -1;
                    }
                }
                else
                {
                    // Copies the first saved login whose dbName equals the name received, which
                    // brings in its path and other settings.
                    for (int i = 0; i < m_dbList.m_userLoginInfoList.Count; i++)
                    {
                        DBLoginInfo checkDbLoginInfo = (DBLoginInfo)m_dbList.m_userLoginInfoList[i];
                        if (checkDbLoginInfo.dbName.Equals(dbLoginInfo.dbName))
                        {
                            dbLoginInfo = checkDbLoginInfo;
                            break;
                        }
                    }
                    // dbName is set back to the name the caller passed, whether or not a saved
                    // entry matched.
                    dbLoginInfo.dbName = dbNameString;
                }
            }
            else if (dbType == (int)DBType.MySQL)
            {
                //MySQL
                dbLoginInfo.dbName = dbNameString.ToLower();
            }
            else
            {
                //SQL
                dbLoginInfo.dbName = dbNameString;
            }

            // The login saved in the project's .xml file (OpenXMLFile) fills in the server, user and remembered password.
            int loginIndex = m_dbList.IsUserLoginInfoExist(dbLoginInfo);
            // For non-Access databases a matching saved login replaces the whole login built
            // above, including its encrypted password.
            if (dbType != (int)DBType.Access && loginIndex >= 0)
            {
                dbLoginInfo = (DBLoginInfo)m_dbList.m_userLoginInfoList[loginIndex];
            }

            // True for every non-Access type and for Access with options 1. Access with options 0
            // goes to the else branch with an empty password.
            if (dbType != (int)DBType.Access || (options == 1 && dbType == (int)DBType.Access))
            {
                //MySQL and SQL must show login window

                if ((dbLoginInfo.password.Length != 0 &&
                    (m_bAutoConnectDb == true && m_bRun == true)) ||
                    (dbLoginInfo.password.Length != 0 && PanelSim.peCmd.run && PanelSim.peCmd.autoConnectDb))
                {
                    // Connects without UI when a remembered password exists and either the form's
                    // auto-connect and run flags or the command line's run and autoConnectDb flags
                    // are both set.
                    string str = DecryptString(dbLoginInfo.password);
                    ret = RegUsingDatabase(dbLoginInfo, str);
                }
                else
                {
                    // The dialog edits the login by ref and registers the database itself; its
                    // databaseId is returned as the result.
                    FmDatabaseLogin fmDB = new FmDatabaseLogin(ref dbLoginInfo);
                    fmDB.ShowDialog(this);
                    if (fmDB.DialogResult != DialogResult.OK)
                    {
                        // -2 tells the caller the user cancelled the login dialog.
                        return -2;
                    }
                    ret = fmDB.databaseId;

                    // Saves the logins next to the project; for example, "C:\p\demo.pe3" gives
                    // "C:\p\demo.xml". The saved file is where the remembered login comes from on
                    // later runs.
                    m_dbList.Serialize(m_XmlDocument, false);
                    string xmlPath = _opnFDlg.FileName.Substring(0, _opnFDlg.FileName.LastIndexOf(".pe3")) + ".xml";  
                    m_XmlDocument.Save(xmlPath);
                }
            }
            else
            {
                // Access opened from the project folder (options 0) connects with an empty
                // password.
                ret = RegUsingDatabase(dbLoginInfo, dbPassword);
            }

            return ret;
        }

        /// <summary>
        /// Open database to compatible with new database functions
        /// </summary>
        /// <param name="databaseId"></param>
        /// <returns>>=0 for success, <0 for failure</returns>
        public int OpenDatabase(int databaseId)
        {
            // Returns the same id when the Database opens, and -1 when the id is out of range or
            // opening fails.
            if(databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                //list count começa do 0
                Database db = (Database)m_dbList.m_list[databaseId];
                if (db.Open() == true)
                {
                    return databaseId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Close database to compatible with new database functions
        /// </summary>
        /// <param name="databaseId"></param>
        /// <returns>>=0 for success, <0 for failure</returns>
        public int CloseDatabase(int databaseId)
        {
            // Returns the same id when the Database closes, and -1 when the id is out of range or
            // closing fails.
            if (databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                Database db = (Database)m_dbList.m_list[databaseId];
                if (db.Close() == true)
                {
                    return databaseId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Create table to compatible with new database functions
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="type">The type of database table</param>
        /// <param name="sLength">The length of tableName</param>
        /// <param name="tableName">The name of PE database table</param>
        /// <param name="tableAttr">PE database table attribute</param>
        /// <returns>>=0 for success, <0 for failure</returns>
        public int CreateTable(int databaseId, int type, int sLength, IntPtr tableName, IntPtr tableAttr)
        {
            // The id must index m_dbList.m_list; a bad id shows an assert box and returns -1.
            if (databaseId < 0 || databaseId >= m_dbList.m_list.Count)
            {
                MessageBox.Show("CreateTable - ASSERT");
                return -1;
            }
            Database db = (Database)m_dbList.m_list[databaseId];
            if (db == null)
            {
                MessageBox.Show("CreateTable - ASSERT");
                return -1;
            }

            string tableNameString = null;
            // MySQL table names are lowercased, as CreateDatabase does for MySQL database names,
            // so later lookups by name agree.
            if(db.m_dbLoginInfo.dbType == (int)DBType.MySQL)
            {
                tableNameString = Marshal.PtrToStringUni(tableName, sLength).ToLower();
            }
            else
            {
                tableNameString = Marshal.PtrToStringUni(tableName, sLength);
            }
            if (tableNameString == string.Empty)
            {
                return -2;
            }

            // The localized IDS_CREATE_DB_TABLE text is passed to db.CreateTable, and its result
            // is returned unchanged.
            return db.CreateTable(type, tableNameString, tableAttr, m_resource.GetString("IDS_CREATE_DB_TABLE", s_resourceCulture));
        }

        /// <summary>
        /// Finds the registered data table with this id and asks its Database for nRecord records
        /// starting at iStart, written into data. Alarm tables use GetAlRecPtr and others use
        /// GetRecPtr. Returns the Database's result, or -1 when the database id is out of range or
        /// no data table matches.
        /// </summary>
        public int GetRecPtr(int databaseId, int dataTableId, int iStart, 
                              int nRecord, IntPtr data)
        {            
            if (databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                Database db = (Database)m_dbList.m_list[databaseId];

                int ret;
                for (int i = 0; i < m_dataTableList.Count; i++)
                {
                    DBDataTable dbTable = (DBDataTable)m_dataTableList[i];
                    if (dbTable.dataTableId == dataTableId)	//if table record used as condition has matched
                    {
                        // tableAttrId is 1-based, while m_tableAttrList is 0-based.
                        DBTableAttr attrTable = (DBTableAttr)(db.m_tableAttrList[dbTable.tableAttrId - 1]);

                        // One int for every four bytes of a record; for example, a recordLength of
                        // 40 gives 10 ints.
                        int[] array = new int[(attrTable.recordLength) / 4];
                        for (int j = 0; j < (attrTable.recordLength) / 4; j++)
                        {
                            array[j] = 0;
                        }

                        if ((int)DBOption.Alarm == attrTable.type)
                        {
                            ret = db.GetAlRecPtr(dbTable.dataTable, attrTable, iStart, nRecord, data);
                            if (ret > 0)
                            {
                                // Copies at most ret/4 ints, capped at the array size. For
                                // example, ret 12 with recordLength 40 copies 3 ints.
                                Marshal.Copy(data, array, 0, Math.Min(ret / 4, array.Length));
                            }
                        }
                        else
                        {
                            ret = db.GetRecPtr(dbTable.dataTable, attrTable, iStart, nRecord, data);
                            if(ret > 0)
                            {
                                //data is an IntPtr, can not resolve it directly, use Marshal.Copy() to change it to an int array
                                Marshal.Copy(data, array, 0, (attrTable.recordLength) / 4);
                            }
                        }

                        return ret;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns a data table id for a table attribute plus a WHERE condition. The same pair
        /// shares one id and increments its nUsedCount. A null condition matches only null, and a
        /// non-null condition matches by case-sensitive Equals. Matching compares tableAttrId and
        /// condition, not databaseId. Returns 0 for a bad database id.
        /// </summary>
        public int RegUsingDataTable(int databaseId, int tableAttrId, string condition)
        {
            if (databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                Database db = (Database)m_dbList.m_list[databaseId];

                {
                    int i;
                    DBDataTable dbTable;
                    for (i = 0; i < m_dataTableList.Count; i++)
                    {
                        dbTable = (DBDataTable)m_dataTableList[i];

                        if (dbTable.tableAttrId == tableAttrId)
                        {
                            if (condition == null)
                            {
                                if (dbTable.condition == null)
                                {
                                    dbTable.nUsedCount++;
                                    return dbTable.dataTableId;
                                }
                            }
                            else
                            {
                                if (dbTable.condition != null && dbTable.condition.Equals(condition))
                                {
                                    dbTable.nUsedCount++;
                                    return dbTable.dataTableId;
                                }
                            }
                        }
                    }

                    //not in the data table list, then create it
                    dbTable = new DBDataTable();
                    dbTable.tableAttrId = tableAttrId;
                    dbTable.condition = condition;
                    dbTable.databaseId = databaseId;
                    // Takes the lowest free slot; ids are slot index + 1. For example, with slots
                    // 0 and 1 taken, slot 2 gives id 3. This keeps 0 free to mean that no id was
                    // assigned.
                    for (i = 0; i < m_isDataTableIdUsed.Length; i++)
                    {
                        if (false == m_isDataTableIdUsed[i])
                        {
                            dbTable.dataTableId = i + 1;
                            break;
                        }
                    }
                    // The table is registered and its slot marked only when a free slot was found;
                    // otherwise the unassigned id is returned.
                    if (dbTable.dataTableId != 0)
                    {
                        m_isDataTableIdUsed[dbTable.dataTableId - 1] = true;
                        m_dataTableList.Add(dbTable);
                    }
                    return dbTable.dataTableId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Releases one use of a data table id. When the count reaches zero, the rows are cleared,
        /// the entry is removed and its slot is freed for RegUsingDataTable to reuse. An unknown id
        /// is ignored.
        /// </summary>
        public void UnregUsingDataTable(int dataTableId)
        {
            DBDataTable db;

            for (int i = 0; i < m_dataTableList.Count; i++)
            {
                db = (DBDataTable)m_dataTableList[i];
                if (db.dataTableId == dataTableId)
                {
                    db.nUsedCount--;
                    if (db.nUsedCount == 0)
                    {
                        db.dataTable.Clear();

                        //unregister
                        m_dataTableList.RemoveAt(i);
                        // Slot index is id - 1, mirroring the assignment in RegUsingDataTable.
                        m_isDataTableIdUsed[db.dataTableId - 1] = false;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The kernel's peUpdateDataTable callback passes the table type first.
        /// </summary>
        public int UpdateDataTable(int type, int dataTableId)
        {
            // type plays no part in the query; the data table id alone decides which rows are
            // loaded.
            return UpdateDataTable(dataTableId);
        }

        /// <summary>
        /// Runs SELECT * on the attribute's table name, adds the stored condition as a WHERE
        /// clause, and loads the rows into the data table. Returns the row count. 0 means either no
        /// rows or an unknown id. For example, the name alarm with the condition id&gt;5 gives
        /// "SELECT * FROM alarm where id&gt;5".
        /// </summary>
        public int UpdateDataTable(int dataTableId)
        {
            string selectSQL = null;
            for (int i = 0; i < m_dataTableList.Count; i++)
            {
                DBDataTable dbInfo = (DBDataTable)m_dataTableList[i];

                if (dbInfo.dataTableId == dataTableId)
                {
                    Database db = (Database)m_dbList.m_list[dbInfo.databaseId];
                    DBTableAttr attrTable = (DBTableAttr)(db.m_tableAttrList[dbInfo.tableAttrId - 1]);

                    selectSQL = "SELECT * FROM " + attrTable.name;
                    if (dbInfo.condition != null && dbInfo.condition != string.Empty)
                    {
                        selectSQL += " where " + dbInfo.condition;
                    }

                    // The DataTable is created on the first update and cleared on later ones, so
                    // rows from earlier fills do not pile up.
                    if (dbInfo.dataTable == null)
                    {
                        dbInfo.dataTable = new DataTable();
                    }
                    else
                    {
                        dbInfo.dataTable.Clear();
                    }
                    // Passed by ref, so Fill may replace the DataTable instance kept in dbInfo.
                    db.Fill(selectSQL, ref dbInfo.dataTable);
                    return dbInfo.dataTable.Rows.Count;
                }
            }
            return 0;
        }
        
        public int WriteRecord(int databaseId, int tableAttrId, int byteCnt, IntPtr data)
        {
            if (databaseId >= 0 && databaseId < m_dbList.m_list.Count)
            {
                Database db = (Database)m_dbList.m_list[databaseId];

                // tableAttrId is 1-based: valid values run from 1 to m_tableAttrList.Count.
                if (tableAttrId > 0 && tableAttrId <= db.m_tableAttrList.Count)
                {
                    DBTableAttr tableAttr = (DBTableAttr)(db.m_tableAttrList[tableAttrId - 1]);
                    if (tableAttr.type == (int)DBOption.Recipe)
                    {
                        //clear database first, num table only contains one record, so add it directly
                        db.DeleteRecord(tableAttr.name);
                    }
                    // Returns the Database's write result. -1 is returned above for a bad database
                    // id or table attribute id.
                    return db.WriteRecord(tableAttr, byteCnt, data);
                }
            }
            return -1;
        }

        /// <summary>
        /// Report db io error.
        /// </summary>
        public void ReportDbIoError(int opMsg, int err)
        {
        }

        #region PC CAMERA VIEW

        /// <summary>Writes a recording's frames to its AVI file in the background.</summary>
        private BackgroundWorker SaveAviFile = new BackgroundWorker();

        /// <summary>
        /// Must run before InitPCCameraView: it creates cameraList, and the camera callbacks return
        /// -1 while that is null. It enumerates video input devices into deviceList, replacing any
        /// earlier list, and hooks the SaveAviFile handlers. Returns false when no list comes back
        /// or any step throws.
        /// </summary>
        public bool SetupPCCameraView()
        {
            try
            {
                if (null != deviceList)
                {
                    deviceList.Clear();
                }

                DShowNET.DsDev.GetDevicesOfCat(DShowNET.FilterCategory.VideoInputDevice, out deviceList);

                if (null == deviceList)
                {
                    return false;
                }

                if (null == cameraList)
                {
                    cameraList = new Dictionary<int, DShowNET.Camera>();
                }

                SaveAviFile.DoWork += new DoWorkEventHandler(SaveAviFile_DoWork);
                SaveAviFile.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SaveAviFile_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Binds camera id (the first int32 at obj) to the first device not yet in use, initialises
        /// it and starts it running. Returns -2 when that id is already bound, and -3 when
        /// initialisation fails or every device is taken.
        /// </summary>
        public int InitPCCameraView(IntPtr obj, IntPtr dm)
        {
            //此句主要针对Simulare窗体内使用本功能时，用户先打开v3 option窗体，然后再启动仿真，此时动态库先load，但InitPCCameraView在v3option窗体关闭时
            //被调用(此时仿真未开始)，所以造成在先开v3option窗体,然后再进行仿真, 使用本功能时会出错. 此处判断可避免出错. 当然如果v3option启动仿真后，再打开
            //则取消初始化会造成错误，此句无用，不过此种情形实际工程中不会存在
            //总之，此句对实际应用影响不大，主要是调试出错
            if (null == cameraList)
            {
                return -1;
            }
            
            int cameraId = Marshal.ReadInt32(obj);

            //当前版本最多支持4台摄像头
            if (cameraId < 0 || cameraId > 3)
            {
                return -1;
            }

            int i = 0;
            foreach (int key in cameraList.Keys)
            {
                if (key == cameraId)
                {//此摄像头已经被初始化了
                    return -2;
                }
            }

            for (i = 0; i < deviceList.Count; i++)
            {
                DShowNET.DsDevice dev = deviceList[i] as DShowNET.DsDevice;
                
                if (!dev.isUsed)
                {
                    DShowNET.Camera cam = new DShowNET.Camera();
                    // On a nonzero result the device stays unmarked, so a later call can try it
                    // again.
                    int hr = cam.InitCamera(dev.Mon, dev.ID);

                    if (hr != 0)
                    {
                        return -3;
                    }
                    
                    cam.Run();

                    cameraList.Add(cameraId, cam);
                    // The device stays taken until ResetCameraState clears this flag in
                    // KillPCCameraView or Dispose.
                    dev.isUsed = true;
                    return 0;
                }
            }

            // The loop returns at the first free device, so reaching here means every listed
            // device is in use.
            if (i == deviceList.Count)
            {
                return -3;
            }

            return 0;
        }

        //to remove the temp path which will not be use
        private void RemoveTempPath(string parentPath)
        {
            // Deletes, recursively, each child folder whose name starts with PEPT_ (ordinal,
            // case-sensitive). That is the prefix CapturePCCameraAVI gives its frame folders.
            String[] childDirectories = Directory.GetDirectories(parentPath);
            foreach(string path in childDirectories)
            {
                string folderName = Path.GetFileName(path);
                if(folderName.StartsWith("PEPT_", StringComparison.Ordinal))
                {
                    Directory.Delete(path, true);
                }
            }
        }

        public int DrawPCCameraView(IntPtr obj, IntPtr dm, IntPtr hdc)
        {
            //此句主要针对Simulare窗体内使用本功能时，用户先打开v3 option窗体，然后再启动仿真，此时动态库先load，但InitPCCameraView在v3option窗体关闭时
            //被调用(此时仿真未开始)，所以造成在先开v3option窗体,然后再进行仿真, 使用本功能时会出错. 此处判断可避免出错. 当然如果v3option启动仿真后，再打开
            //则取消初始化会造成错误，此句无用，不过此种情形实际工程中不会存在
            //总之，此句对实际应用影响不大，主要是调试出错
            if (null == cameraList)
            {
                return -1;
            }

            // obj and dm are native structures copied into managed structs; only the view's
            // cameraId and dRect are used for drawing.
            PCCameraView_PV cameraView = (PCCameraView_PV)Marshal.PtrToStructure(obj, typeof(PCCameraView_PV));
            PCCameraView_DM pDirtyRectInfo = (PCCameraView_DM)Marshal.PtrToStructure(dm, typeof(PCCameraView_DM));

            foreach (int key in cameraList.Keys)
            {
                if (key == cameraView.cameraId)
                {
                    Graphics gfx;
                   
                    // -1 means the camera has not produced a frame yet. An id missing from
                    // cameraList falls through and returns 0.
                    if (cameraList[key].LastFrame == null)
                    {//摄像头没有捕捉到图像
                        return -1;
                    }

                    // Lock and Unlock bracket the drawing and the saving of LastFrame, as they do
                    // in SaveCameraFrame.
                    cameraList[key].Lock();
                    gfx = Graphics.FromHdc(hdc);
                    
                    // dRect holds edges; the width and height are their differences. For example,
                    // left 10 and right 330 give a width of 320.
                    gfx.DrawImage(cameraList[key].LastFrame, new Rectangle(cameraView.dRect.left, cameraView.dRect.top, cameraView.dRect.right - cameraView.dRect.left, cameraView.dRect.bottom - cameraView.dRect.top));
                    if (cameraList[key].State == DShowNET.CameraState.ls_capturing)
                    {//录像状态
                        //save a photo
                        Bitmap bmp = (Bitmap)cameraList[key].LastFrame.Clone();
                        // While recording, every drawn frame is also saved as a JPEG. The tick
                        // count gives each frame its own name inside the camera's PEPT_ folder.
                        string fileName = cameraList[key].ImageFilePath + "\\" + DateTime.Now.Ticks.ToString() + ".jpg";
                        bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        bmp.Dispose();
                    }
                    gfx.Dispose();
                    cameraList[key].Unlock();
                    break;
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Runs a camera operation for the view at obj. SAVE_TO_PIC_FILE takes a snapshot on a new
        /// thread, START_RECORDING_VIDEO begins saving frames and STOP_RECORDING_VIDEO joins them
        /// into an AVI file. Returns -1 when no camera is bound, -2 while an earlier snapshot
        /// thread is still running, and otherwise 0.
        /// </summary>
        public int OperatePCCameraView(IntPtr obj, IntPtr toFile, int op)
        {
            //此句主要针对Simulare窗体内使用本功能时，用户先打开v3 option窗体，然后再启动仿真，此时动态库先load，但InitPCCameraView在v3option窗体关闭时
            //被调用(此时仿真未开始)，所以造成在先开v3option窗体,然后再进行仿真, 使用本功能时会出错. 此处判断可避免出错. 当然如果v3option启动仿真后，再打开
            //则取消初始化会造成错误，此句无用，不过此种情形实际工程中不会存在
            //总之，此句对实际应用影响不大，主要是调试出错
            if (null == cameraList)
            {
                return -1;
            }

            if (cameraList.Count < 1)
            {
                return -1;
            }

            if (m_threadSaveCameraFrame != null)
            {
                // A snapshot thread counts as busy unless it is Stopped or Unstarted, so snapshots
                // never overlap.
                if (m_threadSaveCameraFrame.ThreadState != System.Threading.ThreadState.Stopped &&
                    m_threadSaveCameraFrame.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    return -2;
                }
            }

            PCCameraView_TP tp = new PCCameraView_TP();
            
            tp.obj = (PCCameraView_PV)Marshal.PtrToStructure(obj, typeof(PCCameraView_PV));

            // toFile is optional; when it is zero, tp.toFile keeps its default value.
            if (toFile != IntPtr.Zero)
            {
                tp.toFile = (PCCameraView_ToFile)Marshal.PtrToStructure(toFile, typeof(PCCameraView_ToFile));
            }

            switch (op)
            {
                case SAVE_TO_PIC_FILE:
                    m_threadSaveCameraFrame = new Thread(this.SaveCameraFrame);
                    // STA apartment is required because SaveBmp may show a SaveFileDialog on this
                    // thread.
                    m_threadSaveCameraFrame.SetApartmentState(ApartmentState.STA);
                    m_threadSaveCameraFrame.Start(tp);
                    break;

                case START_RECORDING_VIDEO:
                    UnicodeEncoding uncode = new UnicodeEncoding();
                    // filename is a 1024-byte UTF-16 buffer holding up to 512 characters; the text
                    // is cut at the first NUL.
                    string str = uncode.GetString(tp.toFile.filename, 0, 1024);
                    str = str.Substring(0, str.IndexOf('\0'));
                    CapturePCCameraAVI(tp.obj.cameraId, str);
                    break;

                case STOP_RECORDING_VIDEO:
                    StopCapturePCCameraAVI(tp.obj.cameraId);
                    break;

                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Starts recording for a bound camera. It refuses a camera still in ls_ready or already in
        /// ls_capturing, sets the AVI file name, creates a fresh PEPT_ frame folder and switches
        /// the state to ls_capturing.
        /// </summary>
        private int CapturePCCameraAVI(int id, string fileName)
        {
            //此函数经实践证明传入的参数正确，如果失败原因还是因为操作不当造成
            //比如1.摄像头尚未开启就开始录像，则一定会报错 2.已经开始过录像，再次开始录像，则也会报错，请确保此函数被正确调用
            if (id < 0 || id > 3 || null == cameraList)
            {
                return -1;
            }

            int hr = -1;
            foreach (int key in cameraList.Keys)
            {
                if (id == key)
                {
                    if (cameraList[key].State == DShowNET.CameraState.ls_ready)
                    {
                        MessageBox.Show("摄像头尚未开启!");
                        return -2;
                    }
                    if (cameraList[key].State == DShowNET.CameraState.ls_capturing)
                    {
                        MessageBox.Show("摄像头正在录像!");
                        return -3;
                    }

                    try
                    {
                        if (fileName.Equals(""))
                        {
                            // Without a given name, the AVI is named after the current short date
                            // and time in the working folder. Slashes and colons are replaced by
                            // dashes so the text is a legal file name.
                            cameraList[key].AviFileName = ".\\" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ".avi";
                            cameraList[key].AviFileName = cameraList[key].AviFileName.Replace("/", "-");
                            cameraList[key].AviFileName = cameraList[key].AviFileName.Replace(":", "-");
                        }
                        else
                        {
                            cameraList[key].AviFileName = fileName;
                        }

                        // A new GUID folder for each recording keeps frames from different
                        // recordings apart; RemoveTempPath and SaveFileThread delete these
                        // folders.
                        cameraList[key].ImageFilePath = ".\\PEPT_" + Guid.NewGuid().ToString();
                        
                        if (!Directory.Exists(cameraList[key].ImageFilePath))
                        {
                            Directory.CreateDirectory(cameraList[key].ImageFilePath);
                        }
                    }
                    finally
                    {
                        // Set in finally, so the state changes to capturing even if the name or
                        // folder step throws; DrawPCCameraView starts saving frames from then on.
                        cameraList[key].State = DShowNET.CameraState.ls_capturing;
                    }
                    break;
                }
            }
            return hr;
        }

        /// <summary>
        /// Stops a recording by starting an STA thread that runs SaveFileThread for the camera. It
        /// refuses a camera in ls_ready or one that is not capturing.
        /// </summary>
        private int StopCapturePCCameraAVI(int id)
        {
            //此函数经实践证明传入的参数正确，如果失败原因还是因为操作不当造成
            //比如1.摄像头尚未开启就停止录像，则一定会报错 2.录像尚未开始停止录像，也会报错 3.已经停止录像，再次停止，也会报错，请保证本函数被正确调用
            if (id < 0 || id > 3 || null == cameraList)
            {
                return -1;
            }

            int hr = -1;                        
            Thread threadSaveFile;
            foreach (int key in cameraList.Keys)
            {
                if (key == id)
                {
                    if (cameraList[key].State == DShowNET.CameraState.ls_ready)
                    {
                        MessageBox.Show("摄像头尚未开启!");
                        return -2;
                    }
                    if (cameraList[key].State != DShowNET.CameraState.ls_capturing)
                    {
                        MessageBox.Show("录像尚未开始!");
                        return -3;
                    }
                    if (cameraList[key].State == DShowNET.CameraState.ls_finished)
                    {
                        MessageBox.Show("已经停止录像!");
                        return -4;
                    }

                    // The state stays ls_capturing until SaveFileThread sets ls_finished, so
                    // DrawPCCameraView can still add frames to the folder while the file is
                    // written.
                    threadSaveFile = new Thread(this.SaveFileThread);
                    threadSaveFile.SetApartmentState(ApartmentState.STA);
                    threadSaveFile.Start(cameraList[key]);
                    break;
                }
            }
            return hr;
        }

        /// <summary>
        /// Joins the recording's JPEG frames into the camera's AVI file at 30 frames per second,
        /// 320 by 240. In finally it marks the camera ls_finished and deletes the frame folder,
        /// even when there were no frames or writing failed.
        /// </summary>
        private void SaveFileThread(object param)
        {
            DShowNET.Camera cam = (DShowNET.Camera)param;

            DShowNET.AVIWriter aviw = new DShowNET.AVIWriter();
            Bitmap bmp = null;
            try
            {
                string[] images = Directory.GetFiles(cam.ImageFilePath, "*.jpg");
                if (images == null || images.Length == 0)
                {
                    return;
                }
                bmp = aviw.Create(cam.AviFileName, 30, 320, 240);

                foreach (string path in images)
                {
                    Bitmap image = new Bitmap(path);
                    // Rotate180FlipX turns the image upside down without mirroring left and right,
                    // which is the same as a vertical flip; each frame is written that way.
                    image.RotateFlip(RotateFlipType.Rotate180FlipX);
                    aviw.LoadFrame(image);
                    aviw.AddFrame();
                    image.Dispose();
                }
                aviw.Close();
                bmp.Dispose();
            }
            finally
            {
                cam.State = DShowNET.CameraState.ls_finished;
                Directory.Delete(cam.ImageFilePath, true);
            }
        }

        private void SaveAviFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is the Camera that SaveAviFile_DoWork copied from its argument.
            DShowNET.Camera cam = (DShowNET.Camera)e.Result;

            try
            {
                Directory.Delete(cam.ImageFilePath, true);
            }
            finally
            {
                // In finally, so the camera is marked finished and unlocked even if deleting the
                // folder throws.
                cam.State = DShowNET.CameraState.ls_finished;
                cam.Unlock();
            }
        }

        /// <summary>
        /// Background version of SaveFileThread. It sets e.Result first so the completion handler
        /// gets the camera even after an early return, reports an empty frame folder with a message
        /// box, and closes the writer in finally.
        /// </summary>
        private void SaveAviFile_DoWork(object sender, DoWorkEventArgs e)
        {
            DShowNET.Camera cam = (DShowNET.Camera)e.Argument;
            e.Result = e.Argument;

            DShowNET.AVIWriter aviw = new DShowNET.AVIWriter();
            Bitmap bmp = null;
            try
            {
                string[] images = Directory.GetFiles(cam.ImageFilePath, "*.jpg");
                if (images == null || images.Length == 0)
                {
                    MessageBox.Show("保存文件失败!");
                    return;
                }
                bmp = aviw.Create(cam.AviFileName, 30, 320, 240);

                foreach (string path in images)
                {
                    Bitmap image = new Bitmap(path);
                    image.RotateFlip(RotateFlipType.Rotate180FlipX);
                    aviw.LoadFrame(image);
                    aviw.AddFrame();
                    image.Dispose();
                }
            }
            finally
            {
                aviw.Close();
                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }
        }

        /// <summary>
        /// Unbinds camera id (the first int32 at obj): it frees the device for reuse, stops the
        /// camera and removes the entry. Returns -1 for an invalid id or missing cameraList, -2
        /// when no camera is bound, and 0 otherwise, including when the id is not bound.
        /// </summary>
        public int KillPCCameraView(IntPtr obj, IntPtr dm)
        {            
            int id = Marshal.ReadInt32(obj);
            if (id < 0 || id > 3 || null == cameraList)
            {
                return -1;
            }

            if (cameraList.Count < 1)
            {
                return -2;
            }
            
            foreach (int key in cameraList.Keys)
            {
                if (key == id)
                {
                    try
                    {
                        ResetCameraState(cameraList[key].CameraID);
                        cameraList[key].Stop();
                    }
                    finally
                    {
                        // Removed in finally, so the entry goes even if Stop throws.
                        cameraList.Remove(key);
                    }
                    
                    // Required: cameraList was changed during the foreach over its Keys, and
                    // continuing the loop would throw.
                    break;
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Runs on the snapshot thread. It clones LastFrame under the camera lock, then saves the
        /// clone outside the lock so the camera can keep updating.
        /// </summary>
        private void SaveCameraFrame(object data)
        {
            PCCameraView_TP tp = (PCCameraView_TP)data;

            Bitmap bmpCurrentFrame = null;
            
            foreach (int key in cameraList.Keys)
            {
                if (key == tp.obj.cameraId)
                {
                    cameraList[key].Lock();
                    bmpCurrentFrame = cameraList[key].LastFrame == null ? null : (Bitmap)cameraList[key].LastFrame.Clone();
                    cameraList[key].Unlock();
                    break;
                }
            }

            if (bmpCurrentFrame == null)
            {
                MessageBox.Show("Failed to catch current camera frame!");
                return;
            }

            SaveBmpPara spm = new SaveBmpPara(this.SaveBmp);
            // Calling the delegate directly runs SaveBmp synchronously on this STA thread, where
            // its dialog can open.
            spm(bmpCurrentFrame, tp.toFile, tp.obj);
        }

        /// <summary>
        /// Saves the snapshot as BMP or JPEG. When filenameSelectable is positive, a SaveFileDialog
        /// opens with the given name and type, and the user's choice decides the file and format;
        /// otherwise the name and fileType are used as given. Errors are shown in a message box.
        /// </summary>
        private void SaveBmp(Bitmap bmpCurrentFrame, PCCameraView_ToFile para, PCCameraView_PV obj)
        {
            string strFilename = string.Empty;
            DialogResult result = DialogResult.OK;
            System.Drawing.Imaging.ImageFormat format = null;

            try
            {
                if (para.filenameSelectable > 0)
                {
                    SaveFileDialog SFDialog = new SaveFileDialog();

                    UnicodeEncoding uncode = new UnicodeEncoding();
                    strFilename = uncode.GetString(para.filename, 0, 1024);
                    strFilename = strFilename.Substring(0, strFilename.IndexOf('\0'));
                    SFDialog.FileName = strFilename;
                    // Cleared so that a cancelled dialog leaves no name, and the save below is
                    // skipped.
                    strFilename = string.Empty;

                    SFDialog.Filter = "*.bmp (Bitmap File)|*.bmp|*.jpg (Jpeg File)|*.jpg";
                    // fileType 0 selects the BMP filter and 1 selects the JPEG filter, because
                    // filter indexes start at 1.
                    SFDialog.FilterIndex = para.fileType + 1;

                    result = SFDialog.ShowDialog();
                    if (DialogResult.OK == result)
                    {
                        strFilename = SFDialog.FileName;
                        switch (SFDialog.FilterIndex)
                        {
                            case 1:
                                format = System.Drawing.Imaging.ImageFormat.Bmp;
                                break;

                            case 2:
                                format = System.Drawing.Imaging.ImageFormat.Jpeg;
                                break;

                            default:
                                break;
                        }
                    }
                }
                else
                {
                    //文件名已知
                    UnicodeEncoding uncode = new UnicodeEncoding();
                    strFilename = uncode.GetString(para.filename, 0, 1024);
                    strFilename = strFilename.Substring(0, strFilename.IndexOf('\0'));

                    switch (para.fileType)
                    {
                        case 0:
                            format = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;

                        case 1:
                            format = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;

                        default:
                            break;
                    }
                }

                // In the branch without a dialog, result stays OK, so only the empty-name check
                // applies there.
                if (DialogResult.OK == result && strFilename != string.Empty)
                {
                    // Removes any existing file first; File.Delete does not fail when the file is
                    // missing.
                    File.Delete(strFilename);
                    bmpCurrentFrame.Save(strFilename, format);
                }

                bmpCurrentFrame.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 释放摄像头资源
        /// </summary>
        /// Effect  : 本函数在完成“软件退出工作”后被调动
        public void Dispose()
        {
            // Iterates over a copy of the keys, because removing entries while enumerating Keys
            // itself would throw.
            foreach (int key in new List<int>(cameraList.Keys))
            {
                ResetCameraState(cameraList[key].CameraID);
                cameraList[key].Stop();
                cameraList.Remove(key);
            }
        }

        /// <summary>
        /// Clears isUsed on the first listed device whose ID equals id, so InitPCCameraView can
        /// bind that device again.
        /// </summary>
        private void ResetCameraState(int id)
        {
            if (null != deviceList)
            {
                for (int i = 0; i < deviceList.Count; i++)
                {
                    DShowNET.DsDevice dev = deviceList[i] as DShowNET.DsDevice;

                    if (dev.ID.Equals(id))
                    {
                        dev.isUsed = false;
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
