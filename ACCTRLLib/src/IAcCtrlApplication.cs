/*
 * Declares a COM dual interface; the runtime forwards each call to the native object that
 * implements it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACCTRLLib
{
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("0DF7EE11-3826-11D5-96EB-001083341C20")]
    [ComImport]
    public interface IAcCtrlApplication
    {
        /// <summary>
        /// Takes a class identifier as a BSTR and hands back the result marshaled as an IDispatch
        /// reference.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object CreateInstanceOnServer([In, MarshalAs(UnmanagedType.BStr)] string rclsid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SetMultiUse();
    }
}
