/*
 * Delegate matching the OnImageResolve event, with the same by-ref outputs as the file-resolve
 * delegate.
 */
using System.Runtime.InteropServices;

namespace ACCTRLLib
{
    [ComVisible(false)]
    public delegate void _IAcCtrlEvents_OnImageResolveEventHandler([MarshalAs(UnmanagedType.BStr)] string InParentFilename, [MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [MarshalAs(UnmanagedType.BStr)] ref string OutFilename, ref int eCode);
}
