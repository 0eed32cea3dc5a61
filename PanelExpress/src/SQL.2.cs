/*
 * Implements the SQL Server form of the Database base class over a SqlConnection held in m_oConn.
 * It keeps the same call order as the MySQL form: Connect tests the login, IsCreated or Create
 * deal with the database in m_dbLoginInfo.dbName, Open opens the connection and selects that
 * database, and Close closes it. ExecuteNonQuery, ExecuteScalar and Fill run only when the
 * connection is already open; otherwise they return their failure value without a message.
 * IsTableCreated compares an existing table's column schema with a wanted DBTableAttr. For each
 * string column it asks INFORMATION_SCHEMA.COLUMNS whether the type is an n-prefixed one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlClient;

using ReportManager;				// 报表管理

namespace PanelExpress
{
    public class SQL : PanelExpress.Database
    {
        public override bool Open()
        {
            try
            {
                // Returns true whenever m_oConn exists, whether it was opened here or was already
                // open. Returns false when Connect has not run or when opening or selecting the
                // database throws.
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Closed)
                    {
                        m_oConn.Open();
                        // The connection string names no database, so the target one is selected
                        // after every open.
                        m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                    }
                    return true;
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        public override bool IsCreated()
        {
            try
            {
                // Opens the connection itself, so it must start closed. ExecuteScalar below runs
                // only on an open connection.
                m_oConn.Open();

                // SQL Server 2000
                string strCmd = string.Format("select * From master.dbo.sysdatabases where name='{0}'", (m_dbLoginInfo.dbName ?? string.Empty).Replace("'", "''"));
                // sysdatabases is read with single quotes in the name doubled. A non-null result
                // means a row with that name exists.
                if (ExecuteScalar(strCmd) != null)
                {
                    // The database is selected before closing.
                    m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                    m_oConn.Close();
                    return true;
                }

                m_oConn.Close();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        public override bool Create()
        {
            try
            {
                // The connection string names no database, so CREATE DATABASE runs in the login's
                // default one. Opening throws if the connection is already open, which ends in
                // false.
                m_oConn.Open();
                // Run directly, so a failure reaches the catch below and Create returns false.
                new SqlCommand("CREATE DATABASE " + DelimitString(m_dbLoginInfo.dbName), (SqlConnection)m_oConn).ExecuteNonQuery();
                // Reached only after CREATE DATABASE succeeded. The connection is left closed so
                // Open can later open it and select the new database.
                m_oConn.Close();
                return true;
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        // 断开数据库
        public override bool Close()
        {
            try
            {
                // A null or non-open connection counts as already closed, and Close returns true.
                if (m_oConn != null)
                {
                    if (m_oConn.State == ConnectionState.Open)
                    {
                        // Selects dbName again before closing.
                        m_oConn.ChangeDatabase(m_dbLoginInfo.dbName);
                        m_oConn.Close();
                    }
                }
                return true;
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        /// <summary>
        /// Returns the affected row count from SqlCommand.ExecuteNonQuery.
        /// </summary>
        protected override int ExecuteNonQuery(string strCmd)
        {
            try
            {
                // 数据库修改前一定要保证数据库是连接的
                if (m_oConn.State == ConnectionState.Open)
                {
                    SqlCommand myCmd = new SqlCommand(strCmd, (SqlConnection)m_oConn);
                    return myCmd.ExecuteNonQuery();
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            // Also reached when the connection was not open, without running the command. -2 marks
            // failure, apart from the -1 a DDL statement such as CREATE TABLE returns.
            return -2;
        }

        public override bool Fill(string strCmd, ref DataTable dt)
        {
            try
            {
                // A connection that is not open returns false without a message. An exception
                // returns false after showing one.
                if (m_oConn.State == ConnectionState.Open)
                {
                    // Each call replaces m_dbAdapter. Rows are added to the caller's dt, keeping
                    // any it already holds.
                    m_dbAdapter = new SqlDataAdapter(strCmd, (SqlConnection)m_oConn);
                    m_dbAdapter.Fill(dt);
                    return true;
                }
            }
            catch(Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        protected override object ExecuteScalar(string strCmd)
        {
            try
            {
                // Null here covers three cases: the connection is not open, there is no row, or an
                // exception was shown.
                if (m_oConn.State == ConnectionState.Open)
                {
                    SqlCommand myCmd = new SqlCommand(strCmd, (SqlConnection)m_oConn);
                    return myCmd.ExecuteScalar();
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return null;
        }   

        protected override bool Connect(string password)
        {   
            // connectionString
            string connectionString = string.Format("Data Source = {0};Uid= {1};Pwd = {2};Persist Security Info = True;",
                this.m_dbLoginInfo.dbPath, this.m_dbLoginInfo.userName, password);

            // m_oConn is replaced on every call, even if the test below fails. With Persist
            // Security Info = True, the password stays readable in the connection's
            // ConnectionString.
            m_oConn = new SqlConnection(connectionString);

            try
            {
                if (this.m_oConn != null)
                {
                    if (this.m_oConn.State == ConnectionState.Closed)
                    {
                        // Opening and closing at once only proves the credentials. The connection
                        // is left closed for IsCreated or Create.
                        this.m_oConn.Open();
                        this.m_oConn.Close();
                    }
                    return true;
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        /// <summary>
        /// Uses the same return codes as the MySQL form. 0 means all described columns match, -1
        /// means the table is missing or an error was shown, and a positive value is the DataTable
        /// index of the first difference. 1 also covers a column-count mismatch.
        /// </summary>
        protected override int IsTableCreated(DBTableAttr newTableAttr)
        {
            try
            {   
                // 检查table是否已经创建
                string commandString = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '" + (newTableAttr.name ?? string.Empty).Replace("'", "''") + "'";
                // string.Equals(object) is true only for a string with the same characters. A null
                // result, whether from a missing table or a closed connection, goes to -1. The
                // query reads INFORMATION_SCHEMA.TABLES of the current database for any schema.
                if (newTableAttr.name.Equals(this.ExecuteScalar(commandString)))
                {
                    // 提取table设置, 比较两个table是否相同，只要设置不同就要更改    
                    DataTable dt = new DataTable();
                    m_dbAdapter = new SqlDataAdapter("SELECT * FROM " + DelimitString(newTableAttr.name), (SqlConnection)m_oConn);
                    // FillSchema reads only column metadata, with no rows. The SELECT names the
                    // table without a schema, so it resolves in the database that Open selected.
                    m_dbAdapter.FillSchema(dt, SchemaType.Source);

                    // 提取的Table数据是得到每一条数据的详细属性而不是简单的数据，因为我们只比较数据不比较主键，故向后移动一位
                    if (newTableAttr.columnList.Count == (dt.Columns.Count - 1))
                    {
                        // Column 0 is not compared, so DataTable column i pairs with columnList[i
                        // - 1]. Example: 3 described columns need a 4-column table, and indexes 1
                        // to 3 are compared.
                        for (int i = 1; i < dt.Columns.Count; ++i)
                        {
                            // 列名相同
                            if (dt.Columns[i].ColumnName.Equals(((DBColumn)newTableAttr.columnList[i - 1]).name))
                            {
                                // 字符串类型
                                if (dt.Columns[i].DataType.Name.Equals("String"))
                                {
                                    // Costs one extra query per string column. An exception from
                                    // it ends in the catch below and -1.
                                    bool isUnicode = IsUnicodeColumn(newTableAttr.name, dt.Columns[i].ColumnName);
                                    // 检查字符串长度
                                    // 如果是ANSI编码(列类型不带n前缀)是Ascii（自动生成的类型名称都是ASCII）
                                    if (!isUnicode && ((DBColumn)newTableAttr.columnList[i - 1]).dataType == "ASCII")
                                    {
                                        // MaxLength在ANSI下为字节数
                                        if (((DBColumn)newTableAttr.columnList[i - 1]).strLen == dt.Columns[i].MaxLength)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            return i;
                                        }
                                    }
                                    // UniCode编码,要注意下，UniCode是占内存两倍大小，MaxLength实际是UniCode下的字符数而不是实际内存大小
                                    else if (isUnicode && ((DBColumn)newTableAttr.columnList[i - 1]).dataType == "Unicode")
                                    {
                                        if (((DBColumn)newTableAttr.columnList[i - 1]).strLen == dt.Columns[i].MaxLength)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            return i;
                                        }
                                    }
                                }
                                // 判断时间相同
                                else if (dt.Columns[i].DataType.Name.Equals("DateTime"))
                                {   
                                    // Both DateTime and DateTime_Sub are accepted for a DateTime
                                    // column.
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).dataType == "DateTime" || ((DBColumn)newTableAttr.columnList[i - 1]).dataType == "DateTime_Sub")
                                    {
                                        continue;
                                    }
                                    else
                                    {   
                                        return i;
                                    }
                                }
                                // 其他类型只比较类型名称
                                else if (dt.Columns[i].DataType.Name.Equals(((DBColumn)newTableAttr.columnList[i - 1]).dataType))
                                {
                                    continue;
                                }

                                // There is no Single case here. A column that maps to Double
                                // passes only through the plain type-name comparison above.
                                return i;
                            }

                            // A column name that differs stops the scan at this index.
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
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return -1;
        }

        /// <summary>
        /// Runs a parameterised query on the open connection. It returns true for types that start
        /// with n or N, such as nchar and nvarchar. It returns false when no row is found, and
        /// exceptions pass to the caller.
        /// </summary>
        private bool IsUnicodeColumn(string tableName, string columnName)
        {
            SqlCommand cmd = new SqlCommand("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND COLUMN_NAME = @column", (SqlConnection)m_oConn);
            cmd.Parameters.AddWithValue("@table", tableName);
            cmd.Parameters.AddWithValue("@column", columnName);
            object dataType = cmd.ExecuteScalar();
            return dataType != null && dataType.ToString().StartsWith("n", StringComparison.OrdinalIgnoreCase);
        }

        protected override String DelimitString(string str)
        {
			// Example: "a]b" becomes [a]]b] and "my table" becomes [my table]. A null input is
			// treated as an empty string.
			return string.Format("[{0}]", (str ?? string.Empty).Replace("]", "]]"));
        }
    }
}
