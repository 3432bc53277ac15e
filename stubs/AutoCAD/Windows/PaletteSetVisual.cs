// Stands in for AutoCAD's PaletteSet.AddVisual: a WPF control on its own tab, hosted in the WinForms palette window.
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace Autodesk.AutoCAD.Windows
{
    public partial class PaletteSet
    {
        public Palette AddVisual(string name, Visual control)
        {
            return Add(name, new ElementHost { Child = (UIElement)control });
        }
    }
}
