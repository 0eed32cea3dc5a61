/*
 * Lets the user pick and order the columns of a report section and edit each column's style in a
 * property grid. On load, the section type chooses table or chart setup. Each setup builds one
 * attribute wrapper per entry in the parent's columnList into DataItems, with one name at the same
 * index in the checked list. Entries already saved in tableValues or chartValues are checked and
 * their settings loaded. DataItems and the list rows must stay index-aligned, and the up and down
 * buttons swap both together. On OK the checked rows are written back to the section, the table's
 * columnList is refilled in list order, and a parameter-changed message is sent to the owning
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportManager
{
	/// <summary>
	/// Summary description for FmEditColumns.
	/// </summary>
	internal partial class FmEditColumns : Form
	{
		/// <summary>
		/// The section being edited; it and _type must be set before the form loads, because Load
		/// reads its _parent, columnList and value lists.
		/// </summary>
		public ReportAttr parentWnd;
		public SectionType _type;
		public FmReportProperties fmParentWnd;
		/// <summary>
		/// Holds one TableColumnsAttr or ChartValueAttr per list row, at the same index as
		/// checkedListBox_col.Items; the grid shows the entry at the selected index.
		/// </summary>
		public ArrayList DataItems = new ArrayList();

		private List<string> itemSelect = new List<string>();


		public FmEditColumns()
		{
			//
			// Required for Windows Forms designer support
			//
			InitializeComponent();

			// Categorized sorting replaces the NoSort set in InitializeComponent.
			this.propertyGrid_col.PropertySort = PropertySort.Categorized;
			this.propertyGrid_col.ExpandAllGridItems();

			this.AcceptButton = this.button_ok;
			this.CancelButton = this.button_cancel;
			this.CenterToParent();

			// The grid stays empty until Load selects the first entry.
			this.propertyGrid_col.SelectedObject = null;
		}

		private void FmEditColumns_Load(object sender, EventArgs e)
		{
			// Taken from the section so that the wrappers and the OK message can reach the report
			// properties window.
			fmParentWnd = parentWnd._parent;

			// Table sections keep the move buttons, and chart sections hide them, so reordering is
			// offered only for tables.
			switch(this._type)
			{
				case SectionType.Table:
					this.button_up.Enabled = true;
					this.button_down.Enabled = true;
					this.InitTableProperty();
					break;
				case SectionType.Chart:
					this.InitChartProperty();
					this.button_up.Hide();
					this.button_down.Hide();
					break;
				default: 
					break;
			}
		}

		private void InitTableProperty()
		{
			// With no columns the list stays empty and nothing is selected.
			if(this.parentWnd.columnList.Count < 1)
			{
				return;
			}

			string strField = "";

			// Keys may be plain strings or ColumnAttr objects; either way the shown name becomes
			// the header text.
			foreach(object o in this.parentWnd.columnList.Keys)
			{
				strField = "";

				if(o is string)
				{
					strField = (string)o;
				}
				else
				{
					ColumnAttr ca = (ColumnAttr)o;
					strField = ca.name;
				}

				TableColumnStyle tcs = new TableColumnStyle();
				// The dictionary value is the column ID.
				tcs.ID = this.parentWnd.columnList[o];

				// add date tabel column
				if(tcs.ID == 0)
				{
					tcs.dateFormat = 0;
					tcs.timeFormat = 0;
					tcs.width = 100;
				}

				tcs.headerText = strField;

				TableColumnsAttr tca = new TableColumnsAttr(this.fmParentWnd);
				tca.SetData(tcs);
				tca.ChangeLanguage();

				this.DataItems.Add(tca);
				this.checkedListBox_col.Items.Add(strField);
   			}

			// Saved styles are matched to rows by header text. The first row with an equal name is
			// checked, and its wrapper is reloaded with the saved style, so saved settings replace
			// the defaults set above.
			for(int i = 0; i < this.parentWnd.tableValues.Count; i++)
			{
				TableColumnStyle tcs = new TableColumnStyle();
				tcs = (TableColumnStyle)this.parentWnd.tableValues[i];

				for(int j = 0; j < this.checkedListBox_col.Items.Count; j++)
				{
					string itemValue = (string)this.checkedListBox_col.Items[j];

					if(tcs.headerText.Equals(itemValue))
					{
						this.checkedListBox_col.SetItemChecked(j, true);

						TableColumnsAttr tca = (TableColumnsAttr)this.DataItems[j];
						tca.SetData(tcs);
						tca.ChangeLanguage();

						break;
					}
				}
			}
			// Row 0 is selected and shown, and up is disabled because the first row cannot move
			// higher.
			if(this.DataItems.Count > 0)
			{
				this.checkedListBox_col.SelectedIndex = 0;	
				this.propertyGrid_col.SelectedObject = (TableColumnsAttr)this.DataItems[0];
				this.button_up.Enabled = false;
			}
		}

		/// <summary>
		/// Unlike the table path, every columnList key is cast to ColumnAttr here.
		/// </summary>
		private void InitChartProperty()
		{
			string strField = "";

			foreach(object o in this.parentWnd.columnList.Keys)
			{
				ColumnAttr ca = (ColumnAttr)o;
				strField = ca.name;

				// Columns named as either axis, or equal to the section's x-axis item, are left
				// out, so list indices count only the remaining columns.
				if(!strField.Equals(Report.xAxis)
					&& !strField.Equals(Report.yAxis)
					&& !strField.Equals(this.parentWnd.xAxisItem))
				{
					this.checkedListBox_col.Items.Add(strField);

					ChartValue chartValue = new ChartValue();
					chartValue.dataItem = strField;
					chartValue.ID = this.parentWnd.columnList[o];

					ChartValueAttr chartValueAttr = new ChartValueAttr(this.fmParentWnd);
					chartValueAttr.SetData(chartValue);
					chartValueAttr.ChangeLanguage();

					this.DataItems.Add(chartValueAttr);
				}
			}

			// Same match-by-name step as the table path, keyed on dataItem.
			for(int i = 0; i < this.parentWnd.chartValues.Count; i++)
			{
				ChartValue chartValue = new ChartValue();
				chartValue = (ChartValue)this.parentWnd.chartValues[i];

				for(int j = 0; j < this.checkedListBox_col.Items.Count; j++)
				{
					string itemValue = (string)this.checkedListBox_col.Items[j];

					if(chartValue.dataItem.Equals(itemValue))
					{
						this.checkedListBox_col.SetItemChecked(j, true);

						ChartValueAttr chartValueAttr = (ChartValueAttr)this.DataItems[j];
						chartValueAttr.SetData(chartValue);
						chartValueAttr.ChangeLanguage();

						break;
					}
				}
			}
			if(this.DataItems.Count > 0)
			{
				this.checkedListBox_col.SelectedIndex = 0;
				this.propertyGrid_col.SelectedObject = (ChartValueAttr)this.DataItems[0];
			}
		}


		private void button_ok_Click(object sender, EventArgs e)
		{
			switch(this._type)
			{
				case SectionType.Table:
					// tableValues is rebuilt from scratch, so unchecked rows are dropped.
					this.parentWnd.tableValues.Clear();

					for(int i = 0; i < this.DataItems.Count; i++)
					{
						TableColumnsAttr tca = (TableColumnsAttr)this.DataItems[i];
						TableColumnStyle tcs = tca.GetData();

						// The ID is refreshed from columnList by matching the header text to a
						// column name, so each saved style carries the current ID.
						foreach(object o in this.parentWnd.columnList.Keys)
						{
							string strField = "";

							if(o is string)
							{
								strField = (string)o;
							}
							else
							{
								ColumnAttr ca = (ColumnAttr)o;
								strField = ca.name;
							}

							if(strField.Equals(tcs.headerText))
							{
								tcs.ID = this.parentWnd.columnList[o];
								break;
							}
						}


						string itemValue = (string)this.checkedListBox_col.Items[i];

						// A row is kept only when it is checked and its list text matches the
						// wrapper's header; kept rows follow list order.
						if(tcs.headerText.Equals(itemValue) && this.checkedListBox_col.GetItemChecked(i) == true)
						{
							this.parentWnd.tableValues.Add(tcs);							
						}
					}


					// sort colum

					Dictionary<object, int> columnIds = new Dictionary<object, int>();
					// For each row in list order, the columnList key with that name is copied with
					// its ID. Example: rows B then A turn columnList entries A:1, B:2 into
					// additions B:2 then A:1. A repeated string name would make Add throw.
					for(int i = 0; i < this.checkedListBox_col.Items.Count; i++)
					{
						foreach(object o in this.parentWnd.columnList.Keys)
						{
							string strField = "";

							if(o is string)
							{
								strField = (string)o;

								if( strField.Equals(this.checkedListBox_col.Items[i]))
								{
									columnIds.Add(strField, this.parentWnd.columnList[o]);
									break;
								}								
							}
							else
							{
								ColumnAttr ca = (ColumnAttr)o;
								strField = ca.name;

								if( strField.Equals(this.checkedListBox_col.Items[i]))
								{
									columnIds.Add(ca, this.parentWnd.columnList[o]);
									break;
								}								
							}
						}
					}


					// columnList is cleared only after columnIds is complete, because the loop
					// above reads it.
					this.parentWnd.columnList.Clear();

					foreach(object o in columnIds.Keys)
					{
						this.parentWnd.columnList.Add(o, columnIds[o]);
					}


					break;
				case SectionType.Chart:
					// Mirrors the table path, but columnList is not reordered.
					this.parentWnd.chartValues.Clear();

					for(int i = 0; i < this.DataItems.Count; i++)
					{
						ChartValueAttr cva = (ChartValueAttr)this.DataItems[i];
						ChartValue cv = cva.GetData();

						foreach(object o in this.parentWnd.columnList.Keys)
						{
							string strField = "";

							ColumnAttr ca = (ColumnAttr)o;
							strField = ca.name;

							if(strField.Equals(cv.dataItem))
							{
								cv.ID = this.parentWnd.columnList[o];
								break;
							}
						}

						string itemValue = (string)this.checkedListBox_col.Items[i];

						if(cv.dataItem.Equals(itemValue) && this.checkedListBox_col.GetItemChecked(i) == true)
						{
							this.parentWnd.chartValues.Add(cv);							
						}
					}
					break; 
				default: 
					break;
			}

			// Sent for every section type, including the default case.
			PmReportManager.SendMessage(this.fmParentWnd.ParentForm.Handle, (int)PmReportManager.Msgs.MsgParamChanged, 0, 0);
		}

		private void checkedListBox_col_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of -1 (no selection) changes nothing.
			int _index = 0;
			switch(this._type)
			{
				case SectionType.Table:
					_index = checkedListBox_col.SelectedIndex;

					if(_index != -1)
					{
						// Example with 5 rows: index 0 disables up, index 4 disables down, and
						// indices 1 to 3 enable both. With one row, index 0 is also the last, so
						// both blocks run and up ends enabled.
						if(_index != 0 && _index != checkedListBox_col.Items.Count - 1)
						{
							this.button_up.Enabled = true;
							this.button_down.Enabled = true;
						}
						else
						{
							if(_index == 0)
							{
								this.button_up.Enabled = false;
								this.button_down.Enabled = true;
							}

							if(_index == checkedListBox_col.Items.Count - 1)
							{
								button_up.Enabled = true;
								this.button_down.Enabled = false;
							}
						}

						this.propertyGrid_col.SelectedObject = this.DataItems[_index];
					}
					break; 
				case SectionType.Chart:
					_index = checkedListBox_col.SelectedIndex;

					if(_index != -1)
					{
						this.propertyGrid_col.SelectedObject = this.DataItems[_index];
					}
					break; 
				default: 
					break;
			}
		}

		private void checkedListBox_col_ItemCheck(object sender, ItemCheckEventArgs e)
		{
		}


		private void propertyGrid_col_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
		}

        /// <summary>
        /// Moves the selected row up one place by swapping it with the row above in tableValues,
        /// DataItems and the list. The tableValues swap happens only when the index lies inside
        /// that list, which holds only the saved styles.
        /// </summary>
        private void button_up_Click(object sender, EventArgs e)
        {
            int inSelect = this.checkedListBox_col.SelectedIndex;
            if (inSelect > 0 && inSelect < this.checkedListBox_col.Items.Count)
            {
                if (inSelect - 1 > -1 && inSelect < this.parentWnd.tableValues.Count)
                {
                    TableColumnStyle tcs = (TableColumnStyle)this.parentWnd.tableValues[inSelect];
                    this.parentWnd.tableValues[inSelect] = this.parentWnd.tableValues[inSelect - 1];
                    this.parentWnd.tableValues[inSelect - 1] = tcs;
                }

                if (inSelect - 1 > -1 && inSelect < this.DataItems.Count)
                {
                    TableColumnsAttr tca = (TableColumnsAttr)this.DataItems[inSelect];
                    this.DataItems[inSelect] = this.DataItems[inSelect - 1];
                    this.DataItems[inSelect - 1] = tca;
                }

                // The text and checked state are saved first, because both are overwritten next.
                // Example: A (checked) then B (unchecked), with B selected, gives B unchecked at
                // 0, A checked at 1, and selection 0.
                string strItem = (string)this.checkedListBox_col.Items[inSelect];
                bool isChecked = this.checkedListBox_col.GetItemChecked(inSelect);


                this.checkedListBox_col.Items[inSelect] = this.checkedListBox_col.Items[inSelect - 1];
                this.checkedListBox_col.SetItemChecked(inSelect, this.checkedListBox_col.GetItemChecked(inSelect - 1));


                this.checkedListBox_col.Items[inSelect - 1] = strItem;
                this.checkedListBox_col.SetItemChecked(inSelect - 1, isChecked);
                if (inSelect > 0)
                {
                    this.checkedListBox_col.SelectedIndex = inSelect - 1;
                }
                else
                {
                    this.checkedListBox_col.SelectedIndex = 0;
                }
                this.checkedListBox_col.Refresh();
            }
        }
        /// <summary>
        /// Moves the selected row down one place; it does nothing for the last row or when no row
        /// is selected.
        /// </summary>
        private void button_down_Click(object sender, EventArgs e)
        {
            int inSelect = this.checkedListBox_col.SelectedIndex;
            if (inSelect != this.checkedListBox_col.Items.Count - 1 && inSelect > -1)
            {
                // Comparing with Count - 1 keeps inSelect + 1 inside each list.
                if (inSelect > -1 && inSelect < this.parentWnd.tableValues.Count - 1)
                {
                    TableColumnStyle tcs = (TableColumnStyle)this.parentWnd.tableValues[inSelect];
                    this.parentWnd.tableValues[inSelect] = this.parentWnd.tableValues[inSelect + 1];
                    this.parentWnd.tableValues[inSelect + 1] = tcs;
                }

                //DataItems
                if (inSelect > -1 && inSelect < this.DataItems.Count - 1)
                {
                    TableColumnsAttr tca = (TableColumnsAttr)this.DataItems[inSelect];
                    this.DataItems[inSelect] = this.DataItems[inSelect + 1];
                    this.DataItems[inSelect + 1] = tca;
                }

                string strItem = (string)this.checkedListBox_col.Items[inSelect];
                bool isChecked = this.checkedListBox_col.GetItemChecked(inSelect);

                this.checkedListBox_col.Items[inSelect] = this.checkedListBox_col.Items[inSelect + 1];
                this.checkedListBox_col.SetItemChecked(inSelect, this.checkedListBox_col.GetItemChecked(inSelect + 1));

                this.checkedListBox_col.Items[inSelect + 1] = strItem;
                this.checkedListBox_col.SetItemChecked(inSelect + 1, isChecked);

                if (inSelect < this.checkedListBox_col.Items.Count - 1)
                {
                    this.checkedListBox_col.SelectedIndex = inSelect + 1;
                }
                else
                {
                    this.checkedListBox_col.SelectedIndex = this.checkedListBox_col.Items.Count;
                }
                this.checkedListBox_col.Refresh();
            }
        }
	}
}
