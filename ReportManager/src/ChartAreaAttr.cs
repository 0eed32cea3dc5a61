/*
 * Builds a localized property table for one chart area's border and fill settings, and copies
 * values between it and a ChartArea. The constructor adds one row per _ProArray entry under a
 * category chosen by the area type, then attaches converters to the style, width and gradient
 * rows. SetData fills the rows from a ChartArea, and GetData reads them back into a new one. Both
 * find rows by their localized display names, so ChangeLanguage switches _cultureInfo and the row
 * names together to keep those lookups matched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using ReportManager;

namespace ReportManager
{
	/// <summary>
	/// Expandable converter shows this table as a nested group of rows, whose texts come from the
	/// resources of the parent passed to the constructor.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Category]
	internal class ChartAreaAttr : PropertyTable
	{
		/// <summary>
		/// Picks the category name. A value outside the four handled ChartProperty.AttrType cases
		/// leaves the category as an empty string.
		/// </summary>
		byte areaType;
		/// <summary>
		/// Built from the parent's type, so every display name and description is read from that
		/// type's resources.
		/// </summary>
		ResourceManager   _Resource;
		CultureInfo      _cultureInfo;

		CBLineType lineType;
		CBGradientType gradientType;
		/// <summary>
		/// Converter for the border width row, created with the arguments 0.25 and 10.
		/// </summary>
		CheckFloatVlaue lineWidthChk;

		/// <summary>
		/// Order matters: ChangeLanguage renames row i from entry i, so rows must be added in
		/// exactly this order.
		/// </summary>
		private RptProp[] _ProArray = {
			new RptProp("IDS_CHT_AREA_BS",	"IDS_CHT_AREA_BS_DSC",typeof(int),true),
			new RptProp("IDS_CHT_AREA_BW",	"IDS_CHT_AREA_BW_DSC",typeof(string),true),
			new RptProp("IDS_CHT_AREA_BC",	"IDS_CHT_AREA_BC_DSC",typeof(Color),true),
			new RptProp("IDS_CHT_AREA_FBC",	"IDS_CHT_AREA_FBC_DSC",typeof(Color),true),
			new RptProp("IDS_CHT_AREA_FGT",	"IDS_CHT_AREA_FGT_DSC",typeof(int),true),
			new RptProp("IDS_CHT_AREA_FGEC","IDS_CHT_AREA_FGEC_DSC",typeof(Color),true)
		};

		public ChartAreaAttr(object parent, byte type) 
		{
			string categeryName;
			int i;

			try
			{
				// With a null parent nothing is built: the table stays empty and _Resource stays
				// null.
				if(parent != null)
				{
					areaType = type;

					_Resource = new ResourceManager(parent.GetType());
					_cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

					lineType = new CBLineType(parent, null);
					gradientType = new CBGradientType(parent, null);
					lineWidthChk = new CheckFloatVlaue((float) 0.25, 10);

					if(_Resource != null)
					{
						// 설정 카테고리 이름
						categeryName = "";
						switch(areaType)
						{
							case (byte) ChartProperty.AttrType.atBG:
								categeryName = _Resource.GetString("IDS_CHT_BGAREA_STYLE",_cultureInfo);
								break;
							case (byte) ChartProperty.AttrType.atPLOT:
								categeryName = _Resource.GetString("IDS_CHT_PLOTAREA_STYLE",_cultureInfo);
								break;
							case (byte) ChartProperty.AttrType.atLEGEND:
								categeryName = _Resource.GetString("IDS_CHT_LEG_AREA",_cultureInfo);
								break;
							case (byte) ChartProperty.AttrType.atC_LINEAR:
								categeryName = _Resource.GetString("IDS_CHT_CL_STYLE",_cultureInfo);
								break;
						}

						// Each row is named in the current UI culture, and that same localized
						// name is the key IndexOf uses later to find the row.
						for(i = 0; i < _ProArray.Length; i ++)
						{
							Add(new PropertySpec(categeryName, 
								_Resource.GetString(_ProArray[i].name,_cultureInfo),
								_Resource.GetString(_ProArray[i].Description,_cultureInfo),
								_ProArray[i].dataType, 
								_ProArray[i].visible));
						}

						// A result of -1 means no row carries that localized name, and the row
						// then keeps no special converter.
						i = IndexOf(_Resource.GetString("IDS_CHT_AREA_BS",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = lineType;
						}

						i = IndexOf(_Resource.GetString("IDS_CHT_AREA_BW",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = lineWidthChk;
						}

						i = IndexOf(_Resource.GetString("IDS_CHT_AREA_FGT",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = gradientType;
						}
					}//if 
				}//if
			}
			catch ( Exception ex )
			{
				// Any failure during setup is shown in a message box, and the rows added so far
				// are kept.
				MessageBox.Show("ChartAreaAttr.ChartAreaAttr:" + ex.Message);
			}
		}

		/// <summary>
		/// An empty string keeps the collapsed group's value text blank.
		/// </summary>
		public override string ToString()
		{
			return "";
		}
		
		public void ChangeLanguage()
		{
			try
			{
				int i;
				string categeryName;

				// The culture is switched first, so the switch and loop below fetch names in the
				// new language. Later SetData and GetData lookups then use the same culture as the
				// renamed rows.
				_cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

				categeryName = "";
				switch(areaType)
				{
					case (byte) ChartProperty.AttrType.atBG:
						categeryName = _Resource.GetString("IDS_CHT_BGAREA_STYLE",_cultureInfo);
						break;
					case (byte) ChartProperty.AttrType.atPLOT:
						categeryName = _Resource.GetString("IDS_CHT_PLOTAREA_STYLE",_cultureInfo);
						break;
					case (byte) ChartProperty.AttrType.atLEGEND:
						categeryName = _Resource.GetString("IDS_CHT_LEG_AREA",_cultureInfo);
						break;
					case (byte) ChartProperty.AttrType.atC_LINEAR:
						categeryName = _Resource.GetString("IDS_CHT_CL_STYLE",_cultureInfo);
						break;
				}

				// Row i is renamed from _ProArray[i], which relies on the constructor having added
				// rows in array order.
				for(i = 0; i < this.Count; i ++)
				{
					this.ChangeLanguage(i,
						categeryName,
						_Resource.GetString(_ProArray[i].name,_cultureInfo),
						_Resource.GetString(_ProArray[i].Description,_cultureInfo));
				}
				// Also refreshes the item texts of the border style converter.
				lineType.ChangeItems();
			}
			catch (Exception ex)
			{
					MessageBox.Show("ChartAreaAttr.ChangeLanguage:"
						+ ex.Message); 
			}
		}

		/// <summary>
		/// Copies a ChartArea into the rows; any exception is reported in a message box.
		/// </summary>
		public void SetData(ChartArea value) 
		{
			try
			{
				int ixItem = -1;
				int[] rgb = {0, 0,0};
				Color tmpColor;

				tmpColor = Color.White;
				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BS",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.borderStyle;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BW",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.borderWidth;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BC",_cultureInfo));
				if( ixItem != -1)
				{
					// Known colors are stored as they are. Any other color is rebuilt from its
					// Name through Report.ColorNameToRGB, and FromArgb with three parts makes it
					// fully opaque.
					if(value.borderColor.IsKnownColor)
						this[ixItem].Value = value.borderColor;
					else
					{
						Report.ColorNameToRGB(value.borderColor.Name,rgb);
						tmpColor = Color.FromArgb(rgb[0],rgb[1],rgb[2]);
						this[ixItem].Value = tmpColor; 
					}
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FBC",_cultureInfo));
				if(ixItem != -1)
				{
					if(value.fillColor.IsKnownColor)
						this[ixItem].Value = value.fillColor;
					else
					{
						Report.ColorNameToRGB(value.fillColor.Name,rgb);
						tmpColor = Color.FromArgb(rgb[0],rgb[1],rgb[2]);
						this[ixItem].Value = tmpColor; 
					}
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FGT",_cultureInfo));
				if(ixItem != -1)
				{
					this[ixItem].Value = value.gradientType; 
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FGEC",_cultureInfo));
				if(ixItem != -1)
				{
					if(value.gradientEndColor.IsKnownColor)
						this[ixItem].Value = value.gradientEndColor;
					else
					{
						Report.ColorNameToRGB(value.gradientEndColor.Name,rgb);
						tmpColor = Color.FromArgb(rgb[0],rgb[1],rgb[2]);
						this[ixItem].Value = tmpColor; 
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartAreaAttr.SetData:" 
					+ ex.Message); 
			}
		}

		/// <summary>
		/// Builds a new ChartArea from the rows. On an exception the message box is shown and the
		/// ChartArea filled so far is still returned.
		/// </summary>
		public ChartArea GetData() 
		{
			ChartArea rValue = new ChartArea();
			
			try
			{
				int ixItem = -1;

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BS",_cultureInfo));
				if(ixItem != -1)
				{
					// An empty row falls back to a solid border.
					rValue.borderStyle=(this[ixItem].Value == null) ? (int)ReportChart.ChartLineStyle.cSolid 
						: (int) this[ixItem].Value;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BW",_cultureInfo));
				if(ixItem != -1) 
				{
					string lwidth;

					// Width is held as text. Blank text leaves borderWidth at the ChartArea
					// default; otherwise float.Parse reads it using the current culture's number
					// format.
					lwidth=(this[ixItem].Value == null) ? "" 
						: Convert.ToString(this[ixItem].Value);
					if(lwidth.Trim() != "")
						rValue.borderWidth=float.Parse(lwidth);
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_BC",_cultureInfo));
				if(ixItem != -1)
				{
					Color tmpColor;
					
					// Null colors default to black. A color that is not a known color is turned
					// back into a name by Report.RGBToColorName and rebuilt with Color.FromName,
					// the reverse of SetData.
					tmpColor=(this[ixItem].Value == null) ? Color.Black 
						: (Color) this[ixItem].Value;

					if(tmpColor.IsKnownColor)
						rValue.borderColor=tmpColor;
					else
					{
						rValue.borderColor = Color.FromName(Report.RGBToColorName(tmpColor));
					}
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FBC",_cultureInfo));
				if(ixItem != -1)
				{
					Color tmpColor;
					
					tmpColor=(this[ixItem].Value == null) ? Color.Black 
						: (Color) this[ixItem].Value;

					if(tmpColor.IsKnownColor)
						rValue.fillColor=tmpColor;
					else
					{
						rValue.fillColor = Color.FromName(Report.RGBToColorName(tmpColor));
					}
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FGT",_cultureInfo));
				if(ixItem != -1)
				{
					// An empty gradient row means no gradient.
					rValue.gradientType = (this[ixItem].Value == null) ?
						(int) ReportChart.ChartGradientType.gtNone 
						: (int) this[ixItem].Value;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_AREA_FGEC",_cultureInfo));
				if(ixItem != -1)
				{
					Color tmpColor;
					
					tmpColor=(this[ixItem].Value == null) ? Color.Black 
						: (Color) this[ixItem].Value;

					if(tmpColor.IsKnownColor)
						rValue.gradientEndColor=tmpColor;
					else
					{
						rValue.gradientEndColor=Color.FromName(Report.RGBToColorName(tmpColor));
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartAreaAttr.GetData:" 
					+ ex.Message); 
			}
			return rValue;
		}
	}
}
