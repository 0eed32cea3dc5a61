/*
 * Builds and drives the property-grid model for one report's settings: it fills its PropertyTable
 * base with localized property specs in eight categories (general, header, title, table, chart,
 * tail, footer, page), attaches converters, editors and helper attribute objects to them, and
 * moves data between those specs and a Report. The constructor creates the helpers and calls
 * InitProSet, which adds the specs in a fixed order; ChangeLanguage later relabels specs by their
 * position in that same order, so the two must stay in step. SetData copies a Report into the
 * specs, and each section's show flag decides which specs are visible. The two GetData overloads
 * read the specs and helper objects back, either for the whole report or for one category. Specs
 * are found by their localized display name, sometimes narrowed by category name, so every lookup
 * asks the ResourceManager for the current culture's text, and several ArrayLists are shared by
 * reference with the Report passed to SetData.
 */
using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ReportManager
{
    /// <summary>
    /// Specs live in the inherited table and are reached through IndexOf and the indexer. Most
    /// Init, Get and Set helpers below catch their own exceptions, show the text in a message box
    /// prefixed with a class and method name, and carry on with whatever was already built instead
    /// of passing the exception on.
    /// </summary>
    internal class ReportAttr : PropertyTable
    {
        /// <summary>
        /// Resolves every IDS_ key used here. It is built from the parent's type in the constructor
        /// and stays null when the parent is null, in which case any lookup would throw.
        /// </summary>
        private System.Resources.ResourceManager _Resource;
        /// <summary>
        /// Culture passed to every resource lookup. It is captured once in the constructor and
        /// refreshed only by ChangeLanguage, so display names and lookups stay in the language the
        /// specs were last labelled in.
        /// </summary>
        private System.Globalization.CultureInfo _cultureInfo;
        /// <summary>
        /// Resource keys of the eight category captions. The position of each key selects the
        /// matching case in InitProSet and ChangeLanguage, so reordering this array reorders both
        /// the added specs and the relabelling by position.
        /// </summary>
        private string[] _Category ={
                                       "IDS_RPT_GEN",
                                       "IDS_RPT_HEADER",
                                       "IDS_RPT_TITLE",
                                       "IDS_RPT_TABLE",
                                       "IDS_RPT_CHART",
                                       "IDS_RPT_TAIL",
                                       "IDS_RPT_FOOTER",
                                       "IDS_RPT_PAGE"
                                   };
        /// <summary>
        /// Spec templates for the general category: each entry holds the resource keys of the
        /// display name and description plus the value type and visibility. The localized display
        /// name is also the key IndexOf uses to find the spec later.
        /// </summary>
        private RptProp[] _RptGenPro ={
                                          new RptProp{name="IDS_GEN_ID",Description="IDS_GEN_ID_DSC",dataType=typeof(byte),
                                              visible=true},
                                          new RptProp{name="IDS_GEN_NAME",Description="IDS_GEN_NAME_DSC",dataType=typeof(string),
                                              visible=true},
                                          new RptProp{name="IDS_GEN_DATATYPE",Description="IDS_GEN_DATATYPE_DSC",dataType=typeof(string),
                                              visible=true},
                                          new RptProp{name="IDS_GEN_DATASOURCE",Description="IDS_GEN_DATASOURCE_DSC",dataType=typeof(string),
                                              visible=true}
                                      };
        /// <summary>
        /// Header templates. Entries edited through a dialog carry the editor type as dataType, and
        /// the matching Init method still attaches the editor itself. IDS_TEXT_CAPTION through
        /// IDS_TEXT_SPACE are the five text-style keys that SetTextStyleData and GetTextStyleData
        /// handle in the header, title, tail and footer alike.
        /// </summary>
        public RptProp[] _HeaderSetPro ={
                                            new RptProp{name="IDS_HEADER_HEIGHT",Description="IDS_HEADER_HEIGHT_DSC", 
                                                dataType=typeof(string), visible=true},
                                            new RptProp{name="IDS_TEXT_CAPTION", Description="IDS_TEXT_CAPTION_DSC",
                                                dataType=typeof(TextCaptionEditor), visible=true},
                                            new RptProp{name="IDS_TEXT_COLOR", Description="IDS_TEXT_COLOR_DSC",
                                                dataType=typeof(System.Drawing.Color), visible=true},
                                            new RptProp{name="IDS_TEXT_FONT", Description="IDS_TEXT_FONT_DSC",
                                                dataType=typeof(System.Drawing.Font), visible=true},
                                            new RptProp{name="IDS_TEXT_ALIGN", Description="IDS_TEXT_ALIGN_DSC",
                                                dataType=typeof(int), visible=true},
                                            new RptProp{name="IDS_TEXT_SPACE", Description="IDS_TEXT_SPACE_DSC",
                                                dataType=typeof(int), visible=true},
                                            new RptProp{name="IDS_HEADER_MORE",Description="IDS_HEADER_MORE_DSC",
                                                dataType=typeof(SubUIEditor), visible=true},
                                            new RptProp{name="IDS_HEADER_VISIBLE",Description="IDS_HEADER_VISIBLE_DSC",
                                                dataType=typeof(bool), visible=true}
                                        };
        /// <summary>
        /// Title templates: the header list without a height entry, and the caption uses its own
        /// description key.
        /// </summary>
        public RptProp[] _TitleSetPro ={
                                           new RptProp{name="IDS_TEXT_CAPTION",Description="IDS_TEXT_TCAPTION_DSC",
                                               dataType=typeof(TextCaptionEditor),visible=true},
                                           new RptProp{name="IDS_TEXT_COLOR",Description="IDS_TEXT_COLOR_DSC",
                                               dataType=typeof(System.Drawing.Color),visible=true},
                                           new RptProp{name="IDS_TEXT_FONT",Description="IDS_TEXT_FONT_DSC",
                                               dataType=typeof(System.Drawing.Font),visible=true},
                                           new RptProp{name="IDS_TEXT_ALIGN",Description="IDS_TEXT_ALIGN_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_TEXT_SPACE",Description="IDS_TEXT_SPACE_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_TITLE_MORE",Description="IDS_TITLE_MORE_DSC",
                                               dataType=typeof(SubUIEditor),visible=true},
                                           new RptProp{name="IDS_TITLE_VISIBLE",Description="IDS_TITLE_VISIBLE_DSC",
                                               dataType=typeof(bool),visible=true}
                                       };
        /// <summary>
        /// Table templates. The two height entries are typed as strings here, while SetTableData
        /// stores ints and GetTableData reads them back through Convert.ToInt32, which accepts
        /// either.
        /// </summary>
        public RptProp[] _TableSetPro ={
                                           new RptProp{name="IDS_TAB_AUTOFORMAT",Description="IDS_TAB_AUTOFORMAT_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_TAB_HEADER_FONT",Description="IDS_TAB_HEADER_FONT_DSC",
                                               dataType=typeof(System.Drawing.Font),visible=true},
                                           new RptProp{name="IDS_TAB_HEADER_HEIGHT",Description="IDS_TAB_HEADER_HEIGHT_DSC", 
                                               dataType=typeof(string), visible=true},
                                           new RptProp{name="IDS_TAB_HEADER_ALIGN",Description="IDS_TAB_HEADER_ALIGN_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_TAB_DATA_FONT",Description="IDS_TAB_DATA_FONT_DSC",
                                               dataType=typeof(System.Drawing.Font),visible=true},
                                           new RptProp{name="IDS_TAB_DR_HEIGHT",Description="IDS_TAB_DR_HEIGHT_DSC",
                                               dataType=typeof(string),visible=true},
                                           new RptProp{name="IDS_TAB_COLUMNS",Description="IDS_TAB_COLUMNS_DSC",
                                               dataType=typeof(EditorOfTable),visible=true},
                                           new RptProp{name="IDS_TAB_GRIDS",Description="IDS_TAB_GRIDS_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_TAB_VISIBLE",Description="IDS_TAB_VISIBLE_DSC",
                                               dataType=typeof(bool),visible=true}
                                       };
        /// <summary>
        /// Chart templates. The first seven entries get one of the chart helper objects as their
        /// value in InitChart, and IDS_CHT_VALUES gets a dialog editor instead.
        /// </summary>
        public RptProp[] _ChartSetPro ={
                                           new RptProp{name="IDS_CHT_GEN",Description="IDS_CHT_GEN_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_BGAREA_STYLE",Description="IDS_CHT_BGAREA_STYLE_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_PLOTAREA_STYLE",Description="IDS_CHT_PLOTAREA_STYLE_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_LEGEND",Description="IDS_CHT_LEGEND_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_X",Description="IDS_CHT_X_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_Y",Description="IDS_CHT_Y_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_CATEGORY",Description="IDS_CHT_CATEGORY_DSC",
                                               dataType=typeof(int),visible=true},
                                           new RptProp{name="IDS_CHT_VALUES",Description="IDS_CHT_VALUES_DSC",
                                               dataType=typeof(SubUIEditor),visible=true},
                                           new RptProp{name="IDS_CHT_VISIBLE",Description="IDS_CHT_VISIBLE_DSC",
                                               dataType=typeof(bool),visible=true}
                                       };
        /// <summary>
        /// Tail templates, laid out like the title list.
        /// </summary>
        public RptProp[] _TailSetPro ={
                                          new RptProp{name="IDS_TEXT_CAPTION",Description="IDS_TEXT_TCAPTION_DSC",
                                              dataType=typeof(TextCaptionEditor),visible=true},
                                          new RptProp{name="IDS_TEXT_COLOR",Description="IDS_TEXT_COLOR_DSC",
                                              dataType=typeof(System.Drawing.Color),visible=true},
                                          new RptProp{name="IDS_TEXT_FONT",Description="IDS_TEXT_FONT_DSC",
                                              dataType=typeof(System.Drawing.Font),visible=true},
                                          new RptProp{name="IDS_TEXT_ALIGN",Description="IDS_TEXT_ALIGN_DSC",
                                              dataType=typeof(int),visible=true},
                                          new RptProp{name="IDS_TEXT_SPACE",Description="IDS_TEXT_SPACE_DSC",
                                              dataType=typeof(int),visible=true},
                                          new RptProp{name="IDS_TAIL_MORE",Description="IDS_TAIL_MORE_DSC",
                                              dataType=typeof(SubUIEditor),visible=true},
                                          new RptProp{name="IDS_TAIL_VISIBLE",Description="IDS_TAIL_VISIBLE_DSC",
                                              dataType=typeof(bool),visible=true}
                                      };
        /// <summary>
        /// Footer templates, laid out like the header list with the height first.
        /// </summary>
        public RptProp[] _FooterSetPro ={
                                            new RptProp{name="IDS_FOOTER_HEIGHT",Description="IDS_FOOTER_HEIGHT_DSC", 
                                                dataType=typeof(string), visible=true},
                                            new RptProp{name="IDS_TEXT_CAPTION",Description="IDS_TEXT_CAPTION_DSC",
                                                dataType=typeof(TextCaptionEditor),visible=true},
                                            new RptProp{name="IDS_TEXT_COLOR",Description="IDS_TEXT_COLOR_DSC",
                                                dataType=typeof(System.Drawing.Color),visible=true},
                                            new RptProp{name="IDS_TEXT_FONT",Description="IDS_TEXT_FONT_DSC",
                                                dataType=typeof(System.Drawing.Font),visible=true},
                                            new RptProp{name="IDS_TEXT_ALIGN",Description="IDS_TEXT_ALIGN_DSC",
                                                dataType=typeof(int),visible=true},
                                            new RptProp{name="IDS_TEXT_SPACE",Description="IDS_TEXT_SPACE_DSC",
                                                dataType=typeof(int),visible=true},
                                            new RptProp{name="IDS_FOOTER_MORE",Description="IDS_FOOTER_MORE_DSC",
                                                dataType=typeof(SubUIEditor),visible=true},
                                            new RptProp{name="IDS_FOOTER_VISIBLE",Description="IDS_FOOTER_VISIBLE_DSC",
                                                dataType=typeof(bool),visible=true}
                                        };
        /// <summary>
        /// Page templates: the size entry holds the whole PageSetup object, the direction an int
        /// shown through pageDirection, and the margin entry the pageMargin object.
        /// </summary>
        public RptProp[] _PageSetPro ={
                                          new RptProp{name="IDS_PAG_SIZE",Description="IDS_PAG_SIZE_DSC",
                                              dataType=typeof(PageSetupEditor),visible=true},
                                          new RptProp{name="IDS_PAG_DIRECTION",Description="IDS_PAG_DIRECTION_DSC",
                                              dataType=typeof(int),visible=true},
                                          new RptProp{name="IDS_PAG_MARGIN",Description="IDS_PAG_MARGIN_DSC",
                                              dataType=typeof(string),visible=true}
                                      };
        /// <summary>
        /// Helper objects holding the chart settings. InitChart makes each one the value of a chart
        /// spec, SetChartData loads them and both GetData overloads read them back. The two area
        /// objects and the two axis objects share a class and are told apart by the 0 or 1 passed
        /// to their constructors.
        /// </summary>
        private ChartGeneralAttr chartGeneral;
        private ChartAreaAttr chartBgAreaAttr;
        private ChartAreaAttr chartPlotAreaAttr;
        private ChartLegendAttr chartLegendAttr;
        private ChartAxisAttr chartAxisXAttr;
        private ChartAxisAttr chartAxisYAttr;
        private ChartCategoryAttr chartCategoryAttr;
        /// <summary>
        /// Holds the four page margins. SetPageSetup loads it and GetPageSetup takes the margins
        /// from it rather than from the PageSetup stored in the size spec.
        /// </summary>
        private PageMarginAttr pageMargin;
        /// <summary>
        /// Grid settings of the table. It is the value of the grids spec, and its item visibility
        /// follows the auto-format choice in GetTableData.
        /// </summary>
        private TableGridAttr tableGridAttr;

        private CBLineType tableBorderStyle;
        private CBLineType tableGridStyle;

        /// <summary>
        /// Converter of the page direction spec; ChangeLanguage calls ChangeItems on it inside the
        /// page case.
        /// </summary>
        private CBPageDirection pageDirection;

        /// <summary>
        /// Converter of the table header height spec, built with 0 and 1000.
        /// </summary>
        private CheckIntVlaue headerHeightChk;

        /// <summary>
        /// Converter of the table data-row height spec, built with 0 and 1000.
        /// </summary>
        private CheckIntVlaue cellHeightChk;

        private CheckFloatVlaue lineWidthChk;

        /// <summary>
        /// One converter shared by the header height and footer height specs, built with 0 and 100.
        /// </summary>
        private CheckIntVlaue headerFooterHeight;

        /// <summary>
        /// Converter of the table header alignment spec.
        /// </summary>
        private CBAlignment tableHeaderAlign;

        /// <summary>
        /// Converter of the table auto-format spec; the int it yields drives the grid rules in
        /// GetTableData and SetTableData.
        /// </summary>
        private TableAutoFormat tableAutoFormat;

        /// <summary>
        /// One converter shared by the alignment specs of the header, title, tail and footer, so
        /// one ChangeItems call relabels all four.
        /// </summary>
        private CBAlignment textAlignment;

        /// <summary>
        /// Each sub-input set is tagged in the constructor with this object and its section type,
        /// and the section's setter stores it as the value of its dialog-edited spec.
        /// </summary>
        private SubPropertiesInputSets subInputSetsHeader = new SubPropertiesInputSets();
        private SubPropertiesInputSets subInputSetsTitle = new SubPropertiesInputSets();
        private SubPropertiesInputSets subInputSetsTable = new SubPropertiesInputSets();
        private SubPropertiesInputSets subInputSetsChart = new SubPropertiesInputSets();
        private SubPropertiesInputSets subInputSetsTail = new SubPropertiesInputSets();
        private SubPropertiesInputSets subInputSetsFooter = new SubPropertiesInputSets();

        /// <summary>
        /// Input sets of the report last passed to SetData. ChangeLanguage reads its data source to
        /// refresh the data-type text, and the three-argument GetData copies it back into the
        /// report. Until SetData runs it is the empty instance made in the constructor.
        /// </summary>
        private ReportInputSets reportInputSets;

        /// <summary>
        /// Extra text lists and value lists of each section. The setters make these fields refer to
        /// the lists inside the Report, and the getters hand the same lists back, so the Report and
        /// this object share each list rather than holding copies.
        /// </summary>
        public ArrayList headerMore = new ArrayList();
        public ArrayList titleMore = new ArrayList();
        public ArrayList tailMore = new ArrayList();
        public ArrayList footerMore = new ArrayList();
        public ArrayList tableValues = new ArrayList();
        public ArrayList chartValues = new ArrayList();
        /// <summary>
        /// Columns of the report's input sets. SetChartData reads only its keys, which may be plain
        /// strings or ColumnAttr objects; the int values are not read in this class.
        /// </summary>
        public Dictionary<object, int> columnList = new Dictionary<object,int>();
        /// <summary>
        /// X data item last seen for the chart. It starts empty, is set by SetChartData, and both
        /// GetData overloads compare against it to notice when the user picks another X data item.
        /// </summary>
        public string xAxisItem = "";
        /// <summary>
        /// Owning form, cast from the constructor's parent. GetTextStyleData measures captions with
        /// its Graphics and GetTableData asks it to refresh the property grid.
        /// </summary>
        public FmReportProperties _parent;
        public IntPtr _parentHandle = new IntPtr(0);
        
        /// <summary>
        /// 类的构造函数
        /// 
        /// </summary>
        public ReportAttr(Object parent,IntPtr parentHandle)
        {
            // Any exception, including the cast below failing when parent is not an
            // FmReportProperties, is shown in a message box, and every field after the failing
            // step stays unset.
            try
            {
                // With a null parent nothing is created, not even the ResourceManager, so later
                // lookups would throw a NullReferenceException.
                if (parent != null)
                {
                    // The ResourceManager is built from the parent's runtime type, so every IDS_
                    // key is looked up in that form's resources.
                    _Resource = new System.Resources.ResourceManager(parent.GetType());
                    _cultureInfo = CultureInfo.CurrentUICulture;
                    _parent = (FmReportProperties)parent;
                    _parentHandle = parentHandle;
                    tableBorderStyle = new CBLineType(_parent, null);
                    tableGridStyle = new CBLineType(_parent, null);

                    pageDirection = new CBPageDirection(_parent, null);

                    headerHeightChk = new CheckIntVlaue(0, 1000);

                    cellHeightChk = new CheckIntVlaue(0, 1000);

                    lineWidthChk = new CheckFloatVlaue(0.25f, 10.0f);

                    headerFooterHeight = new CheckIntVlaue(0, 100);

                    tableHeaderAlign = new CBAlignment(parent, null);

                    tableAutoFormat = new TableAutoFormat(parent, null);

                    textAlignment = new CBAlignment(parent, null);

                    tableGridAttr = new TableGridAttr(parent);

                    chartGeneral = new ChartGeneralAttr(parent);
                    chartBgAreaAttr = new ChartAreaAttr(parent, 0);
                    chartPlotAreaAttr = new ChartAreaAttr(parent, 1);
                    chartLegendAttr = new ChartLegendAttr(parent);
                    chartAxisXAttr = new ChartAxisAttr(parent, 0);
                    chartAxisYAttr = new ChartAxisAttr(parent, 1);
                    chartCategoryAttr = new ChartCategoryAttr(parent);

                    // An empty ReportInputSets stands here until SetData replaces it with the
                    // report's own input sets; ChangeLanguage reads its inputAttr.
                    reportInputSets = new ReportInputSets();

                    // Each sub-input set learns its owner and section before any setter hands it
                    // to the grid as a spec value.
                    subInputSetsHeader.parentForm = this;
                    subInputSetsHeader.type = SectionType.Header;
                    subInputSetsTitle.parentForm = this;
                    subInputSetsTitle.type = SectionType.Title;
                    subInputSetsTable.parentForm = this;
                    subInputSetsTable.type = SectionType.Table;
                    subInputSetsChart.parentForm = this;
                    subInputSetsChart.type = SectionType.Chart;
                    subInputSetsTail.parentForm = this;
                    subInputSetsTail.type = SectionType.Tail;
                    subInputSetsFooter.parentForm = this;
                    subInputSetsFooter.type = SectionType.Footer;

                    pageMargin = new PageMarginAttr(parent);

                    

                    // Add user selection property metadata
                    if (_Resource != null)
                        InitProSet();
                }
            }
            catch (System.Exception ex)
            {
                // The constructor does not rethrow, so a failure leaves a partly built object
                // whose later calls may fail in turn.
                System.Windows.Forms.MessageBox.Show("ReportAttr.ReportAttr:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the four general specs with localized names and descriptions, then makes the ID,
        /// data type and data source specs read-only, leaving the report name as the only editable
        /// value in this category.
        /// </summary>
        private void InitGeneral(string categoryName)
        {
            try
            {
                for (int i = 0; i < _RptGenPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_RptGenPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_RptGenPro[i].Description, _cultureInfo), //Description
                        _RptGenPro[i].dataType, //Data type
                        _RptGenPro[i].visible)); //Visible
                }
                // Read-only is set after all four specs exist, because IndexOf only finds specs
                // already added. These lookups use the display name alone without a category, and
                // a -1 result just skips the step.
                int index = IndexOf(_Resource.GetString("IDS_GEN_ID", _cultureInfo));
                if (index != -1)
                {
                    this[index].ReadOnly = true;
                }
                index = IndexOf(_Resource.GetString("IDS_GEN_DATATYPE", _cultureInfo));
                if (index != -1)
                {
                    this[index].ReadOnly = true;
                }
                index = IndexOf(_Resource.GetString("IDS_GEN_DATASOURCE", _cultureInfo));
                if (index != -1)
                {
                    this[index].ReadOnly = true;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitGeneral:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the eight header specs, then attaches the caption dialog editor, the shared
        /// alignment converter, the dialog editor for the extra texts and the height converter
        /// built with 0 and 100.
        /// </summary>
        private void InitHeader(string categoryName)
        {
            try
            {
                for (int i = 0; i < _HeaderSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_HeaderSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_HeaderSetPro[i].Description, _cultureInfo), //Description
                        _HeaderSetPro[i].dataType, //Data type
                        _HeaderSetPro[i].visible)); //Visible
                }
                // The category is passed because the caption, color, font, alignment and spacing
                // names recur in the title, tail and footer categories; it keeps the search inside
                // the header.
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    // The template's dataType already names the editor type, but the editor
                    // attribute itself is only attached here.
                    EditorAttribute editor = new EditorAttribute(typeof(TextCaptionEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = textAlignment;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_HEADER_MORE", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(SubUIEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_HEADER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = headerFooterHeight;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitHeader:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the seven title specs and gives the caption, alignment and extra-text specs the
        /// same editors and shared converter as the header; the title has no height spec.
        /// </summary>
        private void InitTitle(string categoryName)
        {
            try
            {
                for (int i = 0; i < _TitleSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_TitleSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_TitleSetPro[i].Description, _cultureInfo), //Description
                        _TitleSetPro[i].dataType, //Data type
                        _TitleSetPro[i].visible)); //Visible
                }
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(TextCaptionEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = textAlignment;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TITLE_MORE", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(SubUIEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitTitle:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the nine table specs and attaches the auto-format, header height, header alignment
        /// and row height converters, the column dialog editor, and the grid settings object with
        /// its dialog editor.
        /// </summary>
        private void InitTable(string categoryName)
        {
            try
            {
                for (int i = 0; i < _TableSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_TableSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_TableSetPro[i].Description, _cultureInfo), //Description
                        _TableSetPro[i].dataType, //Data type
                        _TableSetPro[i].visible)); //Visible
                }
                CheckIntVlaue chkVLaue = new CheckIntVlaue(0, 3);

                int index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_AUTOFORMAT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = tableAutoFormat;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = headerHeightChk;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = tableHeaderAlign;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DR_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = cellHeightChk;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_COLUMNS", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(EditorOfTable),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_GRIDS", _cultureInfo));
                if (index != -1)
                {
                    // The grids spec holds tableGridAttr itself as its value and is not reassigned
                    // later, so what SetData and GetData do to that object is what the grid shows
                    // and returns.
                    this[index].Value = tableGridAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitTable:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the nine chart specs. Seven of them get a chart helper object as their value
        /// together with a UIConverter editor, and the values spec gets the EditorOfTable editor.
        /// </summary>
        private void InitChart(string categoryName)
        {
            try
            {
                for (int i = 0; i < _ChartSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_ChartSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_ChartSetPro[i].Description, _cultureInfo), //Description
                        _ChartSetPro[i].dataType, //Data type
                        _ChartSetPro[i].visible)); //Visible
                }
                // Chart names are looked up without the category, unlike the header, title, table,
                // tail, footer and page lookups.
                int index = IndexOf(_Resource.GetString("IDS_CHT_GEN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartGeneral;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_BGAREA_STYLE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartBgAreaAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_PLOTAREA_STYLE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartPlotAreaAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_LEGEND", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartLegendAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_X", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartAxisXAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_Y", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartAxisYAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_CATEGORY", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = chartCategoryAttr;
                    this[index].Editor = new EditorAttribute(typeof(UIConverter),
                        typeof(System.Drawing.Design.UITypeEditor));
                }
                index = IndexOf(_Resource.GetString("IDS_CHT_VALUES", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(EditorOfTable),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitChart:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the seven tail specs and attaches the same caption editor, shared alignment
        /// converter and extra-text dialog editor as the title.
        /// </summary>
        private void InitTail(string categoryName)
        {
            try
            {
                for (int i = 0; i < _TailSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_TailSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_TailSetPro[i].Description, _cultureInfo), //Description
                        _TailSetPro[i].dataType, //Data type
                        _TailSetPro[i].visible)); //Visible
                }
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(TextCaptionEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = textAlignment;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAIL_MORE", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(SubUIEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitTail:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the eight footer specs and attaches the same editors and converters as the header,
        /// including the height converter shared with the header height.
        /// </summary>
        private void InitFooter(string categoryName)
        {
            try
            {
                for (int i = 0; i < _FooterSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_FooterSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_FooterSetPro[i].Description, _cultureInfo), //Description
                        _FooterSetPro[i].dataType, //Data type
                        _FooterSetPro[i].visible)); //Visible
                }
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(TextCaptionEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = textAlignment;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_MORE", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(SubUIEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = headerFooterHeight;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitFooter:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds the three page specs: size edited through the PageSetupEditor dialog, direction
        /// shown through pageDirection, and margin holding the pageMargin object as its value with
        /// no editor set here.
        /// </summary>
        private void InitPageSetup(string categoryName)
        {
            try
            {
                for (int i = 0; i < _PageSetPro.Length; i++)
                {
                    /// Add user selection property attribute
                    Add(new PropertySpec(categoryName, //Category Name
                        _Resource.GetString(_PageSetPro[i].name, _cultureInfo), //Display Name
                        _Resource.GetString(_PageSetPro[i].Description, _cultureInfo), //Description
                        _PageSetPro[i].dataType, //Data type
                        _PageSetPro[i].visible)); //Visible
                }

                int index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_SIZE", _cultureInfo));
                if (index != -1)
                {
                    EditorAttribute editor = new EditorAttribute(typeof(PageSetupEditor),
                        typeof(System.Drawing.Design.UITypeEditor));

                    this[index].Editor = editor;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_DIRECTION", _cultureInfo));
                if (index != -1)
                {
                    this[index].Converter = pageDirection;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_MARGIN", _cultureInfo));
                if (index != -1)
                {
                    this[index].Value = pageMargin;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.InitPageSetup:" + ex.Message);
            }
        }
        /// <summary>
        /// Adds every spec, category by category, in _Category order. ChangeLanguage relabels by
        /// position, so it depends on this exact order and on the length of each template array.
        /// </summary>
        private void InitProSet()
        {
            string categoryName = "";

            for (int i = 0; i < _Category.Length; i++)
            {
                // Caption resources may contain the two characters backslash and t, which become
                // real tab characters here. The tabs stay part of the category name, so every
                // later lookup rebuilds the name the same way before calling IndexOf.
                categoryName = _Resource.GetString(_Category[i], _cultureInfo).Replace("\\t", "\t");
                switch (i)
                {
                    case 0:
                        InitGeneral(categoryName);
                        continue;
                    case 1:
                        InitHeader(categoryName);
                        continue;
                    case 2:
                        InitTitle(categoryName);
                        continue;
                    case 3:
                        InitTable(categoryName);
                        continue;
                    case 4:
                        InitChart(categoryName);
                        continue;
                    case 5:
                        InitTail(categoryName);
                        continue;
                    case 6:
                        InitFooter(categoryName);
                        continue;
                    // This case uses break where the others use continue; inside the switch both
                    // just end the case and the loop goes on, so the effect is the same.
                    case 7:
                        InitPageSetup(categoryName);
                        break;
                    // With eight keys i never reaches this branch; a key added to _Category
                    // without its own case would add no specs.
                    default:
                        continue;
                }
            }
        }
        /// <summary>
        /// Relabels the existing specs in place for the current UI culture instead of rebuilding
        /// the table. It walks the categories in InitProSet order, hands a running position k with
        /// the new category, name and description to the inherited ChangeLanguage overload, and
        /// then asks each converter and helper object to relabel its own items.
        /// </summary>
        public void ChangeLanguage()
        {
            try
            {
                // Reading CurrentUICulture again is what switches the language, so the thread's UI
                // culture has to be changed before this call for any label to change.
                _cultureInfo = CultureInfo.CurrentUICulture;
                // k is a spec's position in the table and assumes the table holds exactly the
                // specs InitProSet added, in that order. With template sizes 4, 8, 7, 9, 9, 7, 8
                // and 3, the first header spec is at 4, the first table spec at 19, the first page
                // spec at 52, and k ends at 55.
                int k = 0;
                string categoryName = "";
                for (int i = 0; i < _Category.Length; i++)
                {
                    categoryName = _Resource.GetString(_Category[i], _cultureInfo).Replace("\\t", "\t");
                    switch (i)
                    {
                        case 0:
                            for (int j = 0; j < _RptGenPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_RptGenPro[j].name, _cultureInfo),
                                    _Resource.GetString(_RptGenPro[j].Description, _cultureInfo));
                                k++;
                            }
                            // The data-type value is itself localized text, so it is recomputed
                            // from the stored input sets. The lookup uses the new display name,
                            // which is why it runs after the relabelling loop above.
                            int index = IndexOf(_Resource.GetString("IDS_GEN_DATATYPE", _cultureInfo));
                            if (index != -1)
                            {
                                this[index].Value = Report.GetDataSetName(reportInputSets.inputAttr.dataSource, _cultureInfo.Name);
                            }
                            continue;
                        case 1:
                            for (int j = 0; j < _HeaderSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_HeaderSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_HeaderSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 2:
                            for (int j = 0; j < _TitleSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_TitleSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_TitleSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 3:
                            for (int j = 0; j < _TableSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_TableSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_TableSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 4:
                            for (int j = 0; j < _ChartSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_ChartSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_ChartSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 5:
                            for (int j = 0; j < _TailSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_TailSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_TailSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 6:
                            for (int j = 0; j < _FooterSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_FooterSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_FooterSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            continue;
                        case 7:
                            for (int j = 0; j < _PageSetPro.Length; j++)
                            {
                                ChangeLanguage(k, categoryName, _Resource.GetString(_PageSetPro[j].name, _cultureInfo),
                                    _Resource.GetString(_PageSetPro[j].Description, _cultureInfo));
                                k++;
                            }
                            // pageDirection is refreshed inside the page case; the remaining
                            // converters and helpers are refreshed once the loop ends.
                            pageDirection.ChangeItems();
                            break;
                        default:
                            continue;
                    }
                }

                // textAlignment serves four sections, so this single call covers all of them.
                textAlignment.ChangeItems();
                tableGridAttr.ChangeLanguage();
                tableAutoFormat.ChangeItems();
                tableHeaderAlign.ChangeItems();
                chartGeneral.ChangeLanguage();
                chartBgAreaAttr.ChangeLanguage();
                chartPlotAreaAttr.ChangeLanguage();
                chartLegendAttr.ChangeLanguage();
                chartAxisXAttr.ChangeLanguage();
                chartAxisYAttr.ChangeLanguage();
                chartCategoryAttr.ChangeLanguage();
                pageMargin.ChangeLanguage();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.ChangeLanguage:" + ex.Message);
            }
        }
        /// <summary>
        /// Returns the value of the report name spec, or an empty string when no spec carries the
        /// current localized name; a null value comes back as null.
        /// </summary>
        public string GetRptName()
        {
            string rptName = "";
            int index = IndexOf(_Resource.GetString("IDS_GEN_NAME", _cultureInfo));
            if (index != -1)
            {
                rptName = (string)this[index].Value;
            }
            return rptName;
        }
        /// <summary>
        /// Writes a new report name into the name spec; nothing happens when the spec cannot be
        /// found under the current localized name.
        /// </summary>
        public void SetRptName(string newName)
        {
            int index = IndexOf(_Resource.GetString("IDS_GEN_NAME", _cultureInfo));
            if (index != -1)
            {
                this[index].Value = newName;
            }
        }
        /// <summary>
        /// Fills the four general specs from the report's input attributes. The data type is shown
        /// as the data set name for the current culture, and a null data source id string becomes
        /// an empty string.
        /// </summary>
        private void SetGeneralData(ReportInputAttr value)
        {
            int index = IndexOf(_Resource.GetString("IDS_GEN_ID", _cultureInfo));
            if (index != -1)
            {
                this[index].Value = value.rptId;
            }
            index = IndexOf(_Resource.GetString("IDS_GEN_NAME", _cultureInfo));
            if (index != -1)
            {
                this[index].Value = value.name;
            }
            index = IndexOf(_Resource.GetString("IDS_GEN_DATATYPE", _cultureInfo));
            if (index != -1)
            {
                this[index].Value = Report.GetDataSetName(value.dataSource,_cultureInfo.Name);
            }
            index = IndexOf(_Resource.GetString("IDS_GEN_DATASOURCE", _cultureInfo));
            if (index != -1)
            {
                this[index].Value = value.dataSourceIdStr == null ? "" : value.dataSourceIdStr;
            }
        }
        //设置文本的样式
        private void SetTextStyleData(string categoryName, bool visible, TextStyle value)
        {
            // When visible, each of the five text specs of the category is shown and loaded from
            // value; when not visible they are only hidden and keep their old values. A spec the
            // category lacks is skipped.
            try
            {
                Color c = Color.White;
                int[] color = new int[3];
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    if (visible)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.caption;
                        this[index].ExtendData = "";
                        // The caption's ExtendData packs the date, time, page-number and
                        // total-page formats and the section type as one string of their decimal
                        // texts. For formats 1, 0, 2, 0 and type 3 it is "10203". GetTextStyleData
                        // reads the first four characters back as one digit each, so each format
                        // has to stay a single digit for the reading to line up.
                        this[index].ExtendData = value.dateFormat.ToString() + value.timeFormat.ToString()
                            + value.pageNumFormat.ToString() + value.totalPageFormat.ToString() + ((int)value.type).ToString();
                    }
                    else
                    {
                        this[index].Visible = false;
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_COLOR", _cultureInfo));
                if (index != -1)
                {
                    if (visible)
                    {
                        this[index].Visible = true;
                        // Known colors are stored as they are. Any other color is rebuilt from the
                        // three components Report.ColorNameToRGB writes into color, and
                        // Color.FromArgb with three arguments gives it full opacity.
                        if (value.color.IsKnownColor)
                        {
                            this[index].Value = value.color;
                        }
                        else
                        {
                            Report.ColorNameToRGB(value.color.Name, color);
                            c = Color.FromArgb(color[0], color[1], color[2]);
                            this[index].Value = c;
                        }
                    }
                    else
                    {
                        this[index].Visible = false;
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_FONT", _cultureInfo));
                if (index != -1)
                {
                    if (visible)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.font;
                    }
                    else
                    {
                        this[index].Visible = false;
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    if (visible)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.align;
                    }
                    else
                    {
                        this[index].Visible = false;
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_SPACE", _cultureInfo));
                if (index != -1)
                {
                    if (visible)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.space;
                    }
                    else
                    {
                        this[index].Visible = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetHeaderData:" + ex.Message);
            }
        }
        //得到文本的样式
        private TextStyle GetTextStyleData(string categoryName)
        {
            // Builds a TextStyle from the five text specs of the category, using defaults where a
            // value is null: the control default font, alignment 1 and spacing 4. It then measures
            // the caption to fill in the size. If anything throws, the message is shown and the
            // partly filled style is still returned.
            TextStyle textValue = new TextStyle();

            try
            {
                Color c = Color.White;
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_CAPTION", _cultureInfo));
                if (index != -1)
                {
                    textValue.caption = (string)this[index].Value;
                    string format = (string)this[index].ExtendData;
                    // Formats are read only when ExtendData has more than three characters. The
                    // fifth character, the section type, is not read back here.
                    if (format.Length > 3)
                    {
                        textValue.dateFormat = Convert.ToInt32(format.Substring(0, 1));
                        textValue.timeFormat = Convert.ToInt32(format.Substring(1, 1));
                        textValue.pageNumFormat = Convert.ToInt32(format.Substring(2, 1));
                        textValue.totalPageFormat = Convert.ToInt32(format.Substring(3, 1));
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_COLOR", _cultureInfo));
                if (index != -1)
                {
                    // Unnamed colors are turned into a named color through Report.RGBToColorName
                    // and Color.FromName before they go into the style.
                    c = (this[index] == null) ? Color.Black : (Color)this[index].Value;
                    if (c.IsKnownColor)
                    {
                        textValue.color = c;
                    }
                    else
                    {
                        textValue.color = Color.FromName(Report.RGBToColorName(c));
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_FONT", _cultureInfo));
                if (index != -1)
                {
                    textValue.font = (this[index].Value == null) ? Control.DefaultFont : (System.Drawing.Font)this[index].Value;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    textValue.align = (this[index].Value == null) ? 1 : (int)this[index].Value;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TEXT_SPACE", _cultureInfo));
                if (index != -1)
                {
                    textValue.space = (this[index].Value == null) ? 4 : (int)this[index].Value;
                }
                // The caption is measured in pixels with a Graphics from the parent form, and the
                // SizeF is truncated to ints: a measured 123.7 by 18.4 becomes 123 by 18.
                Graphics g = _parent.CreateGraphics();
                g.PageUnit = GraphicsUnit.Pixel;
                SizeF sf = g.MeasureString(textValue.caption, textValue.font);
                textValue.size.Width = (int)sf.Width;
                textValue.size.Height = (int)sf.Height;
                g.Dispose();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetTextStyleData:" + ex.Message);
            }
            return textValue;
        }
        //得到页眉数据
        private ReportText GetHeaderData()
        {
            // Reads the header height, the text style, the extra text list and the visible flag
            // into a new ReportText; a null visible value counts as false.
            ReportText headerValue = new ReportText();

            try
            {
                Color c = Color.White;
                string categoryName = _Resource.GetString("IDS_RPT_HEADER", _cultureInfo).Replace("\\t", "\t");
                int index = IndexOf(categoryName, _Resource.GetString("IDS_HEADER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    // A null height gives 30. Convert.ToInt32 accepts both the int SetHeaderData
                    // stores and a numeric string typed into the grid; a non-numeric string
                    // throws, and the catch then leaves the remaining header fields at their
                    // defaults.
                    headerValue.height = (this[index].Value == null) ? 30 : Convert.ToInt32(this[index].Value);
                }
                headerValue.primary = GetTextStyleData(categoryName);
                // texts is the same ArrayList object as headerMore, not a copy.
                headerValue.texts = headerMore;
                index = IndexOf(categoryName, _Resource.GetString("IDS_HEADER_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    headerValue.visible = (this[index].Value != null) ? (bool)this[index].Value : false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetHeaderData:" + ex.Message);
            }
            return headerValue;
        }
        //设置页眉数据
        private void SetHeaderData(bool visible, ReportText value)
        {
            // When visible, the header specs are shown and loaded; otherwise they are only hidden
            // and keep their previous values.
            try
            {
                Color c = Color.White;
                // The section type is set on the incoming text style before it is written, so the
                // type part of the caption's ExtendData names the header.
                value.primary.type = SectionType.Header;
                string categoryName = _Resource.GetString("IDS_RPT_HEADER", _cultureInfo).Replace("\\t", "\t");
                if (visible)
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_HEIGHT", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_MORE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_VISIBLE", _cultureInfo))].Visible = true;

                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_HEIGHT", _cultureInfo))].Value = value.height;
                    SetTextStyleData(categoryName, visible, value.primary);
                    // The extra-text spec holds subInputSetsHeader, the sub-input set tagged with
                    // this object and the header type, while the texts themselves live in
                    // headerMore, which from here on refers to value.texts.
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_MORE", _cultureInfo))].Value = subInputSetsHeader;
                    headerMore = value.texts;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_VISIBLE", _cultureInfo))].Value = value.visible;
                }
                else
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_HEIGHT", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_MORE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_HEADER_VISIBLE", _cultureInfo))].Visible = false;

                    SetTextStyleData(categoryName, visible, value.primary);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetHeaderData:" + ex.Message);
            }
        }
        //得到标题数据
        private ReportText GetTitleData()
        {
            // Reads the title text style, extra texts and visible flag; the title has no height,
            // and a null visible value counts as false.
            ReportText titleValue = new ReportText();

            try
            {
                string categoryName = _Resource.GetString("IDS_RPT_TITLE", _cultureInfo).Replace("\\t", "\t");

                titleValue.primary = GetTextStyleData(categoryName);
                titleValue.texts = titleMore;
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TITLE_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    titleValue.visible = (this[index].Value != null) ? (bool)this[index].Value : false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetTitleData:" + ex.Message);
            }
            return titleValue;
        }
        //设置标题数据
        private void SetTitleData(bool visible, ReportText value)
        {
            // Writes the text style first in both cases, then shows and loads, or only hides, the
            // extra-text and visible specs.
            try
            {
                // The section type is set on the incoming style before SetTextStyleData packs it
                // into the caption's ExtendData.
                value.primary.type = SectionType.Title;
                string categoryName = _Resource.GetString("IDS_RPT_TITLE", _cultureInfo).Replace("\\t", "\t");

                SetTextStyleData(categoryName, visible, value.primary);

                if (visible)
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_MORE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_VISIBLE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_MORE", _cultureInfo))].Value = subInputSetsTitle;
                    titleMore = value.texts;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_VISIBLE", _cultureInfo))].Value = value.visible;
                }
                else
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_MORE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TITLE_VISIBLE", _cultureInfo))].Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetTitleData:" + ex.Message);
            }
        }
        //得到表数据
        private ReportTable GetTableData()
        {
            // Reads every table spec into a new ReportTable with defaults for null values:
            // auto-format 0, heights 20, alignment 1, the control default font, and a hidden
            // table. It also reacts when the auto-format choice differs from the last one seen.
            ReportTable tableValue = new ReportTable();

            try
            {
                Color c = Color.White;
                string categoryName = _Resource.GetString("IDS_RPT_TABLE", _cultureInfo).Replace("\\t", "\t");
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_AUTOFORMAT", _cultureInfo));
                if (index != -1)
                {
                    tableValue.autoFormat = (this[index].Value == null) ? 0 : Convert.ToInt32(this[index].Value);
                    // A change of auto-format since the last SetTableData or GetTableData is
                    // handled once. Format 2 hides the grid items and any other format shows them;
                    // the grid object is then reloaded from the grids of this freshly made
                    // ReportTable, since nothing has been read into tableValue.grids yet, and the
                    // parent refreshes the property grid. Choosing 2 twice in a row triggers this
                    // only the first time.
                    if (tableValue.autoFormat != lastTableAutoFormat)
                    {
                        lastTableAutoFormat = tableValue.autoFormat;
                        switch (tableValue.autoFormat)
                        {
                            case 2:
                                tableGridAttr.SetItemVisible(false);
                                break;
                            default:
                                tableGridAttr.SetItemVisible(true);
                                break;
                        }
                        tableGridAttr.SetData(tableValue.grids);
                        _parent.RefreshPropertyGrid();
                    }
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_FONT", _cultureInfo));
                tableValue.headerFont = (this[index].Value == null) ? Control.DefaultFont : (System.Drawing.Font)this[index].Value;
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    tableValue.headerHeight = (this[index].Value == null) ? 20 : Convert.ToInt32(this[index].Value);
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_ALIGN", _cultureInfo));
                if (index != -1)
                {
                    tableValue.headerAlignment = (this[index].Value == null) ? 1 : (int)this[index].Value;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DATA_FONT", _cultureInfo));
                if (index != -1)
                {
                    tableValue.dataFont = (this[index].Value == null) ? Control.DefaultFont : (System.Drawing.Font)this[index].Value;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DR_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    tableValue.dataRowHeight = (this[index].Value == null) ? 20 : Convert.ToInt32(this[index].Value);
                }
                // Grid settings are read from tableGridAttr after any reload above, so a changed
                // auto-format returns the reloaded grids.
                tableValue.grids = tableGridAttr.GetData();

                // columnsStyle is the tableValues list itself, shared rather than copied.
                tableValue.columnsStyle = tableValues;
                index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    tableValue.showTable = (this[index].Value != null) ? (bool)this[index].Value : false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetTableData:" + ex.Message);
            }
            return tableValue;
        }
        /// <summary>
        /// Auto-format value last loaded or read. SetTableData sets it, so loading a report does
        /// not count as a change in GetTableData.
        /// </summary>
        private int lastTableAutoFormat = 0;
        //设置表数据
        private void SetTableData(bool visible, ReportTable value)
        {
            // When visible, each table spec found is shown and loaded; otherwise each is only
            // hidden.
            try
            {
                // Recorded before anything else and whether or not the table is visible, so the
                // next GetTableData sees the loaded format as unchanged.
                lastTableAutoFormat = value.autoFormat;
                Color c = Color.White;
                string categoryName = _Resource.GetString("IDS_RPT_TABLE", _cultureInfo).Replace("\\t", "\t");
                if (visible)
                {
                    int index = -1;
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_AUTOFORMAT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.autoFormat;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_FONT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.headerFont;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_HEIGHT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.headerHeight;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_ALIGN", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.headerAlignment;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DATA_FONT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.dataFont;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DR_HEIGHT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.dataRowHeight;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_GRIDS", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        // Formats 2 and 3 replace the incoming grid styles with 3 before the grid
                        // object is loaded: format 2 for the header and data grids, format 3 for
                        // those and the border. Every other format keeps the report's own grid
                        // styles.
                        switch (value.autoFormat)
                        {
                            case 2:
                                value.grids.headerGridStyle = 3;
                                value.grids.dataGridStyle = 3;
                                break;
                            case 3:
                                value.grids.headerGridStyle = 3;
                                value.grids.dataGridStyle = 3;
                                value.grids.borderStyle = 3;
                                break;
                        }

                        tableGridAttr.SetData(value.grids);
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_COLUMNS", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        // The columns spec holds subInputSetsTable, and the column styles live in
                        // tableValues, which from here on refers to value.columnsStyle.
                        this[index].Value = subInputSetsTable;
                        tableValues = value.columnsStyle;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_VISIBLE", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = true;
                        this[index].Value = value.showTable;
                    }
                }
                else
                {
                    int index = -1;
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_AUTOFORMAT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }

                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_FONT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_HEIGHT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_HEADER_ALIGN", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DATA_FONT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_DR_HEIGHT", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_GRIDS", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_COLUMNS", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                    index = IndexOf(categoryName, _Resource.GetString("IDS_TAB_VISIBLE", _cultureInfo));
                    if (index != -1)
                    {
                        this[index].Visible = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetTableData:" + ex.Message);
            }
        }

        //设置图表数据
        private void SetChartData(bool visible, ReportChart value)
        {
            // When visible, shows the nine chart specs, loads each chart helper object and builds
            // the column choices of the X data set; otherwise only hides the specs.
            try
            {
                string categoryName = _Resource.GetString("IDS_RPT_CHART", _cultureInfo).Replace("\\t", "\t");
                if (visible)
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_GEN", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_BGAREA_STYLE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_PLOTAREA_STYLE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_LEGEND", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_X", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_Y", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_CATEGORY", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VALUES", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VISIBLE", _cultureInfo))].Visible = true;

                    chartGeneral.SetData(value.general);
                    chartPlotAreaAttr.SetData(value.plotArea);
                    chartBgAreaAttr.SetData(value.bgArea);
                    chartLegendAttr.SetData(value.legend);
                    chartAxisXAttr.SetData(value.xAxis);
                    chartAxisYAttr.SetData(value.yAxis);
                    
                    // The X data set may choose among the report's columns minus the two named by
                    // Report.xAxis and Report.yAxis. Keys of columnList are either plain names or
                    // ColumnAttr objects whose name is used; any other key type fails the cast and
                    // ends in the catch. Because columnList is read here, SetColumnsData has to
                    // run before SetData for the choices to match the current columns.
                    ArrayList showColumnList = new ArrayList();
                    string columnName = "";
                    foreach (object column in columnList.Keys)
                    {
                        columnName = "";
                        if (column is string)
                        {
                            columnName = (string)column;    
                        }
                        else
                        {
                            ColumnAttr att = (ColumnAttr)column;
                            columnName = att.name;                        
                        }
                        if (!(columnName.Equals(Report.xAxis) || columnName.Equals(Report.yAxis)))
                        {
                            showColumnList.Add(columnName);
                        }
                    }

                    // The X data item is remembered so GetData can tell when the user picks
                    // another one.
                    xAxisItem = value.xDataSet.dataItem;
                    chartCategoryAttr.SetData(value.xDataSet, showColumnList);
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VALUES", _cultureInfo))].Value = subInputSetsChart;
                    // chartValues from here on refers to value.yDataSets, and GetData removes
                    // series through this shared reference.
                    chartValues = value.yDataSets;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VISIBLE", _cultureInfo))].Value = value.visible;
                }
                else
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_GEN", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_BGAREA_STYLE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_PLOTAREA_STYLE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_LEGEND", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_X", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_Y", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_CATEGORY", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VALUES", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VISIBLE", _cultureInfo))].Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetChartData:" + ex.Message);
            }
        }
        //得到尾注数据
        private ReportText GetTailData()
        {
            // Reads the tail text style, extra texts and visible flag, like the title reader; a
            // null visible value counts as false.
            ReportText tailValue = new ReportText();

            try
            {
                string categoryName = _Resource.GetString("IDS_RPT_TAIL", _cultureInfo).Replace("\\t", "\t");
                tailValue.primary = GetTextStyleData(categoryName);
                tailValue.texts = tailMore;
                int index = IndexOf(categoryName, _Resource.GetString("IDS_TAIL_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    tailValue.visible = (this[index].Value != null) ? (bool)this[index].Value : false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetTailData:" + ex.Message);
            }
            return tailValue;
        }
        //设置尾注数据
        private void SetTailData(bool visible, ReportText value)
        {
            // Unlike the title setter, the text style is written after the visibility branch. The
            // specs touched in the branch and in SetTextStyleData are distinct, so the order does
            // not change the result.
            try
            {
                value.primary.type = SectionType.Tail;
                string categoryName = _Resource.GetString("IDS_RPT_TAIL", _cultureInfo).Replace("\\t", "\t");
                if (visible)
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_MORE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_VISIBLE", _cultureInfo))].Visible = true;

                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_MORE", _cultureInfo))].Value = subInputSetsTail;
                    tailMore = value.texts;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_VISIBLE", _cultureInfo))].Value = value.visible;
                }
                else
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_MORE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_TAIL_VISIBLE", _cultureInfo))].Visible = false;
                }
                SetTextStyleData(categoryName, visible, value.primary);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetTailData:" + ex.Message);
            }
        }
        //得到页脚数据
        private ReportText GetFooterData()
        {
            // Same steps as the header reader, for the footer specs and footerMore, with the
            // height defaulting to 30 when null.
            ReportText footerValue = new ReportText();

            try
            {
                Color c = Color.White;
                string categoryName = _Resource.GetString("IDS_RPT_FOOTER", _cultureInfo).Replace("\\t", "\t");
                int index = IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_HEIGHT", _cultureInfo));
                if (index != -1)
                {
                    footerValue.height = (this[index].Value == null) ? 30 : Convert.ToInt32(this[index].Value);
                }
                footerValue.primary = GetTextStyleData(categoryName);
                footerValue.texts = footerMore;
                index = IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_VISIBLE", _cultureInfo));
                if (index != -1)
                {
                    footerValue.visible = (this[index].Value != null) ? (bool)this[index].Value : false;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetFooterData:" + ex.Message);
            }
            return footerValue;
        }
        //设置页脚数据
        private void SetFooterData(bool visible, ReportText value)
        {
            // Same steps as the header setter, for the footer specs, subInputSetsFooter and
            // footerMore.
            try
            {
                value.primary.type = SectionType.Footer;
                string categoryName = _Resource.GetString("IDS_RPT_FOOTER", _cultureInfo).Replace("\\t", "\t");
                if (visible)
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_HEIGHT", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_HEIGHT", _cultureInfo))].Value = value.height;
                    SetTextStyleData(categoryName, visible, value.primary);
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_MORE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_VISIBLE", _cultureInfo))].Visible = true;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_MORE", _cultureInfo))].Value = subInputSetsFooter;
                    footerMore = value.texts;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_VISIBLE", _cultureInfo))].Value = value.visible;
                }
                else
                {
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_HEIGHT", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_MORE", _cultureInfo))].Visible = false;
                    this[IndexOf(categoryName, _Resource.GetString("IDS_FOOTER_VISIBLE", _cultureInfo))].Visible = false;
                    SetTextStyleData(categoryName, visible, value.primary);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetFooterData:" + ex.Message);
            }
        }
        //得到纸张设置数据
        private PageSetup GetPageSetup()
        {
            // Returns the page setup shown in the grid with the direction and margins merged in,
            // or null when the check fails, after putting the rejected pair back to the last
            // accepted values in the grid. An exception instead shows a message and returns
            // whatever has been built so far.
            PageSetup value = new PageSetup();

            try
            {
                int index;
                string categoryName = _Resource.GetString("IDS_RPT_PAGE", _cultureInfo).Replace("\\t", "\t");
                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_SIZE", _cultureInfo));
                if (index != -1)
                {
                    // PageSetup is a reference type, since this method can return null, so value
                    // is the very object held by the size spec; the direction and margin writes
                    // below change that stored object as well.
                    value = (PageSetup)this[index].Value;
                }
                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_DIRECTION", _cultureInfo));
                // The direction is unboxed straight to int, so the direction spec has to hold an
                // int value.
                value.direction = (int)this[index].Value;
                PageSetup pg = pageMargin.GetData();
                value.leftMargin = pg.leftMargin;
                value.topMargin = pg.topMargin;
                value.rightMargin = pg.rightMargin;
                value.bottomMargin = pg.bottomMargin;
                // CheckPageSetup returns the first rule broken: -1 for width, -2 for height, -3
                // for left plus right, -4 for top plus bottom, or 0 when all hold.
                int ret = CheckPageSetup(value);
                string msg = "";
                switch (ret)
                {
                    // Only an accepted setup updates the remembered values that the error cases
                    // restore.
                    case 0:
                        lastWidht = value.width;
                        lastHeight = value.height;
                        lastLeft = value.leftMargin;
                        lastTop = value.topMargin;
                        lastRight = value.rightMargin;
                        lastBottom = value.bottomMargin;
                        break;
                    // A bad width or height restores both width and height, writes the restored
                    // setup back to the grid and returns null so GetData raises its error flag.
                    // Until one setup has been accepted the remembered values are all 0, so a
                    // first rejected setup is put back with zeros.
                    case -1:
                        msg = _Resource.GetString("IDS_PAGE_ERR_WIDTH", _cultureInfo);
                        System.Windows.Forms.MessageBox.Show(msg);
                        value.width = lastWidht;
                        value.height = lastHeight;
                        SetPageSetup(value);
                        return null;
                    case -2:
                        msg = _Resource.GetString("IDS_PAGE_ERR_HEIGHT", _cultureInfo);
                        System.Windows.Forms.MessageBox.Show(msg);
                        value.width = lastWidht;
                        value.height = lastHeight;
                        SetPageSetup(value);
                        return null;
                    // A margin error restores only the offending pair of margins; size and the
                    // other pair keep what the user entered.
                    case -3:
                        msg = _Resource.GetString("IDS_PAGE_ERR_LR", _cultureInfo);
                        System.Windows.Forms.MessageBox.Show(msg);
                        value.leftMargin = lastLeft;
                        value.rightMargin = lastRight;
                        SetPageSetup(value);
                        return null;
                    case -4:
                        msg = _Resource.GetString("IDS_PAGE_ERR_TB", _cultureInfo);
                        System.Windows.Forms.MessageBox.Show(msg);
                        value.topMargin = lastTop;
                        value.bottomMargin = lastBottom;
                        SetPageSetup(value);
                        return null;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.GetPageSetup:" + ex.Message);
            }
            return value;
        }
        /// <summary>
        /// Last accepted page size and margins, written only when CheckPageSetup returns 0.
        /// </summary>
        private float lastWidht = 0, lastHeight = 0, lastLeft = 0, lastTop = 0, lastRight = 0, lastBottom = 0;
        /// <summary>
        /// Checks in order and returns at the first failure. Width and height must be above
        /// 0.000001, which rejects zero and negatives, and at most 406.4; each pair of opposite
        /// margins must sum to less than the matching side. Width 210 with left 110 and right 100
        /// gives a sum of 210, not less than 210, so the result is -3.
        /// </summary>
        private int CheckPageSetup(PageSetup value)
        {
            if (value.width < 0.000001f || value.width > 406.4f)
            {
                return -1;
            }
            if (value.height < 0.000001f || value.height > 406.4f)
            {
                return -2;
            }
            if (value.leftMargin + value.rightMargin >= value.width)
            {
                return -3;
            }
            if (value.topMargin + value.bottomMargin >= value.height)
            {
                return -4;
            }
            return 0;
        }
        //设置纸张设置数据
        private void SetPageSetup(PageSetup value)
        {
            // Stores the PageSetup object itself as the size spec's value and its direction as the
            // direction spec's value, then hands the margins to pageMargin. Both specs are made
            // visible whatever their earlier state.
            try
            {
                int index = 0;
                string categoryName = _Resource.GetString("IDS_RPT_PAGE", _cultureInfo).Replace("\\t", "\t");
                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_SIZE", _cultureInfo));
                if (index != -1)
                {
                    this[index].Visible = true;
                    this[index].Value = value;
                }

                index = IndexOf(categoryName, _Resource.GetString("IDS_PAG_DIRECTION", _cultureInfo));
                if (index != -1)
                {
                    this[index].Visible = true;
                    this[index].Value = value.direction;
                }
                pageMargin.SetData(value);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("ReportAttr.SetPageSetup:" + ex.Message);
            }
        }
        /// <summary>
        /// Within this class only SetChartData reads this dictionary, when SetData loads the chart.
        /// </summary>
        public void SetColumnsData(ReportInputSets value)
        {
            // Makes the field refer to the caller's own dictionary. Later changes to
            // value.columnsAttr therefore show up here.
            columnList = value.columnsAttr;
        }
        /// <summary>
        /// 设置图表X轴刻度选项的状态
        /// </summary>
        /// <param name="state">true为选中状态; false为非选中状态</param>
        public void SetXAxisMaxMinTickState(bool state)
        {
            // Passes the state straight to the X-axis helper; the Y axis is left as it is.
            chartAxisXAttr.SetMaxMinTickState(state);
        }
        /// <summary>
        /// Loads a whole report: the input sets are kept, each section is loaded with its show flag
        /// deciding whether its specs are visible, and the page setup is always loaded and shown.
        /// </summary>
        public void SetData(Report value)
        {
            // Kept first, so ChangeLanguage and the three-argument GetData use this report's input
            // sets from now on.
            reportInputSets = value.Attr;
            SetGeneralData(value.Attr.inputAttr);
            SetHeaderData(value.showHeader, value.Header);
            SetTitleData(value.showTitle, value.Title);
            SetTableData(value.showTable, value.Table);
            SetChartData(value.showChart, value.Chart);
            SetTailData(value.showTail, value.Tail);
            SetFooterData(value.showFooter, value.Footer);
            SetPageSetup(value.PageSetup);
        }

        /// <summary>
        /// Reads back only the sections whose show flag is set, leaving the other sections of value
        /// as they were, and reads the page setup in every call.
        /// </summary>
        public void GetData(ref Report value)
        {
            if (value.showHeader)
            {
                value.Header = GetHeaderData();
            }
            if (value.showTitle)
            {
                value.Title = GetTitleData();
            }
            if (value.showTable)
            {
                value.Table = GetTableData();
            }
            if (value.showChart)
            {
                // The chart is assembled from the helper objects rather than from spec values;
                // each GetData call replaces one part of value.Chart.
                value.Chart.general = chartGeneral.GetData();
                value.Chart.bgArea = chartBgAreaAttr.GetData();
                value.Chart.plotArea = chartPlotAreaAttr.GetData();
                value.Chart.legend = chartLegendAttr.GetData();
                value.Chart.xAxis = chartAxisXAttr.GetData();
                value.Chart.yAxis = chartAxisYAttr.GetData();
                value.Chart.xDataSet = chartCategoryAttr.GetData();
                // When the X data item has changed since the last load or read, the first value
                // series using that item is dropped from chartValues, and only that one entry. If
                // the X item moves from Month to Sales and the series are Sales and Cost, only
                // Cost remains.
                if (!xAxisItem.Equals(value.Chart.xDataSet.dataItem))
                {
                    xAxisItem = value.Chart.xDataSet.dataItem;
                    for (int i = 0; i < chartValues.Count; i++)
                    {
                        ChartValue attr = (ChartValue)chartValues[i];
                        if (attr.dataItem.Equals(xAxisItem))
                        {
                            chartValues.Remove(attr);
                            break;
                        }
                    }
                }
                value.Chart.yDataSets = chartValues;
            }
            if (value.showTail)
            {
                value.Tail = GetTailData();
            }
            if (value.showFooter)
            {
                value.Footer = GetFooterData();
            }
            // A null page setup means the check failed. The report keeps its old setup and the
            // form's static error flag is raised; nothing here clears that flag.
            PageSetup pst = GetPageSetup();
            if (pst != null)
            {
                value.PageSetup = pst;
            }
            else
            {
                FmReportProperties.haveError = true; 
            }
        }

        /// <summary>
        /// Refreshes a single part of the report named by a category caption and, for the chart, a
        /// sub-category caption, matching either of the two caption spellings listed for each case.
        /// The input sets are copied back in every call, even when the category matches no case.
        /// </summary>
        public void GetData(ref Report value, string category, string subCategory)
        {
            // Tabs are stripped so captions that carry leading tabs in the grid compare equal to
            // the plain case labels.
            category = category.Replace("\t", "");
            subCategory = subCategory.Replace("\t", "");
            value.Attr = reportInputSets;
            switch (category)
            {
                case "页眉":
                case "Header":
                    value.Header = GetHeaderData();
                    return;
                case "标题":
                case "Title":
                    value.Title = GetTitleData();
                    return;
                case "表":
                case "Table":
                    value.Table = GetTableData();
                    return;
                case "图表":
                case "Chart":
                    // The stripped tabs are put back as three leading tabs to rebuild the chart
                    // category name, so this lookup only succeeds while the chart caption resource
                    // resolves to exactly three tabs followed by the plain caption.
                    string categoryName = "\t\t\t" + category;
                    // The chart's visible flag is refreshed for every chart sub-category,
                    // including one that matches no case below; the value is unboxed straight to
                    // bool.
                    value.Chart.visible = (bool)this[IndexOf(categoryName, _Resource.GetString("IDS_CHT_VISIBLE", _cultureInfo))].Value;
                    switch (subCategory)
                    {
                        case "常规":
                        case "General":
                            value.Chart.general = chartGeneral.GetData();
                            return;
                        case "背景区样式":
                        case "BackgroundAreaStyle":
                            value.Chart.bgArea = chartBgAreaAttr.GetData();
                            return;
                        case "图表区样式":
                        case "ChartAreaStyle":
                            value.Chart.plotArea = chartPlotAreaAttr.GetData();
                            return;
                        case "图例":
                        case "Legend":
                            value.Chart.legend = chartLegendAttr.GetData();
                            return;
                        case "X轴":
                        case "XAxis":
                            value.Chart.xAxis = chartAxisXAttr.GetData();
                            return;
                        case "Y轴":
                        case "YAxis":
                            value.Chart.yAxis = chartAxisYAttr.GetData();
                            return;
                        case "X轴数据":
                        case "XDataSet":
                            value.Chart.xDataSet = chartCategoryAttr.GetData();
                            // Same rule as the full GetData: a new X data item removes the first
                            // value series that uses it.
                            if (!xAxisItem.Equals(value.Chart.xDataSet.dataItem))
                            {
                                xAxisItem = value.Chart.xDataSet.dataItem;
                                for (int i = 0; i < chartValues.Count; i++)
                                {
                                    ChartValue attr = (ChartValue)chartValues[i];
                                    if (attr.dataItem.Equals(xAxisItem))
                                    {
                                        chartValues.Remove(attr);
                                        break;
                                    }
                                }
                            }
                            return;
                        case "Y轴数据":
                        case "YDataSet":
                            // Hands over the chartValues list itself, not a copy.
                            value.Chart.yDataSets = chartValues;
                            return;
                    }
                    return;
                case "尾注":
                case "Tail":
                    value.Tail = GetTailData();
                    return;
                case "页脚":
                case "Footer":
                    value.Footer = GetFooterData();
                    return;
                case "页面":
                case "PageSetup":
                    // As in the full GetData, a rejected setup (null) keeps the old PageSetup.
                    value.PageSetup = GetPageSetup() ?? value.PageSetup;
                    return;
                // An unknown category changes nothing beyond the input sets assigned above.
                default: return;
            }
        }
    }
}
