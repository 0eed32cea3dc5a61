/*
 * A page setup dialog that copies a PageSetup into its controls and reads it back. SetData fills
 * the paper-size list, and selecting an entry fills width and height with its preset. GetData
 * parses the text boxes, replaces a width or height below 1 with a default, and returns null after
 * a message box when margins exceed the page. KeyPress handlers limit typing to short decimal
 * numbers, and Leave handlers rewrite each box in normal form. The style byte picks the frame in
 * the constructor and, at Load, whether only the paper-size group is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ReportManager
{
	internal class FmPageSetup : SkinForm
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Built from the runtime type of the form; GetData uses it only for its two error strings,
		/// looked up in the current UI culture.
		/// </summary>
		ResourceManager _Resource;

		/// <summary>
		/// Kept from the constructor for InitUI, which runs at Load; 0 hides orientation and
		/// margins, and 2 selects the self-drawn frame.
		/// </summary>
		Byte _style;

		private GroupBox _gbPaperSize;
		private GroupBox _gbOrientation;
		private GroupBox _gbMargins;
		private Button _btnOk;
		private Button _btnCancel;
		private Label _lblWidth;
		private TextBox _txtHeight;
		private TextBox _txtWidth;
		private Label _lblHeight;
		private ComboBox _cbSize;
		private RadioButton _radLandscape;
		private RadioButton _radPortrait;
		private TextBox _txtLeft;
		private Label _lblLeft;
		private TextBox _txtBottom;
		private Label _lblBottom;
		private TextBox _txtRight;
		private TextBox _txtTop;
		private Label _lblRight;
		private Label _lblTop;

		public FmPageSetup(Byte style)
		{
			InitializeComponent();
			couldChangeSize = false;
			this.Cursor = Cursors.Default;
			CenterToParent();
			_Resource = new ResourceManager(this.GetType());
			_style = style;

			// Style 2 draws its own frame. The right and bottom border panels are placed from the
			// form size, which InitializeComponent has already applied.
			if (style == 2)
			{
				this.SetSkinStyle(2);
				this.ShowInTaskbar = false;
				_pictureBoxIcon.Image = Properties.Resources.peIcon.ToBitmap();
				_labelTitleBar.Text = "PageSetup";
				this.BackGroundImage = Properties.Resources.PEVistaFrame;
				// For example, a form 400 wide and 300 high puts the right panel at x 396 with
				// height 267, and the bottom panel at y 296.
				this.panel_right.Location = new System.Drawing.Point(this.Width - 4, 29);
				this.panel_right.Height = this.Height - 33;
				this.panel_bottom.Location = new System.Drawing.Point(0, this.Height - 4);
				this.panel_bottom.Width = this.Width;
			}
			else
			{
				// Any style other than 2 uses the standard fixed dialog border.
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
				this.SetIcon(Properties.Resources.report);
			}

			// Enter and Esc press these buttons, and the DialogResult values set on them in
			// InitializeComponent close the dialog as OK or Cancel.
			this.AcceptButton = _btnOk;
			this.CancelButton = _btnCancel;
		}

		/// <summary>
		/// Data
		/// </summary>
		public void SetData(PageSetup setup)
		{
			// Items are appended on every call, so this is meant to run once per dialog; their
			// order gives the indices used by setup.size and by the switch in
			// comboBox_size_SelectedIndexChanged.
			_cbSize.Items.Add("Custom");
			_cbSize.Items.Add("Letter 21.59cm x 27.94cm");
			_cbSize.Items.Add("A5 14.8cm x 21.0cm");
			_cbSize.Items.Add("A4 21.0cm x 29.7cm");
			// Setting SelectedIndex raises SelectedIndexChanged, which fills the width and height
			// boxes with that entry's preset, so the stored values must be written after this line
			// to take effect.
			_cbSize.SelectedIndex = setup.size;
			// A size of -1 selects nothing and matches no case in the switch, so this branch alone
			// sets the boxes' state; values below -1 or beyond the last item make the
			// SelectedIndex setter throw.
			if (setup.size == 0)
			{
				_txtWidth.Enabled = true;
				_txtHeight.Enabled = true;
			}
			else
			{
				_txtWidth.Enabled = false;
				_txtHeight.Enabled = false;
			}
			// Written in the current culture's number format, which ParseNumber reads back with
			// the same culture.
			_txtWidth.Text = setup.width.ToString();
			_txtHeight.Text = setup.height.ToString();
			// Any direction other than 1 shows as portrait.
			if (setup.direction == 1)
				_radLandscape.Checked = true;
			else
				_radPortrait.Checked = true;
			_txtLeft.Text = setup.leftMargin.ToString();
			_txtRight.Text = setup.rightMargin.ToString();
			_txtTop.Text = setup.topMargin.ToString();
			_txtBottom.Text = setup.bottomMargin.ToString();
		}

		/// <summary>
		/// Data
		/// </summary>
		public PageSetup GetData()
		{
			// Each call builds a new PageSetup; size is the selected index, or -1 when nothing is
			// selected.
			PageSetup setup = new PageSetup();
			setup.size = _cbSize.SelectedIndex;
			// ParseNumber gives 0 for empty or unparsable text, so such a width ends up as the 21
			// default below.
			setup.width = ParseNumber(_txtWidth.Text);
			// A width below 1 falls back to 21 before the margin check, so margins are then
			// measured against 21.
			if (setup.width < 1)
				setup.width = 21;
			setup.height = ParseNumber(_txtHeight.Text);
			// A height below 1 falls back to 29.7, which the top and bottom check then uses.
			if (setup.height < 1)
				setup.height = 29.7f;
			// When neither radio button is checked, direction becomes 1.
			if (_radPortrait.Checked)
				setup.direction = 0;
			else
				setup.direction = 1;
			setup.leftMargin = ParseNumber(_txtLeft.Text);
			setup.rightMargin = ParseNumber(_txtRight.Text);
			// Equal sums pass; for example, with a width of 21, margins of 12 and 10 (22) are
			// rejected, but 11 and 10 are accepted. Width and height are checked as entered,
			// whatever the orientation.
			if ((setup.leftMargin + setup.rightMargin) > setup.width)
			{
				MessageBox.Show(_Resource.GetString("IDS_ERR_LRBIG", CultureInfo.CurrentUICulture));
				// A null result means the input was refused and the message has been shown. Top
				// and bottom are not parsed yet.
				return null;
			}
			setup.topMargin = ParseNumber(_txtTop.Text);
			setup.bottomMargin = ParseNumber(_txtBottom.Text);
			// For example, with a height of 29.7, top and bottom margins of 15 and 15 (30) are
			// rejected, while 15 and 14.7 pass.
			if ((setup.topMargin + setup.bottomMargin) > setup.height)
			{
				MessageBox.Show(_Resource.GetString("IDS_ERR_TBBIG", CultureInfo.CurrentUICulture));
				return null;
			}
			return setup;
		}

		/// <summary>
		/// float.TryParse uses the current culture and sets the output to 0 when parsing fails, so
		/// "" or "abc" both give 0.
		/// </summary>
		private static float ParseNumber(string text)
		{
			float number;
			float.TryParse(text, out number);
			return number;
		}

		/// <summary>
		/// Init UI
		/// </summary>
		private void InitUI()
		{
			CultureInfo UIculture = System.Globalization.CultureInfo.CurrentUICulture;

			//Groupbox
			if (_style == 0)
			{
				// Style 0 keeps only the paper-size group, so the orientation and margin controls
				// and their labels are hidden.
				_gbOrientation.Visible = false;
				_gbMargins.Visible = false;
				_radPortrait.Visible = false;
				_radLandscape.Visible = false;
				_lblLeft.Visible = false;
				_lblRight.Visible = false;
				_lblTop.Visible = false;
				_lblBottom.Visible = false;
				_txtLeft.Visible = false;
				_txtRight.Visible = false;
				_txtTop.Visible = false;
				_txtBottom.Visible = false;
				// With the other groups hidden, the paper-size group is moved to 6,4.
				_gbPaperSize.Location = new System.Drawing.Point(6, 4);
			}
		}

		#region Event

		/// <summary>
		/// Load is raised before the form is first shown, so the hiding in InitUI applies from the
		/// first display.
		/// </summary>
		private void FmPageSetup_Load(object sender, EventArgs e)
		{
			InitUI();
		}

		/// <summary>
		/// Closing comes from the button's DialogResult, so neither click handler does any work.
		/// </summary>
		private void button_ok_Click(object sender, EventArgs e)
		{
		}

		private void button_cancel_Click(object sender, EventArgs e)
		{
		}

		private void comboBox_size_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cases follow the item order set in SetData; an index of -1 matches none and leaves
			// both boxes as they are.
			switch (_cbSize.SelectedIndex)
			{
				// Choosing Custom unlocks the boxes and starts them at 21.0 x 29.7 rather than
				// keeping the previous preset.
				case 0:
					_txtWidth.Enabled = true;
					_txtHeight.Enabled = true;
					_txtWidth.Text = 21.0f.ToString();
					_txtHeight.Text = 29.7f.ToString();
					break;
				case 1:
					_txtWidth.Enabled = false;
					_txtHeight.Enabled = false;
					// Letter preset, matching the list label; the value is formatted in the
					// current culture.
					_txtWidth.Text = 21.59f.ToString();
					_txtHeight.Text = 27.94f.ToString();
					break;
				case 2:
					_txtWidth.Enabled = false;
					_txtHeight.Enabled = false;
					_txtWidth.Text = 14.8f.ToString();
					_txtHeight.Text = 21.0f.ToString();
					break;
				case 3:
					_txtWidth.Enabled = false;
					_txtHeight.Enabled = false;
					_txtWidth.Text = 21.0f.ToString();
					_txtHeight.Text = 29.7f.ToString();
					break;
			}
		}

		/// <summary>
		/// Char.IsNumber accepts more than 0 to 9, for example '½', which gets through here but
		/// makes ParseNumber return 0 later.
		/// </summary>
		private void textBox_width_KeyPress(object sender, KeyPressEventArgs e)
		{
			// 8 is backspace and 127 is delete. Everything else except digits and '.' is dropped.
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				// Length is the text already in the box, so once it holds 5 characters only
				// backspace gets through.
				if (_txtWidth.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				// A leading '.' is refused, so no value starts with the separator.
				if (_txtWidth.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				// Only one '.' is allowed per value.
				if (_txtWidth.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The same filter as the width box, applied to the height box: digits, backspace, 127 and
		/// one '.' that is not first, with input stopping at 5 characters.
		/// </summary>
		private void textBox_height_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				if (_txtHeight.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				if (_txtHeight.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				if (_txtHeight.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The same key filter, applied to the left margin box.
		/// </summary>
		private void textBox_left_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				if (_txtLeft.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				if (_txtLeft.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				if (_txtLeft.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The same key filter, applied to the right margin box.
		/// </summary>
		private void textBox_right_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				if (_txtRight.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				if (_txtRight.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				if (_txtRight.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The same key filter, applied to the top margin box.
		/// </summary>
		private void textBox_top_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				if (_txtTop.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				if (_txtTop.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				if (_txtTop.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The same key filter, applied to the bottom margin box.
		/// </summary>
		private void textBox_bottom_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsNumber(e.KeyChar) ||
				e.KeyChar == 8 ||
				e.KeyChar == 127 ||
				e.KeyChar == '.')
			{
				if (_txtBottom.Text.Length > 4 && e.KeyChar != 8)
					e.Handled = true;
				if (_txtBottom.Text.Length == 0 && e.KeyChar == '.')
					e.Handled = true;
				if (_txtBottom.Text.IndexOf('.') != -1 && e.KeyChar == '.')
				{
					e.Handled = true;
					return;
				}
			}
			else
			{
				e.Handled = true;
			}
		}
		private void textBox_width_Leave(object sender, EventArgs e)
		{
			// An emptied box becomes "0", so later parses never see an empty string; other text is
			// rewritten in normal form, e.g. "05.50" becomes "5.5".
			if (!_txtWidth.Text.Equals(""))
			{
				// For example, "5." parses to 5 and the box then shows "5"; text that fails to
				// parse shows "0".
				float number = ParseNumber(_txtWidth.Text);
				_txtWidth.Text = number.ToString();
			}
			else
				_txtWidth.Text = "0";
		}

		/// <summary>
		/// The same normalising as the width box, applied to the height box.
		/// </summary>
		private void textBox_height_Leave(object sender, EventArgs e)
		{
			if (!_txtHeight.Text.Equals(""))
			{
				float number = ParseNumber(_txtHeight.Text);
				_txtHeight.Text = number.ToString();
			}
			else
				_txtHeight.Text = "0";
		}

		/// <summary>
		/// Rewrites the left margin box the same way, so GetData reads the value shown.
		/// </summary>
		private void textBox_left_Leave(object sender, EventArgs e)
		{
			if (!_txtLeft.Text.Equals(""))
			{
				float number = ParseNumber(_txtLeft.Text);
				_txtLeft.Text = number.ToString();
			}
			else
				_txtLeft.Text = "0";
		}

		/// <summary>
		/// Rewrites the right margin box the same way.
		/// </summary>
		private void textBox_right_Leave(object sender, EventArgs e)
		{
			if (!_txtRight.Text.Equals(""))
			{
				float number = ParseNumber(_txtRight.Text);
				_txtRight.Text = number.ToString();
			}
			else
				_txtRight.Text = "0";
		}

		/// <summary>
		/// Rewrites the top margin box the same way.
		/// </summary>
		private void textBox_top_Leave(object sender, EventArgs e)
		{
			if (!_txtTop.Text.Equals(""))
			{
				float number = ParseNumber(_txtTop.Text);
				_txtTop.Text = number.ToString();
			}
			else
				_txtTop.Text = "0";
		}

		/// <summary>
		/// Rewrites the bottom margin box the same way.
		/// </summary>
		private void textBox_bottom_Leave(object sender, EventArgs e)
		{
			if (!_txtBottom.Text.Equals(""))
			{
				float number = ParseNumber(_txtBottom.Text);
				_txtBottom.Text = number.ToString();
			}
			else
				_txtBottom.Text = "0";
		}

		#endregion Event

		protected override void Dispose(bool disposing)
		{
			// components holds only the designer-created components; the controls are disposed
			// through base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// Builds the controls, applies each one's localized layout from the form's resources, and
		/// wires the KeyPress, Leave, SelectedIndexChanged, Click and Load handlers. Each
		/// SetChildIndex(x, 0) moves x to the front, so the later calls place the groups and
		/// buttons above the frame panels and title panel. The combo box is a drop-down list, so
		/// only the items added in SetData can be selected.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmPageSetup));
			this._gbPaperSize = new System.Windows.Forms.GroupBox();
			this._txtHeight = new System.Windows.Forms.TextBox();
			this._txtWidth = new System.Windows.Forms.TextBox();
			this._lblHeight = new System.Windows.Forms.Label();
			this._cbSize = new System.Windows.Forms.ComboBox();
			this._lblWidth = new System.Windows.Forms.Label();
			this._gbOrientation = new System.Windows.Forms.GroupBox();
			this._radLandscape = new System.Windows.Forms.RadioButton();
			this._radPortrait = new System.Windows.Forms.RadioButton();
			this._gbMargins = new System.Windows.Forms.GroupBox();
			this._txtBottom = new System.Windows.Forms.TextBox();
			this._lblBottom = new System.Windows.Forms.Label();
			this._txtRight = new System.Windows.Forms.TextBox();
			this._txtTop = new System.Windows.Forms.TextBox();
			this._lblRight = new System.Windows.Forms.Label();
			this._lblTop = new System.Windows.Forms.Label();
			this._txtLeft = new System.Windows.Forms.TextBox();
			this._lblLeft = new System.Windows.Forms.Label();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._panelTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).BeginInit();
			this._gbPaperSize.SuspendLayout();
			this._gbOrientation.SuspendLayout();
			this._gbMargins.SuspendLayout();
			this.SuspendLayout();
			// 
			// _panelTitle
			// 
			this._panelTitle.AccessibleDescription = null;
			this._panelTitle.AccessibleName = null;
			resources.ApplyResources(this._panelTitle, "_panelTitle");
			this._panelTitle.BackgroundImage = null;
			this._panelTitle.Font = null;
			// 
			// panel_bottom
			// 
			this.panel_bottom.AccessibleDescription = null;
			this.panel_bottom.AccessibleName = null;
			resources.ApplyResources(this.panel_bottom, "panel_bottom");
			this.panel_bottom.BackgroundImage = null;
			this.panel_bottom.Font = null;
			// 
			// panel_left
			// 
			this.panel_left.AccessibleDescription = null;
			this.panel_left.AccessibleName = null;
			resources.ApplyResources(this.panel_left, "panel_left");
			this.panel_left.BackgroundImage = null;
			this.panel_left.Font = null;
			// 
			// panel_right
			// 
			this.panel_right.AccessibleDescription = null;
			this.panel_right.AccessibleName = null;
			resources.ApplyResources(this.panel_right, "panel_right");
			this.panel_right.BackgroundImage = null;
			this.panel_right.Font = null;
			// 
			// _pictureBoxIcon
			// 
			this._pictureBoxIcon.AccessibleDescription = null;
			this._pictureBoxIcon.AccessibleName = null;
			resources.ApplyResources(this._pictureBoxIcon, "_pictureBoxIcon");
			this._pictureBoxIcon.BackgroundImage = null;
			this._pictureBoxIcon.Font = null;
			this._pictureBoxIcon.ImageLocation = null;
			// 
			// _labelTitleBar
			// 
			this._labelTitleBar.AccessibleDescription = null;
			this._labelTitleBar.AccessibleName = null;
			resources.ApplyResources(this._labelTitleBar, "_labelTitleBar");
			// 
			// _dockPanelDocument
			// 
			this._dockPanelDocument.AccessibleDescription = null;
			this._dockPanelDocument.AccessibleName = null;
			resources.ApplyResources(this._dockPanelDocument, "_dockPanelDocument");
			this._dockPanelDocument.BackgroundImage = null;
			this._dockPanelDocument.Font = null;
			// 
			// _gbPaperSize
			// 
			this._gbPaperSize.AccessibleDescription = null;
			this._gbPaperSize.AccessibleName = null;
			resources.ApplyResources(this._gbPaperSize, "_gbPaperSize");
			this._gbPaperSize.BackgroundImage = null;
			this._gbPaperSize.Controls.Add(this._txtHeight);
			this._gbPaperSize.Controls.Add(this._txtWidth);
			this._gbPaperSize.Controls.Add(this._lblHeight);
			this._gbPaperSize.Controls.Add(this._cbSize);
			this._gbPaperSize.Controls.Add(this._lblWidth);
			this._gbPaperSize.Font = null;
			this._gbPaperSize.Name = "_gbPaperSize";
			this._gbPaperSize.TabStop = false;
			// 
			// _txtHeight
			// 
			this._txtHeight.AccessibleDescription = null;
			this._txtHeight.AccessibleName = null;
			resources.ApplyResources(this._txtHeight, "_txtHeight");
			this._txtHeight.BackgroundImage = null;
			this._txtHeight.Font = null;
			this._txtHeight.Name = "_txtHeight";
			this._txtHeight.Leave += new System.EventHandler(this.textBox_height_Leave);
			this._txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_height_KeyPress);
			// 
			// _txtWidth
			// 
			this._txtWidth.AccessibleDescription = null;
			this._txtWidth.AccessibleName = null;
			resources.ApplyResources(this._txtWidth, "_txtWidth");
			this._txtWidth.BackgroundImage = null;
			this._txtWidth.Font = null;
			this._txtWidth.Name = "_txtWidth";
			this._txtWidth.Leave += new System.EventHandler(this.textBox_width_Leave);
			this._txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_width_KeyPress);
			// 
			// _lblHeight
			// 
			this._lblHeight.AccessibleDescription = null;
			this._lblHeight.AccessibleName = null;
			resources.ApplyResources(this._lblHeight, "_lblHeight");
			this._lblHeight.Font = null;
			this._lblHeight.Name = "_lblHeight";
			// 
			// _cbSize
			// 
			this._cbSize.AccessibleDescription = null;
			this._cbSize.AccessibleName = null;
			resources.ApplyResources(this._cbSize, "_cbSize");
			this._cbSize.BackgroundImage = null;
			this._cbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbSize.Font = null;
			this._cbSize.FormattingEnabled = true;
			this._cbSize.Name = "_cbSize";
			this._cbSize.SelectedIndexChanged += new System.EventHandler(this.comboBox_size_SelectedIndexChanged);
			// 
			// _lblWidth
			// 
			this._lblWidth.AccessibleDescription = null;
			this._lblWidth.AccessibleName = null;
			resources.ApplyResources(this._lblWidth, "_lblWidth");
			this._lblWidth.Font = null;
			this._lblWidth.Name = "_lblWidth";
			// 
			// _gbOrientation
			// 
			this._gbOrientation.AccessibleDescription = null;
			this._gbOrientation.AccessibleName = null;
			resources.ApplyResources(this._gbOrientation, "_gbOrientation");
			this._gbOrientation.BackgroundImage = null;
			this._gbOrientation.Controls.Add(this._radLandscape);
			this._gbOrientation.Controls.Add(this._radPortrait);
			this._gbOrientation.Font = null;
			this._gbOrientation.Name = "_gbOrientation";
			this._gbOrientation.TabStop = false;
			// 
			// _radLandscape
			// 
			this._radLandscape.AccessibleDescription = null;
			this._radLandscape.AccessibleName = null;
			resources.ApplyResources(this._radLandscape, "_radLandscape");
			this._radLandscape.BackgroundImage = null;
			this._radLandscape.Font = null;
			this._radLandscape.Name = "_radLandscape";
			this._radLandscape.TabStop = true;
			this._radLandscape.UseVisualStyleBackColor = true;
			// 
			// _radPortrait
			// 
			this._radPortrait.AccessibleDescription = null;
			this._radPortrait.AccessibleName = null;
			resources.ApplyResources(this._radPortrait, "_radPortrait");
			this._radPortrait.BackgroundImage = null;
			this._radPortrait.Font = null;
			this._radPortrait.Name = "_radPortrait";
			this._radPortrait.TabStop = true;
			this._radPortrait.UseVisualStyleBackColor = true;
			// 
			// _gbMargins
			// 
			this._gbMargins.AccessibleDescription = null;
			this._gbMargins.AccessibleName = null;
			resources.ApplyResources(this._gbMargins, "_gbMargins");
			this._gbMargins.BackgroundImage = null;
			this._gbMargins.Controls.Add(this._txtBottom);
			this._gbMargins.Controls.Add(this._lblBottom);
			this._gbMargins.Controls.Add(this._txtRight);
			this._gbMargins.Controls.Add(this._txtTop);
			this._gbMargins.Controls.Add(this._lblRight);
			this._gbMargins.Controls.Add(this._lblTop);
			this._gbMargins.Controls.Add(this._txtLeft);
			this._gbMargins.Controls.Add(this._lblLeft);
			this._gbMargins.Font = null;
			this._gbMargins.Name = "_gbMargins";
			this._gbMargins.TabStop = false;
			// 
			// _txtBottom
			// 
			this._txtBottom.AccessibleDescription = null;
			this._txtBottom.AccessibleName = null;
			resources.ApplyResources(this._txtBottom, "_txtBottom");
			this._txtBottom.BackgroundImage = null;
			this._txtBottom.Font = null;
			this._txtBottom.Name = "_txtBottom";
			this._txtBottom.Leave += new System.EventHandler(this.textBox_bottom_Leave);
			this._txtBottom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_bottom_KeyPress);
			// 
			// _lblBottom
			// 
			this._lblBottom.AccessibleDescription = null;
			this._lblBottom.AccessibleName = null;
			resources.ApplyResources(this._lblBottom, "_lblBottom");
			this._lblBottom.Font = null;
			this._lblBottom.Name = "_lblBottom";
			// 
			// _txtRight
			// 
			this._txtRight.AccessibleDescription = null;
			this._txtRight.AccessibleName = null;
			resources.ApplyResources(this._txtRight, "_txtRight");
			this._txtRight.BackgroundImage = null;
			this._txtRight.Font = null;
			this._txtRight.Name = "_txtRight";
			this._txtRight.Leave += new System.EventHandler(this.textBox_right_Leave);
			this._txtRight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_right_KeyPress);
			// 
			// _txtTop
			// 
			this._txtTop.AccessibleDescription = null;
			this._txtTop.AccessibleName = null;
			resources.ApplyResources(this._txtTop, "_txtTop");
			this._txtTop.BackgroundImage = null;
			this._txtTop.Font = null;
			this._txtTop.Name = "_txtTop";
			this._txtTop.Leave += new System.EventHandler(this.textBox_top_Leave);
			this._txtTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_top_KeyPress);
			// 
			// _lblRight
			// 
			this._lblRight.AccessibleDescription = null;
			this._lblRight.AccessibleName = null;
			resources.ApplyResources(this._lblRight, "_lblRight");
			this._lblRight.Font = null;
			this._lblRight.Name = "_lblRight";
			// 
			// _lblTop
			// 
			this._lblTop.AccessibleDescription = null;
			this._lblTop.AccessibleName = null;
			resources.ApplyResources(this._lblTop, "_lblTop");
			this._lblTop.Font = null;
			this._lblTop.Name = "_lblTop";
			// 
			// _txtLeft
			// 
			this._txtLeft.AccessibleDescription = null;
			this._txtLeft.AccessibleName = null;
			resources.ApplyResources(this._txtLeft, "_txtLeft");
			this._txtLeft.BackgroundImage = null;
			this._txtLeft.Font = null;
			this._txtLeft.Name = "_txtLeft";
			this._txtLeft.Leave += new System.EventHandler(this.textBox_left_Leave);
			this._txtLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_left_KeyPress);
			// 
			// _lblLeft
			// 
			this._lblLeft.AccessibleDescription = null;
			this._lblLeft.AccessibleName = null;
			resources.ApplyResources(this._lblLeft, "_lblLeft");
			this._lblLeft.Font = null;
			this._lblLeft.Name = "_lblLeft";
			// 
			// _btnOk
			// 
			this._btnOk.AccessibleDescription = null;
			this._btnOk.AccessibleName = null;
			resources.ApplyResources(this._btnOk, "_btnOk");
			this._btnOk.BackgroundImage = null;
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Font = null;
			this._btnOk.Name = "_btnOk";
			this._btnOk.UseVisualStyleBackColor = true;
			this._btnOk.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.AccessibleDescription = null;
			this._btnCancel.AccessibleName = null;
			resources.ApplyResources(this._btnCancel, "_btnCancel");
			this._btnCancel.BackgroundImage = null;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Font = null;
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// FmPageSetup
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this._btnCancel;
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._gbMargins);
			this.Controls.Add(this._gbOrientation);
			this.Controls.Add(this._gbPaperSize);
			this.Font = null;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FmPageSetup";
			this.Load += new System.EventHandler(this.FmPageSetup_Load);
			this.Controls.SetChildIndex(this.panel_bottom, 0);
			this.Controls.SetChildIndex(this.panel_right, 0);
			this.Controls.SetChildIndex(this.panel_left, 0);
			this.Controls.SetChildIndex(this._panelTitle, 0);
			this.Controls.SetChildIndex(this._gbPaperSize, 0);
			this.Controls.SetChildIndex(this._gbOrientation, 0);
			this.Controls.SetChildIndex(this._gbMargins, 0);
			this.Controls.SetChildIndex(this._btnOk, 0);
			this.Controls.SetChildIndex(this._btnCancel, 0);
			this._panelTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxIcon)).EndInit();
			this._gbPaperSize.ResumeLayout(false);
			this._gbPaperSize.PerformLayout();
			this._gbOrientation.ResumeLayout(false);
			this._gbOrientation.PerformLayout();
			this._gbMargins.ResumeLayout(false);
			this._gbMargins.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
