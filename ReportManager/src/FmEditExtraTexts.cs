/*
 * Provides a modal dialog for editing the extra text entries of one report section: header, title,
 * tail or footer. On load it copies that section's TextStyle list from parentWnd into TextAttr
 * wrappers. The wrappers appear as a checked list of captions beside a property grid that edits
 * the selected one. Add, delete and move operations change the list box items and DataItems
 * together, and numeric IDs come from a free list of gaps plus a running maximum. Pressing OK
 * writes the entries back into the parent's list in their displayed order and sends a refresh
 * message to the owning form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using ReportManager;
using ReportManager.Properties;

namespace ReportManager {
    /// <summary>
    /// Callers must set parentWnd before the form loads, because the Load handler reads the section
    /// lists and the owning properties form from it.
    /// </summary>
    internal class FmEditExtraTexts : Form {
        private IContainer components;
        private Button _btndown;
        private Button _btnup;
        private PropertyGrid propertyGrid_items;
        private Button _btncancel;
        private Button _btnok;
        /// <summary>
        /// Each entry shows a caption, and its index matches the TextAttr at the same index in
        /// DataItems.
        /// </summary>
        private CheckedListBox _clbItems;
        private Button _btnAdd;
        private Button _btnDel;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; ApplyResources supplies the localized text, sizes and positions
        /// from the form's resource file, and the handlers wired here drive all editing.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FmEditExtraTexts));
            this._btndown = new Button();
            this._btnup = new Button();
            this.propertyGrid_items = new PropertyGrid();
            this._btncancel = new Button();
            this._btnok = new Button();
            this._clbItems = new CheckedListBox();
            this._btnAdd = new Button();
            this._btnDel = new Button();
            this.SuspendLayout();
            this._btndown.BackgroundImage = Resources.down;
            resources.ApplyResources(this._btndown, "_btndown");
            this._btndown.Name = "_btndown";
            this._btndown.UseVisualStyleBackColor = true;
            this._btndown.Click += new EventHandler(this._btndown_Click);
            resources.ApplyResources(this._btnup, "_btnup");
            this._btnup.BackgroundImage = Resources.up;
            this._btnup.Name = "_btnup";
            this._btnup.UseVisualStyleBackColor = true;
            this._btnup.Click += new EventHandler(this._btnup_Click);
            resources.ApplyResources(this.propertyGrid_items, "propertyGrid_items");
            this.propertyGrid_items.Name = "propertyGrid_items";
            this.propertyGrid_items.PropertySort = PropertySort.NoSort;
            this.propertyGrid_items.ToolbarVisible = false;
            this.propertyGrid_items.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_items_PropertyValueChanged);
            this._btncancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this._btncancel, "_btncancel");
            this._btncancel.Name = "_btncancel";
            this._btncancel.UseVisualStyleBackColor = true;
            this._btncancel.Click += new EventHandler(this._btncancel_Click);
            this._btnok.AccessibleRole = AccessibleRole.TitleBar;
            this._btnok.AllowDrop = true;
            this._btnok.DialogResult = DialogResult.OK;
            resources.ApplyResources(this._btnok, "_btnok");
            this._btnok.Name = "_btnok";
            this._btnok.UseVisualStyleBackColor = true;
            this._btnok.Click += new EventHandler(this._btnok_Click);
            this._clbItems.FormattingEnabled = true;
            resources.ApplyResources(this._clbItems, "_clbItems");
            this._clbItems.Name = "_clbItems";
            this._clbItems.SelectedIndexChanged += new EventHandler(this._clbItems_SelectedIndexChanged);
            this._btnAdd.Image = Resources.btn_addItem;
            resources.ApplyResources(this._btnAdd, "_btnAdd");
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new EventHandler(this._btnAdd_Click);
            this._btnDel.Image = Resources.btn_delItem;
            resources.ApplyResources(this._btnDel, "_btnDel");
            this._btnDel.Name = "_btnDel";
            this._btnDel.UseVisualStyleBackColor = true;
            this._btnDel.Click += new EventHandler(this._btnDel_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._btnDel);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._clbItems);
            this.Controls.Add(this._btndown);
            this.Controls.Add(this._btnup);
            this.Controls.Add(this.propertyGrid_items);
            this.Controls.Add(this._btncancel);
            this.Controls.Add(this._btnok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmEditExtraTexts";
            this.Load += new EventHandler(this.FmEditExtraTexts_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Kept parallel to _clbItems.Items: every add, delete and swap below updates both at the
        /// same index, because list box selection indexes are used directly into this list.
        /// </summary>
        public ArrayList DataItems = new ArrayList();
        public ReportAttr parentWnd;
        public FmReportProperties fmParentWnd;
        /// <summary>
        /// IDs below maxID that are free for reuse; NewItemId sorts the list and takes the
        /// smallest.
        /// </summary>
        private List<int> unusedItemID = new List<int>();
        private ResourceManager _Resource;
        private CultureInfo _cultureInfo;
        private string _name = "";
        private SectionType _type;
        /// <summary>
        /// Highest ID issued so far; it stays zero when the section had no numbered entries, so the
        /// first new ID is 1.
        /// </summary>
        private int maxID;

        /// <summary>
        /// The delete and move buttons start disabled; the Load handler enables them once it knows
        /// how many entries exist.
        /// </summary>
        public FmEditExtraTexts(SectionType type) {
            this.InitializeComponent();
            this._cultureInfo = CultureInfo.CurrentUICulture;
            this._type = type;
            this._btnDel.Enabled = false;
            this._btnup.Enabled = false;
            this._btndown.Enabled = false;
        }

        /// <summary>
        /// Returns the next ID without reserving it: the smallest free-list entry if there is one,
        /// otherwise maxID + 1, or -1 once maxID reaches 65535. Callers must then remove the ID
        /// from the free list or bump maxID themselves, as InitTextBoxItems and _btnAdd_Click do.
        /// </summary>
        private int NewItemId() {
            int num = -1;
            if (this.unusedItemID.Count > 0) {
                this.unusedItemID.Sort();
                num = this.unusedItemID[0];
            }
            else {
                if (this.maxID >= (int)ushort.MaxValue)
                    return -1;
                num = this.maxID + 1;
            }
            return num;
        }

        /// <summary>
        /// Loads entries that already have an ID first, then rebuilds the free list from the gaps,
        /// and finally numbers the entries whose ID is -1 from that list.
        /// </summary>
        private void InitTextBoxItems(ArrayList items, SectionType type) {
            List<int> usedIds = new List<int>();
            List<TextStyle> unassignedItems = new List<TextStyle>();
            for (int i = 0; i < items.Count; ++i) {
                TextStyle textStyle = (TextStyle)items[i];
                if (textStyle.ID != -1) {
                    this._clbItems.Items.Add(this._name + textStyle.ID.ToString());
                    usedIds.Add(textStyle.ID);
                    TextAttr textAttr = new TextAttr(this.fmParentWnd, type);
                    textAttr.SetData(textStyle);
                    this.DataItems.Add(textAttr);
                }
                else
                    unassignedItems.Add(textStyle);
            }
            // Example: used IDs {3, 5, 7} give maxID 7 and a free list of 1, 2 (below the lowest)
            // plus 4, 6 (gaps). Unnumbered entries then receive 1, 2, 4, 6 and then 8.
            if (usedIds.Count > 0) {
                usedIds.Sort();
                int lowestId = usedIds[0];
                this.maxID = usedIds[usedIds.Count - 1];
                for (int index = 1; index < lowestId; ++index)
                    this.unusedItemID.Add(index);
                int nextId = lowestId + 1;
                // The free list never holds IDs above maxID; anything higher is issued by
                // incrementing maxID.
                for (int index = nextId; index < this.maxID; ++index) {
                    if (!usedIds.Contains(index))
                        this.unusedItemID.Add(index);
                }
            }
            for (int i = 0; i < unassignedItems.Count; i++) {
                int id = NewItemId();
                // Stops numbering once no ID is left, and any remaining unnumbered entries are not
                // added to the list.
                if (id == -1) {
                    break;
                }
                unassignedItems[i].ID = id;
                this._clbItems.Items.Add(this._name + id);
                TextAttr textAttr = new TextAttr(this.fmParentWnd, type);
                    textAttr.SetData(unassignedItems[i]);
                    this.DataItems.Add(textAttr);
                    // Consumes the ID just issued, which came either from the head of the sorted
                    // free list or from maxID + 1.
                    int freeHead = 0;
                if (this.unusedItemID.Count > 0)
                    freeHead = this.unusedItemID[0];
                if (id == freeHead && this.unusedItemID.Count > 0)
                    this.unusedItemID.RemoveAt(0);
                else if (id == 1 + this.maxID)
                    ++this.maxID;
            }
        }

        private void FmEditExtraTexts_Load(object sender, EventArgs e) {
            // fmParentWnd is taken from parentWnd here, so every TextAttr created afterwards
            // receives it.
            this.fmParentWnd = this.parentWnd._parent;
            this._Resource = new ResourceManager(this.fmParentWnd.GetType());
            this.CenterToParent();
            this.AcceptButton = this._btnok;
            this.CancelButton = this._btncancel;
            this._clbItems.Items.Clear();
            switch (this._type) {
                case SectionType.Header:
                    // The string literal is a backslash followed by t, so those two characters,
                    // not a tab, are stripped from the section label used as the caption prefix.
                    this._name = this._Resource.GetString("IDS_RPT_HEADER", this._cultureInfo).Replace("\\t", "");
                    this.InitTextBoxItems(this.parentWnd.headerMore, this._type);
                    break;
                case SectionType.Title:
                    this._name = this._Resource.GetString("IDS_RPT_TITLE", this._cultureInfo).Replace("\\t", "");
                    this.InitTextBoxItems(this.parentWnd.titleMore, this._type);
                    break;
                case SectionType.Tail:
                    this._name = this._Resource.GetString("IDS_RPT_TAIL", this._cultureInfo).Replace("\\t", "");
                    this.InitTextBoxItems(this.parentWnd.tailMore, this._type);
                    break;
                case SectionType.Footer:
                    this._name = this._Resource.GetString("IDS_RPT_FOOTER", this._cultureInfo).Replace("\\t", "");
                    this.InitTextBoxItems(this.parentWnd.footerMore, this._type);
                    break;
            }
            // Selects the first entry and shows it in the grid; moving down is enabled only when
            // there are at least two entries.
            if (this._clbItems.Items.Count > 0) {
                this._clbItems.SelectedIndex = 0;
                this.propertyGrid_items.SelectedObject = this.DataItems[0];
                this._btnDel.Enabled = true;
                if (this._clbItems.Items.Count > 1)
                    this._btndown.Enabled = true;
            }
        }

        private void _btnAdd_Click(object sender, EventArgs e) {
            // When no ID remains, the Add button stays disabled for the rest of the dialog's life.
            int newId = this.NewItemId();
            if (newId == -1) {
                this._btnAdd.Enabled = false;
            }
            else {
                string str = this._name + newId.ToString();
                this._clbItems.Items.Add(str);
                // A new entry's caption defaults to the same label shown in the list, for example
                // the prefix followed by 4.
                TextStyle obj = new TextStyle {
                    ID = newId,
                    caption = str
                };
                TextAttr textAttr = new TextAttr(this.fmParentWnd, this._type);
                textAttr.SetData(obj);
                this.propertyGrid_items.SelectedObject = textAttr;
                this.DataItems.Add(textAttr);
                // Setting SelectedIndex raises SelectedIndexChanged, which points the grid at the
                // same object and updates the move buttons.
                if (this._clbItems.Items.Count > 0)
                    this._clbItems.SelectedIndex = this.DataItems.Count - 1;
                int freeHead = 0;
                if (this.unusedItemID.Count > 0)
                    freeHead = this.unusedItemID[0];
                // Same consumption step as in InitTextBoxItems, which keeps the free list and
                // maxID consistent with the IDs issued.
                if (newId == freeHead && this.unusedItemID.Count > 0)
                    this.unusedItemID.RemoveAt(0);
                else if (newId == 1 + this.maxID)
                    ++this.maxID;
                this._btnDel.Enabled = true;
            }
        }

        private void _btnDel_Click(object sender, EventArgs e) {
            // Checked entries are deleted first; the selected entry is deleted only when nothing
            // is checked.
            bool noneChecked = true;
            for (int index = 0; index < this._clbItems.Items.Count; ++index) {
                if (this._clbItems.GetItemChecked(index)) {
                    this._clbItems.Items.Remove(this._clbItems.Items[index]);
                    TextAttr dataItem = (TextAttr)this.DataItems[index];
                    TextStyle textStyle = dataItem.GetData();
                    // Freed IDs return to the free list while maxID stays put, so they are reused
                    // before any higher ID is issued.
                    if (textStyle.ID != -1)
                        this.unusedItemID.Add(textStyle.ID);
                    this.DataItems.Remove(dataItem);
                    this._clbItems.Refresh();
                    // Removal shifts later items down one place, so stepping back makes the loop
                    // examine the item that moved into this slot.
                    --index;
                    noneChecked = false;
                }
            }
            if (noneChecked) {
                int selectedIndex = this._clbItems.SelectedIndex;
                if (selectedIndex > -1 && selectedIndex < this._clbItems.Items.Count) {
                    this._clbItems.Items.Remove(this._clbItems.Items[selectedIndex]);
                    TextAttr dataItem = (TextAttr)this.DataItems[selectedIndex];
                    TextStyle textStyle = dataItem.GetData();
                    if (textStyle.ID != -1)
                        this.unusedItemID.Add(textStyle.ID);
                    this.DataItems.Remove(dataItem);
                    this._clbItems.Refresh();
                }
            }
            // With nothing left, the grid is cleared and all edit buttons are disabled. Otherwise
            // selection returns to the first entry, which refreshes the grid through
            // SelectedIndexChanged.
            if (this._clbItems.Items.Count == 0) {
                this.propertyGrid_items.SelectedObject = null;
                this._btnDel.Enabled = false;
                this._btnup.Enabled = false;
                this._btndown.Enabled = false;
            }
            else
                this._clbItems.SelectedIndex = 0;
        }

        private void _btnup_Click(object sender, EventArgs e) {
            // Swaps the selected entry with the one above it in both DataItems and the list box,
            // carrying the checked state along with each caption.
            int selectedIndex = this._clbItems.SelectedIndex;
            if (selectedIndex != 0 && selectedIndex < this._clbItems.Items.Count) {
                if (selectedIndex - 1 > -1 && selectedIndex < this.DataItems.Count) {
                    TextAttr dataItem = (TextAttr)this.DataItems[selectedIndex];
                    this.DataItems[selectedIndex] = this.DataItems[selectedIndex - 1];
                    this.DataItems[selectedIndex - 1] = dataItem;
                }
                // The caption and its checked state are saved before the slot is overwritten, so
                // the two neighbours can be exchanged.
                string obj = (string)this._clbItems.Items[selectedIndex];
                bool itemChecked = this._clbItems.GetItemChecked(selectedIndex);
                this._clbItems.Items[selectedIndex] = this._clbItems.Items[selectedIndex - 1];
                this._clbItems.SetItemChecked(selectedIndex, this._clbItems.GetItemChecked(selectedIndex - 1));
                this._clbItems.Items[selectedIndex - 1] = obj;
                this._clbItems.SetItemChecked(selectedIndex - 1, itemChecked);
                // Moving the selection with the entry also refreshes the grid and the button
                // states.
                if (selectedIndex > 0)
                    this._clbItems.SelectedIndex = selectedIndex - 1;
                else
                    this._clbItems.SelectedIndex = 0;
                this._clbItems.Refresh();
            }
        }

        private void _btndown_Click(object sender, EventArgs e) {
            // Mirror of _btnup_Click: swaps with the entry below, as long as the selection is not
            // already last.
            int selectedIndex = this._clbItems.SelectedIndex;
            if (selectedIndex != this._clbItems.Items.Count - 1 && selectedIndex > -1) {
                if (selectedIndex > -1 && selectedIndex < this.DataItems.Count - 1) {
                    TextAttr dataItem = (TextAttr)this.DataItems[selectedIndex];
                    this.DataItems[selectedIndex] = this.DataItems[selectedIndex + 1];
                    this.DataItems[selectedIndex + 1] = dataItem;
                }
                string obj = (string)this._clbItems.Items[selectedIndex];
                bool itemChecked = this._clbItems.GetItemChecked(selectedIndex);
                this._clbItems.Items[selectedIndex] = this._clbItems.Items[selectedIndex + 1];
                this._clbItems.SetItemChecked(selectedIndex, this._clbItems.GetItemChecked(selectedIndex + 1));
                this._clbItems.Items[selectedIndex + 1] = obj;
                this._clbItems.SetItemChecked(selectedIndex + 1, itemChecked);
                if (selectedIndex < this._clbItems.Items.Count - 1)
                    this._clbItems.SelectedIndex = selectedIndex + 1;
                else
                    this._clbItems.SelectedIndex = this._clbItems.Items.Count;
                this._clbItems.Refresh();
            }
        }

        private void _btnok_Click(object sender, EventArgs e) {
            // Replaces the section's list in the parent wholesale, so both deletions and the
            // displayed order carry over; the stored objects come from each TextAttr's GetData.
            switch (this._type) {
                case SectionType.Header:
                    this.parentWnd.headerMore.Clear();
                    for (int index = 0; index < this.DataItems.Count; ++index) {
                        TextAttr dataItem = (TextAttr)this.DataItems[index];
                        this.parentWnd.headerMore.Add(dataItem.GetData());
                    }
                    break;
                case SectionType.Title:
                    this.parentWnd.titleMore.Clear();
                    for (int index = 0; index < this.DataItems.Count; ++index) {
                        TextAttr dataItem = (TextAttr)this.DataItems[index];
                        this.parentWnd.titleMore.Add(dataItem.GetData());
                    }
                    break;
                case SectionType.Tail:
                    this.parentWnd.tailMore.Clear();
                    for (int index = 0; index < this.DataItems.Count; ++index) {
                        TextAttr dataItem = (TextAttr)this.DataItems[index];
                        this.parentWnd.tailMore.Add(dataItem.GetData());
                    }
                    break;
                case SectionType.Footer:
                    this.parentWnd.footerMore.Clear();
                    for (int index = 0; index < this.DataItems.Count; ++index) {
                        TextAttr dataItem = (TextAttr)this.DataItems[index];
                        this.parentWnd.footerMore.Add(dataItem.GetData());
                    }
                    break;
            }
            // Tells the owning form to refresh the report properties after the lists change.
            PmReportManager.SendMessage(this.fmParentWnd.ParentForm.Handle, (int)PmReportManager.REPORTMANAGERMESSAGE.WM_REPORT_PROPERTIES_REFRESH, 0L, 0L);
            // The button's DialogResult closes the dialog, and local state is cleared because the
            // edits now live in the parent's lists.
            this.DataItems.Clear();
            this.unusedItemID.Clear();
        }

        private void _btncancel_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Keeps the grid on the DataItems entry matching the selection and enables moving only in
        /// directions that exist. With a single entry, up is disabled and down is left as it was.
        /// </summary>
        private void _clbItems_SelectedIndexChanged(object sender, EventArgs e) {
            int selectedIndex = this._clbItems.SelectedIndex;
            if (selectedIndex != -1) {
                this.propertyGrid_items.SelectedObject = this.DataItems[selectedIndex];
                if (selectedIndex == 0) {
                    this._btnup.Enabled = false;
                    if (this._clbItems.Items.Count <= 1)
                        return;
                    this._btndown.Enabled = true;
                }
                else if (selectedIndex == this._clbItems.Items.Count - 1) {
                    this._btndown.Enabled = false;
                    if (this._clbItems.Items.Count <= 1)
                        return;
                    this._btnup.Enabled = true;
                }
                else {
                    this._btnup.Enabled = true;
                    this._btndown.Enabled = true;
                }
            }
            else
                this.propertyGrid_items.SelectedObject = null;
        }

        private void propertyGrid_items_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            // The grid applies edits directly to the selected TextAttr; this handler only looks
            // that entry up.
            int selectedIndex = this._clbItems.SelectedIndex;
            if (selectedIndex == -1)
                return;
            TextAttr dataItem = (TextAttr)this.DataItems[selectedIndex];
            TextStyle data = dataItem.GetData();
        }
    }
}
