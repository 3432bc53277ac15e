// Stands in for AutoCAD's Autodesk.AutoCAD.Geometry.Point2d and Vector2d: points and vectors in a plane.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point2d
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public Vector2d GetVectorTo(Point2d point)
        {
            return new Vector2d(point.X - X, point.Y - Y);
        }

        public double GetDistanceTo(Point2d point)
        {
            return GetVectorTo(point).Length;
        }

        public static Point2d operator +(Point2d point, Vector2d vector)
        {
            return new Point2d(point.X + vector.X, point.Y + vector.Y);
        }

        public static Vector2d operator -(Point2d a, Point2d b)
        {
            return new Vector2d(a.X - b.X, a.Y - b.Y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
        }
    }

    public partial struct Vector2d
    {
        public Vector2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public double Length => Math.Sqrt(X * X + Y * Y);

        /// <summary>Angle from the X axis, 0 to 2π.</summary>
        public double Angle
        {
            get
            {
                var angle = Math.Atan2(Y, X);
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
        }

        public static Vector2d operator *(Vector2d vector, double factor)
        {
            return new Vector2d(vector.X * factor, vector.Y * factor);
        }
    }
}
