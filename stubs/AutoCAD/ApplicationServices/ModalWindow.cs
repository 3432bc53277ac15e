// Stands in for AutoCAD's Application.ShowModalWindow (a WPF window shown modally over AutoCAD) and Application.MainWindow.
using System;
using System.Windows.Interop;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        /// <summary>The host example has no main window of its own: its handle is zero.</summary>
        public static Windows.Window MainWindow { get; } = new Windows.Window();

        public static bool? ShowModalWindow(System.Windows.Window formToShow)
        {
            return formToShow.ShowDialog();
        }

        public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window formToShow, bool persistSizeAndPosition)
        {
            if (owner != IntPtr.Zero)
            {
                new WindowInteropHelper(formToShow).Owner = owner;
            }

            return formToShow.ShowDialog();
        }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public partial class Window
    {
        public IntPtr Handle { get; internal set; }
    }
}
