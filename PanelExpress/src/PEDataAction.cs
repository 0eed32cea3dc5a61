/*
 * Holds plain data for database access. DBLoginInfo keeps connection and login settings and
 * round-trips them through XML attributes. DBTableAttr describes a table with its columns, and
 * DBDataTable ties a DataTable to database, table-attribute and data-table ids plus a use count.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    /// <summary>
    /// The string fields marshal as fixed 256-character inline buffers; the attribute names in Read
    /// and Write must stay in step.
    /// </summary>
    [Serializable()]
    public class DBLoginInfo
    {
        public int classVersion;
        public int dbType;
        public int language;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String dbName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String dbPath;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String userName;
        public bool rememberMe;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String password;

        public DBLoginInfo()
        {
            this.classVersion = 0;
            this.dbType = 0;
            this.language = 0;
            this.dbName = String.Empty;
            this.dbPath = String.Empty;
            this.userName = String.Empty;
            this.rememberMe = false;
            this.password = String.Empty;
        }

        /// <summary>
        /// Numeric and boolean attributes are converted only when present, so missing ones keep
        /// their current values, and malformed text makes Convert throw FormatException. String
        /// attributes are always assigned, and GetAttribute returns an empty string when one is
        /// missing.
        /// </summary>
        public void Read(System.Xml.XmlElement xmlElem)
        {
            string strValue = xmlElem.GetAttribute("ClassVersion");
            if (strValue.Length > 0)
                classVersion = System.Convert.ToInt32(strValue);
            strValue = xmlElem.GetAttribute("DatabaseType");
            if (strValue.Length > 0)
                dbType = System.Convert.ToInt32(strValue);
            strValue = xmlElem.GetAttribute("Language");
            if (strValue.Length > 0)
                language = System.Convert.ToInt32(strValue);
            dbName = xmlElem.GetAttribute("DatabaseName");
            dbPath = xmlElem.GetAttribute("DatabasePath");
            userName = xmlElem.GetAttribute("UserName");
            strValue = xmlElem.GetAttribute("RememberMe");
            if (strValue.Length > 0)
                rememberMe = System.Convert.ToBoolean(strValue);
            password = xmlElem.GetAttribute("Password");
        }

        public void Write(System.Xml.XmlElement xmlElem)
        {
            // ClassVersion
            xmlElem.SetAttribute("ClassVersion", classVersion.ToString());

            // DatabaseType
            xmlElem.SetAttribute("DatabaseType", dbType.ToString());

            // Language
            xmlElem.SetAttribute("Language", language.ToString());

            // DatabaseName
            String strDbName = this.dbName;

            // Only the part before the first '.' is written, e.g. "plant.mdb" is saved as "plant",
            // so a later Read gets the name without its extension.
            int splitDot = strDbName.IndexOf('.');
            if (splitDot != -1)
                strDbName = strDbName.Substring(0, splitDot);

            xmlElem.SetAttribute("DatabaseName", strDbName);

            // DatabasePath
            xmlElem.SetAttribute("DatabasePath", this.dbPath);

            // UserName
            xmlElem.SetAttribute("UserName", this.userName);

            // RememberMe
            xmlElem.SetAttribute("RememberMe", this.rememberMe.ToString());

            // Password
            xmlElem.SetAttribute("Password", this.password);
        }
    }

    public class DBTableAttr
    {
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String name;
        public int recordLength;
        public String columnsName;
        /// <summary>
        /// Created with the object so columns can be added without a null check.
        /// </summary>
        public ArrayList columnList = new ArrayList();
    }

    public class DBDataTable
    {
        public int databaseId;
        public int tableAttrId;
        public int dataTableId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String condition;
        public DataTable dataTable;
        public int nUsedCount;

        public DBDataTable()
        {
            this.databaseId = 0;
            this.tableAttrId = 0;
            this.dataTableId = 0;
            // A new table entry starts with a use count of 1 rather than 0.
            nUsedCount = 1;
        }
    }
}
