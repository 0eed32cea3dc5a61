/*
 * Declares sequential structs mirroring native memory: TCtrlBlk4Obj holds a pointer plus status
 * bytes, and PCCameraView_DM embeds one inline after its own state and timer fields.
 */
using System;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct TCtrlBlk4Obj
    {
        public IntPtr tCtrl;
        public byte condition;
        public byte tEnabled;
        public UInt16 filler;
    }

    [StructLayout(LayoutKind.Sequential)]
    unsafe struct PCCameraView_DM
    {
        public Int32        state;     // ref: SwitchDM
        public byte         vEnabled;
        public byte         first;
        public UInt16       timer;
        public UInt16       data;
        public UInt16       filler;
        public TCtrlBlk4Obj tCtrlBlk;
        public int          cameraViewRegNo;
    }
}
