// Avoid compiler warnings about fields that are never assigned.
#pragma warning disable 0649

namespace PanelExpress
{
    /// <summary>
    /// The values cross into libvlc as plain ints and must match its C enums. In the implicitly
    /// numbered enums, inserting or reordering a member shifts every later value.
    /// </summary>
    internal enum libvlc_meta_t
    {
        /// <summary>
        /// Numbering continues from 0, so libvlc_meta_DiscTotal is 25.
        /// </summary>
        libvlc_meta_Title = 0,
        libvlc_meta_Artist,
        libvlc_meta_Genre,
        libvlc_meta_Copyright,
        libvlc_meta_Album,
        libvlc_meta_TrackNumber,
        libvlc_meta_Description,
        libvlc_meta_Rating,
        libvlc_meta_Date,
        libvlc_meta_Setting,
        libvlc_meta_URL,
        libvlc_meta_Language,
        libvlc_meta_NowPlaying,
        libvlc_meta_Publisher,
        libvlc_meta_EncodedBy,
        libvlc_meta_ArtworkURL,
        libvlc_meta_TrackID,
        libvlc_meta_TrackTotal,
        libvlc_meta_Director,
        libvlc_meta_Season,
        libvlc_meta_Episode,
        libvlc_meta_ShowName,
        libvlc_meta_Actors,
        libvlc_meta_AlbumArtist,
        libvlc_meta_DiscNumber,
        libvlc_meta_DiscTotal
    }
    /// <summary>
    /// Numbered 0 to 7 in this exact order.
    /// </summary>
    internal enum libvlc_video_orient_t
    {
        libvlc_video_orient_top_left,  /**< Normal. Top line represents top, left column left. */
        libvlc_video_orient_top_right, /**< Flipped horizontally */
        libvlc_video_orient_bottom_left,  /**< Flipped vertically */
        libvlc_video_orient_bottom_right, /**< Rotated 180 degrees */
        libvlc_video_orient_left_top, /**< Transposed */
        libvlc_video_orient_left_bottom, /**< Rotated 90 degrees clockwise (or 270 anti-clockwise) */
        libvlc_video_orient_right_top, /**< Rotated 90 degrees anti-clockwise */
        libvlc_video_orient_right_bottom /**< Anti-transposed */
    }
    internal enum libvlc_video_projection_t
    {
        libvlc_video_projection_rectangular = 0,
        libvlc_video_projection_equirectangular = 1,
        libvlc_video_projection_cubemap_layout_standard = 2
    }
    internal enum libvlc_video_multiview_t
    {
        libvlc_video_multiview_2d = 0,
        libvlc_video_multiview_stereo_sbs,
        libvlc_video_multiview_stereo_tb,
        libvlc_video_multiview_stereo_row,
        libvlc_video_multiview_stereo_col,
        libvlc_video_multiview_stereo_frame,
        libvlc_video_multiview_stereo_checkerboard
    }
    internal enum libvlc_media_slave_type_t
    {
        libvlc_media_slave_type_subtitle,
        libvlc_media_slave_type_audio
    }
    /// <summary>
    /// Bit flags that are ORed together. libvlc_media_parse_local is 0 and means no other bit is
    /// set, so test the others with a mask.
    /// </summary>
    internal enum libvlc_media_parse_flag_t
    {
        /* Parse media if it's a local file */
        libvlc_media_parse_local = 0x00,
        /* Parse media even if it's a network file */
        libvlc_media_parse_network = 0x01,
        /* Fetch meta and covert art using local resources */
        libvlc_media_fetch_local = 0x02,
        /* Fetch meta and covert art using network resources */
        libvlc_media_fetch_network = 0x04,
        /* Interact with the user (via libvlc_dialog_cbs) when preparsing this item
         * (and not its sub items). Set this flag in order to receive a callback
         * when the input is asking for credentials. */
        libvlc_media_do_interact = 0x08
    }
    internal enum libvlc_media_type_t
    {
        libvlc_media_type_unknown,
        libvlc_media_type_file,
        libvlc_media_type_directory,
        libvlc_media_type_disc,
        libvlc_media_type_stream,
        libvlc_media_type_playlist
    }
    /// <summary>
    /// Numbering starts at 1, so a zero-initialized value matches no named member.
    /// </summary>
    internal enum libvlc_media_parsed_status_t
    {
        libvlc_media_parsed_status_skipped = 1,    /**< Parsing was skipped (\see libvlc_media_parse_flag_t) */
        libvlc_media_parsed_status_failed = 2,     /**< Parsing failed - cannot parse this file type */
        libvlc_media_parsed_status_timeout = 3,    /**< Parsing timeout (See libvlc_media_parse_with_options) */
        libvlc_media_parsed_status_done = 4,         /**< Parsing completed */
    }
    internal enum libvlc_track_type_t
    {
        /// <summary>
        /// -1 is a real value, so code must not treat negative values as invalid.
        /// </summary>
        libvlc_track_unknown = -1,
        libvlc_track_audio = 0,
        libvlc_track_video = 1,
        libvlc_track_text = 2
    }
    /// <summary>
    /// Public, unlike the other enums here, because it appears in the public surface. libvlc_Error
    /// is 7.
    /// </summary>
    public enum libvlc_state_t
    {
        libvlc_NothingSpecial = 0,
        libvlc_Opening,
        libvlc_Buffering,
        libvlc_Playing,
        libvlc_Paused,
        libvlc_Stopped,
        libvlc_Ended,
        libvlc_Error
    }
}
