/*
 * Removes the minimize and maximize buttons from a WPF window's title bar by clearing their bits
 * in the native window style through user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CadSelector
{
    internal static class WindowExtensions
    {
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        const int GWL_STYLE = -16;
        const int WS_MAXIMIZEBOX = 0x10000; //maximize button
        const int WS_MINIMIZEBOX = 0x20000; //minimize button

        internal static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            // The handle is zero until the native window exists, which is why MainWindow calls
            // this from SourceInitialized.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            var currentStyle = GetWindowLong(hwnd, GWL_STYLE);

            // Only the two box bits are cleared; every other style bit is written back unchanged.
            SetWindowLong(hwnd, GWL_STYLE, (currentStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
        }
    }
}
