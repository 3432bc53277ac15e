// Stands in for AutoCAD's Autodesk.AutoCAD.Geometry.Point3d.
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Origin => new Point3d(0d, 0d, 0d);

        public Point3d TransformBy(Matrix3d matrix)
        {
            return matrix.Apply(X, Y, Z, 1d);
        }

        public static Point3d operator +(Point3d point, Vector3d vector)
        {
            return new Point3d(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }
    }
}
