/*
 * Runs the options dialog for the panel runtime. Construction builds the controls and loads each
 * stored option into the check boxes and radio buttons. It uses defaults when MainForm.g_regKeyCU
 * is null, and otherwise reads Profile, the HKCU key and an HKLM run path. It then takes a
 * positional snapshot of the Options page and fills the interval list. On OK the same walk
 * compares the current states with that snapshot: a changed password box first asks for a password
 * through FmEnterPassword, and any change writes every option back and pushes it into the owning
 * MainForm. Shown fills the General tab from the owner, and Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using Microsoft.Win32;
using System.Reflection;
using System.IO;

namespace PanelExpress
{
    //----------------------------------------------------------
    // OPTIONS DIALOG - DECLARATION / FORM CONSTRUCTION FUNCTION
    //----------------------------------------------------------

    public class FmOptions : PEVistaStyleForm
    {
        #region Constants
        /// <summary>
        /// Indices into _cmbLanguage items; index 0 is "Auto".
        /// </summary>
        protected const int CMB_NUM_LANG_EN = 1;
        /// <summary>
        /// These values follow the order of the four items that InitializeComponent adds to
        /// _cmbLanguage: English at 1, Chinese (Simplified) at 2 and Chinese (Traditional) at 3.
        /// Reordering those items means changing these constants too.
        /// </summary>
        protected const int CMB_NUM_LANG_CHS = 2;
        protected const int CMB_NUM_LANG_CHT = 3;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds two tabs. General shows read-only file, panel and version text that
        /// FmOptions_Shown fills. Options holds the editable settings that the snapshot and the OK
        /// comparison walk.
        /// </summary>
        private System.Windows.Forms.TabControl _tblCtrlOptions;
        private System.Windows.Forms.TabPage _tbpgGeneral;
        private System.Windows.Forms.TabPage _tbpgOptions;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Label _lblLanguage;
        private System.Windows.Forms.Label _lblPanelName;
        private System.Windows.Forms.Label _lblFileName;
        private System.Windows.Forms.TextBox _txtPanelName;
        private System.Windows.Forms.TextBox _txtFileName;
        private System.Windows.Forms.ComboBox _cmbLanguage;
        private System.Windows.Forms.CheckBox _chkbWndOnTop;
        private System.Windows.Forms.CheckBox _chkbWndUnresizable;
        private System.Windows.Forms.CheckBox _chkbForceClose;
        private System.Windows.Forms.CheckBox _chkbCaptionBar;
        private System.Windows.Forms.CheckBox _chkbAutoRun;
        private System.Windows.Forms.CheckBox _chkbDirectRun;
        private System.Windows.Forms.CheckBox _chkbUseKey;
        private System.Windows.Forms.CheckBox _chkbSimulator;
        private System.Windows.Forms.CheckBox _chkAlwaysFullScreen;
        private System.Windows.Forms.CheckBox _chkAutoFullScreen;
        private System.Windows.Forms.CheckBox _chkErrMsg;
        private System.Windows.Forms.TextBox _txtVersion;
        private System.Windows.Forms.Label _lblVersion;
        /// <summary>
        /// Found in _btnOk_Click by its Name string, not by this field, and shown or hidden in
        /// FmOptions_Shown depending on whether a file is loaded.
        /// </summary>
        private System.Windows.Forms.CheckBox _chkbPsw2Stop;
        private System.Windows.Forms.RadioButton _radShutdownPC;
        private System.Windows.Forms.RadioButton _radCloseProg;
        private System.Windows.Forms.RadioButton _radRtn2Startup;
        /// <summary>
        /// Contains the three after-stop radio buttons. They are stored as codes 0, 1 and 2, and
        /// because they share this container, checking one clears the others.
        /// </summary>
        private System.Windows.Forms.GroupBox _gbAfterStopApp;
        /// <summary>
        /// Hidden until _chkConnectDB is checked. With _radManulDB it sits directly on the Options
        /// page, so the two of them form one exclusive pair.
        /// </summary>
        private System.Windows.Forms.RadioButton _radAutoDB;
        private System.Windows.Forms.CheckBox _chkConnectDB;
        private System.Windows.Forms.Label _lblMinutes;
        /// <summary>
        /// Starts empty and disabled. InitializeForm fills it from m_DBTimer after the snapshot,
        /// and _chkConnectDB_CheckedChanged enables it.
        /// </summary>
        private System.Windows.Forms.ComboBox _cmbDBTimer;
        private System.Windows.Forms.RadioButton _radManulDB;
        private System.Windows.Forms.CheckBox _chkbAcceptCmdArgs;
        private System.Windows.Forms.CheckBox _chkDisableHotkey;
        private System.Windows.Forms.CheckBox _chkDisableSystemHotkey;
        #endregion

        #region Overrides
        /// <summary>
        /// Releases components only on an explicit Dispose, when disposing is true. The base call
        /// then disposes the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tblCtrlOptions = new System.Windows.Forms.TabControl();
            this._tbpgGeneral = new System.Windows.Forms.TabPage();
            this._txtVersion = new System.Windows.Forms.TextBox();
            this._lblVersion = new System.Windows.Forms.Label();
            this._txtPanelName = new System.Windows.Forms.TextBox();
            this._txtFileName = new System.Windows.Forms.TextBox();
            this._lblPanelName = new System.Windows.Forms.Label();
            this._lblFileName = new System.Windows.Forms.Label();
            this._tbpgOptions = new System.Windows.Forms.TabPage();
            this._chkbAcceptCmdArgs = new System.Windows.Forms.CheckBox();
            this._chkbWndUnresizable = new System.Windows.Forms.CheckBox();
            this._chkbSimulator = new System.Windows.Forms.CheckBox();
            this._chkDisableHotkey = new System.Windows.Forms.CheckBox();
            this._gbAfterStopApp = new System.Windows.Forms.GroupBox();
            this._radRtn2Startup = new System.Windows.Forms.RadioButton();
            this._radShutdownPC = new System.Windows.Forms.RadioButton();
            this._radCloseProg = new System.Windows.Forms.RadioButton();
            this._chkbUseKey = new System.Windows.Forms.CheckBox();
            this._chkbPsw2Stop = new System.Windows.Forms.CheckBox();
            this._chkErrMsg = new System.Windows.Forms.CheckBox();
            this._chkAutoFullScreen = new System.Windows.Forms.CheckBox();
            this._chkbAutoRun = new System.Windows.Forms.CheckBox();
            this._chkbDirectRun = new System.Windows.Forms.CheckBox();
            this._chkbForceClose = new System.Windows.Forms.CheckBox();
            this._chkbCaptionBar = new System.Windows.Forms.CheckBox();
            this._chkbWndOnTop = new System.Windows.Forms.CheckBox();
            this._chkAlwaysFullScreen = new System.Windows.Forms.CheckBox();
            this._cmbLanguage = new System.Windows.Forms.ComboBox();
            this._lblLanguage = new System.Windows.Forms.Label();
            this._btnOk = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._chkDisableSystemHotkey = new System.Windows.Forms.CheckBox();
            this._radManulDB = new System.Windows.Forms.RadioButton();
            this._lblMinutes = new System.Windows.Forms.Label();
            this._cmbDBTimer = new System.Windows.Forms.ComboBox();
            this._radAutoDB = new System.Windows.Forms.RadioButton();
            this._chkConnectDB = new System.Windows.Forms.CheckBox();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this._tblCtrlOptions.SuspendLayout();
            this._tbpgGeneral.SuspendLayout();
            this._tbpgOptions.SuspendLayout();
            this._gbAfterStopApp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this._tblCtrlOptions);
            this._MainFrame.Controls.Add(this._btnOk);
            this._MainFrame.Controls.Add(this._btnCancel);
            this._MainFrame.Controls.Add(this._cmbLanguage);
            this._MainFrame.Controls.Add(this._lblLanguage);
            this._MainFrame.Location = new System.Drawing.Point(3, 31);
            this._MainFrame.Size = new System.Drawing.Size(650, 343);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(9, 6);
            this._lblWndTitle.Size = new System.Drawing.Size(63, 14);
            this._lblWndTitle.Text = "Options";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(1528, 35);
            // 
            // _tblCtrlOptions
            // 
            this._tblCtrlOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this._tblCtrlOptions.Controls.Add(this._tbpgGeneral);
            this._tblCtrlOptions.Controls.Add(this._tbpgOptions);
            this._tblCtrlOptions.Location = new System.Drawing.Point(10, 7);
            this._tblCtrlOptions.Name = "_tblCtrlOptions";
            this._tblCtrlOptions.SelectedIndex = 0;
            this._tblCtrlOptions.Size = new System.Drawing.Size(633, 298);
            this._tblCtrlOptions.TabIndex = 0;
            // 
            // _tbpgGeneral
            // 
            this._tbpgGeneral.Controls.Add(this._txtVersion);
            this._tbpgGeneral.Controls.Add(this._lblVersion);
            this._tbpgGeneral.Controls.Add(this._txtPanelName);
            this._tbpgGeneral.Controls.Add(this._txtFileName);
            this._tbpgGeneral.Controls.Add(this._lblPanelName);
            this._tbpgGeneral.Controls.Add(this._lblFileName);
            this._tbpgGeneral.Location = new System.Drawing.Point(4, 22);
            this._tbpgGeneral.Name = "_tbpgGeneral";
            this._tbpgGeneral.Padding = new System.Windows.Forms.Padding(3);
            this._tbpgGeneral.Size = new System.Drawing.Size(625, 255);
            this._tbpgGeneral.TabIndex = 0;
            this._tbpgGeneral.Text = "General";
            this._tbpgGeneral.UseVisualStyleBackColor = true;
            // 
            // _txtVersion
            // 
            this._txtVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._txtVersion.Location = new System.Drawing.Point(90, 69);
            this._txtVersion.Name = "_txtVersion";
            this._txtVersion.ReadOnly = true;
            this._txtVersion.Size = new System.Drawing.Size(511, 21);
            this._txtVersion.TabIndex = 9;
            // 
            // _lblVersion
            // 
            this._lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._lblVersion.AutoSize = true;
            this._lblVersion.Location = new System.Drawing.Point(14, 72);
            this._lblVersion.Name = "_lblVersion";
            this._lblVersion.Size = new System.Drawing.Size(53, 12);
            this._lblVersion.TabIndex = 8;
            this._lblVersion.Text = "Version:";
            // 
            // _txtPanelName
            // 
            this._txtPanelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._txtPanelName.Location = new System.Drawing.Point(91, 41);
            this._txtPanelName.Name = "_txtPanelName";
            this._txtPanelName.ReadOnly = true;
            this._txtPanelName.Size = new System.Drawing.Size(511, 21);
            this._txtPanelName.TabIndex = 7;
            // 
            // _txtFileName
            // 
            this._txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._txtFileName.Location = new System.Drawing.Point(91, 14);
            this._txtFileName.Name = "_txtFileName";
            this._txtFileName.ReadOnly = true;
            this._txtFileName.Size = new System.Drawing.Size(511, 21);
            this._txtFileName.TabIndex = 6;
            // 
            // _lblPanelName
            // 
            this._lblPanelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._lblPanelName.AutoSize = true;
            this._lblPanelName.Location = new System.Drawing.Point(14, 44);
            this._lblPanelName.Name = "_lblPanelName";
            this._lblPanelName.Size = new System.Drawing.Size(71, 12);
            this._lblPanelName.TabIndex = 1;
            this._lblPanelName.Text = "Panel name:";
            // 
            // _lblFileName
            // 
            this._lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._lblFileName.AutoSize = true;
            this._lblFileName.Location = new System.Drawing.Point(14, 17);
            this._lblFileName.Name = "_lblFileName";
            this._lblFileName.Size = new System.Drawing.Size(65, 12);
            this._lblFileName.TabIndex = 0;
            this._lblFileName.Text = "File name:";
            // 
            // _tbpgOptions
            // 
            this._tbpgOptions.Controls.Add(this._chkDisableSystemHotkey);
            this._tbpgOptions.Controls.Add(this._chkbAcceptCmdArgs);
            this._tbpgOptions.Controls.Add(this._chkbWndUnresizable);
            this._tbpgOptions.Controls.Add(this._chkbSimulator);
            this._tbpgOptions.Controls.Add(this._chkDisableHotkey);
            this._tbpgOptions.Controls.Add(this._gbAfterStopApp);
            this._tbpgOptions.Controls.Add(this._chkbUseKey);
            this._tbpgOptions.Controls.Add(this._chkbPsw2Stop);
            this._tbpgOptions.Controls.Add(this._chkErrMsg);
            this._tbpgOptions.Controls.Add(this._chkAutoFullScreen);
            this._tbpgOptions.Controls.Add(this._chkbAutoRun);
            this._tbpgOptions.Controls.Add(this._chkbDirectRun);
            this._tbpgOptions.Controls.Add(this._chkbForceClose);
            this._tbpgOptions.Controls.Add(this._chkbCaptionBar);
            this._tbpgOptions.Controls.Add(this._chkbWndOnTop);
            this._tbpgOptions.Controls.Add(this._chkAlwaysFullScreen);
            this._tbpgOptions.Controls.Add(this._radManulDB);
            this._tbpgOptions.Controls.Add(this._lblMinutes);
            this._tbpgOptions.Controls.Add(this._cmbDBTimer);
            this._tbpgOptions.Controls.Add(this._radAutoDB);
            this._tbpgOptions.Controls.Add(this._chkConnectDB);
            this._tbpgOptions.Location = new System.Drawing.Point(4, 22);
            this._tbpgOptions.Name = "_tbpgOptions";
            this._tbpgOptions.Padding = new System.Windows.Forms.Padding(3);
            this._tbpgOptions.Size = new System.Drawing.Size(625, 272);
            this._tbpgOptions.TabIndex = 1;
            this._tbpgOptions.Text = "Options";
            this._tbpgOptions.UseVisualStyleBackColor = true;
            // 
            // _chkConnectDB
            // 
            this._chkConnectDB.AutoSize = true;
            this._chkConnectDB.Location = new System.Drawing.Point(12, 220);
            this._chkConnectDB.Name = "_chkConnectDB";
            this._chkConnectDB.Size = new System.Drawing.Size(144, 16);
            this._chkConnectDB.TabIndex = 16;
            this._chkConnectDB.Text = "Connect Database in ";
            this._chkConnectDB.UseVisualStyleBackColor = true;
            this._chkConnectDB.CheckedChanged += new System.EventHandler(this._chkConnectDB_CheckedChanged);
            // 
            // _radAutoDB
            // 
            this._radAutoDB.AutoSize = true;
            this._radAutoDB.Location = new System.Drawing.Point(31, 244);
            this._radAutoDB.Name = "_radAutoDB";
            this._radAutoDB.Size = new System.Drawing.Size(77, 16);
            this._radAutoDB.TabIndex = 19;
            this._radAutoDB.TabStop = true;
            this._radAutoDB.Text = "Automatic";
            this._radAutoDB.UseVisualStyleBackColor = true;
            this._radAutoDB.Visible = false;
            this._radAutoDB.CheckedChanged += new System.EventHandler(this._radAutoRunDB_CheckedChanged);
            // 
            // _cmbDBTimer
            // 
            this._cmbDBTimer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbDBTimer.Enabled = false;
            this._cmbDBTimer.FormattingEnabled = true;
            this._cmbDBTimer.Location = new System.Drawing.Point(162, 218);
            this._cmbDBTimer.Name = "_cmbDBTimer";
            this._cmbDBTimer.Size = new System.Drawing.Size(58, 20);
            this._cmbDBTimer.TabIndex = 17;
            this._cmbDBTimer.SelectedIndexChanged += new System.EventHandler(this._cmbDBTimer_SelectedIndexChanged);
            // 
            // _radManulDB
            // 
            this._radManulDB.AutoSize = true;
            this._radManulDB.Location = new System.Drawing.Point(152, 244);
            this._radManulDB.Name = "_radManulDB";
            this._radManulDB.Size = new System.Drawing.Size(59, 16);
            this._radManulDB.TabIndex = 20;
            this._radManulDB.TabStop = true;
            this._radManulDB.Text = "Manual";
            this._radManulDB.UseVisualStyleBackColor = true;
            this._radManulDB.Visible = false;
            this._radManulDB.CheckedChanged += new System.EventHandler(this.radManulRunDB_CheckedChanged);
            // 
            // _lblMinutes
            // 
            this._lblMinutes.AutoSize = true;
            this._lblMinutes.Location = new System.Drawing.Point(226, 220);
            this._lblMinutes.Name = "_lblMinutes";
            this._lblMinutes.Size = new System.Drawing.Size(47, 12);
            this._lblMinutes.TabIndex = 18;
            this._lblMinutes.Text = "minutes";
            // 
            // _chkbAcceptCmdArgs
            // 
            this._chkbAcceptCmdArgs.AutoSize = true;
            this._chkbAcceptCmdArgs.Location = new System.Drawing.Point(393, 11);
            this._chkbAcceptCmdArgs.Name = "_chkbAcceptCmdArgs";
            this._chkbAcceptCmdArgs.Size = new System.Drawing.Size(198, 16);
            this._chkbAcceptCmdArgs.TabIndex = 2;
            this._chkbAcceptCmdArgs.Text = "Accept Command-line Arguments";
            this._chkbAcceptCmdArgs.UseVisualStyleBackColor = true;
            // 
            // _chkbWndUnresizable
            // 
            this._chkbWndUnresizable.AutoSize = true;
            this._chkbWndUnresizable.Location = new System.Drawing.Point(469, 214);
            this._chkbWndUnresizable.Name = "_chkbWndUnresizable";
            this._chkbWndUnresizable.Size = new System.Drawing.Size(132, 16);
            this._chkbWndUnresizable.TabIndex = 23;
            this._chkbWndUnresizable.Text = "Window Unresizable";
            this._chkbWndUnresizable.UseVisualStyleBackColor = true;
            this._chkbWndUnresizable.Visible = false;
            // 
            // _chkbSimulator
            // 
            this._chkbSimulator.AutoSize = true;
            this._chkbSimulator.Location = new System.Drawing.Point(504, 168);
            this._chkbSimulator.Name = "_chkbSimulator";
            this._chkbSimulator.Size = new System.Drawing.Size(78, 16);
            this._chkbSimulator.TabIndex = 21;
            this._chkbSimulator.Text = "Simulator";
            this._chkbSimulator.UseVisualStyleBackColor = true;
            this._chkbSimulator.Visible = false;
            // 
            // _chkDisableHotkey
            // 
            this._chkDisableHotkey.AutoSize = true;
            this._chkDisableHotkey.Location = new System.Drawing.Point(12, 11);
            this._chkDisableHotkey.Name = "_chkDisableHotkey";
            this._chkDisableHotkey.Size = new System.Drawing.Size(276, 16);
            this._chkDisableHotkey.TabIndex = 1;
            this._chkDisableHotkey.Text = "Disable Alt+F4, Alt+Esc, Alt+Tab, Ctrl+Esc";
            this._chkDisableHotkey.UseVisualStyleBackColor = true;
            // 
            // _gbAfterStopApp
            // 
            this._gbAfterStopApp.Controls.Add(this._radRtn2Startup);
            this._gbAfterStopApp.Controls.Add(this._radShutdownPC);
            this._gbAfterStopApp.Controls.Add(this._radCloseProg);
            this._gbAfterStopApp.Location = new System.Drawing.Point(13, 161);
            this._gbAfterStopApp.Name = "_gbAfterStopApp";
            this._gbAfterStopApp.Size = new System.Drawing.Size(482, 49);
            this._gbAfterStopApp.TabIndex = 12;
            this._gbAfterStopApp.TabStop = false;
            this._gbAfterStopApp.Text = "After stopping the application";
            // 
            // _radRtn2Startup
            // 
            this._radRtn2Startup.AutoSize = true;
            this._radRtn2Startup.Location = new System.Drawing.Point(15, 21);
            this._radRtn2Startup.Name = "_radRtn2Startup";
            this._radRtn2Startup.Size = new System.Drawing.Size(167, 16);
            this._radRtn2Startup.TabIndex = 13;
            this._radRtn2Startup.TabStop = true;
            this._radRtn2Startup.Text = "Return to startup Screen";
            this._radRtn2Startup.UseVisualStyleBackColor = true;
            // 
            // _radShutdownPC
            // 
            this._radShutdownPC.AutoSize = true;
            this._radShutdownPC.Location = new System.Drawing.Point(323, 21);
            this._radShutdownPC.Name = "_radShutdownPC";
            this._radShutdownPC.Size = new System.Drawing.Size(149, 16);
            this._radShutdownPC.TabIndex = 15;
            this._radShutdownPC.TabStop = true;
            this._radShutdownPC.Text = "Shutdown the machine";
            this._radShutdownPC.UseVisualStyleBackColor = true;
            // 
            // _radCloseProg
            // 
            this._radCloseProg.AutoSize = true;
            this._radCloseProg.Location = new System.Drawing.Point(190, 21);
            this._radCloseProg.Name = "_radCloseProg";
            this._radCloseProg.Size = new System.Drawing.Size(125, 16);
            this._radCloseProg.TabIndex = 14;
            this._radCloseProg.TabStop = true;
            this._radCloseProg.Text = "Close the program";
            this._radCloseProg.UseVisualStyleBackColor = true;
            // 
            // _chkbUseKey
            // 
            this._chkbUseKey.AutoSize = true;
            this._chkbUseKey.Location = new System.Drawing.Point(504, 192);
            this._chkbUseKey.Name = "_chkbUseKey";
            this._chkbUseKey.Size = new System.Drawing.Size(96, 16);
            this._chkbUseKey.TabIndex = 22;
            this._chkbUseKey.Text = "Use Keyboard";
            this._chkbUseKey.UseVisualStyleBackColor = true;
            this._chkbUseKey.Visible = false;
            // 
            // _chkbPsw2Stop
            // 
            this._chkbPsw2Stop.AutoSize = true;
            this._chkbPsw2Stop.Location = new System.Drawing.Point(12, 141);
            this._chkbPsw2Stop.Name = "_chkbPsw2Stop";
            this._chkbPsw2Stop.Size = new System.Drawing.Size(222, 16);
            this._chkbPsw2Stop.TabIndex = 11;
            this._chkbPsw2Stop.Text = "Need password to stop application";
            this._chkbPsw2Stop.UseVisualStyleBackColor = true;
            // 
            // _chkErrMsg
            // 
            this._chkErrMsg.AutoSize = true;
            this._chkErrMsg.Location = new System.Drawing.Point(12, 119);
            this._chkErrMsg.Name = "_chkErrMsg";
            this._chkErrMsg.Size = new System.Drawing.Size(228, 16);
            this._chkErrMsg.TabIndex = 9;
            this._chkErrMsg.Text = "Pop up communication error message";
            this._chkErrMsg.UseVisualStyleBackColor = true;
            // 
            // _chkAutoFullScreen
            // 
            this._chkAutoFullScreen.AutoSize = true;
            this._chkAutoFullScreen.Location = new System.Drawing.Point(12, 53);
            this._chkAutoFullScreen.Name = "_chkAutoFullScreen";
            this._chkAutoFullScreen.Size = new System.Drawing.Size(228, 16);
            this._chkAutoFullScreen.TabIndex = 3;
            this._chkAutoFullScreen.Text = "Start application with full screen";
            this._chkAutoFullScreen.UseVisualStyleBackColor = true;
            // 
            // _chkbAutoRun
            // 
            this._chkbAutoRun.AutoSize = true;
            this._chkbAutoRun.Location = new System.Drawing.Point(12, 75);
            this._chkbAutoRun.Name = "_chkbAutoRun";
            this._chkbAutoRun.Size = new System.Drawing.Size(366, 16);
            this._chkbAutoRun.TabIndex = 5;
            this._chkbAutoRun.Text = "Run application automatically when the Windows is started";
            this._chkbAutoRun.UseVisualStyleBackColor = true;
            // 
            // _chkbDirectRun
            // 
            this._chkbDirectRun.AutoSize = true;
            this._chkbDirectRun.Location = new System.Drawing.Point(12, 97);
            this._chkbDirectRun.Name = "_chkbDirectRun";
            this._chkbDirectRun.Size = new System.Drawing.Size(336, 16);
            this._chkbDirectRun.TabIndex = 7;
            this._chkbDirectRun.Text = "Run application directly when the program is started";
            this._chkbDirectRun.UseVisualStyleBackColor = true;
            // 
            // _chkbForceClose
            // 
            this._chkbForceClose.AutoSize = true;
            this._chkbForceClose.Location = new System.Drawing.Point(393, 97);
            this._chkbForceClose.Name = "_chkbForceClose";
            this._chkbForceClose.Size = new System.Drawing.Size(180, 16);
            this._chkbForceClose.TabIndex = 10;
            this._chkbForceClose.Text = "Force to close the program";
            this._chkbForceClose.UseVisualStyleBackColor = true;
            // 
            // _chkbCaptionBar
            // 
            this._chkbCaptionBar.AutoSize = true;
            this._chkbCaptionBar.Location = new System.Drawing.Point(393, 31);
            this._chkbCaptionBar.Name = "_chkbCaptionBar";
            this._chkbCaptionBar.Size = new System.Drawing.Size(120, 16);
            this._chkbCaptionBar.TabIndex = 4;
            this._chkbCaptionBar.Text = "Show caption bar";
            this._chkbCaptionBar.UseVisualStyleBackColor = true;
            // 
            // _chkbWndOnTop
            // 
            this._chkbWndOnTop.AutoSize = true;
            this._chkbWndOnTop.Location = new System.Drawing.Point(393, 75);
            this._chkbWndOnTop.Name = "_chkbWndOnTop";
            this._chkbWndOnTop.Size = new System.Drawing.Size(126, 16);
            this._chkbWndOnTop.TabIndex = 8;
            this._chkbWndOnTop.Text = "Always on the top";
            this._chkbWndOnTop.UseVisualStyleBackColor = true;
            // 
            // _chkAlwaysFullScreen
            // 
            this._chkAlwaysFullScreen.AutoSize = true;
            this._chkAlwaysFullScreen.Location = new System.Drawing.Point(393, 53);
            this._chkAlwaysFullScreen.Name = "_chkAlwaysFullScreen";
            this._chkAlwaysFullScreen.Size = new System.Drawing.Size(132, 16);
            this._chkAlwaysFullScreen.TabIndex = 6;
            this._chkAlwaysFullScreen.Text = "Full screen always";
            this._chkAlwaysFullScreen.UseVisualStyleBackColor = true;
            // 
            // _cmbLanguage
            // 
            this._cmbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this._cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbLanguage.FormattingEnabled = true;
            this._cmbLanguage.Items.AddRange(new object[] {
            "Auto",
            "English",
            "Chinese (Simplified)",
            "Chinese (Traditional)"});
            this._cmbLanguage.Location = new System.Drawing.Point(179, 313);
            this._cmbLanguage.Name = "_cmbLanguage";
            this._cmbLanguage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._cmbLanguage.Size = new System.Drawing.Size(146, 20);
            this._cmbLanguage.TabIndex = 8;
            this._cmbLanguage.Visible = false;
            // 
            // _lblLanguage
            // 
            this._lblLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this._lblLanguage.AutoSize = true;
            this._lblLanguage.Location = new System.Drawing.Point(108, 316);
            this._lblLanguage.Name = "_lblLanguage";
            this._lblLanguage.Size = new System.Drawing.Size(59, 12);
            this._lblLanguage.TabIndex = 2;
            this._lblLanguage.Text = "Language:";
            this._lblLanguage.Visible = false;
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this._btnOk.Location = new System.Drawing.Point(451, 310);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(92, 25);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this._btnCancel.Location = new System.Drawing.Point(549, 310);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(92, 25);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _chkDisableSystemHotkey
            // 
            this._chkDisableSystemHotkey.AutoSize = true;
            this._chkDisableSystemHotkey.Location = new System.Drawing.Point(12, 31);
            this._chkDisableSystemHotkey.Name = "_chkDisableSystemHotkey";
            this._chkDisableSystemHotkey.Size = new System.Drawing.Size(162, 16);
            this._chkDisableSystemHotkey.TabIndex = 24;
            this._chkDisableSystemHotkey.Text = "Disable Ctrl+Alt+Delete";
            this._chkDisableSystemHotkey.UseVisualStyleBackColor = true;
            // 
            // FmOptions
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(657, 378);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "FmOptions";
            this.Text = "FmOptions";
            this.Shown += new System.EventHandler(this.FmOptions_Shown);
            this._MainFrame.ResumeLayout(false);
            this._MainFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this._tblCtrlOptions.ResumeLayout(false);
            this._tbpgGeneral.ResumeLayout(false);
            this._tbpgGeneral.PerformLayout();
            this._tbpgOptions.ResumeLayout(false);
            this._tbpgOptions.PerformLayout();
            this._gbAfterStopApp.ResumeLayout(false);
            this._gbAfterStopApp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Private members
        /// <summary>
        /// Snapshot of the Options page taken after loading, indexed in Controls order. The sizes
        /// equal the number of check boxes (16) and radio buttons (5, three of them inside
        /// _gbAfterStopApp) on that page.
        /// </summary>
        private bool[] m_chkChecked = new bool[16];
        /// <summary>
        /// With the designer's Controls order, m_chkChecked index 6 is _chkbPsw2Stop and index 15
        /// is _chkConnectDB. m_radChecked holds the group box's Rtn2Startup, ShutdownPC and
        /// CloseProg at 0 to 2, then _radManulDB at 3 and _radAutoDB at 4.
        /// </summary>
        private bool[] m_radChecked = new bool[5];
        /// <summary>
        /// Interval choices in minutes, in list order; InitializeForm loops over exactly 7 entries.
        /// </summary>
        public int [] m_DBTimer = new int[7]{5,10,20,30,40,50,60};
        #endregion
        //-------------------------------------------------
        // OPTIONS DIALOG - OTHER FUNCTIONS (NON-OVERRIDE)
        //-------------------------------------------------

        #region Non-Overrides
        public FmOptions()
            : base()
        {
            // All loading happens during construction, so each new FmOptions shows the values
            // stored at the moment it is created.
            InitializeForm();
        }
        /// <summary>
        /// InitializeComponent must run first, because every later step uses the controls it
        /// creates.
        /// </summary>
        private void InitializeForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            // Sets controls' text and resizes the dialog to match the
            // appropriate language
            //
            ChangeLanguage();
            //
            // Lays out the form, provides custom drawing.
            //
            LayoutComponent();
            //
            // Sets the regions for the mini top middle and bottom components
            //
            ResetDrawRegion();
            //
            // Sets the brush for the mini top middle and bottom components
            //
            ResetBackgroundBrush();

            // Hide the Vista icon in the "Options" dialog.
            //
            ShowVistaIcon = false;

            // Load initialization values where MainForm reads them (PanelExpress.ini; the after-stop
            // and command-line options in the registry) and set up the dialog to match.
            //
            int nAfterStopApp;

            // On a failure a warning is shown, but the dialog still opens with whatever controls
            // were set before the exception.
            try
            {
                // With no HKCU key the dialog shows these defaults. They are never written back,
                // since _btnOk_Click writes only when the key exists.
                if (MainForm.g_regKeyCU == null)
                {
                    //
                    // set default values.
                    _chkDisableHotkey.Checked = true;
                    _chkDisableSystemHotkey.Checked = false;
                    _chkAutoFullScreen.Checked = false;
                    _chkbDirectRun.Checked = false;
                    _chkErrMsg.Checked = false;
                    _chkbPsw2Stop.Checked = true;
                    _radRtn2Startup.Checked = true;
                    _radCloseProg.Checked = false;
                    _radShutdownPC.Checked = false;
                    _chkbAcceptCmdArgs.Checked = true;
                    _chkbCaptionBar.Checked = true;
                    _chkAlwaysFullScreen.Checked = false;
                    _chkbWndOnTop.Checked = false;
                    _chkbForceClose.Checked = false;
                    // The three hidden boxes (Simulator, UseKey, WndUnresizable) are checked only
                    // in this branch. The stored-value branch below never sets them, so there they
                    // keep their unchecked designer state.
                    _chkbSimulator.Checked = true;
                    _chkbUseKey.Checked = true;
                    _chkbWndUnresizable.Checked = true;
                    // _chkbAutoRun is not touched in this branch, so it stays unchecked whatever
                    // the HKLM run path holds.
                    _chkConnectDB.Checked = false;         //Chk Default value is false
                    // 5 minutes, the first entry of m_DBTimer.
                    m_timerValue = m_DBTimer[0];           //SelectedItem Default Value is 5 Minutes
                    _radAutoDB.Checked = true;             //RadioBtn Auto
                    _radManulDB.Checked = false;           //Btn Default value is false
                }
                else
                {
                    // A value that is not a number throws (FormatException from the ini file,
                    // InvalidCastException from a registry value that is not a DWORD). The catch
                    // below reports it, and the controls not yet set keep their designer state.
                    _chkDisableHotkey.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, false);
                    _chkDisableSystemHotkey.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, false);
                    _chkAutoFullScreen.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_AUTO_FULL_SCREEN, false);
                    _chkbDirectRun.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_DIRECT_RUN, false);
                    // Missing values default to 1 (on) for the error message, password,
                    // command-line and caption bar options, and to 0 for the rest.
                    _chkErrMsg.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_ERR_MSG, true);
                    _chkbPsw2Stop.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_PSW_2_STOP, true);
                    //
                    //
                    nAfterStopApp = (int)MainForm.g_regKeyCU.GetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 0);

                    // 0 returns to the startup screen and 1 closes the program. Any other value,
                    // not only 2, selects shutdown. _btnOk_Click writes the same 0/1/2 codes.
                    if (nAfterStopApp == 0)
                    {
                        // Setting Checked on one radio button of the group box clears its siblings
                        // automatically, because they share a container. A stored 1 fails the
                        // first test and selects Close the program, and a stored 7 falls through
                        // to shutdown.
                        _radRtn2Startup.Checked = true;
                    }
                    else if (nAfterStopApp == 1)
                    {
                        _radCloseProg.Checked = true;
                    }
                    else
                    {
                        _radShutdownPC.Checked = true;
                    }
                    //
                    //
                    _chkbAcceptCmdArgs.Checked = ((int)MainForm.g_regKeyCU.GetValue(Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, 1) > 0);
                    _chkbCaptionBar.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_CAPTIONBAR, true);
                    _chkAlwaysFullScreen.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, false);
                    _chkbWndOnTop.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_ON_TOP, false);
                    _chkbForceClose.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_FORCE_CLOSE, false);
                    // Setting this to true raises _chkConnectDB_CheckedChanged, which shows the
                    // auto/manual buttons and enables the interval list. When it stays false, the
                    // designer state already hides them.
                    _chkConnectDB.Checked = Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_CONNECT_DB, false);
                    // A missing value reads as true, so Automatic is selected. Either branch
                    // raises that button's CheckedChanged, which sets m_SelectChanged. The flag is
                    // cleared again after the interval list is filled.
                    if (Profile.GetOption_ToBool(Properties.Resources.PE_REG_KEY_CONNECT_DB_AUTO, true))
                        _radAutoDB.Checked = true;
                    else
                        _radManulDB.Checked = true;
                    // Only a value that appears in m_DBTimer gets selected below. Any other number
                    // leaves the list with no selection.
                    m_timerValue = Profile.GetOption_ToInt(Properties.Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, 5);
                    //
                    _chkbAutoRun.Checked = false;
                    // Opened read-only. A missing HKLM key gives null here and leaves auto-run
                    // unchecked.
                    using (RegistryKey regSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_AUTO_RUN_PATH, false))
                    {
                        if (regSubKey != null)
                        {
                            // Same value name that _btnOk_Click writes and deletes.
                            String value = (string)regSubKey.GetValue("PanelExpress");
                            // GetValue returns null for a missing value. A stored value that is
                            // not a string makes the cast throw InvalidCastException, which the
                            // catch below reports.
                            if (value != null)
                            {
                                //build the path of the program executable
                                string strExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                                // Keeps the assembly's directory with a trailing separator and
                                // appends the application name plus ".exe". For an assembly at
                                // C:\App\Lib.dll this gives "C:\App\" + PanelSim.appName + ".exe".
                                // The comparison below is exact and case-sensitive, so a value
                                // with quotes or different casing reads as off.
                                strExePath = Path.GetDirectoryName(strExePath) + Path.DirectorySeparatorChar;
                                strExePath += (PanelSim.appName);
                                strExePath += ".exe";
                                //
                                if (value == strExePath)
                                {
                                    _chkbAutoRun.Checked = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Only the exception text is shown. Execution then goes on to the snapshot, so
                // whatever the controls hold at this point becomes the baseline that OK compares
                // against.
                MessageBox.Show("Registration Operation Error: " + exc.Message,
                                s_strPanelExpressTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }


            //
            // Compile my own data, so I can determine whether the user
            // changed anything.
            //
            int nCheck = 0, nRadio = 0;

            // The snapshot is compared by position, not by control, so this walk must visit the
            // controls in exactly the same order as the walk in _btnOk_Click. There are 16 check
            // boxes and 5 radio buttons on this page. Adding one without enlarging m_chkChecked or
            // m_radChecked throws IndexOutOfRangeException here.
            foreach (Control ctl in _tbpgOptions.Controls)
            {
                //get check box
                if (ctl is CheckBox)
                {
                    CheckBox chk = (CheckBox)ctl;
                    // nCheck counts only check boxes, so the label and combo box between them on
                    // the page take no slot.
                    m_chkChecked[nCheck++] = chk.Checked;
                }//get radio button
                else if (ctl is RadioButton)
                {
                    RadioButton rad = (RadioButton)ctl;
                    m_radChecked[nRadio++] = rad.Checked;
                }//get the radio buttons inside a group box.
                else if (ctl is GroupBox)
                {
                    // Every child of the group box is cast to RadioButton, so any other control
                    // placed inside it throws InvalidCastException.
                    foreach (RadioButton rad in ctl.Controls)
                    {
                        // The group box comes before _radManulDB and _radAutoDB in Controls, which
                        // is why its three buttons take slots 0 to 2.
                        m_radChecked[nRadio++] = rad.Checked;
                    }
                }
            }

            // The list is filled after the snapshot above: an interval the user picks is caught by
            // m_SelectChanged, which the loading itself sets and which is cleared here. The
            // literal 7 must equal m_DBTimer.Length.
            for (int i = 0; i < 7; i++)
            {
                // Inserting at index i into an empty list appends, so the list order matches
                // m_DBTimer. The items are boxed ints, which is why _btnOk_Click converts
                // SelectedItem with Convert.ToInt32.
                this._cmbDBTimer.Items.Insert(i, m_DBTimer[i]);
                if (m_timerValue == m_DBTimer[i])
                {
                    // For a stored interval of 20, the loop matches at i = 2 and selects the third
                    // item. That assignment raises SelectedIndexChanged.
                    this._cmbDBTimer.SelectedIndex = i;
                }
            }
            // Without this reset every OK would rewrite and reapply all options, because the
            // loading above always sets the flag through the DB radio buttons and the list
            // selection.
            m_SelectChanged = false;

        }//InitializeForm()


        /// <summary>
        ///  Make any language-specific changes, and readjust control placement and
        ///  overall form size to compensate.
        /// </summary>
        public override void ChangeLanguage()
        {
            base.ChangeLanguage();

            // Requests a repaint of the whole form so the custom drawing picks up any text or
            // layout the language change altered.
            Invalidate();
        }

        #endregion


        //----------------------------------
        // OPTIONS DIALOG - EVENT CALLBACKS
        //----------------------------------

        #region OK Button Event Handler
        /// <summary>
        /// Writes the options where MainForm reads them: PanelExpress.ini, and the registry for
        /// the after-stop and command-line options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            //
            // See if anything changed, so we won't write to the
            // registry unnecessarily.
            //
            int nCheck = 0, nRadio = 0;
            // When this ends true, every option is written and applied, not only the changed ones.
            // When it stays false, OK just closes without writing.
            bool bRestart = false;
            // Set only when _chkbPsw2Stop differs from its snapshot value. A change there alone
            // still leads to a full write once the password is accepted.
            bool bPassword = false;

            // Walks the controls in the same order as the snapshot in InitializeForm. Only check
            // boxes and radio buttons take part in the comparison.
            foreach (Control ctl in _tbpgOptions.Controls)
            {
                //get check box
                if (ctl is CheckBox)
                {
                    //
                    CheckBox chk = (CheckBox)ctl;
                    // Compares by position: slot nCheck of the snapshot against the nCheck-th
                    // check box met in this walk.
                    if (m_chkChecked[nCheck] != chk.Checked)
                    {
                        // The password box is recognised by its Name string, so renaming
                        // _chkbPsw2Stop changes which path is taken. The walk goes on past other
                        // changes, so the password is asked whenever this box changed.
                        if (chk.Name.CompareTo("_chkbPsw2Stop") == 0)
                            bPassword = true;
                        else
                            bRestart = true;
                    }
                    // Advances whether or not the values matched, which keeps later check boxes
                    // aligned with their snapshot slots.
                    nCheck++;
                }//get radio button
                else if (ctl is RadioButton)
                {
                    //
                    RadioButton rad = (RadioButton)ctl;

                    // Slots 3 and 4 here are the DB pair, so switching between Automatic and
                    // Manual is caught both here and through m_SelectChanged.
                    if (m_radChecked[nRadio] != rad.Checked)
                    {
                        bRestart = true;
                    }
                    nRadio++;
                }//get the radio buttons inside a group box.
                else if (ctl is GroupBox)
                {
                    foreach (RadioButton rad in ctl.Controls)
                    {
                        if (m_radChecked[nRadio] != rad.Checked)
                        {
                            bRestart = true;
                            // This break leaves only the inner loop. The outer loop keeps going
                            // with bRestart already true.
                            break;
                        }
                        // Reached only for a button that matches its snapshot. A mismatch breaks
                        // out before this increment.
                        nRadio++;
                    }
                }
            }

            // The interval list and the DB radio buttons set m_SelectChanged.
            if (m_SelectChanged)
                bRestart = true;

            // Cancelling the password dialog returns without closing, so this dialog stays open
            // with the user's edits.
            if (bPassword == true)
            {
                // Shown modally with this dialog as its owner. Only an OK result continues, and
                // then all options are written even if nothing else changed.
                FmEnterPassword fmPasswordDialog = new FmEnterPassword(0);
                //
                if (fmPasswordDialog.ShowDialog(this) == DialogResult.OK)
                {
                    bRestart = true;
                }
                else
                    return;
            }

            // With no change detected, control skips the whole write block and goes straight to
            // Close.
            if (bRestart == true)
            {

                // One try covers every write and the updates to the owner, so the first failure
                // skips everything after it.
                try
                {
                    //
                    // Write the data.
                    //
                    if (MainForm.g_regKeyCU != null)
                    {
                        // Each check box is stored as 1 or 0, the form that InitializeForm reads
                        // back through GetOption_ToBool. A failure part way through leaves the
                        // earlier values written and the later ones unchanged.
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, _chkDisableHotkey.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, _chkDisableSystemHotkey.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_AUTO_FULL_SCREEN, _chkAutoFullScreen.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_DIRECT_RUN, _chkbDirectRun.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_ERR_MSG, _chkErrMsg.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_PSW_2_STOP, _chkbPsw2Stop.Checked ? 1 : 0);
                        if (_radRtn2Startup.Checked)
                        {
                            MainForm.g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 0);
                        }
                        else if (_radCloseProg.Checked)
                        {
                            MainForm.g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 1);
                        }
                        else
                        {
                            // Code 2 is written whenever neither of the first two buttons is
                            // checked, and InitializeForm maps any such value back to shutdown.
                            MainForm.g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 2);
                        }

                        // Written straight to the HKCU key, not through Profile, matching the
                        // direct read with a default of 1 in InitializeForm.
                        MainForm.g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, _chkbAcceptCmdArgs.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_CAPTIONBAR, _chkbCaptionBar.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, _chkAlwaysFullScreen.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_ON_TOP, _chkbWndOnTop.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_FORCE_CLOSE, _chkbForceClose.Checked ? 1 : 0);
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_CONNECT_DB, _chkConnectDB.Checked ? 1 : 0);
                        // With no selection SelectedItem is null and Convert.ToInt32 returns 0, so
                        // 0 is stored as the interval.
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, Convert.ToInt32(this._cmbDBTimer.SelectedItem));
                        // Writes 1 only when Automatic is checked. When Manual is checked, or
                        // neither is, this writes 0, which InitializeForm reads back as Manual.
                        Profile.SetOption(Properties.Resources.PE_REG_KEY_CONNECT_DB_AUTO, _radAutoDB.Checked ? 1 : 0);

                        // The new settings are pushed into the running main window. The hotkey
                        // calls below run only when the setting differs from the owner's current
                        // flag, so an unchanged setting is not applied again.
                        if (Owner != null)
                        {
                            //对热键和系统热键的修改
                            if (Owner is MainForm)
                            {
                                //
                                //对热键的修改
                                //
                                if ((Owner as MainForm).m_bDisableHotkey != _chkDisableHotkey.Checked)
                                {
                                    (Owner as MainForm).m_bDisableHotkey = _chkDisableHotkey.Checked;
                                    //只有当（DispHostKey）被选中的情况下，才进行屏蔽热键动作
                                    if ((Owner as MainForm).m_bDisableHotkey)
                                    {
                                        Hotkey.Disable();
                                    }
                                    else
                                    {
                                        Hotkey.Enable();
                                    }

                                }
                                //
                                //对系统热键的修改
                                //
                                if ((Owner as MainForm).m_bDisableSystemHotkey != _chkDisableSystemHotkey.Checked)
                                {
                                    (Owner as MainForm).m_bDisableSystemHotkey = _chkDisableSystemHotkey.Checked;
                                    //只有当（DispSysHotKey）被选中的情况下，才进行屏蔽热键动作
                                    if ((Owner as MainForm).m_bDisableSystemHotkey)                         
                                    {
                                        // The argument is 1 when the box is checked and 0 when it
                                        // is cleared, and it is passed only on a change of the
                                        // owner's flag.
                                        Hotkey.SetCtrlAltDeleteStatus(1);
                                    }
                                    else
                                    {
                                        Hotkey.SetCtrlAltDeleteStatus(0);
                                    }
                                }
                                //
                                (Owner as MainForm).m_bAutoFullScreen = _chkAutoFullScreen.Checked;
                                (Owner as MainForm).m_bDirectRun = _chkbDirectRun.Checked;
                                (Owner as MainForm).m_bPsw2Stop = _chkbPsw2Stop.Checked;

                                (Owner as MainForm).IsShowTitleBar = _chkbCaptionBar.Checked;
                                (Owner as MainForm).m_bAlwayFullScreen = _chkAlwaysFullScreen.Checked;

                                (Owner as MainForm).m_bForceClose = _chkbForceClose.Checked;

                                (Owner as MainForm).m_bConnectDb = _chkConnectDB.Checked;
                                (Owner as MainForm).m_bAutoConnectDb = _radAutoDB.Checked;
                                (Owner as MainForm).m_nConnectDbInterval = Convert.ToInt32(this._cmbDBTimer.SelectedItem);
                                (Owner as MainForm).ResetDrawRegion_MainForm();
                                (Owner as MainForm).m_bSimulate = _chkbSimulator.Checked;
                                //--
                                if ((Owner as MainForm)._txtOpnFile.Text != string.Empty)
                                {
                                    // The main button's image is switched and resized only when a
                                    // panel is open and the image actually differs.
                                    if (_chkbSimulator.Checked) // using PanelSim.dll - PMSim.dll
                                    {
                                        if ((Owner as MainForm)._btnMain.ButtonImageSourceName != "Simulate")
                                        {
                                            (Owner as MainForm)._btnMain.ButtonImageSourceName = "Simulate";
                                            (Owner as MainForm).ResizeMainButton();
                                        }
                                    }
                                    else if ((Owner as MainForm)._btnMain.ButtonImageSourceName != "Run") // using PMApi.dll - PMDirect.dll
                                    {
                                        (Owner as MainForm)._btnMain.ButtonImageSourceName = "Run";
                                        (Owner as MainForm).ResizeMainButton();
                                    }
                                }
                            }
                            // Applied to any owner, not only MainForm.
                            Owner.TopMost = _chkbWndOnTop.Checked;
                        }
                        //
                        // Turn on/off message box if communication fails.
                        //
                        PanelSim.psPopUpCommErrMsg(_chkErrMsg.Checked ? 1 : 0);
                        //
                        // Turn on/off the automatic run
                        //
                        using (RegistryKey regSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_AUTO_RUN_PATH, false))
                        {
                            // If the Run key does not exist it is not created, and the auto-run
                            // choice is not saved.
                            if (regSubKey != null)
                            {
                                // The read-only handle only tests that the key exists. It is
                                // closed before the key is reopened for writing, and the later
                                // Dispose of the using block finds it already closed.
                                regSubKey.Close();
                                // Opening an HKLM key for writing needs administrative rights. A
                                // failure lands in the catch below after the HKCU values and the
                                // owner window already hold the new settings, so only the auto-run
                                // change is lost.
                                using (RegistryKey regSubKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.SYS_REG_AUTO_RUN_PATH, true))
                                {
                                    if (_chkbAutoRun.Checked == true)
                                    {
                                        // This must build the same string as InitializeForm does,
                                        // or the box reads as unchecked the next time the dialog
                                        // opens.
                                        string strExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                                        // create new path
                                        strExePath = Path.GetDirectoryName(strExePath) + Path.DirectorySeparatorChar;
                                        strExePath += (PanelSim.appName);
                                        strExePath += ".exe";

                                        // SetValue with a string stores a string value, which the
                                        // string cast in InitializeForm reads back for the
                                        // comparison.
                                        regSubKey1.SetValue("PanelExpress", strExePath);
                                    }
                                    else if (regSubKey1.GetValue("PanelExpress") != null)
                                    {
                                        // DeleteValue with throwOnMissingValue set to false raises
                                        // no exception if the value is already gone, so unchecking
                                        // ends with the value removed.
                                        regSubKey1.SetValue("PanelExpress", false);
                                        regSubKey1.DeleteValue("PanelExpress", false);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    // ""Not enough permission to tweak the registry""
                    string strMessage = string.Format(m_resource.GetString("IDS_WRITE_REG_KEY_FAILED", s_resourceCulture), exc.Message);
                    // The text comes from the IDS_WRITE_REG_KEY_FAILED resource for
                    // s_resourceCulture, with exc.Message passed as the format argument. After the
                    // warning, control falls through to Close.
                    MessageBox.Show(strMessage, s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }
            // Reached after a failed write too, once the warning has been shown.
            Close();
        }//_btnOk_Click()
        #endregion



        #region Cancel Button Event Handler
        /// <summary>
        /// Discards any changes and closes the dialog box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written. The snapshot and the edited control states are discarded along
            // with the form.
            Close();
        }
        #endregion



        #region Help Button Event Handler
        /// <summary>
        /// Help button handler; does nothing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _btnHelp_Click(object sender, EventArgs e)
        {


        }
        #endregion

        private void FmOptions_Shown(object sender, System.EventArgs e)
        {
            // Runs at Shown rather than in the constructor, because Owner is known only once the
            // dialog is shown with an owner.
            if (Owner != null && Owner is MainForm)
            {
                // Both strings come from the owner. The file name then decides the branch below,
                // and an empty name leaves the version box blank.
                this._txtFileName.Text = (Owner as MainForm).GetCurrentFileName();
                this._txtPanelName.Text = (Owner as MainForm)._txtOpnFile.Text;

                // The version is read and the password box shown only when a file is loaded.
                // Otherwise the box is hidden, but it is still part of the comparison in
                // _btnOk_Click.
                if (_txtFileName.Text.Length != 0)
                {
                    // The first call, with null, supplies the StringBuilder constructor argument;
                    // the second call fills the builder.
                    StringBuilder versionStr = new StringBuilder(PanelSim.psGetPMVersion(null));
                    PanelSim.psGetPMVersion(versionStr);
                    // The version text stays as returned, with no trimming or formatting.
                    this._txtVersion.Text = versionStr.ToString();
                    //
                    _chkbPsw2Stop.Show();
                }
                else
                {
                    // Hide does not change Checked. The box therefore keeps its loaded value and
                    // cannot register as changed while hidden, so OK writes it back unchanged.
                    _chkbPsw2Stop.Hide();
                }
            }
        }

        private void _radAutoRunDB_CheckedChanged(object sender, EventArgs e)
        {
            // Raised both for the button being checked and for the one being cleared, and also
            // during loading in InitializeForm.
            m_SelectChanged = true;
        }

        private void radManulRunDB_CheckedChanged(object sender, EventArgs e)
        {
            // Same flag as the Automatic handler. Because the two buttons form one pair, a single
            // switch raises both handlers.
            m_SelectChanged = true;
        }

        private void _cmbDBTimer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised by the SelectedIndex assignment in the fill loop, which is why
            // InitializeForm clears the flag after filling.
            m_SelectChanged = true;
        }

        private void _chkConnectDB_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the radio buttons and interval list in step with the connect box. It also runs
            // during loading, when the registry value turns the box on.
            if (_chkConnectDB.Checked)
            {
                // Checking the connect box does not itself set m_SelectChanged. It is picked up
                // instead as a check box change in the OK comparison, at slot 15.
                _radAutoDB.Visible = true;
                _radManulDB.Visible = true;
                _cmbDBTimer.Enabled = true;
            }
            else
            {
                // Hiding leaves the buttons' Checked state and the list selection as they are. The
                // auto or manual choice and the interval survive turning the box off and are still
                // written on OK.
                _radAutoDB.Visible = false;
                _radManulDB.Visible = false;
                _cmbDBTimer.Enabled = false;
            }

        }

        //*********************************************
        // private members
        //*********************************************
        #region private functions
        private bool m_SelectChanged = false;
        /// <summary>
        /// Carries the stored interval from loading to the fill loop only. It is not updated when
        /// the user picks another interval, because OK writes SelectedItem instead.
        /// </summary>
        private int m_timerValue;
        #endregion
    }
}
