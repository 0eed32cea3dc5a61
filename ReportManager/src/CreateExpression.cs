/*
 * Turns report columns named "Column<N>" into report expressions that start with "=" and reference
 * Fields!<name>.Value, for use as text-box values. GetColumnExpression parses N from the column
 * name. For data sources above 1, it finds the ColumnAttr key whose dictionary value equals N and
 * passes it, by its dataType, to one of the private builders. Those builders add optional
 * gain/offset scaling with rounding and clamping, then choose a digit, hex, octal or string layout
 * from displayType. For other sources it emits a plain field reference, or a date-time layout for
 * column 0. The static date, time and date-time builders use no instance state and assemble
 * Year/Month/Day/Hour/Minute/Second calls from numeric format codes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportManager
{
    /// <summary>
    /// Each instance holds one column map and one source selector; the static builders can be
    /// called without an instance.
    /// </summary>
    class CreateExpression
    {
        /// <summary>
        /// Source selector: values above 1 make GetColumnExpression resolve columns through
        /// ColumnAttr keys, while 0 and 1 use plain field references.
        /// </summary>
        private byte _dataSource;
        /// <summary>
        /// Keys are column descriptors, cast to ColumnAttr for data sources above 1, and values are
        /// the column IDs matched against the number in the column name. The constructor replaces
        /// this initial empty dictionary.
        /// </summary>
        private Dictionary<object, int> _dataSet = new Dictionary<object, int>();

        public CreateExpression(Dictionary<object, int> dataSet, byte dataSource)
        {
            // The caller's dictionary is kept by reference, not copied, so later changes the
            // caller makes to it are seen here.
            this._dataSet = dataSet;
            this._dataSource = dataSource;
        }

        /// <summary>
        /// Returns "" for an empty name, a name whose text after the first six characters is not an
        /// integer, a negative ID, no matching key, an unknown dataType or an empty dictionary. Any
        /// exception is shown in a message box and also yields "". Example: "Column12" with data
        /// source 2 uses the key whose value is 12.
        /// </summary>
        public string GetColumnExpression(string columnName)
        {
            string columnExpression = "";
            if (columnName.Equals(""))
            {
                return "";
            }

            try
            {
                string prefix = "Column";
                // Skips as many characters as "Column" has without checking that they spell it,
                // then parses the rest: "Column7" gives 7. A name shorter than six characters
                // makes Substring throw, and non-digits make Convert throw; both land in the catch
                // below.
                int columnID = Convert.ToInt32(columnName.Substring(prefix.Length, columnName.Length - prefix.Length));
                if (columnID < 0)
                {
                    MessageBox.Show("GetColumnExpression Error:ID<0");
                    return "";
                }

                foreach (object key in this._dataSet.Keys)
                {
                    // Reset for each key so a key skipped by the ID test leaves no stale text; if
                    // nothing matches, the result stays empty.
                    columnExpression = "";
                    //for data field
                    if (this._dataSource > 1)
                    {
                        // Only the first key whose mapped ID equals the parsed one is used; the
                        // break after the switch stops the loop there.
                        if (this._dataSet[key] != columnID)
                        {
                            continue;
                        }

                        // A key that is not a ColumnAttr throws InvalidCastException here, which
                        // the catch turns into a message and an empty result.
                        ColumnAttr column = (ColumnAttr)key;
                        // The builders read column.name to form Fields!<name>.Value, so it is set
                        // to the requested column name before dispatch.
                        column.name = columnName;

                        // Each dataType selects a builder; types 9 to 12 and any other unlisted
                        // value match no case and leave the expression empty.
                        switch (column.dataType)
                        {
                            case 0:
                                columnExpression = CreateUnsignedInt16(column); //uint16
                                break;

                            case 1:
                                columnExpression = CreateUnsignedInt32(column); //uint32
                                break;

                            case 2:
                                columnExpression = CreateSignedInt16(column); //int16
                                break;

                            case 3:
                                columnExpression = CreateSignedInt32(column); //int32
                                break;

                            case 4:
                                columnExpression = CreateBcdInt16(column); //bcdint16
                                break;

                            case 5:
                                columnExpression = CreateBcdInt32(column); //bcdint32
                                break;

                            case 6:
                                columnExpression = CreateFloat(column); //float
                                break;

                            case 7:
                                columnExpression = CreateASCIIString(column); //ascii
                                break;

                            case 8:
                                columnExpression = CreateBit(column); //bit
                                break;

                            case 13: //unicode
                                columnExpression = CreateUnicodeString(column);
                                break;
                        }

                        break;
                    }
                    else//for db field
                    {
                        // For data sources 0 and 1 the keys are not inspected, but one must exist:
                        // the first iteration builds the result and breaks, so an empty dictionary
                        // still returns empty.
                        if (columnID == 0)
                        {
                            string str = "(Fields!Column0.Value)";
                            // Column 0 is shown as Year-Month-Day Hour:Minute:Second with no zero
                            // padding, the same text CreateDateTimeExpression builds for Column0
                            // with yyyyMMdd and hms24.
                            columnExpression = "=Year" + str + " & \"-\" & Month" + str + " & \"-\" & Day" + str + " & \" \" & Hour" + str + " & \":\" & Minute" + str + " & \":\" & Second" + str;

                        }
                        else
                        {
                            // Other columns become a bare field reference, e.g. "Column3" gives
                            // =Fields!Column3.Value.
                            columnExpression = "=Fields!" + columnName + ".Value";
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetColumnExpression Error:" + ex.Message);
                return "";
            }

            return columnExpression;
        }

        /// <summary>
        /// Builds a date part and then appends a time part. The date part carries the leading "=",
        /// and the time part begins with a space separator, so they form one expression only when
        /// joined. Codes are compared with DateTimeFormat members cast to int. Unknown date codes
        /// fall back to the four-digit year-month-day layout, and unknown time codes to
        /// hour:minute.
        /// </summary>
        public static string CreateDateTimeExpression(string name, int dateFormat, int timeFormat)
        {
            if (name.Equals(""))
            {
                return "";
            }

            // The field reference is wrapped in parentheses so it can be appended directly after
            // Year, Month, Day, Hour, Minute and Second.
            string str = "(Fields!" + name + ".Value)";
            string date = "";
            string time = "";

            switch (dateFormat)
            {
                case (int)DateTimeFormat.yyyyMMdd:
                    date = "=Year" + str + " & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
                case (int)DateTimeFormat.yyMMdd:
                    // Right(Year(...),2) keeps the last two digits of the year; month and day get
                    // no zero padding.
                    date = "=Right(Year" + str + ",2) & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
                case (int)DateTimeFormat.MMddyy:
                    date = "=Month" + str + " & \"-\" & Day" + str + "& \"-\" & Right(Year" + str + ",2)";
                    break;
                case (int)DateTimeFormat.ddMMyy:
                    date = "=Day" + str + " & \"-\" & Month" + str + "& \"-\" & Right(Year" + str + ",2)";
                    break;
                case (int)DateTimeFormat.yy_MM_dd:
                    date = "=Right(Year" + str + ",2) & \".\" & Month" + str + " & \".\" & Day" + str;
                    break;
                case (int)DateTimeFormat.MM_dd_yy:
                    date = "=Month" + str + " & \".\" & Day" + str + "& \".\" & Right(Year" + str + ",2)";
                    break;
                case (int)DateTimeFormat.dd_MM_yy:
                    date = "=Day" + str + " & \".\" & Month" + str + "& \".\" & Right(Year" + str + ",2)";
                    break;
                case (int)DateTimeFormat.yy_MM_dd_S:
                    date = "=Right(Year" + str + ",2) & \"/\" & Month" + str + " & \"/\" & Day" + str;
                    break;
                case (int)DateTimeFormat.MM_dd_yy_S:
                    date = "=Month" + str + " & \"/\" & Day" + str + "& \"/\" & Right(Year" + str + ",2)";
                    break;
                case (int)DateTimeFormat.dd_MM_yy_S:
                    date = "=Day" + str + " & \"/\" & Month" + str + "& \"/\" & Right(Year" + str + ",2)";
                    break;

                default:
                    date = "=Year" + str + " & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
            }

            switch (timeFormat)
            {
                // hmm24 and the default produce the same hour:minute text; only hms24 adds
                // seconds.
                case (int)DateTimeFormat.hmm24:
                    time = " & \" \" & Hour" + str + " & \":\" & Minute" + str;
                    break;
                case (int)DateTimeFormat.hms24:
                    time = " & \" \" & Hour" + str + " & \":\" & Minute" + str + " & \":\" & Second" + str;
                    break;

                default:
                    time = " & \" \" & Hour" + str + " & \":\" & Minute" + str;
                    break;
            }

            // Example: name "T" with yyMMdd and hms24 gives =Right(Year(Fields!T.Value),2) & "-" &
            // Month(Fields!T.Value) & "-" & Day(Fields!T.Value) & " " & Hour(Fields!T.Value) & ":"
            // & Minute(Fields!T.Value) & ":" & Second(Fields!T.Value).
            return date + time;
        }

        /// <summary>
        /// Uses plain integer codes: 0 is hour:minute, 1 is hour:minute:second and 2 is
        /// minute:second; any other value gives hour:minute. Each result starts with "=" and stands
        /// alone.
        /// </summary>
        public static string CreateTimeExpression(string name, int timeFormat)
        {
            if (name.Equals(""))
            {
                return "";
            }

            string str = "(Fields!" + name + ".Value)";
            string time = "";

            switch (timeFormat)
            {
                case 0:
                    time = "=Hour" + str + " & \":\" & Minute" + str;
                    break;
                case 1:
                    time = "=Hour" + str + " & \":\" & Minute" + str + " & \":\" & Second" + str;
                    break;
                case 2:
                    time = "=Minute" + str + " & \":\" & Second" + str;
                    break;

                default:
                    time = "=Hour" + str + " & \":\" & Minute" + str;
                    break;
            }

            return time;
        }

        /// <summary>
        /// Uses codes 0 to 16; any other value gives the four-digit year-month-day layout of code
        /// 0. Codes 1 to 7 omit the year, and codes 8 to 16 use a two-digit year.
        /// </summary>
        public static string CreateDateExpression(string name, int dateFormat)
        {
            if (name.Equals(""))
            {
                return "";
            }

            string str = "(Fields!" + name + ".Value)";
            string date = "";

            switch (dateFormat)
            {
                case 0:
                    date = "=Year" + str + " & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
                case 1:
                    date = "=Month" + str + " & \"-\" & Day" + str;
                    break;
                case 2:
                    date = "=Day" + str + " & \"-\" & Month" + str;
                    break;
                case 3:
                    date = "=Month" + str + " & \".\" & Day" + str;
                    break;
                case 4:
                    date = "=Day" + str + " & \".\" & Month" + str;
                    break;
                case 5:
                    date = "=Month" + str + " & \"/\" & Day" + str;
                    break;
                case 6:
                    date = "=Day" + str + " & \"/\" & Month" + str;
                    break;
                case 7:
                    // Puts the month name directly before the day number, with no separator
                    // between them.
                    date = "=MonthName(Month" + str + ") & Day" + str;
                    break;
                case 8:
                    date = "=Right(Year" + str + ",2) & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
                case 9:
                    date = "=Month" + str + " & \"-\" & Day" + str + "& \"-\" & Right(Year" + str + ",2)";
                    break;
                case 10:
                    date = "=Day" + str + " & \"-\" & Month" + str + "& \"-\" & Right(Year" + str + ",2)";
                    break;
                case 11:
                    date = "=Right(Year" + str + ",2) & \".\" & Month" + str + " & \".\" & Day" + str;
                    break;
                case 12:
                    date = "=Month" + str + " & \".\" & Day" + str + "& \".\" & Right(Year" + str + ",2)";
                    break;
                case 13:
                    date = "=Day" + str + " & \".\" & Month" + str + "& \".\" & Right(Year" + str + ",2)";
                    break;
                case 14:
                    // Produces the same text as code 8.
                    date = "=Right(Year" + str + ",2) & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
                case 15:
                    date = "=Month" + str + " & \"/\" & Day" + str + "& \"/\" & Right(Year" + str + ",2)";
                    break;
                case 16:
                    date = "=Day" + str + " & \"/\" & Month" + str + "& \"/\" & Right(Year" + str + ",2)";
                    break;

                default:
                    date = "=Year" + str + " & \"-\" & Month" + str + " & \"-\" & Day" + str;
                    break;
            }

            return date;
        }

        /**********************************************/
        /*                数据库字段表达式
        /**********************************************/

        #region 数据库字段表达式
        private string CreateUnsignedInt16(ColumnAttr column)
        {
            // Builds the unsigned 16-bit expression. An empty name yields an empty string;
            // otherwise the value is optionally scaled and then laid out by displayType.
            string expression = "";
            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value"; //uint16 field
                string calc = "";
                string fld = "";

                if (column.scaling == 1)
                {
                    // Adding 0.5 before Fix, which truncates toward zero, rounds non-negative
                    // results half up: raw 101 with gain 0.5 and offset 0 gives 50.5 + 0.5 = 51.
                    // The IIf caps the result at 65535, and no lower bound is applied.
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString() + "+0.5"; //gain+offset
                    fld = "Fix(IIf(" + calc + ">65535,65535," + calc + "))";
                }
                else
                {
                    fld = field;
                }
                switch (column.displayType)
                {
                    case 0: //dec,%d
                        // Right on a number keeps its last nDigit characters, and dividing by
                        // 10^nFracDigit places the decimal point: 12345 with nDigit 4 and
                        // nFracDigit 2 gives "2345", then 23.45.
                        expression = "=Right(" + fld + "," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;

                    case 8: //hex,%X
                        // The hex and octal layouts keep the last nDigit characters of the
                        // converted text and ignore nFracDigit.
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")";
                        break;

                    case 10: //octal,%o
                        expression = "=Right(Oct(" + fld + ")," + column.nDigit.ToString() + ")";
                        break;

                    // Display code 9 has no body of its own and falls through to the decimal
                    // default.
                    case 9: //bit

                    default:
                        expression = "=Right(" + fld + "," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        /// <summary>
        /// Same as the 16-bit builder but capped at 4294967295. Its display codes are shifted: 1 is
        /// decimal, 9 is hex and 11 is octal, while 10 and any other code are decimal.
        /// </summary>
        private string CreateUnsignedInt32(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                string calc = ""; //gain+offset
                string fld = "";

                if (column.scaling == 1)
                {
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString() + "+0.5"; //gain+offset
                    fld = "Fix(IIf(" + calc + ">4294967295,4294967295," + calc + "))";
                }
                else
                {
                    fld = field;
                }
                switch (column.displayType)
                {
                    case 1: //dec,%d
                        expression = "=Right(" + fld + "," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                    case 9: //hex,%x
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")";
                        break;
                    case 11: //octal,%o
                        expression = "=Right(Oct(" + fld + ")," + column.nDigit.ToString() + ")";
                        break;

                    case 10: //bit
                    default:
                        expression = "=Right(" + fld + "," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        /// <summary>
        /// Builds the signed 16-bit expression; unscaled fields go straight to the display step.
        /// </summary>
        private string CreateSignedInt16(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                string tmp = "";
                string calc = ""; //gain+offset
                string minCalc = ""; //limit calc result
                string maxCalc = "";
                string fld = ""; //offest+gain+limit

                if (column.scaling == 1)
                {
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString(); //gain+offset
                    // Rounds half away from zero by adding 0.5 to non-negative values and
                    // subtracting 0.5 from negative ones; Fix then truncates toward zero, so -2.5
                    // becomes -3.0 and then -3.
                    tmp = "IIf(" + calc + ">=0," + calc + "+0.5," + calc + "-0.5)"; //四舍五入处理后的值
                    minCalc = "IIf(" + tmp + ">32767,32767," + tmp + ")";
                    maxCalc = "IIf(" + tmp + "<-32768,-32768," + tmp + ")";
                    // Positive results only need the 32767 cap, and the rest only need the -32768
                    // floor. A zero result takes the floor branch as 0.5, which Fix turns into 0.
                    fld = "Fix(IIf(" + calc + ">0," + minCalc + "," + maxCalc + "))";
                }
                else
                {
                    fld = field;
                }

                switch (column.displayType)
                {
                    case 2: //dec,%d
                        // Negative values take one more character so Right can keep the minus
                        // sign: -1234 with nDigit 4 and nFracDigit 1 gives "-1234", then -123.4.
                        // Both switch branches build the same text.
                        expression = "=IIf(" + fld + ">=0,Right(" + fld + "," + column.nDigit.ToString() + "),Right(" + fld + ",1+" + column.nDigit.ToString() + "))/10^" + column.nFracDigit.ToString();
                        break;

                    default:
                        expression = "=IIf(" + fld + ">=0,Right(" + fld + "," + column.nDigit.ToString() + "),Right(" + fld + ",1+" + column.nDigit.ToString() + "))/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        /// <summary>
        /// Works like the signed 16-bit builder, with 32-bit bounds of 2147483647 and -2147483648.
        /// </summary>
        private string CreateSignedInt32(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                string tmp = "";
                string calc = ""; //gain+offset
                string minCalc = "";
                string maxCalc = "";
                string fld = "";

                if (column.scaling == 1)
                {
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString(); //gain+offset
                    tmp = "IIf(" + calc + ">=0," + calc + "+0.5," + calc + "-0.5)";
                    minCalc = "IIf(" + tmp + ">2147483647,2147483647," + tmp + ")";
                    maxCalc = "IIf(" + tmp + "<-2147483648,-2147483648," + tmp + ")";
                    fld = "Fix(IIf(" + calc + ">0," + minCalc + "," + maxCalc + "))";
                }
                else
                {
                    fld = field;
                }

                switch (column.displayType)
                {
                    case 3: //dec,%d
                        expression = "=IIf(" + fld + ">=0,Right(" + fld + "," + column.nDigit.ToString() + "),Right(" + fld + ",1+" + column.nDigit.ToString() + "))/10^" + column.nFracDigit.ToString();
                        break;

                    default:
                        expression = "=IIf(" + fld + ">=0,Right(" + fld + "," + column.nDigit.ToString() + "),Right(" + fld + ",1+" + column.nDigit.ToString() + "))/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        /// <summary>
        /// Builds the BCD 16-bit expression, where the stored number's hex digits are read as
        /// decimal digits.
        /// </summary>
        private string CreateBcdInt16(ColumnAttr column)
        {
            string expression = "";
            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                string calc = ""; //gain+offset
                string fld = "";

                if (column.scaling == 1)
                {
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString() + "+0.5"; //gain+offset
                    // 39321 is hex 9999, the largest four-digit BCD value, so the cap keeps Hex
                    // output to four digits from 0 to 9.
                    fld = "Fix(IIf(" + calc + ">39321,39321," + calc + "))";
                }
                else
                {
                    fld = field;
                }

                switch (column.displayType)
                {
                    case 0: //dec,%d
                        // Hex turns BCD into its decimal digits: stored 4660 is hex 1234, and with
                        // nDigit 4 and nFracDigit 2 the result is 12.34. Both switch branches are
                        // identical.
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;

                    default:
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        private string CreateBcdInt32(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                string calc = ""; //gain+offset
                string fld = "";

                if (column.scaling == 1)
                {
                    calc = field + "*" + column.gain.ToString() + "+" + column.offset.ToString() + "+0.5"; //gain+offset
                    // 2576980377 is hex 99999999, the largest eight-digit BCD value.
                    fld = "Fix(IIf(" + calc + ">2576980377,2576980377," + calc + "))";
                }
                else
                {
                    fld = field;
                }

                switch (column.displayType)
                {
                    case 1: //dec,%d
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                    default:
                        expression = "=Right(Hex(" + fld + ")," + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                }
            }

            return expression;
        }

        /// <summary>
        /// Builds the float expression. Scaling applies only when displayType is 6; other display
        /// types use the raw field even if scaling is 1. No rounding or clamping is added.
        /// </summary>
        private string CreateFloat(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                switch (column.displayType)
                {
                    case 6: //float,%lf
                        if (column.scaling == 1)
                        {
                            // Mod 10^nDigit keeps only the lowest nDigit integer places before the
                            // decimal shift: 123456 with nDigit 4 and nFracDigit 2 gives 3456,
                            // then 34.56.
                            expression = "=((" + field + "*" + column.gain.ToString() + "+" + column.offset.ToString() + ") Mod 10^" + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        }
                        else
                        {
                            expression = "=((" + field + ") Mod 10^" + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        }
                        break;
                    default:
                        expression = "=((" + field + ") Mod 10^" + column.nDigit.ToString() + ")/10^" + column.nFracDigit.ToString();
                        break;
                }
            }
            return expression;
        }

        /// <summary>
        /// Builds the ASCII expression: Right keeps the last strLen characters of the text, and
        /// both display branches build the same expression.
        /// </summary>
        private string CreateASCIIString(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";

                switch (column.displayType)
                {
                    case 7: //ascii,%a
                        expression = "=Right(" + field + "," + column.strLen.ToString() + ")";
                        break;
                    default:
                        expression = "=Right(" + field + "," + column.strLen.ToString() + ")";
                        break;
                }
            }
            return expression;
        }

        /// <summary>
        /// Bit values pass through unchanged; no scaling, digit count or display type is applied.
        /// </summary>
        private string CreateBit(ColumnAttr column)
        {
            string expression = "";

            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                expression = "=" + field;
            }

            return expression;
        }

        /// <summary>
        /// Mirrors the ASCII builder and lists display code 25 explicitly; every display code gives
        /// Right(field, strLen).
        /// </summary>
        private string CreateUnicodeString(ColumnAttr column)
        {
            string expression = "";
            if (!column.name.Equals(""))
            {
                string field = "Fields!" + column.name + ".Value";
                switch (column.displayType)
                {
                    case 25:
                        expression = "=Right(" + field + "," + column.strLen.ToString() + ")";
                        break;
                    default:
                        expression = "=Right(" + field + "," + column.strLen.ToString() + ")";
                        break;
                }
            }
            return expression;
        }
        #endregion
    }
}
