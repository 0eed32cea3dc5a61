using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.ComponentModel;

namespace PanelExpress
{
	/// <summary>
	/// Builds on PEVistaStyleForm, which supplies _MainFrame, _TitleBar, _lblWndTitle, _picbIcon,
	/// m_resource and s_resourceCulture; every control of this dialog is placed inside _MainFrame
	/// rather than on the form itself.
	/// </summary>
	class AboutBox : PanelExpress.PEVistaStyleForm
	{
        #region Windows Form Designer generated code
        /// <summary>
        /// Container released in Dispose only when non-null; InitializeComponent here never adds
        /// anything to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _lblInfo1;
		private System.Windows.Forms.Label _lblInfo3;
		private System.Windows.Forms.Label _lblInfo2;
        /// <summary>
        /// Holds one text line per license attribute, appended by AboutBox_Load and read back line
        /// by line by the Copy Details handler.
        /// </summary>
        private System.Windows.Forms.ListBox _listProductDetails;
        private System.Windows.Forms.Button _btnCopyInfo;
        private System.Windows.Forms.Label _lblProductDetails;
        /// <summary>
        /// Hidden on every load and shown again only for an edition 2 license whose product key
        /// starts with '$'.
        /// </summary>
        private System.Windows.Forms.Button _btnRevoke;

        /// <summary>
        /// The component container is released only on explicit disposal (disposing true); the base
        /// form's own cleanup runs in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._lblInfo1 = new System.Windows.Forms.Label();
            this._lblInfo3 = new System.Windows.Forms.Label();
            this._lblInfo2 = new System.Windows.Forms.Label();
            this._listProductDetails = new System.Windows.Forms.ListBox();
            this._btnCopyInfo = new System.Windows.Forms.Button();
            this._lblProductDetails = new System.Windows.Forms.Label();
            this._btnRevoke = new System.Windows.Forms.Button();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            //
            this._MainFrame.Controls.Add(this._btnRevoke);
            this._MainFrame.Controls.Add(this._lblProductDetails);
            this._MainFrame.Controls.Add(this._btnCopyInfo);
            this._MainFrame.Controls.Add(this._listProductDetails);
            this._MainFrame.Controls.Add(this._lblInfo1);
            this._MainFrame.Controls.Add(this._lblInfo2);
            this._MainFrame.Controls.Add(this._lblInfo3);
            this._MainFrame.Controls.Add(this.pictureBox1);
            this._MainFrame.Controls.Add(this.okButton);
            this._MainFrame.Location = new System.Drawing.Point(4, 25);
            this._MainFrame.Size = new System.Drawing.Size(494, 245);
            //
            // _lblWndTitle
            //
			this._lblWndTitle.Location = new System.Drawing.Point(8, 6);
            this._lblWndTitle.Size = new System.Drawing.Size(151, 14);
			this._lblWndTitle.Text = "About PanelExpress";
            //
            // _TitleBar
            //
			this._TitleBar.Location = new System.Drawing.Point(1, 228);
            this._TitleBar.Size = new System.Drawing.Size(501, 33);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(389, 213);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(92, 23);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "&OK";
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // pictureBox1
            //
            switch (PanelSim.nOemNum)
            {
                case (int)PanelSim.OemNumber.CAST:
                    this.pictureBox1.Image = global::PanelExpress.Properties.Resources.logo_CAST;
                    break;
                case (int)PanelSim.OemNumber.Tallelio:
                    this.pictureBox1.Image = global::PanelExpress.Properties.Resources.logo_TALLELIO;
                    break;
                default:
                    this.pictureBox1.Image = global::PanelExpress.Properties.Resources.logo;
                    break;
            }
            this.pictureBox1.Location = new System.Drawing.Point(9, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(60, 60);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // _lblInfo1
            // 
            this._lblInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this._lblInfo1.Location = new System.Drawing.Point(79, 12);
            this._lblInfo1.Name = "_lblInfo1";
            this._lblInfo1.Size = new System.Drawing.Size(333, 20);
            this._lblInfo1.TabIndex = 0;
            this._lblInfo1.Text = "PanelExpress Version 2.1.XX";
            // 
            // _lblInfo3
            // 
            this._lblInfo3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this._lblInfo3.Location = new System.Drawing.Point(79, 72);
            this._lblInfo3.Name = "_lblInfo3";
            this._lblInfo3.Size = new System.Drawing.Size(333, 20);
            this._lblInfo3.TabIndex = 1;
            this._lblInfo3.Text = "All rights reserved";
            // 
            // _lblInfo2
            // 
            this._lblInfo2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this._lblInfo2.Location = new System.Drawing.Point(79, 32);
            this._lblInfo2.Name = "_lblInfo2";
            this._lblInfo2.Size = new System.Drawing.Size(333, 40);
            this._lblInfo2.TabIndex = 2;
            this._lblInfo2.Text = "Quameno Technologies Inc. Copyright (C) 2008-2009";
            //
            // _listProductDetails
            //
            this._listProductDetails.Name = "_listProductDetails";
            this._listProductDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this._listProductDetails.IntegralHeight = false;
            this._listProductDetails.ItemHeight = 12;
            this._listProductDetails.Location = new System.Drawing.Point(9, 121);
            this._listProductDetails.Size = new System.Drawing.Size(371, 115);
            this._listProductDetails.TabIndex = 29;
            //
            // _btnCopyInfo
            //
            this._btnCopyInfo.Name = "_btnCopyInfo";
			this._btnCopyInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCopyInfo.Location = new System.Drawing.Point(389, 121);
            this._btnCopyInfo.Size = new System.Drawing.Size(92, 23);
            this._btnCopyInfo.TabIndex = 30;
			this._btnCopyInfo.Text = "&Copy Details";
			this._btnCopyInfo.Click += new System.EventHandler(this._btnCopyInfo_Click);
            //
            // _lblProductDetails
            //
			this._lblProductDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this._lblProductDetails.Location = new System.Drawing.Point(8, 98);
			this._lblProductDetails.Name = "_lblProductDetails";
			this._lblProductDetails.Size = new System.Drawing.Size(113, 20);
			this._lblProductDetails.TabIndex = 31;
			this._lblProductDetails.Text = "&Product Details:";
            //
            // _btnRevoke
            //
			this._btnRevoke.Name = "_btnRevoke";
			this._btnRevoke.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnRevoke.Location = new System.Drawing.Point(389, 150);
			this._btnRevoke.Size = new System.Drawing.Size(92, 23);
			this._btnRevoke.TabIndex = 32;
			this._btnRevoke.Text = "&Revoke";
			this._btnRevoke.Click += new System.EventHandler(this._btnRevoke_Click);
            //
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 275);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "AboutBox";
            this.Text = "AboutBox";
            this.Load += new System.EventHandler(this.AboutBox_Load);
            this._MainFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Product key buffer shared by AboutBox_Load, which fills it only when a licensed edition
        /// is found, and by the Revoke handler, which sends its text to psRevoke; for an unlicensed
        /// run nothing writes to it.
        /// </summary>
        StringBuilder key = new StringBuilder(1024);
        
        public AboutBox()
		{
            // Designer code
            InitializeComponent();
            // Layout
            LayoutComponent();
            // Set draw region.
            ResetDrawRegion();
            // Background brush
            ResetBackgroundBrush();
            // Translate resources
            ChangeLanguage();
            // Don't show icon
            ShowVistaIcon = false;
            // The rights label is shown by default and only four of the branches below hide it
            // again.
            _lblInfo3.Show();
            // Maps each known OEM number to its own IDS_COPYRIGHT_OEM_nn resource; the suffixes
            // are not a contiguous sequence, so a new case needs the matching resource key added
            // by hand.
            switch (PanelSim.nOemNum)
            {
                case (int)PanelSim.OemNumber.ATE:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_01", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.VELVOZA:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_02", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.ICP:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_03", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.WSE:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_04", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.BRALELIO:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_05", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.MELMEDOR:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_06", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.GARRETO:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_07", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.CAST:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_08", s_resourceCulture);
                    this._lblInfo3.Hide();
                    break;
                case (int)PanelSim.OemNumber.DDT:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_09", s_resourceCulture);
                    this._lblInfo3.Hide();
                    break;
                case (int)PanelSim.OemNumber.BELBEFEN:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_10", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.PELVOVEL:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_11", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.RALVATRA:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_12", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.Honeywell:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_13", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.USTL:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_14", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.KRC:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_15", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.ALVIVO:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_16", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.SMK:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_17", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.Prisaza:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_18", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.JHD:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_19", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.FENDAVEX:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_20", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.CYLEREN:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_21", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.MelvaRia:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_22", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.DRAROLOR:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_23", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.CALTEDOR:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_24", s_resourceCulture);
                    this._lblInfo3.Hide();
                    break;
                case (int)PanelSim.OemNumber.WELRINEX:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_25", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.SSMY:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_26", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.GARRANEX:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_27", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.ATOS:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_28", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.EVREVO:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_29", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.Dallatia:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_30", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.Pyramid:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_31", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.PY:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_32", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.API:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_33", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.CGE:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_34", s_resourceCulture);
                    this._lblInfo3.Hide();
                    break;
                case (int)PanelSim.OemNumber.HKE:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_35", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.PZH:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_43", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.ChuZhou:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_45", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.WPI:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_47", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.IXRARIO:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_48", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.Tallelio:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_50", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.LanlaTo:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_51", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.SELNEVAN:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_52", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.CALLENEX:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_53", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.AlmeMex:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_54", s_resourceCulture);
                    break;
                case (int)PanelSim.OemNumber.SytaZa:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_55", s_resourceCulture);
                    break;
                default:
                    this._lblInfo2.Text = m_resource.GetString("IDS_COPYRIGHT_OEM_00", s_resourceCulture);
                    if (PanelSim.nOemNum != 0)
                        this._lblInfo2.Text += " (" + PanelSim.nOemNum.ToString() + ")";
                    break;
            }

            // The label texts act as composite format strings: {0} in the title receives the
            // product name, and _lblInfo1 gets the product name as {0} and a fixed version text as
            // {1}; a text without placeholders passes through unchanged, and unbalanced braces in
            // a translated text would throw FormatException.
            this._lblWndTitle.Text = String.Format(this._lblWndTitle.Text, PanelSim.productName);
            this._lblInfo1.Text = String.Format(this._lblInfo1.Text, new object[] { PanelSim.productName, "10.6" });
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Returns the first non-empty AssemblyTitle attribute, otherwise the file name without
        /// extension taken from the assembly's CodeBase URI, e.g. a CodeBase ending in
        /// PanelExpress.exe yields PanelExpress.
        /// </summary>
        public string AssemblyTitle
		{
			get
			{
				// Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				// If there is at least one Title attribute
				if (attributes.Length > 0)
				{
					// Select the first one
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					// If it is not an empty string, return it
					if (titleAttribute.Title != "")
						return titleAttribute.Title;
				}
				// If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		/// <summary>
		/// Version.ToString() includes every component the assembly version defines, such as
		/// Major.Minor.Build.Revision.
		/// </summary>
		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		public string AssemblyDescription
		{
			get
			{
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
		#endregion

        /// <summary>
        /// okButton is also the AcceptButton and carries DialogResult.Cancel, so pressing Enter or
        /// clicking ends a modal ShowDialog with Cancel.
        /// </summary>
        private void okButton_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Joins every list line with CRLF, including a trailing CRLF after the last line; an empty
        /// list yields an empty string. The foreach casts each item to string, which holds because
        /// AboutBox_Load adds only strings.
        /// </summary>
        private void _btnCopyInfo_Click(System.Object sender, System.EventArgs e)
        {
            String strClipBoard = "";

            foreach (string item in _listProductDetails.Items)
            {
                strClipBoard += item;
                strClipBoard += "\r\n";
            }
            Clipboard.SetDataObject(strClipBoard);
        }

		private void _btnRevoke_Click(System.Object sender, System.EventArgs e)
		{
            // InternetGetConnectedState fills the connection flags by reference and takes a
            // reserved second argument of 0; only its boolean result decides whether to continue.
            Win32.InternetConnectionState uInternetState = 0;
			bool bConnected = Win32.InternetGetConnectedState(ref uInternetState, 0);

			// Without a reported connection the handler warns and returns before touching the
			// cursor or the license server.
			if (!bConnected)
			{
                MessageBox.Show(this, m_resource.GetString("IDS_NO_INTERNET_CONNECTED", s_resourceCulture),
                                s_strPanelExpressTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);

				return;
			}

			// The current cursor is saved so it can be put back once psRevoke returns; the call
			// runs synchronously on the UI thread.
			Cursor cursorOld = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

            // Send revoke to license server
			String strMsg = String.Empty;
			bool bRet = PanelSim.psRevoke(key.ToString());            
            // Restored before any message box, so the user is not left with the wait cursor while
            // reading the result.
            this.Cursor = cursorOld;

            if (bRet)
            {
                strMsg = m_resource.GetString("IDS_REVOKE_DONE", s_resourceCulture);
                MessageBox.Show(this, strMsg, s_strPanelExpressTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);

                // Clearing first is required because AboutBox_Load only appends; without it the
                // old details would stay above the new ones.
                _listProductDetails.Items.Clear();
                // Passing null for sender and arguments works because AboutBox_Load reads neither.
                AboutBox_Load(null, null);
            }
            else
            {
                // IDS_REVOKE_FAILED is used as a format string whose {0} receives the value of
                // psGetLastError().
                strMsg = String.Format(m_resource.GetString("IDS_REVOKE_FAILED", s_resourceCulture), PanelSim.psGetLastError());
                MessageBox.Show(this, strMsg, s_strPanelExpressTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the details list in a fixed order: license type, maximum programs, tags, links
        /// and advanced features, then the product key when licensed and the days left for edition
        /// 2. Each unlicensed line takes a default such as 1, 0 or the none text.
        /// </summary>
        private void AboutBox_Load(System.Object sender, System.EventArgs e)
        {
            // Get license info, because license was set when loading mainform before about page.
            // So in about page, psCheckLicense is useless
            // Editon was checked
            UInt64 pulHostIDs = 0;
            UInt16 pusVersion = 0;
            // Reads the host IDs of the license already set by the main form; pusVersion is filled
            // but not used below.
            PanelSim.psGetLicense(ref pulHostIDs, ref pusVersion);
            
            int edition = 0;

            // The dialog must have a MainForm owner, since the result of the as-cast is used
            // without a check; when the host IDs differ from m_uLicense the edition stays 0.
            if (pulHostIDs == (Owner as MainForm).m_uLicense)
            {
                // Edition 1 is shown as a dongle and 2 as a digital certificate; any other value
                // gets the none text as its license type, though every positive value still
                // triggers the product queries below.
                edition = PanelSim.psGetLicenseType();
            }

            // License
            int iSize = 0;
            String strKey = m_resource.GetString("IDS_LICENSE_TYPE", s_resourceCulture);
            String strTemp = String.Empty;

            // Shared buffer for the certificate text and for every psGetProductInfo result below;
            // it is not cleared between uses.
            StringBuilder sbData = new StringBuilder(1024);

            if (edition > 0)
            {
                // Reads the product key into the class-level key buffer, which the product-key
                // line and the Revoke handler use later.
                PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_PRODUCT_KEY, key, ref iSize, false);
            }
            
            // Hidden on every pass so that a reload after revoking shows Revoke only if the new
            // key is still floating.
            _btnRevoke.Hide();
            if (edition == 2)
            {
                // A key whose first character is '$' is shown as a floating certificate and is the
                // only case that offers Revoke; any other first character is shown as stand-alone.
                if (key[0] == '$')
                {
                    sbData.AppendFormat("{0}({1})", m_resource.GetString("IDS_DIGIT_CERTIFICATE", s_resourceCulture),
                        m_resource.GetString("IDS_FLOATING", s_resourceCulture));
                    _btnRevoke.Show();
                }
                else
                {
                    sbData.AppendFormat("{0}({1})", m_resource.GetString("IDS_DIGIT_CERTIFICATE", s_resourceCulture), 
                        m_resource.GetString("IDS_STAND_ALONE", s_resourceCulture));
                }
                
                // Appending the builder appends its text, giving "<certificate text>(<floating or
                // stand-alone text>)" after the license-type label.
                strKey += sbData;
            }
            else if (edition == 1)
            {
                strKey += m_resource.GetString("IDS_DONGLE", s_resourceCulture); ;
            }
            else
            {
                strKey += m_resource.GetString("IDS_NONE", s_resourceCulture);
            }
            _listProductDetails.Items.Add(strKey);

            // Max programs
            strKey = m_resource.GetString("IDS_MAX_PROGS", s_resourceCulture);

            if (edition > 0)
            {
                // Only a return of 1 with a value other than "0" shows the returned count; a "0"
                // value, any other return code and edition 0 all show 1.
                int nRet = PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_MAX_PROGRAM, sbData, ref iSize, true);
                if (nRet == 1)
                {
                    if (sbData.ToString().CompareTo("0") != 0)
                    {
                        strKey += sbData;
                    }
                    else
                    {
                        strKey += "1";
                    }
                }
                else
                {
                    strKey += "1";
                }
            }
            else
            {
                strKey += "1";
            }
            _listProductDetails.Items.Add(strKey);

            // Max tags
            strKey = m_resource.GetString("IDS_MAX_TAGS", s_resourceCulture);

            if (edition > 0)
            {
                // Return 0 treats the buffer as a resource key and shows its localized text.
                // Return 1 shows the number, and "0" becomes the unlimited text. Any other code
                // adds nothing after the label, and an unlicensed run shows 0.
                int nRet = PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_MAX_TAG, sbData, ref iSize, true);
                if (nRet == 0)
                {
                    strKey += m_resource.GetString(sbData.ToString(), s_resourceCulture);
                }
                else if (nRet == 1)
                {
                    if (sbData.ToString().CompareTo("0") != 0)
                    {
                        strKey += sbData;
                    }
                    else
                    {
                        strKey += m_resource.GetString("IDS_UNLIMITED", s_resourceCulture);
                    }
                }
            }
            else
            {
                strKey += "0";
            }
            _listProductDetails.Items.Add(strKey);

            // Max links
            strKey = m_resource.GetString("IDS_MAX_LINKS", s_resourceCulture);

            if (edition > 0)
            {
                // Same 0/1 handling as the tag query but with no unlimited case, so a returned "0"
                // is shown as it is.
                int nRet = PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_MAX_LINK, sbData, ref iSize, false);
                if (nRet == 0)
                {
                    strKey += m_resource.GetString(sbData.ToString(), s_resourceCulture);
                }
                else if (nRet == 1)
                {
                    strKey += sbData;
                }
            }
            else
            {
                strKey += "0";
            }
            _listProductDetails.Items.Add(strKey);

            // Advanced features
            strKey = m_resource.GetString("IDS_ADVANCED_FEATURES", s_resourceCulture);

            if (edition > 0)
            {
                // The returned text is parsed as a hexadecimal bit mask, e.g. "5" sets bits 0 and
                // 2. If parsing fails, TryParse leaves 0 and the line shows the none text.
                int nRet = PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_ADVANCED_FEATURE, sbData, ref iSize, false);
                int iAdvFeature = 0;
                Int32.TryParse(sbData.ToString(), System.Globalization.NumberStyles.HexNumber, 
                                System.Globalization.CultureInfo.InvariantCulture, out iAdvFeature);

                // True while no feature name has been written yet; each later name is preceded by
                // '|', so two set flags give "<first>|<second>" with no leading separator.
                bool bAddSeparator = true;

                if (iAdvFeature != 0)
                {
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_DATABASE) != 0)
                    {
                        strKey += m_resource.GetString("IDS_DATABASE", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_REPORT) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_REPORT", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_VISUAL) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_VISUALIZATION", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_CONTAINER) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_CONTAINER", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_OPC_CLIENT) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_OPC_CLIENT", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_OPC_SERVER) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_OPC_SERVER", s_resourceCulture);
                        bAddSeparator = false;
                    }
                    if ((iAdvFeature & (int)PanelSim.PS_AdvFeature.PS_VNC_SERVER) != 0)
                    {
                        if (!bAddSeparator)
                            strKey += "|";
                        strKey += m_resource.GetString("IDS_VNC_SERVER", s_resourceCulture);
                        bAddSeparator = false;
                    }
                }
                else
                {
                    strKey += m_resource.GetString("IDS_NONE", s_resourceCulture);
                }
            }
            else
            {
                strKey += m_resource.GetString("IDS_NONE", s_resourceCulture);
            }
            _listProductDetails.Items.Add(strKey);
            
            // The key line is added only for a positive edition, the same condition under which
            // the key was read.
            if (edition > 0)
            {
                strKey = m_resource.GetString("IDS_PRODUCT_KEY", s_resourceCulture);
                strKey += key;
                _listProductDetails.Items.Add(strKey);
            }

            // Days left apply only to certificate licenses, using the same handling as the link
            // query: return 0 shows a localized resource text and 1 the raw value.
            if (edition == 2)
            {
                strKey = m_resource.GetString("IDS_DAYS_LEFT", s_resourceCulture);
                int iRet = PanelSim.psGetProductInfo((int)PanelSim.PS_Attribute.PS_DAYS_LEFT, sbData, ref iSize, false);
                if (iRet == 0)
                {
                    strKey += m_resource.GetString(sbData.ToString(), s_resourceCulture);
                }
                else if (iRet == 1)
                {
                    strKey += sbData;
                }
                _listProductDetails.Items.Add(strKey);             
            }
        }
    }
}
