/*
 * Declares value types, an enum and a callback signature that mirror data exchanged with native
 * code, with field order and marshaling attributes fixing each struct's layout. Structs without a
 * StructLayout attribute default to sequential layout, so reordering or inserting a field moves
 * every later offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using PanelExpress_factory_related;
using System.Security.Principal;
using System.Windows.Forms;
using PanelExpress.people;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using PanelExpressBase.PeTagClass;
using System.Management;

namespace PanelExpress
{
    /// <summary>
    /// The two Int16 fields take four bytes, which places dRect at offset 4.
    /// </summary>
    struct EObjHolder_PV
    {
        Int16 objType;
        Int16 filler;
        public Rect_PV dRect;
        int InnerPic_PV1;
        int InnerPic_PV2;
        int InnerPic_PV3;
        int InnerPic_PV4;
    };

    public delegate int HookProc(int nCode, Int32 wParam, IntPtr lParam);

    public struct DBColumn
    {
        public object dataType;
        public int strLen;
        /// <summary>
        /// Marshaled as an inline buffer of 256 characters, so a longer string is cut to 255
        /// characters plus a terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string name;
    }
    public enum DBType
    {
        Access,
        MySQL,
        SQL
    }
    struct Frame_PV
    {
        public Rect_PV rect;
        public UInt16 id;
        public UInt16 gDirection;
        public UInt16 edgeColor;
        public UInt16 bodyColor;
        public UInt32 bgColor;
    }

    struct GraphicDisplay4PE_PV
    {
        public UInt16 objType;
        public UInt16 id;
        public Rect_PV rect;
        public Frame_PV frame;
        public UInt32 width;
        public UInt32 height;
    }

    struct GraphicDisplay_DM
    {
        public UInt32 data;
        public UInt16 state;
        public byte timer;
        public byte first;
        public byte vEnabled;
        /// <summary>
        /// data (4 bytes), state (2) and three single bytes add up to 9, so these 3 filler bytes
        /// put zoom at offset 12, a multiple of 4.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
        public Byte[] filler;
        public Int32 zoom;
        public Int32 zoomRate;
        public Int32 x1;
        public Int32 y1;
        public IntPtr vScrollSlider_pv;
        public IntPtr vScrollSlider_dm;
        public IntPtr hScrollSlider_pv;
        public IntPtr hScrollSlider_dm;
        public Int32 iObj_vScrollSlider;
        public Int32 iObj_hScrollSlider;
        public IntPtr picBuf;
    };
}
