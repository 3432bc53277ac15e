// Stands in for AutoCAD's Autodesk.AutoCAD.ApplicationServices.Application (AcMgd) and
// Autodesk.AutoCAD.ApplicationServices.Core.Application (AcCoreMgd): the running AutoCAD session.
using System;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        private static readonly Interop.AcadApplication ComApplication = new Interop.AcadApplication();

        public static event EventHandler QuitWillStart;

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>
        /// This stub always reports version 25.1, whatever host runs it, while AutoCAD reports its
        /// own running version.
        /// </summary>
        public static Version Version { get; } = new Version(25, 1);

        public static object AcadApplication => ComApplication;

        internal static void OnQuitWillStart()
        {
            QuitWillStart?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static event EventHandler QuitWillStart
        {
            add => Core.Application.QuitWillStart += value;
            remove => Core.Application.QuitWillStart -= value;
        }

        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;

        public static Version Version => Core.Application.Version;

        public static object AcadApplication => Core.Application.AcadApplication;

        public static DialogResult ShowModalDialog(Form formToShow)
        {
            return ShowModalDialog(null, formToShow, true);
        }

        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow)
        {
            return ShowModalDialog(owner, formToShow, true);
        }

        /// <summary>
        /// persistSizeAndPosition is ignored in this stub, unlike AutoCAD, which saves and restores
        /// the form's size and position when it is true.
        /// </summary>
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition)
        {
            return owner == null ? formToShow.ShowDialog() : formToShow.ShowDialog(owner);
        }
    }
}
