/*
 * Declares a dispatch-only COM event interface whose members a source object invokes by DispId
 * through IDispatch; both methods share one signature, and their by-ref outputs return values to
 * the caller.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACCTRLLib
{
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("89284B78-F995-43D5-B52D-058615D6C833")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAcCtrlEvents
    {
        /// <summary>
        /// PreserveSig keeps each method's declared signature rather than turning a failure HRESULT
        /// into an exception.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnFileResolve([MarshalAs(UnmanagedType.BStr)] string InParentFilename, [MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [MarshalAs(UnmanagedType.BStr)] ref string OutFilename, ref int eCode);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        void OnImageResolve([MarshalAs(UnmanagedType.BStr)] string InParentFilename, [MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [MarshalAs(UnmanagedType.BStr)] ref string OutFilename, ref int eCode);
    }
}
