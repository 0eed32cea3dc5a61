/*
 * Keeps the general chart settings in a localized property table and copies them to and from a
 * ChartGeneral: size, chart type and sub-type, and title text, font and color. The type and
 * sub-type rows use nested combo converters whose item lists are rebuilt from resources, and the
 * sub-type list depends on the chosen type. SetData loads the rows and remembers the sub-type for
 * the loaded type. GetData reads the rows back and swaps the sub-type list when the type has
 * changed since its previous call. ChangeLanguage renames rows and lists for the current UI
 * culture.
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
	/// Rows are identified by their localized names, so every lookup depends on _cultureInfo
	/// matching the names the rows currently carry.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Category]
	internal class ChartGeneralAttr : PropertyTable
	{
		/// <summary>
		/// Item texts for the type combo; the array position becomes the item key.
		/// </summary>
		private string[] chartTypes = new string[2];
		/// <summary>
		/// Sub-type item texts. An empty slot is skipped by the converter, so the line list offers
		/// two entries and the scatter list three.
		/// </summary>
		private string[] chartSubTypes = new string[3];
		ResourceManager   _Resource;
		CultureInfo      _cultureInfo;

		/// <summary>
		/// Chart type seen by the previous GetData. It starts at 0 and decides whether GetData must
		/// rebuild the sub-type list.
		/// </summary>
		int lastChartType;
		/// <summary>
		/// Remembered sub-type selections per chart type. Only SetData and ChangeLanguage update
		/// these two fields, and GetData writes the matching one back into the sub-type row when
		/// the type changes.
		/// </summary>
		int lineTypeSel;
		int scatterTypeSel;

		CBChartType chartType;
		CBChartSubType chartSubType;

		/// <summary>
		/// One converter instance is shared by the width and height rows, created with the
		/// arguments 0 and 11518.
		/// </summary>
		CheckIntVlaue chartSizeChk = new CheckIntVlaue(0, 11518);

		/// <summary>
		/// Must stay in the order rows are added, since ChangeLanguage renames row i from entry i.
		/// </summary>
		private RptProp[] _ProArray = {
		  new RptProp("IDS_CHT_GEN_WIDTH","IDS_CHT_GEN_WIDTH_DSC", typeof(string),true),
		  new RptProp("IDS_CHT_GEN_HEIGHT","IDS_CHT_GEN_HEIGHT_DSC", typeof(string),true),
		  new RptProp("IDS_CHT_GEN_TYPE","IDS_CHT_GEN_TYPE_DSC", typeof(int),true),
		  new RptProp("IDS_CHT_GEN_SUBTYPE","IDS_CHT_GEN_SUBTYPE_DSC", typeof(int),true),
		  new RptProp("IDS_CHT_GEN_TITLE","IDS_CHT_GEN_TITLE_DSC", typeof(string),true),
		  new RptProp("IDS_CHT_GEN_TFONT","IDS_CHT_GEN_TFONT_DSC", typeof(Font),true),
		  new RptProp("IDS_CHT_GEN_TCOLOR","IDS_CHT_GEN_TCOLOR_DSC", typeof(Color),true)
		};

		public ChartGeneralAttr(object parent) 
		{
			try
			{
				string categeryName;
				int i;

				if(parent != null)
				{
					_Resource = new ResourceManager(parent.GetType());
					_cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

					if(_Resource != null)
					{
						// The resource text may contain a literal backslash followed by t, and
						// Replace turns that pair into a real tab character.
						categeryName =  _Resource.GetString("IDS_CHT_GEN",_cultureInfo).Replace("\\t", "\t");
						for(i = 0; i < _ProArray.Length; i ++)
						{
							Add(new PropertySpec(categeryName, 
								_Resource.GetString(_ProArray[i].name,_cultureInfo),
								_Resource.GetString(_ProArray[i].Description,_cultureInfo),
								_ProArray[i].dataType, 
								_ProArray[i].visible));
						}

						chartTypes[0] = _Resource.GetString("IDS_CT_LINE",_cultureInfo);
						chartTypes[1] = _Resource.GetString("IDS_CT_SCATTER",_cultureInfo);
						// The parent is passed as null; these converters take their items only
						// from the arrays given.
						chartType = new CBChartType(null, chartTypes);

						chartSubTypes[0] = _Resource.GetString("IDS_CT_LINE_GEN",_cultureInfo);
						chartSubTypes[1] = _Resource.GetString("IDS_CT_LINE_SMO",_cultureInfo);
						// The empty third slot keeps the line list to two items, with keys 0 and
						// 1.
						chartSubTypes[2] = "";
						chartSubType = new CBChartSubType(null, chartSubTypes);

						i = IndexOf(_Resource.GetString("IDS_CHT_GEN_TYPE",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = chartType;
						}

						i = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = chartSubType;
						}

						// Width and height rows share chartSizeChk.
						i = IndexOf(_Resource.GetString("IDS_CHT_GEN_WIDTH",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = chartSizeChk;
						}

						 i = IndexOf(_Resource.GetString("IDS_CHT_GEN_HEIGHT",_cultureInfo));
						if(i != -1)
						{
							this[i].Converter = chartSizeChk;
						}
					}//if 
				}//if
			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartGeneralAttr.ChartGeneralAttr:" + ex.Message);
			}
		}

		public override string ToString()
		{
			return "";
		}
	
		public void ChangeLanguage()
		{
			try
			{
				int i;
				int ixchartType;
				int ixItem;
				string categeryName;
				_cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

				categeryName =  _Resource.GetString("IDS_CHT_GEN",_cultureInfo).Replace("\\t", "\t");

				for(i = 0; i < this.Count; i ++)
				{
					this.ChangeLanguage(i,
						categeryName,
						_Resource.GetString(_ProArray[i].name,_cultureInfo),
						_Resource.GetString(_ProArray[i].Description,_cultureInfo));
				}
				chartTypes[0] = _Resource.GetString("IDS_CT_LINE",_cultureInfo);
				chartTypes[1] = _Resource.GetString("IDS_CT_SCATTER",_cultureInfo);
				chartType.ChangeItems(chartTypes);

				// The type counts as 0 when the type row is missing or empty.
				ixchartType = 0;
				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TYPE",_cultureInfo));
				if(ixItem != -1)
					ixchartType = (this[ixItem].Value == null) ? 0 : (int) this[ixItem].Value;

				// Only the sub-type list for the currently chosen type is rebuilt, and the row's
				// current sub-type is saved as that type's remembered choice. A type matching
				// neither case leaves the list and the remembered values as they were.
				switch(ixchartType)
				{
					case (int) ReportChart.ChartType.ctLine :
						chartSubTypes[0] = _Resource.GetString("IDS_CT_LINE_GEN",_cultureInfo);
                        chartSubTypes[1] = _Resource.GetString("IDS_CT_LINE_SMO",_cultureInfo);
						chartSubTypes[2] = "";
						chartSubType.ChangeItems(chartSubTypes);

						ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
						if(ixItem != -1)
							lineTypeSel = (this[ixItem].Value == null) ? 0 : (int) this[ixItem].Value;
						break;
					case (int) ReportChart.ChartType.ctScatter :
						chartSubTypes[0] = _Resource.GetString("IDS_CT_SCATTER_XY",_cultureInfo);
						chartSubTypes[1] = _Resource.GetString("IDS_CT_SCATTER_LINE",_cultureInfo);
						chartSubTypes[2] = _Resource.GetString("IDS_CT_SCATTER_SMO",_cultureInfo);
						chartSubType.ChangeItems(chartSubTypes);

						ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
						if(ixItem != -1)
							scatterTypeSel = (this[ixItem].Value == null) ? 0 : (int) this[ixItem].Value;
						break;
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartGeneralAttr.ChangeLanguage:"
					+ ex.Message); 
			}
		}

		/// <summary>
		/// The culture is re-read here, so row names are looked up in the current UI culture.
		/// </summary>
		public void SetData(ChartGeneral value) 
		{
			try
			{
				int ixItem = -1;
				int[] rgb = {0, 0,0};
				Color tmpColor;
				_cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;

				tmpColor = Color.White;
				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_WIDTH",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.chartWidth;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_HEIGHT",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.chartHeight;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TYPE",_cultureInfo));
				if( ixItem != -1)
				{
					// Setting the type also loads the matching sub-type list. It records
					// value.chartSubType as that type's remembered choice before the sub-type row
					// is filled below.
					this[ixItem].Value = value.chartType;

					switch(value.chartType)
					{
						case (int) ReportChart.ChartType.ctLine :
							chartSubTypes[0] = _Resource.GetString("IDS_CT_LINE_GEN",_cultureInfo);
							chartSubTypes[1] = _Resource.GetString("IDS_CT_LINE_SMO",_cultureInfo);
							chartSubTypes[2] = "";
							chartSubType.ChangeItems(chartSubTypes);
							lineTypeSel = value.chartSubType;
							break;
						case (int) ReportChart.ChartType.ctScatter :
							chartSubTypes[0] = _Resource.GetString("IDS_CT_SCATTER_XY",_cultureInfo);
							chartSubTypes[1] = _Resource.GetString("IDS_CT_SCATTER_LINE",_cultureInfo);
							chartSubTypes[2] = _Resource.GetString("IDS_CT_SCATTER_SMO",_cultureInfo);
							chartSubType.ChangeItems(chartSubTypes);
							scatterTypeSel = value.chartSubType;
							break;
					}
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.chartSubType; 
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TITLE",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.titleText; 
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TFONT",_cultureInfo));
				if( ixItem != -1)
				{
					this[ixItem].Value = value.titleFont; 
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TCOLOR",_cultureInfo));
				if( ixItem != -1)
				{
					// Same color handling as the chart area table: known colors are kept, and
					// other colors are rebuilt as opaque RGB from their name.
					if(value.titleColor.IsKnownColor)
						this[ixItem].Value = value.titleColor;
					else
					{
						Report.ColorNameToRGB(value.titleColor.Name,rgb);
						tmpColor = Color.FromArgb(rgb[0],rgb[1],rgb[2]);
						this[ixItem].Value = tmpColor; 
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartGeneralAttr.SetData:" 
					+ ex.Message); 
			}
		}

		/// <summary>
		/// Builds a new ChartGeneral from the rows. If an exception occurs it is reported, and the
		/// partly filled object is returned.
		/// </summary>
		public ChartGeneral GetData() 
		{
			ChartGeneral rValue = new ChartGeneral();
			int ixItem = -1;
			
			try
			{
				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_WIDTH",_cultureInfo));
				if(ixItem != -1)
				{
					// Size rows hold text. Null falls back to 400 by 300; otherwise
					// Convert.ToInt32 parses the value, and non-numeric text throws into the catch
					// below.
					rValue.chartWidth=(this[ixItem].Value == null) ? 400 
						: Convert.ToInt32(this[ixItem].Value);
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_HEIGHT",_cultureInfo));
				if(ixItem != -1)
				{
					rValue.chartHeight=(this[ixItem].Value == null) ? 300 
						: Convert.ToInt32(this[ixItem].Value);
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TYPE",_cultureInfo));
				if(ixItem != -1)
				{
					rValue.chartType=(this[ixItem].Value == null) ? 0 
						: (int) this[ixItem].Value;

					// Example: if the previous call returned a line chart and the type row now
					// says scatter, the types differ. This call then stores the new type, loads
					// the three scatter items and puts scatterTypeSel into the sub-type row.
					ixItem = -1;
					if(lastChartType != rValue.chartType)
					{
						lastChartType = rValue.chartType;

						switch(rValue.chartType)
						{
							case (int) ReportChart.ChartType.ctLine :
								chartSubTypes[0] = _Resource.GetString("IDS_CT_LINE_GEN",_cultureInfo);
								chartSubTypes[1] = _Resource.GetString("IDS_CT_LINE_SMO",_cultureInfo);
								chartSubTypes[2] = "";
								chartSubType.ChangeItems(chartSubTypes);

								ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
								this[ixItem].Value = lineTypeSel;
								break;
							case (int) ReportChart.ChartType.ctScatter :
								chartSubTypes[0] = _Resource.GetString("IDS_CT_SCATTER_XY",_cultureInfo);
								chartSubTypes[1] = _Resource.GetString("IDS_CT_SCATTER_LINE",_cultureInfo);
								chartSubTypes[2] = _Resource.GetString("IDS_CT_SCATTER_SMO",_cultureInfo);
								chartSubType.ChangeItems(chartSubTypes);

								ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
								this[ixItem].Value = scatterTypeSel;
								break;
						}
					}

				}

				// Read after the type block, so the returned sub-type reflects any selection just
				// restored there.
				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_SUBTYPE",_cultureInfo));
				if(ixItem != -1)
				{
					rValue.chartSubType=(this[ixItem].Value == null) ? 0 
						: (int) this[ixItem].Value;
				}


				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TITLE",_cultureInfo));
				if(ixItem != -1)
				{
					rValue.titleText=(this[ixItem].Value == null) ? "" 
						: (string) this[ixItem].Value;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TFONT",_cultureInfo));
				if(ixItem != -1)
				{
					// A null font falls back to the default control font.
					rValue.titleFont=(this[ixItem].Value == null) ? Control.DefaultFont 
						: (Font) this[ixItem].Value;
				}

				ixItem = IndexOf(_Resource.GetString("IDS_CHT_GEN_TCOLOR",_cultureInfo));
				if(ixItem != -1)
				{
					Color tmpColor;
					
					// Null colors default to black. Non-known colors go through
					// Report.RGBToColorName and Color.FromName, reversing SetData.
					tmpColor=(this[ixItem].Value == null) ? Color.Black 
						: (Color) this[ixItem].Value;

					if(tmpColor.IsKnownColor)
						rValue.titleColor=tmpColor;
					else
					{
						rValue.titleColor = Color.FromName(Report.RGBToColorName(tmpColor));
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("ChartGeneralAttr.GetData:" 
					+ ex.Message); 
			}


			return rValue;
		}

		/// <summary>
		/// Combo converter whose keys are the array positions of non-empty texts. For example,
		/// {"A","B",""} yields keys 0 and 1 only.
		/// </summary>
		internal class CBChartType : ComboBoxItemTypeConvert
		{
			public CBChartType(object parent, string[] items) 
			{
				GetConvertHash(parent, items);
			}
			
			/// <summary>
			/// The parent argument is ignored. items and each entry must be non-null, since Length
			/// and Equals are called on them.
			/// </summary>
			public override void GetConvertHash(object parent, string[] items) 
			{
				_hash.Clear();
				for( int i = 0 ; i < items.Length; i++ ) 
				{
					if(!items[i].Equals(""))
					{
						_hash.Add(i, items[i]);
					}
				}
			}

			/// <summary>
			/// Same rebuild as GetConvertHash, called when the language changes.
			/// </summary>
			public void ChangeItems(string[] items)
			{
				_hash.Clear();
				for( int i = 0 ; i < items.Length; i++ ) 
				{
					if(!items[i].Equals(""))
					{
						_hash.Add(i, items[i]);
					}
				}
			}
		}

		/// <summary>
		/// Sub-type converter with the same keying. Gaps are not closed up, so an empty middle slot
		/// would leave its key absent rather than shift later items down.
		/// </summary>
		internal class CBChartSubType : ComboBoxItemTypeConvert
		{
			public CBChartSubType(object parent, string[] items) 
			{
				GetConvertHash(parent, items);
			}
			
			public override void GetConvertHash(object parent, string[] items) 
			{
				_hash.Clear();
				for( int i = 0 ; i < items.Length; i++ ) 
				{
					if(!items[i].Equals(""))
					{
						_hash.Add(i, items[i]);
					}
				}
			}

			public void ChangeItems(string[] items)
			{
				_hash.Clear();
				for( int i = 0 ; i < items.Length; i++ ) 
				{
					if(!items[i].Equals(""))
					{
						_hash.Add(i, items[i]);
					}
				}
			}
		}
		
	}
}
