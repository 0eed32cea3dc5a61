using System;
using System.Runtime.InteropServices;
using System.Security;

namespace PanelExpress
{
        // MEDIA
        internal class LibVLC
        {
            /// <summary>
            /// Every import in this class names this one constant, so changing it retargets all
            /// native calls at once. A bare file name is resolved through the normal Windows DLL
            /// search order, starting with the application directory.
            /// </summary>
            private const string LibVlcDll = "libvlc.dll";

            /// <summary>
            /// Create a media with a certain given media resource location,
            /// for instance a valid URL.
            /// <para/>
            /// <strong>NOTE</strong> To refer to a local file with this function,
            /// the file://... URI syntax <strong>must</strong> be used (see RFC3986).
            /// If you want to refer to a file path, use the method<para/>
            /// <see cref="libvlc_media_new_path(IntPtr, IntPtr)"/>.
            /// </summary>
            /// <param name="p_instance"></param>
            /// <param name="psz_mrl"></param>
            /// <returns>The newly created media or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_new_location(IntPtr p_instance, IntPtr psz_mrl);

            /// <summary>
            /// Create a media for a certain file path.
            /// </summary>
            /// <param name="p_instance"></param>
            /// <param name="path">local filesystem path.</param>
            /// <returns>The newly created media or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_new_path(IntPtr p_instance, IntPtr path);

            /// <summary>
            /// Create a media for an already open file descriptor.
            /// The file descriptor shall be open for reading (or reading and writing).
            /// <para/>
            /// Regular file descriptors, pipe read descriptors and character device
            /// descriptors (including TTYs) are supported on all platforms.<para/>
            /// Block device descriptors are supported where available.<para/>
            /// Directory descriptors are supported on systems that providefdopendir.<para/>
            /// Sockets are supported on all platforms where they are file descriptors,<para/>
            /// i.e. all except Windows.
            /// <para/>
            /// <strong>NB</strong> This library will <strong>not</strong> automatically close the file descriptor<para/>
            /// under any circumstance. Nevertheless, a file descriptor can usually only be<para/>
            /// rendered once in a media player.To render it a second time, the file<para/>
            /// descriptor should probably be rewound to the beginning with lseek().
            /// </summary>
            /// <param name="p_instance"></param>
            /// <param name="fd"></param>
            /// <returns>The newly created media or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_new_fd")]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_new_fd(IntPtr p_instance, int fd);

            /// <summary>
            /// Create a media as an empty node with a given name.
            /// </summary>
            /// <param name="libvlc_instance_t"></param>
            /// <param name="psz_name"></param>
            /// <returns>The newly created media or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_new_as_node")]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_new_as_node(IntPtr libvlc_instance_t, IntPtr psz_name);

            /// <summary>
            /// Add an option to the media.
            /// <para/>
            /// This option will be used to determine how the media_player will<para/>
            /// read the media. This allows to use VLC's advanced<para/>
            /// reading/streaming options on a per-media basis.
            /// <para/>
            /// The options are detailed in vlc --long-help, for instance<para/>
            /// "--sout-all". Note that all options are not usable on medias:<para/>
            /// specifically, due to architectural issues, video-related options<para/>
            /// such as text renderer options cannot be set on a single media. They<para/>
            /// must be set on the whole libvlc instance instead.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <param name="psz_option"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_add_option(IntPtr libvlc_media_t, IntPtr psz_option);

            /// <summary>
            /// Add an option to the media with configurable flags.
            /// <para/>
            /// This option will be used to determine how the media_player will<para/>
            /// read the media. This allows to use VLC's advanced<para/>
            /// reading/streaming options on a per-media basis.
            /// <para/>
            /// The options are detailed in vlc --long-help, for instance<para/>
            /// "--sout-all". Note that all options are not usable on medias:<para/>
            /// specifically, due to architectural issues, video-related options<para/>
            /// such as text renderer options cannot be set on a single media. They<para/>
            /// must be set on the whole libvlc instance instead.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <param name="psz_options"></param>
            /// <param name="i_flags"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_add_option_flag(IntPtr libvlc_media_t, IntPtr psz_options, uint i_flags);

            /// <summary>
            /// Get the media resource locator (mrl) from a media descriptor object.
            /// </summary>
            /// <param name="libvlc_media_t">A media descriptor object.</param>
            /// <returns>string with MRL of media descriptor object.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern unsafe char* libvlc_media_get_mrl(IntPtr libvlc_media_t);

            /// <summary>
            /// Duplicate a media descriptor object.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <returns></returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_duplicate(IntPtr libvlc_media_t);

            /// <summary>
            /// Read the meta of the media.
            /// <para/>
            /// If the media has not yet been parsed this will return NULL.
            /// <para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/>
            /// </summary>
            /// <param name="libvlc_media"></param>
            /// <param name="e_meta"></param>
            /// <returns></returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern unsafe char* libvlc_media_get_meta(IntPtr libvlc_media_t, libvlc_meta_t e_meta);

            /// <summary>
            /// Get current state of media descriptor object.
            /// <para/>
            /// Possible media states are defined<para/>
            /// in libvlc_structures.c (libvlc_NothingSpecial=0<para/>
            /// libvlc_Opening, libvlc_Buffering, libvlc_Playing, libvlc_Paused<para/>
            /// libvlc_Stopped, libvlc_Ended,<para/>
            /// libvlc_Error).
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <returns>State of media descriptor object</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern libvlc_state_t libvlc_media_get_state(IntPtr libvlc_media_t);

            /// <summary>
            /// Get media's duration in milliseconds.<para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/>
            /// </summary>
            /// <param name="libvlc_media"></param>
            /// <returns>duration of media object</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern long libvlc_media_get_duration(IntPtr libvlc_media);

            /// <summary>
            /// Parse a media.<para/>
            /// This fetches (local) art, meta data and tracks information.<para/>
            /// The method is synchronous.<para/>
            /// <para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/>
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [Obsolete("This function could block indefinitely. Use libvlc_media_parse_with_options() instead", true)]
            public static extern void libvlc_media_parse(IntPtr libvlc_media_t);

            /// <summary>
            /// Parse a media.
            /// <para/>
            /// This fetches (local) art, meta data and tracks information.
            /// <para/>
            /// The method is the asynchronous of libvlc_media_parse().
            /// <para/>
            /// To track when this is over you can listen to<para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/> (libvlc_MediaParsedChanged)<para/>
            /// event. However if the media was already parsed you will not receive this<para/>
            /// event.
            /// <para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/><para/>
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [Obsolete("This function could block indefinitely. Use libvlc_media_parse_with_options() instead", true)]
            public static extern void libvlc_media_parse_async(IntPtr libvlc_media_t);

            /// <summary>
            /// Stop the parsing of the media<para/>
            /// When the media parsing is stopped, the libvlc_MediaParsedChanged event will<para/>
            /// be sent with the status set to libvlc_media_parsed_status_timeout.<para/>
            /// <para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/><para/>
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_parse_stop(IntPtr libvlc_media_t);

            /// <summary>
            /// Get Parsed status for media descriptor object.<para/>
            /// <para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/><para/>
            /// </summary>
            /// <param name="libvlc_media_t">media descriptor object</param>
            /// <returns>positive value if media was successfully parsed = libvlc_media_parsed_status_t.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern libvlc_media_parsed_status_t libvlc_media_get_parsed_status(IntPtr libvlc_media_t);

            /// <summary>
            /// Parse the media asynchronously<para/>
            /// <para/>
            /// This fetches (local or network) art, meta data and/or tracks information.<para/>
            /// <para/>
            /// This method is the extended version of<para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/><para/>
            /// libvlc_MediaParsedChanged event is sent when the parsing is done.<para/>
            /// In case of failure, the libvlc_media_parse_network_timeout is used (-1 seconds)<para/>
            /// <para/>
            /// To provide a custom timeout or cancel the parsing,<para/>
            /// <see cref="libvlc_media_parse_with_options(IntPtr, libvlc_media_parse_flag_t, int)"/><para/>
            /// timeout parameter is also ignored if the libvlc_media_parse_local flag is set.<para/>
            /// </summary>
            /// <param name="parse_flag">Parse options:<para/>
            /// 1) libvlc_media_parse_local
            /// 2) libvlc_media_parse_network
            /// 3) libvlc_media_fetch_local
            /// 4) libvlc_media_fetch_network
            /// 5) libvlc_media_do_interact
            /// </param>
            /// <param name="timeout">Maximum time allowed to preparse the media. If -1, the default "preparse-timeout" option will be used as a timeout. If 0, it will wait indefinitely. If > 0, the timeout will be used (in milliseconds).</param>
            /// <returns>-1 in case of error, 0 otherwise</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_parse_with_options(IntPtr libvlc_media_t, libvlc_media_parse_flag_t parse_flag, int timeout);

            /// <summary>
            /// Release media descriptor.
            /// <para/>
            /// Use after <see cref="libvlc_media_retain(IntPtr)"/>.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_release(IntPtr libvlc_media_t);

            /// <summary>
            /// Retain a reference to a media descriptor object<para/>
            /// (libvlc_media_t). Use <see cref="libvlc_media_release(IntPtr)"/> to decrement the reference count of a<para/>
            /// media descriptor object.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_retain(IntPtr libvlc_media_t);

            /// <summary>
            /// Save the meta previously set.
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <returns>0 on success or -1 on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_save_meta(IntPtr libvlc_media_t);

            /// <summary>
            /// Set the meta of the media (this function will not save the meta, call<para/>
            /// libvlc_media_save_meta in order to save the meta).
            /// </summary>
            /// <param name="libvlc_media_t"></param>
            /// <param name="libvlc_meta_t"></param>
            /// <param name="psz_value"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_set_meta(IntPtr libvlc_media_t, int libvlc_meta_t, IntPtr psz_value);

            /// <summary>
            /// Set the media user data. 
            /// </summary>
            /// <param name="libvlc_media_t">Media instance</param>
            /// <param name="p_new_user_data">Media user data pointer</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_set_user_data(IntPtr libvlc_media_t, IntPtr p_new_user_data);

            // add a slave to the media
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_slaves_add(IntPtr libvlc_media_t, int libvlc_media_slave_type_t, uint i_priority, IntPtr psz_uri);

            /// <summary>
            /// Clear media slave list
            /// </summary>
            /// <param name="libvlc_media_t">Media instance</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_slaves_clear(IntPtr libvlc_media_t);

            /// <summary>
            /// Getm Media type
            /// </summary>
            /// <param name="libvlc_media_t">Media instance</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern libvlc_media_type_t libvlc_media_get_type(IntPtr libvlc_media_t);

            /// <summary>
            /// Create and initialize a libvlc instance.
            /// <para/>
            /// This functions accept a list of "command line" arguments similar to the<para/>
            /// main(). These arguments affect the LibVLC instance default configuration.
            /// <para/>
            /// <para/>
            /// libvlc_new() or one of the other libvlc_new...() methods is the first<para/>
            /// step and a required step before calling other methods of the API.<para/>
            /// <para/>
            /// <para/>
            /// The set of supported arguments and their semantics may be changed over<para/>
            /// time or even the same between different versions of the same LibVLC<para/>
            /// library.<para/>
            /// <para/>
            /// For a up to date list of supported arguments, see the output of the<para/>
            /// command:<para/>
            ///  cvlc -H
            /// </summary>
            /// <param name="argc">The number of arguments (should be 0)</param>
            /// <param name="argv">Command line-type arguments (should be NULL)</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_new(int argc, IntPtr argv);

            /// <summary>
            /// Release a reference to a libvlc instance.
            /// </summary>
            /// <param name="libvlc_instance">Instance handle to be released.</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_release(IntPtr libvlc_instance);

            /// <summary>
            /// Create a media with the given input item as the
            /// media resource location, if any, and the given instance as libvlc context.<para/>
            /// <para/>
            /// This increments the reference count of item.
            /// The new media object must be released with <see cref="libvlc_media_release(IntPtr)"/>.
            /// </summary>
            /// <param name="libvlc_instance_t">libvlc context</param>
            /// <param name="input_item_t">an input item</param>
            /// <returns>The media object pointer created with given parameters or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_new_from_input_item(IntPtr libvlc_instance_t, IntPtr input_item_t);
            
            /// <summary>
            /// Get the media length.
            /// </summary>
            /// <param name="libvlc_media_player">The media player.</param>
            /// <returns>The media length.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_get_length(IntPtr libvlc_media_player);
            
            /// <summary>
            /// Create an empty Media Player object.
            /// </summary>
            /// <param name="libvlc_instance">libvlc context</param>
            /// <returns>a new media player object, or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_new(IntPtr libvlc_instance);

            /// <summary>
            /// Set the media that will be used by the media_player. If any,
            /// previous md will be released.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <param name="libvlc_media">Media without retained reference</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_media(IntPtr libvlc_media_player, IntPtr libvlc_media);

            /// <summary>
            /// Get media instance from this player.
            /// </summary>
            /// <param name="libvlc_media_player">media player instance.</param>
            /// <returns>media instance (this increase the reference counter), the caller must release it using <see cref="libvlc_media_release(IntPtr)"/></returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_get_media(IntPtr libvlc_media_player);

            /// <summary>
            /// Create a Media Player object from a Media
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>a new media player object, or NULL on error.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "libvlc_media_player_new_from_media")]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_new_from_media(IntPtr libvlc_media_player);

            /// <summary>
            /// Set the handle where the video will be displayed.
            /// <para/>
            /// Specify an application window handle where the video will be displayed.
            /// The handle will be attached to the video child window that will be create by VLC.
            /// <para/>
            /// <strong>Note</strong> This method will fail on Linux platform, use libvlc_media_player_set_xwindow instead.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            /// <param name="drawable">An handle the video will be displayed into.</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_hwnd(IntPtr libvlc_mediaplayer, int drawable);

            /// <summary>
            /// Is the player playing?
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>0 if not playing, other value otherwise</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_is_playing(IntPtr libvlc_media_player);

            /// <summary>
            /// Play media_player.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            /// <returns>-1 on error, 0 on success </returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_play(IntPtr libvlc_mediaplayer);

            /// <summary>
            /// Pause media_player.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_pause(IntPtr libvlc_mediaplayer);

            /// <summary>
            /// Pause or resume media_player.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            /// <param name="do_pause"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_pause(IntPtr libvlc_mediaplayer, int do_pause);

            /// <summary>
            /// Stop media_player.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_stop(IntPtr libvlc_mediaplayer);

            /// <summary>
            /// Get movie time (in ms), -1 if there is no media. 
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            /// <returns></returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern long libvlc_media_player_get_time(IntPtr libvlc_mediaplayer);

            /// <summary>
            /// Set movie time (in ms), in case of no media does nothing. 
            /// </summary>
            /// <param name="libvlc_mediaplayer"></param>
            /// <param name="time"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_time(IntPtr libvlc_mediaplayer, long time);

            /// <summary>
            /// Take a snapshot of the current video window.
            /// <para/>
            /// If i_width AND i_height is 0, original size is used.<para/>
            /// If i_width XOR i_height is 0, original aspect-ratio is preserved.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            /// <param name="num">number of video output(typically 0 for the first/only one)</param>
            /// <param name="filePath">the path where to save the screenshot to</param>
            /// <param name="i_width">the snapshot's width</param>
            /// <param name="i_height">the snapshot's height</param>
            /// <returns>0 on success, -1 if the video was not found</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_video_take_snapshot(IntPtr libvlc_mediaplayer, uint num, IntPtr filePath, uint i_width, uint i_height);

            /// <summary>
            /// Release a media_player after use
            /// Decrement the reference count of a media player object. If the
            /// reference count is 0, then <see cref="libvlc_media_player_release(IntPtr)"/> will
            /// release the media player object. If the media player object
            /// has been released, then it should not be used again.
            /// </summary>
            /// <param name="libvlc_mediaplayer">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_release(IntPtr libvlc_mediaplayer);

            /// <summary>
            /// Get current volume
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>the volume (0~100)</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_audio_get_volume(IntPtr libvlc_media_player);

            /// <summary>
            /// Set current volume
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <param name="volume">volume (0~100)</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_audio_set_volume(IntPtr libvlc_media_player, int volume);

            /// <summary>
            /// Retain a reference to a media player object.<para/>
            /// Use <see cref="libvlc_media_player_release(IntPtr)"/> to decrement reference count.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_retain(IntPtr libvlc_media_player);

            /// <summary>
            /// Get the event manager from which the media player sends event.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>the event manager associated with mediaplayer.</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_event_manager(IntPtr libvlc_media_player);

            /// <summary>
            /// Get the X Window identifier (using XLib) or HWND.
            /// <para/>
            /// This function works if<para/>
            /// libvlc_media_player_set_xwindow/<see cref="libvlc_media_player_set_hwnd(IntPtr, int)"/> was called and<para/>
            /// corresponding window ((X) if using Xlib, HWND if using Windows) was initialized as valid.<para/>
            /// <para/>
            /// This function would be useful if the window object given to LibVLC was in fact<para/>
            /// created by VLC in the first place (e.g. by video output module), that happens<para/>
            /// if ever libvlc_media_player_set_xwindow/<see cref="libvlc_media_player_set_hwnd(IntPtr, int)"/> was not called and<para/>
            /// video out could not operate without external window.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>value of window initialized by video output module</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern uint libvlc_media_player_get_xwindow(IntPtr libvlc_media_player);

            /// <summary>
            /// Set an X Window System drawable where the media player should render its video output
            /// (the Linux counterpart of libvlc_media_player_set_hwnd).
            /// </summary>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_xwindow(IntPtr libvlc_media_player, uint drawable);

            /// <summary>
            /// Get the handle where the video will be displayed.
            /// 
            /// This function works if<para/>
            /// libvlc_media_player_set_xwindow/<see cref="libvlc_media_player_set_hwnd(IntPtr, int)"/> was called<para/>
            /// and corresponding window((X) if using Xlib, HWND if using Windows) was<para/>
            /// initialized as valid.
            /// <para/>
            /// This function would be useful if window object given to LibVLC was in fact<para/>
            /// created by VLC in the first place (e.g. by video output module), that happens<para/>
            /// if ever<para/>
            /// libvlc_media_player_set_xwindow/<see cref="libvlc_media_player_set_hwnd(IntPtr, int)"/> wasn't called and<para/>
            /// video out could not operate without external window.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>value of window initialized by video output module</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_get_hwnd(IntPtr libvlc_media_player);

            /// <summary>
            /// Get movie position as percentage between 0.0 and 1.0.
            /// <para/>
            /// <see cref="libvlc_media_player_get_time(IntPtr)"/>
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <returns>movie position, or -1. in case of error</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern float libvlc_media_player_get_position(IntPtr libvlc_media_player);

            /// <summary>
            /// Set movie position as percentage between 0.0 and 1.0.<para/>
            /// This has no effect if playback is not enabled.<para/>
            /// This might not work depending on the underlying input format and protocol.
            /// </summary>
            /// <param name="libvlc_media_player">libvlc context</param>
            /// <param name="f_pos">the position</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern float libvlc_media_player_set_position(IntPtr libvlc_media_player, float f_pos);

            /// <summary>
            /// Set movie chapter (if applicable).
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <param name="i_chapter"></param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_chapter(IntPtr libvlc_media_player_t, int i_chapter);

            /// <summary>
            /// Get movie chapter.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_get_chapter(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Get movie chapter count
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_get_chapter_count(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Is the player able to play
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <returns>boolean<para/>
            /// </returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_will_play(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Get title chapter count
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <param name="i_title">title</param>
            /// <returns>number of chapters in title, or -1</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_get_chapter_count_for_title(IntPtr libvlc_media_player_t, int i_title);

            /// <summary>
            /// Set movie title.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <param name="i_title">title number to select</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_set_title(IntPtr libvlc_media_player_t, int i_title);

            /// <summary>
            /// Get movie title.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <returns>title number currently playing, or -1</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_get_title(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Get movie title count
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <returns>title number count, or -1</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_get_title_count(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Set previous chapter
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_previous_chapter(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Set next chapter
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_next_chapter(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Get the requested movie play rate.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <returns>movie play rate</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern float libvlc_media_player_get_rate(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Set movie play rate.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <param name="rate">movie play rate to set</param>
            /// <returns>-1 if an error was detected, 0 otherwise (but even then, it might not actually work depending on the underlying media protocol)</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_set_rate(IntPtr libvlc_media_player_t, float rate);

            /// <summary>
            /// Get the current state of a media player.
            /// </summary>
            /// <param name="libvlc_media_player_t">libvlc context</param>
            /// <returns>the current state of the media player (playing, paused...)</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr libvlc_media_player_get_state(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Get movie fps rate.
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>frames per second (fps) for this playing movie, or 0 if unspecified</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern float libvlc_media_player_get_fps(IntPtr libvlc_media_player_t);

            /// <summary>
            /// How many video outputs does this media player have?
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>the number of video outputs</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern uint libvlc_media_player_has_vout(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Is this media player seekable?
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>true if the media player can seek</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_is_seekable(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Can this media player be paused?
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>true if the media player can pause</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_can_pause(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Check if the current program is scrambled.
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>true if the current program is scrambled</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_media_player_program_scrambled(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Display the next frame (if supported).
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_next_frame(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Go to next navigation
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <param name="navigate">
            /// type of navigation request
            /// 0 = activate,
            /// 1 = up
            /// 2 = down
            /// 3 = left
            /// 4 = right
            /// </param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_media_player_navigate(IntPtr libvlc_media_player_t, uint navigate);

            /// <summary>
            /// Toggle fullscreen status on non-embedded video outputs.
            /// <para/>
            /// <remarks/>
            /// The same limitations as set_fullscreen() apply.
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_toggle_fullscreen(IntPtr libvlc_media_player_t);

            /// <summary>
            /// Enable or disable fullscreen.<para/>
            /// <para/>
            /// On Mac OS X, full screen enable and disable the dedicated dark "playback" mode of the user interface<para/>
            /// (iTunes-style), via the native full-screen capabilities.<para/>
            /// <para/>
            /// On other platforms, it gives the<para/>
            /// hint to the video output to set the window into a fullscreen mode; the window<para/>
            /// manager is not always obliged nor able to do so though.<para/>
            /// <para/>
            /// <remarks/>
            /// IMPORTANT NOTE: using this functionality through the core API is not advised.<para/>
            /// On the long term, VLC expects this function to no longer be part of that API.
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <param name="b_fullscreen">boolean for fullscreen status</param>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern void libvlc_set_fullscreen(IntPtr libvlc_media_player_t, int b_fullscreen);

            /// <summary>
            /// Get current fullscreen status.
            /// <para/>
            /// <remarks/>IMPORTANT NOTE: using this functionality through the core API is not advised.<para/>
            /// On the long term, VLC expects this function to no longer be part of that API.
            /// </summary>
            /// <param name="libvlc_media_player_t">The media player.</param>
            /// <returns>the fullscreen status (boolean)</returns>
            [DllImport(LibVlcDll, CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            public static extern int libvlc_get_fullscreen(IntPtr libvlc_media_player_t);
        }
}
