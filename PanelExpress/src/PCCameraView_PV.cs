/*
 * Declares sequential structs for a camera-view object: PCCameraView_PV holds geometry,
 * identifiers, network address and ports, and one video element; PCCameraView_TP pairs it with
 * file output settings.
 */
using System;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct PCCameraView_PV
    {                       //  local
        public UInt16   objType;
        public UInt16   id;
        public Rect_PV      rect;
        public Frame_PV     frame;
        public UInt16   attr;
        public UInt16   refreshRate;
        public UInt16   iObj;
        public UInt16   nVideo;     //  number of video
        public UInt16   cameraId;
        public UInt16   reserverd;
        public UInt16   iTCtrl;
        public UInt16   iVCtrl;
        public Int32    width;
        public Int32    height;
        public UInt32   ipAddr;
        public UInt16 	port;
        public UInt16   receivePort;
        public ElementInfo  video;        //  ObjPCCamera model only support one camera
    }

    [StructLayout(LayoutKind.Sequential)]
    unsafe struct PCCameraView_TP
    {
        /// <summary>
        /// obj precedes toFile inline, so the native side sees every PV field before the file
        /// settings.
        /// </summary>
        public PCCameraView_PV obj;
        public PCCameraView_ToFile toFile;
    }

    [StructLayout(LayoutKind.Sequential)]
    unsafe struct PCCameraView_ToFile
    {
        public Int32    fileType;
        public Int32    filenameSelectable;
        /// <summary>
        /// ByValArray embeds exactly 1024 bytes inline; the managed array must have that length
        /// when the struct is marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] filename;
    }
}
