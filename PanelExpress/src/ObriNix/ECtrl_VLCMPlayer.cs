/*
 * Plays a local file or a network stream into a picture box through VLCPlayer, with a toolbar for
 * play/pause, a position bar, a time label and volume, and a context menu for play, stop, snapshot
 * and record. The constructor lays out the controls, creates the player in Init and starts a
 * WinForms timer. Each tick of that timer may restart finished media (LoopMethod) and then
 * refreshes the display (UpdateVideoPlayTime). Setting URL sorts the source by its scheme prefix,
 * and Play then chooses the local or stream call from that MediaType. ControlsMethod lets a host
 * drive the control with a bit mask, and it remembers the last mask so playback actions fire only
 * when their bits change.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PanelExpress;

namespace ObriNix
{
    public partial class ECtrl_VLCMPlayer : UserControlEx
    {
        #region Basic

        //暂停、播放、停止、全屏、音量调节、进度调节、截图、采集

        #region MemberValiable
        private VLCPlayer vlcPlayer = null;
        /// <summary>
        /// Native window handle of VideoRenderCtrl, captured once in the constructor and passed to
        /// every play call as the video output target.
        /// </summary>
        private IntPtr VideoRenderHandle;
        /// <summary>
        /// Set only after Init has created the player and hooked the timer; LoopMethod and
        /// ControlsMethod do nothing while it is false.
        /// </summary>
        private bool isInited = false;

        /// <summary>
        /// Toggled by the record menu item so that a single item alternates between StartRecord and
        /// StopRecord.
        /// </summary>
        private bool recordStart = false;

        private int MediaDurationValue = 120; //视频总长度


        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread; its handler is attached only in Init.
        /// </summary>
        private System.Windows.Forms.Timer loopTimer = new System.Windows.Forms.Timer();
        private String url = null;
        #endregion

        #region Constructor
        public ECtrl_VLCMPlayer()
        {
            InitializeComponent();

            // VideoRenderCtrl is docked to fill the whole control, so the toolbar panel must be
            // raised above it to stay visible.
            this.toolBarPanel.BringToFront();

            // Init replaces this with 1000 ms when the player is created, and it also attaches the
            // Tick handler, so an enabled timer does nothing until Init succeeds.
            loopTimer.Interval = 500;
            loopTimer.Enabled = true;

            // Reading Handle forces the picture box's window to be created, so a valid handle
            // exists before any Play call.
            this.VideoRenderHandle = VideoRenderCtrl.Handle;
            // UpdateVideoPlayTime writes the play time in whole seconds into this bar; raising the
            // maximum keeps that value inside the TrackBar range, which would otherwise throw.
            this.VideoTrackBar.Maximum = Int32.MaxValue;

            // A failure to create the player is swallowed inside Init, which leaves vlcPlayer null
            // and Inited false.
            this.Init();

            // Invoked on every timer tick to refresh the time label, the position bar and the play
            // button image.
            updateControls = new UpdateControls(UpdateVideoPlayTime);

            ImageFormatType = 2;

            MenuItemRecord.Enabled = false;//采集暂时停用

            // Returns without a change when there is no player or the player reports -1; otherwise
            // the control starts muted, while the volume bar still shows its designer value of 20
            // until the user moves it.
            this.SetVolume(0);

            this.Update();
        }

        
        /// <summary>
        /// Disposes the designer components and the base control first, then stops the timer and
        /// stops and disposes the player.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);

            loopTimer.Enabled = false;

            if (vlcPlayer != null)
            {
                vlcPlayer.Stop();
                vlcPlayer.Dispose();
            }
        }

        /// <summary>
        /// Stops the timer and playback but keeps the player instance, unlike Dispose.
        /// </summary>
        public override void Reset()
        {
            loopTimer.Enabled = false;

            if (vlcPlayer != null)
            {
                vlcPlayer.Stop();
            }
        }
        #endregion

        #region Properties
        public String URL
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
                // A null URL clears the source with no classification, and MediaType keeps its
                // previous value.
                if (url == null)
                {
                    return;
                }

                // The prefix test is case-insensitive, so a value starting with RTSP: counts as a
                // stream; anything else is treated as a file path.
                if (url.ToLower().StartsWith("http:")
                    || url.ToLower().StartsWith("rtp:")
                    || url.ToLower().StartsWith("mms:")
                    || url.ToLower().StartsWith("rtsp:")
                    || url.ToLower().StartsWith("https:")
                    || url.ToLower().StartsWith("rtmp"))
                {
                    MediaType = Stream_Media;  //媒体类型为网络流    
                }
                else
                {
                    MediaType = Local_Media; //媒体类型为本地媒体 

                    // Only local sources are checked for existence; a missing file shows a
                    // localized message and resets url to null, so a later Play() returns false.
                    if (!System.IO.File.Exists(value))
                    {
                        MessageBox.Show(String.Format(m_resource.GetString("IDS_MEDIA_FILE_NOT_EXIST", PEVistaStyleForm.s_resourceCulture), url),
                            PanelSim.titleName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        url = null;
                    }
                }
            }
        }

        public int MediaType { get; set; }
        public int ImageFormatType { get; set; }

        public bool ToolBarVisible
        {
            get
            {
                return toolBarPanel.Visible;
            }
            set
            {
                toolBarPanel.Visible = value;
            }
        }

        public bool IsLoopEnabled { get; set; }

        #endregion

        #region Operations

        /// <summary>
        /// Plays the current URL using the MediaType chosen by the URL setter, and returns false
        /// when there is no URL or no player.
        /// </summary>
        public bool Play()
        {
            bool isSuccess = false;

            if (URL == null)
            {
                return isSuccess;
            }

            if (vlcPlayer == null)
            {
                return isSuccess;
            }

            if (MediaType != Stream_Media)  //媒体类型为本地媒体 
            {
                isSuccess = vlcPlayer.PlayLocalMedia(URL, VideoRenderHandle);
                // The duration is read only for local files, right after a successful start.
                if ( isSuccess )
                    MediaDurationValue = (int)MediaDuration();
            }
            else  //媒体类型为网络流   
                isSuccess = vlcPlayer.PlayUrlMedia(URL, VideoRenderHandle);

            // On failure, loop mode is turned off so the timer stops calling Play again; the user
            // is then told and the player is stopped.
            if (!isSuccess)
            {
                if (IsLoopEnabled)
                {
                    IsLoopEnabled = false;
                }
                MessageBox.Show("Play Failed!");
                vlcPlayer.Stop();
            }

            return isSuccess;
        }

        /// <summary>
        /// Takes its source as an argument and classifies it itself, instead of relying on the
        /// MediaType set by the setter.
        /// </summary>
        private bool Play(string fileUrl)
        {
            bool isSuccess = false;

            if (( fileUrl == null) || ( fileUrl.Length == 0 ))
            {
                return isSuccess;
            }

            // Assigning URL runs the setter, which nulls URL and shows a message for a missing
            // local file; the playback below still uses fileUrl directly.
            URL = fileUrl;

            if (vlcPlayer == null)
            {
                return isSuccess;
            }

            if (fileUrl.ToLower().StartsWith("http:")
                    || fileUrl.ToLower().StartsWith("rtp:")
                    || fileUrl.ToLower().StartsWith("mms:")
                    || fileUrl.ToLower().StartsWith("rtsp:")
                    || fileUrl.ToLower().StartsWith("https:")
                    || fileUrl.ToLower().StartsWith("rtmp:"))
            {
                MediaType = Stream_Media;  //媒体类型为网络流   

                isSuccess = vlcPlayer.PlayUrlMedia(fileUrl, VideoRenderHandle);
            }
            else
            {
                MediaType = Local_Media; //媒体类型为本地媒体 

                isSuccess = vlcPlayer.PlayLocalMedia(fileUrl, VideoRenderHandle);
                if ( isSuccess )
                    MediaDurationValue = (int)MediaDuration();
            }

            if (!isSuccess)
            {
                if (IsLoopEnabled)
                {
                    IsLoopEnabled = false;
                }
                MessageBox.Show("Play Failed!");
                vlcPlayer.Stop();
            }

            return isSuccess;
        }

        /// <summary>
        /// Any exception from stopping is swallowed, so callers such as ControlsMethod and the Stop
        /// menu item never see a failure.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (vlcPlayer != null)
                {
                    vlcPlayer.Stop();
                }
            }
            catch (System.Exception)
            {
            }
        }

        public void Pause()
        {
            if (vlcPlayer != null)
            {
                vlcPlayer.Pause();
            }
        }

        public void Resume()
        {
            if (vlcPlayer != null)
            {
                vlcPlayer.Resume();
            }
        }

        
        /// <summary>
        /// 设置音量
        /// </summary>
        public void SetVolume(int vol)
        {
            // A volume of -1 means the player cannot report volume (or there is no player), so nothing is set. Otherwise
            // the value is clamped to 0..100, e.g. 150 becomes 100.
            int vol1 = 0;
            vol1=vlcPlayer?.GetVolume() ?? -1;
            if (vol1 == -1)
            {
                return;
            }
            if (vol > 100)
            {
                vlcPlayer.SetVolume(100);
            }
            else if (vol < 0)
            {
                vlcPlayer.SetVolume(0);
            }
            else
            {
                vlcPlayer.SetVolume(vol);
            }
        }

        /// <summary>
        /// Reads the player directly, so Init must have created vlcPlayer; UpdateVideoPlayTime
        /// treats the value as seconds.
        /// </summary>
        public double MediaDuration()
        {
            return vlcPlayer.MediaDuration;
        }

        /// <summary>
        /// Requires an existing player. Timer-driven callers meet this because Init attaches the
        /// Tick handler only after the player is created.
        /// </summary>
        public libvlc_state_t MediaPlayerState
        {
            get
            {
                return vlcPlayer.MediaPlayerState;
            }
        }
        /// <summary>
        /// 对当前显示的视频画面进行截图
        /// </summary>
        private int SnapShot(uint width, uint height)
        {
            // Stays -1 when there is no player or the snapshot call throws; otherwise it holds
            // what VLCPlayer.SnapShot returns, with ImageFormatType passed through from the
            // constructor or ControlsMethod.
            int rst = -1;
            try
            {
                if (vlcPlayer != null)
                {
                    rst = vlcPlayer.SnapShot(width, height, ImageFormatType);
                }
            }
            catch (System.Exception)
            {
            }
            return rst;
        }

        public void FullScreen()
        {

        }

        /// <summary>
        /// 开始录像（网络摄像头录像）
        /// </summary>
        public void StartRecord()
        {
            // Recording applies only to streams; for local media both record methods return at
            // once.
            if (MediaType == Local_Media)
            {
                return;
            }
            vlcPlayer.StartRecord(this.URL);
        }

        /// <summary>
        /// 停止录像
        /// </summary>
        public void StopRecord()
        {
            if (MediaType == Local_Media)
            {
                return;
            }
            vlcPlayer.StopRecord();
        }

        #endregion
        #endregion

        #region extensibility
        /// <summary>
        /// Creates the player first and only then attaches the Tick handler and sets isInited, so
        /// an exception from the constructor leaves all three undone and is swallowed.
        /// </summary>
        private void Init()
        {
            try
            {
                vlcPlayer = new VLCPlayer();
                loopTimer.Tick += new EventHandler(this.loopTimer_Tick);
                loopTimer.Interval = 1000;
                isInited = true;
            }
            catch
            {

            }
        }

        public bool Inited
        {
            get
            {
                return isInited;
            }
        }

        /// <summary>
        /// 获得当前视频播放时间
        /// </summary>
        public double CurrentPlayTime()
        {
            // Returns 0 when there is no player or the call throws, which the time label shows as
            // 00:00:00.
            try
            {
                if (vlcPlayer != null)
                {
                    return vlcPlayer.GetPlayTime();
                }
            }
            catch (System.Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// 跳转播放进度
        /// </summary>
        public void SetPlayTime(double seekTime)
        {
            try
            {
                if (vlcPlayer != null)
                {
                    vlcPlayer.SetPlayTime(seekTime);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The auto-replay step, run on each tick while IsLoopEnabled: an ended or stopped player
        /// is restarted with Play(), and every other state is left alone.
        /// </summary>
        private void LoopMethod()
        {
            if (!Inited)
                return;

            switch (MediaPlayerState)
            {
                case libvlc_state_t.libvlc_Ended:
                case libvlc_state_t.libvlc_Stopped:
                    {
                        Thread.Sleep(100);
                        Play();
                        return;
                    }
                case libvlc_state_t.libvlc_Playing:
                case libvlc_state_t.libvlc_Paused:
                case libvlc_state_t.libvlc_Error:
                    {
                        return;
                    }
                default:
                    return;
            }

        }

        public delegate void UpdateControls();

        UpdateControls updateControls;

        /// <summary>
        /// Once Init has run, each tick may restart finished media and then always refreshes the
        /// display through updateControls, whether or not looping is on.
        /// </summary>
        private void loopTimer_Tick(Object sender, EventArgs e)
        {
            if (IsLoopEnabled)
            {
                LoopMethod();
            }
            updateControls.Invoke();


        }

        #region view

        private void UpdateVideoPlayTime()
        {
            switch (MediaPlayerState)
            {
                case libvlc_state_t.libvlc_Buffering:
                case libvlc_state_t.libvlc_Playing:
                case libvlc_state_t.libvlc_Paused:
                    // Formats the time as hh:mm:ss. For 3725: 3725/3600 = 1, 3725%3600/60 = 125/60
                    // = 2 and 3725%60 = 5, giving 01:02:05. Hours are not capped, so 100 hours
                    // shows as 100.
                    mediaCurrentPlayTime.Text = ((int)CurrentPlayTime() / 3600).ToString("00") + ":"
                        + ((int)CurrentPlayTime() % 3600 / 60).ToString("00") + ":"
                        + ((int)CurrentPlayTime() % 3600 % 60).ToString("00");

                    if (MediaType == Local_Media)
                    {   //是本地视频文件。
                        // For local files the position bar follows the current second; for streams
                        // it stays at 0.
                        VideoTrackBar.Value = (int)CurrentPlayTime();
                    }
                    else
                    {   //是网络文件
                        VideoTrackBar.Value = 0;

                    }

                    // The paused state keeps the current button image, while playing and buffering
                    // show the pause icon.
                    if (MediaPlayerState != libvlc_state_t.libvlc_Paused)
                    {
                        //暂停按钮
                        playORpause.Image = this.ImageListSmall.Images[IMG_PAUSE];
                    }
                    break;
                case libvlc_state_t.libvlc_Ended:
                    // Ended shows the full duration in the same hh:mm:ss form and resets the
                    // button to the play icon.
                    mediaCurrentPlayTime.Text = ((int)MediaDuration() / 3600).ToString("00") + ":"
                        + ((int)MediaDuration() % 3600 / 60).ToString("00") + ":"
                        + ((int)MediaDuration() % 3600 % 60).ToString("00");

                    //播放开始按钮
                    playORpause.Image = this.ImageListSmall.Images[IMG_PLAY];
                    break;
                case libvlc_state_t.libvlc_Stopped:
                    mediaCurrentPlayTime.Text = "00:00:00";
                    playORpause.Image = this.ImageListSmall.Images[IMG_PLAY];
                    break;
                default:
                    break;
            }

        }



        /// <summary>
        /// Shared by the play button and the Play menu item. Playing pauses, paused resumes, and an
        /// idle, opening, buffering, stopped, ended or error state calls Play(). The icon and menu
        /// text then show the next action, whether or not Play succeeded.
        /// </summary>
        private void playORpause_Click(object sender, EventArgs e)
        {
            switch (MediaPlayerState)
            {
                case libvlc_state_t.libvlc_Playing:
                    {
                        Pause();
                        playORpause.Image = this.ImageListSmall.Images[IMG_PLAY];
                        MenuItemPlay.Text = "Play";
                    }
                    break;
                case libvlc_state_t.libvlc_NothingSpecial:
                case libvlc_state_t.libvlc_Opening:
                case libvlc_state_t.libvlc_Buffering:
                case libvlc_state_t.libvlc_Stopped:
                case libvlc_state_t.libvlc_Ended:
                case libvlc_state_t.libvlc_Error:
                    {
                        Play();
                        playORpause.Image = this.ImageListSmall.Images[IMG_PAUSE];
                        MenuItemPlay.Text = "Pause";
                    }
                    break;
                case libvlc_state_t.libvlc_Paused:
                    {
                        Resume();
                        playORpause.Image = this.ImageListSmall.Images[IMG_PAUSE];
                        MenuItemPlay.Text = "Pause";
                    }
                    break;
                default:
                    break;
            }
        }

        private void MenuItemStop_Click(object sender, EventArgs e)
        {
            if ((MediaPlayerState != libvlc_state_t.libvlc_Stopped) || (MediaPlayerState != libvlc_state_t.libvlc_Ended))
            {
                Stop();
            }
        }

        private void MenuItemSnapShot_Click(object sender, EventArgs e)
        {
            SnapShot(0, 0);
        }

        private void MenuItemRecord_Click(object sender, EventArgs e)
        {
            if (!recordStart)
            {
                StartRecord();
                recordStart = true;
                MenuItemRecord.Text = "Stop Record";
            }
            else
            {
                StopRecord();
                recordStart = false;
                MenuItemRecord.Text = "Start Record";
            }
        }

        private void toolList_Click(object sender, EventArgs e)
        {
            // Opens the menu at the cursor, since MousePosition and this Show overload both use
            // screen coordinates.
            VideoContextMenu.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
        }

        private void volumeBar_Scroll(object sender, EventArgs e)
        {
            // Icon bands are 0 for mute, 1 to 33 for low, 34 to 66 for middle and 67 to 100 for
            // high, so 50 picks the middle icon; SetVolume then receives the raw bar value.
            if (volumeBar.Value == 0)
            {
                (volume).Image = this.ImageListSmall.Images[IMG_VOLUME_MUTE];
            }
            else if (volumeBar.Value <= 33)
            {
                (volume).Image = this.ImageListSmall.Images[IMG_VOLUME_LOW];
            }
            else if (volumeBar.Value <= 66)
            {
                (volume).Image = this.ImageListSmall.Images[IMG_VOLUME_MIDDLE];
            }
            else if (volumeBar.Value <= 100)
            {
                (volume).Image = this.ImageListSmall.Images[IMG_VOLUME_HIGH];
            }

            SetVolume(volumeBar.Value);
        }

        #endregion

        #endregion

        #region other
        /// <summary>
        /// Host-facing bit mask: 1 shows the toolbar, 2 enables looping, 4 selects image format 1
        /// (else 0), 8 plays (else stops), 16 resumes (else pauses) and 32 takes a snapshot. Until
        /// the player exists and a URL is set, the method does nothing and saves nothing.
        /// </summary>
        public void ControlsMethod( UInt16 para )
        {
            if (!isInited || this.URL == null || (this.URL.Length == 0))
                return;

            if ((para & 1) == 1)
            {
                this.ToolBarVisible = true;
            }
            else
            {
                this.ToolBarVisible = false;
            }

            if ((para & 2) == 2)
            {
                this.IsLoopEnabled = true;
            }
            else
            {
                this.IsLoopEnabled = false;
            }

            if ((para & 4) == 4)
            {
                this.ImageFormatType = 1;
            }
            else
            {
                this.ImageFormatType = 0;
            }

            // Action bits fire only when they differ from the previous mask or on the first
            // applied call; going from 9 to 11 changes only bit 2, so playback is not restarted.
            if (((ParamCopy & 8) != (para & 8))
                || (paramInited == false))
            {
                if ((para & 8) == 8)
                {
                    Play();
                }
                else
                {
                    Stop();
                }
            }

            // On the first applied call with bit 16 clear this calls Pause, so a first mask of 8
            // runs Play and then Pause.
            if (((ParamCopy & 16) != (para & 16))
                || (paramInited == false))
            {
                if ((para & 16) == 16)
                {
                    Resume();
                }
                else
                {
                    Pause();
                }
            }

            // A snapshot is taken when bit 32 turns on; clearing the bit does nothing, and keeping
            // it set does not repeat the snapshot.
            if (((ParamCopy & 32) != (para & 32))
                || (paramInited == false))
            {
                if ((para & 32) == 32)
                {
                    SnapShot(0, 0);
                }

            }
            
           
            // Saved only after a full pass, so the early return above leaves the previous mask and
            // the first-call flag untouched.
            ParamCopy = para;
            paramInited = true;


        }

        private UInt16 ParamCopy;
        private bool paramInited = false;

        #endregion
    }
}
