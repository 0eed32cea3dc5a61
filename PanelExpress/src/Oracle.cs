/*
 * Runs the shared Database operations against Oracle through ODP.NET over one connection, m_oConn:
 * connecting, opening and closing it, creating a tablespace, running commands, bulk inserting rows
 * and checking an existing table's columns. Connect builds the connection and only tests it, so
 * Open must be called before ExecuteNonQuery, ExecuteScalar, Fill, RenameTable or BatchInsert,
 * which use m_oConn as it stands and expect it open. Most failures come back as return codes with
 * the reason left in m_lastErrorMsg. The -2 failure code of ExecuteNonQuery is what Create and
 * RenameTable test for with "< -1".
 */
using System;
using System.Collections.Generic;
using System.Data;

using Oracle.DataAccess.Client;

namespace PanelExpress
{
    public class Oracle : Database
    {
        /// <summary>
        /// Opens the connection only when it is Closed; any other state counts as success. A null
        /// connection returns false without setting m_lastErrorMsg.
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
                this.m_lastErrorMsg = "Open Failed - " + e.Message;
            }
            return false;
        }
        /// <summary>
        /// Always reports true, whatever the server holds.
        /// </summary>
        public override bool IsCreated()
        {
            return true;
        }
        /// <summary>
        /// Opens the connection itself and always closes it in finally, so the connection is closed
        /// after Create even if it was open before.
        /// </summary>
        public override bool Create()
        {
            try
            {
                m_oConn.Open();
                //create data tablespace
                string strCmd = "CREATE TABLESPACE " + m_dbLoginInfo.dbName.ToUpper() + " SIZE 100M AUTOEXTEND ON NEXT 10M MAXSIZE UNLIMITED EXTENT MANAGEMENT LOCAL";
                // ExecuteNonQuery gives -1 for DDL such as CREATE TABLESPACE and -2 only on
                // failure, so "< -1" lets DDL pass and stops only on an error.
                if (ExecuteNonQuery(strCmd) < -1)
                    return false;
                // Grants the login user unlimited quota on the tablespace just created, which is
                // named after the upper-cased database name.
                strCmd = "ALTER USER " + m_dbLoginInfo.userName.ToUpper() + " QUOTA UNLIMITED ON " + m_dbLoginInfo.dbName.ToUpper();
                if (ExecuteNonQuery(strCmd) < -1)
                    return false;
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "Create Failed - " + e.Message;
                return false;
            }
            finally
            {
                m_oConn.Close();
            }
            return true;
        }
        /// <summary>
        /// A null or already closed connection also counts as success; only an exception from Close
        /// gives false.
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
                this.m_lastErrorMsg = "Close Failed - " + e.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 on success, -1, -2 or -3 for whichever of the three commands failed first, and
        /// CONFLICT.OTHER_FAILED when an exception escapes. The later two commands are formatted
        /// with the upper-cased old name.
        /// </summary>
        protected override int RenameTable(string oldName, string newName)
        {
            try
            {
                string strCmd = string.Format("ALTER TABLE {0} RENAME TO {1}", oldName, newName);
                if (ExecuteNonQuery(strCmd) < -1)
                    return -1;
                strCmd = string.Format(DB_Command[(int)CMD.BIND_ON_UPDATE], oldName.ToUpper());
                if (ExecuteNonQuery(strCmd) < -1)
                    return -2;
                strCmd = string.Format(DB_Command[(int)CMD.BIND_PRIMARY_KEY], oldName.ToUpper());
                if (ExecuteNonQuery(strCmd) < -1)
                    return -3;
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "RenameTable: " + oldName + " Failed - " + e.Message;
                return (int)CONFLICT.OTHER_FAILED;
            }
            return 0;
        }
        /// <summary>
        /// Inserts every row of dt in a single array-bound command. It returns 0 on success, -1 for
        /// no rows or batchSize below 1, -2 for an empty table name or no columns, -3 when a row's
        /// value count differs from the column count, and -4 when the insert fails and is rolled
        /// back.
        /// </summary>
        public override int BatchInsert(DataTable dt, System.Collections.ArrayList columns, int batchSize)
        {
            if (dt.Rows.Count < 1 || batchSize < 1)
            {
                this.m_lastErrorMsg = "Insert Failed - No records!";
                return -1;
            }

            // now build the command...
            if (dt.TableName == "" || columns.Count < 1)
            {
                this.m_lastErrorMsg = "Insert Failed - No specified table or no column!";
                return -2;
            }
            string[] colArray = new string[columns.Count];
            Dictionary<string, object> valuesByColumn = new Dictionary<string, object>();
            // Sets this thread's client date format so that date text in the form YYYY-MM-DD
            // HH24:MI:SS converts on the server.
            OracleGlobalization oraInfo = OracleGlobalization.GetClientInfo();
            oraInfo.DateFormat = "YYYY-MM-DD HH24:MI:SS";
            OracleGlobalization.SetThreadInfo(oraInfo);
            // Turns row-major data into one array per column, which array binding needs. For 3
            // rows and columns a and b, valuesByColumn["a"] becomes the a values of rows 0, 1 and
            // 2.
            for (int i = 0; i < columns.Count; i++)
            {
                DBColumn dbc = (DBColumn)columns[i];
                colArray[i] = dbc.name;
                object[] columnValues = new object[dt.Rows.Count];
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    // Each row holds all of its values in one string in the RcdBytes column, split
                    // on PEDB_SEPARATOR. The split is repeated for every column, and any row with
                    // the wrong count stops the whole insert before anything is written.
                    string[] arrColValues = ((string)dt.Rows[j][(int)Cons.ColumnFMT.RcdBytes]).Split(new char[] { PEDB_SEPARATOR });
                    if (arrColValues.Length != columns.Count)
                    {
                        this.m_lastErrorMsg = "Insert Failed - The column count doesn't match value count!";
                        return -3;
                    }
                    columnValues[j] = arrColValues[i];
                }
                // Dictionary.Add throws ArgumentException if two columns share a name, and that
                // exception is not caught here.
                valuesByColumn.Add(colArray[i], columnValues);
            }
            System.Text.StringBuilder strbInsert = new System.Text.StringBuilder();
            // For columns a and b this builds "INSERT INTO T(a,b) VALUES(:a,:b)", with one named
            // placeholder per column.
            strbInsert.AppendFormat("INSERT INTO {0}(", dt.TableName);
            strbInsert.Append(string.Join(",", colArray));
            strbInsert.Append(") VALUES(");
            strbInsert.Append(":" + string.Join(",:", colArray) + ")");
            using (OracleCommand insertCmd = (OracleCommand)m_oConn.CreateCommand())
            {
                // ArrayBindCount tells ODP.NET that each parameter value is an array of that many
                // elements, so one execution inserts all rows.
                insertCmd.ArrayBindCount = dt.Rows.Count;
                // Parameters are matched to the placeholders by name, not by the order they are
                // added.
                insertCmd.BindByName = true;
                insertCmd.CommandType = CommandType.Text;
                insertCmd.CommandText = strbInsert.ToString();
                insertCmd.CommandTimeout = 5 * 60;

                foreach (DBColumn dbc in columns)
                {
                    OracleDbType oType = this.GetOracleDbType(dbc.dataType.ToString());
                    OracleParameter parameter = new OracleParameter(dbc.name, oType);
                    parameter.Direction = ParameterDirection.Input;
                    parameter.OracleDbType = oType;
                    parameter.Value = valuesByColumn[dbc.name];
                    insertCmd.Parameters.Add(parameter);
                }

                // All rows share one transaction, so either every row is committed or the rollback
                // leaves none.
                OracleTransaction batchTrans = (OracleTransaction)this.m_oConn.BeginTransaction();
                try
                {
                    insertCmd.Transaction = batchTrans;
                    insertCmd.ExecuteNonQuery();
                    batchTrans.Commit();
                }
                catch (Exception e)
                {
                    batchTrans.Rollback();
                    this.m_lastErrorMsg = "Insert Failed - " + e.Message;
                    return -4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Maps a column's data type name to the parameter type. Float, Double and the three date
        /// types are all bound as Varchar2 text, and any unlisted name falls back to
        /// OracleDbType.Object.
        /// </summary>
        private OracleDbType GetOracleDbType(string type)
        {
            OracleDbType oType = OracleDbType.Object;
            switch (type)
            {
                case "Int16":
                    oType = OracleDbType.Int16;
                    break;
                // Same as Int32
                case "UInt16":
                case "Int32":
                    oType = OracleDbType.Int32;
                    break;
                case "UInt32":
                    oType = OracleDbType.Int64;
                    break;
                case "Float":
                case "Double":
                    oType = OracleDbType.Varchar2;
                    break;
                case "ASCII":
                    oType = OracleDbType.Varchar2;
                    break;
                case "Unicode":
                    oType = OracleDbType.NVarchar2;
                    break;
                case "DateTime":
                case "DateTime_Sub":
                case "DateTime_String":
                    oType = OracleDbType.Varchar2;
                    break;
                default:
                    break;
            }
            return oType;
        }
       /// <summary>
       /// Returns the affected row count (-1 for DDL), or -2 when the connection is not open or the
       /// command throws.
       /// </summary>
       protected override int ExecuteNonQuery(string strCmd)
       {
            // A connection that is not open also gives -2, but without setting m_lastErrorMsg.
            try
            {
                if (m_oConn.State == ConnectionState.Open)
                {
                    using (OracleCommand dbCmd = new OracleCommand(strCmd, (OracleConnection)m_oConn))
                    {
                        return dbCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "ExecuteNonQuery: " + strCmd + " Failed - " + e.Message;
            }
            return -2;
        }
        /// <summary>
        /// Appends the query's rows to the caller's table through a new adapter kept in
        /// m_dbAdapter. It returns false when the connection is not open or the query throws.
        /// </summary>
        public override bool Fill(string strCmd, ref DataTable dt)
        {
            try
            {
                if (m_oConn.State == ConnectionState.Open)
                {
                    m_dbAdapter = new OracleDataAdapter(strCmd, (OracleConnection)m_oConn);
                    m_dbAdapter.Fill(dt);
                    return true;
                }
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "Fill: " + strCmd + " Failed - " + e.Message;
            }
            return false;
        }
        /// <summary>
        /// Returns the first column of the first row, or null when the connection is not open, the
        /// query fails or there is no row.
        /// </summary>
        protected override object ExecuteScalar(string strCmd)
        {
            OracleCommand dbCmd;
            try
            {
                if (m_oConn.State == ConnectionState.Open)
                {
                    dbCmd = new OracleCommand(strCmd, (OracleConnection)m_oConn);
                    return dbCmd.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "ExecuteScalar: " + strCmd + " Failed - " + e.Message;
            }
            return null;
        }
        protected override bool Connect(string password)
        {
            // The server host comes from dbPath and the service name from dbName, and the port is
            // fixed at 1521.
            string connStr = string.Format("User ID={0};Password={1};Data Source="
                                            + "(DESCRIPTION = (ADDRESS_LIST= (ADDRESS = (PROTOCOL = TCP)(HOST = {2})(PORT = 1521))) (CONNECT_DATA = (SERVICE_NAME = {3})))"
                                            , m_dbLoginInfo.userName, password, m_dbLoginInfo.dbPath, m_dbLoginInfo.dbName);
            m_oConn = new OracleConnection(connStr);
            try
            {
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                    {
                        // Opening and closing at once checks the credentials only. m_oConn is left
                        // closed, so Open has to be called before any command.
                        m_oConn.Open();
                        m_oConn.Close();
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "Connect Failed - " + e.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns -1 when the table does not exist or an error occurs, 0 when it matches
        /// newTableAttr, 1 when the column counts differ, and otherwise the index of the first row
        /// of user_tab_columns that differs.
        /// </summary>
        protected override int CompareWithExistingTable(DBTableAttr newTableAttr)
        {
            try
            {
                // Single quotes are doubled so that names can be placed inside the SQL string
                // literals. Names are compared in upper case, as the data dictionary stores them.
                string strCmd = string.Format("SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER = '{0}' AND TABLE_NAME = '{1}'", m_dbLoginInfo.userName.ToUpper().Replace("'", "''"), newTableAttr.name.ToUpper().Replace("'", "''"));
                // ExecuteScalar gives null when no table matches, so Equals is false and control
                // falls through to -1.
                if (newTableAttr.name.ToUpper().Equals(ExecuteScalar(strCmd)))
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("COLUMN_NAME", typeof(string));
                    dt.Columns.Add("DATA_TYPE", typeof(string));
                    dt.Columns.Add("DATA_LENGTH", typeof(string));
                    
                    strCmd = string.Format("select *" +
                                                    " from user_tab_columns" +
                                                    " where Table_Name='{0}'", newTableAttr.name.ToUpper().Replace("'", "''"));
                    // The three prepared columns are typed as strings, which is why DATA_LENGTH is
                    // converted with Convert.ToInt16 below.
                    Fill(strCmd, ref dt);

                    //check the existing table be consistent with newTableAttr
                    if (newTableAttr.columnList.Count == dt.Rows.Count - 1)
                    {
                        // Row 0 of the result is skipped and row i is compared with columnList[i -
                        // 1], so the table must have exactly one more column than columnList. With
                        // 3 entries, 4 rows are needed, and row 2 is checked against
                        // columnList[1].
                        for (int i = 1; i < dt.Rows.Count; i++)
                        {
                            //check name
                            if (dt.Rows[i]["COLUMN_NAME"].Equals(((DBColumn)newTableAttr.columnList[i - 1]).name.ToUpper()))
                            {
                                //check dataType
                                if (dt.Rows[i]["DATA_TYPE"].Equals("VARCHAR2"))
                                {
                                    //Oracle get string length in Bytes
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).strLen != Convert.ToInt16(dt.Rows[i]["DATA_LENGTH"]))
                                        return i;       // different strLength
                                    else if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "ASCII"
                                        && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Double"
                                        && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Float"
                                        && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "DateTime"
                                        && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "DateTime_Sub"
                                        && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "DateTime_String")
                                        return i;       // different dataType
                                }
                                else if (dt.Rows[i]["DATA_TYPE"].Equals("NVARCHAR2"))
                                {
                                    // NVARCHAR2 DATA_LENGTH is in bytes at two per character, so a
                                    // DATA_LENGTH of 40 matches a strLen of 20.
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).strLen != Convert.ToInt16(dt.Rows[i]["DATA_LENGTH"]) / 2)
                                        return i;       // different strLength
                                    else if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Unicode")
                                        return i;       // different dataType
                                }
                                else if (dt.Rows[i]["DATA_TYPE"].Equals("INTEGER"))
                                {
                                    // An INTEGER column matches only an Int16 description.
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Int16")
                                        return i;       // different dataType
                                }
                                else if (dt.Rows[i]["DATA_TYPE"].Equals("INTEGER"))
                                {
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "UInt16"
                                         && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Int32")
                                        return i;       // different dataType
                                }
                                else if (dt.Rows[i]["DATA_TYPE"].Equals("NUMBER"))
                                {
                                    // A NUMBER column accepts any of the four integer types. Data
                                    // types not named in this chain pass without a type check.
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "UInt32"
                                       && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Int32"
                                       && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "UInt16"
                                       && ((DBColumn)newTableAttr.columnList[i - 1]).dataType.ToString() != "Int16")
                                        return i;       // different dataType
                                }
                            }
                            else
                                return i;    //different name
                        }
                        // Reached only when every compared row matched in name, and in type and
                        // length where they are checked.
                        return 0;   // Table had been created and be the same as newTableAttr
                    }
                    else
                        return 1;   //different column count
                }
            }
            catch (Exception e)
            {
                this.m_lastErrorMsg = "CompareWithExistingTable: " + DelimitString(newTableAttr.name) + " Failed - " + e.Message;
            }
            return -1;          // Table is not created
        }
        /// <summary>
        /// Returns the name unchanged, with no quoting added.
        /// </summary>
        protected override string DelimitString(string str)
        {
            return string.Format("{0}", str);
        }
    }
}
