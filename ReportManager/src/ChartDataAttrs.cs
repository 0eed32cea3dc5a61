using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;

namespace ReportManager
{
    #region 图表坐标属性
    /// <summary>
    /// 图表统计项属性
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Category]
    class ChartCategoryAttr : PropertyTable
    {
        ResourceManager _Resource;
        CultureInfo _cultureInfo;
        /// <summary>
        /// 选项
        /// </summary>
        CBChartCategoryItems itemsConvertor;
        /// <summary>
        /// 时间
        /// </summary>
        CBDateTimeForChart dateTimeConvertor;
        /// <summary>
        /// 日期格式列表 
        /// </summary>
        List<String> dateFormat = new List<string>();
        /// <summary>
        /// 时间格式列表 
        /// </summary>
        List<string> timeFormat = new List<string>();

        /// <summary>
        /// 保留上一次分类选择
        /// </summary>
        string lastDataItem = "";

        FmReportProperties _parent = null;

        /// <summary>
        /// 属性列表
        /// </summary>
        RptProp[] _ProArray = new RptProp[]
        {
            new RptProp { name = "IDS_CHT_CAT_ITEM", Description = "IDS_CHT_CAT_ITEM_DSC", dataType = typeof(int), visible = true },
            new RptProp { name = "IDS_CHT_CAT_FORMAT", Description = "IDS_CHT_CAT_FORMAT_DSC", dataType = typeof(int), visible = true }
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public ChartCategoryAttr(object parent)
        {
            try
            {
                // With a null parent no rows are added and _Resource stays null. Later calls then
                // fail inside their try blocks and only show a message box.
                if (parent != null)
                {
                    _Resource = new ResourceManager(parent.GetType());
                    _cultureInfo = CultureInfo.CurrentUICulture;
                    // A parent of another type throws here. The catch below then leaves the table
                    // with its rows added but no converters attached.
                    _parent = (FmReportProperties)parent;
                    // The format is stored as an index into this list or into timeFormat, not as
                    // text. Reordering or inserting entries changes the meaning of saved format
                    // values. Date indices run 0–16 and time indices 0–2.
                    dateFormat.Add("YYYY-MM-DD");
                    dateFormat.Add("MM-DD");
                    dateFormat.Add("DD-MM");
                    dateFormat.Add("MM.DD");
                    dateFormat.Add("DD.MM");
                    dateFormat.Add("MM/DD");
                    dateFormat.Add("DD/MM");
                    dateFormat.Add("MMMDD");
                    dateFormat.Add("YY-MM-DD");
                    dateFormat.Add("MM-DD-YY");
                    dateFormat.Add("DD-MM-YY");
                    dateFormat.Add("YY.MM.DD");
                    dateFormat.Add("MM.DD.YY");
                    dateFormat.Add("DD.MM.YY");
                    dateFormat.Add("YY/MM/DD");
                    dateFormat.Add("MM/DD/YY");
                    dateFormat.Add("DD/MM/YY");
                    timeFormat.Add("HH:MM");
                    timeFormat.Add("HH:MM:SS");
                    timeFormat.Add("MM:SS");

                    string str = "";
                    str = _Resource.GetString("IDS_CHT_CATEGORY", _cultureInfo);

                    for (int i = 0; i < _ProArray.Length; i++)
                    {
                        // Every row shares the category heading read above, so all of them group
                        // under one section in the grid.
                        Add(new PropertySpec(str, _Resource.GetString(_ProArray[i].name, _cultureInfo),
                            _Resource.GetString(_ProArray[i].Description, _cultureInfo),
                            _ProArray[i].dataType, _ProArray[i].visible));
                    }

                    // The converter starts empty and is filled per chart by SetData.
                    itemsConvertor = new CBChartCategoryItems(null, null);
                    // Rows are found by their localized display name. The lookup must use the same
                    // culture that was current when the rows were added or renamed, otherwise
                    // IndexOf returns -1 and the step is skipped.
                    int index = IndexOf(_Resource.GetString("IDS_CHT_CAT_ITEM", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Converter = itemsConvertor;
                    }

                    dateTimeConvertor = new CBDateTimeForChart(null, null);
                    index = IndexOf(_Resource.GetString("IDS_CHT_CAT_FORMAT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Converter = dateTimeConvertor;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported to the user. The object may be left with some rows
                // missing or without converters.
                MessageBox.Show("ChartCategoryAttr.ChartCategoryAttr" + ex.Message);
            }

        }

        /// <summary>
        /// 属性名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An empty string keeps the collapsed row's summary blank in the property grid.
            return "";
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        public void ChangeLanguage()
        {
            try
            {
                _cultureInfo = CultureInfo.CurrentUICulture;
                string str = "";
                str = _Resource.GetString("IDS_CHT_CATEGORY", _cultureInfo);

                for (int index = 0; index < base.Count; index++)
                {

                    // This assumes the table rows are in _ProArray order, as the constructor added
                    // them. Removing or reordering a row breaks the index-to-resource pairing.
                    ChangeLanguage(index, str, _Resource.GetString(_ProArray[index].name, _cultureInfo),
                        _Resource.GetString(_ProArray[index].Description, _cultureInfo));
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show("ChartCategoryAttr.ChangeLanguage" + ex.Message);
            }
        }


        /// <summary>
        /// 将绑定数据赋值到属性列表
        /// </summary>
        /// <param name="value"></param>
        /// <param name="items"></param>
        public void SetData(ChartCategory value, ArrayList items)
        {
            try
            {
                // The converter's keys are rebuilt here, before the lookup below reads them. The
                // loop depends on the new keys.
                itemsConvertor.SetItems(items); //填充分类项
                int index = IndexOf(_Resource.GetString("IDS_CHT_CAT_ITEM", _cultureInfo));
                // This is recorded so that GetData can tell whether the user has since picked a
                // different item. Only then does GetData swap the format list and reset the
                // format.
                lastDataItem = value.dataItem;
                // SetItems appends "Time" and "Date" after the data items, so the keys run to
                // items.Count + 1 and the loop bound is items.Count + 2. For example, 3 data items
                // give keys 0–2 for the items, 3 for "Time" and 4 for "Date". If no key matches
                // value.dataItem, the item row keeps its previous value.
                for (int i = 0; i < items.Count + 2; i++)
                {
                    if (value.dataItem.Equals(itemsConvertor._hash[i]))
                    {
                        if (index == -1)
                            break;
                        this[index].Value = i;
                        break;
                    }
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_CAT_FORMAT", _cultureInfo));
                if (index != -1)
                {
                    // Only the "Date" and "Time" items have a format list. Any other item makes
                    // the format row read-only. The message's third argument is 1 for these two
                    // items and 0 for the rest.
                    this[index].ReadOnly = false;
                    switch (value.dataItem)
                    {
                        case "Date":
                            PmReportManager.SendMessage(_parent.Handle, 10007, 1, 0);
                            dateTimeConvertor.SetItems(dateFormat);
                            break;
                        case "Time":
                            PmReportManager.SendMessage(_parent.Handle, 10007, 1, 0);
                            dateTimeConvertor.SetItems(timeFormat);
                            break;
                        default:
                            PmReportManager.SendMessage(_parent.Handle, 10007, 0, 0);
                            this[index].ReadOnly = true;
                            break;
                    }
                    // The saved format index is written whatever item is chosen.
                    this[index].Value = value.format;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartCategoryAttr.SetData" + ex.Message);
            }
        }

        /// <summary>
        /// 将属性中的值返回给绑定
        /// </summary>
        /// <returns></returns>
        public ChartCategory GetData()
        {
            ChartCategory value = new ChartCategory();

            try
            {
                int index = IndexOf(_Resource.GetString("IDS_CHT_CAT_ITEM", _cultureInfo));
                if (index != -1)
                {
                    // A null selection is treated as -1, meaning no item, and gives an empty
                    // dataItem.
                    int a = this[index].Value == null ? -1 : (int)this[index].Value;
                    if (a != -1)
                    {
                        value.dataItem = (string)itemsConvertor._hash[a];
                    }
                    else
                    {
                        value.dataItem = "";
                    }
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_CAT_FORMAT", _cultureInfo));
                if (index != -1)
                {
                    // The format list is swapped and reset only when the chosen item differs from
                    // lastDataItem. Otherwise the user's format choice is kept. A reset to 0
                    // selects the first entry, "YYYY-MM-DD" or "HH:MM".
                    if (!value.dataItem.Equals(lastDataItem))
                    {
                        lastDataItem = value.dataItem;
                        switch (value.dataItem)
                        {
                            case "Date":
                                PmReportManager.SendMessage(_parent.Handle, 10007, 1, 0);
                                // ReadOnly is cleared again here because a previous non-date item
                                // may have set it.
                                this[index].ReadOnly = false;
                                dateTimeConvertor.SetItems(dateFormat);
                                this[index].Value = 0;
                                break;
                            case "Time":
                                PmReportManager.SendMessage(_parent.Handle, 10007, 1, 0);
                                this[index].ReadOnly = false;
                                dateTimeConvertor.SetItems(timeFormat);
                                this[index].Value = 0;
                                break;
                            default:
                                PmReportManager.SendMessage(_parent.Handle, 10007, 0, 0);
                                this[index].ReadOnly = true;
                                break;
                        }
                    }
                    // An empty format is stored as 0.
                    value.format = (this[index].Value == null ? 0 : (int)this[1].Value);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartCategoryAttr.GetData" + ex.Message);
            }
            return value;
        }

        /// <summary>
        /// 绑定数据选项
        /// </summary>
        internal class CBChartCategoryItems : ComboBoxItemTypeConvert
        {
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="parent"></param>
            /// <param name="items"></param>
            public CBChartCategoryItems(object parent, string[] items)
            {
                GetConvertHash(parent, items);
            }

            /// <summary>
            /// 获取选项
            /// </summary>
            /// <param name="parent"></param>
            /// <param name="items"></param>
            public override void GetConvertHash(object parent, string[] items)
            {
                // The keys are list positions, so the combo index selected in the grid maps
                // straight back to items[i].
                _hash.Clear();
                if (items != null && items.Length > 0)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        _hash.Add(i, items[i]); //暂不转换语言
                    }
                }

            }

            /// <summary>
            /// 以ArrayList设置选项列表
            /// </summary>
            /// <param name="items"></param>
            public void SetItems(ArrayList items)
            {
                _hash.Clear();
                if (items != null && items.Count > 0)
                {
                    // The items are added in reverse, but each key is still its list position, so
                    // index i still maps to items[i].
                    for (int i = items.Count - 1; i > -1; i--)
                    {
                        _hash.Add(i, items[i]); //暂不转换语言
                    }
                }
                // "Time" and "Date" always take the two keys after the data items. GetData maps
                // the selected index back through the same keys, so they must stay last and in
                // this order.
                _hash.Add(items.Count, "Time");
                _hash.Add(items.Count + 1, "Date");
            }
        }

        /// <summary>
        /// 时间、日期格式
        /// </summary>
        internal class CBDateTimeForChart : ComboBoxItemTypeConvert
        {
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="parent"></param>
            /// <param name="items"></param>
            public CBDateTimeForChart(object parent, string[] items)
            {
                GetConvertHash(parent, items);
            }

            /// <summary>
            /// 获取哈希表
            /// </summary>
            /// <param name="parent"></param>
            /// <param name="items"></param>
            public override void GetConvertHash(object parent, string[] items)
            {
                _hash.Clear();
                if (items != null && items.Length > 0)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        _hash.Add(i, items[i]);
                    }
                }

            }
            /// <summary>
            /// 设置项目列表
            /// </summary>
            /// <param name="items"></param>
            public void SetItems(List<string> items)
            {
                // Cleared first so that switching from the 17 date formats to the 3 time formats
                // leaves no stale keys.
                _hash.Clear();
                if (items != null && items.Count > 0)
                {
                    for (int i = items.Count - 1; i > -1; i--)
                    {
                        _hash.Add(i, items[i]);
                    }
                }

            }
        }

    }

    /// <summary>
    /// 图表图形标记属性
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Category]
    class ChartPointMarkerAttr : PropertyTable
    {
        ResourceManager _Resource;
        CultureInfo _cultureInfo;
        /// <summary>
        /// 标记类型列表
        /// </summary>
        CBPointMarkerType markerType;
        /// <summary>
        ///标记大小
        /// </summary>
        CheckIntVlaue pointSizeChk = new CheckIntVlaue(2, 10);

        /// <summary>
        /// 属性列表
        /// </summary>
        RptProp[] _ProArray = new RptProp[]
        {
            new RptProp { name = "IDS_CHT_VALUE_PM_VISIBLE", Description = "IDS_CHT_VALUE_PM_VISIBLE_DSC", dataType = typeof(bool), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PM_SIZE", Description = "IDS_CHT_VALUE_PM_SIZE_DSC", dataType = typeof(string), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PM_TYPE", Description = "IDS_CHT_VALUE_PM_TYPE_DSC", dataType = typeof(int), visible = true }
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public ChartPointMarkerAttr(object parent)
        {
            try
            {
                if (parent != null)
                {
                    _Resource = new ResourceManager(parent.GetType());
                    _cultureInfo = CultureInfo.CurrentUICulture;
                    // Unlike the category converters, this converter receives the parent, and
                    // ChangeLanguage later refreshes its item names.
                    markerType = new CBPointMarkerType(parent, null);
                    string str = "";
                    str = _Resource.GetString("IDS_CHT_VALUE_PM", _cultureInfo);

                    for (int i = 0; i < _ProArray.Length; i++)
                    {
                        Add(new PropertySpec(str, _Resource.GetString(_ProArray[i].name, _cultureInfo),
                            _Resource.GetString(_ProArray[i].Description, _cultureInfo),
                            _ProArray[i].dataType, _ProArray[i].visible));
                    }
                    int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_SIZE", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Converter = pointSizeChk;
                    }
                    index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_TYPE", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Converter = markerType;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointMarkerAttr.ChartPointMarkerAttr" + ex.Message);
            }
        }

        /// <summary>
        /// 属性名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An empty string keeps the collapsed row's summary blank in the property grid.
            return "";
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        public void ChangeLanguage()
        {
            try
            {
                _cultureInfo = CultureInfo.CurrentUICulture;
                string str = "";
                str = _Resource.GetString("IDS_CHT_VALUE_PM", _cultureInfo);

                for (int index = 0; index < base.Count; index++)
                {

                    ChangeLanguage(index, str, _Resource.GetString(_ProArray[index].name, _cultureInfo),
                        _Resource.GetString(_ProArray[index].Description, _cultureInfo));
                }
                //多语言
                markerType.ChangeItems();
            }
            catch (Exception ex)
            {

                MessageBox.Show("ChartPointMarkerAttr.ChangeLanguage" + ex.Message);
            }
        }

        /// <summary>
        /// 将绑定数据赋值到属性列表
        /// </summary>
        /// <param name="value"></param>
        public void SetData(ChartValue value)
        {
            try
            {
                int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = value.pointMarkerVisibel;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_SIZE", _cultureInfo));
                if (index != -1)
                {
                    // The size row is typed as string, so the number is shown as text. GetData
                    // parses it back with Convert.ToInt32.
                    this[index].Value = value.pointMarkerSize.ToString();
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_TYPE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = value.pointMarkerType;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointMarkerAttr.SetData" + ex.Message);
            }
        }

        /// <summary>
        /// 将属性中的值返回给绑定
        /// </summary>
        /// <returns></returns>
        public ChartValue GetData()
        {
            ChartValue value = new ChartValue();

            try
            {
                int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    // An empty visibility value is stored as false.
                    value.pointMarkerVisibel = (this[index].Value == null ? false : (bool)this[index].Value);
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_SIZE", _cultureInfo));
                if (index != -1)
                {
                    // An empty size is stored as 6. Text that is not an integer throws and lands
                    // in the catch below, and the marker type is then left at its ChartValue
                    // default.
                    value.pointMarkerSize = (this[index].Value == null ? 6 : Convert.ToInt32((string)this[index].Value));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM_TYPE", _cultureInfo));
                if (index != -1)
                {
                    // An empty marker type is stored as 1.
                    value.pointMarkerType = (this[index].Value == null ? 1 : (int)this[index].Value);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointMarkerAttr.GetData" + ex.Message);
            }
            return value;
        }
    }

    /// <summary>
    /// 图形值点属性
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Category]
    class ChartPointValueAttr : PropertyTable
    {
        ResourceManager _Resource;
        CultureInfo _cultureInfo;
        /// <summary>
        /// 保留上一次赋值
        /// </summary>
        ChartValue lastValue = new ChartValue();
        /// <summary>
        ///值的旋转角度
        /// </summary>
        CheckIntVlaue pvAngleChk = new CheckIntVlaue(-90, 90);

        /// <summary>
        /// 属性列表
        /// </summary>
        RptProp[] _ProArray = new RptProp[]
        {
            new RptProp { name = "IDS_CHT_VALUE_PV_VISIBLE", Description = "IDS_CHT_VALUE_PV_VISIBLE_DSC", dataType = typeof(bool), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PV_LOCATION", Description = "IDS_CHT_VALUE_PV_LOCATION_DSC", dataType = typeof(int), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PV_ANGLE", Description = "IDS_CHT_VALUE_PV_ANGLE_DSC", dataType = typeof(string), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PV_FONT", Description = "IDS_CHT_VALUE_PV_FONT_DSC", dataType = typeof(System.Drawing.Font), visible = true },
            new RptProp { name = "IDS_CHT_VALUE_PV_COLOR", Description = "IDS_CHT_VALUE_PV_COLOR_DSC", dataType = typeof(System.Drawing.Color), visible = true }
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent"></param>
        public ChartPointValueAttr(object parent)
        {
            try
            {
                if (parent != null)
                {
                    _Resource = new ResourceManager(parent.GetType());
                    _cultureInfo = CultureInfo.CurrentUICulture;
                    string str = "";
                    str = _Resource.GetString("IDS_CHT_VALUE_PV", _cultureInfo);

                    for (int i = 0; i < _ProArray.Length; i++)
                    {
                        Add(new PropertySpec(str, _Resource.GetString(_ProArray[i].name, _cultureInfo),
                            _Resource.GetString(_ProArray[i].Description, _cultureInfo),
                            _ProArray[i].dataType, _ProArray[i].visible));
                    }


                    int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_LOCATION", _cultureInfo));
                    if (index != -1)
                    {
                        // The location is picked through a drop-down editor rather than a type
                        // converter, so its value stays as the text returned by the editor.
                        EditorAttribute atEditor = new EditorAttribute(typeof(CBChartValuePosition), typeof(System.Drawing.Design.UITypeEditor));
                        this[index].Editor = atEditor;
                    }
                    index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_ANGLE", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Converter = pvAngleChk;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointValueAttr.ChartPointValueAttr" + ex.Message);
            }
        }

        /// <summary>
        /// 属性名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ""; //以空显示
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        public void ChangeLanguage()
        {
            try
            {
                _cultureInfo = CultureInfo.CurrentUICulture;
                string str = "";
                str = _Resource.GetString("IDS_CHT_VALUE_PV", _cultureInfo);
                int index;
                // index is declared outside the loop because it is reused below for the location
                // lookup.
                for (index = 0; index < base.Count; index++)
                {
                    ChangeLanguage(index, str, _Resource.GetString(_ProArray[index].name, _cultureInfo),
                        _Resource.GetString(_ProArray[index].Description, _cultureInfo));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_LOCATION", _cultureInfo));
                if (index != -1)
                {
                    // The location is held as display text in the current language. This block
                    // rewrites it into the new language. Only the exact culture names "en",
                    // "zh-CN" and "zh-TW" change it; for any other name, and for text outside the
                    // nine positions such as "Auto", the value is written back unchanged. For
                    // example, "左上" under "en" becomes "LeftTop".
                    string v = (string)this[index].Value;
                    switch ((string)this[index].Value)
                    {
                        case "LeftTop":
                        case "左上":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "LeftTop";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "左上";
                                    break;
                            }
                            break;
                        case "LeftCenter":
                        case "左中":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "LeftCenter";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "左中";
                                    break;
                            }
                            break;
                        case "LeftBottom":
                        case "左下":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "LeftBottom";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "左下";
                                    break;
                            }
                            break;
                        case "CenterTop":
                        case "中上":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "CenterTop";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "中上";
                                    break;
                            }
                            break;
                        case "CenterCenter":
                        case "正中":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "CenterCenter";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "正中";
                                    break;
                            }
                            break;
                        case "CenterBottom":
                        case "中下":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "CenterBottom";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "中下";
                                    break;
                            }
                            break;
                        case "RightTop":
                        case "右上":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "RightTop";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "右上";
                                    break;
                            }
                            break;
                        case "RightCenter":
                        case "右中":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "RightCenter";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "右中";
                                    break;
                            }
                            break;
                        case "RightBottom":
                        case "右下":
                            switch (_cultureInfo.Name)
                            {
                                case "en":
                                    v = "RightBottom";
                                    break;
                                case "zh-CN":
                                case "zh-TW":
                                    v = "右下";
                                    break;
                            }
                            break;
                    }

                    this[index].Value = v;
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show("ChartPointValueAttr.ChangeLanguage" + ex.Message);
            }
        }

        /// <summary>
        /// 将绑定数据赋值到属性列表
        /// </summary>
        /// <param name="value"></param>
        public void SetData(ChartValue value)
        {
            try
            {
                int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = value.pointValueVisible;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_LOCATION", _cultureInfo));
                if (index != -1)
                {
                    // The location text goes straight into the grid. ChangeLanguage translates it
                    // later if the language changes.
                    this[index].Value = value.pointValueLocation;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_ANGLE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = value.pointValueAngle;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_FONT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = value.pointValueFont;
                }

                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_COLOR", _cultureInfo));
                if (index != -1)
                {
                    // Known colours go into the grid as they are. Any other colour is rebuilt as
                    // an RGB colour from its name, and GetData turns it back into a name with
                    // Report.RGBToColorName.
                    if (value.pointValueColor.IsKnownColor)
                    {
                        this[index].Value = value.pointValueColor;
                    }
                    else
                    {

                        // Filled by ColorNameToRGB and read below as red, green and blue, in that
                        // order.
                        int[] rgb = new int[3];
                        Report.ColorNameToRGB(value.pointValueColor.Name, rgb);
                        Color color = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
                        this[index].Value = color;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointValueAttr.SetData" + ex.Message);
            }
        }

        /// <summary>
        /// 将属性中的值返回给绑定
        /// </summary>
        /// <returns></returns>
        public ChartValue GetData()
        {
            ChartValue value = new ChartValue();

            try
            {
                int index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    value.pointValueVisible = this[index].Value == null ? false : (bool)this[index].Value;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_LOCATION", _cultureInfo));
                if (index != -1)
                {
                    // An empty location is stored as "Auto".
                    value.pointValueLocation = (this[index].Value == null ? "Auto" : (string)this[index].Value);
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_ANGLE", _cultureInfo));
                if (index != -1)
                {
                    value.pointValueAngle = this[index].Value == null ? 0 : Convert.ToInt32(this[index].Value);
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_FONT", _cultureInfo));
                if (index != -1)
                {
                    // An empty font falls back to the Windows Forms default font.
                    value.pointValueFont = this[index].Value == null ? System.Windows.Forms.Control.DefaultFont : (System.Drawing.Font)this[index].Value;
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV_COLOR", _cultureInfo));
                if (index != -1)
                {
                    // An empty colour falls back to black.
                    Color color = (this[index].Value == null ? System.Drawing.Color.Black : (Color)this[index].Value);
                    // Known colours keep their own identity. Only non-known colours are converted
                    // to a name and back through Color.FromName.
                    if (color.IsKnownColor)
                    {
                        value.pointValueColor = color;
                    }
                    else
                    {
                        // The name from RGBToColorName becomes a named colour, so the saved chart
                        // keeps a colour name rather than raw RGB.
                        value.pointValueColor = System.Drawing.Color.FromName(Report.RGBToColorName(color));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ChartPointValueAttr.GetData" + ex.Message);
            }
            return value;
        }

        /// <summary>
        /// 显示位置
        /// </summary>
        internal class CBChartValuePosition : System.Drawing.Design.UITypeEditor
        {
            /// <summary>
            /// 获取编辑样式
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }
            /// <summary>
            /// 编辑时，调出下拉选择框
            /// </summary>
            /// <param name="context"></param>
            /// <param name="provider"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
            {
                System.Windows.Forms.Design.IWindowsFormsEditorService editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                if (editorService != null)
                {
                    // DropDownControl returns when the drop-down closes, and selectType is read
                    // afterwards. With no editor service the result is null, which GetData turns
                    // into "Auto".
                    ConverterForm editorDemo = new ConverterForm(1, editorService, (string)value);
                    editorService.DropDownControl(editorDemo);
                    return editorDemo.selectType;
                }

                return null;
            }
        }
    }

    #endregion
}
