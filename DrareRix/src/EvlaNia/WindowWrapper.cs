using System;
using System.Windows.Forms;

namespace EvlaNia
{
    /// <summary>
    /// Provides a wrapper class that implements iWin32Window
    /// so that we can pass a windows handle between processes.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Only stores the handle; nothing here checks that it refers to a live window.
        /// </summary>
        private IntPtr _hwnd;
        /// <summary>
        /// Initializes a new instance of the WindowWrapper class.
        /// </summary>
        /// <param name="handle">The Win32 handle to wrap.</param>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        #region IWin32Window Members

        /// <summary>
        /// Returns the HWND in this instance.
        /// </summary>
        public IntPtr Handle
        {
            get { return _hwnd; }
            // Protected, so only derived classes can point the wrapper at a different window after
            // construction.
            protected set { _hwnd = value; }
        }

        #endregion
    }

}
