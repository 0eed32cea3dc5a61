/*
 * Implements the SQL Server back end of Database, with a SqlConnection held in the shared m_oConn.
 * Connect tests the credentials against the server without naming a database, and Open then
 * switches to dbName. ExecuteNonQuery, Fill and ExecuteScalar act only on an open connection and
 * otherwise return their failure values silently. BatchInsert splits each packed row into fields
 * and hands them to SqlBulkCopy. Schema comparison reads INFORMATION_SCHEMA, with type rules that
 * largely mirror the mappings in ConvertDataType2DB. Failures are reported through m_lastErrorMsg
 * and return codes.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PanelExpress
{
    public class SQL : Database
    {
        /// <summary>
        /// Only a fresh open switches to dbName; an already open connection is left as it is.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                    {
                        m_oConn.Open();
                        m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                    }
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
        /// Looks dbName up in master.dbo.sysdatabases, with single quotes in the name doubled. On a
        /// hit the connection switches to it before closing, so a database that exists but cannot
        /// be selected lands in the catch and gives false.
        /// </summary>
        public override bool IsCreated()
        {
            try
            {
                // Open database first, or ExecuteScalar will fail (error : database not open)
                m_oConn.Open();

                // query if db name exist
                if (ExecuteScalar(string.Format("select * From master.dbo.sysdatabases where name='{0}'", m_dbLoginInfo.dbName.Replace("'", "''"))) != null)
                {
                    m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                    m_oConn.Close();
                    return true;
                }
                else
                    m_oConn.Close();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "IsCreated Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Opens the connection, which Connect set up with no database named, and runs CREATE
        /// DATABASE with the bracketed name.
        /// </summary>
        public override bool Create()
        {
            try
            {

                m_oConn.Open();
                new SqlCommand(string.Format("CREATE DATABASE {0}", DelimitString(m_dbLoginInfo.dbName)), (SqlConnection)m_oConn).ExecuteNonQuery();
                m_oConn.Close();
                return true;
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Create Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Switches to dbName before closing; a null or closed connection counts as success.
        /// </summary>
        public override bool Close()
        {
            try
            {
                if (m_oConn != null && m_oConn.State == ConnectionState.Open)
                {
                    m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                    m_oConn.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Close Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Returns 0 on success, -1 for no rows, -2 for no table name or columns, -3 when any row's
        /// field count differs from columns, and -4 when the bulk copy fails. Every row is checked
        /// before anything is sent to the server.
        /// </summary>
        public override int BatchInsert(DataTable dt, System.Collections.ArrayList columns, int batchSize)
        {
            int returnValue = 0;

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

            DataTable bulkTable = new DataTable();

            string[] colArray = new string[columns.Count];

            for (int i = 0; i < columns.Count; i++)
            {
                var column = (DBColumn)columns[i];
                colArray[i] = column.name;
            }
            if (colArray.Length < 1)
            {
                m_lastErrorMsg = "Insert Failed - Column name is empty!";
                return -2;
            }

            for (int i = 0; i < colArray.Length; i++)
            {
                // The columns are typed object and hold the raw field strings, which SqlBulkCopy
                // converts to the destination column types on write.
                bulkTable.Columns.Add(colArray[i], typeof(System.Object));
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string[] fieldValues = ((String)dt.Rows[i][0]).Split(PEDB_SEPARATOR);
                
                if (fieldValues.Length != columns.Count)
                {
                    m_lastErrorMsg = "Insert Failed - The column count doesn't match value count!";
                    return -3;
                }

                // Rows.Add with a string array fills the columns in order, one field per column.
                bulkTable.Rows.Add(fieldValues);
            }

            SqlBulkCopy bulkData = null;
            try
            {
                bulkData = new SqlBulkCopy((SqlConnection)m_oConn);
                if (bulkData != null)
                {
                    bulkData.DestinationTableName = dt.TableName;
                    // Setting BatchSize to the row count sends all rows in a single batch.
                    bulkData.BatchSize = bulkTable.Rows.Count;

                    for (int i = 0; i < bulkTable.Columns.Count; i++)
                    {
                        // Mapping each column to the same name lets the destination table order
                        // its columns differently, as long as the names match.
                        bulkData.ColumnMappings.Add(bulkTable.Columns[i].ColumnName, bulkTable.Columns[i].ColumnName);
                    }
                    bulkData.WriteToServer(bulkTable);
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Insert Failed - " + e.Message;
                returnValue = -4;
            }
            finally
            {
                // Close releases the bulk copy object whether or not WriteToServer succeeded.
                if (bulkData != null)
                    bulkData.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// A closed connection returns -2 without touching m_lastErrorMsg.
        /// </summary>
        protected override int ExecuteNonQuery(String strCmd)
        {
            try
            {
                if(m_oConn.State == ConnectionState.Open)
                    return new SqlCommand(strCmd, (SqlConnection)m_oConn).ExecuteNonQuery();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteNonQuery: " + strCmd + " Failed - " + e.Message;
            }

            // -2 as in Access: -1 is what SQL Server reports for a successful CREATE TABLE (Database.CreateTable).
            return -2;
        }

        /// <summary>
        /// Returns false silently on a closed connection; rows are appended to the caller's dt.
        /// </summary>
        public override bool Fill(String strCmd, ref DataTable dt)
        {
            try
            {
                if (m_oConn.State == ConnectionState.Open)
                {
                    m_dbAdapter = new SqlDataAdapter(strCmd, (SqlConnection)m_oConn);
                    m_dbAdapter.Fill(dt);
                    return true;
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Fill: " + strCmd + " Failed - " + e.Message;
            }

            return false;
        }


        /// <summary>
        /// Null means a closed connection, an error, or a query with no result row.
        /// </summary>
        protected override object ExecuteScalar(String strCmd)
        {
            try
            {
                if(m_oConn.State == ConnectionState.Open)
                    return new SqlCommand(strCmd, (SqlConnection)m_oConn).ExecuteScalar();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteScalar: " + strCmd + " Failed - " + e.Message;
            }

            return null;
        }

        protected override bool Connect(string password)
        {
            // No database is named, so the login lands in the user's default database. Persist
            // Security Info = True keeps the password in ConnectionString after opening.
            string connectionString = string.Format("Data Source = {0};Uid= {1};Pwd = {2};Persist Security Info = True;", m_dbLoginInfo.dbPath, m_dbLoginInfo.userName, password);

            m_oConn = new SqlConnection(connectionString);
            try
            {
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                    {
                        m_oConn.Open();
                        m_oConn.Close();
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Connect Failed - " + e.Message;
            }

            return false;
        }

        /// <summary>
        /// Builds a SQL Server column definition from a DBColumn. Example: ASCII with strLen 32
        /// gives name VarChar(32), and UInt32 gives name BigInt so its full range fits. Double is
        /// stored as VarChar(20), and the three date types become a bracketed nVarChar(25) column.
        /// Any other type, Float included, gives an empty string.
        /// </summary>
        private string ConvertDataType2DB(DBColumn column)
        {
            switch ((string)column.dataType)
            {
                case "ASCII":
                    return string.Format("{0} VarChar({1})",//varchar
                        column.name, column.strLen);
                case "Unicode":
                    return string.Format("{0} nVarChar({1})",//varchar
                        column.name, column.strLen);
                case "Int16":
                    return string.Format("{0} SmallInt", column.name);
                case "UInt16":
                    return string.Format("{0} Int", column.name);
                case "Int32":
                    return string.Format("{0} Int", column.name);
                case "UInt32":
                    return string.Format("{0} BigInt", column.name);
                case "Double":
                    return string.Format("{0} VarChar(20)", column.name);
                case "DateTime":
                case "DateTime_Sub":
                case "DateTime_String":
                    return string.Format("[{0}] nVarChar(25)", column.name);   //varchar
                default:
                    return "";
            }
        }

        /// <summary>
        /// Success requires ExecuteNonQuery to return -1, the count SQL Server reports for DDL. The
        /// -2 failure value or any other count sets the message and returns false.
        /// </summary>
        private bool AlterColumnDataType(string tableName, string columnName, string dataType)
        {
            string strCmd = string.Format("ALTER TABLE {0} ALTER COLUMN {1}", tableName, dataType);

            if (ExecuteNonQuery(strCmd) != -1)
            {
                m_lastErrorMsg = "Fail to modify data table!";
                return false;
            }

            return true;
        }

        protected override int RenameTable(string oldName, string newName)
        {
            try
            {
                // Calls sp_rename with single quotes doubled in both names. A result of -1 from
                // ExecuteNonQuery counts as success; anything else, including -2, returns 1.
                string strCmd = string.Format("EXEC SP_RENAME '{0}','{1}';", oldName.Replace("'", "''"), newName.Replace("'", "''"));

                if (ExecuteNonQuery(strCmd) != -1)
                    return 1;

            }
            catch (Exception e)
            {
                m_lastErrorMsg = "RenameTable: " + oldName + " Failed - " + e.Message;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Returns -1 when no table of this name is found or on error, 0 when all columns match,
        /// and 1 when the counts differ. Otherwise it returns the index i of the first differing
        /// row, mapped to columnList[i - 1] with row 0 taken as R_ID. The name lookup covers every
        /// schema of the current database.
        /// </summary>
        protected override int CompareWithExistingTable(DBTableAttr newTableAttr)
        {
            try
            {

                // check table name
                string strCmd = string.Format("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{0}'", newTableAttr.name.Replace("'", "''"));
                if (newTableAttr.name.Equals(ExecuteScalar(strCmd)))
                {
                    DataTable dt = new DataTable();

                    // The columns are declared as strings before the fill, and Convert.ToInt16
                    // reads character_maximum_length back as a number.
                    dt.Columns.Add("column_name", typeof(string));
                    dt.Columns.Add("data_type", typeof(string));
                    dt.Columns.Add("character_maximum_length", typeof(string));

                    strCmd = string.Format("select column_name,data_type,character_maximum_length from information_schema.columns where table_name = '{0}'", newTableAttr.name.Replace("'", "''"));
                    Fill(strCmd, ref dt);

                    // Check column count (total + R_ID)
                    if (newTableAttr.columnList.Count == dt.Rows.Count - 1)
                    {
                        for (int i = 1; i < dt.Rows.Count; i++)
                        {
                            if (dt.Rows[i]["column_name"].Equals(((DBColumn)(newTableAttr.columnList[i - 1])).name))
                            {
                                // varchar holds ASCII, Double and Float columns, and nvarchar
                                // holds the date types and Unicode; both must match strLen
                                // exactly. Example: Unicode with strLen 40 passes only against
                                // nvarchar with length 40.
                                if (dt.Rows[i]["data_type"].Equals("varchar"))
                                {
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).strLen != System.Convert.ToInt16(dt.Rows[i]["character_maximum_length"]))
                                        return i;
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "ASCII" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Double" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Float")
                                        continue;
                                    else
                                        return i;
                                }
                                else if (dt.Rows[i]["data_type"].Equals("nvarchar"))
                                {
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).strLen != System.Convert.ToInt16(dt.Rows[i]["character_maximum_length"]))
                                        return i;
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime_Sub" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime_String" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Unicode")
                                        continue;
                                    else
                                        return i;
                                }
                                else if (dt.Rows[i]["data_type"].Equals("smallint"))
                                {
                                    // smallint needs Int16, int needs UInt16 or Int32, and bigint
                                    // needs UInt32. A column of any other data_type passes once
                                    // its name matches.
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Int16")
                                        continue;
                                    else
                                        return i;
                                }
                                else if (dt.Rows[i]["data_type"].Equals("int"))
                                {
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "UInt16" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Int32")
                                        continue;
                                    else
                                        return i;
                                }
                                else if (dt.Rows[i]["data_type"].Equals("bigint"))
                                {
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "UInt32")
                                        continue;
                                    else
                                        return i;
                                }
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
            catch (Exception e)
            {
                m_lastErrorMsg = "CompareWithExistingTable: " + DelimitString(newTableAttr.name) + " Failed - " + e.Message;
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Wraps a name in square brackets, SQL Server's identifier quote.
        /// </summary>
        protected override string DelimitString(string str)
        {
            return string.Format("[{0}]", str);
        }

    }
}
