/*
 * SetForegroundWindow is the plain call, which Windows may refuse when another process owns the
 * foreground. ForceForegroundWindow first joins the foreground thread's input to the target
 * window's thread, then brings the window up and detaches again.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// Brings a window of this process to the front, also when another process holds the
    /// foreground, by attaching to that window's input thread for the moment of the switch.
    /// </summary>
    public static class ForegroundWindow
    {
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("user32.dll")]
        private static extern bool BringWindowToTop(IntPtr hWnd);

        public static void SetForegroundWindow(IntPtr handle)
        {
            NativeSetForegroundWindow(handle);
        }

        public static void ForceForegroundWindow(IntPtr handle)
        {
            // GetWindowThreadProcessId returns the thread id; passing IntPtr.Zero skips the
            // process id.
            uint foregroundThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
            uint windowThread = GetWindowThreadProcessId(handle, IntPtr.Zero);
            // A thread cannot be attached to itself, so the attach is skipped when both windows
            // share a thread.
            bool attach = foregroundThread != windowThread;
            if (attach)
            {
                AttachThreadInput(foregroundThread, windowThread, true);
            }
            BringWindowToTop(handle);
            NativeSetForegroundWindow(handle);
            // Detaching afterwards stops the two threads from sharing input state.
            if (attach)
            {
                AttachThreadInput(foregroundThread, windowThread, false);
            }
        }
    }
}
