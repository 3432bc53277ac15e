// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Polyline (lightweight polyline): vertices in its own plane
// (normal and elevation), straight or arc segments by bulge, with lengths, parameters, derivatives and offsets computed.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum SegmentType
    {
        Line = 0,
        Arc = 1,
        Coincident = 2,
        Point = 3,
        Empty = 4
    }

    public partial class Polyline : Curve
    {
        private sealed class Vertex
        {
            public Point2d Point;
            public double Bulge;
            public double StartWidth;
            public double EndWidth;
        }

        private readonly List<Vertex> _vertices = new List<Vertex>();

        public Polyline()
        {
        }

        public new bool Closed { get; set; }

        protected override bool IsClosedCurve => Closed;

        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        public double Elevation { get; set; }

        public int NumberOfVertices => _vertices.Count;

        private int Segments => Closed ? _vertices.Count : Math.Max(0, _vertices.Count - 1);

        protected override Point3d CurveStartPoint => GetPoint3dAt(0);

        protected override Point3d CurveEndPoint => Closed ? GetPoint3dAt(0) : GetPoint3dAt(_vertices.Count - 1);

        public override double EndParam => Segments;

        public double Length
        {
            get
            {
                var length = 0d;
                for (var i = 0; i < Segments; i++)
                {
                    length += SegmentLength(i);
                }

                return length;
            }
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            _vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public void RemoveVertexAt(int index)
        {
            _vertices.RemoveAt(index);
        }

        public Point2d GetPoint2dAt(int index) => _vertices[index].Point;

        public void SetPointAt(int index, Point2d pt) => _vertices[index].Point = pt;

        public double GetBulgeAt(int index) => _vertices[index].Bulge;

        public void SetBulgeAt(int index, double bulge) => _vertices[index].Bulge = bulge;

        public Point3d GetPoint3dAt(int index) => ToWorld(_vertices[index].Point);

        public SegmentType GetSegmentType(int index)
        {
            if (index >= Segments)
            {
                return SegmentType.Empty;
            }

            var (p0, p1) = Ends(index);
            if (p0.GetDistanceTo(p1) == 0)
            {
                return SegmentType.Coincident;
            }

            return _vertices[index].Bulge == 0 ? SegmentType.Line : SegmentType.Arc;
        }

        /// <summary>
        /// Throws System.InvalidOperationException here, where AutoCAD raises its own
        /// Runtime.Exception.
        /// </summary>
        public CircularArc3d GetArcSegmentAt(int index)
        {
            if (GetSegmentType(index) != SegmentType.Arc)
            {
                throw new InvalidOperationException("eNotApplicable");
            }

            var (p0, p1) = Ends(index);
            var center = ArcCenter(index, out var radius);
            return new CircularArc3d(ToWorld(center), radius, ToWorld(p0), ToWorld(p1));
        }

        /// <summary>
        /// Segment only clamps the segment index. A parameter outside 0 to EndParam therefore
        /// extrapolates from the first or last segment instead of failing, as it does in AutoCAD.
        /// </summary>
        public override Point3d GetPointAtParameter(double value)
        {
            var segment = Segment(value);
            return ToWorld(PointOnSegment(segment, value - segment));
        }

        public override double GetDistanceAtParameter(double value)
        {
            var segment = Segment(value);
            var distance = 0d;
            for (var i = 0; i < segment; i++)
            {
                distance += SegmentLength(i);
            }

            return distance + SegmentLength(segment) * (value - segment);
        }

        /// <summary>
        /// A distance past the end gives a parameter past EndParam, and a polyline with no segments
        /// gives 0. AutoCAD throws for a distance outside the curve.
        /// </summary>
        public override double GetParameterAtDistance(double dist)
        {
            for (var i = 0; i < Segments; i++)
            {
                var length = SegmentLength(i);
                if (dist <= length || i == Segments - 1)
                {
                    return i + (length == 0 ? 0 : dist / length);
                }

                dist -= length;
            }

            return 0;
        }

        /// <summary>
        /// Gives the parameter of the nearest point on any segment, so a point off the curve still
        /// gets a result. AutoCAD throws eInvalidInput unless the point lies on the curve.
        /// </summary>
        public override double GetParameterAtPoint(Point3d point)
        {
            var local = ToPlane(point);
            var best = 0d;
            var bestDistance = double.MaxValue;
            for (var i = 0; i < Segments; i++)
            {
                var (p0, p1) = Ends(i);
                double t;
                if (_vertices[i].Bulge == 0)
                {
                    var d = p1 - p0;
                    var l2 = d.X * d.X + d.Y * d.Y;
                    t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((local.X - p0.X) * d.X + (local.Y - p0.Y) * d.Y) / l2));
                }
                else
                {
                    var center = ArcCenter(i, out _);
                    var theta = IncludedAngle(i);
                    var swept = Math.Atan2(local.Y - center.Y, local.X - center.X) - Math.Atan2(p0.Y - center.Y, p0.X - center.X);
                    swept = Math.Sign(theta) * ((Math.Sign(theta) * swept % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI));
                    t = Math.Max(0, Math.Min(1, swept / theta));
                }

                var distance = PointOnSegment(i, t).GetDistanceTo(local);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i + t;
                }
            }

            return best;
        }

        public override Vector3d GetFirstDerivative(double value)
        {
            var segment = Segment(value);
            var t = value - segment;
            var tangent = Tangent(segment, t) * SegmentLength(segment);
            return new Vector3d(tangent.X, tangent.Y, 0).TransformBy(Matrix3d.PlaneToWorld(Normal));
        }

        public override Plane GetPlane()
        {
            return new Plane(StartPoint, Normal);
        }

        /// <summary>Offsets each vertex along the mitred normals of its segments; a positive distance goes to the right of the direction of travel.</summary>
        public override DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            var result = new Polyline { Normal = Normal, Elevation = Elevation, Closed = Closed, Layer = Layer };
            for (var i = 0; i < _vertices.Count; i++)
            {
                var hasIn = Closed || i > 0;
                var hasOut = i < Segments;
                var nIn = hasIn ? Right(Tangent((i - 1 + Segments) % Math.Max(1, Segments), 1)) : Right(Tangent(i, 0));
                var nOut = hasOut ? Right(Tangent(i, 0)) : nIn;
                if (!hasIn)
                {
                    nIn = nOut;
                }

                var dot = nIn.X * nOut.X + nIn.Y * nOut.Y;
                var miter = new Vector2d(nIn.X + nOut.X, nIn.Y + nOut.Y) * (1 / (1 + dot));
                var vertex = _vertices[i];
                result.AddVertexAt(i, vertex.Point + miter * offsetDist, vertex.Bulge, vertex.StartWidth, vertex.EndWidth);
            }

            return new DBObjectCollection { result };
        }

        /// <summary>
        /// Vertex widths stay as they are, while AutoCAD scales them with the transform.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            var points = new List<Point3d>();
            for (var i = 0; i < _vertices.Count; i++)
            {
                points.Add(GetPoint3dAt(i).TransformBy(transform));
            }

            Normal = Normal.TransformBy(transform).GetNormal();
            for (var i = 0; i < _vertices.Count; i++)
            {
                var local = ToPlane3d(points[i]);
                _vertices[i].Point = new Point2d(local.X, local.Y);
                Elevation = local.Z;
            }
        }

        private Point3d ToWorld(Point2d point) => new Point3d(point.X, point.Y, Elevation).TransformBy(Matrix3d.PlaneToWorld(Normal));

        private Point3d ToPlane3d(Point3d point) => point.TransformBy(Matrix3d.WorldToPlane(Normal));

        private Point2d ToPlane(Point3d point)
        {
            var local = ToPlane3d(point);
            return new Point2d(local.X, local.Y);
        }

        private int Segment(double value) => Math.Max(0, Math.Min(Segments - 1, (int)Math.Floor(value)));

        private (Point2d, Point2d) Ends(int segment) => (_vertices[segment].Point, _vertices[(segment + 1) % _vertices.Count].Point);

        private double IncludedAngle(int segment) => 4 * Math.Atan(_vertices[segment].Bulge);

        private Point2d ArcCenter(int segment, out double radius)
        {
            var (p0, p1) = Ends(segment);
            var bulge = _vertices[segment].Bulge;
            var chord = p0.GetDistanceTo(p1);
            var u = (p1 - p0) * (1 / chord);
            var mid = new Point2d((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2);
            radius = chord / (2 * Math.Abs(Math.Sin(IncludedAngle(segment) / 2)));
            return mid + new Vector2d(-u.Y, u.X) * (chord / 2 * (1 - bulge * bulge) / (2 * bulge));
        }

        private double SegmentLength(int segment)
        {
            var (p0, p1) = Ends(segment);
            if (_vertices[segment].Bulge == 0)
            {
                return p0.GetDistanceTo(p1);
            }

            ArcCenter(segment, out var radius);
            return Math.Abs(IncludedAngle(segment)) * radius;
        }

        private Point2d PointOnSegment(int segment, double t)
        {
            var (p0, p1) = Ends(segment);
            if (_vertices[segment].Bulge == 0)
            {
                return p0 + (p1 - p0) * t;
            }

            var center = ArcCenter(segment, out var radius);
            var angle = Math.Atan2(p0.Y - center.Y, p0.X - center.X) + IncludedAngle(segment) * t;
            return new Point2d(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle));
        }

        /// <summary>Unit direction of travel at t (0 to 1) along the segment.</summary>
        private Vector2d Tangent(int segment, double t)
        {
            var (p0, p1) = Ends(segment);
            if (_vertices[segment].Bulge == 0)
            {
                var d = p1 - p0;
                return d.Length == 0 ? new Vector2d(1, 0) : d * (1 / d.Length);
            }

            var center = ArcCenter(segment, out _);
            var theta = IncludedAngle(segment);
            var angle = Math.Atan2(p0.Y - center.Y, p0.X - center.X) + theta * t;
            return new Vector2d(-Math.Sin(angle), Math.Cos(angle)) * Math.Sign(theta);
        }

        private static Vector2d Right(Vector2d tangent) => new Vector2d(tangent.Y, -tangent.X);
    }
}
