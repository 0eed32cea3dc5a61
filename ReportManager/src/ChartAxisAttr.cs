/*
 * Shows the settings of one chart axis as a table of localized, editable properties and copies
 * them to and from a ChartAxis value. The constructor adds one entry per row of _ProArray, all
 * grouped under an X or Y axis category chosen by the type byte, then attaches value converters to
 * some entries. SetData fills the entries from a ChartAxis and remembers it. GetData reads the
 * entries back into a new ChartAxis and uses that remembered value when the minimum mark exceeds
 * the maximum. Each lookup searches by localized display name, so ChangeLanguage must follow any
 * UI culture change.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;

namespace ReportManager
{
	#region ChartAxisAttr
	/// <summary>
	/// Marked expandable so a property grid shows the axis settings as child rows under one parent
	/// row.
	/// </summary>
	[Category]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	class ChartAxisAttr : PropertyTable
	{
		/// <summary>
		/// Keys are looked up in the resources of the parent's runtime type; this stays null when
		/// the constructor gets a null parent.
		/// </summary>
		private ResourceManager _Resource;
		/// <summary>
		/// Captured at construction and refreshed only by ChangeLanguage; every name lookup uses
		/// it, so lookups keep matching the names the entries were created with.
		/// </summary>
		private CultureInfo _cultureInfo;

		/// <summary>
		/// The name and Description fields hold resource keys, not display text. Order matters: the
		/// constructor adds entries in this order and ChangeLanguage renames entry i from row i, so
		/// rows must not be reordered, added or removed unless both methods stay in step.
		/// </summary>
		private RptProp []_ProArray = { 
			new RptProp { name = "IDS_CHT_AXIS_TITLE",			Description = "IDS_CHT_AXIS_TITLE_DSC",		dataType = typeof(System.String),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_TITLE_F",		Description = "IDS_CHT_AXIS_TITLE_F_DSC",		dataType = typeof(System.Drawing.Font),	visible = true },
			new RptProp { name = "IDS_CHT_AXIS_TITLE_C",		Description = "IDS_CHT_AXIS_TITLE_C_DSC",		dataType = typeof(System.Drawing.Color),	visible = true },
			new RptProp { name = "IDS_CHT_AXIS_TITLE_A",		Description = "IDS_CHT_AXIS_TITLE_A_DSC",		dataType = typeof(System.Int32),		visible = true },

			new RptProp { name = "IDS_CHT_AXIS_SHOW_LAB",		Description = "IDS_CHT_AXIS_SHOW_LAB_DSC",	dataType = typeof(System.Boolean),		visible = true },
						
			new RptProp { name = "IDS_CHT_AXIS_MAJOR_I",		Description = "IDS_CHT_AXIS_MAJOR_I_DSC",		dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MAJOR_S",		Description = "IDS_CHT_AXIS_MAJOR_S_DSC",		dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MAJOR_W",		Description = "IDS_CHT_AXIS_MAJOR_W_DSC",		dataType = typeof(System.String),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MAJOR_C",		Description = "IDS_CHT_AXIS_MAJOR_C_DSC",		dataType = typeof(System.Drawing.Color),	visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MAJOR_V",		Description = "IDS_CHT_AXIS_MAJOR_V_DSC",		dataType = typeof(System.Boolean),		visible = true },
						
			new RptProp { name = "IDS_CHT_AXIS_MINOR_I",		Description = "IDS_CHT_AXIS_MINOR_I_DSC",		dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MINOR_S",		Description = "IDS_CHT_AXIS_MINOR_S_DSC",		dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MINOR_W",		Description = "IDS_CHT_AXIS_MINOR_W_DSC",		dataType = typeof(System.String),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MINOR_C",		Description = "IDS_CHT_AXIS_MINOR_C_DSC",		dataType = typeof(System.Drawing.Color),	visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MINOR_V",		Description = "IDS_CHT_AXIS_MINOR_V_DSC",		dataType = typeof(System.Boolean),		visible = true },

			new RptProp { name = "IDS_CHT_AXIS_TICK_MAJOR",		Description = "IDS_CHT_AXIS_TICK_MAJOR_DSC",	dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_TICK_MINOR",		Description = "IDS_CHT_AXIS_TICK_MAJOR_DSC",	dataType = typeof(System.Int32),		visible = true },

			new RptProp { name = "IDS_CHT_AXIS_MARK_MAX",		Description = "IDS_CHT_AXIS_MARK_MAX_DSC",	dataType = typeof(System.Int32),		visible = true },
			new RptProp { name = "IDS_CHT_AXIS_MARK_MIN",		Description = "IDS_CHT_AXIS_MARK_MIN_DSC",	dataType = typeof(System.Int32),		visible = true },

			new RptProp { name = "IDS_CHT_AXIS_ADVANCED",		Description = "IDS_CHT_AXIS_ADVANCED_DSC",	dataType = typeof(System.Int32),		visible = true },
		};
		
		/// <summary>
		/// 0 selects the X axis category name and 1 the Y axis one; any other value leaves the
		/// category an empty string.
		/// </summary>
		private byte _type;
		private CBAlignment alignment;
		private CBLineType majorGridStyle;
		private CBLineType minorGridStyle;
		private CBTickLocation majorTick;
		private CBTickLocation minorTick;
		/// <summary>
		/// One instance is shared by both the major and the minor grid width entries.
		/// </summary>
		private CheckFloatVlaue gridWidthChk;
		
		/// <summary>
		/// Held as the value of the advanced entry itself; SetData, GetData and ChangeLanguage pass
		/// through to it.
		/// </summary>
		private ChartAdvStyleAttr advStyle;

		/// <summary>
		/// Last value given to SetData, used by GetData to restore the mark limits. It starts as a
		/// new ChartAxis so that the fallback exists before any SetData.
		/// </summary>
		private ChartAxis lastValue = new ChartAxis();

		public ChartAxisAttr(Object parent,byte type)
		{
			try{
				// With a null parent nothing below runs: no entries are added and _Resource stays
				// null.
				if (parent != null)
				{
					_Resource = new ResourceManager (parent.GetType());
					_cultureInfo = CultureInfo.CurrentUICulture;

					
					_type = type;
					alignment = new CBAlignment(parent,null);
					majorGridStyle = new CBLineType(parent,null);
					minorGridStyle = new CBLineType(parent,null);
					majorTick = new CBTickLocation(parent, null);
					minorTick = new CBTickLocation(parent, null);
					// Built with the bounds 0.25 and 10.0 for grid line widths.
					gridWidthChk = new CheckFloatVlaue(0.25f, 10.0f);
					advStyle = new ChartAdvStyleAttr(parent);
					if (_Resource != null)
					{
						String nm = "";
						// The category name is resolved once here and shared by every entry added
						// below.
						switch(_type)
						{
							case 0:
								nm = _Resource.GetString ("IDS_CHT_X", _cultureInfo);
								break;
							case 1:
								nm = _Resource.GetString ("IDS_CHT_Y", _cultureInfo);
								break;
						}

						// Each entry gets the shared category, its localized name and description,
						// and its declared data type and visibility.
						for (int i = 0; i < _ProArray.Length; ++ i)
						{
							this.Add (new PropertySpec (nm, _Resource.GetString(_ProArray[i].name, _cultureInfo),
								_Resource.GetString(_ProArray[i].Description, _cultureInfo), 
								_ProArray[i].dataType, 
								_ProArray[i].visible));
						}
						
						// Entries are found by passing the same localized string that named them
						// when added; a result of -1 skips the step instead of failing.
						int idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_A", _cultureInfo));
						if (idx != -1)
						{
							this[idx].Converter = alignment;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_W", _cultureInfo));
						if(idx != -1)
						{
							this[idx].Converter = gridWidthChk;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_S", _cultureInfo));
						if (idx != -1)
						{
							this[idx].Converter = majorGridStyle;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_W", _cultureInfo));
						if(idx != -1)
						{
							this[idx].Converter = gridWidthChk;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_S", _cultureInfo));
						if(idx != -1)
						{
							this[idx].Converter = minorGridStyle;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MAJOR", _cultureInfo));
						if(idx != -1)
						{
							this[idx].Converter = majorTick;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MINOR", _cultureInfo));
						if (idx != -1)
						{
							this[idx].Converter = minorTick;
						}

						idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_ADVANCED", _cultureInfo));
						if(idx != -1)
						{
							// The advanced entry takes the nested attribute object as its value
							// rather than a converter, so the grid edits it as a sub-object.
							this[idx].Value = advStyle;
						}
					}

					
				}		
			}
			catch(Exception ex)
			{
				// Any failure is reported with the method name prefixed, and the table keeps
				// whatever entries were added before the error.
				MessageBox.Show("ChartAxisAttr.ChartAxisAttr"+ex.Message);
			}
		}
		/// <summary>
		/// An empty string leaves blank text on the row that a property grid shows for this object.
		/// </summary>
		public override string ToString()
		{
			return "";
		}

		/// <summary>
		/// Re-reads the current UI culture and renames each entry in place by position. Each
		/// converter and the advanced attribute then reload their own localized items.
		/// </summary>
		public void ChangeLanguage()
		{
			try
			{
				_cultureInfo = CultureInfo.CurrentUICulture;				
				String nm = "";
				switch(_type)
				{
					case 0:
						nm = _Resource.GetString ("IDS_CHT_X", _cultureInfo);
						break;
					case 1:
						nm = _Resource.GetString ("IDS_CHT_Y", _cultureInfo);
						break;
				}

				// Pairs entry i with _ProArray row i, relying on the constructor's insertion
				// order.
				for (int i = 0; i < this.Count; ++ i)
				{
					ChangeLanguage (i, nm, _Resource.GetString(_ProArray[i].name, _cultureInfo),
						_Resource.GetString(_ProArray[i].Description, _cultureInfo));
				}

				alignment.ChangeItems ();
				majorGridStyle.ChangeItems ();
				minorGridStyle.ChangeItems ();
				majorTick.ChangeItems ();
				minorTick.ChangeItems ();
				advStyle.ChangeLanguage ();
			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartAxisAttr.ChangeLanguage"+ex.Message);
			}
		}

		/// <summary>
		/// Copies every field of the given ChartAxis into the matching entry, then into the
		/// advanced attribute, and records the value as the fallback for GetData.
		/// </summary>
		public void SetData(ChartAxis value)
		{
			try
			{
				int idx = -1;
				int []rgb = new int[3];
				Color c = Color.White;

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.titleText;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_F", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.titleFont;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_C", _cultureInfo));
				if (idx != -1)
				{
					// Known colors are stored as they are. Any other color is rebuilt from the
					// three components that Report.ColorNameToRGB writes for its name; the
					// three-argument FromArgb gives it alpha 255.
					if (value.titleColor.IsKnownColor)
						this[idx].Value = value.titleColor;
					else
					{
						Report.ColorNameToRGB(value.titleColor.Name, rgb);
						c = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
						this[idx].Value = c;
					}
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_A", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.titleAlign;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_SHOW_LAB", _cultureInfo));
				if(idx != -1)
				{
					this[idx].Value = value.showLabel;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_I", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.majorGridInterval;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_S", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.majorGridStyle;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_W", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.majorGridWidth;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_C", _cultureInfo));
				if (idx != -1)
				{
					if (value.majorGridColor.IsKnownColor)
						this[idx].Value = value.majorGridColor;
					else
					{
						Report.ColorNameToRGB(value.majorGridColor.Name, rgb);
						c = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
						this[idx].Value = c;
					}
				}
				
				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_V", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.majorGridVisible;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_I", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.minorGridInterval;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_S", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.minorGridStyle;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_W", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.minorGridWidth;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_C", _cultureInfo));
				if (idx != -1)
				{
					if (value.minorGridColor.IsKnownColor)
						this[idx].Value = value.minorGridColor;
					else
					{
						Report.ColorNameToRGB(value.minorGridColor.Name, rgb);
						c = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
						this[idx].Value = c;
					}
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_V", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.minorGridVisible;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MAJOR", _cultureInfo));
				if(idx != -1)
				{
					this[idx].Value = value.majorTick;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MINOR", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.minorTick;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MAX", _cultureInfo));
				if (idx != -1)
				{
					this[idx].Value = value.maxMark;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MIN", _cultureInfo));
				if(idx != -1)
				{
					this[idx].Value = value.minMark;
				}

				// The advanced style is copied by the nested attribute object, not by entries of
				// this table.
				advStyle.SetData(value.advancedStyle);

				// Remembered only after every entry was set; if a step throws, the previous value
				// stays as the fallback.
				lastValue = value;
			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartAxisAttr.SetData"+ex.Message);
			}
		}

		/// <summary>
		/// true locks both mark entries and resets them to 0; false unlocks them and keeps their
		/// current values.
		/// </summary>
		public void SetMaxMinTickState(bool state)
		{
			int idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MAX", _cultureInfo));
			if (idx != -1)
			{
				this[idx].ReadOnly = state;
				if(state)
				{
					this[idx].Value = 0;
				}
			}

			idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MIN", _cultureInfo));
			if (idx != -1)
			{
				this[idx].ReadOnly = state;
				if(state)
				{
					this[idx].Value = 0;
				}
			}
		}

		/// <summary>
		/// Builds a fresh ChartAxis from the current entries. A null entry gets a fixed default:
		/// empty title, Control.DefaultFont, black, alignment 1, line style 2, zero for intervals,
		/// ticks and marks, false for flags. The casts unbox directly, so an entry holding another
		/// type throws and the message is shown.
		/// </summary>
		public ChartAxis GetData()
		{
			ChartAxis attr = new ChartAxis();
			Color c = Color.White;
			try
			{
				string s = "";
				int idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE", _cultureInfo));
				if (idx != -1)
				{
					attr.titleText = (this[idx].Value == null) ? "" : (string)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_F", _cultureInfo));
				if (idx != -1)
				{
					attr.titleFont = (this[idx].Value == null) ? Control.DefaultFont : (Font)(this[idx].Value);
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_C", _cultureInfo));
				if (idx != -1)
				{
					c = (this[idx].Value == null) ? Color.Black : (Color)(this[idx].Value);
					if (c.IsKnownColor)
					{
						attr.titleColor = c;
					}
					else
					{
						// A color that is not a known color is turned into a name by
						// Report.RGBToColorName and stored through Color.FromName, the reverse of
						// the name to RGB step in SetData.
						attr.titleColor = Color.FromName(Report.RGBToColorName(c));
					}
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TITLE_A", _cultureInfo));
				if (idx != -1)
				{
					attr.titleAlign = (this[idx].Value == null) ? 1 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_SHOW_LAB", _cultureInfo));
				if (idx != -1)
				{
					attr.showLabel = (this[idx].Value == null) ? false : (bool)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_I", _cultureInfo));
				if (idx != -1)
				{
					attr.majorGridInterval = (this[idx].Value == null) ? 0 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_S", _cultureInfo));
				if (idx != -1)
				{
					attr.majorGridStyle = (this[idx].Value == null) ? 2 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_W", _cultureInfo));
				if (idx != -1)
				{
					// Width is kept as a string entry. Convert.ToString and float.Parse both use
					// the current culture, so a value such as "1,5" round-trips under a
					// comma-decimal culture. An empty entry keeps the ChartAxis default.
					s = Convert.ToString(this[idx].Value);
					if (s.Trim() != "")
						attr.majorGridWidth = float.Parse(s);
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_C", _cultureInfo));
				if (idx != -1)
				{
					c = (this[idx].Value == null) ? Color.Black : (Color)(this[idx].Value);
					if (c.IsKnownColor)
					{
						attr.majorGridColor = c;
					}
					else
					{
						attr.majorGridColor = Color.FromName(Report.RGBToColorName(c));
					}
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MAJOR_V", _cultureInfo));
				if (idx != -1)
				{
					attr.majorGridVisible = (this[idx].Value == null) ? false : (bool)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_I", _cultureInfo));
				if (idx != -1)
				{
					attr.minorGridInterval = (this[idx].Value == null) ? 0 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_S", _cultureInfo));
				if (idx != -1)
				{
					attr.minorGridStyle = (this[idx].Value == null) ? 2 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_W", _cultureInfo));
				if (idx != -1)
				{
					// The same string round trip as the major width; a blank entry keeps the
					// ChartAxis default.
					s = Convert.ToString(this[idx].Value);
					if (s.Trim() != "")
						attr.minorGridWidth = float.Parse(s);
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_C", _cultureInfo));
				if (idx != -1)
				{
					c = (this[idx].Value == null) ? Color.Black : (Color)(this[idx].Value);
					if (c.IsKnownColor)
					{
						attr.minorGridColor = c;
					}
					else
					{
						attr.minorGridColor = Color.FromName(Report.RGBToColorName(c));
					}
				}
				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MINOR_V", _cultureInfo));
				if (idx != -1)
				{
					attr.minorGridVisible = (this[idx].Value == null) ? false : (bool)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MAJOR", _cultureInfo));
				if (idx != -1)
				{
					attr.majorTick = (this[idx].Value == null) ? 0 : (int)this[idx].Value;
				}

				idx = IndexOf(_Resource.GetString("IDS_CHT_AXIS_TICK_MINOR", _cultureInfo));
				if (idx != -1)
				{
					attr.minorTick = (this[idx].Value == null) ? 0 : (int)this[idx].Value;
				}

				// These indexes have their own variables because the range check below writes back
				// to these two entries.
				int idx_max = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MAX", _cultureInfo));
				if (idx_max != -1)
				{
					attr.maxMark = (this[idx_max].Value == null) ? 0 : (int)this[idx_max].Value;
				}

				int idx_min = IndexOf(_Resource.GetString("IDS_CHT_AXIS_MARK_MIN", _cultureInfo));
				if (idx_min != -1)
				{
					attr.minMark = (this[idx_min].Value == null) ? 0 : (int)this[idx_min].Value;
				}

				attr.advancedStyle = advStyle.GetData();
				// Example: lastValue holds max 10 and min 0, and the user enters min 8 and max 5.
				// Both 10 and 0 go back into the table and the result, a message is shown and
				// FmReportProperties.haveError is raised. Equal values pass.
				if(attr.minMark > attr.maxMark)
				{
					this[idx_max].Value = lastValue.maxMark;
					this[idx_min].Value = lastValue.minMark;
					attr.maxMark = lastValue.maxMark;
					attr.minMark = lastValue.minMark;
					
					System.Windows.Forms.MessageBox.Show("MinTick must not larger than MaxTick!");
					FmReportProperties.haveError = true;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartAxisAttr.GetData"+ex.Message);
			}
			// Also returned after a caught exception, holding whatever fields were set before it.
			return attr;
		}
	}
	#endregion ChartAxisAttr
}
