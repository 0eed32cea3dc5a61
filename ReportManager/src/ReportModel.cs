using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PanelExpress.Tests")]

namespace ReportManager
{
    // The report data model that Report.cs reads and writes, and the enums and constants it uses.
    // Plain classes: the forms change items of the lists in place.

    /// <summary>Date and time formats; the order is the one of the switches in Report.FormatDate/FormatTime and CreateExpression.</summary>
    internal enum DateTimeFormat
    {
        yyyyMMdd = 0, yyMMdd, MMddyy, ddMMyy, yy_MM_dd, MM_dd_yy, dd_MM_yy, yy_MM_dd_S, MM_dd_yy_S, dd_MM_yy_S,
        hmm24 = 0, hms24 = 1
    }

    internal enum PageNumberFormat { nnn = 0, HnnnH }
    internal enum TotalPageFormat { nnn = 0, SnnnS }

    /// <summary>Data set of a report; the same byte as ReportInputAttr.dataSource.</summary>
    internal enum DataType { Alarms = 0, OperationHistories, Dataloggers, Recipes, Unknown }

    internal enum AlignmentType { alRight = 0, alCenter = 1, alLeft = 2 }

    internal enum SectionType { Header, Title, Table, Chart, Tail, Footer }

    internal static class ChartProperty
    {
        public enum AttrType : byte { atBG = 0, atPLOT = 1, atLEGEND = 2, atC_LINEAR = 3 }
    }

    internal static class DataConvert
    {
        /// <summary>Pixels per centimetre at 72 dpi (72 / 2.54).</summary>
        public const float CMTOPX = 28.346f;
    }

    internal static class GlobalClass
    {
        /// <summary>True when the library runs inside a program (not in a forms designer).</summary>
        public static bool RunTimeMode = true;
    }

    internal class TextStyle
    {
        public int ID = -1;
        public string caption = "";
        public Color color = Color.Black;
        public Font font = Control.DefaultFont;
        public int align = (int)AlignmentType.alCenter;
        public Color bgColor = Color.Transparent;
        public Point location = new Point(0, 0);
        public Size size = new Size(100, 20);
        public bool tbVisible;
        public int borderStyle;
        public Color borderColor = Color.Black;
        public float borderWidth = 1;
        public int dateFormat;
        public int timeFormat;
        public int pageNumFormat;
        public int totalPageFormat;
        public int space = 4;
        /// <summary>True: the text starts a new row; false: it sits on the row of the text before it.</summary>
        public bool position = true;
        public SectionType type;
    }

    internal class ReportText
    {
        public bool visible;
        public int height = 30;
        public TextStyle primary = new TextStyle();
        public ArrayList texts = new ArrayList();
    }

    internal class TableGrids
    {
        public int borderStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float borderWidth = 1;
        public Color borderColor = Color.Black;
        public int headerGridStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float headerGridWidth = 1;
        public Color headerGridColor = Color.Black;
        public int dataGridStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float dataGridWidth = 1;
        public Color dataGridColor = Color.Black;
    }

    internal class ReportTable
    {
        public int autoFormat;
        public Point location = new Point(0, 0);
        public Font headerFont = Control.DefaultFont;
        public int headerHeight = 20;
        public int headerAlignment = (int)AlignmentType.alCenter;
        public Font dataFont = Control.DefaultFont;
        public int dataRowHeight = 20;
        public TableGrids grids = new TableGrids();
        public bool showTable;
        public ArrayList columnsStyle = new ArrayList();
    }

    internal class TableColumnStyle
    {
        public int ID = -1;
        public int width = 80;
        public string headerText = "";
        public string headerCaption = "";
        public Color headTextColor = Color.Black;
        public Color headBgColor = Color.Transparent;
        public Color dataGridDataColor = Color.Black;
        public Color dataGridForeColor = Color.Black;
        public Color dataGridBackColor = Color.Transparent;
        public int dataGridAlign = (int)AlignmentType.alCenter;
        public int dateFormat;
        public int timeFormat;
    }

    internal class ChartArea
    {
        public int borderStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float borderWidth = 1;
        public Color borderColor = Color.Black;
        public Color fillColor = Color.White;
        public int gradientType = (int)ReportChart.ChartGradientType.gtNone;
        public Color gradientEndColor = Color.White;
    }

    internal class ChartGeneral
    {
        public Point location = new Point(0, 0);
        public int chartWidth = 400;
        public int chartHeight = 300;
        public int chartType = (int)ReportChart.ChartType.ctLine;
        public int chartSubType;
        public string titleText = "";
        public Font titleFont = Control.DefaultFont;
        public Color titleColor = Color.Black;
    }

    internal class ChartLegend
    {
        public bool visible = true;
        public int layout;
        public string location = "RightCenter";
        public bool showInPlotArea;
        public ChartArea style = new ChartArea();
        public Font labelFont = Control.DefaultFont;
        public Color lableColor = Color.Black;
    }

    internal class ChartAxisAdvStyle
    {
        public bool margin;
        public bool reverse;
        public bool interlaced;
    }

    internal class ChartAxis
    {
        public string titleText = "";
        public Font titleFont = Control.DefaultFont;
        public Color titleColor = Color.Black;
        public int titleAlign = (int)AlignmentType.alCenter;
        public int majorGridInterval = 5;
        public int majorGridStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float majorGridWidth = 1;
        public Color majorGridColor = Color.Gray;
        public bool majorGridVisible = true;
        public int minorGridInterval;
        public int minorGridStyle = (int)ReportChart.ChartLineStyle.cSolid;
        public float minorGridWidth = 1;
        public Color minorGridColor = Color.Silver;
        public bool minorGridVisible;
        public int majorTick;
        public int minorTick;
        public int maxMark = 100;
        public int minMark;
        public bool showLabel = true;
        public ChartAxisAdvStyle advancedStyle = new ChartAxisAdvStyle();
    }

    internal class ChartCategory
    {
        public string dataItem = "";
        public int format;
        public int ID = -1;
    }

    internal class ChartValue
    {
        public string seriesLabel = "";
        public string dataItem = "";
        public string format = "";
        public ChartArea connectedLine = new ChartArea();
        public int pointMarkerSize = 5;
        public int pointMarkerType;
        public bool pointMarkerVisibel;
        public string pointValueLocation = "Top";
        public int pointValueAngle;
        public Font pointValueFont = Control.DefaultFont;
        public Color pointValueColor = Color.Black;
        public string pointValue = "";
        public bool pointValueVisible;
        public int ID = -1;
    }

    internal class ReportChart
    {
        /// <summary>Line styles as CBLineType lists them; 3 (none) is what auto formats 2 and 3 put on the grid lines.</summary>
        public enum ChartLineStyle { cSolid = 0, cDashed, cDotted, cNone, cDouble }
        public enum ChartGradientType { gtNone = 0, gtLeftRight, gtTopBottom, gtCenter, gtDiagonalLeft, gtDiagonalRight, gtHorizontalCenter, gtVerticalCenter }
        public enum ChartType { ctLine = 0, ctScatter, ctColumn, ctBar, ctArea, ctPie }

        public bool visible;
        public ChartGeneral general = new ChartGeneral();
        public ChartArea bgArea = new ChartArea();
        public ChartArea plotArea = new ChartArea();
        public ChartLegend legend = new ChartLegend();
        public ChartAxis xAxis = new ChartAxis();
        public ChartAxis yAxis = new ChartAxis();
        public ChartCategory xDataSet = new ChartCategory();
        public ArrayList yDataSets = new ArrayList();
    }

    /// <summary>
    /// One column of a Register/Coil data set; the field types fix the layout of the host's
    /// column buffer (FmPmReportManager.ReadColumnsData).
    /// </summary>
    public class ColumnAttr
    {
        public string name = "";
        public byte dataType;
        public byte strLen;
        public byte displayType;
        public byte nDigit;
        public byte nFracDigit;
        public byte scaling;
        public float gain;
        public float offset;
        public byte rangeCheck;
        public byte iTextTable;
        public ushort firstStrNo;
        public ushort lastStrNo;
    }

    /// <summary>Paper: size is the index Custom/Letter/A5/A4, direction 0 portrait 1 landscape; lengths in cm.</summary>
    internal class PageSetup
    {
        public int size = 3;
        public int direction;
        public float width = 21.0f;
        public float height = 29.7f;
        public float leftMargin = 2;
        public float topMargin = 2;
        public float rightMargin = 2;
        public float bottomMargin = 2;

        /// <summary>Shown in the paper-size row of the property pane.</summary>
        public override string ToString() => width + " x " + height + " cm";
    }

    /// <summary>What the host tells about a report: id, name, data source (a ParameterDataSources value) and layout bits (Report.TITLE...).</summary>
    public class ReportInputAttr
    {
        public byte rptId;
        public byte dataSource;
        public byte dataSourceId;
        public byte layout;
        public string name = "";
        public string dataSourceIdStr = "";
    }

    internal class ReportInputSets
    {
        public ReportInputAttr inputAttr = new ReportInputAttr();
        /// <summary>Column name (string) or ColumnAttr → column id.</summary>
        public Dictionary<object, int> columnsAttr = new Dictionary<object, int>();
    }

    /// <summary>Value of a property row edited by SubUIEditor: the table it belongs to and its section.</summary>
    internal class SubPropertiesInputSets
    {
        public ReportAttr parentForm;
        public SectionType type;
        public override string ToString() => "...";
    }

    /// <summary>Sent to the host (message 10005) to ask for a report's data; same layout as MainForm.ReportRefreshMessage.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ReportRefreshMessage
    {
        public byte rptId;
        public byte dataSource;
        public byte dataSourceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string condition;
    }

    internal partial class Report
    {
        /// <summary>Bits of ReportInputAttr.layout: which sections a new report has.</summary>
        public const byte TAIL = 0x01;
        public const byte TITLE = 0x02;
        public const byte HEADER_FOOTER = 0x04;
        public const byte CHART = 0x08;
        public const byte TABLE = 0x10;

        public enum ALIGN { RIGHT = 0, CENTER = 1, LEFT = 2 }

        /// <summary>Data type of a register column (ColumnAttr.dataType).</summary>
        public enum DATATYPE { BOOL = 0, BYTE, WORD, DWORD, CHAR, SHORT, LONG, FLOAT, STRING, WSTRING }

        /// <summary>Display type of a register column (ColumnAttr.displayType).</summary>
        public enum DATADISPLAYTYPE
        {
            DECIMAL = 0, DECIMAL32, SIGNED_DEC, SIGNED_DEC32, HEX, HEX32, OCTAL, OCT32, PASSWORD, PHPP,
            UTF8, ASCII, UNICODE, HEX16, ALRINO_CDC, HEX8, SIGN8, RADIX40, EXPONENT, BINARY8, BINARY16, BINARY32,
            UTF8_CHINESE, UTF16_CHINESE
        }
    }
}
