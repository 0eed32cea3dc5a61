/*
 * Wraps a raw window handle as an IWin32Window so Windows Forms APIs can use it as an owner.
 */
using System.Windows.Forms;
using System;

namespace PanelExpress
{
	public class WindowWrapper : IWin32Window
	{
		private IntPtr _hwnd;
		
		public WindowWrapper(IntPtr handle) {
			_hwnd = handle;
		}
		
		public System.IntPtr Handle {
			get {
				return _hwnd;
			}
		}
	}
}
