using System.Runtime.InteropServices;

namespace ACCTRLLib
{
	/// <summary>
	/// Coclass interface of the viewer control: IAcCtrl with its events, created as AcCtrlClass.
	/// </summary>
	[ComImport, Guid("FA08CFC7-B95C-4195-A3B2-B505DE4F1724"), CoClass(typeof(AcCtrlClass))]
	public interface AcCtrl : IAcCtrl, _IAcCtrlEvents_Event
	{
	}

	/// <summary>
	/// Coclass interface of the control's application object, created as AcCtrlApplicationClass.
	/// </summary>
	[ComImport, Guid("0DF7EE11-3826-11D5-96EB-001083341C20"), CoClass(typeof(AcCtrlApplicationClass))]
	public interface AcCtrlApplication : IAcCtrlApplication
	{
	}
}
