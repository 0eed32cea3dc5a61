/*
 * Declares two plain integer rectangle structs, one holding four edge coordinates and one holding
 * an origin plus width and height.
 */
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;
using peDnn;
using System.Data.OleDb;
using ADODB;
using adodbx = ADODB;
using adox = ADOX;
using Excel = Microsoft.Office.Interop.Excel;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
namespace PanelExpress {
    /// <summary>
    /// Width here is right minus left, so left 10 and right 40 gives width 30.
    /// </summary>
    internal struct Rect_PV {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
    internal struct RectWH_PV {
        public int x;
        public int y;
        public int width;
        public int height;
    }
}
