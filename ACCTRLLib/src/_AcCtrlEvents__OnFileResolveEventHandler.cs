/*
 * Delegate matching the OnFileResolve event; the by-ref filename and code let a handler pass
 * results back.
 */
using System.Runtime.InteropServices;

namespace ACCTRLLib
{
    [ComVisible(false)]
    public delegate void _IAcCtrlEvents_OnFileResolveEventHandler([MarshalAs(UnmanagedType.BStr)] string InParentFilename, [MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [MarshalAs(UnmanagedType.BStr)] ref string OutFilename, ref int eCode);
}
