/*
 * Keeps track of open databases and saved login details, and turns binary records from a native
 * buffer into SQL, and query results back into such buffers, with Access as the one backend shown.
 * DatabaseList holds two lists: the Database objects that are open now and the login entries read
 * from XML. Serialize writes the login info of the open databases into a "DatabaseLoginInfo"
 * element, and reads such an element back into the saved list. Database works out table layouts
 * from a packed column description and sends SQL through abstract hooks. IsConnected must run
 * before any table or record call, since those read the stored login info.
 */
using System;
using System.Collections;
using System.Xml;
using PanelExpress;

namespace PanelExpress
{
	// list of connected databases and user login information
	// login information is read from or written to xml using serialize function
	public class DatabaseList
	{
		// connected database list
		public ArrayList m_list = new ArrayList();				

		// login info list to reset DataBase Setting Window
		// even if only one database list is created by user
		public ArrayList m_userLoginInfoList = new ArrayList();	

		// check whether login infomation is already exist in this list
		// return value		: list index or error code(-1)
		public int IsUserLoginInfoExist( DBLoginInfo dbLoginInfo )
		{
			// Linear scan that matches on dbName and dbType only, both compared exactly, so the
			// same name with different case counts as a different entry.
			for(int i=0 ; i<m_userLoginInfoList.Count ; i++ )
			{
				if((((DBLoginInfo)(m_userLoginInfoList[i])).dbName.Equals(dbLoginInfo.dbName)) &&
					(((DBLoginInfo)(m_userLoginInfoList[i])).dbType.Equals(dbLoginInfo.dbType)) )
					return i;
			}
			// -1 means no saved entry has this name and type pair.
			return -1;
		}

		// check whether database is opened already
		// return value		: list index or error code(-1)
		public int IsDbExist( DBLoginInfo dbLoginInfo )
		{
			for(int i=0 ; i<m_list.Count ; i++ )
			{
				Database db = (Database)(m_list[i]);

				// classVersion, dbType and language must match exactly, while name, path and user
				// name are compared ignoring case, so "Log.mdb" and "LOG.MDB" in the same path
				// count as one open database.
				if( (db.m_dbLoginInfo.classVersion.Equals(dbLoginInfo.classVersion)) &&
					(db.m_dbLoginInfo.dbType.Equals(dbLoginInfo.dbType)) &&
					(db.m_dbLoginInfo.language.Equals(dbLoginInfo.language)) &&
					(String.Compare(db.m_dbLoginInfo.dbName, dbLoginInfo.dbName, true) == 0) &&
					(String.Compare(db.m_dbLoginInfo.dbPath, dbLoginInfo.dbPath, true) == 0) &&
					(String.Compare(db.m_dbLoginInfo.userName, dbLoginInfo.userName, true) == 0) )
					return i;
			}
			return -1;
		}

		// serialize database setting data & user login info list
		public void Serialize( XmlDocument xmlDoc, bool fa )
		{
			// fa chooses the direction: true loads m_userLoginInfoList from xmlDoc, and false
			// writes the login info of every entry in m_list into xmlDoc.
			XmlNode rTemp = null;

			if(fa)
			{
				if(xmlDoc.ChildNodes.Count > 0)
				{
					// The XPath is relative to the document node, so it only finds a root element
					// named DatabaseLoginInfo.
					rTemp = (XmlNode)xmlDoc.SelectSingleNode("DatabaseLoginInfo");
					if(rTemp != null)
					{
						// The list is cleared only when the element is found, so an empty document
						// or a different root leaves the earlier entries in place.
						m_userLoginInfoList.Clear();

						for(int i=0 ; i<rTemp.ChildNodes.Count ; i++ )
						{
							DBLoginInfo dbLoginInfo = new DBLoginInfo();
							// Each child node is cast to XmlElement and handed to
							// DBLoginInfo.Read, one entry per child, in document order.
							dbLoginInfo.Read((XmlElement)rTemp.ChildNodes[i]);
							m_userLoginInfoList.Add(dbLoginInfo);
						}
					}
				}
			}
			else
			{
				// An existing element is emptied and refilled, so entries from an earlier save
				// never build up next to the new ones.
				if(xmlDoc.ChildNodes.Count > 0)
				{ 
					rTemp = xmlDoc.SelectSingleNode("DatabaseLoginInfo");
					// RemoveAll drops the element's attributes as well as its children.
					if(rTemp != null)
						rTemp.RemoveAll();
				}
				else
				{
					// A document with no nodes gets a new DatabaseLoginInfo root before any
					// entries are added.
					rTemp = xmlDoc.CreateElement("DatabaseLoginInfo");	 
					xmlDoc.AppendChild(rTemp);
				}

				// Entries come from m_list, the open databases, and not from m_userLoginInfoList,
				// so the next load brings back whatever was open at save time.
				for(int i=0 ; i<m_list.Count ; i++ )
				{

					Database db = (Database)(m_list[i]);

					// Elements are named from their list position, giving LoginInfo_0, LoginInfo_1
					// and so on; reading ignores the names and only uses child order.
					XmlElement rElem = xmlDoc.CreateElement( string.Format("LoginInfo_{0}", i.ToString()) );
					db.m_dbLoginInfo.Write(rElem);
					rTemp.AppendChild(rElem);
				}
			}
		}
	}

}

namespace PanelExpress
{

	// base class of database access classes
	public abstract class Database
	{
		/// <summary>
		/// Set by IsConnected. CreateTable, Connect and IsCreated all read it, so it has to be set
		/// before any of them runs.
		/// </summary>
		public DBLoginInfo		m_dbLoginInfo;			

		public ArrayList		m_tableAttrList = new ArrayList();	// a table attr list 

		/* table type to request create function */
		public const int		TBL_ALARM_HISTORY	= 0;	// alarm history table
		/// <summary>
		/// Table type codes are compared with DBTableAttr.type in WriteRecord and GetRecPtr to
		/// choose how a record is parsed or laid out.
		/// </summary>
		private const int		TBL_OP_LOGGING	= 1;	// operation logging table
		private const int		TBL_DATALOGGER	= 2;	// datalogger data record table
		public const int		TBL_RECIPE_BLOCK	= 3;	// recipe block data record table
		private const int		TBL_ALARM_COUNT	= 4;	// alarm count data record table

		/* number of database command */
		public const int		DB_TOTAL_CMD	= 3;

		/* database command */
		public const int		DB_CREATE_TABLE = 0;	// create table command
		/// <summary>
		/// Index values into DB_Command, which holds DB_TOTAL_CMD templates.
		/// </summary>
		public const int		DB_WRITE_RECORD = 1;	// write record command
		public const int		DB_DELETE_RECORD = 2;	// delete record command

		// SIZE_OF_INT = 4
		private int		SIZE_OF_INT	= System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));

		// SIZE_OF_INT16 = 2
		private int		SIZE_OF_INT16	= System.Runtime.InteropServices.Marshal.SizeOf(typeof(short));

		// database command
		public string[]	DB_Command = new string[] { "CREATE TABLE {0} ({1})",
													"INSERT INTO {0} ({1}) VALUES ({2})",
													"DELETE FROM {0}" };
		
		/// <summary>
		/// Created by the subclass in Connect. ExecuteNonQuery, Fill and the schema lookups all run
		/// on this one connection.
		/// </summary>
		protected System.Data.Common.DbConnection	m_oConn;	// connection object of database
		/// <summary>
		/// Overwritten by each Fill or schema lookup, so it only ever holds the adapter of the
		/// latest query.
		/// </summary>
		protected System.Data.Common.DbDataAdapter	m_dbAdapter;// adapter object of database

		// initializing the variables
		public Database() {}

		// connect to database
		public bool	IsConnected( DBLoginInfo dbLoginInfo, string password )
		{
			// The login info is stored first because Connect reads name and path from
			// m_dbLoginInfo and not from the argument.
			m_dbLoginInfo = dbLoginInfo;

			// For Access this only builds the connection object and checks the file extension; the
			// connection is opened later by Open.
			return Connect( password );
		}

		// is table attribute alreay exist in table attribute list
		// return value		: table attribute index
		public int	IsTableAttrExist( DBTableAttr newTableAttr )
		{
			// Returns the 1-based position of the match so that 0 can mean "not found". This
			// matches the positive table index that CreateTable hands back.
			for( int i=0 ; i<m_tableAttrList.Count ; i++ )
			{
				DBTableAttr tbAttr = (DBTableAttr)(m_tableAttrList[i]);

				// The name is compared exactly, and the column lists element by element using the
				// elements' default Equals.
				if( newTableAttr.name.Equals( tbAttr.name ) &&
					System.Linq.Enumerable.SequenceEqual( newTableAttr.columnList.ToArray(), tbAttr.columnList.ToArray() ) )
					return i + 1;
			}
			// 0 means no table attribute in the list has this name and column list.
			return 0;
		}

		// create table
		// first arugment	: table type
		// second argument	: table name
		// third argument	: data byte stream to create table
		// fourth argument	: message to display when same table name is already exist with different table attributes
		// return value		: > 0 table list index, < 0 error
		public int CreateTable( int type, string name, IntPtr attr, string msg )
		{
			// Builds a DBTableAttr from the packed description at attr, reuses a matching entry if
			// one is already listed, and otherwise checks the database file and may issue CREATE
			// TABLE after asking the user.
			DBTableAttr newTbAttr = new DBTableAttr();

			newTbAttr.type = type;
			newTbAttr.name = name;

			// get column count
			int		columnCnt	= System.Runtime.InteropServices.Marshal.ReadInt32(attr);

			int		nStrLen		= 0;

			string	strItemName = string.Empty;

			// offset to first column infomation
			int		offset		= SIZE_OF_INT; 

			string	strCmd		= string.Empty;

			int		dataType	= 0;

			// attr starts with an Int32 column count. Each column is then an Int32 data type, an
			// Int32 value length (strLen), an Int32 name length in characters and the UTF-16 name.
			// Example: one column named "Val" puts type at 4, strLen at 8, name length 3 at 12 and
			// the name in bytes 16 to 21, so the next column would start at 22.
			for( int i = 0; i < columnCnt; i++ )
			{
				DBColumn	dbColumn = new DBColumn();

				// read data type
				dataType = System.Runtime.InteropServices.Marshal.ReadInt32( attr, offset);
				// After each field the cursor moves 4 bytes, so the three Int32 headers must
				// always come in this order.
				offset += SIZE_OF_INT;

				// read name string length
				dbColumn.strLen = System.Runtime.InteropServices.Marshal.ReadInt32( attr, offset );
				// For Access, text columns are capped at 255 characters. The capped strLen is also
				// what sets the record length and the VarChar size below.
				if(m_dbLoginInfo.dbType == (int)DBType.Access)
				{
					if(dbColumn.strLen > 255)
						dbColumn.strLen = 255;
				}
				offset += SIZE_OF_INT;

				// read name string length
				nStrLen	= System.Runtime.InteropServices.Marshal.ReadInt32( attr, offset );
				offset += SIZE_OF_INT;

				// read column name
				strItemName	= System.Runtime.InteropServices.Marshal.PtrToStringUni( new IntPtr(attr.ToInt32() + offset), nStrLen );
				// The name takes two bytes per character, so a 3-character name moves the cursor 6
				// bytes.
				offset		+= nStrLen * 2;

				// Each case labels the column with the .NET type name that WriteDataItem,
				// GetRecPtr and Access.GetNetTypeName switch on, and adds the column's byte width
				// in the native record to recordLength. A type code that matches no case adds no
				// width and no SQL text, but still gets a comma and a DBColumn entry.
				switch( dataType )
				{
					case (int)SchData.SHORT:
					case (int)SchData.USHORT:
					case (int)SchData.BIT:
					case (int)SchData.USHORT_HEX:
					case (int)SchData.BYTE_HEX:
						dbColumn.dataType = "Int16";
						dbColumn.name = strItemName;
						// Every 16-bit source type takes 2 bytes of the record and becomes a
						// SmallInt column.
						newTbAttr.recordLength += SIZE_OF_INT16;
						newTbAttr.columnsName += DelimitString(dbColumn.name);
						strCmd += string.Format("{0} SmallInt", DelimitString(dbColumn.name));
						break;

					case (int)SchData.INT:
					case (int)SchData.UINT:
					case (int)SchData.WORD:
					case (int)SchData.USHORT_STR:
					case (int)SchData.USHORT_LIST:
						dbColumn.dataType = "Int32";
						dbColumn.name = strItemName;
						newTbAttr.recordLength += SIZE_OF_INT;
						newTbAttr.columnsName += DelimitString(dbColumn.name);
						strCmd += string.Format("{0} Int", DelimitString(dbColumn.name));
						break;

					case (int)SchData.FLOAT:
						dbColumn.dataType = "Double";
						dbColumn.name = strItemName;
						// FLOAT takes 4 bytes and the column is made as Float. WriteDataItem and
						// GetRecPtr move this value as a raw Int32 integer, not as a
						// floating-point number.
						newTbAttr.recordLength += SIZE_OF_INT;
						newTbAttr.columnsName += DelimitString(dbColumn.name);
						strCmd += string.Format("{0} Float", DelimitString(dbColumn.name));
						break;

					case (int)SchData.ASCII:
						dbColumn.dataType = "ASCII";
						dbColumn.name = strItemName;
						// ASCII text is padded to an even byte count, so strLen 5 takes 6 bytes
						// and strLen 6 takes 6.
						newTbAttr.recordLength += ((dbColumn.strLen + 1) / 2) * 2;
						newTbAttr.columnsName += DelimitString(dbColumn.name);
						strCmd += string.Format("{0} VarChar({1})", DelimitString(dbColumn.name), dbColumn.strLen);
						break;

					case (int)SchData.UNICODE:
						dbColumn.dataType = "Unicode";
						dbColumn.name = strItemName;
						// UTF-16 text takes two bytes per character with no padding.
						newTbAttr.recordLength += dbColumn.strLen * 2;
						newTbAttr.columnsName += DelimitString(dbColumn.name);
						strCmd += string.Format("{0} nVarChar({1})", DelimitString(dbColumn.name), dbColumn.strLen);
						break;

					case (int)SchData.DATE_TIME:
						dbColumn.dataType = "DateTime";
						// A DATE_TIME value is 6 bytes in the record.
						newTbAttr.recordLength += 6;
						dbColumn.name = strItemName;
						// These columns are quoted here by database type instead of through
						// DelimitString: square brackets with "]" doubled for SQL, and backticks
						// with "`" doubled for all other types.
						if(m_dbLoginInfo.dbType == (int)DBType.SQL)
						{
							strCmd += string.Format("[{0}] DateTime", dbColumn.name.Replace("]", "]]"));
							newTbAttr.columnsName += string.Format("[{0}]", dbColumn.name.Replace("]", "]]"));
						}
						else
						{
							strCmd += string.Format("`{0}` DateTime", dbColumn.name.Replace("`", "``"));
							newTbAttr.columnsName += string.Format("`{0}`", dbColumn.name.Replace("`", "``"));
						}
						break;

					case (int)SchData.DATE_TIME_SUB:
						dbColumn.dataType = "DateTime_Sub";
						// DATE_TIME_SUB takes 8 bytes, two more than DATE_TIME, and gets the same
						// DateTime column type.
						newTbAttr.recordLength += 8;
						dbColumn.name = strItemName;
						if(m_dbLoginInfo.dbType == (int)DBType.SQL)
						{
							strCmd += string.Format("[{0}] DateTime", dbColumn.name.Replace("]", "]]"));
							newTbAttr.columnsName += string.Format("[{0}]", dbColumn.name.Replace("]", "]]"));
						}
						else
						{
							strCmd += string.Format("`{0}` DateTime", dbColumn.name.Replace("`", "``"));
							newTbAttr.columnsName += string.Format("`{0}`", dbColumn.name.Replace("`", "``"));
						}
						break;

					default:
						break;
				}

				// Commas go between columns only, so strCmd and columnsName stay in step, and both
				// are ready for use in the INSERT and CREATE templates.
				if( i != columnCnt - 1 )
				{
					strCmd += ",";
					newTbAttr.columnsName += ",";
				}

				newTbAttr.columnList.Add(dbColumn);
			}

			// Recipe block records keep their exact length. Every other table type is rounded up
			// to a multiple of 4.
			if(type != Database.TBL_RECIPE_BLOCK)
			{
				// reserved 4 byte align
				if((newTbAttr.recordLength & 3) != 0)
				{
					// Masking clears the low two bits and 4 is then added, so a length of 10
					// becomes 8 and then 12, and 13 becomes 16. Lengths that are already multiples
					// of 4 skip this block.
					uint tmpLength = System.Convert.ToUInt32(newTbAttr.recordLength);
					tmpLength &= 0xFFFFFFFC;

					newTbAttr.recordLength &= System.Convert.ToInt32(tmpLength);
					newTbAttr.recordLength += 4;
				}
			}

			int iTableIndex;
			// A positive result is the 1-based list position of an identical entry, which goes
			// back to the caller as the table index without another database check.
			if((iTableIndex = IsTableAttrExist( newTbAttr )) > 0)
			{
				if(iTableIndex <= m_tableAttrList.Count)
					return iTableIndex;
			}

			// check whether table with same table name and different table attribute is already exist in database file
			int iCreateTable = IsTableCreated( newTbAttr );
			// IsTableCreated returns a positive value when a table of this name exists but its
			// columns differ; CreateTable then reports -3 and adds nothing.
			if( iCreateTable > 0 )
			{
				return -3;
			}
			else if(	iCreateTable == 0 )	// no duplicated table
			{
				// A result of 0 adds the new attribute without sending any SQL, and returns its
				// 1-based position, the new list count.
				m_tableAttrList.Add( newTbAttr );
				return m_tableAttrList.Count;
			}
			else
			{				// yes duplicated table
				// if user selects to delete table then create table
				if( System.Windows.Forms.MessageBox.Show( string.Format(msg, newTbAttr.name),
															PanelSim.titleName,
															System.Windows.Forms.MessageBoxButtons.YesNo,
															System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					// This branch runs on a negative IsTableCreated result. It runs CREATE TABLE
					// only if the user answers Yes to msg, formatted with the table name. The
					// auto-number key column is put first, with syntax chosen by database type.
					switch((DBType)m_dbLoginInfo.dbType)
					{
						case DBType.Access:
							strCmd = string.Format( "`Index` AUTOINCREMENT PRIMARY KEY,{0}" ,  strCmd );
							break;

						case DBType.MySQL:
							strCmd = string.Format( "`Index` INT NOT NULL PRIMARY KEY AUTO_INCREMENT,{0}" ,  strCmd );
							break;

						case DBType.SQL:
							strCmd = string.Format( "[Index] INT PRIMARY KEY IDENTITY NOT NULL,{0}" ,  strCmd );
							break;

					}

					// strCmd already holds the column definitions, with the key column in front of
					// them.
					string tmpCmd = string.Format( DB_Command[DB_CREATE_TABLE] , DelimitString(newTbAttr.name), strCmd );

					// Access.ExecuteNonQuery returns -2 when the command throws, so any value
					// above -2 is taken as success here.
					if( ExecuteNonQuery( tmpCmd ) > -2 )
					{
						m_tableAttrList.Add( newTbAttr );
						return m_tableAttrList.Count;
					}
					// -5 means the CREATE TABLE command failed; -4 below means the user answered
					// No.
					return -5;
				}
			}

			return -4;
		}

		// delete all record 
		// first arugment	: table name
		// return value		: success or not
		public bool DeleteRecord(string tableName)
		{
			// The DELETE template has no WHERE clause, so every row of the table is removed.
			string strCmd = string.Format( DB_Command[DB_DELETE_RECORD], DelimitString(tableName) );
			
			if(ExecuteNonQuery( strCmd ) < 0)
				return false;

			return true;
		}

		// write a record to database
		// first arugment	: table attribute
		// second argument	: byte stream buffer length
		// third argument	: byte stream buffer
		// return value		: > 0 number of bytes wrote in byte stream buffer, < 0 error
		public int WriteRecord( DBTableAttr tbAttr, int byteCnt, IntPtr data)
		{
			// Datalogger and recipe block tables get fixed-width binary records; all other types
			// come as UTF-16 text lines and are handled below.
			if(tbAttr.type == Database.TBL_DATALOGGER || tbAttr.type == Database.TBL_RECIPE_BLOCK)
				return WriteDataItem( tbAttr, byteCnt, data );

			// byteCnt is counted in bytes and halved to get UTF-16 characters.
			string	strList = System.Runtime.InteropServices.Marshal.PtrToStringUni(data, byteCnt / 2);

			// Everything from the last CRLF on is cut off, so the buffer must hold at least one
			// CRLF, or Substring throws.
			strList = strList.Substring(0, strList.LastIndexOf("\r\n"));	// delete last "\r\n"

			// split records
			string[]	strRecord	= strList.Split(new string[]{"\r\n"}, System.StringSplitOptions.None);

			if( strRecord.Length <= 0 )
			{
				return -1;
			}
			string[] strColumn;			// column
			string strValue = string.Empty;		

			// splite front is top record
			for( int row = strRecord.Length - 1; row >= 0; row-- )
			{
				strColumn = strRecord[row].Split(new string[]{"\t"}, System.StringSplitOptions.None);
				
				// A line with fewer than three tab-separated fields stops the whole write at once;
				// lines already inserted stay in the table.
				if( strColumn.Length < 3 )
				{
					return -1;
				}

				switch( tbAttr.type )
				{
					case Database.TBL_OP_LOGGING:
						// Lines are inserted from last to first. For operation logging the first
						// line, row 0, is never inserted; reaching it ends the call.
						if(row == 0)
							return strList.Length;

						// calendar datetime
						string[] strDate = strColumn[0].Split(new string[]{"/"}, System.StringSplitOptions.None);

						// operation time
						string[] strTime = strColumn[1].Split(new string[]{":"}, System.StringSplitOptions.None);

						// The date field splits on "/" and the time field on ":", and "20" goes
						// before the first date part. "24/03/05" and "10:15:30" become '2024-03-05
						// 10:15:30'. The other fields follow as quoted strings with single quotes
						// doubled.
						strValue = string.Format( "'{0}'", string.Format("20{0}-{1}-{2} {3}:{4}:{5}", strDate[0], strDate[1], strDate[2], strTime[0], strTime[1], strTime[2]).Replace("'", "''") );

						for(int i=2 ; i < strColumn.Length ; i++ )
							strValue = string.Format( "{0},'{1}'", strValue, strColumn[i].Replace("'", "''") );

						break;

					case Database.TBL_ALARM_HISTORY:
						// Alarm history keeps field 0 as its own value and joins fields 1 and 2
						// with a space into one quoted value. Fields from index 3 on are added one
						// value each.
						strValue = string.Format( "'{0}','{1} {2}'", strColumn[0].Replace("'", "''"), strColumn[1].Replace("'", "''"), strColumn[2].Replace("'", "''") );

						for(int i=3 ; i < strColumn.Length ; i++ )
							strValue = string.Format( "{0},'{1}'", strValue, strColumn[i].Replace("'", "''") );

						break;

				}
				
				// All values are passed as quoted text, in the column order stored in columnsName
				// by CreateTable.
				string strCmd = string.Format( DB_Command[DB_WRITE_RECORD] , DelimitString(tbAttr.name), tbAttr.columnsName, strValue );
			
				if(ExecuteNonQuery( strCmd ) < 0)
				{
					return -1;
				}
			}
			// Returns the character count of the trimmed text, not the byte count passed in.
			return strList.Length;
		}						

		// write a dataitems record to database
		// first arugment	: table attribute
		// second argument	: byte stream buffer length
		// third argument	: byte stream buffer
		// return value		: > 0 number of bytes wrote in byte stream buffer, < 0 error
		private int WriteDataItem( DBTableAttr tbAttr, int byteCnt, IntPtr data)
		{
			int		offset		= 0;

			try
			{
				// Integer division, so a partial record at the end of the buffer is skipped. A
				// recordLength of 0 throws, and the catch below turns that into -1.
				int		recordCnt = byteCnt/tbAttr.recordLength;

				for( int row = 0; row < recordCnt; row ++)
				{
					string	strValue = string.Empty;

					// Each record starts at row times recordLength, so padding added by
					// CreateTable's rounding is skipped.
					offset = row * tbAttr.recordLength;

					// make database insert record
					for( int col = 0; col < tbAttr.columnList.Count; col++ )
					{
						switch((string)(((DBColumn)tbAttr.columnList[col]).dataType))
						{
							case "Int16":
								strValue += System.Runtime.InteropServices.Marshal.ReadInt16(data, offset).ToString();
								offset += SIZE_OF_INT16;
								break;

							case "Int32":
								strValue += System.Runtime.InteropServices.Marshal.ReadInt32( data, offset ).ToString();
								offset += SIZE_OF_INT;
								break;

							case "Double":
								// Double columns are read from 4 bytes as an Int32 and written as
								// integer text.
								strValue += System.Runtime.InteropServices.Marshal.ReadInt32( data, offset ).ToString();
								offset += SIZE_OF_INT;
								break;

							case "ASCII":
								// Reads strLen ANSI bytes, then removes NUL padding and doubles
								// single quotes. The cursor then moves by the same even-rounded
								// width that CreateTable used.
								strValue += string.Format( "'{0}'", System.Runtime.InteropServices.Marshal.PtrToStringAnsi( new IntPtr(data.ToInt32() + offset), ((DBColumn)tbAttr.columnList[col]).strLen ).Replace("\0","").Replace("'", "''") );
								offset += ((((DBColumn)tbAttr.columnList[col]).strLen + 1) / 2) * 2;
								break;

							case "Unicode":
								strValue += string.Format( "'{0}'", System.Runtime.InteropServices.Marshal.PtrToStringUni( new IntPtr(data.ToInt32() + offset), ((DBColumn)tbAttr.columnList[col]).strLen ).Replace("\0","").Replace("'", "''") );
								offset += ((DBColumn)tbAttr.columnList[col]).strLen * 2;
								break;

							case "DateTime":
								byte[]	btDateTime = new byte[6];

								for( int i=0 ; i<6 ; i++ )
									btDateTime[i] = System.Runtime.InteropServices.Marshal.ReadByte( data, offset+i );

								// The six bytes are read in reverse, byte 5 first.
								// BitConverter.ToString turns each byte into two hex digits, so
								// bytes 30 15 10 05 03 24 give '2024-03-05 10:15:30'.
								strValue += string.Format( "'20{0}-{1}-{2} {3}:{4}:{5}'",
															System.BitConverter.ToString( new byte[]{btDateTime[5]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTime[4]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTime[3]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTime[2]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTime[1]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTime[0]}, 0 ) );

								offset += System.Runtime.InteropServices.Marshal.SizeOf( typeof(byte) ) * 6;
								break;

							case "DateTime_Sub":
								byte[]	btDateTimeS = new byte[8];

								for( int i=0 ; i<8 ; i++ )
									btDateTimeS[i] = System.Runtime.InteropServices.Marshal.ReadByte( data, offset+i );

								// Same as DateTime with 8 bytes: byte 7 is the year and byte 1
								// follows a dot after the seconds. Byte 0 appears nowhere in the
								// output.
								strValue += string.Format( "'20{0}-{1}-{2} {3}:{4}:{5}.{6}'",
															System.BitConverter.ToString( new byte[]{btDateTimeS[7]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[6]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[5]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[4]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[3]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[2]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[1]}, 0 ),
															System.BitConverter.ToString( new byte[]{btDateTimeS[0]}, 0 ));

								offset += System.Runtime.InteropServices.Marshal.SizeOf( typeof(byte) ) * 8;
								break;

							default:
								break;
						}

						if( col != tbAttr.columnList.Count - 1 )
						{
							strValue += ",";
						}
					}

					if( ExecuteNonQuery( string.Format( DB_Command[DB_WRITE_RECORD], DelimitString(tbAttr.name), tbAttr.columnsName, strValue ) ) < 0 )
					{
						return -1;
					}

					// The cursor is set to the end of the record just written, so the final value
					// is recordCnt times recordLength, or 0 when no full record fit.
					offset = tbAttr.recordLength * (row+1);
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return -1;
			}

			// On success, returns the bytes used as whole records.
			return offset;
		}

		// get all record pointer
		// first arugment	: dataTable of specific table
		// second arugment	: table attribute
		// third argument	: start record index
		// fourth argument	: the number of record
		// last argument	: data pointer
		// return value		: > 0 number of bytes wrote to byte stream buffer, < 0 error
		public int GetAlRecPtr( System.Data.DataTable dataTable, DBTableAttr tbAttr, int iStart, int nRecord, IntPtr data)
		{
			int		offset = 0;

			int		iEndRecord = iStart + nRecord;;

			string	strList = string.Empty;

			// The end is clamped to the row count; a start at or past the end just writes nothing
			// and returns 0.
			if(iEndRecord > dataTable.Rows.Count)
				iEndRecord = dataTable.Rows.Count;
	
			try
			{
				for(int i=iStart ; i<iEndRecord ; i++ )
				{
					strList = string.Empty;

					// Column 0 is skipped, being the key column that CreateTable puts first, so j
					// runs from 1 to the number of described columns.
					for( int j = 1; j <= tbAttr.columnList.Count; j++ )
					{
						string strItemArray = dataTable.Rows[i].ItemArray[j].ToString();

						// The second column is split on spaces, and each piece gets a tab before
						// it. A row of "A", "x y", "m" becomes "A\tx\ty\tm\r\n".
						if( j == 2 )
						{
							string[] strDatetime = strItemArray.Split(new string[]{" "}, System.StringSplitOptions.None);

							for( int c=0 ;  c<strDatetime.Length; c++)
							{
								strList += "\t";
								strList += strDatetime[c];
							}
						}
						else
						{
							if(strList.Length > 0)
								strList += "\t";

							strList += strItemArray;
						}
					}

					strList += "\r\n";

					// Each line is copied as UTF-16 right after the previous one. The buffer must
					// have room for all of them, since no size is passed in.
					System.Runtime.InteropServices.Marshal.Copy( System.Text.Encoding.Unicode.GetBytes(strList), 0,
																	new IntPtr(data.ToInt32() + offset), strList.Length * 2);
					offset += strList.Length * 2;
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return -1;
			}

			return offset;
		}

		// get record pointer
		// first arugment	: dataTable of specific table
		// second arugment	: table attribute
		// third argument	: start record index
		// fourth argument	: the number of record
		// last argument	: data pointer
		// return value		: > 0 number of records wrote to byte stream buffer, < 0 error
		public int GetRecPtr( System.Data.DataTable dataTable, DBTableAttr tbAttr, int iStart, int nRecord, IntPtr data)
		{
			bool	IsDBNull = false;

			int		nOffset = 0;

			int		nRecordOffset = -1;

			int		iEndRecord = iStart + nRecord;;

			// A start index past the last row returns -1. Unlike GetAlRecPtr, this does not return
			// an empty success.
			if(iStart >= dataTable.Rows.Count)
				return -1;

			if(iEndRecord > dataTable.Rows.Count)
				iEndRecord = dataTable.Rows.Count;

			try
			{
				// make one row of byte stream
				for(int iRowIdx = iStart ; iRowIdx < iEndRecord ; iRowIdx++ )
				{

					// Remembers where this record began, so it can be padded to recordLength after
					// its columns are written.
					nRecordOffset = nOffset;

					for( int iColIdx = 1; iColIdx <= tbAttr.columnList.Count; iColIdx++ )
					{
						DBColumn column = (DBColumn)tbAttr.columnList[iColIdx - 1];

						// Null values skip the write and leave the bytes in the buffer as they
						// were. Most types still move the cursor by their full width.
						IsDBNull = System.Convert.IsDBNull(dataTable.Rows[iRowIdx].ItemArray[iColIdx]);

						switch((string)column.dataType)
						{
							case "Int16":
								if( !IsDBNull )
									System.Runtime.InteropServices.Marshal.WriteInt16(data, nOffset, System.Convert.ToInt16(dataTable.Rows[iRowIdx].ItemArray[iColIdx]) );

								// The cursor moves in the same widths CreateTable used, so the
								// layout matches what WriteDataItem reads.
								nOffset += SIZE_OF_INT16;
								break;

							case "Int32":
								if( !IsDBNull )
									System.Runtime.InteropServices.Marshal.WriteInt32(data, nOffset, System.Convert.ToInt32(dataTable.Rows[iRowIdx].ItemArray[iColIdx]) );

								nOffset += SIZE_OF_INT;
								break;

							case "Double":
								if( !IsDBNull )
									System.Runtime.InteropServices.Marshal.WriteInt32(data, nOffset, System.Convert.ToInt32(dataTable.Rows[iRowIdx].ItemArray[iColIdx]) );

								nOffset += SIZE_OF_INT;
								break;

							// Writes one ASCII byte per character and no terminator. The cursor
							// still moves by the even-rounded strLen, whatever the value's length.
							case "ASCII":
								if( !IsDBNull)
								{
									string value = dataTable.Rows[iRowIdx].ItemArray[iColIdx].ToString();				

									System.Runtime.InteropServices.Marshal.Copy( System.Text.Encoding.ASCII.GetBytes(value), 0,
																				new IntPtr(data.ToInt32() + nOffset), value.Length);
								}

								nOffset += ((column.strLen + 1) / 2) * 2;
								break;

							case "Unicode":

								// For operation logging tables each Unicode value starts 6 bytes
								// further on, leaving that gap unwritten.
								if(tbAttr.type == Database.TBL_OP_LOGGING)
								{
									nOffset += SIZE_OF_INT16;
									nOffset += SIZE_OF_INT;
								}

								if( !IsDBNull)
								{
									string value = dataTable.Rows[iRowIdx].ItemArray[iColIdx].ToString();				

									System.Runtime.InteropServices.Marshal.Copy( System.Text.Encoding.Unicode.GetBytes(value), 0,
																				new IntPtr(data.ToInt32() + nOffset), value.Length * 2);
								}

								nOffset += column.strLen * 2;
								break;

							case "DateTime":

								// For operation logging tables each DateTime value starts 4 bytes
								// further on.
								if(tbAttr.type == Database.TBL_OP_LOGGING)
									nOffset += SIZE_OF_INT;

								// A null DateTime leaves the cursor unmoved; the padding step
								// after the columns brings the record back to its full length.
								if(IsDBNull)
									break;

								// Each field's decimal text is parsed as hex, so second 45 is
								// stored as byte 0x45. Bytes go seconds first and year last, with
								// the year cut to two digits: 2024 becomes 0x24. This is the
								// reverse of how WriteDataItem reads them.
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Second.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Minute.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Hour.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Day.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Month.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Year.ToString().Substring(2, 2), 16 ) );
								nOffset++;
								break;

							case "DateTime_Sub":

								if(IsDBNull)
									break;

								// Byte 0 is skipped and left unwritten. Byte 1 holds hundredths of
								// a second, so 370 ms becomes 37 and is stored as 0x37. Then come
								// seconds through two-digit year, filling 8 bytes in all.
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte((((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Millisecond / 10).ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Second.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Minute.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Hour.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Day.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Month.ToString(), 16 ) );
								nOffset++;
								System.Runtime.InteropServices.Marshal.WriteByte( data, nOffset, System.Convert.ToByte(((DateTime)dataTable.Rows[iRowIdx].ItemArray[iColIdx]).Year.ToString().Substring(2, 2), 16 ) );
								nOffset++;
								break;


							default:
								break;
						}
					}

					// Moves nOffset to exactly recordLength past this record's start, covering
					// alignment padding and any null date fields.
					if((nOffset - nRecordOffset) != tbAttr.recordLength)
						nOffset += (tbAttr.recordLength - (nOffset - nRecordOffset));
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return -1;
			}

			// Returns the requested nRecord, even when fewer rows were left to write.
			return nRecord;
		}

		// functions to implement in each database access class
		// func. open database
		public abstract bool	Open();

		// func. is database created
		public abstract bool IsCreated();

		// func. create database
		public abstract bool Create();

		// func. close database
		public abstract bool Close();

		// func. excutes SQL command
		protected abstract int ExecuteNonQuery( string strCmd );

		// func. excutes query using dataset 
		public abstract bool Fill( string strCmd, ref System.Data.DataTable dt );

		// func. excutes query to get
		protected abstract object ExecuteScalar(string strCmd);

		// func. connect to database
		protected abstract bool Connect( string password );

		// func. is table already created
		abstract protected int IsTableCreated ( DBTableAttr newTableAttr );

		// func. delimits a string using delimiter
		// first argument	: inputted string
		// return value		: delimited string
		abstract protected string DelimitString(string str);
	}
}

namespace PanelExpress
{
	// Access Database
	public class Access : Database
	{
		// func. opens database
		public override bool Open()
		{
			try
			{
				// Connect must have made m_oConn first; without it this returns false with no
				// message.
				if(m_oConn != null)
				{
					if(m_oConn.State == System.Data.ConnectionState.Closed)
						m_oConn.Open();

					return true;
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			return false;
		}

		// func. create database
		public override bool Create()
		{
			try
			{
				// ADOX creates a new database file from the same connection string. The catalog's
				// ADODB connection is then closed and released, so the file is not left open.
				ADOX.CatalogClass	cat = new ADOX.CatalogClass();
				
				cat.Create(m_oConn.ConnectionString.ToString());

				ADODB.Connection catConn = cat.ActiveConnection as ADODB.Connection;

				if(catConn != null)
					catConn.Close();

				cat.ActiveConnection = null;

				return true;
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			return false;
		}

		// func. close database
		public override bool Close()
		{
			try
			{
				// Succeeds when there is no connection or it is already closed; only a throwing
				// Close returns false.
				if(m_oConn != null)
				{
					if(m_oConn.State == System.Data.ConnectionState.Open)
						m_oConn.Close();
				}

				return true;
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			return false;
		}

		// func. excutes SQL command
		protected override int ExecuteNonQuery(string strCmd)
		{
			try
			{
				System.Data.OleDb.OleDbCommand dbCmd = new System.Data.OleDb.OleDbCommand(strCmd, (System.Data.OleDb.OleDbConnection)m_oConn);

				return dbCmd.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			// -2 is the failure value that CreateTable checks for; DeleteRecord and the record
			// writers treat any negative value as failure.
			return -2;
		}	
		
		// func. excutes query using dataset 
		public override bool Fill(string strCmd, ref System.Data.DataTable dt)
		{
			try
			{
				// Each call replaces m_dbAdapter with a new adapter for this command, and rows are
				// added to dt.
				m_dbAdapter = new System.Data.OleDb.OleDbDataAdapter( strCmd , (System.Data.OleDb.OleDbConnection)m_oConn);

				m_dbAdapter.Fill(dt);

				return true;
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			return false;
		}

		// func. excutes query to get
		protected override object ExecuteScalar(string strCmd)
		{
			try
			{
				System.Data.OleDb.OleDbCommand dbCmd = new System.Data.OleDb.OleDbCommand(strCmd, (System.Data.OleDb.OleDbConnection)m_oConn);

				return dbCmd.ExecuteScalar();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			return null;
		}


		// func. connect to database
		protected override bool Connect( string password )
		{
			// A name with no dot gets ".mdb" added to the shared login info. idx is set to the old
			// length, so the extension comes out as "mdb": "Log" becomes "Log.mdb", idx 3,
			// extension Substring(4, 3).
			int idx = m_dbLoginInfo.dbName.LastIndexOf('.');

			if(idx == -1)
			{
				idx = m_dbLoginInfo.dbName.Length;
				m_dbLoginInfo.dbName += ".mdb";
			}

			string filedExt = m_dbLoginInfo.dbName.Substring(idx + 1, m_dbLoginInfo.dbName.Length - idx - 1);
			string str = "";

			// The extension check is case-sensitive: "mdb" and "accdb" each pick their OLE DB
			// provider, and anything else, "MDB" included, returns false with no connection made.
			if(filedExt == "mdb")
			{
				str = string.Format("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = {0};", m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName);
			}
			else if(filedExt == "accdb")
			{
				str = string.Format("Provider = Microsoft.ACE.OLEDB.12.0;Data Source = {0};", m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName);
			}
			else return false;

			// The connection is created but not opened; Open does that.
			m_oConn = new System.Data.OleDb.OleDbConnection(str);

			return true;
		}

		// func. is database created
		public override bool IsCreated()
		{
			// The path and name are joined with nothing between them, so dbPath must end with a
			// directory separator.
			string accessDBPath = m_dbLoginInfo.dbPath + m_dbLoginInfo.dbName;

			return (System.IO.File.Exists(accessDBPath));
		}

		// .NET type name that a column label is read back as
		private static string GetNetTypeName(string dataType)
		{
			// Maps this code's column labels to the DataType.Name that FillSchema reports: text
			// labels become String and DateTime_Sub becomes DateTime. Int16, Int32, Double and
			// DateTime pass through unchanged.
			if(dataType == "ASCII" || dataType == "Unicode")
				return "String";
			if(dataType == "DateTime_Sub")
				return "DateTime";
			return dataType;
		}

		// func. is table already created
		override protected int IsTableCreated( DBTableAttr newTableAttr )
		{
			try
			{
				// acquire the table name
				// get information
				System.Data.OleDb.OleDbConnection	conn		= (System.Data.OleDb.OleDbConnection)m_oConn;
				// Lists only user tables, which keeps system tables and views out of the name
				// search.
				System.Data.DataTable				tablelist	= conn.GetSchema( "Tables", new string[]{null, null, null, "TABLE"} );

				System.Data.DataTable tblTemp;

				foreach( System.Data.DataRow row in tablelist.Rows )
				{
					// The name comparison is case-sensitive.
					if(newTableAttr.name.Equals(row["TABLE_NAME"].ToString()))
						// acquire table details
					{
						tblTemp = new System.Data.DataTable();

						m_dbAdapter = new System.Data.OleDb.OleDbDataAdapter(string.Format("SELECT * FROM {0}", DelimitString(newTableAttr.name)), (System.Data.OleDb.OleDbConnection)m_oConn);
						m_dbAdapter.FillSchema(tblTemp, System.Data.SchemaType.Source);

						// The table must have exactly one column more than described, the leading
						// key column; any other count returns 1.
						if(newTableAttr.columnList.Count == tblTemp.Columns.Count - 1)
						{
							// skip "index" column name
							for( int i = 1; i < tblTemp.Columns.Count; i++ )
							{
								// Columns are compared in order from index 1 by name and by .NET
								// type, and text columns also by MaxLength against strLen. The
								// return value is the 1-based position of the first column that
								// differs.
								if(tblTemp.Columns[i].ColumnName.Equals(((DBColumn)newTableAttr.columnList[i - 1]).name) && tblTemp.Columns[i].DataType.Name.Equals(GetNetTypeName(((DBColumn)newTableAttr.columnList[i - 1]).dataType)))
								{
									if(tblTemp.Columns[i].DataType.Name.Equals("String") && ((DBColumn)newTableAttr.columnList[i - 1]).strLen != tblTemp.Columns[i].MaxLength)
										return i;
								}
								else return i;
							}
							// 0 means the table exists and every described column matches.
							return 0;
						}
						else return 1;
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, PanelSim.titleName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			// -1 covers both no table of that name and a thrown exception.
			return -1;
		}

		// func. delimits a string using delimiter
		// first argument	: inputted string
		// return value		: delimited string
		override protected string DelimitString(string str)
		{
			// Wraps the name in backticks and doubles any backtick inside, so a`b becomes `a``b`.
			string delimitedStr = string.Format( "`{0}`", str.Replace("`", "``") );
			
			return delimitedStr;
		}
	}

}
