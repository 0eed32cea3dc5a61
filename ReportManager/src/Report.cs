/*
 * Holds one report's layout (data-set fields, page setup, header, title, table, chart, tail and
 * footer) and moves it to and from XML. Read walks the child elements of a report node and fills
 * each section through private Read helpers built on the overloaded GetAttribute readers; it
 * raises a show flag for each section marked visible. Write mirrors this with Write helpers and
 * emits only the sections whose show flag is set. The DataSet has to be read first, because table
 * columns, the chart category and chart series look up their numeric IDs by name in
 * Attr.columnsAttr. Static helpers turn captions holding placeholders such as [Date] or [Page#]
 * into expressions over Globals!ExecutionTime, Globals!PageNumber and Globals!TotalPages. Others
 * convert fonts, points, sizes, rectangles and colours to and from the comma-separated text stored
 * in attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

namespace ReportManager
{
    internal partial class Report
    {
        /// <summary>
        /// Stands in for a field or series named "XAxis" once it has been read. The ColumnAttr
        /// reader swaps the name, and ReadDataSet then gives such a column the ID -1 without
        /// advancing its counter.
        /// </summary>
        public const string xAxis = "FE12C322_B900_47ee_9029_99AAAF1CA37C";
        /// <summary>
        /// Stands in for "YAxis" in the same way. ReadChartValueGroup swaps a series DataItem of
        /// "YAxis" for this value as well, so the series finds that column and takes its ID of -1.
        /// </summary>
        public const string yAxis = "ED6ACC34_2F1A_4f7f_84F9_D9FA30211D57";
        public const string dateTime = "Date_Time";

        /// <summary>
        /// Section flags. Read sets a flag to true only when its section element exists and its
        /// Visible attribute is "1", and nothing shown here sets one back to false. Write emits
        /// Header, Title, Table, Chart, Tail and Footer only when the matching flag is true, so a
        /// section read with Visible "0" is not written out again.
        /// </summary>
        public bool showHeader;
        public bool showTitle;
        public bool showTail;
        public bool showTable;
        public bool showChart;
        public bool showFooter;

        /// <summary>
        /// Report properties
        /// </summary>
        public ReportInputSets Attr = new ReportInputSets();
        /// <summary>
        /// Header, Title, Tail and Footer each keep their first TextItem in primary and any further
        /// items in texts. The Read helpers make that split and Write restores the same order.
        /// </summary>
        public ReportText Header = new ReportText();
        public ReportText Title = new ReportText();
        public ReportTable Table = new ReportTable();
        public ReportChart Chart = new ReportChart();
        public ReportText Tail = new ReportText();
        public ReportText Footer = new ReportText();
        public PageSetup PageSetup = new PageSetup();
        public string language = "en";
        public int appType = 1;

        /// <summary>
        /// Builds an expression, not a formatted string. Each part is a Year, Month or Day call on
        /// Globals!ExecutionTime, the parts are joined with &amp; and quoted separators, and
        /// Right(...,2) keeps the last two digits of the year. For MM_dd_yy the result is
        /// Month(Globals!ExecutionTime) &amp; "." &amp; Day(Globals!ExecutionTime)&amp; "." &amp;
        /// Right(Year(Globals!ExecutionTime),2).
        /// </summary>
        internal static string FormatDate(int format)
        {
            string expression = "";
            // The argument is wrapped in parentheses so it can be appended directly after a
            // function name such as Year or Month.
            string executionTime = "(Globals!ExecutionTime)";

            switch (format)
            {
                case (int)DateTimeFormat.yyyyMMdd:
                    expression = "Year" + executionTime + " & \"-\" & Month" + executionTime + " & \"-\" & Day" + executionTime;
                    break;
                case (int)DateTimeFormat.yyMMdd:
                    expression = "Right(Year" + executionTime + ",2) & \"-\" & Month" + executionTime + " & \"-\" & Day" + executionTime;
                    break;
                case (int)DateTimeFormat.MMddyy:
                    expression = "Month" + executionTime + " & \"-\" & Day" + executionTime + "& \"-\" & Right(Year" + executionTime + ",2)";
                    break;
                case (int)DateTimeFormat.ddMMyy:
                    expression = "Day" + executionTime + " & \"-\" & Month" + executionTime + "& \"-\" & Right(Year" + executionTime + ",2)";
                    break;
                // From here the yy_MM_dd, MM_dd_yy and dd_MM_yy cases use dots as separators, the
                // three _S cases use slashes, and the cases above use dashes.
                case (int)DateTimeFormat.yy_MM_dd:
                    expression = "Right(Year" + executionTime + ",2) & \".\" & Month" + executionTime + " & \".\" & Day" + executionTime;
                    break;
                case (int)DateTimeFormat.MM_dd_yy:
                    expression = "Month" + executionTime + " & \".\" & Day" + executionTime + "& \".\" & Right(Year" + executionTime + ",2)";
                    break;
                case (int)DateTimeFormat.dd_MM_yy:
                    expression = "Day" + executionTime + " & \".\" & Month" + executionTime + "& \".\" & Right(Year" + executionTime + ",2)";
                    break;
                case (int)DateTimeFormat.yy_MM_dd_S:
                    expression = "Right(Year" + executionTime + ",2) & \"/\" & Month" + executionTime + " & \"/\" & Day" + executionTime;
                    break;
                case (int)DateTimeFormat.MM_dd_yy_S:
                    expression = "Month" + executionTime + " & \"/\" & Day" + executionTime + "& \"/\" & Right(Year" + executionTime + ",2)";
                    break;
                case (int)DateTimeFormat.dd_MM_yy_S:
                    expression = "Day" + executionTime + " & \"/\" & Month" + executionTime + "& \"/\" & Right(Year" + executionTime + ",2)";
                    break;
                // Any code not listed, out-of-range values included, gives the same
                // four-digit-year, dash-separated expression as yyyyMMdd, so callers always get a
                // usable expression.
                default:
                    expression = "Year" + executionTime + " & \"-\" & Month" + executionTime + " & \"-\" & Day" + executionTime;
                    break;
            }

            return expression;
        }

        /// <summary>
        /// The expression starts with a quoted space, so a time placed after a date in the same
        /// caption reads as date, space, time. hmm24 and any unknown code give Hour and Minute
        /// joined by ":". hms24 adds ":" and Second, as in " " &amp; Hour(Globals!ExecutionTime)
        /// &amp; ":" &amp; Minute(Globals!ExecutionTime) &amp; ":" &amp;
        /// Second(Globals!ExecutionTime).
        /// </summary>
        internal static string FormatTime(int format)
        {
            string expression = "";
            string executionTime = "(Globals!ExecutionTime)";

            switch (format)
            {
                case (int)DateTimeFormat.hmm24:
                    expression = "\" \" & Hour" + executionTime + " & \":\" & Minute" + executionTime;
                    break;
                case (int)DateTimeFormat.hms24:
                    expression = "\" \" & Hour" + executionTime + " & \":\" & Minute" + executionTime + " & \":\" & Second" + executionTime;
                    break;
                default:
                    expression = "\" \" & Hour" + executionTime + " & \":\" & Minute" + executionTime;
                    break;
            }

            return expression;
        }

        /// <summary>
        /// nnn and any unknown code give the bare (Globals!PageNumber). HnnnH wraps it in dash
        /// literals, so page 3 renders as -3-.
        /// </summary>
        internal static string FormatPageNumber(int format)
        {
            string expression = "";

            switch (format)
            {
                case (int)PageNumberFormat.nnn:
                    expression = "(Globals!PageNumber)";
                    break;
                case (int)PageNumberFormat.HnnnH:
                    expression = "\"-\" & (Globals!PageNumber) & \"-\"";
                    break;
                default:
                    expression = "(Globals!PageNumber)";
                    break;
            }

            return expression;
        }

        /// <summary>
        /// nnn and unknown codes give the bare (Globals!TotalPages). SnnnS puts a slash literal in
        /// front of it, so a caption "[Page#][Total#]" with nnn and SnnnS renders page 3 of 10 as
        /// 3/10.
        /// </summary>
        internal static string FormatTotalPages(int format)
        {
            string expression = "";

            switch (format)
            {
                case (int)TotalPageFormat.nnn:
                    expression = "(Globals!TotalPages)";
                    break;
                case (int)TotalPageFormat.SnnnS:
                    expression = "\"/\" & (Globals!TotalPages)";
                    break;
                default:
                    expression = "(Globals!TotalPages)";
                    break;
            }

            return expression;
        }

        /// <summary>
        /// Joins the pieces from ParseTextCaption into one expression. Each piece is prefixed with
        /// "&amp; ". A placeholder becomes the Format expression selected by the matching format
        /// field, and any other piece becomes a quoted literal. Example: ["Page ", "[Page#]"] with
        /// pageNumFormat nnn builds &amp; "Page "&amp; (Globals!PageNumber), and the first &amp; is
        /// then cut off. n counts the placeholders seen.
        /// </summary>
        internal static string GroupExpression(TextStyle format, List<string> items, ref bool onlyText)
        {
            string expression ="";
            string txtContent ="";
            int n = 0;
            for (int i = 0; i < items.Count; i++)
            {
                string val = items[i];
                // The raw pieces are collected as well, for the plain-text result returned when no
                // placeholder turns up.
                txtContent += val;
                switch (val)
                {
                    case "[Date]":
                        expression += "& " + FormatDate(format.dateFormat);
                        n++;
                        break;
                    case "[Time]":
                        expression += "& " + FormatTime(format.timeFormat);
                        n++;
                        break;
                    case "[Page#]":
                    // [Page#] and [PageNumber] are aliases, as are [Total#] and [TotalPages].
                    // ParseTextCaption can return any of these four forms.
                    case "[PageNumber]":
                        expression += "& " + FormatPageNumber(format.pageNumFormat);
                        n++;
                        break;
                    case "[Total#]":
                    case "[TotalPages]":
                        expression += "& " + FormatTotalPages(format.totalPageFormat);
                        n++;
                        break;
                    default:
                        expression += "& \"" + val + "\"";
                        break;
                }
            }

            // Substring(1, Length - 1) removes only the first character, the leading &, which
            // leaves a space in front of the first part. Without any placeholder the expression
            // built above is dropped and the joined plain text is returned instead.
            if (n > 0)
                expression = expression.Substring(1, expression.Length - 1);
            else
            {
                // onlyText is only ever set to true here, so the caller has to start it at false.
                // When true, the result is the unquoted caption text rather than an expression.
                onlyText = true;
                expression = txtContent;
            }

            return expression;
        }

        /// <summary>
        /// Splits a caption into literal text and placeholders, in order, for GroupExpression. The
        /// first pass splits on '[' and ']' only to spot the six known words, and records a
        /// bracketed mark when that [word] is found after the previous one. The second pass cuts
        /// the caption at those marks. An empty caption returns null, and a caption with no
        /// placeholder returns a one-item list.
        /// </summary>
        internal static List<string> ParseTextCaption(string caption)
        {
            if (caption.Length == 0)
                return null;

            int tempIndexValue = 0;
            List<string> result = new List<string>();
            List<string> marks = new List<string>();

            string tempString = "";
            // Example: "Page [Page#] of [Total#]" splits into "Page ", "Page#", " of ", "Total#"
            // and "". That gives the marks [Page#], found at 5, and [Total#], found at 16.
            string[] subString = caption.Split(new char[] { '[', ']' });
            for (int i = 0; i < subString.Length; i++)
            {
                tempString = subString[i];
                switch (tempString)
                {
                    case "Date":
                    case "Time":
                    case "Page#":
                    case "PageNumber":
                    case "Total#":
                    case "TotalPages":
                        // The bracketed form is searched for, so the bare word in the text before
                        // it is not taken for it. A segment with no placeholder ahead adds no mark.
                        int found = caption.IndexOf("[" + tempString + "]", tempIndexValue);
                        if (found != -1)
                        {
                            marks.Add("[" + tempString + "]");
                            // Moves past the placeholder, so the next search starts after it.
                            tempIndexValue = found + tempString.Length + 2;
                        }
                        break;
                    default:
                        break;
                }
            }

            // With no placeholder the whole caption is returned as one literal, brackets included,
            // so "[Note]" stays "[Note]".
            if (marks.Count == 0)
                result.Add(caption);
            else
            {
                // tempLastIndexValue marks the end of the previous placeholder. Each mark is
                // searched for from there, the text before it is added if any, then the mark
                // itself. The cursor then moves past the mark by its length: 6 for [Date] and
                // [Time], 7 for [Page#], 8 for [Total#], and 12 for [PageNumber] and [TotalPages].
                int tempLastIndexValue = 0;
                int tempNextIndexValue = 0;
                string temp;
                for (int i = 0; i < marks.Count; i++)
                {
                    switch (marks[i])
                    {
                        case "[Date]":
                            tempNextIndexValue = caption.IndexOf("[Date]", tempLastIndexValue);
                            // Placeholders that touch, or a caption that starts with one, leave a
                            // zero-length gap, so no empty literal is added.
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 6;
                            break;
                        case "[Time]":
                            tempNextIndexValue = caption.IndexOf("[Time]", tempLastIndexValue);
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 6;
                            break;
                        case "[Page#]":
                            tempNextIndexValue = caption.IndexOf("[Page#]", tempLastIndexValue);
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 7;
                            break;
                        case "[PageNumber]":
                            tempNextIndexValue = caption.IndexOf("[PageNumber]", tempLastIndexValue);
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 12;
                            break;
                        case "[Total#]":
                            tempNextIndexValue = caption.IndexOf("[Total#]", tempLastIndexValue);
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 8;
                            break;
                        case "[TotalPages]":
                            tempNextIndexValue = caption.IndexOf("[TotalPages]", tempLastIndexValue);
                            if (tempNextIndexValue - tempLastIndexValue > 0)
                            {
                                temp = caption.Substring(tempLastIndexValue, tempNextIndexValue - tempLastIndexValue);
                                result.Add(temp);
                            }
                            result.Add(marks[i]);
                            tempLastIndexValue = tempNextIndexValue + 12;
                            break;
                        default:
                            break;
                    }
                }
                // Adds any text after the last mark. In the example [Total#] ends at 24, the
                // caption's length, so nothing is added and the result is "Page ", "[Page#]", " of
                // ", "[Total#]".
                if (tempLastIndexValue != caption.Length)
                {
                    string lastText = caption.Substring(tempLastIndexValue, caption.Length - tempLastIndexValue);
                    result.Add(lastText);
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a data-type code and a culture to a data-set name. Write always passes "en", and
        /// GetDataType accepts each English name given here, so the DataSet Name round-trips. zh-TW
        /// returns the same names as zh-CN. An unknown culture or code returns an empty string,
        /// which GetDataType turns into Unknown.
        /// </summary>
        internal static string GetDataSetName(byte dataType, string culture)
        {
            string dataSetName = "";
            switch (culture)
            {
                case "en":
                    switch (dataType)
                    {
                        case (int)DataType.Alarms:
                            dataSetName = "Alarms";
                            break;
                        case (int)DataType.OperationHistories:
                            dataSetName = "OperationLogging";
                            break;
                        case (int)DataType.Dataloggers:
                            dataSetName = "DataLoggers";
                            break;
                        case (int)DataType.Recipes:
                            dataSetName = "Recipes";
                            break;
                        default:
                            break;
                    }
                    break;
                case "zh-CN":
                    switch (dataType)
                    {
                        case (int)DataType.Alarms:
                            dataSetName = "警报";
                            break;
                        case (int)DataType.OperationHistories:
                            dataSetName = "操作记录";
                            break;
                        case (int)DataType.Dataloggers:
                            dataSetName = "数据收集器";
                            break;
                        case (int)DataType.Recipes:
                            dataSetName = "配方";
                            break;
                        default:
                            break;
                    }
                    break;
                case "zh-TW":
                    switch (dataType)
                    {
                        case (int)DataType.Alarms:
                            dataSetName = "警报";
                            break;
                        case (int)DataType.OperationHistories:
                            dataSetName = "操作记录";
                            break;
                        case (int)DataType.Dataloggers:
                            dataSetName = "数据收集器";
                            break;
                        case (int)DataType.Recipes:
                            dataSetName = "配方";
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return dataSetName;
        }

        /// <summary>
        /// Turns a DataSet Name back into a data-type code and also accepts the singular spellings
        /// "AlarmHistory", "DataLogger" and "Recipe". Matching is exact and case-sensitive, so any
        /// other name, the localized ones included, gives Unknown. The result becomes
        /// Attr.inputAttr.dataSource, whose value below 2 decides how fields are read and written.
        /// </summary>
        internal static byte GetDataType(string name)
        {
            switch (name)
            {
                case "AlarmHistory":
                case "Alarms":
                    return (int)DataType.Alarms;
                case "OperationLogging":
                    return (int)DataType.OperationHistories;
                case "DataLogger":
                case "DataLoggers":
                    return (int)DataType.Dataloggers;
                case "Recipe":
                case "Recipes":
                    return (int)DataType.Recipes;
                default:
                    return (int)DataType.Unknown;
            }
        }

        /// <summary>
        /// Converts an AlignmentType code to "Right", "Center" or "Left". Any other code falls back
        /// to "Center", the same as alCenter.
        /// </summary>
        internal static string GetStrAlignType(int type)
        {
            switch (type)
            {
                case (int)AlignmentType.alRight:
                    return "Right";
                case (int)AlignmentType.alCenter:
                    return "Center";
                case (int)AlignmentType.alLeft:
                    return "Left";
                default:
                    return "Center";
            }
        }

        #region transform fuctions
        /// <summary>
        /// Reads the text Font2Str writes. The name is everything before the first comma, the size
        /// runs to the second comma or to the end, and each style flag is set by searching the
        /// whole string for its word. "Arial,9.75,Bold,Italic," gives Arial at 9.75 with bold and
        /// italic. Text with no comma throws, because Substring gets a length of -1.
        /// </summary>
        internal static Font Str2Font(string strfont)
        {
            FontStyle style = FontStyle.Regular;
            if (strfont.Contains("Bold"))
                style |= FontStyle.Bold;
            if (strfont.Contains("Italic"))
                style |= FontStyle.Italic;
            if (strfont.Contains("Underline"))
                style |= FontStyle.Underline;
            if (strfont.Contains("Strikeout"))
                style |= FontStyle.Strikeout;

            string name = "";
            string strSize = "";
            int first = strfont.IndexOf(',', 0);
            name = strfont.Substring(0, first);
            int second = strfont.IndexOf(',', first + 1);
            if (second == -1) second = strfont.Length;
            strSize = strfont.Substring(first + 1, second - first - 1);
            // The size is parsed in the current culture, the same culture Font2Str uses to format
            // it, and a non-numeric size throws FormatException.
            float size = (float)Convert.ToDouble(strSize);

            return new Font(name, size, style);
        }

        /// <summary>
        /// Writes the name, the size, then one word per set style, each followed by a comma except
        /// Strikeout. A regular Arial of size 10 gives "Arial,10,", and Str2Font reads that back.
        /// </summary>
        internal static string Font2Str(Font font)
        {
            string strFont = font.Name + "," + font.Size.ToString() + ",";
            if (font.Bold)
                strFont += "Bold,";
            if (font.Italic)
                strFont += "Italic,";
            if (font.Underline)
                strFont += "Underline,";
            if (font.Strikeout)
                strFont += "Strikeout";
            return strFont;
        }

        /// <summary>
        /// Splits "x,y" at the first comma, so "12,34" gives (12, 34). Text with no comma leaves
        /// (0, 0), and a non-integer part throws FormatException.
        /// </summary>
        internal static Point Str2Point(string point)
        {
            Point ptResult = new Point(0, 0);
            int index = point.IndexOf(',', 0);
            if (index != -1)
            {
                string x = point.Substring(0, index);
                ptResult.X = Convert.ToInt32(x);
                ptResult.Y = Convert.ToInt32(point.Substring(index + 1, point.Length - index - 1));
            }
            return ptResult;
        }

        /// <summary>
        /// Same split as Str2Point, but float.Parse reads each part in the current culture. "1.5,2"
        /// gives (1.5, 2) where the decimal separator is a dot.
        /// </summary>
        internal static PointF Str2PointF(string pointf)
        {
            PointF ptResult = new PointF(0, 0);
            int index = pointf.IndexOf(',', 0);
            if (index != -1)
            {
                string x = pointf.Substring(0, index);
                ptResult.X = float.Parse(x);
                ptResult.Y = float.Parse(pointf.Substring(index + 1, pointf.Length - index - 1));
            }
            return ptResult;
        }

        /// <summary>
        /// Splits "width,height", the form WriteTextStyle writes for BSize. "200,30" gives 200 by
        /// 30, and text without a comma leaves 0 by 0.
        /// </summary>
        internal static Size Str2Size(string strSize)
        {
            Size size = new Size(0, 0);
            int comma = strSize.IndexOf(',', 0);
            if (comma != -1)
            {
                string width = strSize.Substring(0, comma);
                size.Width = Convert.ToInt32(width);
                size.Height = Convert.ToInt32(strSize.Substring(comma + 1, strSize.Length - comma - 1));
            }
            return size;
        }

        /// <summary>
        /// Floating-point form of Str2Size, using float.Parse in the current culture for both
        /// parts.
        /// </summary>
        internal static SizeF Str2SizeF(string strSizeF)
        {
            SizeF sizeF = new SizeF(0, 0);
            int comma = strSizeF.IndexOf(',', 0);
            if (comma != -1)
            {
                string width = strSizeF.Substring(0, comma);
                sizeF.Width = float.Parse(width);
                sizeF.Height = float.Parse(strSizeF.Substring(comma + 1, strSizeF.Length - comma - 1));
            }
            return sizeF;
        }

        /// <summary>
        /// Reads "x,y,width,height" as Rect2Str writes it. For "10,20,300,200" the commas sit at 2,
        /// 5 and 9, giving location (10, 20) and size 300 by 200. The first three fields are read
        /// only when their comma exists, but the height is always parsed. With no comma every
        /// search returns -1, so the whole string becomes the height and the rest stays zero.
        /// </summary>
        internal static Rectangle Str2Rect(string rect)
        {
            Point pt = new Point(0, 0);
            Size size = new Size(0, 0);

            int first = rect.IndexOf(',', 0);
            string xText;
            if (first != -1)
            {
                xText = rect.Substring(0, first);
                pt.X = int.Parse(xText);
            }

            int second = rect.IndexOf(',', first + 1);
            string yText;
            if (second != -1)
            {
                yText = rect.Substring(first + 1, second - first - 1);
                pt.Y = int.Parse(yText);
            }

            int third = rect.IndexOf(',', second + 1);
            string widthText;
            if (third != -1)
            {
                widthText = rect.Substring(second + 1, third - second - 1);
                size.Width = int.Parse(widthText);
            }

            string heightText = rect.Substring(third + 1, rect.Length - third - 1);
            size.Height = int.Parse(heightText);
            return new Rectangle(pt, size);
        }

        /// <summary>
        /// Writes left, top, width and height separated by commas. WriteChartGeneral passes an
        /// integer Rectangle, which converts implicitly, so the values print without fractions and
        /// Str2Rect's int.Parse can read them back.
        /// </summary>
        internal static string Rect2Str(RectangleF rect)
        {
            return (string.Format(rect.Left.ToString() + "," + rect.Top.ToString() + "," + rect.Width.ToString() + "," + rect.Height.ToString(), new object[0]));
        }

        /// <summary>
        /// Two lowercase hex digits per channel, with alpha dropped, so opaque red gives "#ff0000".
        /// ColorNameToRGB reads this seven-character form.
        /// </summary>
        internal static string RGBToColorName(Color color)
        {
            return '#' + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
        }

        /// <summary>
        /// Same as RGBToColorName with alpha in front, so red with alpha 0x80 (128) gives
        /// "#80ff0000".
        /// </summary>
        internal static string ARGBToColorName(Color color)
        {
            return '#' + color.A.ToString("x2") + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
        }

        /// <summary>
        /// Fills arr[0..2] with red, green and blue, so arr needs at least three slots. Only a
        /// 7-character "#rrggbb" string, or the ARGB value a Color.Name gives ("ff123456"), is read
        /// as hex; anything else is tried as a known colour name. Returns 0 on success, or -1 with
        /// arr left at zero. Non-hex digits in the 7-character form throw FormatException.
        /// </summary>
        internal static int ColorNameToRGB(string strcolor, int[] arr)
        {
            arr[0] = arr[1] = arr[2] = 0;
            // Text made only of hex digits parses here. The Color.Name value "ff123456" becomes
            // "#123456" through RGBToColorName, with alpha dropped. A leading '#' makes TryParse
            // fail, so "#123456" goes on unchanged.
            if (int.TryParse(strcolor, System.Globalization.NumberStyles.HexNumber, null, out int argb))
                strcolor = RGBToColorName(Color.FromArgb(argb));

            // Anything other than '#' followed by six characters is looked up as a colour name.
            // "Red" fills 255, 0, 0, and a name that is not a known colour returns -1 with arr
            // still all zero.
            if ((strcolor.Length != 7) || (strcolor[0] != '#'))
            {
                Color color = Color.FromName(strcolor);
                if (color.IsNamedColor)
                {
                    arr[0] = color.R;
                    arr[1] = color.G;
                    arr[2] = color.B;
                    return 0;
                }
                else
                    return -1;
            }

            // Each channel is two hex digits, so "#1a2b3c" fills 26, 43 and 60.
            arr[0] = Convert.ToInt32(strcolor.Substring(1, 2), 16);
            arr[1] = Convert.ToInt32(strcolor.Substring(3, 2), 16);
            arr[2] = Convert.ToInt32(strcolor.Substring(5, 2), 16);
            return 0;
        }

        /// <summary>
        /// Transparent and LightGray both count as invalid. Color.Equals compares how a colour was
        /// made as well as its ARGB value, so Color.FromArgb with LightGray's channels does not
        /// match. Color.FromName("LightGray"), as the Color GetAttribute produces, does match.
        /// </summary>
        internal static bool IsInvalidColor(Color color)
        {
            if ((color.Equals(Color.Transparent)) || (color.Equals(Color.LightGray)))
                return true;
            return false;
        }
        #endregion

        #region GetAttribute
        /// <summary>
        /// Each GetAttribute overload that takes a key leaves value untouched when the attribute is
        /// missing, so the caller's default survives, and node must not be null. Here only "1"
        /// gives true; "0", "true" and any other text give false, matching the "1" and "0" the
        /// writers emit.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref bool value)
        {
            if (node.Attributes[key] != null)
            {
                string str = node.Attributes[key].Value;
                value = (str == "1" ? true : false);
            }
        }

        /// <summary>
        /// byte.Parse throws FormatException on non-numeric text and OverflowException outside 0 to
        /// 255. The ushort, int, uint, long and float overloads fail the same way within their own
        /// types' ranges.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref byte value)
        {
            if (node.Attributes[key] != null)
            {
                value = byte.Parse(node.Attributes[key].Value);
            }
        }

        /// <summary>
        /// Replaces the caller's reference with a new StringBuilder holding the attribute text,
        /// rather than appending to the existing builder.
        /// </summary>
        internal static void GetAttribute(XmlNode node, string key, ref StringBuilder value)
        {
            if (node.Attributes[key] != null)
            {
                value = new StringBuilder(node.Attributes[key].Value);
            }
        }

        /// <summary>
        /// An attribute that is present but empty still overwrites value with an empty string; only
        /// a missing attribute keeps the old value.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref string value)
        {
            if (node.Attributes[key] != null)
            {
                value = node.Attributes[key].Value;
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref ushort value)
        {
            if (node.Attributes[key] != null)
            {
                value = ushort.Parse(node.Attributes[key].Value);
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref int value)
        {
            if (node.Attributes[key] != null)
            {
                value = int.Parse(node.Attributes[key].Value);
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref uint value)
        {
            if (node.Attributes[key] != null)
            {
                value = uint.Parse(node.Attributes[key].Value);
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref long value)
        {
            if (node.Attributes[key] != null)
            {
                value = long.Parse(node.Attributes[key].Value);
            }
        }

        /// <summary>
        /// float.Parse reads the current culture's number format, the same one the writers'
        /// ToString calls use.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref float value)
        {
            if (node.Attributes[key] != null)
            {
                value = float.Parse(node.Attributes[key].Value);
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref Color value)
        {
            if (node.Attributes[key] != null)
            {
                string str = node.Attributes[key].Value;
                // The text goes through Color.FromName, the counterpart of the Color.Name values
                // the writers store. A name that is no known colour is hex, "#rrggbb" or the ARGB
                // value of Color.Name ("ff123456"), and the colour is rebuilt from it.
                value = Color.FromName(str);
                // Example: "#123456" is not a known colour and the hex after '#' is 0x123456. Six
                // digits carry no alpha, so 0xff000000 is ORed in to make the colour opaque.
                // "ff123456" already holds its alpha and is used as it is. Text that fits neither
                // case keeps what FromName returned.
                if (!value.IsKnownColor && int.TryParse(str.TrimStart('#'), System.Globalization.NumberStyles.HexNumber, null, out int argb))
                    value = Color.FromArgb(str[0] == '#' ? argb | unchecked((int)0xff000000) : argb);
            }
        }

        /// <summary>
        /// Str2Font does the parsing, so a value without a comma throws here as well.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref Font value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                Font font = Str2Font(s);
                value = font;
            }
        }

        /// <summary>
        /// The Point, PointF, Size, SizeF and Rectangle overloads pass the text to the matching
        /// Str2 converter. A value without commas therefore sets zero rather than keeping the
        /// caller's default.
        /// </summary>
        internal static void GetAttribute(XmlNode node,
            string key,
            ref Point value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                Point Location = Str2Point(s);
                value = Location;
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref PointF value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                PointF Location = Str2PointF(s);
                value = Location;
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref Size value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                Size Location = Str2Size(s);
                value = Location;
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref SizeF value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                SizeF Location = Str2SizeF(s);
                value = Location;
            }
        }

        internal static void GetAttribute(XmlNode node,
            string key,
            ref Rectangle value)
        {
            if (node.Attributes[key] != null)
            {
                string s = node.Attributes[key].Value;
                Rectangle Location = Str2Rect(s);
                value = Location;
            }
        }

        /// <summary>
        /// Reads one TextItem element. The attribute names match those WriteTextStyle writes, so
        /// any change to one list has to be made in the other. A null node is ignored. BVisible and
        /// POSITION accept only "1" as true, and TFont must contain a comma.
        /// </summary>
        internal static void GetAttribute(XmlNode node, ref TextStyle value)
        {
            if (node != null)
            {
                GetAttribute(node, "ID", ref value.ID);
                GetAttribute(node, "TCaption", ref value.caption);
                GetAttribute(node, "TColor", ref value.color);
                GetAttribute(node, "TFont", ref value.font);
                GetAttribute(node, "TAlignment", ref value.align);
                GetAttribute(node, "TBgColor", ref value.bgColor);
                GetAttribute(node, "BLocation", ref value.location);
                GetAttribute(node, "BSize", ref value.size);
                GetAttribute(node, "BVisible", ref value.tbVisible);
                GetAttribute(node, "BStyle", ref value.borderStyle);
                GetAttribute(node, "BColor", ref value.borderColor);
                GetAttribute(node, "BWidth", ref value.borderWidth);
                GetAttribute(node, "DF", ref value.dateFormat);
                GetAttribute(node, "TF", ref value.timeFormat);
                GetAttribute(node, "PNF", ref value.pageNumFormat);
                GetAttribute(node, "TPF", ref value.totalPageFormat);
                GetAttribute(node, "SPACE", ref value.space);
                GetAttribute(node, "POSITION", ref value.position);
            }
        }

        /// <summary>
        /// Reads one Column element using the names WriteTableColumnStyle writes. ID is not stored;
        /// ReadTable fills it by matching headerText against the data-set field names.
        /// </summary>
        internal static void GetAttribute(XmlNode node, ref TableColumnStyle column)
        {
            if (node != null)
            {
                GetAttribute(node, "Width", ref column.width);
                GetAttribute(node, "HText", ref column.headerText);
                GetAttribute(node, "HCaption", ref column.headerCaption);
                GetAttribute(node, "HTColor", ref column.headTextColor);
                GetAttribute(node, "HBgColor", ref column.headBgColor);
                GetAttribute(node, "DGDColor", ref column.dataGridDataColor);
                GetAttribute(node, "DGFColor", ref column.dataGridForeColor);
                GetAttribute(node, "DGBColor", ref column.dataGridBackColor);
                GetAttribute(node, "DGBAlign", ref column.dataGridAlign);
                GetAttribute(node, "DateFormat", ref column.dateFormat);
                GetAttribute(node, "TimeFormat", ref column.timeFormat);
            }
        }

        /// <summary>
        /// Shared by BgArea, ChartArea or PlotArea, the legend Style and each series'
        /// ConnectedLine, with the names WriteChartComAttr writes. Type, Width and Color hold the
        /// border's style, width and colour.
        /// </summary>
        internal static void GetAttribute(XmlNode node, ref ChartArea value)
        {
            if (node != null)
            {
                GetAttribute(node, "Type", ref value.borderStyle);
                GetAttribute(node, "Width", ref value.borderWidth);
                GetAttribute(node, "Color", ref value.borderColor);
                GetAttribute(node, "FillColor", ref value.fillColor);
                GetAttribute(node, "GradientType", ref value.gradientType);
                GetAttribute(node, "EndColor", ref value.gradientEndColor);
            }
        }

        /// <summary>
        /// Reads one Field element for data sources 2 and above. The name is read first and "XAxis"
        /// or "YAxis" is swapped for its constant, so the switch in ReadDataSet sees the constant.
        /// The remaining names match WriteDataSet, except ID, which ReadDataSet reads itself.
        /// </summary>
        internal static void GetAttribute(int dataType, XmlNode node, ref ColumnAttr value)
        {
            if (node != null)
            {
                GetAttribute(node, "Name", ref value.name);
                if (value.name.Equals("XAxis")) { value.name = xAxis; }
                if (value.name.Equals("YAxis")) { value.name = yAxis; }
                GetAttribute(node, "dataType", ref value.dataType);
                GetAttribute(node, "displayType", ref value.displayType);
                GetAttribute(node, "firstStrNo", ref value.firstStrNo);
                GetAttribute(node, "gain", ref value.gain);
                GetAttribute(node, "TextTable", ref value.iTextTable);
                GetAttribute(node, "lastStrNo", ref value.lastStrNo);
                GetAttribute(node, "Digit", ref value.nDigit);
                GetAttribute(node, "FracDigit", ref value.nFracDigit);
                GetAttribute(node, "offset", ref value.offset);
                GetAttribute(node, "rangeCheck", ref value.rangeCheck);
                GetAttribute(node, "scaling", ref value.scaling);
                GetAttribute(node, "strLen", ref value.strLen);
            }
        }
        #endregion

        #region ReadFromXmlNode
        /// <summary>
        /// Fills Attr.columnsAttr with each field and its numeric ID, and sets dataSource from the
        /// DataSet Name. Entries are added to whatever the dictionary already holds. A missing
        /// Fields child throws when SelectNodes is called on null.
        /// </summary>
        private void ReadDataSet(XmlNode DataSet)
        {
            string dsName = "";
            GetAttribute(DataSet, "Name", ref dsName);
            Attr.inputAttr.dataSource = GetDataType(dsName);

            XmlNode fields = DataSet.SelectSingleNode("Fields");
            int i = 0;
            // Below 2 the dictionary key is the plain field name; otherwise it is a full
            // ColumnAttr. WriteDataSet and the ID lookups in ReadTable, ReadCategory and
            // ReadChartValueGroup rely on this split.
            if (Attr.inputAttr.dataSource < 2)
            {
                foreach (XmlNode node in fields.SelectNodes("Field"))
                {
                    string name = "";
                    int id = -1;
                    GetAttribute(node, "Name", ref name);
                    GetAttribute(node, "ID", ref id);
                    // A field without an ID takes the next value of a counter that advances only
                    // for such fields. Fields A with ID 5, then B and C without one, get 5, 0 and
                    // 1; IDs already used are not checked.
                    if (id == -1)
                        id = i++;
                    // With string keys, a repeated field name makes Dictionary.Add throw
                    // ArgumentException.
                    Attr.columnsAttr.Add(name, id);
                }
            }
            else
            {
                foreach (XmlNode node in fields.SelectNodes("Field"))
                {
                    ColumnAttr columnAttr = new ColumnAttr();
                    int id = -1;
                    GetAttribute(Attr.inputAttr.dataSource, node, ref columnAttr);
                    GetAttribute(node, "ID", ref id);
                    switch (columnAttr.name)
                    {
                        // Both axis columns get -1 and leave the counter alone, so the numbering
                        // of the other fields is the same as if the axis columns were absent.
                        case xAxis:
                            Attr.columnsAttr.Add(columnAttr, -1);
                            break;
                        case yAxis:
                            Attr.columnsAttr.Add(columnAttr, -1);
                            break;
                        default:
                            if (id == -1)
                                id = i++;
                            Attr.columnsAttr.Add(columnAttr, id);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The attribute names match WritePageSetup, and any missing one keeps its PageSetup
        /// default.
        /// </summary>
        private void ReadPageSetup(XmlNode PageSet)
        {
            GetAttribute(PageSet, "Size", ref this.PageSetup.size);
            GetAttribute(PageSet, "Direction", ref this.PageSetup.direction);
            GetAttribute(PageSet, "Width", ref this.PageSetup.width);
            GetAttribute(PageSet, "Height", ref this.PageSetup.height);
            GetAttribute(PageSet, "LeftMargin", ref this.PageSetup.leftMargin);
            GetAttribute(PageSet, "TopMargin", ref this.PageSetup.topMargin);
            GetAttribute(PageSet, "RightMargin", ref this.PageSetup.rightMargin);
            GetAttribute(PageSet, "BottomMargin", ref this.PageSetup.bottomMargin);
        }

        /// <summary>
        /// Visible and Height are read here, and Read then derives showHeader from Visible. Every
        /// TextItem is appended in document order.
        /// </summary>
        private void ReadHeader(XmlNode header)
        {
            GetAttribute(header, "Visible", ref Header.visible);
            GetAttribute(header, "Height", ref Header.height);
            foreach (XmlNode node in header.SelectNodes("TextItem"))
            {
                TextStyle txt = new TextStyle();
                GetAttribute(node, ref txt);
                Header.texts.Add(txt);
            }

            // The first item becomes primary and is removed from texts. Write emits primary first
            // and then texts, so the split survives a round trip. With no TextItem, primary keeps
            // its previous value.
            if (Header.texts.Count > 0)
            {
                Header.primary = (TextStyle)Header.texts[0];
                Header.texts.RemoveAt(0);
            }
        }

        /// <summary>
        /// Makes the same primary/texts split as ReadHeader. The title has no Height, and its
        /// Visible attribute is read by Read before this call.
        /// </summary>
        private void ReadTitle(XmlNode title)
        {
            foreach (XmlNode node in title.SelectNodes("TextItem"))
            {
                TextStyle txt = new TextStyle();
                GetAttribute(node, ref txt);
                Title.texts.Add(txt);
            }

            if (Title.texts.Count > 0)
            {
                Title.primary = (TextStyle)Title.texts[0];
                Title.texts.RemoveAt(0);
            }
        }

        /// <summary>
        /// Receives the Table element and reads its Grids child, the one WriteTableGrids appends.
        /// Without that child the grid settings keep their defaults.
        /// </summary>
        private void ReadTableGrids(XmlNode grids)
        {
            XmlNode grid = grids.SelectSingleNode("Grids");
            if (grid != null)
            {
                GetAttribute(grid, "BStyle", ref Table.grids.borderStyle);
                GetAttribute(grid, "BWidth", ref Table.grids.borderWidth);
                GetAttribute(grid, "BColor", ref Table.grids.borderColor);
                GetAttribute(grid, "HGStyle", ref Table.grids.headerGridStyle);
                GetAttribute(grid, "HGWidth", ref Table.grids.headerGridWidth);
                GetAttribute(grid, "HGColor", ref Table.grids.headerGridColor);
                GetAttribute(grid, "DGStyle", ref Table.grids.dataGridStyle);
                GetAttribute(grid, "DGWidth", ref Table.grids.dataGridWidth);
                GetAttribute(grid, "DGColor", ref Table.grids.dataGridColor);
            }
        }

        /// <summary>
        /// Builds a style for each Column element and links it to a data field by comparing
        /// headerText with each key's name, whether the key is a string or a ColumnAttr. The first
        /// match supplies the ID. A header that matches no field leaves the column's ID at its
        /// default, so Attr.columnsAttr must already be filled.
        /// </summary>
        private void ReadTable(XmlNode table)
        {
            foreach (XmlNode node in table.SelectNodes("Column"))
            {
                TableColumnStyle column = new TableColumnStyle();
                GetAttribute(node, ref column);
                foreach (object obj in Attr.columnsAttr.Keys)
                {
                    string name = "";
                    if (obj is string)
                        name = (string)obj;
                    else
                    {
                        ColumnAttr at = (ColumnAttr)obj;
                        name = at.name;
                    }
                    if (name.Equals(column.headerText))
                    {
                        column.ID = Attr.columnsAttr[obj];
                        break;
                    }
                }
                Table.columnsStyle.Add(column);
            }
        }

        /// <summary>
        /// Rect holds location and size together as "x,y,width,height", the form WriteChartGeneral
        /// writes. If the attribute is missing, the zero rectangle still overwrites location, width
        /// and height.
        /// </summary>
        private void ReadChartGeneral(XmlNode general)
        {
            Rectangle rect = new Rectangle();
            GetAttribute(general, "Rect", ref rect);
            Chart.general.location = rect.Location;
            Chart.general.chartWidth = rect.Width;
            Chart.general.chartHeight = rect.Height;
            GetAttribute(general, "Type", ref Chart.general.chartType);
            GetAttribute(general, "SubType", ref Chart.general.chartSubType);
            GetAttribute(general, "Title", ref Chart.general.titleText);
            GetAttribute(general, "Font", ref Chart.general.titleFont);
            GetAttribute(general, "Color", ref Chart.general.titleColor);
        }

        /// <summary>
        /// The Style child goes through the ChartArea overload, which does nothing when the node is
        /// null.
        /// </summary>
        private void ReadChartLegend(XmlNode legend)
        {
            GetAttribute(legend, "Visible", ref Chart.legend.visible);
            GetAttribute(legend, "Layout", ref Chart.legend.layout);
            GetAttribute(legend, "Location", ref Chart.legend.location);
            GetAttribute(legend, "InPtArea", ref Chart.legend.showInPlotArea);
            XmlNode style = legend.SelectSingleNode("Style");
            GetAttribute(style, ref Chart.legend.style);
        }

        /// <summary>
        /// Reads the Title, MajorGrid, MinorGrid, Tick, Mark and Other children that WriteChartAxis
        /// creates. "Visibel" is the exact attribute name the writer uses, so both sides have to
        /// change together.
        /// </summary>
        private void ReadChartAxis(XmlNode axis, ChartAxis data)
        {
            XmlNode title = axis.SelectSingleNode("Title");
            GetAttribute(title, "Text", ref data.titleText);
            GetAttribute(title, "Font", ref data.titleFont);
            GetAttribute(title, "Color", ref data.titleColor);
            GetAttribute(title, "Align", ref data.titleAlign);

            XmlNode majorGridNode = axis.SelectSingleNode("MajorGrid");
            GetAttribute(majorGridNode, "Interval", ref data.majorGridInterval);
            GetAttribute(majorGridNode, "Style", ref data.majorGridStyle);
            GetAttribute(majorGridNode, "Width", ref data.majorGridWidth);
            GetAttribute(majorGridNode, "Color", ref data.majorGridColor);
            GetAttribute(majorGridNode, "Visibel", ref data.majorGridVisible);

            XmlNode minorGridNode = axis.SelectSingleNode("MinorGrid");
            GetAttribute(minorGridNode, "Interval", ref data.minorGridInterval);
            GetAttribute(minorGridNode, "Style", ref data.minorGridStyle);
            GetAttribute(minorGridNode, "Width", ref data.minorGridWidth);
            GetAttribute(minorGridNode, "Color", ref data.minorGridColor);
            GetAttribute(minorGridNode, "Visibel", ref data.minorGridVisible);

            XmlNode tick = axis.SelectSingleNode("Tick");
            GetAttribute(tick, "Major", ref data.majorTick);
            GetAttribute(tick, "Minor", ref data.minorTick);

            XmlNode mark = axis.SelectSingleNode("Mark");
            GetAttribute(mark, "Max", ref data.maxMark);
            GetAttribute(mark, "Min", ref data.minMark);

            XmlNode other = axis.SelectSingleNode("Other");
            GetAttribute(other, "ShowLabel", ref data.showLabel);

            // AdvancedStyle packs three flags: 1 is margin, 2 is reverse and 4 is interlaced. A
            // stored 5 sets margin and interlaced and clears reverse. A missing attribute leaves
            // 0, which clears all three.
            byte advancedStyle = 0x00;
            GetAttribute(other, "AdvancedStyle", ref advancedStyle);
            if ((advancedStyle & 1) == 1)
            {
                data.advancedStyle.margin = true;
            }
            else
            {
                data.advancedStyle.margin = false;
            }

            if ((advancedStyle & 2) == 2)
            {
                data.advancedStyle.reverse = true;
            }
            else
            {
                data.advancedStyle.reverse = false;
            }

            if ((advancedStyle & 4) == 4)
            {
                data.advancedStyle.interlaced = true;
            }
            else
            {
                data.advancedStyle.interlaced = false;
            }
        }

        /// <summary>
        /// Reads the category's DataItem and Format, then takes its ID from the first ColumnAttr
        /// whose name equals DataItem. Every key is cast to ColumnAttr, so this expects a data
        /// source of 2 or above; a string key throws InvalidCastException. Without a match, ID
        /// keeps its current value.
        /// </summary>
        private void ReadCategory(XmlNode group, ChartCategory value)
        {
            GetAttribute(group, "DataItem", ref value.dataItem);
            GetAttribute(group, "Format", ref value.format);
            foreach (object obj in Attr.columnsAttr.Keys)
            {
                ColumnAttr at = (ColumnAttr)obj;
                if (at.name.Equals(value.dataItem))
                {
                    value.ID = Attr.columnsAttr[obj];
                    break;
                }
            }
        }

        /// <summary>
        /// Adds one ChartValue per Field to Chart.yDataSets, after whatever is already there.
        /// ConnectedLine is optional. The ID lookup casts every key to ColumnAttr, as ReadCategory
        /// does.
        /// </summary>
        private void ReadChartValueGroup(XmlNode values)
        {
            foreach (XmlNode node in values.SelectNodes("Field"))
            {
                ChartValue value = new ChartValue();
                if (node != null)
                {
                    GetAttribute(node, "SeriesLabel", ref value.seriesLabel);
                    GetAttribute(node, "DataItem", ref value.dataItem);
                    // The swap happens before the lookup below, so the series matches the column
                    // ReadDataSet stored under the yAxis constant and takes its ID of -1.
                    if (value.dataItem.Equals("YAxis")) { value.dataItem = yAxis; }
                    GetAttribute(node, "Format", ref value.format);
                    XmlNode node3 = node.SelectSingleNode("ConnectedLine");
                    if (node3 != null)
                    {
                        GetAttribute(node3, ref value.connectedLine);
                    }
                    GetAttribute(node, "MarkerSize", ref value.pointMarkerSize);
                    GetAttribute(node, "MarkerType", ref value.pointMarkerType);
                    GetAttribute(node, "MarkerVisibel", ref value.pointMarkerVisibel);
                    GetAttribute(node, "ValueLocation", ref value.pointValueLocation);
                    GetAttribute(node, "ValueAngle", ref value.pointValueAngle);
                    GetAttribute(node, "ValueFont", ref value.pointValueFont);
                    GetAttribute(node, "ValueColor", ref value.pointValueColor);
                    GetAttribute(node, "Value", ref value.pointValue);
                    GetAttribute(node, "ValueVisible", ref value.pointValueVisible);
                    foreach (object obj in Attr.columnsAttr.Keys)
                    {
                        string name = "";
                        ColumnAttr at = (ColumnAttr)obj;
                        name = at.name;
                        if (name.Equals(value.dataItem))
                        {
                            value.ID = Attr.columnsAttr[obj];
                            break;
                        }
                    }
                }
                Chart.yDataSets.Add(value);
            }
        }

        /// <summary>
        /// Every child is optional, and a missing one leaves its part of Chart at its defaults.
        /// Category and ValueGroup resolve IDs, so Attr.columnsAttr has to be filled before this
        /// runs.
        /// </summary>
        private void ReadChart(XmlNode chart)
        {
            XmlNode generalNode = chart.SelectSingleNode("General");
            if (generalNode != null)
            {
                ReadChartGeneral(generalNode);
            }
            XmlNode areaNode = chart.SelectSingleNode("BgArea");
            if (areaNode != null)
            {
                GetAttribute(areaNode, ref Chart.bgArea);
            }
            // Files use either ChartArea or PlotArea for the plot area. WriteChart emits PlotArea,
            // which is read through the fallback. When neither exists, the ChartArea overload
            // ignores the null generalNode.
            areaNode = chart.SelectSingleNode("ChartArea");
            if (areaNode != null)
            {
                GetAttribute(areaNode, ref Chart.plotArea);
            }
            else //for compatibility
            {
                areaNode = chart.SelectSingleNode("PlotArea");
                GetAttribute(areaNode, ref Chart.plotArea);
            }
            XmlNode legendNode = chart.SelectSingleNode("Legend");
            if (legendNode != null)
            {
                ReadChartLegend(legendNode);
            }
            XmlNode xAxisNode = chart.SelectSingleNode("X");
            if (xAxisNode != null)
            {
                ReadChartAxis(xAxisNode, Chart.xAxis);
            }
            XmlNode yAxisNode = chart.SelectSingleNode("Y");
            if (yAxisNode != null)
            {
                ReadChartAxis(yAxisNode, Chart.yAxis);
            }
            XmlNode categoryNode = chart.SelectSingleNode("Category");
            if (categoryNode != null)
            {
                ReadCategory(categoryNode, Chart.xDataSet);
            }
            XmlNode valueGroupNode = chart.SelectSingleNode("ValueGroup");
            if (valueGroupNode != null)
            {
                ReadChartValueGroup(valueGroupNode);
            }
        }

        private void ReadTail(XmlNode tail)
        {
            foreach (XmlNode node in tail.SelectNodes("TextItem"))
            {
                TextStyle txt = new TextStyle();
                GetAttribute(node, ref txt);
                Tail.texts.Add(txt);
            }

            if (Tail.texts.Count > 0)
            {
                Tail.primary = (TextStyle)Tail.texts[0];
                Tail.texts.RemoveAt(0);
            }
        }

        private void ReadFooter(XmlNode footer)
        {
            GetAttribute(footer, "Visible", ref Footer.visible);
            GetAttribute(footer, "Height", ref Footer.height);
            foreach (XmlNode node in footer.SelectNodes("TextItem"))
            {
                TextStyle txt = new TextStyle();
                GetAttribute(node, ref txt);
                Footer.texts.Add(txt);
            }

            if (Footer.texts.Count > 0)
            {
                Footer.primary = (TextStyle)Footer.texts[0];
                Footer.texts.RemoveAt(0);
            }
        }

        /// <summary>
        /// Entry point for loading a report element. DataSet comes first because ReadTable,
        /// ReadCategory and ReadChartValueGroup resolve IDs from Attr.columnsAttr. A show flag is
        /// raised only when its section exists and says Visible "1". Lists are appended to, not
        /// cleared, so reading into a Report that already holds data adds to it.
        /// </summary>
        public void Read(XmlNode node)
        {
            XmlNode DataSet = node.SelectSingleNode("DataSet");
            if (DataSet != null)
            {
                this.ReadDataSet(DataSet);
            }

            XmlNode PageSet = node.SelectSingleNode("PageSetup");
            if (PageSet != null)
            {
                this.ReadPageSetup(PageSet);
            }

            XmlNode header = node.SelectSingleNode("Header");
            if (header != null)
            {
                this.ReadHeader(header);
                if (Header.visible)
                    this.showHeader = true;
            }

            XmlNode title = node.SelectSingleNode("Title");
            if (title != null)
            {
                // Title, Table, Chart and Tail read their Visible attribute here, while Header and
                // Footer read theirs inside their own helpers.
                GetAttribute(title, "Visible", ref Title.visible);
                this.ReadTitle(title);
                if (Title.visible)
                    this.showTitle = true;
            }

            XmlNode table = node.SelectSingleNode("Table");
            if (table != null)
            {
                GetAttribute(table, "AutoFormat", ref Table.autoFormat);
                GetAttribute(table, "Location", ref Table.location);
                GetAttribute(table, "HFont", ref Table.headerFont);
                GetAttribute(table, "HHeight", ref Table.headerHeight);
                GetAttribute(table, "HAlign", ref Table.headerAlignment);
                GetAttribute(table, "DFont", ref Table.dataFont);
                GetAttribute(table, "DataRowHeight", ref Table.dataRowHeight);
                ReadTableGrids(table);
                // Visible is stored in Table.showTable, which then decides the report-level
                // showTable.
                GetAttribute(table, "Visible", ref Table.showTable);

                if (Table.showTable)
                    this.showTable = true;

                this.ReadTable(table);
            }

            XmlNode chart = node.SelectSingleNode("Chart");
            if (chart != null)
            {
                GetAttribute(chart, "Visible", ref Chart.visible);
                this.ReadChart(chart);
                if (Chart.visible)
                    this.showChart = true;
            }

            XmlNode tail = node.SelectSingleNode("Tail");
            if (tail != null)
            {
                GetAttribute(tail, "Visible", ref Tail.visible);
                this.ReadTail(tail);
                if (Tail.visible)
                    this.showTail = true;
            }

            XmlNode footer = node.SelectSingleNode("Footer");
            if (footer != null)
            {
                ReadFooter(footer);
                if (Footer.visible)
                    this.showFooter = true;
            }
        }
        #endregion

        #region WriteToXmlElement
        /// <summary>
        /// Writes one Field per entry under a new Fields element, following ReadDataSet's branches.
        /// Below 2 every key must be a string, and otherwise every key must be a ColumnAttr; the
        /// foreach cast throws on the other kind. ID is written explicitly, so the dictionary's
        /// enumeration order does not change the IDs read back.
        /// </summary>
        private void WriteDataSet(XmlElement elem, XmlDocument xmlDoc, Dictionary<object, int> values)
        {
            XmlElement fieldsElement = xmlDoc.CreateElement("Fields");
            if (Attr.inputAttr.dataSource < 2)
            {
                foreach (string name in values.Keys)
                {
                    XmlElement fieldElement = xmlDoc.CreateElement("Field");
                    fieldElement.SetAttribute("Name", name);
                    fieldElement.SetAttribute("ID", values[name].ToString());
                    fieldsElement.AppendChild(fieldElement);
                }
            }
            else
            {
                foreach (object obj in values.Keys)
                {
                    ColumnAttr columnAttr = (ColumnAttr)obj;
                    XmlElement fieldElement = xmlDoc.CreateElement("Field");
                    // Axis columns are written under their constant names, not XAxis or YAxis.
                    // ReadDataSet still gives them -1, because its switch compares against the
                    // same constants.
                    fieldElement.SetAttribute("Name", columnAttr.name);
                    fieldElement.SetAttribute("dataType", columnAttr.dataType.ToString());
                    fieldElement.SetAttribute("displayType", columnAttr.displayType.ToString());
                    fieldElement.SetAttribute("firstStrNo", columnAttr.firstStrNo.ToString());
                    fieldElement.SetAttribute("gain", columnAttr.gain.ToString());
                    fieldElement.SetAttribute("TextTable", columnAttr.iTextTable.ToString());
                    fieldElement.SetAttribute("lastStrNo", columnAttr.lastStrNo.ToString());
                    fieldElement.SetAttribute("Digit", columnAttr.nDigit.ToString());
                    fieldElement.SetAttribute("FracDigit", columnAttr.nFracDigit.ToString());
                    fieldElement.SetAttribute("offset", (columnAttr.offset).ToString());
                    fieldElement.SetAttribute("rangeCheck", columnAttr.rangeCheck.ToString());
                    fieldElement.SetAttribute("scaling", columnAttr.scaling.ToString());
                    fieldElement.SetAttribute("strLen", columnAttr.strLen.ToString());
                    fieldElement.SetAttribute("ID", values[obj].ToString());
                    fieldsElement.AppendChild(fieldElement);
                }
            }
            elem.AppendChild(fieldsElement);
        }

        /// <summary>
        /// The attribute names match ReadPageSetup.
        /// </summary>
        private void WritePageSetup(XmlElement elem)
        {
            elem.SetAttribute("Size", this.PageSetup.size.ToString());
            elem.SetAttribute("Direction", this.PageSetup.direction.ToString());
            elem.SetAttribute("Width", this.PageSetup.width.ToString());
            elem.SetAttribute("Height", this.PageSetup.height.ToString());
            elem.SetAttribute("LeftMargin", this.PageSetup.leftMargin.ToString());
            elem.SetAttribute("TopMargin", this.PageSetup.topMargin.ToString());
            elem.SetAttribute("RightMargin", this.PageSetup.rightMargin.ToString());
            elem.SetAttribute("BottomMargin", this.PageSetup.bottomMargin.ToString());
        }

        /// <summary>
        /// Writes one Column per style in list order, which is the order ReadTable rebuilds.
        /// Colours are written as Color.Name, a known name or ARGB hex that GetAttribute turns back
        /// into a Color. ID is left out and recomputed from HText on read.
        /// </summary>
        private void WriteTableColumnStyle(XmlElement elem, XmlDocument xmlDoc, ArrayList values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                TableColumnStyle column = (TableColumnStyle)values[i];
                XmlElement member = xmlDoc.CreateElement("Column");
                member.SetAttribute("Width", column.width.ToString());
                member.SetAttribute("HText", column.headerText);
                member.SetAttribute("HCaption", column.headerCaption);
                member.SetAttribute("HTColor", column.headTextColor.Name);
                member.SetAttribute("HBgColor", column.headBgColor.Name);
                member.SetAttribute("DGDColor", column.dataGridDataColor.Name);
                member.SetAttribute("DGFColor", column.dataGridForeColor.Name);
                member.SetAttribute("DGBColor", column.dataGridBackColor.Name);
                member.SetAttribute("DGBAlign", column.dataGridAlign.ToString());
                member.SetAttribute("DateFormat", column.dateFormat.ToString());
                member.SetAttribute("TimeFormat", column.timeFormat.ToString());
                elem.AppendChild(member);
            }
        }

        /// <summary>
        /// Appends the Grids child that ReadTableGrids looks for under the Table element.
        /// </summary>
        private void WriteTableGrids(XmlElement elem, XmlDocument xmlDoc, TableGrids data)
        {
            XmlElement grids = xmlDoc.CreateElement("Grids");
            grids.SetAttribute("BStyle", data.borderStyle.ToString());
            grids.SetAttribute("BWidth", data.borderWidth.ToString());
            grids.SetAttribute("BColor", data.borderColor.Name);
            grids.SetAttribute("HGStyle", data.headerGridStyle.ToString());
            grids.SetAttribute("HGWidth", data.headerGridWidth.ToString());
            grids.SetAttribute("HGColor", data.headerGridColor.Name);
            grids.SetAttribute("DGStyle", data.dataGridStyle.ToString());
            grids.SetAttribute("DGWidth", data.dataGridWidth.ToString());
            grids.SetAttribute("DGColor", data.dataGridColor.Name);
            elem.AppendChild(grids);
        }

        /// <summary>
        /// Writes one TextItem in the form the TextStyle GetAttribute reads: location as "x,y",
        /// size as "width,height", booleans as "1" or "0", the font through Font2Str and colours as
        /// Color.Name.
        /// </summary>
        private void WriteTextStyle(XmlElement elem, XmlDocument xmlDoc, TextStyle data)
        {
            XmlElement text = xmlDoc.CreateElement("TextItem");
            text.SetAttribute("ID", data.ID.ToString());
            text.SetAttribute("TCaption", data.caption);
            text.SetAttribute("TColor", data.color.Name);
            text.SetAttribute("TFont", Font2Str(data.font));
            text.SetAttribute("TAlignment", data.align.ToString());
            text.SetAttribute("TBgColor", data.bgColor.Name);
            text.SetAttribute("BLocation", data.location.X.ToString() + "," + data.location.Y.ToString());
            text.SetAttribute("BSize", data.size.Width.ToString() + "," + data.size.Height.ToString());
            text.SetAttribute("BVisible", data.tbVisible ? "1" : "0");
            text.SetAttribute("BStyle", data.borderStyle.ToString());
            text.SetAttribute("BColor", data.borderColor.Name);
            text.SetAttribute("BWidth", data.borderWidth.ToString());
            text.SetAttribute("DF", data.dateFormat.ToString());
            text.SetAttribute("TF", data.timeFormat.ToString());
            text.SetAttribute("PNF", data.pageNumFormat.ToString());
            text.SetAttribute("TPF", data.totalPageFormat.ToString());
            text.SetAttribute("SPACE", data.space.ToString());
            text.SetAttribute("POSITION", data.position ? "1" : "0");
            elem.AppendChild(text);
        }

        /// <summary>
        /// Packs location and size into one Rect attribute. Location (10, 20) with 300 by 200
        /// becomes "10,20,300,200", which ReadChartGeneral splits again.
        /// </summary>
        private void WriteChartGeneral(XmlElement general)
        {
            Rectangle rect = new Rectangle(Chart.general.location.X, Chart.general.location.Y, Chart.general.chartWidth, Chart.general.chartHeight);
            general.SetAttribute("Rect", Rect2Str(rect));
            general.SetAttribute("Type", Chart.general.chartType.ToString());
            general.SetAttribute("SubType", Chart.general.chartSubType.ToString());
            general.SetAttribute("Title", Chart.general.titleText);
            general.SetAttribute("Font", Font2Str(Chart.general.titleFont));
            general.SetAttribute("Color", Chart.general.titleColor.Name);
        }

        /// <summary>
        /// Location is already a string and is written unchanged. The Style child uses the shared
        /// ChartArea format.
        /// </summary>
        private void WriteChartLegend(XmlElement legend, XmlDocument xmlDoc)
        {
            legend.SetAttribute("Visible", Chart.legend.visible ? "1" : "0");
            legend.SetAttribute("Layout", Chart.legend.layout.ToString());
            legend.SetAttribute("Location", Chart.legend.location);
            legend.SetAttribute("InPtArea", Chart.legend.showInPlotArea ? "1" : "0");
            XmlElement member = xmlDoc.CreateElement("Style");
            WriteChartComAttr(member, Chart.legend.style);
            legend.AppendChild(member);
        }

        /// <summary>
        /// Shared writer for each ChartArea: background, plot area, legend style and each series'
        /// connected line. The names match the ChartArea GetAttribute.
        /// </summary>
        private void WriteChartComAttr(XmlElement elem, ChartArea comStyle)
        {
            elem.SetAttribute("Type", comStyle.borderStyle.ToString());
            elem.SetAttribute("Width", comStyle.borderWidth.ToString());
            elem.SetAttribute("Color", comStyle.borderColor.Name);
            elem.SetAttribute("FillColor", comStyle.fillColor.Name);
            elem.SetAttribute("GradientType", comStyle.gradientType.ToString());
            elem.SetAttribute("EndColor", comStyle.gradientEndColor.Name);
        }

        /// <summary>
        /// Writes one Field per series in Chart.yDataSets order, each with a ConnectedLine child.
        /// ID is not written; it is looked up again from DataItem, which holds the yAxis constant
        /// if it was swapped on read and still matches the column stored the same way.
        /// </summary>
        private void WriteValueGroup(XmlElement values, XmlDocument xmlDoc)
        {
            for (int i = 0; i < Chart.yDataSets.Count; i++)
            {
                ChartValue member = (ChartValue)Chart.yDataSets[i];
                XmlElement Value = xmlDoc.CreateElement("Field");
                Value.SetAttribute("SeriesLabel", member.seriesLabel);
                Value.SetAttribute("DataItem", member.dataItem);
                Value.SetAttribute("Format", member.format);
                XmlElement node2 = xmlDoc.CreateElement("ConnectedLine");
                WriteChartComAttr(node2, member.connectedLine);
                Value.AppendChild(node2);
                Value.SetAttribute("MarkerSize", member.pointMarkerSize.ToString());
                Value.SetAttribute("MarkerType", member.pointMarkerType.ToString());
                Value.SetAttribute("MarkerVisibel", member.pointMarkerVisibel ? "1" : "0");
                Value.SetAttribute("ValueLocation", member.pointValueLocation);
                Value.SetAttribute("ValueAngle", member.pointValueAngle.ToString());
                Value.SetAttribute("ValueFont", Font2Str(member.pointValueFont));
                Value.SetAttribute("ValueColor", member.pointValueColor.Name);
                Value.SetAttribute("Value", member.pointValue);
                Value.SetAttribute("ValueVisible", member.pointValueVisible ? "1" : "0");
                values.AppendChild(Value);
            }
        }

        /// <summary>
        /// Only DataItem and Format are written. The ID comes back through ReadCategory's name
        /// lookup.
        /// </summary>
        private void WriteCategory(XmlElement group, XmlDocument xmlDoc, ChartCategory category)
        {
            group.SetAttribute("DataItem", category.dataItem);
            group.SetAttribute("Format", category.format.ToString());
        }

        private void WriteChartAxis(XmlElement axis, XmlDocument xmlDoc, ChartAxis data)
        {
            XmlElement title = xmlDoc.CreateElement("Title");
            title.SetAttribute("Text", data.titleText);
            title.SetAttribute("Font", Font2Str(data.titleFont));
            title.SetAttribute("Color", data.titleColor.Name);
            title.SetAttribute("Align", data.titleAlign.ToString());
            axis.AppendChild(title);

            XmlElement majorgrid = xmlDoc.CreateElement("MajorGrid");
            majorgrid.SetAttribute("Interval", data.majorGridInterval.ToString());
            majorgrid.SetAttribute("Style", data.majorGridStyle.ToString());
            majorgrid.SetAttribute("Width", data.majorGridWidth.ToString());
            majorgrid.SetAttribute("Color", data.majorGridColor.Name);
            majorgrid.SetAttribute("Visibel", data.majorGridVisible ? "1" : "0");
            axis.AppendChild(majorgrid);

            XmlElement minorgrid = xmlDoc.CreateElement("MinorGrid");
            minorgrid.SetAttribute("Interval", data.minorGridInterval.ToString());
            minorgrid.SetAttribute("Style", data.minorGridStyle.ToString());
            minorgrid.SetAttribute("Width", data.minorGridWidth.ToString());
            minorgrid.SetAttribute("Color", data.minorGridColor.Name);
            minorgrid.SetAttribute("Visibel", data.minorGridVisible ? "1" : "0");
            axis.AppendChild(minorgrid);

            XmlElement tick = xmlDoc.CreateElement("Tick");
            tick.SetAttribute("Major", data.majorTick.ToString());
            tick.SetAttribute("Minor", data.minorTick.ToString());
            axis.AppendChild(tick);

            XmlElement mark = xmlDoc.CreateElement("Mark");
            mark.SetAttribute("Max", data.maxMark.ToString());
            mark.SetAttribute("Min", data.minMark.ToString());
            axis.AppendChild(mark);

            XmlElement other = xmlDoc.CreateElement("Other");
            other.SetAttribute("ShowLabel", data.showLabel ? "1" : "0");
            // Packs the three advanced flags into one byte, the reverse of ReadChartAxis, so
            // margin and interlaced give 1 | 4 = 5.
            byte style = 0;
            if (data.advancedStyle.margin)
            {
                style |= 1;
            }
            if (data.advancedStyle.reverse)
            {
                style |= 2;
            }
            if (data.advancedStyle.interlaced)
            {
                style |= 4;
            }
            other.SetAttribute("AdvancedStyle", style.ToString());
            axis.AppendChild(other);
        }

        /// <summary>
        /// Child order is fixed here, but ReadChart finds each child by name with SelectSingleNode,
        /// so a reader does not depend on the order.
        /// </summary>
        private void WriteChart(XmlElement chart, XmlDocument xmlDoc)
        {
            XmlElement generalNode = xmlDoc.CreateElement("General");
            WriteChartGeneral(generalNode);
            chart.AppendChild(generalNode);

            XmlElement bgAreaNode = xmlDoc.CreateElement("BgArea");
            WriteChartComAttr(bgAreaNode, Chart.bgArea);
            chart.AppendChild(bgAreaNode);

            XmlElement plotAreaNode = xmlDoc.CreateElement("PlotArea");
            WriteChartComAttr(plotAreaNode, Chart.plotArea);
            chart.AppendChild(plotAreaNode);

            XmlElement legendNode = xmlDoc.CreateElement("Legend");
            WriteChartLegend(legendNode, xmlDoc);
            chart.AppendChild(legendNode);

            XmlElement xAxisNode = xmlDoc.CreateElement("X");
            WriteChartAxis(xAxisNode, xmlDoc, Chart.xAxis);
            chart.AppendChild(xAxisNode);

            XmlElement yAxisNode = xmlDoc.CreateElement("Y");
            WriteChartAxis(yAxisNode, xmlDoc, Chart.yAxis);
            chart.AppendChild(yAxisNode);

            XmlElement categoryNode = xmlDoc.CreateElement("Category");
            WriteCategory(categoryNode, xmlDoc, Chart.xDataSet);
            chart.AppendChild(categoryNode);

            XmlElement valueGroupNode = xmlDoc.CreateElement("ValueGroup");
            WriteValueGroup(valueGroupNode, xmlDoc);
            chart.AppendChild(valueGroupNode);
        }

        /// <summary>
        /// Appends this report's elements under elem, using xmlDoc only to create them. DataSet is
        /// written only when there are fields and carries the English data-set name; PageSetup is
        /// always written. Each section follows only when its show flag is set. Text sections write
        /// primary first and then texts, the order the Read helpers split back.
        /// </summary>
        public void Write(XmlElement elem, XmlDocument xmlDoc)
        {
            if (Attr.columnsAttr.Count > 0)
            {
                XmlElement DataSetElem = xmlDoc.CreateElement("DataSet");
                DataSetElem.SetAttribute("Name", GetDataSetName(Attr.inputAttr.dataSource, "en"));
                WriteDataSet(DataSetElem, xmlDoc, Attr.columnsAttr);
                elem.AppendChild(DataSetElem);
            }

            XmlElement PageSetElem = xmlDoc.CreateElement("PageSetup");
            WritePageSetup(PageSetElem);
            elem.AppendChild(PageSetElem);

            if (showHeader)
            {
                XmlElement headerElem = xmlDoc.CreateElement("Header");
                headerElem.SetAttribute("Visible", Header.visible ? "1" : "0");
                headerElem.SetAttribute("Height", Header.height.ToString());
                WriteTextStyle(headerElem, xmlDoc, Header.primary);
                for (int i = 0; i < Header.texts.Count; i++)
                {
                    TextStyle member = (TextStyle)Header.texts[i];
                    WriteTextStyle(headerElem, xmlDoc, member);
                }
                elem.AppendChild(headerElem);
            }

            if (showTitle)
            {
                XmlElement titleElem = xmlDoc.CreateElement("Title");
                titleElem.SetAttribute("Visible", Title.visible ? "1" : "0");
                WriteTextStyle(titleElem, xmlDoc, Title.primary);
                for (int i = 0; i < Title.texts.Count; i++)
                {
                    TextStyle member = (TextStyle)Title.texts[i];
                    WriteTextStyle(titleElem, xmlDoc, member);
                }
                elem.AppendChild(titleElem);
            }

            if (showTable)
            {
                XmlElement tableElem = xmlDoc.CreateElement("Table");
                tableElem.SetAttribute("AutoFormat", Table.autoFormat.ToString());
                tableElem.SetAttribute("Location", Table.location.X.ToString() + "," + Table.location.Y.ToString());
                tableElem.SetAttribute("HFont", Font2Str(Table.headerFont));
                tableElem.SetAttribute("HHeight", Table.headerHeight.ToString());
                tableElem.SetAttribute("HAlign", Table.headerAlignment.ToString());
                tableElem.SetAttribute("DFont", Font2Str(Table.dataFont));
                tableElem.SetAttribute("DataRowHeight", Table.dataRowHeight.ToString());
                WriteTableGrids(tableElem, xmlDoc, Table.grids);
                tableElem.SetAttribute("Visible", Table.showTable ? "1" : "0");

                WriteTableColumnStyle(tableElem, xmlDoc, Table.columnsStyle);
                elem.AppendChild(tableElem);
            }

            if (showChart)
            {
                XmlElement chartElem = xmlDoc.CreateElement("Chart");
                chartElem.SetAttribute("Visible", Chart.visible ? "1" : "0");
                WriteChart(chartElem, xmlDoc);
                elem.AppendChild(chartElem);
            }

            if (showTail)
            {
                XmlElement tailElem = xmlDoc.CreateElement("Tail");
                tailElem.SetAttribute("Visible", Tail.visible ? "1" : "0");
                WriteTextStyle(tailElem, xmlDoc, Tail.primary);
                for (int i = 0; i < Tail.texts.Count; i++)
                {
                    TextStyle member = (TextStyle)Tail.texts[i];
                    WriteTextStyle(tailElem, xmlDoc, member);
                }
                elem.AppendChild(tailElem);
            }

            if (showFooter)
            {
                XmlElement footerElem = xmlDoc.CreateElement("Footer");
                footerElem.SetAttribute("Visible", Footer.visible ? "1" : "0");
                footerElem.SetAttribute("Height", Footer.height.ToString());
                WriteTextStyle(footerElem, xmlDoc, Footer.primary);
                for (int i = 0; i < Footer.texts.Count; i++)
                {
                    TextStyle member = (TextStyle)Footer.texts[i];
                    WriteTextStyle(footerElem, xmlDoc, member);
                }
                elem.AppendChild(footerElem);
            }
        }
        #endregion
    }
}
