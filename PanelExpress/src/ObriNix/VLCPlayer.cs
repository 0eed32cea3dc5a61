using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using PanelExpress;

namespace ObriNix
{
    /// <summary>
    /// The media player behind ECtrl_VLCMPlayer, over the LibVLC bindings (libvlc.cs): one libvlc
    /// instance and one media player, rendering into the window handle it is given. Times are in
    /// seconds. The constructor throws when libvlc cannot be loaded or started.
    /// </summary>
    public class VLCPlayer : IDisposable
    {
        private IntPtr libvlc_instance_;
        private IntPtr libvlc_media_player_;
        private IntPtr hwnd_;
        private string recordUrl_;

        public VLCPlayer()
        {
            libvlc_instance_ = LibVLC.libvlc_new(0, IntPtr.Zero);
            if (libvlc_instance_ == IntPtr.Zero)
            {
                throw new InvalidOperationException("libvlc_new failed");
            }
            libvlc_media_player_ = LibVLC.libvlc_media_player_new(libvlc_instance_);
        }

        public bool PlayLocalMedia(string path, IntPtr hwnd)
        {
            return Play(WithUtf8(path, p => LibVLC.libvlc_media_new_path(libvlc_instance_, p)), hwnd, null);
        }

        public bool PlayUrlMedia(string url, IntPtr hwnd)
        {
            return Play(WithUtf8(url, p => LibVLC.libvlc_media_new_location(libvlc_instance_, p)), hwnd, null);
        }

        public void Pause()
        {
            LibVLC.libvlc_media_player_set_pause(libvlc_media_player_, 1);
        }

        public void Resume()
        {
            LibVLC.libvlc_media_player_set_pause(libvlc_media_player_, 0);
        }

        public void Stop()
        {
            LibVLC.libvlc_media_player_stop(libvlc_media_player_);
        }

        /// <summary>0..100, or -1 when there is no audio output.</summary>
        public int GetVolume()
        {
            return LibVLC.libvlc_audio_get_volume(libvlc_media_player_);
        }

        public void SetVolume(int volume)
        {
            LibVLC.libvlc_audio_set_volume(libvlc_media_player_, volume);
        }

        /// <summary>Length of the current media in seconds (0 until the player knows it).</summary>
        public double MediaDuration
        {
            get
            {
                long ms = LibVLC.libvlc_media_player_get_length(libvlc_media_player_).ToInt64();
                return ms > 0 ? ms / 1000.0 : 0;
            }
        }

        public libvlc_state_t MediaPlayerState
        {
            get { return (libvlc_state_t)(int)LibVLC.libvlc_media_player_get_state(libvlc_media_player_); }
        }

        /// <summary>
        /// Saves the current picture in the user's Pictures folder (format 0 PNG, 1 JPEG, other
        /// TIFF); 0 on success, -1 on error.
        /// </summary>
        public int SnapShot(uint width, uint height, int format)
        {
            string ext = format == 0 ? ".png" : format == 1 ? ".jpg" : ".tiff";
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "snapshot_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext);
            return WithUtf8(file, p => LibVLC.libvlc_video_take_snapshot(libvlc_media_player_, 0, p, width, height));
        }

        /// <summary>
        /// libvlc 3 has no record call: the stream is played again with a stream output that shows
        /// it and also writes it to a .ts file in the user's Videos folder.
        /// </summary>
        public void StartRecord(string url)
        {
            recordUrl_ = url;
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "record_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".ts");
            Play(WithUtf8(url, p => LibVLC.libvlc_media_new_location(libvlc_instance_, p)), hwnd_,
                 ":sout=#duplicate{dst=display,dst=std{access=file,mux=ts,dst=" + file + "}}");
        }

        public void StopRecord()
        {
            if (recordUrl_ != null)
            {
                PlayUrlMedia(recordUrl_, hwnd_);
                recordUrl_ = null;
            }
        }

        public double GetPlayTime()
        {
            return LibVLC.libvlc_media_player_get_time(libvlc_media_player_) / 1000.0;
        }

        public void SetPlayTime(double seconds)
        {
            LibVLC.libvlc_media_player_set_time(libvlc_media_player_, (long)(seconds * 1000));
        }

        public void Dispose()
        {
            if (libvlc_media_player_ != IntPtr.Zero)
            {
                LibVLC.libvlc_media_player_release(libvlc_media_player_);
                libvlc_media_player_ = IntPtr.Zero;
            }
            if (libvlc_instance_ != IntPtr.Zero)
            {
                LibVLC.libvlc_release(libvlc_instance_);
                libvlc_instance_ = IntPtr.Zero;
            }
        }

        private bool Play(IntPtr media, IntPtr hwnd, string option)
        {
            if (media == IntPtr.Zero)
            {
                return false;
            }
            if (option != null)
            {
                WithUtf8(option, p => { LibVLC.libvlc_media_add_option(media, p); return 0; });
            }
            LibVLC.libvlc_media_player_set_media(libvlc_media_player_, media);
            LibVLC.libvlc_media_release(media);
            hwnd_ = hwnd;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                LibVLC.libvlc_media_player_set_xwindow(libvlc_media_player_, (uint)hwnd.ToInt64());
            }
            else
            {
                LibVLC.libvlc_media_player_set_hwnd(libvlc_media_player_, hwnd.ToInt32());
            }
            return LibVLC.libvlc_media_player_play(libvlc_media_player_) == 0;
        }

        /// <summary>Passes the text to libvlc as a NUL-terminated UTF-8 string.</summary>
        private static T WithUtf8<T>(string text, Func<IntPtr, T> call)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text + "\0");
            IntPtr p = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, p, bytes.Length);
                return call(p);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }
    }
}
