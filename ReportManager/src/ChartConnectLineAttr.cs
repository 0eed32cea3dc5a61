/*
 * Builds a property-grid sheet of six chart-area rows (border style, width and colour, fill
 * colour, gradient type and gradient end colour) and copies values between those rows and a
 * ChartArea model. The constructor adds the rows in _ProArray order, with names, descriptions and
 * one shared category label read from resources in the current UI culture, then attaches the
 * line-style, width and gradient converters. SetData and GetData find each row by its localized
 * name, so the labels must match _cultureInfo, and ChangeLanguage keeps the two in step. Colours
 * that are not system colours pass between a name and RGB on the way in and out. Every public step
 * catches its own exceptions and reports them in a message box.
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
	/// Summary description for ChartConnectLineAttr.
	/// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Category]
	internal class ChartConnectLineAttr : PropertyTable
	{		
        /// <summary>
        /// Chooses only the category label: 0 background, 1 plot area, 2 legend area, 3 connect
        /// line. Any other value leaves the label as "".
        /// </summary>
        private byte areaType;
		/// <summary>
		/// Every label and lookup depends on this manager, which is built from the parent's type.
		/// With a null parent it stays null, and SetData, GetData and ChangeLanguage then fail into
		/// their message boxes.
		/// </summary>
		private ResourceManager _Resource;
		/// <summary>
		/// IndexOf searches by text resolved in this culture, so it must be the culture the rows
		/// were labelled in. A mismatch returns -1 and that row is skipped without notice.
		/// </summary>
		private CultureInfo _cultureInfo;
		private CBLineType lineType;
		private CBGradientType gradientType;
		private CheckFloatVlaue lineWidthChk;            
        /// <summary>
        /// Each entry holds a name key, a description key, a row type and a visibility flag.
        /// ChangeLanguage relabels row N from entry N, so this order must match the order the rows
        /// are added.
        /// </summary>
        private RptProp []_ProArray =
            {
                new RptProp("IDS_CHT_CL_BS",	"IDS_CHT_CL_BS_DSC",			typeof(int),                  true),
                new RptProp("IDS_CHT_CL_BW",	"IDS_CHT_CL_BW_DSC",			typeof(string),               true),
                new RptProp("IDS_CHT_CL_BC",	"IDS_CHT_CL_BC_DSC",			typeof(System.Drawing.Color), true),
                new RptProp("IDS_CHT_CL_FBC",	"IDS_CHT_CL_FBC_DSC",			typeof(System.Drawing.Color), true),
                new RptProp("IDS_CHT_CL_FGT",	"IDS_CHT_CL_FGT_DSC",			typeof(int),				  true),
                new RptProp("IDS_CHT_CL_FGEC",	"IDS_CHT_CL_FGEC_DSC",			typeof(System.Drawing.Color), true),
            };
		#region Function
		/// <summary>
		/// The parent supplies only the resource set through its type, and type picks the category
		/// label.
		/// </summary>
		public ChartConnectLineAttr(object parent, byte type)
		{
			try
			{
				// A null parent leaves the sheet with no rows and every field unset.
				if( parent != null)
				{
                    areaType = type;
					_Resource = new ResourceManager(parent.GetType());
					_cultureInfo = CultureInfo.CurrentUICulture;
					lineType = new CBLineType(parent, null);
					gradientType = new CBGradientType(parent, null);
					// The width row's converter is built with the bounds 0.25 and 10.0.
					lineWidthChk = new CheckFloatVlaue(0.25f, 10.0f);
					if(_Resource != null)
					{
						int count, i;
						string strCate = "";
						// This switch must match the one in ChangeLanguage, or the category
						// changes name when the language switches.
						switch(areaType)
						{
                        case (byte) ChartProperty.AttrType.atBG://ChartBgArea
                            strCate = _Resource.GetString("IDS_CHT_BGAREA_STYLE", _cultureInfo);
                            break;
						case (byte) ChartProperty.AttrType.atPLOT://ChartPlotArea
							strCate = _Resource.GetString("IDS_CHT_PLOTAREA_STYLE", _cultureInfo);
							break;
						case (byte) ChartProperty.AttrType.atLEGEND://ChartLegendArea
							strCate = _Resource.GetString("IDS_CHT_LEG_AREA", _cultureInfo);
							break;
                        case (byte) ChartProperty.AttrType.atC_LINEAR://Connect Line
                            strCate = _Resource.GetString("IDS_CHT_CL_STYLE", _cultureInfo);
                            break;
						}					
						// All six rows share strCate, so they group under one category in the
						// grid.
						for(count = 0 ; count < _ProArray.Length ; count ++)
						{							
                            Add( new PropertySpec(
								strCate,
								_Resource.GetString(_ProArray[count].name, _cultureInfo),
								_Resource.GetString(_ProArray[count].Description, _cultureInfo),
								_ProArray[count].dataType,
								_ProArray[count].visible ) );
						}
						//Border Style
						i = this.IndexOf(_Resource.GetString("IDS_CHT_CL_BS", _cultureInfo));
						if( i != -1)
						{
							this[i].Converter = lineType;
						}
						//border width style...
						i = this.IndexOf(_Resource.GetString("IDS_CHT_CL_BW", _cultureInfo));
						if( i != -1)
						{
							this[i].Converter = lineWidthChk;
						}

						//fill Gradient Type
						i = this.IndexOf(_Resource.GetString("IDS_CHT_CL_FGT", _cultureInfo));
						if( i != -1)
						{
							this[i].Converter = gradientType;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// After an exception the object is still returned, with the rows and converters
				// set so far.
				MessageBox.Show("ChartAreaAttr.ChartAreaAttr:" + ex.Message);
			}

		}
		public override string ToString()
		{
			return "";
		}
	    
		/// <summary>
		/// Call this after CurrentUICulture changes. Rows are relabelled by position against
		/// _ProArray.
		/// </summary>
		public void ChangeLanguage()
		{
			try
			{
				_cultureInfo = CultureInfo.CurrentUICulture;
				string strCate = "";
				switch(areaType)
				{
                case (byte) ChartProperty.AttrType.atBG://ChartBgArea
                    strCate = _Resource.GetString("IDS_CHT_BGAREA_STYLE", _cultureInfo);
                    break;
				case (byte) ChartProperty.AttrType.atPLOT://ChartPlotArea
					strCate = _Resource.GetString("IDS_CHT_PLOTAREA_STYLE", _cultureInfo);
					break;
				case (byte) ChartProperty.AttrType.atLEGEND://ChartLegendArea
					strCate = _Resource.GetString("IDS_CHT_LEG_AREA", _cultureInfo);
					break;
                case (byte) ChartProperty.AttrType.atC_LINEAR:
                    strCate = _Resource.GetString("IDS_CHT_CL_STYLE", _cultureInfo);
                    break;
				}
				
				int count ;
				// The loop runs up to Count but reads _ProArray[count], so it needs Count equal to
				// _ProArray.Length. Any extra row would index past the array and throw.
				for( count = 0; count < Count; count ++)
				{
					ChangeLanguage(count, strCate, 
						_Resource.GetString(_ProArray[count].name, _cultureInfo),
						_Resource.GetString(_ProArray[count].Description, _cultureInfo));
				}
				// This rebuilds the line-style converter's drop-down labels in the new culture.
				lineType.ChangeItems();
				
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAreaAttr.ChangeLanguage:" + ex.Message);
			}
		}
		#endregion

		#region
		/// <summary>
		/// Colours that are not system colours are stored by name and shown as RGB with alpha 255.
		/// GetData maps them back to names.
		/// </summary>
		public void SetData(ChartArea value)
		{
			try
			{
				int x = -1;
				// The same three-slot buffer serves all three colour rows. Each row reads it
				// straight after handing it to Report.ColorNameToRGB.
				int []rgbValue = new int[3];
				Color clrTemp = System.Drawing.Color.White;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BS", _cultureInfo));
				if(x != -1)
					this[x].Value = value.borderStyle;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BW", _cultureInfo));
				if(x != -1)
					this[x].Value = value.borderWidth;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BC", _cultureInfo));
				if(x != -1)
				{
					if(value.borderColor.IsKnownColor)
						this[x].Value = value.borderColor;
					else
					{
						Report.ColorNameToRGB(value.borderColor.Name, rgbValue);
						// The three-argument FromArgb makes an opaque colour. For example, 255,
						// 128, 0 becomes alpha 255 with those channels.
						clrTemp = System.Drawing.Color.FromArgb(rgbValue[0], rgbValue[1], rgbValue[2]);
						this[x].Value = clrTemp;
					}
					
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FBC", _cultureInfo));
				if(x != -1)
				{
					if(value.fillColor.IsKnownColor)
						this[x].Value = value.fillColor;
					else
					{
						Report.ColorNameToRGB(value.fillColor.Name, rgbValue);
						clrTemp = System.Drawing.Color.FromArgb(rgbValue[0], rgbValue[1], rgbValue[2]);
						this[x].Value = clrTemp;
					}
					
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FGT", _cultureInfo));
				if(x != -1)
					this[x].Value = value.gradientType;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FGEC", _cultureInfo));
				if(x != -1)
				{
					if(value.gradientEndColor.IsKnownColor)
						this[x].Value = value.gradientEndColor;
					else
					{
						Report.ColorNameToRGB(value.gradientEndColor.Name, rgbValue);
						clrTemp = System.Drawing.Color.FromArgb(rgbValue[0], rgbValue[1], rgbValue[2]);
						this[x].Value = clrTemp;
					}
					
				}


			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAreaAttr.SetData:" + ex.Message);
			}
		}
		/// <summary>
		/// If a step throws, the fields not yet read keep their defaults and the partly filled
		/// ChartArea is still returned.
		/// </summary>
		public ChartArea GetData()
		{
			// A fresh ChartArea is used, so any field whose row is missing keeps the default from
			// its constructor.
			ChartArea PropTbl = new ChartArea();
			try
			{
				int x = -1;

				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BS", _cultureInfo));
				if(x != -1)
					PropTbl.borderStyle = (this[x].Value != null)?((int)this[x].Value):2;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BW", _cultureInfo));
				if(x != -1)
				{
					// float.Parse uses the current culture, so the text must use that culture's
					// decimal separator. An empty row keeps the default width.
					string strBorder = (this[x].Value != null)?(Convert.ToString(this[x].Value)):"";
					if(strBorder.Trim() != "")
						PropTbl.borderWidth = float.Parse(strBorder);
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_BC", _cultureInfo));
				if(x != -1)
				{
					// A null colour reads as Black, which is a known colour and is stored as it
					// is.
					Color clrTemp = (this[x].Value != null)?((Color)this[x].Value):System.Drawing.Color.Black;
					if(clrTemp.IsKnownColor)
					{
						PropTbl.borderColor = clrTemp;
					}
					else
					{
						// Color.FromName with a name that is not a known colour gives a colour
						// that carries that Name. SetData later passes that Name back to
						// Report.ColorNameToRGB.
						PropTbl.borderColor = Color.FromName(Report.RGBToColorName(clrTemp));
					}
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FBC", _cultureInfo));
				if(x != -1)
				{
					Color clrTemp = (this[x].Value != null)?((Color)this[x].Value):System.Drawing.Color.Black;
					if(clrTemp.IsKnownColor)
					{
						PropTbl.fillColor = clrTemp;
					}
					else
					{
						PropTbl.fillColor = Color.FromName(Report.RGBToColorName(clrTemp));
					}
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FGT", _cultureInfo));
				if(x != -1)
					PropTbl.gradientType = (this[x].Value != null)?((int)this[x].Value):7;
				x = IndexOf(_Resource.GetString("IDS_CHT_CL_FGEC", _cultureInfo));
				if(x != -1)
				{
					Color clrTemp = (this[x].Value != null)?((Color)this[x].Value):System.Drawing.Color.Black;
					if(clrTemp.IsKnownColor)
					{
						PropTbl.gradientEndColor = clrTemp;
					}
					else
					{
						PropTbl.gradientEndColor = Color.FromName(Report.RGBToColorName(clrTemp));
					}
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAreaAttr.GetData:" + ex.Message);
			}
			// The object is returned whether or not an exception was caught, so callers can't tell
			// a full read from a partial one.
			return PropTbl;
		}
		#endregion
	}

}
