/*
 * Builds an editable property sheet for three on/off axis style flags and copies them to and from
 * a ChartAxisAdvStyle. The constructor adds one localized row per _ProArray entry, and SetData and
 * GetData later find each row by its display name in the cached culture. ChangeLanguage renames
 * the rows so those lookups keep matching after a UI language switch. With a null parent no rows
 * are added and _Resource stays null, so later calls fail and end in the message box. Any
 * exception is shown in a message box and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Resources;
using System.Globalization;



namespace ReportManager
{
	/// <summary>
	/// Summary description for ChartAdvStyleAttr.
	/// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Category]
	internal class ChartAdvStyleAttr : PropertyTable
	{
		private ResourceManager _Resource;
		private CultureInfo _cultureInfo;

        /// <summary>
        /// Row order comes from this array: ChangeLanguage renames row i from entry i, so the rows
        /// must keep this order.
        /// </summary>
        private RptProp []_ProArray =
            {
                new RptProp("IDS_CHT_ADV_1",		"IDS_CHT_ADV_1_DSC",			typeof(bool),                  true),
                new RptProp("IDS_CHT_ADV_2",		"IDS_CHT_ADV_2_DSC",			typeof(bool),               true),
                new RptProp("IDS_CHT_ADV_3",		"IDS_CHT_ADV_3_DSC",			typeof(bool),				  true),

            };
		#region Function
		public ChartAdvStyleAttr(object parent)
		{
			try
			{
				if(parent != null)
				{                
					_Resource = new ResourceManager(parent.GetType());
					// Cached so that later lookups use the same culture as the names the rows were
					// created with.
					_cultureInfo = CultureInfo.CurrentUICulture;
					if(_Resource != null)
					{
						int count;
						string strCate = "";
						strCate = _Resource.GetString("IDS_CHT_ADV_STYLE", _cultureInfo);
						for(count = 0 ; count < _ProArray.Length ; count ++)
						{
							Add( new PropertySpec(
								strCate       ,
								_Resource.GetString(_ProArray[count].name, _cultureInfo),
								_Resource.GetString(_ProArray[count].Description, _cultureInfo),
								_ProArray[count].dataType,
								_ProArray[count].visible ) );
						}
					}
					

				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAdvStyleAttr.ChartAdvStyleAttr:" + ex.Message);
			}

		}
		/// <summary>
		/// An empty string leaves the collapsed entry in an expandable property grid without
		/// summary text.
		/// </summary>
		public override string ToString()
		{
			return "";
		}
	    
		/// <summary>
		/// The current UI culture is read again, and each row's name and description are replaced
		/// in place, keeping the values the rows already hold.
		/// </summary>
		public void ChangeLanguage()
		{
			try
			{
				_cultureInfo = CultureInfo.CurrentUICulture;
				string strCate = _Resource.GetString("IDS_CHT_ADV_STYLE", _cultureInfo);
				
				int count ;
				for( count = 0; count < Count; count ++)
				{
					ChangeLanguage(count, strCate, 
						_Resource.GetString(_ProArray[count].name, _cultureInfo),
						_Resource.GetString(_ProArray[count].Description, _cultureInfo));
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAdvStyleAttr.ChangeLanguage:" + ex.Message);
			}
		}
		#endregion

		#region
		/// <summary>
		/// Each flag is copied only if a row with its current localized name exists; a missing row
		/// is skipped silently.
		/// </summary>
		public void SetData(ChartAxisAdvStyle value)
		{
			try
			{
				int x = -1;
				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_1", _cultureInfo));
				if(x != -1)
					this[x].Value = value.margin;
				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_2", _cultureInfo));
				if(x != -1)
					this[x].Value = value.reverse;
				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_3", _cultureInfo));
				if(x != -1)
					this[x].Value = value.interlaced;
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAdvStyleAttr.SetData:" + ex.Message);
			}
		}
		/// <summary>
		/// Flags whose row is missing keep the defaults of a new ChartAxisAdvStyle. If a cast or
		/// lookup throws, the flags filled so far are returned.
		/// </summary>
		public ChartAxisAdvStyle GetData()
		{
			ChartAxisAdvStyle PropTbl = new ChartAxisAdvStyle();
			try
			{
				int x = -1;

				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_1", _cultureInfo));
				if(x != -1)
				{
					PropTbl.margin = (bool)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_2", _cultureInfo));
				if(x != -1)
				{
					PropTbl.reverse = (bool)this[x].Value;
				}
				x = IndexOf(_Resource.GetString("IDS_CHT_ADV_3", _cultureInfo));
				if(x != -1)
				{
					PropTbl.interlaced = (bool)this[x].Value;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show("ChartAdvStyleAttr.GetData:" + ex.Message);
			}
			return PropTbl;
		}
		#endregion
	}
}
