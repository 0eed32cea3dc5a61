/*
 * Runs the timer-driven parts of MainForm and the file, registry and database helpers that go with
 * them. A watch tick counts how many ticks in a row m_nVistaSecurity stays the same. A background
 * loop regularly marshals _method_GetRunTimeInfo onto the UI thread, which reads psGetLicense and
 * updates m_nVistaSecurity, m_nShow and the show and stop timers. PaintPanel uses psResetTimer to
 * decide whether to keep running; when it fails, it stops the run and resets the form through
 * _method_PaintPanel. The flags m_bRun, m_bCatch, m_bOnGoing and the counter m_nShow are shared
 * between these paths, some of which are reached through BeginInvoke.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using ReportManager;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;
using System.Xml;

namespace PanelExpress
{
	// Class declaration
	public partial class MainForm : PEVistaStyleForm
	{
        private void _clkWatch_Tick(object sender, EventArgs e)
        {
            // m_nSecurityRandom holds the last value seen, so a change restarts the count of
            // unchanged ticks and re-arms m_bCatch.
            if (m_nVistaSecurity != m_nSecurityRandom)
            {
                m_nRandomCount = 0;
                m_nSecurityRandom = m_nVistaSecurity;
                m_bCatch = true;
            }
            else
            {
                m_nRandomCount++;
                // The counter keeps growing on each unchanged tick, so this block runs on every
                // tick after the third until the value changes.
                if (m_nRandomCount > 3)
                {
                    // Clearing m_bCatch just below means _clkStop is started at most once per
                    // change of m_nVistaSecurity.
                    if (!_clkStop.Enabled && m_bCatch)
                    {
                        _clkStop.Enabled = true;
                        _clkStop.Start();
                    }
                    m_bCatch = false;
                    UInt64 nLicense = 0;
                    UInt16 nRandom = 0;
                    PanelSim.psGetLicense(ref nLicense, ref nRandom);
                    if (nLicense > 0)
                    {
                        // Rounds m_nShow down to a multiple of 3, for example 301 becomes 300, so
                        // the remainder test in PaintPanel no longer fires.
                        m_nShow = ((m_nShow / 3) * 3);
                    }
                    if (nLicense == this.m_uLicense &&
                        m_nVistaSecurity == m_nSecurityRandom)
                    {
                        m_bOnGoing = true;
                    }
                }
            }

            // Enough ticks in a row with no change in m_nVistaSecurity close the form.
            if (m_nRandomCount > CLKWATCH_TICK_LIMIT)
            {
                base.OnClose(sender, e);
            }
        }

        private void _clkPCCameraView_Tick(object sender, EventArgs e)
        {
            // Does nothing while no PE3 file is running.
            if (!m_bRun)
            {
                return;
            }
            PanelSim.ps17msTimer();
        }//End of Function void _clkPCCameraView_Tick

        void GetRuntimeInfo()
        {
            MethodInvoker mi = new MethodInvoker(this._method_GetRunTimeInfo);
            // m_bRun is false when PE3 File is not yet loaded or PE3 File was stopped.
            int i = 0;
            // First waits up to CLKPANEL_INTERVAL sleeps of 200 ms for a run to start; if none
            // starts, the while loop below never runs.
            for (; !m_bRun && i < CLKPANEL_INTERVAL; ++i)
            {
                Thread.Sleep(200);
            }
            i = 0;
            while (m_bRun)
            {
                // i reaches 101 after 101 sleeps, so the UI-thread call is queued about every 20.2
                // seconds while m_bRun stays true.
                if (i > 100)
                {
                    i = 0;
                    this.BeginInvoke(mi);
                }
                Thread.Sleep(200);
                ++i;
            }
        }

        void _method_GetRunTimeInfo()
        {
            UInt64 nLicense = 0;
            UInt16 nRandom = 0;
            PanelSim.psGetLicense(ref nLicense, ref nRandom);
            // An error code of -4 forces nRandom to 0, so the modulo branch below is skipped.
            if (this.m_nErrCode == -4)
            {
                nRandom = 0;
            }
            // Example: nRandom 7 gives 7 % 6 == 1, so m_nShow gains 2 and the license is treated
            // as 0 for the comparison below.
            if (nRandom % 6 == 1)
            {
                this.m_nShow += 2;
                nLicense = 0;
            }
            // m_nVistaSecurity is what _clkWatch_Tick watches, so it is refreshed here only while
            // m_bOnGoing is set and the error code is not -3.
            if (m_bOnGoing && m_nErrCode != -3)
            {
                this.m_nVistaSecurity = nRandom;
            }

            if (nLicense != this.m_uLicense)
            {
                this.m_nShow += 1;
                // Example: nRandom 4 is even, so with fewer than 3 unchanged watch ticks the show
                // timer starts and the stop-timer branch is skipped; nRandom 7 fails both tests.
                if ((nRandom % 3 != 1 || nRandom % 2 == 0) && m_nRandomCount < 3)
                {
                    this._clkShow.Enabled = true;
                    this._clkShow.Start();
                    return;
                }
            }
            else if (_clkStop.Enabled)
            {
                // A matching license cancels a pending _clkStop and clears its tick count.
                _clkStop.Stop();
                _clkStop.Enabled = false;
                m_usClockCount = 0;
            }
        }

        void PaintPanel(object state)
        {
            if (m_bRun)
            {
                if (!PanelSim.psResetTimer())
                {
                    // m_bRun is cleared before the UI reset is queued, so the other loops and
                    // ticks stop at their next check.
                    MethodInvoker mi = new MethodInvoker(this._method_PaintPanel);
                    m_bRun = false;
                    this.BeginInvoke(mi);
                    return;
                }
                // Example: an m_nShow of 1 becomes 301 and the decrement is skipped for this call.
                if (m_nShow < 2)
                {
                    m_nShow += 300;
                    return;
                }
                m_nShow -= 3;
                // A remainder left by the +1 or +2 in _method_GetRunTimeInfo clears m_bOnGoing
                // while m_bCatch is set, which stops m_nVistaSecurity from being refreshed.
                if (m_nShow % 3 > 0 && m_bCatch)
                {
                        m_bOnGoing = false;
                }
            }
        }

        void _method_PaintPanel()
        {
            // Puts the buttons and timers back into the state they have when no file is loaded, so
            // a new file can be opened.
            this._ChildView.Visible = false;
            this._btnMain.Text = "Run";
            this._clkPanel.Stop();
            this._clkPanel.Enabled = false;
            this._clkWatch.Stop();
            this._clkWatch.Enabled = false;
            this._btnOpen.Enabled = true;
            this._btnMain.Visible = true;
            this._btnStop.Enabled = false;
            this._btnReport.Enabled = false;

            this._ChildFrame.Invalidate();
            // Only a window in Normal state is resized back to its initial size; the form stays
            // hidden while layout, draw region and brush are rebuilt.
            if (this.WindowState == FormWindowState.Normal)
            {
                this.Visible = false;
                this.Hide();
                this.Size = new Size(_width_MainForm, _height_MainForm);
                this.LayoutComponent();
                this.ResetDrawRegion();
                this.ResetBackgroundBrush();
                this.ResizeMainButton();// Align Main Button in the center of the form...
                this.Visible = true;
                this.Show();
            }
        }//End of Function void PaintPanel

		private void OpenFile()
		{
            DialogResult nRes = this._opnFDlg.ShowDialog();

            // Both the PE3 file and its XML sidecar are loaded, in that order, after the dialog is
            // confirmed.
            if (nRes == DialogResult.OK && this._opnFDlg.CheckFileExists == true)
            {
                this.OpenPE3File();
                this.OpenXMLFile();
            }
        }

        public static bool OpenRegKey_CU()
        {
            try
            {
                // Opens the key for writing and keeps it in the static g_regKeyCU until
                // CloseRegKey_CU closes it.
                if (g_regKeyCU == null)
                {
                    g_regKeyCU = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                        PanelExpress.Properties.Resources.PE_REG_PATH, true);
                }
                // Default settings are written only when the key had to be created.
                if (g_regKeyCU == null)
                {
                    g_regKeyCU = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                        PanelExpress.Properties.Resources.PE_REG_PATH);
                    if (g_regKeyCU == null)
                    {
                        return false;
                    }
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DISABLE_HOT_KEY, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AUTO_FULL_SCREEN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_DIRECT_RUN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ERR_MSG, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_PSW_2_STOP, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_AFTER_STOP_APP, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CMD_ACCEPTED, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CAPTIONBAR, 1);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ALWAYS_FULL_SCREEN, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_ON_TOP, 0);
                    g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_FORCE_CLOSE, 0);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB, 0);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB_INTERVAL, 5);
					g_regKeyCU.SetValue(Properties.Resources.PE_REG_KEY_CONNECT_DB_AUTO, 1);

                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box and the method still returns true; false
                // is returned only when CreateSubKey gives null.
                MessageBox.Show("Registration Operation Error: " + ex.Message,
                                s_strPanelExpressTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return true;
        }
        public static void CloseRegKey_CU()
        {
            if (g_regKeyCU != null)
            {
                g_regKeyCU.Close();
                g_regKeyCU = null;
            }
        }

        private void OpenXMLFile()
        {
            m_XmlDocument = new XmlDocument();
            // With a null resolver, the XML loader does not fetch external resources such as DTDs.
            m_XmlDocument.XmlResolver = null;
            try
            {
                if (_opnFDlg.FileName.Length == 0)
                {
                    return;
                }

                // Example: panel.pe3 gives panel.xml. The case-sensitive search returns -1 when
                // .pe3 is missing, and the resulting Substring exception is shown by the catch
                // below.
                String filename = _opnFDlg.FileName.Substring(0, _opnFDlg.FileName.LastIndexOf(".pe3")) + ".xml";

                // A missing sidecar is not an error and leaves m_dbList untouched.
                if (File.Exists(filename))
                {
                    m_XmlDocument.Load(filename);
                    m_dbList.Serialize(m_XmlDocument, true);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Dynamically create a separate thread to connect to the database
        void ConnectDatabase(object state)
        {
            // The single & evaluates both flags; the connection itself runs on the UI thread
            // through BeginInvoke.
            if (this.m_bRun & m_bConnectDb)
            {
                MethodInvoker mi = new MethodInvoker(this._method_ConnectDatabase);
                this.BeginInvoke(mi);
            }
        }//End of Function ConnectDatabase
	}//End of Class MainForm

}// End of Namespace PanelExpress 
