/*
 * Shows each link of the PanelSim engine and its sublinks in a tree list, with name, port, on/off
 * setting and live status, and lets the user switch communication on or off, open property
 * dialogs, or reset all link parameters. AddListItems builds the rows from PanelSim queries and
 * from the profile file at m_strlkpPath, whose sections are one-based: "3" holds link index 2 and
 * "3-1" holds its first sublink. Each row also carries hidden cells that the handlers read back:
 * cell 5 is the row type (0 a link without sublinks, 1 a link with sublinks, 2 a sublink), cell 6
 * the link index, cell 7 the sublink count and cell 8 the sublink index. While the engine runs, a
 * background thread queues UpdateList on the UI thread once a second to refresh status text;
 * otherwise ResetLinkTable rebuilds the whole tree. Edits to the Communication column go through
 * one shared combo box, where item 0 means on and item 1 means off.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;

namespace PanelExpress
{
	/// <summary>
	/// Summary description for FmLinkTable.
	/// </summary>
	public class FmLinkTable :  PEVistaStyleForm
    {	
        /// <summary>
        /// Path of the profile file that every Profile read and write in this form uses; link
        /// sections are keyed "n" and sublink sections "n-m", both one-based.
        /// </summary>
        public string m_strlkpPath;
        /// <summary>
        /// True when the engine is running. It decides whether the status thread starts, which rows
        /// may be edited, whether status codes are queried, and whether Reset All is refused.
        /// </summary>
        public bool m_bIsRunning;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Gives keyboard focus back to the owner's window before the form goes away; this runs
            // on every Dispose, including the one done by the close button.
            if(Owner != null)
            {

                IntPtr	fmHandle = Owner.Handle;	
                Win32.SetFocus(fmHandle);
            }

            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            
            base.Dispose( disposing );	
        }
        #region Windows Form Designer generated code
        #endregion

        private FmLinkProperties _FmLinkProperties;
        private FmSubLinkProperties _FmSubLinkProperties;
        /// <summary>
        /// Display strings filled by ChangeLanguage: 3 is "--", 4 the localized on text and 5 the
        /// localized off text; 0 to 2 hold the OK, error and unknown texts.
        /// </summary>
        private string[] LinkStatus = new string[6];

        /// <summary>
        /// Ethernet count and serial port list are only passed on to FmLinkProperties when a link
        /// row is double-clicked.
        /// </summary>
        int m_nEthernetCount;

        string[] m_strSerialPorts;
        
        private System.Windows.Forms.TreeListView treeListView1;
        private System.Windows.Forms.Button btnResetAll;
        
        /// <summary>
        /// Used only by the Reset All handler to rewrite the link profile.
        /// </summary>
        private LinkParameter _LinkParameter;

        /// <summary>
        /// Background poller created by StartThread; it only schedules UpdateList and does not
        /// touch controls itself.
        /// </summary>
        private System.Threading.Thread UpdataListThread;

        public FmLinkTable(bool isRunning,string lkpPath, int EthernetCount, string[] SerialPort)
        {
            // Order matters here: InitializeComponent creates the tree and btnResetAll, and
            // cmbCommunication must exist before ChangeLanguage, which clears and refills its
            // items and calls ResetLinkTable to build the rows from the LinkStatus texts it has
            // just set.
            InitializeComponent();
            
            columnHeader1.Name = "columnHeader1";
            columnHeader2.Name = "columnHeader2";
            columnHeader3.Name = "columnHeader3";
            columnHeader4.Name = "columnHeader4";
            columnHeader5.Name = "columnHeader5";
            m_bIsRunning = isRunning;
            m_strlkpPath = lkpPath;
            m_nEthernetCount = EthernetCount;
            m_strSerialPorts = SerialPort;
            _LinkParameter = new LinkParameter();
                        
            // The combo is not part of the designer layout; treeListView1_BeforeLabelEdit hands it
            // to the tree as the cell editor.
            cmbCommunication = new System.Windows.Forms.ComboBox();
            cmbCommunication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbCommunication.SelectedIndexChanged += new EventHandler(cmbCommunication_SelectedIndexChanged);

            
            ChangeLanguage();
            LayoutComponent();
            ResetDrawRegion();
            ResetBackgroundBrush();
            this.ShowVistaIcon = false;


                                
            // Reset All is enabled only when the engine reports modified link parameters; every
            // such check in this form passes -1,-1.
            if( PanelSim.psIsLinkParaModified(-1,-1) == true )
                btnResetAll.Enabled = true;
            else
                btnResetAll.Enabled = false;

            // TreeListFocus indexes Items[0], so it needs at least one row.
            if (treeListView1.Items.Count>0)
                TreeListFocus();

            // Started last, so the poller only runs once the rows it refreshes exist.
            StartThread();
        }

        #region ====== AddListItems ======
        /// <summary>
        /// AddListItems
        /// </summary>
        private void AddListItems()
        {
            // Appends one top-level row per engine link and one child row per sublink, without
            // clearing first; ResetLinkTable clears before calling it. Cells 0 to 4 are shown, and
            // cells 5 to 8 are hidden data, so their order must stay in step with every
            // SubItems[n] index used in this form.
            int i, nLinkNodes, nSubLinkNodes;
            int iIndex = 0;
            bool bIsEnabled = false;
            string strCommunication = null;            
            StringBuilder sbLinkName = null;
            
            
            // Example: 2 links, where the second has 3 sublinks, give rows "1", "2", "2-1", "2-2"
            // and "2-3", and iIndex equals i for every link.
            nLinkNodes = PanelSim.psGetTotalLinks();
            for(i=0; i< nLinkNodes; i++)
            {   
                TreeListViewItem Item= new TreeListViewItem( System.Convert.ToString(i+1) );
                Item.Expand();
                // psGetLinkName is called twice: the first result constructs the StringBuilder,
                // and the second call receives that builder and fills it with the name.
                sbLinkName = new StringBuilder(PanelSim.psGetLinkName(i,null));
                PanelSim.psGetLinkName(i,sbLinkName);
                Item.SubItems.Add(System.Convert.ToString(sbLinkName));
                
                // An Ethernet link stores a zero-based adapter index, so "0" shows as "Ethernet
                // 1". A serial link stores the COM number as is, so "3" shows as "COM3". A missing
                // key shows "Error", and Convert.ToInt32 throws on non-numeric text.
                strCommunication = Profile.GetString(System.Convert.ToString(i+1),"Link Port",m_strlkpPath);
                if(strCommunication.Length>0)
                {
                    if(PanelSim.psIsEthernet(i)==true)
                        Item.SubItems.Add("Ethernet " + (System.Convert.ToInt32(strCommunication)+1).ToString());
                    else
                        Item.SubItems.Add("COM" + strCommunication);
                }
                else
                    Item.SubItems.Add("Error");

                // bIsEnabled records whether this link's Communication value is 1; child rows
                // under a link that is off show "--" instead of their own setting.
                bIsEnabled=false;
                strCommunication = Profile.GetString(System.Convert.ToString(i + 1), "Communication", m_strlkpPath);
                if(strCommunication.Length>0)
                {
                    if(System.Convert.ToInt32(strCommunication)==1)
                    {
                        Item.SubItems.Add(LinkStatus[4]);
                        bIsEnabled=true;
                    }
                    else
                        Item.SubItems.Add(LinkStatus[5]);
                }
                else
                    Item.SubItems.Add(LinkStatus[5]);

                nSubLinkNodes = PanelSim.psGetTotalSubLinks(i);

                // Status starts as "--"; UpdateList fills it in while the engine runs.
                Item.SubItems.Add(LinkStatus[3]);

                // Row type in cell 5: "1" for a link that has sublinks and "0" for one without;
                // sublink rows use "2".
                if(nSubLinkNodes >0)
                    Item.SubItems.Add("1");
                else
                    Item.SubItems.Add("0");

                Item.SubItems.Add( System.Convert.ToString(iIndex)); //store the index
                if(nSubLinkNodes >0)
                    Item.SubItems.Add( System.Convert.ToString(nSubLinkNodes)); //store the subLink numbers
                else
                     Item.SubItems.Add( "-1"); //store the subLink numbers

                Item.SubItems.Add("-1"); //不為subitem
                
                
                treeListView1.Items.Add( Item );

                for(int j=0; j < nSubLinkNodes ;j++)
                {
                    TreeListViewItem SubItem=new TreeListViewItem( System.Convert.ToString(i + 1) + "-" + System.Convert.ToString(j+1) );
                    Item.Items.Add( SubItem );
                    // The link's builder is reused as the buffer for each sublink name.
                    PanelSim.psGetSubLinkName(i,j,0,sbLinkName);
                    SubItem.SubItems.Add(System.Convert.ToString(sbLinkName));

                    // Sublinks have no port of their own, so their Port cell is a dash.
                    SubItem.SubItems.Add( "-" );

                    // Sublink section key: link i=1 with sublink j=0 reads section "2-1".
                    strCommunication = Profile.GetString(System.Convert.ToString(i + 1) + "-" + System.Convert.ToString(j + 1), "Communication", m_strlkpPath);
                    if(bIsEnabled==true)
                    {
                        if(strCommunication.Length>0)
                        {
                            if (System.Convert.ToInt32(strCommunication) == 1)
                                SubItem.SubItems.Add(LinkStatus[4]);
                            else
                                SubItem.SubItems.Add(LinkStatus[5]);
                        }
                        else
                            SubItem.SubItems.Add(LinkStatus[5]);
                    }
                    else
                        SubItem.SubItems.Add(LinkStatus[3]);

                    SubItem.SubItems.Add(LinkStatus[3]);

                    SubItem.SubItems.Add("2"); //不需要顯示文字

                    SubItem.SubItems.Add( System.Convert.ToString(iIndex));
                    SubItem.SubItems.Add("-1"); //為subItem

                    SubItem.SubItems.Add(System.Convert.ToString(j )); //subLink Index 從0開始
                }

                iIndex++;
            }
        }
        #endregion

        #region Start Thread,Stop Thread
        /// <summary>
        /// Start thread
        /// </summary>
        public void StartThread()
        {
            // When the engine is stopped nothing polls, and the table stays as AddListItems built
            // it until it is rebuilt.
            if(m_bIsRunning==true)
            {
                UpdataListThread =new System.Threading.Thread(new System.Threading.ThreadStart(RunThread));
                // As a background thread it does not keep the process alive on exit.
                UpdataListThread.IsBackground = true ;
                UpdataListThread.Start();
            }
        }
        #endregion

        #region Thread Run Method

        /// <summary>
        /// thread run method
        /// </summary>
        private void RunThread()
        {
            // 若是畫面尚未開啟 操演系統就去更新畫面會有誤判情況發生
            // 因此做一段等待 確認表單開啟後再去做更新時間

            int nWaitTime = 0;
            // Waits in 100 ms steps for the window handle, giving up after about 30 seconds (300
            // steps) and going on anyway.
            while(this.IsHandleCreated == false)
            {
                nWaitTime++;
                System.Threading.Thread.Sleep(100);                
                if (nWaitTime>300)
                    break;
            }


            MethodInvoker updateListInvoker = new MethodInvoker(UpdateList);
            while (m_bIsRunning==true)
            {
                // From this worker thread, InvokeRequired is true only while the form has a window
                // handle. Once the handle is gone, for example after Dispose, the loop ends rather
                // than calling BeginInvoke on a form without a window.
                if(this.InvokeRequired==true)
                    this.BeginInvoke(updateListInvoker);
                else//control's windowhandle has not created yet,so break...
                    break;
                
                // Sets the refresh rate to one UpdateList per second; BeginInvoke queues it, so
                // the worker does not wait for the UI.
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion

        #region UpdateList
        /// <summary>
        /// update linklist status
        /// </summary>
        private void UpdateList()
        {
            // Runs on the UI thread. When the engine is stopped it skips the in-place refresh and
            // rebuilds the table through ResetLinkTable.
            if(m_bIsRunning==true)
            {
                // Reset All stays disabled while status is polled, matching btnResetAll_Click,
                // which refuses to reset while the engine runs.
                btnResetAll.Enabled = false;

                int iLinkCount , iIndex, jIndex, kIndex, nSubLinkIndex,nEnableLink,nSubLinks; 
                string strHMIEnableMode = null;
                bool bIsEnabled = false;

                // Items holds only the top-level link rows; sublinks are reached through each
                // row's own Items.
                iLinkCount = treeListView1.Items.Count;
                for (iIndex = 0; iIndex < iLinkCount; iIndex++) 
                {
                    // Type 1, a link with sublinks: the link row is refreshed first, then each of
                    // its child rows.
                    if(Convert.ToInt32(treeListView1.Items[iIndex].SubItems[5].Text) == 1)
                    {
                        jIndex = Convert.ToInt32( treeListView1.Items[iIndex].SubItems[6].Text);
                        //判斷該Link是disable還是enable
                        strHMIEnableMode = Profile.GetString(System.Convert.ToString(jIndex + 1),"Communication",m_strlkpPath);
                        // An empty Communication value counts as off (0).
                        if(strHMIEnableMode.Length>0)
                            nEnableLink = System.Convert.ToInt32(strHMIEnableMode);
                        else
                            nEnableLink = 0;

                        SetLinkStatus(nEnableLink,iIndex,jIndex);

                        TreeListViewItem ItemS = new TreeListViewItem();
                        ItemS = treeListView1.Items[iIndex];

                        // 找該Link所包含的subLink
                        nSubLinks = Convert.ToInt32(treeListView1.Items[iIndex].SubItems[7].Text);
                        // A sublink counts as enabled only when its Communication cell currently
                        // shows the localized on text. AddListItems and the combo handler set that
                        // text only when the parent link is on.
                        for (kIndex = 0; kIndex < nSubLinks; kIndex++)
                        {
                            // 該subLink的Icon有所改變 代表Link enable
                            if(String.Compare(ItemS.Items[kIndex].SubItems[3].Text,m_resource.GetString("IDS_STRING_ON",PEVistaStyleForm.s_resourceCulture))==0)
                                bIsEnabled = true;
                            else
                                bIsEnabled = false;

                            // Cell 8 holds the zero-based sublink index that goes into the profile
                            // key.
                            nSubLinkIndex = Convert.ToInt32( ItemS.Items[kIndex].SubItems[8].Text);

                            //判斷該SubLink是disable還是enable
                            strHMIEnableMode = Profile.GetString(System.Convert.ToString(jIndex + 1) + "-" + System.Convert.ToString(nSubLinkIndex+1),"Communication",m_strlkpPath);
                            if(strHMIEnableMode.Length>0)
                                nEnableLink = System.Convert.ToInt32(strHMIEnableMode);
                            else
                                nEnableLink = 0;

                            // kIndex is passed both as the child row position and as the engine
                            // sublink index.
                            SetSubLinkStatus(nEnableLink,ItemS,iIndex,kIndex,bIsEnabled);
                        }
                    }
                    else
                    {
                        // Type 0, a link without sublinks: only the link row's status and port are
                        // refreshed.
                        jIndex = Convert.ToInt32(treeListView1.Items[iIndex].SubItems[6].Text);
                        
                        //判斷該Link是disable還是enable
                        strHMIEnableMode = Profile.GetString(System.Convert.ToString(jIndex + 1),"Communication",m_strlkpPath);
                        if(strHMIEnableMode.Length>0)
                            nEnableLink = System.Convert.ToInt32(strHMIEnableMode);
                        else
                            nEnableLink = 0;

                        SetLinkStatus(nEnableLink,iIndex,jIndex);
                    }                    
                }
                
                // Returns here so that the rebuild below runs only when the engine is stopped.
                return;
            }

            ResetLinkTable();
        }
        #endregion

        #region ====== ChangeLanguage ======
        /// <summary>
        /// ChangeLanguage
        /// </summary>
        public override void ChangeLanguage()
        {
            base.ChangeLanguage ();
            
            // Strings are read with the culture in PEVistaStyleForm.s_resourceCulture, so calling
            // this again after a language switch rebuilds the rows in the new language.
            LinkStatus[0] = m_resource.GetString("IDS_STRING_OK",PEVistaStyleForm.s_resourceCulture);
            LinkStatus[1] = m_resource.GetString("IDS_STRING_ERROR",PEVistaStyleForm.s_resourceCulture);
            LinkStatus[2] = m_resource.GetString("IDS_STRING_UNKNOWN",PEVistaStyleForm.s_resourceCulture);
            LinkStatus[3] = "--";
            LinkStatus[4] = m_resource.GetString("IDS_STRING_ON",PEVistaStyleForm.s_resourceCulture);
            LinkStatus[5] = m_resource.GetString("IDS_STRING_OFF",PEVistaStyleForm.s_resourceCulture);

            ResetLinkTable();

            // The item order is a contract: index 0 is on and index 1 is off, as
            // cmbCommunication_SelectedIndexChanged reads it.
            cmbCommunication.Items.Clear();
            cmbCommunication.Items.Add(m_resource.GetString("IDS_STRING_ON",PEVistaStyleForm.s_resourceCulture));
            cmbCommunication.Items.Add(m_resource.GetString("IDS_STRING_OFF",PEVistaStyleForm.s_resourceCulture));
            this.Invalidate(true);
        }
        #endregion

        /// <summary>
        /// Set setFocusToTreeList
        /// </summary>
        private void TreeListFocus()
        {
            // Retries until the tree has focus and row 0 is its focused item, sleeping 20 ms on
            // the UI thread between tries. The break leaves as soon as row 0 is the focused item,
            // even if the control itself is not focused.
            treeListView1.Focus();
            while ((treeListView1.Focused ==false)||(treeListView1.FocusedItem != treeListView1.Items[0]))
            {
                treeListView1.Focus();
                treeListView1.Items[0].Focused = true;
                if (treeListView1.FocusedItem == treeListView1.Items[0])
                    break;
                System.Threading.Thread.Sleep(20);
            }
        }

        #region ====== Set LinkStatus ======
        /// <summary>
        /// Set LinkStatus
        /// </summary>
        private void SetLinkStatus(int linkstatus, int iIndex,int RowIndex)
        {
            // Writes cell 4 (status) and cell 2 (port) of top-level row iIndex. RowIndex is the
            // link index from cell 6 and is used for the Ethernet check and the profile key.
            string strPortString = null;
            
            //if engine running and link enabled then get Link status and update it.
            if(m_bIsRunning==true)
            {
                // Engine status code n is shown through resource IDS_STATUS_n, so code 3 shows
                // IDS_STATUS_3; a link that is off shows IDS_STATUS_16.
                if(linkstatus == 1)
                {
                    // The queried code is displayed only for a link without sublinks; a link whose
                    // cell 7 is above 0 shows "--".
                    int nLinkStatus = PanelSim.psGetLinkStatus(iIndex,-1);

                    // 當該Link下面有subLink的icon將不改變 只在---,on,off,三種情況中來回
                    if(Convert.ToInt32(treeListView1.Items[iIndex].SubItems[7].Text) > 0)
                    {
                        //不改變
                        treeListView1.Items[iIndex].SubItems[4].Text = LinkStatus[3];
                    }
                    else
                    {
                        treeListView1.Items[iIndex].SubItems[4].Text = 
                            m_resource.GetString("IDS_STATUS_" + 
                            nLinkStatus,PEVistaStyleForm.s_resourceCulture);
                    }
                }
                else
                {
                    treeListView1.Items[iIndex].SubItems[4].Text = m_resource.GetString("IDS_STATUS_16",PEVistaStyleForm.s_resourceCulture);
                }
            }
            else
            {
                // While the engine is stopped, status is "--".
                treeListView1.Items[iIndex].SubItems[4].Text = LinkStatus[3];
            }

            // 是Ethernet 則該Cell port分成Ethernet Index回傳
            // 因為Ethernet的index Ex:Ethernet 2 該Index是獨立算
            // 需要算出實際的哪一個Tag index 對應到那個Ethernet
            if(PanelSim.psIsEthernet(Convert.ToInt32(RowIndex)) == true)
            {
                // The port text is re-read on every refresh with the same mapping as AddListItems,
                // but a missing value shows "NULL" instead of "Error".
                strPortString = Profile.GetString(System.Convert.ToString(RowIndex + 1),"Link Port",m_strlkpPath);
                if(strPortString.Length > 0)
                    treeListView1.Items[iIndex].SubItems[2].Text = ("Ethernet " + (System.Convert.ToInt32(strPortString)+1).ToString());
                else
                    treeListView1.Items[iIndex].SubItems[2].Text = ("NULL");
            }
            else
            {
                strPortString = Profile.GetString(System.Convert.ToString(RowIndex + 1),"Link Port",m_strlkpPath);
                if(strPortString.Length > 0)
                    treeListView1.Items[iIndex].SubItems[2].Text = ("COM" + strPortString);
                else
                    treeListView1.Items[iIndex].SubItems[2].Text = ("NULL");
            }                

        }
        #endregion

        #region ====== Set SubLink Status ======
        /// <summary>
        /// Set SubLink Status
        /// </summary>
        private void SetSubLinkStatus(int linkstatus,TreeListViewItem SubItem, int iIndex,int jIndex ,bool isEnabled)
        {
            // Writes cell 4 of child row jIndex under SubItem. The engine is queried only when it
            // runs, the row reads on (isEnabled) and the profile value is 1; otherwise the cell
            // shows IDS_STATUS_16, or "--" while the engine is stopped.
            if(m_bIsRunning==true)
            {
                if(isEnabled==true)
                {
                    if(linkstatus == 1)
                    {
                        int subLinkstatus = PanelSim.psGetLinkStatus(iIndex,jIndex);
                        ((ListViewItem)SubItem.Items[jIndex]).SubItems[4].Text = m_resource.GetString("IDS_STATUS_" + subLinkstatus,PEVistaStyleForm.s_resourceCulture);
                    }
                    else
                    {
                        ((ListViewItem)SubItem.Items[jIndex]).SubItems[4].Text = m_resource.GetString("IDS_STATUS_16",PEVistaStyleForm.s_resourceCulture);
                    }
                }
                else
                {
                    ((ListViewItem)SubItem.Items[jIndex]).SubItems[4].Text = m_resource.GetString("IDS_STATUS_16",PEVistaStyleForm.s_resourceCulture);
                }
            }
            else
            {
                ((ListViewItem)SubItem.Items[jIndex]).SubItems[4].Text = LinkStatus[3];
            }
        }	
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Closing is done through Dispose, which also returns focus to the owner window.
            Dispose();
        }
        #region ====== CancelBtn_Click (Release Dialog) ======
        /// <summary>
        /// CancelBtn_Click (Release Dialog)
        /// </summary>
        private void btnCancel_Click (object sender, System.EventArgs e)
        {
            this.Dispose ();		
        }

        #endregion

        private void treeListView1_BeforeLabelEdit(object sender, TreeListViewBeforeLabelEditEventArgs e)
        {
            // Only column 3 (Communication) is editable; edits in any other column are cancelled.
            if(e.ColumnIndex==3)
            {
                // While the engine runs, only sublink rows (type 2) can be switched and link rows
                // are refused; while it is stopped, any row gets the combo.
                if(m_bIsRunning==true)
                {
                    if(Convert.ToInt32(treeListView1.FocusedItem.SubItems[5].Text)==2)
                    {
                        e.Editor = cmbCommunication;
                    }
                    else
                    {
                        e.Cancel = true; 
                    }

                }
                else
                {
                    e.Editor = cmbCommunication;
                }

            }
            else
            {
                e.Cancel = true; 
            }
                    
        }

        private void cmbCommunication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Type and link index come from the focused row's hidden cells, so the edited row is
            // taken to be the focused one.
            short nType=Convert.ToInt16(treeListView1.FocusedItem.SubItems[5].Text);
            string strLinkIndex=treeListView1.FocusedItem.SubItems[6].Text;
            string strSubLinkIndex;
            string str = null;

            // Sublink: the engine gets psSetSubLinkPara with parameter 2 set to 1 or 0, and the
            // profile is written regardless of the call's result.
            if(nType==2)
            {
                strSubLinkIndex=treeListView1.FocusedItem.SubItems[8].Text;
                if(cmbCommunication.SelectedIndex == 0)
                {
                    //start
                    PanelSim.psSetSubLinkPara(Convert.ToInt32(strLinkIndex),
                                                Convert.ToInt32(strSubLinkIndex),
                                                2,1);
                    // Profile key example: link 0 with sublink 1 writes section "1-2".
                    Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex)+1) + "-" + System.Convert.ToString(Convert.ToInt32(strSubLinkIndex)+1),
                                    "Communication","1",m_strlkpPath);
                }
                else
                {                    
                    //stop
                    PanelSim.psSetSubLinkPara(Convert.ToInt32(strLinkIndex),
                                                Convert.ToInt32(strSubLinkIndex),
                                                2,0);
                    Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex)+1) + "-" + System.Convert.ToString(Convert.ToInt32(strSubLinkIndex)+1),
                                    "Communication","0",m_strlkpPath);
                }
                btnResetAll.Enabled = true;
            }
            else if(nType==0)
            {
                // Link without sublinks: the profile is written only when psEnableLink returns 0.
                if(cmbCommunication.SelectedIndex==0)
                {
                    if(PanelSim.psEnableLink(Convert.ToInt32(strLinkIndex), -1, true)==0)
                        Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex) + 1),
                                        "Communication","1",m_strlkpPath);
                }
                else
                {
                    if(PanelSim.psEnableLink(Convert.ToInt32(strLinkIndex),-1,false)==0)
                        Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex) + 1),
                                        "Communication","0",m_strlkpPath);
                }
                btnResetAll.Enabled = true;
            }
            else if(nType==1)
            {
                // Link with sublinks: besides switching the link itself, the Communication cells
                // of its child rows are rewritten.
                int nSubCount = Convert.ToInt32(treeListView1.FocusedItem.SubItems[7].Text);
                TreeListViewItem ItemSub=new TreeListViewItem();
                // The parent row is found by using the link index as its position among the
                // top-level rows.
                ItemSub = treeListView1.Items[Convert.ToInt32(strLinkIndex)];

                // Off: every child row's Communication and Status cells become "--".
                if(cmbCommunication.SelectedIndex == 1)
                {
                    //stop
                    if(PanelSim.psEnableLink(Convert.ToInt32(strLinkIndex),-1,false)==0)
                        Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex) + 1),
                                        "Communication","0",m_strlkpPath);

                    for(int i=0;i<nSubCount;i++)
                    {
                        ((ListViewItem)ItemSub.Items[i]).SubItems[3].Text = LinkStatus[3];
                        ((ListViewItem)ItemSub.Items[i]).SubItems[4].Text = LinkStatus[3];
                    }
                }
                else if(cmbCommunication.SelectedIndex==0)
                {
                    // On: each child's Communication cell is restored from its own profile value:
                    // 1 is on, any other number is off, and a missing value is "--".
                    if(PanelSim.psEnableLink(Convert.ToInt32(strLinkIndex), -1, true) == 0)
                        Profile.SetValue(System.Convert.ToString(Convert.ToInt32(strLinkIndex) + 1),
                                            "Communication", "1", m_strlkpPath);

                    for(int i=0;i<nSubCount;i++)
                    {
                        str = Profile.GetString(System.Convert.ToString(Convert.ToInt32(strLinkIndex)+1) + "-" + System.Convert.ToString(Convert.ToInt32(i)+1),"Communication",m_strlkpPath);
                        if(str.Length>0)
                        {
                            if(Convert.ToInt32(str)==1)
                                ((ListViewItem)ItemSub.Items[i]).SubItems[3].Text = LinkStatus[4];
                            else
                                ((ListViewItem)ItemSub.Items[i]).SubItems[3].Text = LinkStatus[5];
                        }
                        else
                            ((ListViewItem)ItemSub.Items[i]).SubItems[3].Text = LinkStatus[3];                        
                    }
                }
                btnResetAll.Enabled = true;
            }
        }

        private void treeListView1_DoubleClick(object sender, EventArgs e)
        {
            bool bCommunication = false;
            int iIndex = ((ListViewItem)treeListView1.FocusedItem).Index;
            string strEnableStu=null;

            // Cell 8 is -1 on link rows, and that value is what FmLinkProperties receives as the
            // sublink index.
            short nType=Convert.ToInt16(treeListView1.FocusedItem.SubItems[5].Text);
            int nLinkIndex=Convert.ToInt32(treeListView1.FocusedItem.SubItems[6].Text);
            int nSubLinkIndex=Convert.ToInt32(treeListView1.FocusedItem.SubItems[8].Text);


            if(nType==2)
            {
                                                
                // bCommunication becomes true only when the engine runs, the sublink's profile
                // value is 1 and its engine status is 0.
                if(m_bIsRunning==true)
                {
                    strEnableStu = Profile.GetString(System.Convert.ToString(nLinkIndex+1)+"-"+System.Convert.ToString(nSubLinkIndex+1),"Communication",m_strlkpPath);
                    if(strEnableStu.Length>0)
                    {
                        if(Convert.ToInt32(strEnableStu)==1)
                        {
                            if(PanelSim.psGetLinkStatus(nLinkIndex,nSubLinkIndex)==0)
                                bCommunication = true;
                        }
                    }
                }
                
                _FmSubLinkProperties = new FmSubLinkProperties(nLinkIndex,nSubLinkIndex,0,bCommunication,m_bIsRunning,m_strlkpPath);
                // Shown modally, so this handler waits until the dialog closes.
                _FmSubLinkProperties.ShowDialog(this);
            }
            else if(nType==1 || nType==0)
            {
                if(m_bIsRunning==true)
                {
                    // Same rule as for sublinks, applied to the link: profile value 1 and engine
                    // status 0 while running.
                    strEnableStu = Profile.GetString(System.Convert.ToString(nLinkIndex+1),"Communication",m_strlkpPath);
                    if(strEnableStu.Length>0)
                    {
                        if(Convert.ToInt32(strEnableStu)==1)
                        {
                            if(PanelSim.psGetLinkStatus(nLinkIndex,-1)==0)
                                bCommunication = true;
                        }
                    }
                }

                bool bIsEthernet = PanelSim.psIsEthernet(nLinkIndex);
            
                // FmLinkProperties gets the Ethernet count and serial ports that this form's
                // constructor received.
                _FmLinkProperties = new FmLinkProperties(nLinkIndex,bIsEthernet,nType,nSubLinkIndex,bCommunication,m_bIsRunning,m_strlkpPath,m_nEthernetCount,m_strSerialPorts);
                _FmLinkProperties.ShowDialog(this);
            }
        }

        public void UpdateTable(int RowIndex, int SubRowIndex, Boolean isEthernet ,int selectIndex)
        {
            // Patches one row without a rebuild. For an Ethernet link, selectIndex is a zero-based
            // adapter, so 1 shows "Ethernet 2". For a sublink, 1 shows on and 0 off, the reverse
            // of the combo's item order, and other values leave the cell unchanged.
            if(isEthernet==true)
            {
                treeListView1.Items[RowIndex].SubItems[2].Text = "Ethernet " + Convert.ToString(selectIndex+1);
            }
            else
            {
                if(SubRowIndex==-1)
                {
                    if(selectIndex==1)
                        treeListView1.Items[RowIndex].SubItems[3].Text = LinkStatus[4];
                    else if(selectIndex==0)
                        treeListView1.Items[RowIndex].SubItems[3].Text = LinkStatus[5];
                    treeListView1.Items[RowIndex].SubItems[2].Text = "COM" + Convert.ToString(selectIndex+1);
                }
                else
                {
                    TreeListViewItem ItemSub=new TreeListViewItem();
                    ItemSub = treeListView1.Items[RowIndex];
                    if(selectIndex==1)
                        ((ListViewItem)ItemSub.Items[SubRowIndex]).SubItems[3].Text = LinkStatus[4];
                    else if(selectIndex==0)
                        ((ListViewItem)ItemSub.Items[SubRowIndex]).SubItems[3].Text = LinkStatus[5];
                }
            }

            // The Reset All state is re-read from the engine after each patch.
            if( PanelSim.psIsLinkParaModified(-1,-1) == true )
                btnResetAll.Enabled = true;
            else
                btnResetAll.Enabled = false;
        }

        public void ResetLinkTable()
        {
            // Clears first because AddListItems only appends rows.
            treeListView1.Items.Clear();
            this.AddListItems();
            
            if( PanelSim.psIsLinkParaModified(-1,-1) == true )
                btnResetAll.Enabled = true;
            else
                btnResetAll.Enabled = false;
        }

        private void btnResetAll_Click(object sender, EventArgs e)
        {
            // A password dialog must return OK before anything is reset.
            FmEnterPassword fmPassword=new FmEnterPassword(0);
            
            if (fmPassword.ShowDialog (this) == DialogResult.OK)
            {
                // While the engine runs the reset is refused, with a message that names
                // PanelSim.productName.
                if(m_bIsRunning==true)
                {
                    MessageBox.Show(string.Format(m_resource.GetString("SYS_RESET_ERROR",PEVistaStyleForm.s_resourceCulture),PanelSim.productName),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;
                }
                // Rewrites the profile at m_strlkpPath with the arguments as they stand, then
                // rebuilds the table from the new values.
                _LinkParameter.ResetlkpFile(true,-1,-1,2,false,m_strlkpPath);
                this.ResetLinkTable();
                if( PanelSim.psIsLinkParaModified(-1,-1) == true )
                    btnResetAll.Enabled = true;
                else
                    btnResetAll.Enabled = false;
            }

            
        }


        /// <summary>
        /// The five visible columns (No., Name, Port, Communication, Status) match cells 0 to 4;
        /// cells 5 to 8 added by AddListItems have no column and stay hidden data. Label editing is
        /// turned on here and narrowed to column 3 by treeListView1_BeforeLabelEdit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.btnOK = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.treeListView1 = new System.Windows.Forms.TreeListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnResetAll = new System.Windows.Forms.Button();
            this._MainFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainFrame
            // 
            this._MainFrame.Controls.Add(this.btnResetAll);
            this._MainFrame.Controls.Add(this.treeListView1);
            this._MainFrame.Controls.Add(this.btnOK);
            this._MainFrame.Location = new System.Drawing.Point(10, 38);
            this._MainFrame.Size = new System.Drawing.Size(549, 413);
            // 
            // _lblWndTitle
            // 
            this._lblWndTitle.Location = new System.Drawing.Point(18, 12);
            this._lblWndTitle.Size = new System.Drawing.Size(87, 14);
            this._lblWndTitle.Tag = "";
            this._lblWndTitle.Text = "Link Table";
            // 
            // _TitleBar
            // 
            this._TitleBar.Size = new System.Drawing.Size(1170, 35);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("SimSun", 8.25F);
            this.btnOK.Location = new System.Drawing.Point(421, 383);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 21);
            this.btnOK.TabIndex = 1;
            this.btnOK.Tag = "";
            this.btnOK.Text = "Close";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Tag = "";
            this.columnHeader1.Text = "No.";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Tag = "";
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 110;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Tag = "";
            this.columnHeader3.Text = "Port";
            this.columnHeader3.Width = 82;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Tag = "";
            this.columnHeader4.Text = "Communication";
            this.columnHeader4.Width = 109;
            // 
            // treeListView1
            // 
            this.treeListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListView1.Comparer = treeListViewItemCollectionComparer1;
            this.treeListView1.ExpandMethod = System.Windows.Forms.TreeListViewExpandMethod.HoverArrow;
            this.treeListView1.GridLines = true;
            this.treeListView1.HideSelection = false;
            this.treeListView1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.treeListView1.LabelEdit = true;
            this.treeListView1.Location = new System.Drawing.Point(11, 13);
            this.treeListView1.MultiSelect = false;
            this.treeListView1.Name = "treeListView1";
            this.treeListView1.Size = new System.Drawing.Size(526, 364);
            this.treeListView1.SmallImageList = this.imageList1;
            this.treeListView1.TabIndex = 0;
            this.treeListView1.UseCompatibleStateImageBehavior = false;
            this.treeListView1.DoubleClick += new System.EventHandler(this.treeListView1_DoubleClick);
            this.treeListView1.BeforeLabelEdit += new System.Windows.Forms.TreeListViewBeforeLabelEditEventHandler(this.treeListView1_BeforeLabelEdit);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Tag = "";
            this.columnHeader5.Text = "Status";
            this.columnHeader5.Width = 137;
            // 
            // btnResetAll
            // 
            this.btnResetAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResetAll.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnResetAll.Location = new System.Drawing.Point(47, 383);
            this.btnResetAll.Name = "btnResetAll";
            this.btnResetAll.Size = new System.Drawing.Size(75, 21);
            this.btnResetAll.TabIndex = 7;
            this.btnResetAll.Tag = "";
            this.btnResetAll.Text = "Reset All";
            this.btnResetAll.UseVisualStyleBackColor = true;
            this.btnResetAll.Click += new System.EventHandler(this.btnResetAll_Click);
            // 
            // FmLinkTable
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.ClientSize = new System.Drawing.Size(569, 459);
            this.Name = "FmLinkTable";
            this.Padding = new System.Windows.Forms.Padding(9, 8, 9, 8);
            this.Text = "Link Table";
            this._MainFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared Communication editor; the constructor creates it, and ChangeLanguage fills its
        /// two items.
        /// </summary>
        private ComboBox cmbCommunication;
    }
}
