using System.Runtime.InteropServices;

namespace ACCTRLLib
{
	/// <summary>
	/// The .NET event view of the _IAcCtrlEvents source interface; _IAcCtrlEvents_EventProvider
	/// turns each subscription into a connection-point advise.
	/// </summary>
	[ComEventInterface(typeof(_IAcCtrlEvents), typeof(_IAcCtrlEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
	public interface _IAcCtrlEvents_Event
	{
		event _IAcCtrlEvents_OnFileResolveEventHandler OnFileResolve;
		event _IAcCtrlEvents_OnImageResolveEventHandler OnImageResolve;
	}
}
