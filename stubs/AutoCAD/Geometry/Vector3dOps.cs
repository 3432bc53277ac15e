// Stands in for AutoCAD's Autodesk.AutoCAD.Geometry: the vector and point arithmetic of Vector3d and Point3d,
// and CoordinateSystem3d, Plane and CircularArc3d.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Vector3d
    {
        public static Vector3d XAxis => new Vector3d(1d, 0d, 0d);
        public static Vector3d YAxis => new Vector3d(0d, 1d, 0d);
        public static Vector3d ZAxis => new Vector3d(0d, 0d, 1d);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public Vector3d CrossProduct(Vector3d v)
        {
            return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        public double DotProduct(Vector3d v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        public Vector3d GetNormal()
        {
            var length = Length;
            return length == 0 ? this : new Vector3d(X / length, Y / length, Z / length);
        }

        public bool IsEqualTo(Vector3d v)
        {
            return (this - v).Length <= 1e-10;
        }

        /// <summary>Angle between the vectors, 0 to π.</summary>
        public double GetAngleTo(Vector3d v)
        {
            var lengths = Length * v.Length;
            if (lengths == 0)
            {
                return 0;
            }

            return Math.Acos(Math.Max(-1d, Math.Min(1d, DotProduct(v) / lengths)));
        }

        /// <summary>Angle of the vector projected on the plane, from the plane's X axis about its normal, 0 to 2π.</summary>
        public double AngleOnPlane(Plane plane)
        {
            var normal = plane.Normal;
            var xAxis = Plane.ArbitraryXAxis(normal);
            var yAxis = normal.CrossProduct(xAxis);
            var angle = Math.Atan2(DotProduct(yAxis), DotProduct(xAxis));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public Vector3d TransformBy(Matrix3d matrix)
        {
            var p = matrix.Apply(X, Y, Z, 0d);
            return new Vector3d(p.X, p.Y, p.Z);
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);

        public static Vector3d operator *(Vector3d a, double factor) => new Vector3d(a.X * factor, a.Y * factor, a.Z * factor);

        public static Vector3d operator *(double factor, Vector3d a) => a * factor;

        public override string ToString() => new Point3d(X, Y, Z).ToString();
    }

    public partial struct Point3d : IEquatable<Point3d>
    {
        public Vector3d GetVectorTo(Point3d point)
        {
            return new Vector3d(point.X - X, point.Y - Y, point.Z - Z);
        }

        public Vector3d GetAsVector()
        {
            return new Vector3d(X, Y, Z);
        }

        public double DistanceTo(Point3d point)
        {
            return GetVectorTo(point).Length;
        }

        public Point3d Add(Vector3d vector)
        {
            return this + vector;
        }

        public bool IsEqualTo(Point3d point)
        {
            return DistanceTo(point) <= 1e-10;
        }

        public bool Equals(Point3d other) => X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => obj is Point3d other && Equals(other);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public static bool operator ==(Point3d a, Point3d b) => a.Equals(b);

        public static bool operator !=(Point3d a, Point3d b) => !a.Equals(b);

        public static Vector3d operator -(Point3d a, Point3d b) => b.GetVectorTo(a);

        public static Point3d operator -(Point3d point, Vector3d vector) => point + -vector;
    }

    public partial struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin;
            Xaxis = xAxis;
            Yaxis = yAxis;
            Zaxis = xAxis.CrossProduct(yAxis);
        }

        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }
    }

    public partial class Plane
    {
        public Plane(Point3d origin, Vector3d normal)
        {
            PointOnPlane = origin;
            Normal = normal.GetNormal();
        }

        public Point3d PointOnPlane { get; }

        public Vector3d Normal { get; }

        /// <summary>The X axis AutoCAD gives a plane or object coordinate system with this normal (arbitrary axis algorithm).</summary>
        internal static Vector3d ArbitraryXAxis(Vector3d normal)
        {
            normal = normal.GetNormal();
            var x = Math.Abs(normal.X) < 1d / 64 && Math.Abs(normal.Y) < 1d / 64
                ? Vector3d.YAxis.CrossProduct(normal)
                : Vector3d.ZAxis.CrossProduct(normal);
            return x.GetNormal();
        }
    }

    public partial class CircularArc3d
    {
        internal CircularArc3d(Point3d center, double radius, Point3d startPoint, Point3d endPoint)
        {
            Center = center;
            Radius = radius;
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point3d Center { get; }
        public double Radius { get; }
        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
    }
}
