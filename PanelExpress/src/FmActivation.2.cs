/*
 * Dialog that activates or recovers the software licence from a product key. The user types the
 * key into an upper-casing text box limited to 17 characters, or leaves it blank to reuse a stored
 * key. Clicking Activate/Recover checks that the machine is online, asks for confirmation on keys
 * of 16 characters or fewer, then passes the key to PanelSim.psActivate together with the owner
 * form's key handle and licence field. On success the key is saved to the registry, the dialog
 * closes and the owner reopens its file; on failure the error is shown and the key text is
 * selected for retyping.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;

using PanelExpress;
using PanelSim;

namespace PanelExpress
{
    /// <summary>
    /// Summary description for FmActivation.
    /// </summary>
    public class FmActivation : PEVistaStyleForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblDeclaration;
        private System.Windows.Forms.Label _lblProductKey;
        private System.Windows.Forms.TextBox _txtProductKey;
        private System.Windows.Forms.Label _lblNote1;
        private System.Windows.Forms.Button _btnActivate;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblNote;
        /// <summary>
        /// Unlike the other controls this label is protected, so derived forms can reach it.
        /// </summary>
        protected System.Windows.Forms.Label _lblNote2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblDeclaration = new System.Windows.Forms.Label();
            this._lblProductKey = new System.Windows.Forms.Label();
            this._txtProductKey = new System.Windows.Forms.TextBox();
            this._lblNote1 = new System.Windows.Forms.Label();
            this._btnActivate = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblNote2 = new System.Windows.Forms.Label();
            this._lblNote = new System.Windows.Forms.Label();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this._lblNote);
            this._MainFrame.Controls.Add(this._lblNote2);
            this._MainFrame.Controls.Add(this._btnCancel);
            this._MainFrame.Controls.Add(this._btnActivate);
            this._MainFrame.Controls.Add(this._lblNote1);
            this._MainFrame.Controls.Add(this._lblDeclaration);
            this._MainFrame.Controls.Add(this._lblProductKey);
            this._MainFrame.Controls.Add(this._txtProductKey);
            this._MainFrame.Location = new System.Drawing.Point(5, 28);
            this._MainFrame.Size = new System.Drawing.Size(456, 193);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(9, 7);
            this._lblWndTitle.Size = new System.Drawing.Size(151, 14);
            this._lblWndTitle.Text = "Activation/Recover";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(465, 35);
            // 
            // _lblDeclaration
            // 
            this._lblDeclaration.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblDeclaration.Location = new System.Drawing.Point(12, 7);
            this._lblDeclaration.Name = "_lblDeclaration";
            this._lblDeclaration.Size = new System.Drawing.Size(443, 20);
            this._lblDeclaration.TabIndex = 0;
            this._lblDeclaration.Text = "Please enter the product key to activate the software over the Internet.";
            // 
            // _lblProductKey
            // 
            this._lblProductKey.Location = new System.Drawing.Point(12, 31);
            this._lblProductKey.Name = "_lblProductKey";
            this._lblProductKey.Size = new System.Drawing.Size(81, 16);
            this._lblProductKey.TabIndex = 1;
            this._lblProductKey.Text = "Product Key:";
            // 
            // _txtProductKey
            // 
            this._txtProductKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._txtProductKey.Location = new System.Drawing.Point(98, 28);
            this._txtProductKey.MaxLength = 17;
            this._txtProductKey.Name = "_txtProductKey";
            this._txtProductKey.Size = new System.Drawing.Size(343, 21);
            this._txtProductKey.TabIndex = 2;
            // 
            // _lblNote1
            // 
            this._lblNote1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblNote1.Location = new System.Drawing.Point(58, 55);
            this._lblNote1.Name = "_lblNote1";
            this._lblNote1.Size = new System.Drawing.Size(387, 48);
            this._lblNote1.TabIndex = 5;
            this._lblNote1.Text = "1. The key for Single License is a combination of 16 characters and numbers.  It " +
                "is for one time use only. Please use this ONLY for the target system which you wa" +
                "nt to license.";
            // 
            // _btnActivate
            // 
            this._btnActivate.Location = new System.Drawing.Point(244, 159);
            this._btnActivate.Name = "_btnActivate";
            this._btnActivate.Size = new System.Drawing.Size(117, 21);
            this._btnActivate.TabIndex = 6;
            this._btnActivate.Text = "&Activate/Recover";
            this._btnActivate.UseVisualStyleBackColor = true;
            this._btnActivate.Click += new System.EventHandler(this._btnActivate_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(370, 159);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(71, 21);
            this._btnCancel.TabIndex = 7;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _lblNote2
            // 
            this._lblNote2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblNote2.Location = new System.Drawing.Point(58, 106);
            this._lblNote2.Name = "_lblNote2";
            this._lblNote2.Size = new System.Drawing.Size(387, 48);
            this._lblNote2.TabIndex = 8;
            this._lblNote2.Text = "2. The key for Floating License starts with \"$\" followed by a combination of 16" +
                " characters and numbers. You need to revoke the key from the licensed system bef" +
                "ore reusing it.";
            // 
            // _lblNote
            // 
            this._lblNote.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lblNote.Location = new System.Drawing.Point(12, 55);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(46, 20);
            this._lblNote.TabIndex = 9;
            this._lblNote.Text = "Notes:";
            // 
            // FmActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 227);
            this.Font = new System.Drawing.Font("SimSun", 9F);
            this.Name = "FmActivation";
            this.Text = "FmActivation";
            this.Load += new System.EventHandler(this.FmActivation_Load);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FmActivation()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // These base-form calls follow InitializeComponent, so the controls it added to
            // _MainFrame already exist when they run.
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            ChangeLanguage();

            ShowVistaIcon = false;
        }

        public override void ChangeLanguage() {
            base.ChangeLanguage();
        }
        
        private void _btnActivate_Click(object sender, EventArgs e)
        {
            int dwConnectionFlags = 0;
            Win32.InternetConnectionState dwReserved = 0;
            // With no Internet connection a warning is shown and nothing else happens, so no key
            // is read or sent.
            bool bConnected = Win32.InternetGetConnectedState(ref dwReserved, dwConnectionFlags);
            if (!bConnected) {
                MessageBox.Show(this, m_resource.GetString("IDS_NO_INTERNET_CONNECTED", s_resourceCulture),
                    s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int nLen = 0;

            int r = 0;
            string productKey = _txtProductKey.Text;
            
            // USB dongle
            if(productKey.Length==0) {
                // An empty box falls back to a stored key: from PanelSim when the licence type is
                // USB dongle, otherwise from the current-user registry value written after an
                // earlier success. If neither source yields a value, productKey stays empty.
                if(PanelSim.psGetLicenseType() == (int)PanelSim.LICENSE_TYPE.USB_DONGLE) {
                    
                    StringBuilder prodKeyBuf = new StringBuilder(1024);
                    // A negative return leaves productKey empty; the 1024-character buffer
                    // receives the key otherwise.
                    r = PanelSim.psGetProductInfo((int)PanelSim.PRODUCT_INFO.PRODUCT_KEY, prodKeyBuf, ref nLen, true);
                    if(r >= 0) {
                        productKey = prodKeyBuf.ToString();
                    }
                }
                else {      // from registry
                    if(MainForm.g_regKeyCU != null)
                        productKey = MainForm.g_regKeyCU.GetValue(Properties.Resources.PE_REG_KEY_PRODUCT_KEY, "").ToString();
                }
            }

            // Per the notes, a single-licence key is 16 characters and a floating key is "$" plus
            // 16, so only floating keys of 17 characters skip this Yes/No prompt; an empty key is
            // also asked about. Answering No returns without activating.
            if (productKey.Length <= 16) {
                string strTitle = string.Format(m_resource.GetString("IDS_ACTIVATE_CONFIRMATION_TITLE", s_resourceCulture), s_strPanelExpressTitle);
                if (MessageBox.Show(this, m_resource.GetString("IDS_ACTIVATE_CONFIRMATION", s_resourceCulture),
                    strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }
            }

            Cursor cBackup = this.Cursor;
            // psActivate runs on the UI thread, so the wait cursor stays visible for the whole
            // call and is restored right after it.
            this.Cursor = Cursors.WaitCursor;

            string strMessage = string.Empty;

            // Owner must be a MainForm; its m_uLicense is passed by ref so the call can write the
            // resulting licence back into it.
            r = PanelSim.psActivate((IntPtr)(Owner as MainForm).m_u32KeyHandle, productKey, ref (Owner as MainForm).m_uLicense);
            
            this.Cursor = cBackup;
            switch (r) {
                // Return values 0 and 1 both count as success; every other value goes to the
                // failure branch.
                case 0:
                case 1:
                    strMessage = m_resource.GetString("IDS_ACTIVATE_DONE", s_resourceCulture);
                    MessageBox.Show(this, strMessage, 
                        s_strPanelExpressTitle, MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    DialogResult = DialogResult.OK;
                    
                    // The key is stored only after a successful activation, so a later click with
                    // an empty box reuses it from the registry.
                    if (MainForm.g_regKeyCU != null)
                        MainForm.g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_PRODUCT_KEY, productKey);

                    this.Close();
                    (Owner as MainForm).OpenPE3File();
                    break;
                default:
                    // The failure text is built from the IDS_ACTIVATE_FAILED resource filled in
                    // with PanelSim's last error, and the focused, selected key text lets the user
                    // type over it at once.
                    strMessage = string.Format(m_resource.GetString("IDS_ACTIVATE_FAILED", s_resourceCulture),
                        PanelSim.psGetLastError());
                    MessageBox.Show(this, strMessage, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtProductKey.Focus();
                    _txtProductKey.SelectAll();
                    break;
            }
        }
        private void FmActivation_Load(object sender, EventArgs e) {

        }

    }
}
