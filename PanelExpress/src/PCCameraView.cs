using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace PanelExpress
{
    /// <summary>
    /// filename is a fixed inline block of 1024 bytes that must have 1024 elements when copied to
    /// native memory; CharSet has no effect on a byte array, so the caller does any text encoding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24, CharSet = CharSet.Ansi, Pack = 4)]
    struct PCCameraView_ToFile
    {
        public int fileType;
        public int filenameSelectable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] filename;
    }

    /// <summary>
    /// The five flag bytes plus three filler bytes take 8 bytes, and Size pads the struct out to
    /// 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16, CharSet = CharSet.Ansi, Pack = 2)]
    struct TCtrl_PV
    {
        public byte ctrldBy;        /* controlled by Network device */
        public byte bitPar;         /* 0x01:Base, 0x02:Upper, 0x04:Lower */
        public byte levelPar;       /* Base bit is controlled by
                                       0x01:1st par, 0x02:2nd par, 0x03:3rd par */
        public byte bitType;        /* Block Type */
        public byte bitNumber;      /* 0 - 7 for Bit type */
        /// <summary>
        /// This must be allocated with 3 elements before the struct is copied to native memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] filler;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8, CharSet = CharSet.Ansi, Pack = 4)]
    struct TCtrlBlk4Obj
    {
        public IntPtr tCtrl;
        public byte condition;
        public byte tEnabled;
        public UInt16 filler;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16, CharSet = CharSet.Ansi, Pack = 2)]
    struct RectWH_PV
    {
        public int x;
        public int y;
        public int width;
        public int height;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32, CharSet = CharSet.Ansi, Pack = 4)]
    struct PCCameraView_PV
    {
        public UInt16 objType;
        public UInt16 id;	// 1 ~ 9999. if id equals to 0, disable touch.
        public Rect_PV dRect;
        public Frame_PV frame;
        public UInt32 width;
        public UInt32 height;
        public UInt16 attr;
        public UInt16 iObj;	        // 1 ~ 300.
        // camera type/id
        public UInt16 cameraType;	// 1.RS232 2.RS485 3.RS422 4.Ethernet 5.USB
        public UInt16 cameraId;	// 1~127
        public UInt32 webPara;
        public UInt16 reserved;
        public UInt16 refreshRate;
        // crosshair pv
        public byte referenceLine; // 0.off, 1.select partial line, 2.dotted line
        public byte nWord;        // 0.whole word, 1.single word
        public byte ctlXcolor;        // controlled by network device
        public byte ctlYcolor;        // controlled by network device
        public UInt16 xColor;        // crosshair x color
        public UInt16 yColor;        // crosshair y color
        public UInt16 iTCtrl;        // index of TCTRLs of 'touch' object
        public UInt16 iVCtrl;        // index of TCTRLs of 'visible' object
    }

    /// <summary>
    /// The camera parameters are followed inline by the file-output block, so the native layout
    /// must keep this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    struct PCCameraView_TP
    {
        public PCCameraView_PV obj;
        public PCCameraView_ToFile toFile;
    }


    [StructLayout(LayoutKind.Sequential, Size = 48, CharSet = CharSet.Ansi, Pack = 4)]
    struct PCCameraView_DM
    {
        public int status;
        public byte vEnabled;
        public byte filler;
        public UInt16 timer;
        // controlled by network device
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt16[] data;
        /// <summary>
        /// The control block is embedded by value, so its pointer field gives it a different size
        /// on 32-bit and 64-bit processes.
        /// </summary>
        public TCtrlBlk4Obj tCtrlBlk;
        public int cameraViewRegNo;	// -1 : no video thread creatd, either camera on error or no video capture on target, 
        public int zoom;
        public int zoomRate;
        public int x1;
        public int y1;
        public IntPtr vScrollSlider_pv;
        public IntPtr vScrollSlider_dm;
        public IntPtr hScrollSlider_pv;
        public IntPtr hScrollSlider_dm;
        public int iObj_vScrollSlider;
        public int iObj_hScrollSlider;
    }
}
