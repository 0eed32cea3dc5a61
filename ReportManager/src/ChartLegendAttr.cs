/*
 * Builds the editable property sheet for a chart legend and copies it to and from a ChartLegend.
 * The constructor adds one localized row per _ProArray entry. It then attaches helpers: a nested
 * ChartAreaAttr for the legend area, a combo converter for the layout index, and a drop-down
 * editor for the location text. SetData and GetData find rows by display name in the cached
 * culture and hand the style to the nested area object. ChangeLanguage must follow a UI culture
 * change: it renames the rows, refreshes the helpers, and translates the stored location text into
 * the new language.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Resources;
using System.Globalization;



namespace ReportManager
{
	/// <summary>
	/// Summary description for ChartLegendAttr.
	/// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Category]
	internal class ChartLegendAttr : PropertyTable
	{
		#region
		private ResourceManager _Resource;
		private CultureInfo _cultureInfo;
		/// <summary>
		/// lineType and gradientType are created in the constructor, but the code here reads
		/// neither of them.
		/// </summary>
		private CBLineType lineType;
		private CBGradientType gradientType;
		/// <summary>
		/// Nested sheet for the legend's area style. It is placed directly as the value of the area
		/// row, so edits made in the grid reach this same object.
		/// </summary>
		private ChartAreaAttr legendArea;
		private CBChartLegendLayout legendLayout;
        #endregion

        
        /// <summary>
        /// The order must stay fixed, because ChangeLanguage renames row i from entry i.
        /// </summary>
        private RptProp []_ProArray =
            {
                new RptProp("IDS_CHT_LEG_LAYOUT",		"IDS_CHT_LEG_LAYOUT_DSC",			typeof(int),                  true),
                new RptProp("IDS_CHT_LEG_LOCATION",		"IDS_CHT_LEG_LOCATION_DSC",			typeof(string),               true),
                new RptProp("IDS_CHT_LEG_SHOWINCA",		"IDS_CHT_LEG_SHOWINCA_DSC",			typeof(bool),				  true),
                new RptProp("IDS_CHT_LEG_AREA",			"IDS_CHT_LEG_AREA_DSC",				typeof(int),                  true),
                new RptProp("IDS_CHT_LEG_LABEL_F",		"IDS_CHT_LEG_LABEL_F_DSC",			typeof(System.Drawing.Font),  true),
                new RptProp("IDS_CHT_LEG_LABEL_C",		"IDS_CHT_LEG_LABEL_C_DSC",			typeof(System.Drawing.Color), true),
                new RptProp("IDS_CHT_LEG_VISIBLE",		"IDS_CHT_LEG_VISIBLE_DSC",			typeof(bool),				  true),
            };
		#region 函数初始化
		public ChartLegendAttr(object parent)
		{
			try
			{
				if(parent != null)
				{                
					_Resource = new ResourceManager(parent.GetType());
					_cultureInfo = CultureInfo.CurrentUICulture;
					legendArea = new ChartAreaAttr(parent,(byte)ChartProperty.AttrType.atLEGEND);
					lineType = new CBLineType(parent, null);
					gradientType = new CBGradientType(parent, null);
					legendLayout = new CBChartLegendLayout(parent, null);
					if(_Resource != null)
					{
						int count, i;
						string strCate = "";
						strCate = _Resource.GetString("IDS_CHT_LEGEND", _cultureInfo);
					
						for(count = 0 ; count < _ProArray.Length ; count ++)
						{
							Add( new PropertySpec(
								strCate       ,
								_Resource.GetString(_ProArray[count].name, _cultureInfo),
								_Resource.GetString(_ProArray[count].Description, _cultureInfo),
								_ProArray[count].dataType,
								_ProArray[count].visible ) );
						}
						//value style
						i = this.IndexOf(_Resource.GetString("IDS_CHT_LEG_AREA", _cultureInfo));
						// The area row holds the ChartAreaAttr object itself rather than an int,
						// and UIConverter is registered as its editor.
						if( i != -1)
						{
							this[i].Value = legendArea;
							this[i].Editor = new EditorAttribute(typeof(UIConverter), typeof(UITypeEditor));
						}
						i = this.IndexOf(_Resource.GetString("IDS_CHT_LEG_LAYOUT", _cultureInfo));
						if( i != -1)
						{
							// The layout row stores 0, 1 or 2, and this converter shows each
							// number as its localized layout name.
							this[i].Converter = legendLayout;
						}
						i = this.IndexOf(_Resource.GetString("IDS_CHT_LEG_LOCATION", _cultureInfo));
						if( i != -1)
						{
							// The location row holds display text in the current language, picked
							// from a drop-down.
							this[i].Editor = new EditorAttribute(typeof(CBChartLegendPosition), typeof(UITypeEditor));
						}

					}
					

				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartLegendAttr.ChartLegendAttr:" + ex.Message);
			}

		}
		/// <summary>
		/// An empty string leaves the collapsed legend entry without summary text.
		/// </summary>
		public override string ToString()
		{
			return "";
		}
	    
		/// <summary>
		/// Order matters here: rows are renamed first, then the area sheet and the layout names are
		/// refreshed, and last the stored location text is translated.
		/// </summary>
		public void ChangeLanguage()
		{
			try
			{
				_cultureInfo = CultureInfo.CurrentUICulture;
				string strCate = "";
				strCate = _Resource.GetString("IDS_CHT_LEGEND", _cultureInfo);
				
				int count ;
				for( count = 0; count < Count; count ++)
				{
					ChangeLanguage(count, strCate, 
						_Resource.GetString(_ProArray[count].name, _cultureInfo),
						_Resource.GetString(_ProArray[count].Description, _cultureInfo));
				}

					legendArea.ChangeLanguage();

				legendLayout.ChangeItems();

				int i;
				// The location row is found under its new name, which is why the rows had to be
				// renamed before this lookup.
				i = this.IndexOf(_Resource.GetString("IDS_CHT_LEG_LOCATION", _cultureInfo));
				if( i != -1)
				{
					string strLoc = (string)this[i].Value;
					// The stored text may be in any supported language. Each case accepts every
					// spelling of a position and rewrites it in the current culture. For example,
					// "LeftTop" under zh-CN becomes that culture's label. A culture name other
					// than exactly "en", "zh-CN" or "zh-TW" (such as "en-US") leaves the text
					// unchanged, and so does text that matches no case.
					switch(strLoc)
					{
						case "LeftTop":
						case "左上":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "LeftTop";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "左上"; 
									break;								
							}
							break;
						case "LeftCenter":
						case "左中":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "LeftCenter";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "左中"; 
									break;								
							}
							break;
						case "LeftBottom":
						case "左下":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "LeftBottom";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "左下"; 
									break;								
							}
							break;
						case "RightTop":
						case "右上":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "RightTop";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "右上"; 
									break;								
							}
							break;
						case "RightCenter":
						case "右中":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "RightCenter";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "右中"; 
									break;								
							}
							break;
						case "RightBottom":
						case "右下":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "RightBottom";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "右下"; 
									break;								
							}
							break;
						// From here on, the three Top positions have a separate zh-TW spelling.
						// All other positions share a single spelling for zh-CN and zh-TW.
						case "TopLeft":
						case "顶部居左":
						case "頂部居左":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "TopLeft";
									break;
								case "zh-CN":
									strLoc = "顶部居左"; 
									break;								
							    case "zh-TW":
									strLoc = "頂部居左"; 
									break;								
							}
							break;
						case "TopCenter":
						case "顶部居中":
						case "頂部居中":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "TopCenter";
									break;
								case "zh-CN":
									strLoc = "顶部居中"; 
									break;								
								case "zh-TW":
									strLoc = "頂部居中"; 
									break;								
								
							}
							break;
						case "TopRight":
						case "顶部居右":
						case "頂部居右":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "TopRight";
									break;
								case "zh-CN":
									strLoc = "顶部居右"; 
									break;								
								case "zh-TW":
									strLoc = "頂部居右"; 
									break;								
							}
							break;
						case "BottomLeft":
						case "底部居左":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "BottomLeft";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "底部居左"; 
									break;								
							}
							break;
						case "BottomCenter":
						case "底部居中":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "BottomCenter";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "底部居中"; 
									break;								
							}
							break;
						case "BottomRight":
						case "底部居右":
							switch(_cultureInfo.Name)
							{
								case "en":
									strLoc = "BottomRight";
									break;
								case "zh-CN":
								case "zh-TW":
									strLoc = "底部居右"; 
									break;								
							}
							break;
					}
					this[i].Value= strLoc;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartLegendAttr.ChangeLanguage:" + ex.Message);
			}
		}
		#endregion

		#region
		/// <summary>
		/// Maps the layout index (0 table, 1 column, 2 row) to names from the parent's resources in
		/// the current UI culture.
		/// </summary>
		internal class CBChartLegendLayout : ComboBoxItemTypeConvert
		{
			private ResourceManager _resManager;
			public CBChartLegendLayout(object parent, string[] items)
			{
				GetConvertHash(parent, items);
			}
			/// <summary>
			/// The resource manager is kept here for ChangeItems. With a null parent the map stays
			/// empty and _resManager stays unset.
			/// </summary>
			public override void GetConvertHash(object parent, string[] items)
			{
				_hash.Clear();
				if(parent != null)
				{
					ResourceManager _manager = new ResourceManager(parent.GetType());
					this._resManager = _manager;
					_hash.Add(0, _manager.GetString("IDS_CLA_TABLE", CultureInfo.CurrentUICulture)); //表格
					_hash.Add(1, _manager.GetString("IDS_CLA_COLUMN", CultureInfo.CurrentUICulture));//垂直
					_hash.Add(2, _manager.GetString("IDS_CLA_ROW", CultureInfo.CurrentUICulture));//水平
				}
			}
			/// <summary>
			/// The map is rebuilt with the same three keys, so stored layout numbers keep their
			/// meaning and only the shown names change.
			/// </summary>
			public void ChangeItems()
			{
				_hash.Clear();
				_hash.Add(0, _resManager.GetString("IDS_CLA_TABLE", CultureInfo.CurrentUICulture)); //表格
				_hash.Add(1, _resManager.GetString("IDS_CLA_COLUMN", CultureInfo.CurrentUICulture));//垂直
				_hash.Add(2, _resManager.GetString("IDS_CLA_ROW", CultureInfo.CurrentUICulture));//水平
			}
		}
		/// <summary>
		/// A drop-down editor for the location row. The value it returns becomes the row's new
		/// text.
		/// </summary>
		internal class CBChartLegendPosition : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
			{
				return UITypeEditorEditStyle.DropDown;
			}
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				// Without the Windows Forms editor service, no drop-down is shown and null is
				// returned.
				IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null) 
				{
					// The current text is passed to the form, which may use it as the starting
					// selection. After the drop-down closes, the form's selectType is returned.
					ConverterForm m_edForm = new ConverterForm(2, edSvc, (string)value);
					edSvc.DropDownControl(m_edForm);
					return m_edForm.selectType;
				}
				return null;
			}
		}
		#endregion
		
		#region
		/// <summary>
		/// Each field is copied only if its row is found under the current localized name.
		/// Afterwards the style is passed on to the nested area sheet.
		/// </summary>
		public void SetData(ChartLegend value)
		{
			try
			{
				int x = -1;
				int[] rgbValue = new int[3];
				Color clrTemp = System.Drawing.Color.White;

				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LAYOUT", _cultureInfo));
				if(x != -1)
				{
					this[x].Value = value.layout;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LOCATION", _cultureInfo));
				if(x != -1)
				{
					this[x].Value = value.location;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_SHOWINCA", _cultureInfo));
				if(x != -1)
				{
					this[x].Value = value.showInPlotArea;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LABEL_F", _cultureInfo));
				if(x != -1)
				{
					this[x].Value = value.labelFont;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LABEL_C", _cultureInfo));
				if(x != -1)
				{
					// Known colors are stored as they are. Any other color is rebuilt from its
					// name as a plain RGB color.
					if(value.lableColor.IsKnownColor)
						this[x].Value = value.lableColor;
					else
					{
						// rgbValue is read back as red, green and blue in slots 0, 1 and 2.
						Report.ColorNameToRGB(value.lableColor.Name, rgbValue);
						clrTemp = System.Drawing.Color.FromArgb(rgbValue[0], rgbValue[1], rgbValue[2]);
						this[x].Value = clrTemp;
					}
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_VISIBLE", _cultureInfo));
				if(x != -1)
				{
					this[x].Value = value.visible;
				}
				legendArea.SetData(value.style);
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartLegendAttr.SetData:" + ex.Message);
			}
		}
		/// <summary>
		/// Rows that are missing leave the defaults of a new ChartLegend. An invalid cast, such as
		/// a null layout value cast to int, goes to the message box and returns the fields filled
		/// so far.
		/// </summary>
		public ChartLegend GetData()
		{
			ChartLegend PropTbl = new ChartLegend();
			try
			{
				int x = -1;
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LAYOUT", _cultureInfo));
				if(x != -1)
				{
					PropTbl.layout = (int)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LOCATION", _cultureInfo));
				if(x != -1)
				{
					PropTbl.location = (string)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_SHOWINCA", _cultureInfo));
				if(x != -1)
				{
					PropTbl.showInPlotArea = (bool)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LABEL_C", _cultureInfo));
				if(x != -1)
				{
					// This mirrors SetData. A color that is not a known color is turned back into
					// a named color via RGBToColorName and Color.FromName.
					Color clrTemp = (Color)this[x].Value;
					if(clrTemp.IsKnownColor)
						PropTbl.lableColor = clrTemp;
					else
						PropTbl.lableColor = Color.FromName(Report.RGBToColorName(clrTemp));
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_LABEL_F", _cultureInfo));
				if(x != -1)
				{
					PropTbl.labelFont = (Font)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_LEG_VISIBLE", _cultureInfo));
				if(x != -1)
				{
					PropTbl.visible = (bool)this[x].Value;
				}
				// The style is read from the nested area sheet, not from the area row's value.
				// Both are the same object.
				PropTbl.style = legendArea.GetData();
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartLegendAttr.GetData:" + ex.Message);
			}
			return PropTbl;
		}
		#endregion
	}

}
