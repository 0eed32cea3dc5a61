/*
 * Implements the Microsoft Access back end of Database over OLE DB. It keeps the shared m_oConn
 * connection and reports failures through m_lastErrorMsg and return codes rather than exceptions.
 * IsDbFileExist finds which file exists and appends its extension to dbName. Connect reads that
 * extension to choose the Jet provider for .mdb or the ACE provider for .accdb, then only opens
 * and closes the file as a probe. Queries, fills and batch inserts expect a prior Open, while file
 * creation, table renaming and schema comparison go through ADOX catalogs or the OLE DB schema
 * tables.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace PanelExpress
{
    public class Access : Database
    {
        /**
        *  Test the access of dbPath
        *
        *  @date 2018.02.06
        */
        public static bool IsDbFileExist(DBLoginInfo dbLoginInfo)
        {
            // Only Access logins are checked; any other dbType returns true and leaves the paths
            // untouched. For Access the fields of dbLoginInfo are rewritten in place, and dbPath
            // must be non-empty because its last character is read. Example: dbPath C:\data and
            // dbName panel, with C:\data\panel.mdb present, leave dbPath C:\data\ and dbName
            // panel.mdb. When both files exist, .mdb wins.
            if (dbLoginInfo.dbType == (int)DBType.Access)
            {
                // Append the directory separator if the path doesn't end with one
                if (!dbLoginInfo.dbPath.Substring(dbLoginInfo.dbPath.Length - 1, 1).Equals(Path.DirectorySeparatorChar.ToString()))
                    dbLoginInfo.dbPath += Path.DirectorySeparatorChar;

                // Append suffix to db name
                // [Access] OK if .mdb exist
                if (File.Exists(dbLoginInfo.dbPath + dbLoginInfo.dbName + ".mdb"))
                    dbLoginInfo.dbName += ".mdb";
                // [Access] OK if .accdb exist
                else if (File.Exists(dbLoginInfo.dbPath + dbLoginInfo.dbName + ".accdb"))
                    dbLoginInfo.dbName += ".accdb";
                // [Access] Fail if .mdb,.accb both not exist
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 建立新的Access資料檔
        /// </summary>
        /// <param name="filePath">檔名(含路徑)</param>
        /// <returns>建立的結果</returns>
        public static bool CreateDBFile(string filePath)
        {
            // filePath carries no extension. An .accdb key under HKEY_CLASSES_ROOT is taken as the
            // sign that the ACE provider and an .accdb file can be used; otherwise the Jet
            // provider and an .mdb file are used.
            bool access2007 = false;

            //判斷環境是否有安裝Microsoft access driver version
            try
            {
                if (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".accdb", false) != null)
                { access2007 = true; }//如果有安裝就改成true
            }
            catch (ArgumentNullException)
            {
                access2007 = false;
            }

            ADOX.Catalog cat = new ADOX.Catalog();
            object obj = null;

            if (access2007)
            {
                obj = cat.Create(string.Format("Provider = Microsoft.ACE.OLEDB.12.0;Data Source={0}.accdb;Jet OLEDB:Engine Type=5", filePath));
            }
            else
            {
                obj = cat.Create(string.Format("Provider = Microsoft.Jet.OLEDB.4.0;Data Source={0}.mdb;Jet OLEDB:Engine Type=5", filePath));
            }

            // Returns true when Create hands back its connection object; exceptions from Create
            // are not caught in this method and reach the caller.
            if (obj != null) { return true; }
            return false;
        }

        /// <summary>
        /// Returns true when m_oConn is open after the call, opening it only if it was closed. A
        /// null m_oConn, meaning Connect never built one, gives false without a new message.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                        m_oConn.Open();

                    return true;
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Open Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Creates the database file named by the current connection string, then closes and
        /// detaches the ADODB connection the catalog opened, so no connection from the catalog
        /// stays open after the call.
        /// </summary>
        public override bool Create()
        {
            try
            {
                ADOX.CatalogClass cat = new ADOX.CatalogClass();
                cat.Create(m_oConn.ConnectionString.ToString());

                ADODB.Connection connection = cat.ActiveConnection as ADODB.Connection;
                if (connection != null)
                    connection.Close();
                cat.ActiveConnection = null;
                return true;

            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Create Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// A null or already closed connection counts as success.
        /// </summary>
        public override bool Close()
        {
            try
            {
                if (m_oConn != null && m_oConn.State == ConnectionState.Open)
                    m_oConn.Close();

                return true;
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Close Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Each dt row holds one string in column 0 with its values joined by PEDB_SEPARATOR. The
        /// separators become commas, and the result goes into the DB_WRITE_RECORD format with the
        /// delimited table name and the column list, so the values must already be SQL literals.
        /// Every row runs as its own INSERT. Returns 0 on success, -1 for no rows, -2 for no table
        /// name or columns, and -3 for a field count mismatch or a failed insert.
        /// </summary>
        public override int BatchInsert(DataTable dt, System.Collections.ArrayList columns, int batchSize)
        {
            if (dt.Rows.Count < 1 || batchSize < 1)
            {
                m_lastErrorMsg = "Insert Failed - No records!";
                return -1;
            }

            // Table name or column is empty
            if (dt.TableName == "" || columns.Count < 1)
            {
                m_lastErrorMsg = "Insert Failed - No specified table or no column!";
                return -2;
            }

            // Only the first row's field count is compared; a mismatch returns -3 without setting
            // m_lastErrorMsg.
            if (((String)dt.Rows[0][0]).Split(PEDB_SEPARATOR).Length != columns.Count) return -3;

            String strCol = "";
            for (int i = 0; i < columns.Count; i++)
            {
                var column = (DBColumn)columns[i];
                strCol += column.name;

                if (i != columns.Count - 1)
                    strCol += ",";
            }

            var sqlCommand = new OleDbCommand();
            sqlCommand.Connection = (OleDbConnection)m_oConn;
            // All inserts share one transaction, so m_oConn must already be open. Any failure
            // rolls back every row inserted so far and returns -3.
            sqlCommand.Transaction = ((OleDbConnection)m_oConn).BeginTransaction();

            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string strData = ((String)dt.Rows[i][0]).Replace(PEDB_SEPARATOR, ',');
                    String strCmd = String.Format(DB_Command[DB_WRITE_RECORD], DelimitString(dt.TableName), strCol, strData);
                    sqlCommand.CommandText = strCmd;
                    sqlCommand.ExecuteNonQuery();
                }
                sqlCommand.Transaction.Commit();
            }
            catch (Exception ex)
            {
                m_lastErrorMsg = "Insert Failed - " + ex.Message;
                try { sqlCommand.Transaction.Rollback(); } catch (Exception) { }
                sqlCommand.Transaction.Dispose();
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Returns the affected row count, or -2 with the command text in m_lastErrorMsg when the
        /// command throws.
        /// </summary>
        protected override int ExecuteNonQuery(String strCmd)
        {
            try
            {
                return new OleDbCommand(strCmd, (OleDbConnection)m_oConn).ExecuteNonQuery();
            }

            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteNonQuery: " + strCmd + " Failed - " + e.Message;
            }

            return -2;
        }

        /// <summary>
        /// Rows are added to the caller's dt, and m_dbAdapter keeps the last adapter used.
        /// </summary>
        public override bool Fill(String strCmd, ref DataTable dt)
        {
            try
            {
                m_dbAdapter = new OleDbDataAdapter(strCmd, (OleDbConnection)m_oConn);
                m_dbAdapter.Fill(dt);
                return true;
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Fill: " + strCmd + " Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Null comes back both on error and when the query yields no row.
        /// </summary>
        protected override object ExecuteScalar(String strCmd)
        {
            try
            {
                return new OleDbCommand(strCmd, (OleDbConnection)m_oConn).ExecuteScalar();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteScalar: " + strCmd + " Failed - " + e.Message;
            }

            return null;
        }

        protected override bool Connect(string password)
        {
            // Mono has no OLE DB: its OleDbConnection constructor throws, and the half-built
            // object's finalizer then ends the process, so no connection is constructed there.
            if (Type.GetType("Mono.Runtime") != null)
            {
                m_lastErrorMsg = "Connect Failed - Microsoft Access (OLE DB) is not available on this system.";
                return false;
            }

            // Get db type
            var pos = m_dbLoginInfo.dbName.LastIndexOf('.');
            // dbName must end in an extension, as IsDbFileExist leaves it. A name without a dot,
            // or an extension other than lowercase mdb or accdb, gives false with no message.
            if (pos == -1) { return false; }
            var fileExtName = m_dbLoginInfo.dbName.Substring(pos + 1, m_dbLoginInfo.dbName.Length - pos - 1);

            // Get connect string
            var connectString = "";
            if (fileExtName == "mdb")
            {
                connectString = string.Format("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = {0};", m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName);
            }
            else if (fileExtName == "accdb")
            {
                connectString = string.Format("Provider = Microsoft.ACE.OLEDB.12.0;Data Source = {0};", m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName);
            }
            else 
            { 
                return false; 
            }
            
            // Connect to db
            m_oConn = new OleDbConnection(connectString);
            // The connection is opened only to prove the file can be reached and is then closed
            // again, leaving m_oConn built but closed for later Open calls.
            var isConnected = Open();
            if (isConnected) Close();
            return isConnected;
        }

        /// <summary>
        /// Relies on dbName already carrying its extension.
        /// </summary>
        public override bool IsCreated()
        {
            return File.Exists(m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName);
        }

        /// <summary>
        /// Renames through a separate ADODB connection, opened on m_oConn's connection string and
        /// handed to an ADOX catalog. Returns 0 on success and 1 on failure, with the message set.
        /// </summary>
        protected override int RenameTable(string oldName, string newName)
        {
            ADOX.Catalog cat = new ADOX.Catalog();
            ADODB.Connection connection = new ADODB.ConnectionClass();
            try
            {

                connection.Open(m_oConn.ConnectionString.ToString(), null, null, -1);
                cat.ActiveConnection = connection;
                cat.Tables[oldName].Name = newName;

            }
            catch (Exception e)
            {
                m_lastErrorMsg = "RenameTable: " + oldName + " Failed - " + e.Message;
                return 1;
            }
            finally
            {
                // Runs on both success and failure. The catalog is detached, and the connection is
                // closed only if its State bit mask includes adStateOpen, since Open may have
                // thrown before the connection opened.
                cat.ActiveConnection = null;
                if ((connection.State & (int)ADODB.ObjectStateEnum.adStateOpen) != 0)
                    connection.Close();
            }

            return 0;
        }

        /// <summary>
        /// Returns -1 when no user table has this name or on error, 0 when every column matches,
        /// and 1 when the column counts differ. Otherwise it returns the index i of the first
        /// differing column, which refers to columnList[i - 1] because column 0 of the existing
        /// table is taken as R_ID and skipped.
        /// </summary>
        protected override int CompareWithExistingTable(DBTableAttr newTableAttr)
        {
            try
            {

                // Restricting GetSchema to TABLE rows lists user tables only, and names are
                // compared case-sensitively.
                foreach (DataRow row in ((OleDbConnection)m_oConn).GetSchema("Tables", new string[] { null, null, null, "TABLE" }).Rows)
                {
                    if (newTableAttr.name.Equals(row["TABLE_NAME"].ToString()))
                    {
                        // check single value column count
                        DataTable dt = new DataTable();
                        m_dbAdapter = new OleDbDataAdapter(string.Format("SELECT * FROM {0}", DelimitString(newTableAttr.name)), (OleDbConnection)m_oConn);
                        // FillSchema reads only the column layout, with no rows.
                        m_dbAdapter.FillSchema(dt, SchemaType.Source);

                        // Check column count (total + R_ID)
                        if (newTableAttr.columnList.Count == dt.Columns.Count - 1)
                        {
                            for (int i = 1; i < dt.Columns.Count; i++)
                            {
                                if (dt.Columns[i].ColumnName.Equals(((DBColumn)(newTableAttr.columnList[i - 1])).name))
                                {
                                    // Text columns accept any declared type, Int64 accepts UInt32
                                    // and Int32 accepts UInt16. Example: existing columns R_ID and
                                    // Temp (Single), with columnList holding Temp declared Double,
                                    // pass the count test as 1 == 2 - 1. Temp then matches by name
                                    // at i = 1, passes the Single rule, and the method returns 0.
                                    if ((dt.Columns[i].DataType.Name.Equals("String")) ||
                                        (dt.Columns[i].DataType.Name.Equals("Int64") && ((DBColumn)(newTableAttr.columnList[i - 1])).dataType == "UInt32") ||
                                        (dt.Columns[i].DataType.Name.Equals("Int32") && ((DBColumn)(newTableAttr.columnList[i - 1])).dataType == "UInt16"))
                                        continue;
                                    // The else belongs to the inner if, so a DateTime column
                                    // declared as anything but DateTime or DateTime_Sub returns
                                    // its index.
                                    if (dt.Columns[i].DataType.Name.Equals("DateTime"))
                                        if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType == "DateTime" ||
                                            ((DBColumn)(newTableAttr.columnList[i - 1])).dataType == "DateTime_Sub")
                                            continue;
                                        else
                                            return i;
                                    if (dt.Columns[i].DataType.Name.Equals("Single"))
                                    {
                                        // [Access] Parsed as Float (.net type System.Single), but contain meas.DataType = Double Flag
                                        if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.Equals("Double") || ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.Equals("Float"))
                                            continue;
                                        else
                                            return i;
                                    }
                                    // Any other type must match the .NET type name exactly.
                                    if (dt.Columns[i].DataType.Name.Equals(((DBColumn)(newTableAttr.columnList[i - 1])).dataType))
                                        continue;
                                    else
                                        return i;
                                }
                                else
                                    return i;
                            }
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "CompareWithExistingTable: " + DelimitString(newTableAttr.name) + " Failed - " + e.Message;
            }

            return -1;
        }

        /// <summary>
        /// Wraps a name in backticks for use in SQL text.
        /// </summary>
        protected override string DelimitString(string str)
        {
            return string.Format("`{0}`", str);
        }

    }
}
