using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObriNix
{
    public partial class ECtrl_VLCMPlayer
    {
        #region Designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList ImageListSmall;
        private System.Windows.Forms.ImageList ImageListLarge;

        private System.Windows.Forms.Panel toolBarPanel;
        private System.Windows.Forms.PictureBox VideoRenderCtrl;
        private System.Windows.Forms.ContextMenuStrip VideoContextMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPlay;
        private System.Windows.Forms.ToolStripMenuItem MenuItemStop;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSnapShot;
        private System.Windows.Forms.ToolStripMenuItem MenuItemRecord;
        private System.Windows.Forms.TrackBar VideoTrackBar;
        private System.Windows.Forms.TrackBar volumeBar;
        private System.Windows.Forms.Button volume;
        private System.Windows.Forms.Button playORpause;
        private System.Windows.Forms.Button toolList;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECtrl_VLCMPlayer));
            this.ImageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.toolBarPanel = new System.Windows.Forms.Panel();
            this.VideoTrackBar = new System.Windows.Forms.TrackBar();
            this.mediaCurrentPlayTime = new System.Windows.Forms.Label();
            this.volumeBar = new System.Windows.Forms.TrackBar();
            this.volume = new System.Windows.Forms.Button();
            this.playORpause = new System.Windows.Forms.Button();
            this.ImageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.VideoRenderCtrl = new System.Windows.Forms.PictureBox();
            this.VideoContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSnapShot = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.toolList = new System.Windows.Forms.Button();
            this.toolBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VideoTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.volumeBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoRenderCtrl)).BeginInit();
            this.VideoContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageListSmall
            // 
            this.ImageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListSmall.ImageStream")));
            this.ImageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListSmall.Images.SetKeyName(0, "list-small.png");
            this.ImageListSmall.Images.SetKeyName(1, "shuffle-small.png");
            this.ImageListSmall.Images.SetKeyName(2, "order-small.png");
            this.ImageListSmall.Images.SetKeyName(3, "repeat-small.png");
            this.ImageListSmall.Images.SetKeyName(4, "repeat-once-small.png");
            this.ImageListSmall.Images.SetKeyName(5, "stop-small.png");
            this.ImageListSmall.Images.SetKeyName(6, "previous-small.png");
            this.ImageListSmall.Images.SetKeyName(7, "play-small.png");
            this.ImageListSmall.Images.SetKeyName(8, "pause-small.png");
            this.ImageListSmall.Images.SetKeyName(9, "next-small.png");
            this.ImageListSmall.Images.SetKeyName(10, "maximize-small.png");
            this.ImageListSmall.Images.SetKeyName(11, "fullscreen-exit-small.png");
            this.ImageListSmall.Images.SetKeyName(12, "volume-x-small.png");
            this.ImageListSmall.Images.SetKeyName(13, "volume-small.png");
            this.ImageListSmall.Images.SetKeyName(14, "volume-1-small.png");
            this.ImageListSmall.Images.SetKeyName(15, "volume-2-small.png");
            // 
            // toolBarPanel
            // 
            this.toolBarPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarPanel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.toolBarPanel.Controls.Add(this.toolList);
            this.toolBarPanel.Controls.Add(this.VideoTrackBar);
            this.toolBarPanel.Controls.Add(this.mediaCurrentPlayTime);
            this.toolBarPanel.Controls.Add(this.volumeBar);
            this.toolBarPanel.Controls.Add(this.volume);
            this.toolBarPanel.Controls.Add(this.playORpause);
            this.toolBarPanel.Location = new System.Drawing.Point(3, 432);
            this.toolBarPanel.Name = "toolBarPanel";
            this.toolBarPanel.Size = new System.Drawing.Size(508, 37);
            this.toolBarPanel.TabIndex = 10;
            // 
            // VideoTrackBar
            // 
            this.VideoTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VideoTrackBar.AutoSize = false;
            this.VideoTrackBar.Location = new System.Drawing.Point(48, 14);
            this.VideoTrackBar.Maximum = 200000000;
            this.VideoTrackBar.Name = "VideoTrackBar";
            this.VideoTrackBar.Size = new System.Drawing.Size(301, 14);
            this.VideoTrackBar.TabIndex = 20;
            this.VideoTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // mediaCurrentPlayTime
            // 
            this.mediaCurrentPlayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaCurrentPlayTime.AutoSize = true;
            this.mediaCurrentPlayTime.Location = new System.Drawing.Point(355, 13);
            this.mediaCurrentPlayTime.Name = "mediaCurrentPlayTime";
            this.mediaCurrentPlayTime.Size = new System.Drawing.Size(53, 12);
            this.mediaCurrentPlayTime.TabIndex = 19;
            this.mediaCurrentPlayTime.Text = "00:00:00";
            // 
            // volumeBar
            // 
            this.volumeBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.volumeBar.AutoSize = false;
            this.volumeBar.Location = new System.Drawing.Point(443, 10);
            this.volumeBar.Maximum = 100;
            this.volumeBar.Name = "volumeBar";
            this.volumeBar.Size = new System.Drawing.Size(62, 18);
            this.volumeBar.TabIndex = 18;
            this.volumeBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.volumeBar.Value = 20;
            this.volumeBar.Scroll += new System.EventHandler(this.volumeBar_Scroll);
            // 
            // volume
            // 
            this.volume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.volume.Enabled = false;
            this.volume.FlatAppearance.BorderSize = 0;
            this.volume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.volume.ImageIndex = 12;
            this.volume.ImageList = this.ImageListSmall;
            this.volume.Location = new System.Drawing.Point(413, 9);
            this.volume.Name = "volume";
            this.volume.Size = new System.Drawing.Size(22, 18);
            this.volume.TabIndex = 17;
            this.volume.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.volume.UseVisualStyleBackColor = true;
            // 
            // playORpause
            // 
            this.playORpause.BackColor = System.Drawing.Color.Transparent;
            this.playORpause.FlatAppearance.BorderSize = 0;
            this.playORpause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playORpause.ImageIndex = 7;
            this.playORpause.ImageList = this.ImageListSmall;
            this.playORpause.Location = new System.Drawing.Point(26, 10);
            this.playORpause.Name = "playORpause";
            this.playORpause.Size = new System.Drawing.Size(20, 18);
            this.playORpause.TabIndex = 15;
            this.playORpause.UseVisualStyleBackColor = false;
            this.playORpause.Click += new System.EventHandler(this.playORpause_Click);
            // 
            // ImageListLarge
            // 
            this.ImageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListLarge.ImageStream")));
            this.ImageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListLarge.Images.SetKeyName(0, "list-large.png");
            this.ImageListLarge.Images.SetKeyName(1, "shuffle-large.png");
            this.ImageListLarge.Images.SetKeyName(2, "order-large.png");
            this.ImageListLarge.Images.SetKeyName(3, "repeat-large.png");
            this.ImageListLarge.Images.SetKeyName(4, "repeat-once-large.png");
            this.ImageListLarge.Images.SetKeyName(5, "stop-large.png");
            this.ImageListLarge.Images.SetKeyName(6, "previous-large.png");
            this.ImageListLarge.Images.SetKeyName(7, "play-large.png");
            this.ImageListLarge.Images.SetKeyName(8, "pause-large.png");
            this.ImageListLarge.Images.SetKeyName(9, "next-large.png");
            this.ImageListLarge.Images.SetKeyName(10, "maximize-large.png");
            this.ImageListLarge.Images.SetKeyName(11, "fullscreen-exit-large.png");
            this.ImageListLarge.Images.SetKeyName(12, "volume-x-large.png");
            this.ImageListLarge.Images.SetKeyName(13, "volume-large.png");
            this.ImageListLarge.Images.SetKeyName(14, "volume-1-large.png");
            this.ImageListLarge.Images.SetKeyName(15, "volume-2-large.png");
            // 
            // VideoRenderCtrl
            // 
            this.VideoRenderCtrl.BackColor = System.Drawing.SystemColors.Desktop;
            this.VideoRenderCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VideoRenderCtrl.Location = new System.Drawing.Point(0, 0);
            this.VideoRenderCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.VideoRenderCtrl.Name = "VideoRenderCtrl";
            this.VideoRenderCtrl.Size = new System.Drawing.Size(514, 472);
            this.VideoRenderCtrl.TabIndex = 11;
            this.VideoRenderCtrl.TabStop = false;
            // 
            // VideoContextMenu
            // 
            this.VideoContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemPlay,
            this.MenuItemStop,
            this.MenuItemSnapShot,
            this.MenuItemRecord});
            this.VideoContextMenu.Name = "VideoContextMenu";
            this.VideoContextMenu.Size = new System.Drawing.Size(153, 114);
            // 
            // MenuItemPlay
            // 
            this.MenuItemPlay.Name = "MenuItemPlay";
            this.MenuItemPlay.Size = new System.Drawing.Size(130, 22);
            this.MenuItemPlay.Text = "Play";
            this.MenuItemPlay.Click += new System.EventHandler(this.playORpause_Click);
            // 
            // MenuItemStop
            // 
            this.MenuItemStop.Name = "MenuItemStop";
            this.MenuItemStop.Size = new System.Drawing.Size(130, 22);
            this.MenuItemStop.Text = "Stop";
            this.MenuItemStop.Click += new System.EventHandler(this.MenuItemStop_Click);
            // 
            // MenuItemSnapShot
            // 
            this.MenuItemSnapShot.Name = "MenuItemSnapShot";
            this.MenuItemSnapShot.Size = new System.Drawing.Size(130, 22);
            this.MenuItemSnapShot.Text = "Snapshot";
            this.MenuItemSnapShot.Click += new System.EventHandler(this.MenuItemSnapShot_Click);
            // 
            // MenuItemRecord
            // 
            this.MenuItemRecord.Name = "MenuItemRecord";
            this.MenuItemRecord.Size = new System.Drawing.Size(152, 22);
            this.MenuItemRecord.Text = "Start Record";
            this.MenuItemRecord.Click += new System.EventHandler(this.MenuItemRecord_Click);
            // 
            // toolList
            // 
            this.toolList.BackColor = System.Drawing.Color.Transparent;
            this.toolList.FlatAppearance.BorderSize = 0;
            this.toolList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolList.ImageIndex = 0;
            this.toolList.ImageList = this.ImageListSmall;
            this.toolList.Location = new System.Drawing.Point(3, 10);
            this.toolList.Name = "toolList";
            this.toolList.Size = new System.Drawing.Size(20, 16);
            this.toolList.TabIndex = 15;
            this.toolList.UseVisualStyleBackColor = false;
            this.toolList.Click += new System.EventHandler(this.toolList_Click);
            // 
            // ECtrl_VLCMPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolBarPanel);
            this.Controls.Add(this.VideoRenderCtrl);
            this.Name = "ECtrl_VLCMPlayer";
            this.Size = new System.Drawing.Size(514, 472);
            this.toolBarPanel.ResumeLayout(false);
            this.toolBarPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VideoTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.volumeBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoRenderCtrl)).EndInit();
            this.VideoContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Label mediaCurrentPlayTime;
        #region 所有Icon定义枚举
        const int IMG_PLAYLIST           = 0;
        const int IMG_SHUFFLE            = 1;
        const int IMG_ORDER              = 2;
        const int IMG_REPEAT_ALL         = 3;
        const int IMG_REPEAT_ONE = 4;
        const int IMG_STOP               = 5;
        const int IMG_PREVIOUSE          = 6;
        const int IMG_PLAY               = 7;
        const int IMG_PAUSE              = 8;
        const int IMG_NEXT               = 9;
        const int IMG_FULLSCREEN         = 10;
        const int IMG_FULLSCREEN_EXIT    = 11;
        const int IMG_VOLUME_MUTE        = 12;
        const int IMG_VOLUME_LOW         = 13;
        const int IMG_VOLUME_MIDDLE      = 14;
        const int IMG_VOLUME_HIGH        = 15;

        const int Local_Media = 0;
        const int Stream_Media = 1;
        #endregion
    }
}
