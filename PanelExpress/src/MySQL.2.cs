/*
 * Implements the MySQL form of the Database base class over a MySqlConnection held in m_oConn.
 * Connect builds the connection against information_schema and only tests the login by opening and
 * closing it. IsCreated and Create check for, or make, the schema named in m_dbLoginInfo.dbName.
 * Open then opens the connection and switches to that schema, and Close switches back to
 * information_schema before closing. The query helpers run commands on the connection in whatever
 * state it is in. Each method that talks to the server catches exceptions, shows them in a message
 * box and reports failure through its return value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;
using MySql.Data;
using MySql.Data.MySqlClient;

using ReportManager;				// 报表管理

namespace PanelExpress
{
    public class MySQL : PanelExpress.Database
    {   
        /// <summary>
        /// Returns true whenever m_oConn exists, whether it was just opened here or was already
        /// open. Returns false when Connect has not set m_oConn or when opening or switching
        /// throws.
        /// </summary>
        public override bool Open()
        {
            try
            {
                if (this.m_oConn != null)
                {
                    // Only a closed connection is opened and switched. One that is already open
                    // keeps whatever database it is on.
                    if (this.m_oConn.State == ConnectionState.Closed)
                    {
                        this.m_oConn.Open();
                        // The connection string names information_schema, so the working schema
                        // has to be selected after every open.
                        this.m_oConn.ChangeDatabase(this.m_dbLoginInfo.dbName);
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

        public override bool Create()
        {
            try
            {
                // Opening throws if the connection is already open. Create therefore expects
                // Connect, IsCreated or Close to have left it closed; otherwise the error is shown
                // and Create returns false.
                this.m_oConn.Open();
                // Delimiting lets names with spaces or reserved words through.
                // Run directly, so a failure reaches the catch below and Create returns false.
                new MySqlCommand("CREATE DATABASE " + this.DelimitString(this.m_dbLoginInfo.dbName) + " DEFAULT CHARACTER SET utf8 COLLATE utf8_general_ci;", (MySqlConnection)this.m_oConn).ExecuteNonQuery();
                // Leaves the connection closed, so Open can later open it and select the new
                // schema.
                this.m_oConn.Close();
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
                if (this.m_oConn != null && this.m_oConn.State == ConnectionState.Open)
                {
                    // Leaves the session on information_schema, the database named in the
                    // connection string, before closing.
                    this.m_oConn.ChangeDatabase("information_schema");
                    this.m_oConn.Close();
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
        /// Errors are shown in a message box and reported as -2 (apart from the -1 a DDL statement may
        /// return), never thrown.
        /// </summary>
        protected override int ExecuteNonQuery(string strCmd)
        {
            try
            {
                // m_oConn is used as it is, neither opened nor checked. On a closed connection
                // MySqlCommand throws, which ends in the message box and -2, so callers run Open
                // first.
                MySqlCommand myCmd = new MySqlCommand(strCmd, (MySqlConnection)this.m_oConn);
                return myCmd.ExecuteNonQuery();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return -2;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row. Null is also
        /// returned after an error has been shown, so IsCreated and IsTableCreated treat both cases
        /// as not found.
        /// </summary>
        protected override object ExecuteScalar(string strCmd)
        {
            try
            {
                MySqlCommand myCmd = new MySqlCommand(strCmd, (MySqlConnection)this.m_oConn);
                return myCmd.ExecuteScalar();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return null;
        }   

        public override bool Fill(string strCmd, ref DataTable dt)
        {
            try
            {
                // Each call replaces m_dbAdapter. DataAdapter.Fill opens and closes a closed
                // connection by itself and adds the rows to the caller's dt, keeping any rows it
                // already holds.
                this.m_dbAdapter = new MySqlDataAdapter(strCmd, (MySqlConnection)this.m_oConn);
                m_dbAdapter.Fill(dt);
                return true;
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        /// <summary>
        /// Every MySQL server has information_schema, so this login test does not depend on the
        /// target schema existing yet. The utf8 charset matches the one Create gives new schemas.
        /// </summary>
        protected override bool Connect(string password)
        {
            /// connectionString
            string connectionString = string.Format("Server = {0};Database = information_schema;Uid = {1};Pwd = {2};charset = utf8;",
                                                    this.m_dbLoginInfo.dbPath, this.m_dbLoginInfo.userName, password);

            // m_oConn is replaced on every call, even when the test below fails, so later calls
            // use these settings.
            this.m_oConn = new MySqlConnection(connectionString);

            try
            {
                if (this.m_oConn != null)
                {
                    if (this.m_oConn.State == ConnectionState.Closed)
                    {
                        // Opening and closing at once only proves the credentials. The connection
                        // is left closed, ready for IsCreated or Create.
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

        public override bool IsCreated()
        {
            try
            {
                // Opens the connection itself, so it must start closed. On entry it is on
                // information_schema, which the SCHEMATA query reads.
                this.m_oConn.Open();
                // The name is escaped with MySqlHelper.EscapeString, and a null name becomes an
                // empty string. Any returned row counts as found.
                if (this.ExecuteScalar(string.Format("SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA where SCHEMA_NAME= '{0}'", MySqlHelper.EscapeString(this.m_dbLoginInfo.dbName ?? string.Empty))) != null)
                {
                    this.m_oConn.ChangeDatabase(this.m_dbLoginInfo.dbName);
                    this.m_oConn.Close();
                    return true;
                }
                // The connection is closed on both paths, so the next Open or Create starts from a
                // closed connection.
                this.m_oConn.Close();
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when every described column matches, and -1 when the table is missing or an
        /// error was shown. A positive value is the DataTable index of the first column that
        /// differs. It returns 1 both when the column counts differ and when the first described
        /// column differs.
        /// </summary>
        protected override int IsTableCreated(DBTableAttr newTableAttr)
        {   
            try
            {   
                // 检查table是否已经创建
                string commandString = string.Format("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA ='{0}' AND TABLE_NAME ='{1}'",
                                                     MySqlHelper.EscapeString(this.m_dbLoginInfo.dbName ?? string.Empty), MySqlHelper.EscapeString(newTableAttr.name ?? string.Empty));
                // This query is limited by TABLE_SCHEMA, but the SELECT below names the table
                // without a schema. That SELECT therefore relies on Open having selected
                // m_dbLoginInfo.dbName on an open connection.
                object cmdRste = this.ExecuteScalar(commandString);
                
                // The name must match exactly, with case-sensitive ordinal comparison. Otherwise
                // control falls through to -1.
                if (cmdRste != null && newTableAttr.name.Equals(cmdRste.ToString()))
                {   
                    // 提取table设置, 比较两个table是否相同，只要设置不同就要更改    
                    DataTable dt = new DataTable();
                    // FillSchema reads only column metadata such as DataType and MaxLength, and no
                    // rows.
                    this.m_dbAdapter = new MySqlDataAdapter("SELECT * FROM " + this.DelimitString(newTableAttr.name), (MySqlConnection)this.m_oConn);
                    this.m_dbAdapter.FillSchema(dt, SchemaType.Source);

                    // 提取的Table数据是得到每一条数据的详细属性而不是简单的数据，因为我们只比较数据不比较主键，故向后移动一位
                    if (newTableAttr.columnList.Count == (dt.Columns.Count - 1))
                    {
                        // Column 0 is not compared. DataTable column i pairs with columnList[i -
                        // 1]. Example: a columnList of 3 entries needs a 4-column table, and
                        // columns 1 to 3 are compared.
                        for (int i = 1; i < dt.Columns.Count; ++i)
                        {
                            // 列名相同
                            if (dt.Columns[i].ColumnName.Equals(((DBColumn)newTableAttr.columnList[i - 1]).name))
                            {
                                // 字符串类型
                                if (dt.Columns[i].DataType.Name.Equals("String"))
                                {
                                    // 检查字符串长度
                                    // 如果是ANSI编码(IsAnsiClass为真)是Ascii（自动生成的类型名称都是ASCII）
                                    if (dt.Columns[i].DataType.IsAnsiClass && ((DBColumn)newTableAttr.columnList[i - 1]).dataType == "ASCII")
                                    {
                                        // MaxLength在ANSI下为字节数
                                        if (((DBColumn)newTableAttr.columnList[i - 1]).strLen == dt.Columns[i].MaxLength)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            // A length mismatch returns this column's DataTable
                                            // index, which is one more than its columnList index.
                                            return i;
                                        }
                                    }
                                    // UniCode编码,要注意下，UniCode是占内存两倍大小，MaxLength实际是UniCode下的字符数而不是实际内存大小
                                    else if (!dt.Columns[i].DataType.IsAnsiClass && ((DBColumn)newTableAttr.columnList[i - 1]).dataType == "Unicode")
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
                                // 判断浮点类型相同
                                else if (dt.Columns[i].DataType.Name.Equals("Single"))
                                {
                                    // A Single column is accepted only when the wanted type is
                                    // Double.
                                    if (((DBColumn)newTableAttr.columnList[i - 1]).dataType.Equals("Double"))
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

                                // Reached when a String column pairs with neither ASCII nor
                                // Unicode in the way tested above, or when a type name differs.
                                return i;
                            }

                            // A column name that differs also stops the scan at i.
                            return i;
                        }
                        return 0;
                    }
                    else
                    {
                        // The column counts differ.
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
        /// Example: "a`b" becomes `a``b` and "my table" becomes `my table`. A null input is treated
        /// as an empty string.
        /// </summary>
        protected override String DelimitString(string str)
        {
            return string.Format("`{0}`", (str ?? string.Empty).Replace("`", "``"));
        }
    }
}
