/*
 * Defines the backend-neutral half of a database layer for the Access, MySQL, SQL and Oracle
 * DBType values, with each backend subclass supplying the connect, execute, fill, rename, compare
 * and batch-insert steps. IsConnected must run first, because every later branch reads the dbType
 * in m_dbLoginInfo. CreateTable then decodes a column layout from unmanaged memory, builds and
 * runs the backend's CREATE TABLE, and caches the resulting DBTableAttr in m_tableAttrList under a
 * 1-based index. WriteRecord and WriteDataItem turn caller buffers (separator-delimited UTF-16
 * text, or packed binary records) into a one-column DataTable for BatchInsert. GetRecPtr and
 * GetAlRecPtr turn filled rows back into those buffer layouts, and each outcome is logged through
 * Profile.SetValue.
 */
#define LOG_ON
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Resources;
using MySql.Data.MySqlClient;

namespace PanelExpress
{
	/// <summary>
	///  The database.
	/// </summary>
	public abstract class Database
	{
		#region Private data

		/// <summary>
		/// The attributes array that contain the attribute of current set of tables.
		/// </summary>
		public ArrayList m_tableAttrList = new ArrayList();
		/// <summary>
		/// The login info of the database.
		/// </summary>
		public DBLoginInfo m_dbLoginInfo;
		
		/// <summary>
		/// The last error message.
		/// </summary>
		public string m_lastErrorMsg = "";
		/// <summary>
		///  The database command line.
		/// </summary>
		public string[] DB_Command = { "CREATE TABLE {0} ({1})",	// Create new database.
										 "INSERT INTO {0} ({1}) VALUES ({2})",	// Write new record to database.										 
										 "DELETE FROM {0}",	// Delete all record in the table.
										 "TRUNCATE TABLE {0}",	// Delete all record in the table.
										 "ALTER TABLE {0} ALTER COLUMN [Index] COUNTER (1, 1)",
										 "CREATE TABLE {0} (AUTOINDEX NUMBER(11),{1}) TABLESPACE SYSTEM",
										 "DROP TABLE {0}",
										 "CREATE SEQUENCE {0}_I START WITH 1 INCREMENT BY 1 MINVALUE 1 NOMAXVALUE",
										 "DROP SEQUENCE {0}_I",
										 "CREATE OR REPLACE TRIGGER {0} BEFORE INSERT ON {0} FOR EACH ROW BEGIN SELECT {0}_I.nextval INTO:new.AUTOINDEX FROM SYS.DUAL; END;",
										 "DROP TRIGGER {0}"
									 };
		/// <summary>
		///  The alarm history table.
		/// </summary>
		public const int TBL_ALARM_HISTORY = 0;
		/// <summary>
		///  The OP. Log table.
		/// </summary>
		private const int TBL_OP_LOGGING = 1;
		/// <summary>
		///  The datalogger table.
		/// </summary>
		private const int TBL_DATALOGGER = 2;
		/// <summary>
		///  The ABS. recipe block table.
		/// </summary>
		public const int TBL_RECIPE_BLOCK = 3;
		/// <summary>
		///  The alarm count table.
		/// </summary>
		private const int TBL_ALARM_COUNT = 4;

		/// <summary>
		///  The number of database commands.
		/// </summary>
		public const int DB_TOTAL_CMD = 11;
		/// <summary>
		///  The create table command.
		/// </summary>
		public const int DB_CREATE_TABLE = 0;
		/// <summary>
		///  The write record command.
		/// </summary>
		public const int DB_WRITE_RECORD = 1;
		/// <summary>
		///  The delete record command.
		/// </summary>
		public const int DB_DELETE_RECORD = 2;
		/// <summary>
		///  The truncate table command.
		/// </summary>
		public const int DB_TRUNCATE_TABLE = 3;
		/// <summary>
		///  The alter table command.
		/// </summary>
		public const int DB_ALTER_TABLE = 4;
		/// <summary>
		/// Oracle-only indices into DB_Command. 5 creates the table with an AUTOINDEX column, 7
		/// creates the sequence named table_I, and 9 creates a trigger that fills AUTOINDEX from
		/// that sequence on each insert; 6, 8 and 10 drop them. Together with 0–4 these make the 11
		/// entries counted by DB_TOTAL_CMD.
		/// </summary>
		public const int DB_CREATE_TABLE_ORACLE = 5;
		public const int DB_DROP_TABLE_ORACLE = 6;
		public const int DB_CREATE_SEQUENCE = 7;
		public const int DB_DROP_SEQUENCE = 8;
		public const int DB_CREATE_TRIGGER = 9;
		public const int DB_DROP_TRIGGER = 10;

		/// <summary>
		/// Unit-separator character that splits fields inside one record. It is used in the
		/// incoming text parsed by WriteRecord, in every row handed to BatchInsert, and in the text
		/// lines written by GetAlRecPtr.
		/// </summary>
		protected const char PEDB_SEPARATOR = '\u001F';

		/// <summary>
		/// Protected so a derived class can hold its own provider's connection and adapter as the
		/// common DbConnection and DbDataAdapter base types.
		/// </summary>
		protected DbConnection m_oConn;
		protected DbDataAdapter m_dbAdapter;

		// Resource container.
		protected ResourceManager m_resource;

		#endregion

		#region Construction

		/// <summary>
		///  The constructor.
		/// </summary>
		public Database()
		{
			// Strings are looked up in MainForm's resources; CreateTable reads IDS_TAB_CHANGE and
			// IDS_RENAMETAB_ERROR from here with PEVistaStyleForm.s_resourceCulture.
			m_resource = new ResourceManager(typeof(MainForm));
		}

		#endregion

		#region The clild class must implement its own:

		/// <summary>
		///  This method connects the database server.
		/// </summary>
		/// <param name="password">The password to connect the database.</param>
		/// <returns>True if success, otherwises false.</returns>
		protected abstract bool Connect(String password);

		/// <summary>
		///  This method compares the table's layout with the table of that name in the database.
		/// </summary>
		/// <param name="newTableAttr">The attribute of the database.</param>
		/// <returns>0 if the table exists with these columns, a positive number (the first column that
		/// differs, 1 for another column count) if it exists with others, -1 if there is none.</returns>
		protected abstract int CompareWithExistingTable(DBTableAttr newTableAttr);
		/// <summary>
		///  This method renames the table exist in the database.
		/// </summary>
		/// <param name="oldName">The old name of the database table.</param>
		/// <param name="newName">The new name of the database table.</param>
		/// <returns>0 if success, otherwise not 0.</returns>
		protected abstract int RenameTable(String oldName, String newName);

		/// <summary>
		///  This method delimits the string.
		/// </summary>
		/// <param name="str">The string to delimit.</param>
		/// <returns>The delimited string.</returns>
		protected abstract String DelimitString(String str);
		#endregion

		/// <summary>
		///  This method allows to opens the database.
		/// </summary>
		/// <returns>True if success, otherwises false.</returns>
		public abstract bool Open();
		/// <summary>
		///  This method checks whether the table is created or not.
		/// </summary>
		/// <returns>True if already created, otherwises false.</returns>
		public abstract bool IsCreated();
		/// <summary>
		///  This method creates the necessary tables for PDP.
		/// </summary>
		/// <returns>True if success, otherwises false.</returns>
		public abstract bool Create();

		// Write a group of records to a table in one action.
		public abstract int BatchInsert(DataTable dataTable, ArrayList columns, int batchSize);

		/// <summary>
		///  This method allows the user to close the database.
		/// </summary>
		/// <returns>True if success, otherwises false.</returns>
		public abstract bool Close();
		/// <summary>
		///  The execute statement.
		/// </summary>
		/// <param name="strCmd">The SQL statement.</param>
		/// <returns>The updated row.</returns>
		protected abstract int ExecuteNonQuery(String strCmd);
		/// <summary>
		/// CreateTable and DeleteRecord treat a null result from this as meaning that the queried
		/// Oracle sequence does not exist.
		/// </summary>
		protected abstract Object ExecuteScalar(String strCmd);
		/// <summary>
		///  This method fills the data to output only (Dataset).
		/// </summary>
		/// <param name="strCmd">The command line to retrieve the data.</param>
		/// <param name="dt">THe output data.</param>
		/// <returns>True if success, otherwises false.</returns>
		public abstract bool Fill(String strCmd, ref DataTable dt);

		/// <summary>
		///  This method checks that the database is connected or not.
		/// </summary>
		/// <param name="dbLoginInfo">The login information of the database.</param>
		/// <param name="password">The password of the database.</param>
		/// <returns>True if connected, otherwises false.</returns>
		public bool IsConnected(DBLoginInfo dbLoginInfo, String password)
		{
			// Stored before Connect runs, so the login info is in place for the connection and for
			// every dbType branch in this class.
			m_dbLoginInfo = dbLoginInfo;
			return Connect(password);
		}

		/// <summary>
		///  This method checks the current attribute to see whether it's exist or not.
		/// </summary>
		/// <param name="newTableAttr">The attribute of the database.</param>
		/// <returns>0 if not exist, otherwise not 0.</returns>
		public int IsTableAttrExist(DBTableAttr newTableAttr)
		{
			DBTableAttr tableAttr;
			// Linear search of the cache: a hit needs an equal table name and column lists that
			// compare equal element by element under DBColumn's equality.
			for (int i = 0; i < m_tableAttrList.Count; i++)
			{
				tableAttr = (DBTableAttr)m_tableAttrList[i];
				if (newTableAttr.name.Equals(tableAttr.name) && System.Linq.Enumerable.SequenceEqual(newTableAttr.columnList.ToArray(), tableAttr.columnList.ToArray()))
				{
					// Returns i + 1 so that 0 can mean "not found". A match in slot 0 yields 1,
					// the same value CreateTable returned as Count when it added that entry.
					return i + 1;
				}
			}
			return 0;
		}

		/// <summary>
		///  This method creates the necessary tables for PDP.
		/// </summary>
		/// <param name="type">The type of the database to be created.</param>
		/// <param name="name">The name of the database.</param>
		/// <param name="attr">The attribute of the database.</param>
		/// <param name="msg">The messages.</param>
		/// <returns>The index of the table attribute if success, otherwise a negative number.</returns>
		public int CreateTable(int type, String name, IntPtr attr, String msg)
		{
			// Buffer layout read here: one int column count, then for each column an int data
			// type, an int string length, an int name length in characters, and that many UTF-16
			// characters. For example, a column named "Temp" occupies 12 + 8 bytes, so the next
			// column starts 20 bytes further on.
			DBTableAttr tableAttr = new DBTableAttr();
			tableAttr.type = type;
			tableAttr.name = name;
			DBColumn column;
			int count = Marshal.ReadInt32(attr);
			int nameLen = 0;
			String szName = String.Empty;
			// Reading starts just past the leading column-count int.
			int offset = SIZE_OF_INT;
			String strCreate = String.Empty;
			int dataType = 0;
			for (int i = 0; i < count; i++)
			{
				column = new DBColumn();
				// Data Type
				dataType = Marshal.ReadInt32(attr, offset);
				offset += SIZE_OF_INT;
				// String length
				column.strLen = Marshal.ReadInt32(attr, offset);
				// Access text columns are capped at 255 characters here, before the length is used
				// for the column definition and the record size.
				if (m_dbLoginInfo.dbType == (int)DBType.Access && column.strLen > 255)
				{
					// Access can't store string > 255
					column.strLen = 255;
				}
				offset += SIZE_OF_INT;
				// Length of name
				nameLen = Marshal.ReadInt32(attr, offset);
				offset += SIZE_OF_INT;
				// Name
				szName = Marshal.PtrToStringUni(IntPtr.Add(attr, offset), nameLen);
				// Names are UTF-16, so each character takes two bytes; nameLen 4 advances the
				// offset by 8.
				offset += nameLen * 2;
				// Each kept type sets three things: the type string that later drives
				// WriteDataItem and GetRecPtr, the SQL column type for the current backend, and
				// how many bytes the column takes in a packed record (recordLength). Types in the
				// first group produce no column; continue skips both the comma step and the add to
				// columnList.
				switch (dataType)
				{
					case (int)tagDbSchemaType.wBit:
					case (int)tagDbSchemaType.wUnsignedBit:
					case (int)tagDbSchemaType.wDIO:
					case (int)tagDbSchemaType.wUnsignedDIO:
					case (int)tagDbSchemaType.wLongDoubleBit:
					case (int)tagDbSchemaType.wWord:
					case (int)tagDbSchemaType.wUnsignedWord:
					case (int)tagDbSchemaType.wLongWord:
					case (int)tagDbSchemaType.wUnsignedLongWord:
					case (int)tagDbSchemaType.wDword:
					case (int)tagDbSchemaType.wDwordBitArray:
					case (int)tagDbSchemaType.wSignedBit:
						continue;

					//Int16
					case (int)tagDbSchemaType.wSignedWord:					
						// Signed 16-bit values take 2 record bytes and a SmallInt column.
						column.dataType = "Int16";
						column.name = szName;
						tableAttr.recordLength += SIZE_OF_INT16;
						tableAttr.columnsName += DelimitString(column.name);
						strCreate += String.Format("{0} SmallInt", DelimitString(column.name));
						break;
					//UInt16
					case (int)tagDbSchemaType.wSignedDwordBitArray:
					case (int)tagDbSchemaType.wDwordAsWordConvert:
					case (int)tagDbSchemaType.wSlotIndexAccessBit:
					case (int)tagDbSchemaType.wSlotIndexAccessWord:
						// Unsigned 16-bit values take 2 record bytes but use an Int column, so
						// values up to 65535 fit.
						column.dataType = "UInt16";
						column.name = szName;
						tableAttr.recordLength += SIZE_OF_INT16;
						tableAttr.columnsName += DelimitString(column.name);
						strCreate += String.Format("{0} Int", DelimitString(column.name));
						break;
					//Int32
					case (int)tagDbSchemaType.wSignedLongWord:
						// Signed 32-bit values take SIZE_OF_INT bytes and an Int column.
						column.dataType = "Int32";
						column.name = szName;
						tableAttr.recordLength += SIZE_OF_INT;
						tableAttr.columnsName += DelimitString(column.name);
						strCreate += String.Format("{0} Int", DelimitString(column.name));
						break;
					//UInt32
					case (int)tagDbSchemaType.wSignedDIO:
					case (int)tagDbSchemaType.wSignedDword:
					case (int)tagDbSchemaType.wBcdDwordAsDword:
					case (int)tagDbSchemaType.wSlotIndexAccess:
						// Unsigned 32-bit values use NUMBER(20,0) on Oracle, VarChar(10) on Access
						// (ten digits hold 4294967295) and BigInt elsewhere. The Oracle branches
						// here and below format the name without DelimitString.
						column.dataType = "UInt32";
						column.name = szName;
						tableAttr.recordLength += SIZE_OF_INT;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} NUMBER(20,0)", column.name);
						}
						else if (m_dbLoginInfo.dbType == (int)DBType.Access)
						{
							strCreate += String.Format("{0} VarChar(10)", DelimitString(column.name));
							column.strLen = 10;
						}
						else
						{
							strCreate += String.Format("{0} BigInt", DelimitString(column.name));
						}
						break;
						
					//Float
					case (int)tagDbSchemaType.wFloat:
						// Stored as 20-character text. The record length grows by SIZE_OF_INT16,
						// the same step WriteDataItem and GetRecPtr take for "Float".
						tableAttr.recordLength += SIZE_OF_INT16;
						column.dataType = "Float";
						column.name = szName;
						column.strLen = 20;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} VARCHAR2(20)", column.name);
						}
						else
						{
							strCreate += String.Format("{0} VarChar(20)", DelimitString(column.name));
						}
						break;
					//Double
					case (int)tagDbSchemaType.wDouble:
						// Also stored as 20-character text; the record length grows by
						// SIZE_OF_INT, matching the step used for "Double" when records are read
						// and written.
						tableAttr.recordLength += SIZE_OF_INT;
						column.dataType = "Double";
						column.name = szName;
						column.strLen = 20;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} VARCHAR2(20)", column.name);
						}
						else
						{
							strCreate += String.Format("{0} VarChar(20)", DelimitString(column.name));
						}
						break;
					//ASC 2
					case (int)tagDbSchemaType.wAsciiString2:
						column.dataType = "ASCII";
						column.name = szName;
						// ASCII fields are padded to an even byte count: strLen 5 takes 6 bytes
						// and strLen 6 takes 6. WriteDataItem and GetRecPtr step by the same
						// rounded amount.
						tableAttr.recordLength += ((column.strLen + 1) / 2) * 2;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} VARCHAR2({1})", column.name, column.strLen);
						}
						else
						{
							strCreate += String.Format("{0} VarChar({1})", DelimitString(column.name), column.strLen);
						}
						break;
					//Unicode
					case (int)tagDbSchemaType.wUnicodeString2:
						column.dataType = "Unicode";
						column.name = szName;
						// Unicode fields take two bytes per character; strLen 10 adds 20 bytes.
						tableAttr.recordLength += column.strLen * 2;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} NVARCHAR2({1})", column.name, column.strLen);
						}
						else if (m_dbLoginInfo.dbType == (int)DBType.MySQL)
						{
							strCreate += String.Format("{0} VarChar({1})", DelimitString(column.name), column.strLen);
						}
						else
						{
							strCreate += String.Format("{0} nVarChar({1})", DelimitString(column.name), column.strLen);
						}
						break;
					// All three date kinds are stored as 25-character text. DateTime adds 6 packed
					// bytes, and DateTime_Sub adds 8: 6 bytes plus a 2-byte sub-second value that
					// WriteDataItem reads from the last two bytes of the record. DateTime_String
					// adds no bytes.
					case (int)tagDbSchemaType.wDateTime:
					case (int)tagDbSchemaType.wDateTime_Sub:
					case (int)tagDbSchemaType.wDateTimeString:
						if (dataType == (int)tagDbSchemaType.wDateTime)
						{
							column.dataType = "DateTime";
							tableAttr.recordLength += 6;
						}
						else if (dataType == (int)tagDbSchemaType.wDateTime_Sub)
						{
							column.dataType = "DateTime_Sub";
							tableAttr.recordLength += 8;
						}
						else
						{
							column.dataType = "DateTime_String";
						}
						column.name = szName;
						column.strLen = 25;
						tableAttr.columnsName += DelimitString(column.name);
						if (m_dbLoginInfo.dbType == (int)DBType.Oracle)
						{
							strCreate += String.Format("{0} VARCHAR2(25)", column.name);
						}
						else if (m_dbLoginInfo.dbType == (int)DBType.MySQL)
						{
							strCreate += String.Format("{0} VarChar(25)", DelimitString(column.name));
						}
						else
						{
							strCreate += String.Format("{0} nVarChar(25)", DelimitString(column.name));
						}
						break;

					// Unrecognised type codes are skipped in the same way as the first group.
					default:
						continue;
				}
				// The comma is decided by position in the input, not by whether later columns are
				// kept. When the last input columns are skipped, a trailing comma is left here and
				// trimmed below.
				if (i != count - 1)
				{
					strCreate += ",";
					tableAttr.columnsName += ",";
				}
				tableAttr.columnList.Add(column);
			}
			// For example, with A and B kept and C skipped, strCreate ends "…B …," and columnsName
			// ends "B,"; one character is cut from each.
			if (strCreate.EndsWith(","))
			{
				strCreate = strCreate.Substring(0, strCreate.Length - 1);
				tableAttr.columnsName = tableAttr.columnsName.Substring(0, tableAttr.columnsName.Length - 1);
			}
			// Non-recipe record lengths are rounded up to a multiple of 4. For example, 10 & ~3 =
			// 8, and adding 4 gives 12; a length of 12 is left unchanged.
			if (type != (int)DBOption.Recipe && (tableAttr.recordLength & 0x3) != 0)
			{
				uint wAlign = Convert.ToUInt32(tableAttr.recordLength);
				wAlign &= 0xfffffffc;
				tableAttr.recordLength &= Convert.ToInt32(wAlign);
				tableAttr.recordLength += 4;
			}

			// A layout already in the cache returns its index without any database call.
			int index = IsTableAttrExist(tableAttr);
			if ((index > 0) && (index <= m_tableAttrList.Count))
			{
				return index;	// No need to create this table again.
			}

			// A positive result means a table of this name exists with a different layout. If the
			// user agrees, the old table is renamed with a _HHmmss suffix (Log becomes Log_143005)
			// and control falls through to create the new one; a declined prompt or a failed
			// rename returns DBOperationUserCanceled.
			int tableComparison = CompareWithExistingTable(tableAttr);
			if (tableComparison > 0)
			{
				if (MessageBox.Show(String.Format(m_resource.GetString("IDS_TAB_CHANGE", PEVistaStyleForm.s_resourceCulture), tableAttr.name), PanelSim.titleName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (RenameTable(tableAttr.name, tableAttr.name + "_" + DateTime.Now.ToString("HHmmss")) != 0)
					{
						MessageBox.Show(tableAttr.name + " " + m_resource.GetString("IDS_RENAMETAB_ERROR", PEVistaStyleForm.s_resourceCulture), PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return (int)DBOption.DBOperationUserCanceled;
					}
				}
				else
				{
					return (int)DBOption.DBOperationUserCanceled;
				}
			}
			else if (tableComparison == 0)
			{
				m_tableAttrList.Add(tableAttr);
				return m_tableAttrList.Count;
			}

			// Reached when no table exists, or after a rename. msg is a format string whose {0}
			// receives the table name. A No answer returns DBOperationUserCanceled - 1, which
			// keeps it distinct from the rename refusal.
			if (MessageBox.Show(String.Format(msg, tableAttr.name), PanelSim.titleName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return (int)DBOption.DBOperationUserCanceled - 1;
			}

			// Access, MySQL and SQL each prepend their own auto-increment Index primary key to the
			// column list, then share the single execute step after the switch.
			String szAccess = "";
			switch ((DBType)m_dbLoginInfo.dbType)
			{
				case DBType.Access:
					strCreate = String.Format("`Index` AUTOINCREMENT PRIMARY KEY,{0}", strCreate);
					szAccess = String.Format(DB_Command[DB_CREATE_TABLE], DelimitString(tableAttr.name), strCreate);
					break;
				case DBType.MySQL:
					strCreate = String.Format("`Index` INT NOT NULL PRIMARY KEY AUTO_INCREMENT,{0}", strCreate);
					szAccess = String.Format(DB_Command[DB_CREATE_TABLE], DelimitString(tableAttr.name), strCreate);
					break;
				case DBType.SQL:
					strCreate = String.Format("[Index] INT PRIMARY KEY IDENTITY NOT NULL,{0}", strCreate);
					szAccess = String.Format(DB_Command[DB_CREATE_TABLE], DelimitString(tableAttr.name), strCreate);
					break;
				// Oracle uses the upper-cased table name and an AUTOINDEX column. It creates the
				// _I sequence only when ALL_SEQUENCES has none for the login user, then replaces
				// the trigger. The codes DBOperationFail, -1 and -2 show which step failed, and
				// only results below -1 count as failure.
				case DBType.Oracle:
					szAccess = String.Format(DB_Command[DB_CREATE_TABLE_ORACLE], tableAttr.name.ToUpper(), strCreate);
					if (this.ExecuteNonQuery(szAccess) < -1)
					{
						return (int)DBOption.DBOperationFail;
					}
					// Single quotes in the user and table names are doubled because they are
					// placed inside SQL string literals.
					szAccess = "SELECT SEQUENCE_NAME FROM ALL_SEQUENCES WHERE SEQUENCE_OWNER = '" + m_dbLoginInfo.userName.ToUpper().Replace("'", "''") + "' AND SEQUENCE_NAME = '" + tableAttr.name.ToUpper().Replace("'", "''") + "_I'";
					if (ExecuteScalar(szAccess) == null)
					{
						szAccess = String.Format(DB_Command[DB_CREATE_SEQUENCE], tableAttr.name.ToUpper());
						if (this.ExecuteNonQuery(szAccess) < -1)
						{
							return (int)DBOption.DBOperationFail - 1;
						}
					}
					szAccess = String.Format(DB_Command[DB_CREATE_TRIGGER], tableAttr.name.ToUpper());
					if (this.ExecuteNonQuery(szAccess) < -1)
					{
						return (int)DBOption.DBOperationFail - 2;
					}

					m_tableAttrList.Add(tableAttr);
					return m_tableAttrList.Count;
				default:
					break;
			}

			// Same threshold as the Oracle steps: any result above -2, including -1, is treated as
			// success and the layout is cached.
			if (this.ExecuteNonQuery(szAccess) > -2)
			{
				m_tableAttrList.Add(tableAttr);
				return m_tableAttrList.Count;
			}
			return (int)DBOption.DBOperationFail;
		}

		/// <summary>
		///  This method deletes all record in the table.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
		/// <returns>True if success, otherwise false.</returns>
		public bool DeleteRecord(String tableName)
		{
			// Empties a table according to dbType. Access deletes every row and then resets the
			// Index counter to start at 1, and only here does a result below 0 count as failure.
			// MySQL and SQL truncate. Oracle truncates and then drops and recreates the _I
			// sequence (or creates it if missing), so AUTOINDEX restarts at 1. Other types do
			// nothing and return true.
			String szAccess = "";
			switch ((DBType)m_dbLoginInfo.dbType)
			{
				case DBType.Access:
					szAccess = String.Format(DB_Command[DB_DELETE_RECORD], DelimitString(tableName));
					if (ExecuteNonQuery(szAccess) < 0)
					{
						return false;
					}
					szAccess = String.Format(DB_Command[DB_ALTER_TABLE], DelimitString(tableName));
					if (ExecuteNonQuery(szAccess) < 0)
					{
						return false;
					}
					break;
				case DBType.MySQL:
				case DBType.SQL:
					szAccess = String.Format(DB_Command[DB_TRUNCATE_TABLE], DelimitString(tableName));
					if (ExecuteNonQuery(szAccess) < -1)
					{
						return false;
					}
					break;
				case DBType.Oracle:
					// The Oracle truncate uses tableName as given, while the sequence statements
					// use its upper-case form.
					szAccess = String.Format(DB_Command[DB_TRUNCATE_TABLE], tableName);
					if (this.ExecuteNonQuery(szAccess) < -1)
					{
						return false;
					}
					szAccess = "SELECT SEQUENCE_NAME FROM ALL_SEQUENCES WHERE SEQUENCE_OWNER = '" + m_dbLoginInfo.userName.ToUpper().Replace("'", "''") + "' AND SEQUENCE_NAME = '" + tableName.ToUpper().Replace("'", "''") + "_I'";
					if (ExecuteScalar(szAccess) != null)
					{
						szAccess = String.Format(DB_Command[DB_DROP_SEQUENCE], tableName.ToUpper());
						if (this.ExecuteNonQuery(szAccess) < -1)
						{
							return false;
						}
						szAccess = String.Format(DB_Command[DB_CREATE_SEQUENCE], tableName.ToUpper());
						if (this.ExecuteNonQuery(szAccess) < -1)
						{
							return false;
						}
					}
					else
					{
						szAccess = String.Format(DB_Command[DB_CREATE_SEQUENCE], tableName.ToUpper());
						if (this.ExecuteNonQuery(szAccess) < -1)
						{
							return false;
						}
					}
					break;
				default:
					break;
			}

			return true;
		}

		/// <summary>
		///  This method gets the section to record the debugging mode.
		/// </summary>
		/// <param name="tbAttr">The attribute of the database.</param>
		/// <param name="type">The section type.</param>
		/// <returns>The section.</returns>
		public static String GetSection(DBTableAttr tbAttr, SectionType type)
		{
			// Builds the Profile section name, for example "Write Alarm - AlarmTbl". An unknown
			// SectionType returns null; an unknown table type leaves only the verb, such as "Write
			// ".
			String section = null;
			switch (type)
			{
				case SectionType.Read:
					section = "Read ";
					break;
				case SectionType.Write:
					section = "Write ";
					break;
				case SectionType.Delete:
					section = "Delete ";
					break;
				default:
					return null;
			}

			switch (tbAttr.type)
			{
				case (int)DBOption.Datalogger:
					section += "Datalogger - " + tbAttr.name;
					break;
				case (int)DBOption.Recipe:
					section += "Recipe - " + tbAttr.name;
					break;
				case (int)DBOption.Alarm:
					section += "Alarm - " + tbAttr.name;
					break;
				case (int)DBOption.OpLogging:
					section += "OP Logging - " + tbAttr.name;
					break;
			}
			return section;
		}

		/// <summary>
		///  This method writes one record to the database from pointer.
		/// </summary>
		/// <param name="tbAttr">The table attribute.</param>
		/// <param name="byteCnt">The byte count to be written.</param>
		/// <param name="data">The pointer to the data.</param>
		/// <returns>The written length if success, negative number if otherwises fail.</returns>
		public int WriteRecord(DBTableAttr tbAttr, int byteCnt, IntPtr data)
		{
			// Datalogger and Recipe tables arrive as packed binary records; the other types arrive
			// as text.
			if (tbAttr.type == (int)DBOption.Datalogger || tbAttr.type == (int)DBOption.Recipe)
			{
				return WriteDataItem(tbAttr, byteCnt, data);
			}

			// byteCnt is in bytes, so byteCnt / 2 UTF-16 characters are read. Only text up to the
			// last CRLF is kept, and records are split on CRLF.
			String strData = Marshal.PtrToStringUni(data, byteCnt / 2);
			String szWhere = String.Empty;
			String szResult = String.Empty;
			strData = strData.Substring(0, strData.LastIndexOf("\r\n"));
			String[] sFieldData = strData.Split(new string[] { "\r\n" }, StringSplitOptions.None);
			if (sFieldData.Length == 0)
			{
				Profile.SetValue(GetSection(tbAttr, SectionType.Write), "Get total written records", "NG( Count = 0 )", MainForm.m_strLog4DbPath);
				return (int)DBOption.DBNoData;
			}
			String szAccess = String.Empty;
			// Each DataTable row holds one whole record, its values joined by PEDB_SEPARATOR;
			// BatchInsert receives tbAttr.columnList alongside it.
			DataTable dataTable = new DataTable();
			dataTable.TableName = tbAttr.name;
			dataTable.Columns.Add("Values", typeof(String));

			for (int j = 0; j < sFieldData.Length; j++)
			{
				// Every record needs at least three separator-delimited fields; one short record
				// rejects the whole batch before anything is inserted.
				String[] sSubFieldData = sFieldData[j].Split(PEDB_SEPARATOR);
				if (sSubFieldData.Length < 3)
				{
					Profile.SetValue(GetSection(tbAttr, SectionType.Write), "Column count must be larger than 2", "NG( Count = " + sSubFieldData.Length + " )", MainForm.m_strLog4DbPath);
					return (int)DBOption.DBInvalidDataLength;
				}

				switch (tbAttr.type)
				{
					// Fields 0 and 1 become one timestamp, "20" + field 0 + " " + field 1,
					// followed by the remaining fields. For Access and MySQL each value is
					// single-quoted with inner quotes doubled; other backends get the raw text.
					case (int)DBOption.OpLogging:
						if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
						{
							szAccess = String.Format("'20{0} {1}'", sSubFieldData[0], sSubFieldData[1]);

							for (int i = 2; i < sSubFieldData.Length; i++)
							{
								szAccess = String.Format("{0}" + PEDB_SEPARATOR + "'{1}'", szAccess, sSubFieldData[i].Replace("'", "''"));
							}
						}
						else
						{
							szAccess = String.Format("20{0} {1}", sSubFieldData[0], sSubFieldData[1]);

							for (int i = 2; i < sSubFieldData.Length; i++)
							{
								szAccess = String.Format("{0}" + PEDB_SEPARATOR + "{1}", szAccess, sSubFieldData[i]);
							}
						}

						dataTable.Rows.Add(new object[] { szAccess });


						// The log key holds the first record's timestamp and, for batches of two
						// or more, " -> " plus the last record's timestamp.
						if (j == 0)
						{
							szWhere = "[20" + sSubFieldData[0] + " " + sSubFieldData[1] + "]";
						}
						else if (j == sFieldData.Length - 1)
						{
							szWhere += " -> [20" + sSubFieldData[0] + " " + sSubFieldData[1] + "]";
						}
						break;
						
					// For alarm records, field 0 is the first value and fields 1 and 2 form the
					// timestamp; quoting follows the same backend rule as operation logs.
					case (int)DBOption.Alarm:
						if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
						{
							szAccess = String.Format("'{0}'" + PEDB_SEPARATOR + "'20{1} {2}'", sSubFieldData[0].Replace("'", "''"), sSubFieldData[1], sSubFieldData[2]);
							for (int i = 3; i < sSubFieldData.Length; i++)
							{
								szAccess = String.Format("{0}" + PEDB_SEPARATOR + "'{1}'", szAccess, sSubFieldData[i].Replace("'", "''"));
							}
						}
						else
						{
							szAccess = String.Format("{0}" + PEDB_SEPARATOR + "20{1} {2}", sSubFieldData[0], sSubFieldData[1], sSubFieldData[2]);
							for (int i = 3; i < sSubFieldData.Length; i++)
							{
								szAccess = String.Format("{0}" + PEDB_SEPARATOR + "{1}", szAccess, sSubFieldData[i]);
							}
						}
						dataTable.Rows.Add(new object[] { szAccess });

						if (j == 0)
						{
							szWhere = "[20" + sSubFieldData[1] + " " + sSubFieldData[2] + "]";
						}
						else if (j == sFieldData.Length - 1)
						{
							szWhere += " -> [20" + sSubFieldData[1] + " " + sSubFieldData[2] + "]";
						}
						break;
				}
			}

			// DateTime ticks are 100 ns, so dividing the difference by 10,000,000 gives seconds:
			// 25,000,000 ticks becomes 2.5 s.
			double nTick = DateTime.Now.Ticks;
			// The whole batch is inserted in one call. A nonzero result is returned unchanged, and
			// m_lastErrorMsg is logged with it.
			int val = this.BatchInsert(dataTable, tbAttr.columnList, sFieldData.Length);
			if (val != 0)
			{
				szResult = "NG( " + m_lastErrorMsg + " )";
				Profile.SetValue(GetSection(tbAttr, SectionType.Write), szWhere, szResult, MainForm.m_strLog4DbPath);
				return val;
			}
			else
			{
				szResult = "OK( Total Records = " + dataTable.Rows.Count + " using " + ((DateTime.Now.Ticks - nTick) / 10000000f) + "s )";
				Profile.SetValue(GetSection(tbAttr, SectionType.Write), szWhere, szResult, MainForm.m_strLog4DbPath);
			}
			// On success this returns the character count of the kept text, not byteCnt.
			return strData.Length;
		}
		/// <summary>
		///  This method changes the data in the memory to be actual value and writes it to the database.
		/// </summary>
		/// <param name="tbAttr">The attribute of the database.</param>
		/// <param name="byteCnt">The byte count to be written.</param>
		/// <param name="data">The pointer to data.</param>
		/// <returns>The read position if success, negative number if otherwises fail.</returns>
		private int WriteDataItem(DBTableAttr tbAttr, int byteCnt, IntPtr data)
		{
			// Decodes byteCnt / recordLength whole records; integer division drops a trailing
			// partial record. For example, 100 bytes at length 12 gives 8 records, with the last 4
			// bytes ignored. ptr is reset to i * recordLength for each record, so alignment
			// padding is skipped.
			int ptr = 0; //pointer the read data
			DataTable dataTable = new DataTable();
			dataTable.TableName = tbAttr.name;
			dataTable.Columns.Add("Values", typeof(String));

			String szRet = String.Empty;
			String szWhere = String.Empty;
			double nTick;
			int ret;
			try
			{
				for (int i = 0; i < byteCnt / tbAttr.recordLength; i++)
				{
					ptr = i * tbAttr.recordLength;
					//TableSchema ==================
					String recordText = String.Empty;
					for (int j = 0; j < tbAttr.columnList.Count; j++)
					{
						// The type string set by CreateTable picks the decoder, and each case
						// advances ptr by the byte count CreateTable added for that type.
						String val = (String)(((DBColumn)tbAttr.columnList[j])).dataType;
						switch (val)
						{
							case "Int16":
								recordText += Marshal.ReadInt16(data, ptr);
								ptr += SIZE_OF_INT16;
								break;
							case "UInt16":
								// Reinterprets the signed read as unsigned, so the bytes FF FF
								// become 65535 rather than -1.
								recordText += ((ushort)(Marshal.ReadInt16(data, ptr)));
								ptr += SIZE_OF_INT16;
								break;
							case "Int32":
								recordText += Marshal.ReadInt32(data, ptr);
								ptr += SIZE_OF_INT;
								break;
							case "UInt32":
								recordText += ((uint)Marshal.ReadInt32(data, ptr));
								ptr += SIZE_OF_INT;
								break;
							case "Float":
								// Reads one 4-byte single and appends its default text form.
								Single[] siVal = new float[1];
								Marshal.Copy(IntPtr.Add(data, ptr), siVal, 0, 1);
								recordText += siVal[0];
								ptr += SIZE_OF_INT16;
								break;
							case "Double":
								// Also reads a 4-byte single and appends its text form, then steps
								// by SIZE_OF_INT as CreateTable counted.
								Single[] douVal = new float[1];
								Marshal.Copy(IntPtr.Add(data, ptr), douVal, 0, 1);
								recordText += douVal[0];
								ptr += SIZE_OF_INT;
								break;
							case "ASCII":
								//The string length must be even length. Including '\0'.
								if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
								{
									// Reads strLen ANSI bytes and removes NULs. Access and MySQL
									// get a quoted value with inner quotes doubled; other backends
									// get the bare text.
									recordText += String.Format("'{0}'", Marshal.PtrToStringAnsi(IntPtr.Add(data, ptr), ((DBColumn)tbAttr.columnList[j]).strLen).Replace("\0", "").Replace("'", "''"));
								}
								else
								{
									recordText += String.Format("{0}", Marshal.PtrToStringAnsi(IntPtr.Add(data, ptr), ((DBColumn)tbAttr.columnList[j]).strLen).Replace("\0", ""));
								}
								// ptr skips the even-rounded width, as in CreateTable.
								ptr += (((DBColumn)tbAttr.columnList[j]).strLen + 1) / 2 * 2;
								break;
							case "Unicode":
								if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
								{
									// Reads strLen UTF-16 characters and removes NULs, with the
									// same quoting rule as ASCII.
									recordText += String.Format("'{0}'", Marshal.PtrToStringUni(IntPtr.Add(data, ptr), ((DBColumn)tbAttr.columnList[j]).strLen).Replace("\0", "").Replace("'", "''"));
								}
								else
								{
									recordText += String.Format("{0}", Marshal.PtrToStringUni(IntPtr.Add(data, ptr), ((DBColumn)tbAttr.columnList[j]).strLen).Replace("\0", ""));
								}
								ptr += ((DBColumn)tbAttr.columnList[j]).strLen * 2;
								break;
							case "DateTime":
								// The six bytes run seconds, minutes, hours, day, month and
								// two-digit year, and each is shown as two hex digits. For
								// example, bytes 30 15 09 01 05 24 give "2024-05-01 09:15:30".
								byte[] datetime = new byte[6];
								for (int k = 0; k < 6; k++)
								{
									datetime[k] = Marshal.ReadByte(data, ptr + k);
								}
								if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
								{
									recordText += String.Format("'20{0}-{1}-{2} {3}:{4}:{5}'",
									BitConverter.ToString(datetime, 5, 1),
									BitConverter.ToString(datetime, 4, 1),
									BitConverter.ToString(datetime, 3, 1),
									BitConverter.ToString(datetime, 2, 1),
									BitConverter.ToString(datetime, 1, 1),
									BitConverter.ToString(datetime, 0, 1)
									);
								}
								else
								{
									recordText += String.Format("20{0}-{1}-{2} {3}:{4}:{5}",
									BitConverter.ToString(datetime, 5, 1),
									BitConverter.ToString(datetime, 4, 1),
									BitConverter.ToString(datetime, 3, 1),
									BitConverter.ToString(datetime, 2, 1),
									BitConverter.ToString(datetime, 1, 1),
									BitConverter.ToString(datetime, 0, 1)
									);
								}
								ptr += Marshal.SizeOf(typeof(byte)) * 6;


								// The log key takes the record text built so far, meaning every
								// column up to and including this timestamp, from the first and
								// last records.
								if (i == 0)
								{
									szWhere = "[" + recordText + "]";
								}
								else if (i == byteCnt / tbAttr.recordLength - 1)
								{
									szWhere += " -> [" + recordText + "]";
								}
								break;
							case "DateTime_Sub":
								byte[] datetimeSub = new byte[6];
								for (int k = 0; k < 6; k++)
								{
									datetimeSub[k] = Marshal.ReadByte(data, ptr + k);
								}
								// The sub-second value is the int16 in the last two bytes of
								// record i, the two extra bytes CreateTable counted. For example,
								// 250 is appended as ".250". ptr itself advances only 6 bytes.
								int nTempPtr = (i + 1) * tbAttr.recordLength - 2;
								short nRet = Marshal.ReadInt16(data, nTempPtr);
								String sbData = nRet.ToString();

								if (m_dbLoginInfo.dbType == (int)DBType.Access || m_dbLoginInfo.dbType == (int)DBType.MySQL)
								{
									recordText += String.Format("'20{0}-{1}-{2} {3}:{4}:{5}.{6}'",
									BitConverter.ToString(datetimeSub, 5, 1),
									BitConverter.ToString(datetimeSub, 4, 1),
									BitConverter.ToString(datetimeSub, 3, 1),
									BitConverter.ToString(datetimeSub, 2, 1),
									BitConverter.ToString(datetimeSub, 1, 1),
									BitConverter.ToString(datetimeSub, 0, 1),
									sbData);
								}
								else
								{
									recordText += String.Format("20{0}-{1}-{2} {3}:{4}:{5}.{6}",
									BitConverter.ToString(datetimeSub, 5, 1),
									BitConverter.ToString(datetimeSub, 4, 1),
									BitConverter.ToString(datetimeSub, 3, 1),
									BitConverter.ToString(datetimeSub, 2, 1),
									BitConverter.ToString(datetimeSub, 1, 1),
									BitConverter.ToString(datetimeSub, 0, 1),
									sbData);
								}
								ptr += Marshal.SizeOf(typeof(byte)) * 6;

								if (i == 0)
								{
									szWhere = "[" + recordText + "]";
								}
								else if (i == byteCnt / tbAttr.recordLength - 1)
								{
									szWhere += " -> [" + recordText + "]";
								}
								break;
						}

						// The separator goes between columns only, never after the last one.
						if (j != tbAttr.columnList.Count - 1)
						{
							recordText += PEDB_SEPARATOR;
						}
					}

					dataTable.Rows.Add(new object[] { recordText });
				}
				nTick = DateTime.Now.Ticks;
				// The batch size passed is the number of decoded records.
				ret = this.BatchInsert(dataTable, tbAttr.columnList, byteCnt / tbAttr.recordLength);
				if (ret != 0)
				{
					szRet = "NG( " + m_lastErrorMsg + " )";
					Profile.SetValue(GetSection(tbAttr, SectionType.Write), szWhere, szRet, MainForm.m_strLog4DbPath);
					return ret;
				}
				else
				{
					szRet = "OK( Total Records = " + dataTable.Rows.Count + " using " + ((DateTime.Now.Ticks - nTick) / 10000000f) + "s )";
					Profile.SetValue(GetSection(tbAttr, SectionType.Write), szWhere, szRet, MainForm.m_strLog4DbPath);
				}
			}
			catch (Exception ex)
			{
				szRet = "NG( " + ex.Message + " )";
				Profile.SetValue(GetSection(tbAttr, SectionType.Write), szWhere, szRet, MainForm.m_strLog4DbPath);
				return (int)DBOption.DBNoData;
			}
			// Returns the offset just past the last decoded column of the last record, or 0 when
			// no whole record fit.
			return ptr;
		}

		/// <summary>
		/// Writes rows iStart to iStart + nRecord (clipped to the row count) into data as UTF-16
		/// text lines. Row column 0 is skipped, and the other columns are joined by PEDB_SEPARATOR.
		/// Column 2 is split into date, time and sub-second parts: for example, "2024-05-01
		/// 09:15:30.250" gives separator "24-05-01" separator "09:15:30" separator "0.250". The
		/// return value is the number of bytes written.
		/// </summary>
		public int GetAlRecPtr(DataTable dataTable, DBTableAttr tbAttr, int iStart, int nRecord, IntPtr data)
		{
			int ptr = 0; //pointer the read data
			int iEnd = iStart + nRecord;
			String sbData = string.Empty;
			if (iEnd > dataTable.Rows.Count)
			{
				iEnd = dataTable.Rows.Count;
			}

			try
			{
				for (int i = iStart; i < iEnd; i++)
				{
					sbData = String.Empty;
					for (int j = 1; j <= tbAttr.columnList.Count; j++)
					{
						//TableSchema ==================
						string value = dataTable.Rows[i].ItemArray[j].ToString();
						if (j == 2)
						{
							//YYYY-MM-DD hh:mm:ss
							String[] dateTime = value.Split(new string[] { " ", "." }, StringSplitOptions.None);
							// The date part is always preceded by a separator and loses its first
							// two characters, which turns a four-digit year into two digits.
							sbData += PEDB_SEPARATOR;
							sbData += dateTime[0].Remove(0, 2);
							sbData += PEDB_SEPARATOR;
							sbData += dateTime[1];
							if (dateTime.Length > 2)
							{
								sbData += PEDB_SEPARATOR;
								sbData += "0.";
								sbData += dateTime[2];
							}
						}
						else
						{
							if (sbData.Length > 0)
							{
								sbData += PEDB_SEPARATOR;
							}
							sbData += value;
						}
					}
					// Each line ends with CRLF, the same delimiter WriteRecord splits on.
					sbData += "\r\n";

					//copy the bytes from string to the buffer
					Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(sbData), 0, IntPtr.Add(data, ptr), sbData.Length * 2);

					// Advances by two bytes per character, since the text was encoded as UTF-16.
					ptr += sbData.Length * 2;
				}
			}
			catch (Exception ex)
			{
				Profile.SetValue(GetSection(tbAttr, SectionType.Read), "GetAlRecPtr", "NG( " + ex.Message + " )", MainForm.m_strLog4DbPath);
				return (int)DBOption.DBReadError;
			}
			return ptr;
		}

		/// <summary>
		///  This method gets the record to pointer.
		/// </summary>
		/// <param name="dataTable">The data table to be retrieved.</param>
		/// <param name="tbAttr">The table attribute.</param>
		/// <param name="data">The pointer to the data.</param>
		/// <returns>The requested record count if success, negative number if otherwises fail.</returns>
		public int GetRecPtr(DataTable dataTable, DBTableAttr tbAttr, int iStart, int nRecord, IntPtr data)
		{
			// Reverses WriteDataItem by packing rows into records of tbAttr.recordLength bytes.
			// Row column j maps to columnList[j - 1], so row column 0 is skipped. A start index at
			// or past the row count returns DBInvalidRequest. For DBNull values the bytes are left
			// as they are, though most types still advance ptr.
			int ptr = 0; //pointer the read data
			int ptrBack = -1;

			int i;
			int j;
			int iEnd = iStart + nRecord;
			bool isDBNull = false;
			if (iStart >= dataTable.Rows.Count)
			{
				return (int)DBOption.DBInvalidRequest;
			}
			if (iEnd > dataTable.Rows.Count)
			{
				iEnd = dataTable.Rows.Count;
			}
			DBColumn column;
			String sDataType;
			String sVal;
			String sbVal;
			DateTime dtVal;

			try
			{
				for (i = iStart; i < iEnd; i++)
				{

					//TableSchema ==================
					ptrBack = ptr;
					for (j = 1; j <= tbAttr.columnList.Count; j++)
					{
						column = (DBColumn)tbAttr.columnList[j - 1];
						isDBNull = Convert.IsDBNull(dataTable.Rows[i].ItemArray[j]);
						sDataType = (String)column.dataType;
						switch (sDataType)
						{
							#region Int16
							case "Int16":
								if (!isDBNull)
								{
									Marshal.WriteInt16(data, ptr, Convert.ToInt16(dataTable.Rows[i].ItemArray[j]));
								}

								ptr += SIZE_OF_INT16;
								break;
							#endregion
							#region UInt16
							case "UInt16":
								if (!isDBNull)
								{
									// Converts to UInt16 and copies its two bytes in host byte
									// order.
									Marshal.Copy(BitConverter.GetBytes(Convert.ToUInt16(dataTable.Rows[i].ItemArray[j])), 0, IntPtr.Add(data, ptr), SIZE_OF_INT16);
								}
								ptr += SIZE_OF_INT16;
								break;
							#endregion
							#region Int32
							case "Int32":
								if (!isDBNull)
								{
									Marshal.WriteInt32(data, ptr, Convert.ToInt32(dataTable.Rows[i].ItemArray[j]));
								}
								ptr += SIZE_OF_INT;
								break;
							#endregion
							#region UInt32
							case "UInt32":
								if (!isDBNull)
								{
									Marshal.Copy(BitConverter.GetBytes(Convert.ToUInt32(dataTable.Rows[i].ItemArray[j])), 0, IntPtr.Add(data, ptr), SIZE_OF_INT);
								}
								ptr += SIZE_OF_INT;
								break;
							#endregion
							#region Single
							case "Float":
								if (!isDBNull)
								{
									// Copies SIZE_OF_INT16 bytes of the converted single and steps
									// by the same amount, matching WriteDataItem.
									Marshal.Copy(BitConverter.GetBytes(Convert.ToSingle(dataTable.Rows[i].ItemArray[j])), 0, IntPtr.Add(data, ptr), SIZE_OF_INT16);
								}
								ptr += SIZE_OF_INT16;
								break;
							#endregion
							#region Double
							case "Double":
								if (!isDBNull)
								{
									Marshal.Copy(BitConverter.GetBytes(Convert.ToSingle(dataTable.Rows[i].ItemArray[j])), 0, IntPtr.Add(data, ptr), SIZE_OF_INT);
								}
								ptr += SIZE_OF_INT;
								break;
							#endregion
							#region ASCII
							case "ASCII":
								if (!isDBNull)
								{
									sVal = dataTable.Rows[i].ItemArray[j].ToString();
									//The string length must be even length. Including '\0'.
									Marshal.Copy(System.Text.Encoding.ASCII.GetBytes(sVal), 0, IntPtr.Add(data, ptr), sVal.Length);
								}
								ptr += ((column.strLen) + 1) / 2 * 2;
								break;
							#endregion
							#region Unicode
							case "Unicode":
								// Operation-log records carry SIZE_OF_INT16 + SIZE_OF_INT bytes
								// before each Unicode field, which are skipped here.
								if (tbAttr.type == (int)DBOption.OpLogging)
								{
									ptr += SIZE_OF_INT16;
									ptr += SIZE_OF_INT;
								}
								if (!isDBNull)
								{
									sbVal = dataTable.Rows[i].ItemArray[j].ToString();
									Marshal.Copy(System.Text.Encoding.Unicode.GetBytes(sbVal), 0, IntPtr.Add(data, ptr), sbVal.Length * 2);
								}
								ptr += (column.strLen) * 2;
								break;
							#endregion
							#region DateTime
							case "DateTime":
							case "DateTime_String":
								// Operation-log records carry SIZE_OF_INT bytes before the
								// timestamp, which are skipped here. ptr advances only when a
								// value is written, and the end-of-record adjustment restores the
								// step otherwise.
								if (tbAttr.type == (int)DBOption.OpLogging)
								{
									ptr += SIZE_OF_INT;
								}
								if (!isDBNull)
								{
									dtVal = DateTime.Parse((String)dataTable.Rows[i].ItemArray[j]);

									// Each decimal component is reparsed as hex, giving one BCD
									// byte each: minute 45 becomes 0x45, and year 2024 becomes
									// "24", then 0x24.
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Second.ToString(), 16));
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Minute.ToString(), 16));
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Hour.ToString(), 16));
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Day.ToString(), 16));
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Month.ToString(), 16));
									Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Year.ToString().Substring(2, 2), 16));
								}
								break;
							#endregion
							#region DateTime_Sub
							case "DateTime_Sub":
								if (!isDBNull)
								{
									sbVal = (String)dataTable.Rows[i].ItemArray[j];
									String[] sDatas = sbVal.Split(new char[] { '.' });
									// Only a value with exactly one '.' is written. The part after
									// the dot, for example "250", goes as an int16 into the
									// record's last two bytes.
									if (sDatas.Length == 2)
									{
										dtVal = DateTime.Parse(sDatas[0]);

										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Second.ToString(), 16));
										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Minute.ToString(), 16));
										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Hour.ToString(), 16));
										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Day.ToString(), 16));
										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Month.ToString(), 16));
										Marshal.WriteByte(data, ptr++, Convert.ToByte(dtVal.Year.ToString().Substring(2, 2), 16));
										Marshal.WriteInt16(data, ptrBack + tbAttr.recordLength - 2, Convert.ToInt16(sDatas[1]));
									}
								}
								break;
							#endregion
						}
					}
					// Moves ptr to exactly ptrBack + recordLength whatever the columns consumed.
					// For example, 10 bytes used of 12 adds 2, so every record starts on its fixed
					// stride.
					if (ptr - ptrBack != tbAttr.recordLength)
					{
						ptr += tbAttr.recordLength - (ptr - ptrBack);
					}
				}
			}
			catch (Exception ex)
			{
				Profile.SetValue(GetSection(tbAttr, SectionType.Read), "GetRecPtr", "NG( " + ex.Message + " )", MainForm.m_strLog4DbPath);
				return (int)DBOption.DBReadError;
			}
			// Returns nRecord as passed in, whatever clipping was applied to iEnd.
			return nRecord;
		}

		/// <summary>
		///  The integer size.
		/// </summary>
		private int SIZE_OF_INT = Marshal.SizeOf(typeof(int));
		/// <summary>
		///  The short size.
		/// </summary>
		private int SIZE_OF_INT16 = Marshal.SizeOf(typeof(short));
	}
}
