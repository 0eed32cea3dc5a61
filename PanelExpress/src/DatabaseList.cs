using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;

namespace PanelExpress
{
    /// <summary>
    /// Holds two lists of login records: open Database objects and saved DBLoginInfo entries.
    /// Serialize moves them to and from an XML document rooted at a DatabaseLoginInfo element.
    /// </summary>
    public class DatabaseList
    {
        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> PROPERTIES <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
        /// <summary>
        /// Database objects, each carrying its DBLoginInfo in m_dbLoginInfo; IsDbExist searches it
        /// and Serialize writes it.
        /// </summary>
        public ArrayList m_list = new ArrayList();
        /// <summary>
        /// DBLoginInfo entries that Serialize fills when reading; IsUserLoginInfoExist searches it.
        /// </summary>
        public ArrayList  m_userLoginInfoList = new ArrayList();

        #endregion

 
        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> METHODS <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
        /// <summary>
        /// Returns the position of the first saved entry with the same database name and type, or
        /// -1 if none matches.
        /// </summary>
        public int IsUserLoginInfoExist(DBLoginInfo dbLoginInfo)
        {
           //return the index of the user-login if it exists
            for (int x = 0; x < m_userLoginInfoList.Count; x++)
            {
                // The name is matched with Equals, so case must match, unlike the case-insensitive
                // name test in IsDbExist.
                if (((DBLoginInfo)m_userLoginInfoList[x]).dbName.Equals(dbLoginInfo.dbName) &&
                    ((DBLoginInfo)m_userLoginInfoList[x]).dbType.Equals(dbLoginInfo.dbType)
                )
                {   return x;
                }
            }
            
            //not found
            return -1;
        }

        /// <summary>
        /// Returns the index of the first Database whose login matches on all six fields, or -1.
        /// </summary>
        public int IsDbExist(DBLoginInfo dbLoginInfo)
        {
            //return the index of the specified database
            for (int x=0;x<m_list.Count;x++)
            {
                Database db = (Database)m_list[x];

                // Class version, type and language must match exactly; name, path and user name
                // ignore case.
                if (db.m_dbLoginInfo.classVersion.Equals(dbLoginInfo.classVersion) &&
                    db.m_dbLoginInfo.dbType.Equals(dbLoginInfo.dbType) &&
                    db.m_dbLoginInfo.language.Equals(dbLoginInfo.language) &&
                    String.Compare(db.m_dbLoginInfo.dbName,dbLoginInfo.dbName,true) == 0 &&
                    String.Compare(db.m_dbLoginInfo.dbPath,dbLoginInfo.dbPath,true) == 0 &&
                    String.Compare(db.m_dbLoginInfo.userName,dbLoginInfo.userName,true) == 0)
                {
                    return x;
                }
            }
            //not found
            return -1;
        }

        public void Serialize(XmlDocument xmlDoc, Boolean isReading)
        {
            XmlNode node = null;
            //if isReading is true, it means to read from the file
            if (isReading)
            {
                // An empty document leaves m_userLoginInfoList as it was, since the Clear below is
                // skipped.
                if (xmlDoc.ChildNodes.Count > 0)
                {
                    //load database login info node
                    m_userLoginInfoList.Clear();
                    // The path is relative to the document, so only a root element with this name
                    // is found.
                    node = (XmlElement)xmlDoc.SelectSingleNode("DatabaseLoginInfo");
                    if (node != null)
                    {
                        // Each child element becomes one entry, in document order; child names are
                        // not checked.
                        for (int x = 0; x < node.ChildNodes.Count; x++)
                        {
                            DBLoginInfo dbLoginInfo = new DBLoginInfo();
                            dbLoginInfo.Read((XmlElement)node.ChildNodes[x]);
                            m_userLoginInfoList.Add(dbLoginInfo);
                        }
                    }
                }
            }
            //if isReading is false it means to write from the member variables to the XMLDocument
            else
            {
                if (xmlDoc.ChildNodes.Count > 0)
                {
                    //clear database login info node
                    node = xmlDoc.SelectSingleNode("DatabaseLoginInfo");
                    if (node != null) node.RemoveAll();
                }
                // Reached when the document was empty or its root has another name; the new
                // element then takes the place of the existing root.
                if (node == null)
                {
                    //write new one
                    node = xmlDoc.CreateElement("DatabaseLoginInfo");
                    if (xmlDoc.DocumentElement != null) xmlDoc.ReplaceChild(node, xmlDoc.DocumentElement);
                    else xmlDoc.AppendChild(node);
                }
                // Entries come from the Database objects in m_list, not from m_userLoginInfoList.
                for (int x = 0; x < this.m_list.Count; x++)
                { 
                    Database db = (Database)m_list[x];
                    // Names run LoginInfo_0, LoginInfo_1 and so on, following list order.
                    XmlElement elem = xmlDoc.CreateElement(String.Format("LoginInfo_{0}", x.ToString()));
                    db.m_dbLoginInfo.Write(elem);
                    node.AppendChild(elem);
                }
            }
        }

        #endregion
    }
}
