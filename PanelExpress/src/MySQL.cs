/*
 * Implements the MySQL back end of Database, with a MySqlConnection held in the shared m_oConn.
 * Connect builds a connection string that starts in information_schema and only opens and closes
 * it to test the credentials. Open then switches to dbName, and Close switches back to
 * information_schema before closing. IsCreated and Create open and close the connection
 * themselves, while inserts, queries and schema comparisons expect it to be open. BatchInsert
 * groups rows into multi-row INSERT statements, and failures are reported through m_lastErrorMsg
 * and return codes.
 */
using System;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;

namespace PanelExpress
{
    public class MySQL : Database
    {
        /// <summary>
        /// ChangeDatabase runs only when this call opens the connection; an already open connection
        /// stays on whatever database it is using.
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
        /// Opens the connection, which Connect pointed at information_schema, and creates dbName
        /// with utf8 as its default character set and utf8_general_ci as its collation.
        /// </summary>
        public override bool Create()
        {
            try
            {

                m_oConn.Open();
                new MySqlCommand(string.Format("CREATE DATABASE {0} DEFAULT CHARACTER SET utf8 COLLATE utf8_general_ci;", DelimitString(m_dbLoginInfo.dbName)), (MySqlConnection)m_oConn).ExecuteNonQuery();
                m_oConn.Close();
                return true;
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Create Failed - " + e.Message;
            }

            return false;
        }

        public override bool Close()
        {
            try
            {
                if (m_oConn != null && m_oConn.State == ConnectionState.Open)
                {
                    // Change database to default (information_schema) or it might hit the MySQL lock table count
                    m_oConn.ChangeDatabase("information_schema");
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
        /// Each dt row is one PEDB_SEPARATOR-joined string in column 0, turned into a comma list of
        /// literals. Returns 0 on success, -1 for no rows, -2 for no table or columns, and -3 for a
        /// field count mismatch in the first row or a failed statement.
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

            if (((String)dt.Rows[0][0]).Split(PEDB_SEPARATOR).Length != columns.Count) return -3;

            try
            {
                int remainRowNum = dt.Rows.Count;
                // Rows go out in chunks of at most 2000 per INSERT. Example: 4500 rows give
                // statements of 2000, 2000 and 500 rows, with dtRowIdx carrying on between chunks.
                // No transaction is opened here.
                int execRowNum = 2000;
                int dtRowIdx = 0;
                String strCol = "";

                for (int i = 0; i < columns.Count; i++)
                {
                    var column = (DBColumn)columns[i];
                    strCol += column.name;

                    if (i != columns.Count - 1)
                        strCol += ",";
                }

                while (remainRowNum > 0)
                {
                    int rowNum = 0;
                    if (remainRowNum > execRowNum)
                        rowNum = execRowNum;
                    else
                        rowNum = remainRowNum;

                    // The capacity is an estimate from the first row's length; the builder grows
                    // if later rows are longer.
                    System.Text.StringBuilder strCmd = new System.Text.StringBuilder(rowNum * dt.Rows[0][0].ToString().Length);
                    strCmd.Append("INSERT INTO " + dt.TableName + " (" + strCol + ") VALUES ");

                    for (int i = 0; i < rowNum; i++)
                    {
                        string strData = ((String)dt.Rows[dtRowIdx][0]).Replace(PEDB_SEPARATOR, ',');
                        strCmd.Append("(" + strData + ")");

                        if (i != rowNum - 1)
                            strCmd.Append(',');

                        dtRowIdx++;
                    }

                    // ExecuteNonQuery has already written the error message when it returns -2.
                    if (ExecuteNonQuery(strCmd.ToString()) < 0)
                        return -3;
                    remainRowNum -= rowNum;
                }
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "Insert Failed - " + e.Message;
                return -3;
            }
            return 0;
        }

        protected override int ExecuteNonQuery(String strCmd)
        {
            try
            {
                return new MySqlCommand(strCmd, (MySqlConnection)m_oConn).ExecuteNonQuery();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteNonQuery: " + strCmd + " Failed - " + e.Message;
            }

            // -2 as in Access: -1 is what SQL Server reports for a successful CREATE TABLE (Database.CreateTable).
            return -2;
        }

        /// <summary>
        /// Rows are appended to the caller's dt, and m_dbAdapter keeps the adapter.
        /// </summary>
        public override bool Fill(String strCmd, ref DataTable dt)
        {
            try
            {
                m_dbAdapter = new MySqlDataAdapter(strCmd, (MySqlConnection)m_oConn);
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
        /// Null means either a failure or a query that returned no row.
        /// </summary>
        protected override object ExecuteScalar(String strCmd)
        {
            try
            {
                return new MySqlCommand(strCmd, (MySqlConnection)m_oConn).ExecuteScalar();
            }
            catch (Exception e)
            {
                m_lastErrorMsg = "ExecuteScalar: " + strCmd + " Failed - " + e.Message;
            }
            
            return null;
        }

        protected override bool Connect(string password)
        {
            // dbPath is used as the server name, and the password goes into the connection string
            // as given.
            string connectionString = string.Format("Server = {0};Database = information_schema;Uid = {1};Pwd = {2};charset = utf8;", m_dbLoginInfo.dbPath, m_dbLoginInfo.userName, password);
            
            // Default connect to information_schema when PanelExpress is first time connect.
            // If somebody has create data table in information_schema, then MySQL hit the table count lock.
            // We must close the current dataset after finish, and change to information_schema.
            m_oConn = new MySqlConnection(connectionString);
            try
            {
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                    {
                        m_oConn.Open();         // Open database and close
                        m_oConn.Close();
                    }
                    // True leaves m_oConn built but closed, so Open must follow before any query.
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
        /// Returns true only when a schema named dbName exists; the name is escaped with
        /// MySqlHelper.EscapeString before it goes into the query. On a hit, ChangeDatabase runs
        /// before closing, so a database that exists but cannot be selected reaches the catch and
        /// gives false.
        /// </summary>
        public override bool IsCreated()
        {
            try
            {
                // Open database first, or ExecuteScalar will fail (error : database not open)
                m_oConn.Open();

                // query if db name exist
                if (ExecuteScalar(string.Format("SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA where SCHEMA_NAME= '{0}'", MySqlHelper.EscapeString(m_dbLoginInfo.dbName))) != null)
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

        protected override int RenameTable(string oldName, string newName)
        {
            try
            {
                // Success requires ExecuteNonQuery to report 0 rows. A -2 error or any other count
                // gives 1.
                string strCmd = string.Format("ALTER TABLE {0} RENAME {1};", oldName, newName);

                if (ExecuteNonQuery(strCmd) != 0)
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
        /// Returns -1 when the table is missing from dbName or on error, 0 when all columns match,
        /// and 1 when the counts differ. Otherwise it returns the index i of the first differing
        /// row of information_schema.columns, which maps to columnList[i - 1] because the first row
        /// is taken as R_ID.
        /// </summary>
        protected override int CompareWithExistingTable(DBTableAttr newTableAttr)
        {
            try
            {

                // check table name
                string strCmd = string.Format("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = '{0}' AND TABLE_NAME = '{1}'", MySqlHelper.EscapeString(m_dbLoginInfo.dbName), MySqlHelper.EscapeString(newTableAttr.name));
                // ExecuteScalar returns the table name when the table exists and null otherwise.
                // Equals with null is false, so a missing table falls through to -1.
                if (newTableAttr.name.Equals(ExecuteScalar(strCmd)))
                {
                    DataTable dt = new DataTable();

                    strCmd = string.Format("select column_name,data_type,character_maximum_length from information_schema.columns where table_schema = '{0}'and table_name = '{1}'", MySqlHelper.EscapeString(m_dbLoginInfo.dbName), MySqlHelper.EscapeString(newTableAttr.name));
                    // If Fill fails, dt stays without rows, so Rows.Count - 1 is -1 and the count
                    // test returns 1.
                    Fill(strCmd, ref dt);
                    
                    // Check column count (total + R_ID)
                    if (newTableAttr.columnList.Count == dt.Rows.Count - 1)
                    {
                        for (int i = 1; i < dt.Rows.Count; i++)
                        {
                            if (dt.Rows[i]["column_name"].Equals(((DBColumn)(newTableAttr.columnList[i-1])).name))
                            {
                                // varchar columns must match strLen exactly and be declared as a
                                // text, floating-point or date type. Example: a column declared
                                // ASCII with strLen 32 passes only against varchar with
                                // character_maximum_length 32.
                                if (dt.Rows[i]["data_type"].Equals("varchar"))
                                {
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).strLen != System.Convert.ToInt16(dt.Rows[i]["character_maximum_length"]))
                                        return i;
                                    if (((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "ASCII" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Double" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Float" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime_Sub" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "DateTime_String" ||
                                        ((DBColumn)(newTableAttr.columnList[i - 1])).dataType.ToString() == "Unicode")
                                        continue;
                                    else
                                        return i;
                                }
                                else if (dt.Rows[i]["data_type"].Equals("smallint"))
                                {
                                    // smallint takes Int16, int takes UInt16 or Int32, and bigint
                                    // takes UInt32. Any other data_type passes on a name match
                                    // alone.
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
        /// Wraps a name in backticks, MySQL's identifier quote.
        /// </summary>
        protected override string DelimitString(string str)
        {
            return string.Format("`{0}`", str);
        }

    }
}
