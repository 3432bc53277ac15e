/*
 * Holds a fixed snapshot of a text entity's placement: insertion position, alignment point,
 * whether that alignment point applies, and rotation. The constructor is the only place these
 * values are set, because every setter is private.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace GarsaTix
{
    public struct TextInfo
    {
        public Point3d Position { get; private set; }
        public Point3d Alignment { get; private set; }
        public bool IsAligned { get; private set; }
        public double Rotation { get; private set; }

        public TextInfo(Point3d position, Point3d alignment, bool aligned, double rotation)
        {
            Position = position;
            Alignment = alignment;
            IsAligned = aligned;
            Rotation = rotation;
        }
    }
}
