// Stands in for AutoCAD's Autodesk.AutoCAD.Windows.PaletteSet constructor that names the command showing it.
using System;

namespace Autodesk.AutoCAD.Windows
{
    public partial class PaletteSet
    {
        public PaletteSet(string name, string cmd, Guid toolId) : this(name, toolId)
        {
            Command = cmd;
        }

        public string Command { get; }
    }
}
