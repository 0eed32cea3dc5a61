/*
 * A dockable panel that lists report names as children of a single "Reports" root node. AddItems
 * replaces those children. Double-clicking a child highlights it, stores its text as the current
 * name and sends a message to the dock panel's parent window. Closing is cancelled, and the panel
 * is docked again as auto-hide on the left.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;

namespace ReportManager
{
	/// <summary>
	/// Summary description for FmReportsList.
	/// </summary>
	internal partial class FmReportsList : DockContent
	{
		public FmReportsList(DockPanel dockPane1)
		{
			InitializeComponent();

			this.parentDockPane1 = dockPane1;

            this.Icon = global::ReportManager.Properties.Resources.report;
			InitReportsTree();
		}

		public void AddItems(string[] items)
		{
			// Existing report nodes are removed first, so each call replaces the list; every node
			// uses image 0, the form icon.
			this.rootNode.Nodes.Clear();

			for(int i = 0; i < items.Length; i++)
			{
				TreeNode node = new TreeNode(items[i]);
				node.ImageIndex = 0;
				this.rootNode.Nodes.Add(node);
			}
		}

		public string CurrentNodeName
		{
			get
			{ 
				return this.currentNodeName; 
			} 
		}
		/// <summary>
		/// An empty name leaves the name and highlighting unchanged. Each child with matching text
		/// turns light blue and the others return to the tree background; the last match becomes
		/// selected.
		/// </summary>
		public void SetCurrentNode(string name)
		{
			if(!name.Equals(""))
			{
				this.currentNodeName = name;				
				for(int i = 0; i < this.reportList.Nodes.Count; i++)
				{
					for(int j = 0; j < this.reportList.Nodes[i].Nodes.Count; j++)
					{
						if( this.reportList.Nodes[i].Nodes[j].Text.Equals(name))
						{
							this.reportList.SelectedNode = this.reportList.Nodes[i].Nodes[j];
							this.reportList.SelectedNode.BackColor = System.Drawing.Color.LightBlue;
						}
						else
						{
							this.reportList.Nodes[i].Nodes[j].BackColor = this.reportList.BackColor;
						}
					}
				}
			}
		}

		/// <summary>
		/// The image list holds only this.Icon, so the constructor assigns the icon before calling
		/// this.
		/// </summary>
		private void InitReportsTree()
		{
			try
			{
				this.nodeImage = new System.Windows.Forms.ImageList();
				this.nodeImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
				this.nodeImage.Images.Add(this.Icon);
    			this.reportList.ImageList =	this.nodeImage;

				this.rootNode = new TreeNode("Reports");
				this.rootNode.ImageIndex = 0;
				this.reportList.Nodes.Add(this.rootNode);
				this.reportList.ShowPlusMinus = true;
				this.reportList.SelectedNode = this.rootNode;				
				this.reportList.ExpandAll();

			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}


		private void FmReportsList_FormClosing(object sender, FormClosingEventArgs e)
		{
            this.Show(this.parentDockPane1, DockState.DockLeftAutoHide);

			this.parentDockPane1.Refresh();
			// Cancelling keeps this instance alive, so it can be shown again.
			e.Cancel = true;

			this.Parent.Cursor = System.Windows.Forms.Cursors.Default;
		}


		private void reportList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if(!e.Node.Equals(this.rootNode))
			{
				for(int i = 0; i < this.reportList.Nodes.Count; i++)
				{
					for(int j = 0; j < this.reportList.Nodes[i].Nodes.Count; j++)
					{
						if( this.reportList.Nodes[i].Nodes[j].Text.Equals(e.Node.Text))
						{
							this.reportList.SelectedNode = this.reportList.Nodes[i].Nodes[j];
							this.reportList.Nodes[i].Nodes[j].BackColor = System.Drawing.Color.LightBlue;					
						}
						else
						{
							this.reportList.Nodes[i].Nodes[j].BackColor = this.reportList.BackColor;					
						}
					}
				}
				
				this.currentNodeName = e.Node.Text;
				// The message carries no data; the receiver gets the name only through
				// CurrentNodeName, which is set just before.
				PmReportManager.SendMessage(this.parentDockPane1.Parent.Handle, (int)PmReportManager.Msgs.MsgDblClickX, 0, 0);
			}                          
		}



		private void FmReportsList_SizeChanged(object sender, EventArgs e)
		{
		}
	}
}
