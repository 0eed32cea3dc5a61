/*
 * Declares sequentially laid-out structs that mirror native records for panel objects, frames,
 * containers, graphic displays and I/O commands, so they marshal by field order across platform
 * invoke. Rect_PV and Frame_PV are embedded by value in the larger records, so changing either one
 * shifts every later field offset in Container_PV, GraphicDisplay4PE_PV and GraphicDisplay_DM. It
 * also defines database column and type descriptors and a hook callback signature.
 */
using System;
using System.Runtime.InteropServices;

namespace PanelExpress
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct Rect_PV
	{
		/// <summary>
		/// Coordinates are unsigned 16-bit, so each edge holds 0 to 65535 and negative positions
		/// cannot be stored.
		/// </summary>
		public ushort left;
		public ushort top;
		public ushort right;
		public ushort bottom;
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct ElementInfo
	{
		public uint attr;
		public uint dataSize;
		public uint src;
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct Container_PV
	{
		public ushort objType;
		public ushort id;
		public Rect_PV rect;
		public Frame_PV frame;
		public ushort  containerType;
		public ushort containerId;
		public ushort siteType;
		public ushort iObj;
		public uint oStr;
		public ushort bufferSize;
		public ushort nTotal;
		public ushort iVCtrl;
		public ElementInfo element;
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct GraphicDisplay4PE_PV
	{
		public ushort   objType;
		public ushort   id;
		public Rect_PV rect;
		public Frame_PV	frame;
		public uint width;
		public uint height;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct Container_DM
	{
		public byte vEnabled;
		public byte first;
		public ushort selWord;
		public ushort para;	/* 2013.5.20 */
		public ushort strLen;
		public IntPtr str;
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct IoCmnd2_PV
	{
		public Int32 msgId;
		public IntPtr hdr;
		public IntPtr pBuf;
		public ushort result;
		public byte	wndId;
		public byte	dataType;	/* PvDataType */
		public uint par1;	/* optype or seg addr */
		public uint limit;	/* Window Y limit*/
		public uint par3;
		public uint par4;
		public byte logOp;	/* bitwise */
		public byte iWrite;	/* Write flag (Word addr) */
		public byte dataSize;		/* element size */
		public byte	iMemPool;	/* flag for memory pool temporary (memory locality 0: window 1: temporary*/
		public ushort screenNo;	/* screen no or parent No */  
		public ushort iObj;		/* object id */
		public Int64 outData;
		/// <summary>
		/// Marshaled inline as exactly eight uints, so the managed array must be created with eight
		/// elements before the struct is passed to native code.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst =8)]
		public uint[] moreOutData;

		/// <summary>
		/// This nested delegate type adds no field and does not change the struct's layout.
		/// </summary>
		public delegate void Modifier (byte opType, byte dataType, IntPtr pData, uint par1, uint limit);
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct Frame_PV
	{
		public Rect_PV rect;
		public ushort id;
		public ushort   gDirection;
		public ushort edgeColor;
		public ushort bodyColor;
		public uint bgColor;
	}
	
	[StructLayout(LayoutKind.Sequential)]
	internal struct GraphicDisplay_DM
	{
		/* idle */
		public uint        data;
		public ushort      state;
		public byte       timer;
		public byte       first;
		public byte       vEnabled;
		public byte       prevState;
		/// <summary>
		/// These two padding bytes follow the four single-byte fields and move the offset from 10
		/// to 12, so zoom starts on a four-byte boundary; the array must hold two elements.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[]        filler;
		public int          zoom;
		public int          zoomRate;
		public int          x1;
		public int          y1;
		public IntPtr       vScrollSlider_pv;
		public IntPtr       vScrollSlider_dm;
		public IntPtr       hScrollSlider_pv;
		public IntPtr       hScrollSlider_dm;
		/* 2002.7.11 */
		public int          iObj_vScrollSlider;
		public int          iObj_hScrollSlider;
		public IntPtr        pPicData; /* 2002.8.7 */
		public IntPtr	     pScrnReg; /* 2005.3.30 On Memory ScreenIndex for ScreenReg 0 */
		/// <summary>
		/// Embedded by value, so the whole command record, including its pointers and eight-element
		/// array, lies inline in this struct.
		/// </summary>
		public IoCmnd2_PV	 writeCmnd;/* 2005.3.31 for Host (USB) Write Hook */
		public IntPtr		filenameBuf;/* 2004.10.1 */
		public IntPtr		wFilename;
		public IntPtr		iLabel;		/* 2007.11.22 for Label XP */
    }
	
	[StructLayout(LayoutKind.Sequential)]
	public struct DBColumn
	{
		public object	dataType;
		public int strLen;
		/// <summary>
		/// Stored inline as a fixed 256-character buffer, so longer names are cut off when
		/// marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string name;
	}
	
	public enum DBType
	{
		Access		= 0,
		MySQL		= 1,
		SQL			= 2,
		Oracle		= 3
	}
	
	public delegate int HookProc(int nCode, int wParam, IntPtr lParam);
}
