/*
 * Dialog that activates or recovers a product license over the Internet. The Activate button
 * handler first checks connectivity. It then takes the key from the text box; if the box is empty,
 * it uses a stored key instead, from PanelSim for a single license or from the profile otherwise.
 * After a confirmation prompt for short keys, it calls PanelSim.psActivate. That call works
 * directly on fields of the owning MainForm, so the dialog must be shown with a MainForm as Owner.
 * On success the key is saved to the profile and the owner opens a PE3 file; on failure the error
 * number is shown, plus the licensed computer's name for one specific error.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace PanelExpress
{
    public class FmActivation : PanelExpress.PEVistaStyleForm
    {
        private System.Windows.Forms.Label _lblDeclaration;
        private System.Windows.Forms.Label _lblProductKey;
        private System.Windows.Forms.TextBox _txtProductKey;
        private System.Windows.Forms.Label _lblNote1;
        private System.Windows.Forms.Button _btnActivate;
        private System.Windows.Forms.Button _btnCancel;
        private Label _lblNote;
        protected Label _lblNote2;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first because the layout, region and brush steps work on
        /// the controls it creates.
        /// </summary>
        public FmActivation()
        {
            InitializeComponent();
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();

            ChangeLanguage();
           
            // Hides the title-bar icon that the base style would otherwise draw.
            ShowVistaIcon = false;
        }

        public override void ChangeLanguage()
        {
            base.ChangeLanguage();
        }

        private void _btnActivate_Click(object sender, System.EventArgs e)
        {
            Win32.InternetConnectionState connectionStatus = 0; //for check if there is network available
            // Stops before any key lookup or activation call when the system reports no Internet
            // connection.
            if (Win32.InternetGetConnectedState(ref connectionStatus, 0) == false)
            {
                MessageBox.Show(this, m_resource.GetString("IDS_NO_INTERNET_CONNECTED", s_resourceCulture),
                    s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int ipLength = 0;
            int retVal = 0;
            String productKey = _txtProductKey.Text;
            if (productKey.Length == 0) // reactivate or recover
            {
                if (PanelSim.psGetLicenseType() == 2) // single license
                {
                    // The buffer holds up to 1024 characters; only a negative return leaves
                    // productKey as the empty typed text.
                    StringBuilder keyWord = new StringBuilder(1024);
                    retVal = PanelSim.psGetProductInfo(4, keyWord, ref ipLength, true);
                    if (retVal >= 0)
                        productKey = keyWord.ToString();
                }
                else
                {
                    // Without an ini path no profile is read, so productKey stays empty and the
                    // confirmation below still appears.
                    if ((MainForm.g_iniFilePath) != null) 
                        productKey = Profile.GetOption(Properties.Resources.PE_REG_KEY_PRODUCT_KEY);
                }
            }

            // Empty keys and keys of up to 16 characters need a Yes before activating. The box
            // allows 17 characters, so a "$" plus 16 characters, as the floating-license note
            // describes, skips the prompt.
            if (productKey.Length <= 16)
            {
                String strTitle = String.Format(m_resource.GetString("IDS_ACTIVATE_CONFIRMATION_TITLE", s_resourceCulture), s_strPanelExpressTitle);
                if (MessageBox.Show(this, m_resource.GetString("IDS_ACTIVATE_CONFIRMATION", s_resourceCulture), strTitle,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            Cursor svrCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            String strMsg = string.Empty;
            // Owner must be a MainForm; the cast throws otherwise, and the result is written
            // straight into its m_uLicense field.
            retVal = PanelSim.psActivate((IntPtr)(((MainForm)Owner).m_u32KeyHandle), productKey, ref ((MainForm)Owner).m_uLicense); //invoke API to do activation, fill in the  license info ((MainForm)Owner).m_uLicense)
            Cursor = svrCursor;
            // Both return values 0 and 1 count as success.
            if (retVal == 0 || retVal == 1)
            {
                strMsg = m_resource.GetString("IDS_ACTIVATE_DONE", s_resourceCulture);
                MessageBox.Show(this, strMsg, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult is set before Close so the caller's ShowDialog returns OK.
                DialogResult = DialogResult.OK; //activation succeeds, close the dialog
                // Saving the key lets a later activation with an empty box reuse it through the
                // profile read above.
                if ((MainForm.g_iniFilePath) != null)
                    Profile.SetOption(Properties.Resources.PE_REG_KEY_PRODUCT_KEY, productKey); //keep the product key on current computer
                Close();
                ((MainForm)Owner).OpenPE3File();
                return;
            }
            else
            {
                int errcode = PanelSim.psGetLastError(); //get activation error number
                strMsg = String.Format(m_resource.GetString("IDS_ACTIVATE_FAILED", s_resourceCulture), errcode);//if failed, get error message
                if (errcode == 1795) //show the computer name where license has been activated
                {
                    StringBuilder licensedInfo = new StringBuilder(1024);
                    PanelSim.psGetLicensedComputerInfo(productKey, licensedInfo);
                    // For example "x<machineName>PC1</machineName>" splits into "x", "PC1" and "",
                    // so result[1] is the machine name; a reply without the tags gives one element
                    // and adds nothing.
                    string[] result = licensedInfo.ToString().Split(new string[] { "<machineName>", "</machineName>" }, StringSplitOptions.None);
                    if (result.Length > 1)
                    {
                        strMsg += "\r\n";
                        strMsg += String.Format(m_resource.GetString("IDS_CURRENT_ON_COMPUTER_NAME", s_resourceCulture), result[1]);
                    }
                }
                MessageBox.Show(this, strMsg, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Puts focus on the key and selects it so the user can retype it after the error.
                _txtProductKey.Focus();
                _txtProductKey.SelectAll();
            }
        }

        private void FmActivation_Load(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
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
            this._lblNote1.Text = "1. The key for Single License is a combination of 16 characters and numbers.  It i" +
    "s for one time use only. Please use this ONLY for the target system which you wa" +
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
            this._lblNote2.Text = "2. The key for Floating License starts with \"$\" followed by a combination of 16 " +
    "characters and numbers. You need to revoke the key from the licensed system befo" +
    "re reusing it.";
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
        #endregion
        #endregion
    }
}
