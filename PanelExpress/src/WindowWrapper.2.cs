using System;
using System.Windows.Forms;

namespace PanelExpress
{
    /// <summary>
    /// This class is to wrap a window handle as an IWin32Window
    /// </summary>
    public class WindowWrapper : IWin32Window {
        private IntPtr _hwnd;
        /// <summary>
        /// Stores the handle unchanged so a native window can act as owner when showing a dialog.
        /// </summary>
        public WindowWrapper(IntPtr handle) {
            _hwnd = handle;
        }
        
        #region IWin32Window Members
        public IntPtr Handle {
            get {
                return _hwnd;
            }
        }
        #endregion
    }
}
