// Stand-in for the ADOX and ADODB COM libraries (Microsoft ADO Ext. for DDL and Security, ActiveX Data
// Objects) that Access.cs uses to create .mdb/.accdb files and rename tables. There is no COM and no Jet/ACE
// here, so both refuse: Catalog.Create makes no file and returns null; Connection.Open throws.
using System;

namespace ADOX
{
    public class Catalog
    {
        public object ActiveConnection;
        public Tables Tables = new Tables();
        public object Create(string connectString) { return null; }
    }

    public class CatalogClass : Catalog { }

    public class Tables
    {
        public Table this[object item] { get { throw new NotSupportedException("ADOX is not available on this system."); } }
    }

    public class Table
    {
        public string Name;
    }
}

namespace ADODB
{
    public class Connection
    {
        public void Open(string connectionString, string userID, string password, int options)
        {
            throw new NotSupportedException("ADODB is not available on this system.");
        }
        public void Close() { }
        // Open always throws, so the connection never leaves the closed state.
        public int State { get { return (int)ObjectStateEnum.adStateClosed; } }
    }

    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }

    public class ConnectionClass : Connection { }
}
