/*
 * Builds a localized property table for one chart value series, with entries for the data item,
 * format, connect line, point marker and point value. The constructor loads resource strings by
 * the parent's type and sets three child attribute objects as the values of the last three
 * entries, each edited through UIConverter. SetData copies a ChartValue into the entries and
 * children, and GetData builds a new ChartValue back from them. Entries are found by their
 * localized names, so ChangeLanguage must run after the UI culture changes and before SetData or
 * GetData look them up. Errors in the constructor, ChangeLanguage, SetData and GetData are shown
 * in a message box rather than thrown.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Text;
using System.Globalization;
using WeifenLuo.WinFormsUI;

namespace ReportManager
{
	// 차트관련 속성 - 2004.10
	internal class ChartValueAttr : PropertyTable 
	{
		/// <summary>
		/// Resource lookup tied to the parent's type; it stays null when the constructor gets a
		/// null parent.
		/// </summary>
		private System.Resources.ResourceManager _Resource;
		private System.Globalization.CultureInfo _cultureInfo;

		ChartConnectLineAttr	connectedLine = null;
		ChartPointMarkerAttr	pointMarker = null;
		ChartPointValueAttr		pointValue = null;
		
		/// <summary>
		/// Order matters: ChangeLanguage pairs entry i of the table with element i here, so entries
		/// must be added in this order.
		/// </summary>
		RptProp[] _ProArray = new RptProp[] {
												new RptProp { name = "IDS_CHT_VALUE_ITEM", Description = "IDS_CHT_VALUE_ITEM_DSC", dataType = typeof(string), visible = true },
												new RptProp { name = "IDS_CHT_VALUE_FORMAT", Description = "IDS_CHT_VALUE_FORMAT_DSC", dataType = typeof(string), visible = true },
												new RptProp { name = "IDS_CHT_CL_STYLE", Description = "IDS_CHT_CL_STYLE_DSC", dataType = typeof(Int32), visible = true },
												new RptProp { name = "IDS_CHT_VALUE_PM", Description = "IDS_CHT_VALUE_PM_DSC", dataType = typeof(Int32), visible = true },
												new RptProp { name = "IDS_CHT_VALUE_PV", Description = "IDS_CHT_VALUE_PV_DSC", dataType = typeof(Int32), visible = true }
											};

		public ChartValueAttr(object parent)
		{
			try
			{
				// With a null parent no entries or children are created; later calls then fail
				// inside their try blocks and only show a message.
				if(parent != null)
				{
					_Resource = new ResourceManager(parent.GetType());
					_cultureInfo = CultureInfo.CurrentUICulture;

					connectedLine = new ChartConnectLineAttr(parent, 3);
					pointMarker	  = new ChartPointMarkerAttr(parent);
					pointValue	  = new ChartPointValueAttr(parent);

					string strCategory="";
					strCategory = _Resource.GetString("IDS_CHT_VALUE", _cultureInfo);
					for(int i = 0 ; i < _ProArray.Length ; i ++)
					{
						this.Add(new PropertySpec(strCategory, _Resource.GetString(_ProArray[i].name, _cultureInfo), _Resource.GetString(_ProArray[i].Description, _cultureInfo), _ProArray[i].dataType, _ProArray[i].visible));
					}

					// The data item entry is read-only in the grid; SetData fills it from the
					// ChartValue.
					int ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_ITEM", _cultureInfo));
					if (ind != -1)
					{
						this[ind].ReadOnly = true;
					}

					ind = this.IndexOf(_Resource.GetString("IDS_CHT_CL_STYLE", _cultureInfo));
					if (ind != -1)
					{
						this[ind].Value = connectedLine;
						this[ind].Editor = new EditorAttribute( typeof(UIConverter), typeof(System.Drawing.Design.UITypeEditor) );
					}

					ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_PM", _cultureInfo));
					if (ind != -1)
					{
						this[ind].Value = pointMarker;
						this[ind].Editor = new EditorAttribute( typeof(UIConverter), typeof(System.Drawing.Design.UITypeEditor) );
					}

					ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_PV", _cultureInfo));
					if (ind != -1)
					{
						this[ind].Value = pointValue;
						this[ind].Editor = new EditorAttribute( typeof(UIConverter), typeof(System.Drawing.Design.UITypeEditor) );
					}

				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartValueAttr.ChartValueAttr" + ex.Message);
			}
		}
		
		
		/// <summary>
		/// Returns empty text, so this object has no display text of its own.
		/// </summary>
		public override string ToString()
		{
			return "";
		}

		public void ChangeLanguage()
		{
			try
			{
				_cultureInfo = CultureInfo.CurrentUICulture;
				
				string strCategory="";
				strCategory = _Resource.GetString("IDS_CHT_VALUE", _cultureInfo);
				// Assumes one entry per _ProArray element in the same order, as the constructor
				// adds them.
				for(int i = 0 ; i < this.Count ; i ++)
				{
					ChangeLanguage(i, strCategory, _Resource.GetString(_ProArray[i].name, _cultureInfo), _Resource.GetString(_ProArray[i].Description, _cultureInfo));
				}

				connectedLine.ChangeLanguage();
				pointMarker.ChangeLanguage();
				pointValue.ChangeLanguage();

			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartValueAttr.ChangeLanguage" + ex.Message);
			}
		}

		public void SetData(ChartValue value)
		{
			try
			{
				int ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_ITEM", _cultureInfo));
				if (ind != -1)
				{
					this[ind].Value = value.dataItem;
				}

				ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_FORMAT", _cultureInfo));
				if (ind != -1)
				{
					this[ind].Value = value.format;
				}

				// The connect line child gets only the nested connectedLine object, while the
				// marker and value children read the whole ChartValue.
				connectedLine.SetData(value.connectedLine);
				pointMarker.SetData(value);
				pointValue.SetData(value);
			}
			catch(Exception ex)
			{
				MessageBox.Show("ChartValueAttr.SetData" + ex.Message);
			}
		}

		public ChartValue GetData()
		{
			ChartValue value = new ChartValue();
			
			try
			{
				int ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_ITEM", _cultureInfo));
				if (ind != -1)
				{
					// A null value becomes an empty string, so dataItem is never null when the
					// entry exists.
					value.dataItem = this[ind].Value == null ? "" : (string)this[ind].Value;
				}

				ind = this.IndexOf(_Resource.GetString("IDS_CHT_VALUE_FORMAT", _cultureInfo));
				if (ind != -1)
				{
					value.format = this[ind].Value == null ? "" : (string)this[ind].Value;
				}

				value.connectedLine = connectedLine.GetData();

				// The children return whole ChartValue objects; only their marker and value fields
				// are copied, and the rest of each temporary is dropped.
				ChartValue tempValue = pointMarker.GetData();
				value.pointMarkerVisibel= tempValue.pointMarkerVisibel;
				value.pointMarkerSize	= tempValue.pointMarkerSize;
				value.pointMarkerType	= tempValue.pointMarkerType;

				tempValue = pointValue.GetData();
				value.pointValueAngle = tempValue.pointValueAngle;
				value.pointValueColor = tempValue.pointValueColor;
				value.pointValueFont  = tempValue.pointValueFont;
				value.pointValueLocation = tempValue.pointValueLocation;
				value.pointValueVisible = tempValue.pointValueVisible;

			}
			catch(Exception ex)
			{
				// On failure the partly filled value is still returned, with fields not yet
				// reached left at their defaults.
				MessageBox.Show("ChartValueAttr.GetData" + ex.Message);
			}

			return value;
		}

	}
}
