using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ReportManager
{
    // Property tables of the designer's dialogs and nested rows, made like ChartAreaAttr: rows from
    // an RptProp array named from the parent form's resources, Set/GetData to and from the model.

    /// <summary>Base of the tables below: rows from an RptProp array under one category.</summary>
    internal abstract class AttrTable : PropertyTable
    {
        protected ResourceManager _Resource;
        protected CultureInfo _cultureInfo;
        protected abstract RptProp[] Props { get; }
        protected abstract string CategoryKey { get; }

        protected void InitRows(object parent)
        {
            _Resource = new ResourceManager(parent.GetType());
            _cultureInfo = CultureInfo.CurrentUICulture;
            string category = CategoryName();
            foreach (RptProp p in Props)
                Add(new PropertySpec(category, _Resource.GetString(p.name, _cultureInfo),
                    _Resource.GetString(p.Description, _cultureInfo), p.dataType, p.visible));
        }

        protected string CategoryName() => _Resource.GetString(CategoryKey, _cultureInfo).Replace("\\t", "");

        /// <summary>Row i of the table, i being its index in Props.</summary>
        protected PropertySpec Row(int i) => this[i];

        public virtual void ChangeLanguage()
        {
            _cultureInfo = CultureInfo.CurrentUICulture;
            string category = CategoryName();
            RptProp[] props = Props;
            for (int i = 0; i < props.Length && i < Count; i++)
                ChangeLanguage(i, category, _Resource.GetString(props[i].name, _cultureInfo), _Resource.GetString(props[i].Description, _cultureInfo));
        }

        public override string ToString() => "";

        /// <summary>Known colours as they are, others through their "#rrggbb" name (as ChartAreaAttr does).</summary>
        protected static Color ToRow(Color c)
        {
            if (c.IsKnownColor)
                return c;
            int[] rgb = new int[3];
            Report.ColorNameToRGB(c.Name, rgb);
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        protected static Color FromRow(object v)
        {
            Color c = v == null ? Color.Black : (Color)v;
            return c.IsKnownColor ? c : Color.FromName(Report.RGBToColorName(c));
        }
    }

    /// <summary>One extra text of a section (FmEditExtraTexts).</summary>
    internal class TextAttr : AttrTable
    {
        private static readonly RptProp[] props =
        {
            new RptProp("IDS_TEXT_CAPTION", "IDS_TEXT_CAPTION_DSC", typeof(string), true),
            new RptProp("IDS_TEXT_COLOR", "IDS_TEXT_COLOR_DSC", typeof(Color), true),
            new RptProp("IDS_TEXT_FONT", "IDS_TEXT_FONT_DSC", typeof(Font), true),
            new RptProp("IDS_TEXT_ALIGN", "IDS_TEXT_ALIGN_DSC", typeof(int), true),
            new RptProp("IDS_TEXT_SPACE", "IDS_TEXT_SPACE_DSC", typeof(string), true),
            new RptProp("IDS_TEXT_POSITION", "IDS_TEXT_POSITION_DSC", typeof(bool), true),
        };
        private readonly SectionType type;
        private readonly CBAlignment alignment;
        private TextStyle data = new TextStyle();

        protected override RptProp[] Props => props;
        protected override string CategoryKey
        {
            get
            {
                switch (type)
                {
                    case SectionType.Header: return "IDS_RPT_HEADER";
                    case SectionType.Title: return "IDS_RPT_TITLE";
                    case SectionType.Tail: return "IDS_RPT_TAIL";
                    default: return "IDS_RPT_FOOTER";
                }
            }
        }

        public TextAttr(object parent, SectionType type)
        {
            this.type = type;
            InitRows(parent);
            alignment = new CBAlignment(parent, null);
            Row(0).Editor = new EditorAttribute(typeof(TextCaptionEditor), typeof(UITypeEditor));
            Row(3).Converter = alignment;
            Row(4).Converter = new CheckIntVlaue(0, 1000);
        }

        public void SetData(TextStyle value)
        {
            data = value;
            Row(0).Value = value.caption;
            Row(0).ExtendData = value.dateFormat.ToString() + value.timeFormat.ToString()
                + value.pageNumFormat.ToString() + value.totalPageFormat.ToString() + ((int)type).ToString();
            Row(1).Value = ToRow(value.color);
            Row(2).Value = value.font;
            Row(3).Value = value.align;
            Row(4).Value = value.space;
            Row(5).Value = value.position;
        }

        /// <summary>A new TextStyle: the rows over the values last set; the size is that of the caption.</summary>
        public TextStyle GetData()
        {
            TextStyle t = new TextStyle
            {
                ID = data.ID, bgColor = data.bgColor, location = data.location, tbVisible = data.tbVisible,
                borderStyle = data.borderStyle, borderColor = data.borderColor, borderWidth = data.borderWidth,
                dateFormat = data.dateFormat, timeFormat = data.timeFormat, pageNumFormat = data.pageNumFormat,
                totalPageFormat = data.totalPageFormat, type = type
            };
            t.caption = (string)Row(0).Value ?? "";
            string format = Row(0).ExtendData as string;
            if (format != null && format.Length > 3)
            {
                t.dateFormat = format[0] - '0';
                t.timeFormat = format[1] - '0';
                t.pageNumFormat = format[2] - '0';
                t.totalPageFormat = format[3] - '0';
            }
            t.color = FromRow(Row(1).Value);
            t.font = (Font)Row(2).Value ?? Control.DefaultFont;
            t.align = Row(3).Value == null ? 1 : (int)Row(3).Value;
            t.space = Row(4).Value == null ? 4 : Convert.ToInt32(Row(4).Value);
            t.position = Row(5).Value == null || (bool)Row(5).Value;
            Size s = TextRenderer.MeasureText(t.caption, t.font);
            t.size = new Size(s.Width, s.Height);
            return t;
        }
    }

    /// <summary>Style of one table column (FmEditColumns).</summary>
    internal class TableColumnsAttr : AttrTable
    {
        private static readonly RptProp[] props =
        {
            new RptProp("IDS_COL_FIELD", "IDS_COL_FIELD_DSC", typeof(string), true),
            new RptProp("IDS_COL_CAPTION", "IDS_COL_CAPTION_DSC", typeof(string), true),
            new RptProp("IDS_COL_WIDTH", "IDS_COL_WIDTH_DSC", typeof(string), true),
            new RptProp("IDS_COL_HTEXT_COLOR", "IDS_COL_HTEXT_COLOR_DSC", typeof(Color), true),
            new RptProp("IDS_COL_HBG_COLOR", "IDS_COL_HBG_COLOR_DSC", typeof(Color), true),
            new RptProp("IDS_COL_DATA_COLOR", "IDS_COL_DATA_COLOR_DSC", typeof(Color), true),
            new RptProp("IDS_COL_DBG_COLOR", "IDS_COL_DBG_COLOR_DSC", typeof(Color), true),
            new RptProp("IDS_COL_ALIGN", "IDS_COL_ALIGN_DSC", typeof(int), true),
        };
        private readonly CBAlignment alignment;
        private TableColumnStyle data = new TableColumnStyle();

        protected override RptProp[] Props => props;
        protected override string CategoryKey => "IDS_TAB_COLUMNS";

        public TableColumnsAttr(object parent)
        {
            InitRows(parent);
            alignment = new CBAlignment(parent, null);
            Row(0).ReadOnly = true;
            Row(2).Converter = new CheckIntVlaue(1, 10000);
            Row(7).Converter = alignment;
        }

        public void SetData(TableColumnStyle value)
        {
            data = value;
            Row(0).Value = value.headerText;
            Row(1).Value = value.headerCaption;
            Row(2).Value = value.width;
            Row(3).Value = ToRow(value.headTextColor);
            Row(4).Value = ToRow(value.headBgColor);
            Row(5).Value = ToRow(value.dataGridDataColor);
            Row(6).Value = ToRow(value.dataGridBackColor);
            Row(7).Value = value.dataGridAlign;
        }

        public TableColumnStyle GetData()
        {
            return new TableColumnStyle
            {
                ID = data.ID,
                headerText = data.headerText,
                headerCaption = (string)Row(1).Value ?? "",
                width = Row(2).Value == null ? data.width : Convert.ToInt32(Row(2).Value),
                headTextColor = FromRow(Row(3).Value),
                headBgColor = FromRow(Row(4).Value),
                dataGridDataColor = FromRow(Row(5).Value),
                dataGridForeColor = data.dataGridForeColor,
                dataGridBackColor = FromRow(Row(6).Value),
                dataGridAlign = Row(7).Value == null ? 1 : (int)Row(7).Value,
                dateFormat = data.dateFormat,
                timeFormat = data.timeFormat
            };
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
            alignment.ChangeItems();
        }
    }

    /// <summary>Border and grid lines of the table (nested row of ReportAttr).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class TableGridAttr : AttrTable
    {
        private static readonly RptProp[] props =
        {
            new RptProp("IDS_GRID_BSTYLE", "IDS_GRID_BSTYLE_DSC", typeof(int), true),
            new RptProp("IDS_GRID_BWIDTH", "IDS_GRID_BWIDTH_DSC", typeof(string), true),
            new RptProp("IDS_GRID_BCOLOR", "IDS_GRID_BCOLOR_DSC", typeof(Color), true),
            new RptProp("IDS_GRID_HSTYLE", "IDS_GRID_HSTYLE_DSC", typeof(int), true),
            new RptProp("IDS_GRID_HWIDTH", "IDS_GRID_HWIDTH_DSC", typeof(string), true),
            new RptProp("IDS_GRID_HCOLOR", "IDS_GRID_HCOLOR_DSC", typeof(Color), true),
            new RptProp("IDS_GRID_DSTYLE", "IDS_GRID_DSTYLE_DSC", typeof(int), true),
            new RptProp("IDS_GRID_DWIDTH", "IDS_GRID_DWIDTH_DSC", typeof(string), true),
            new RptProp("IDS_GRID_DCOLOR", "IDS_GRID_DCOLOR_DSC", typeof(Color), true),
        };
        private readonly CBLineType lineType;

        protected override RptProp[] Props => props;
        protected override string CategoryKey => "IDS_TAB_GRIDS";

        public TableGridAttr(object parent)
        {
            InitRows(parent);
            lineType = new CBLineType(parent, null);
            CheckFloatVlaue width = new CheckFloatVlaue(0.25f, 10.0f);
            for (int i = 0; i < 9; i += 3)
            {
                Row(i).Converter = lineType;
                Row(i + 1).Converter = width;
            }
        }

        /// <summary>Shows or hides the header and data grid-line rows (auto format 2 has none).</summary>
        public void SetItemVisible(bool visible)
        {
            for (int i = 3; i < 9; i++)
                Row(i).Visible = visible;
        }

        public void SetData(TableGrids value)
        {
            Row(0).Value = value.borderStyle; Row(1).Value = value.borderWidth; Row(2).Value = ToRow(value.borderColor);
            Row(3).Value = value.headerGridStyle; Row(4).Value = value.headerGridWidth; Row(5).Value = ToRow(value.headerGridColor);
            Row(6).Value = value.dataGridStyle; Row(7).Value = value.dataGridWidth; Row(8).Value = ToRow(value.dataGridColor);
        }

        public TableGrids GetData()
        {
            TableGrids g = new TableGrids();
            g.borderStyle = Style(0); g.borderWidth = Width(1); g.borderColor = FromRow(Row(2).Value);
            g.headerGridStyle = Style(3); g.headerGridWidth = Width(4); g.headerGridColor = FromRow(Row(5).Value);
            g.dataGridStyle = Style(6); g.dataGridWidth = Width(7); g.dataGridColor = FromRow(Row(8).Value);
            return g;
        }

        private int Style(int i) => Row(i).Value == null ? (int)ReportChart.ChartLineStyle.cSolid : (int)Row(i).Value;
        private float Width(int i) => Row(i).Value == null ? 1 : Convert.ToSingle(Row(i).Value);

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
            lineType.ChangeItems();
        }
    }

    /// <summary>Page margins in cm (nested row of ReportAttr).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class PageMarginAttr : AttrTable
    {
        private static readonly RptProp[] props =
        {
            new RptProp("IDS_PAG_LEFT", "IDS_PAG_LEFT_DSC", typeof(string), true),
            new RptProp("IDS_PAG_TOP", "IDS_PAG_TOP_DSC", typeof(string), true),
            new RptProp("IDS_PAG_RIGHT", "IDS_PAG_RIGHT_DSC", typeof(string), true),
            new RptProp("IDS_PAG_BOTTOM", "IDS_PAG_BOTTOM_DSC", typeof(string), true),
        };

        protected override RptProp[] Props => props;
        protected override string CategoryKey => "IDS_PAG_MARGIN";

        public PageMarginAttr(object parent)
        {
            InitRows(parent);
            CheckFloatVlaue check = new CheckFloatVlaue(0, 406.4f);
            for (int i = 0; i < 4; i++)
                Row(i).Converter = check;
        }

        public void SetData(PageSetup value)
        {
            Row(0).Value = value.leftMargin;
            Row(1).Value = value.topMargin;
            Row(2).Value = value.rightMargin;
            Row(3).Value = value.bottomMargin;
        }

        /// <summary>A PageSetup holding the margins only.</summary>
        public PageSetup GetData()
        {
            PageSetup p = new PageSetup();
            p.leftMargin = Convert.ToSingle(Row(0).Value);
            p.topMargin = Convert.ToSingle(Row(1).Value);
            p.rightMargin = Convert.ToSingle(Row(2).Value);
            p.bottomMargin = Convert.ToSingle(Row(3).Value);
            return p;
        }
    }
}
