// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Curve, Line and Spline: curves measured by parameter and distance.
// The stand-in's spline runs straight from fit point to fit point (degree 1), one parameter unit per span.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Curve : Entity
    {
        public bool Closed => IsClosedCurve;

        protected virtual bool IsClosedCurve => false;

        public Point3d StartPoint => CurveStartPoint;

        public Point3d EndPoint => CurveEndPoint;

        protected abstract Point3d CurveStartPoint { get; }

        protected abstract Point3d CurveEndPoint { get; }

        public virtual double StartParam => 0d;

        public abstract double EndParam { get; }

        public abstract Point3d GetPointAtParameter(double value);

        public abstract double GetDistanceAtParameter(double value);

        public abstract double GetParameterAtDistance(double dist);

        public abstract double GetParameterAtPoint(Point3d point);

        public abstract Vector3d GetFirstDerivative(double value);

        public Vector3d GetFirstDerivative(Point3d point)
        {
            return GetFirstDerivative(GetParameterAtPoint(point));
        }

        public Point3d GetPointAtDist(double value)
        {
            return GetPointAtParameter(GetParameterAtDistance(value));
        }

        /// <summary>
        /// Every curve here lies in the XY plane through its start point, while AutoCAD computes
        /// each curve's own plane.
        /// </summary>
        public virtual Plane GetPlane()
        {
            return new Plane(StartPoint, Vector3d.ZAxis);
        }

        public virtual DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            throw new NotSupportedException("eNotApplicable");
        }
    }

    public partial class Line : Curve
    {
        public Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            StartPoint = pointer1;
            EndPoint = pointer2;
        }

        public new Point3d StartPoint { get; set; }

        public new Point3d EndPoint { get; set; }

        protected override Point3d CurveStartPoint => StartPoint;

        protected override Point3d CurveEndPoint => EndPoint;

        public double Length => StartPoint.DistanceTo(EndPoint);

        public Vector3d Delta => StartPoint.GetVectorTo(EndPoint);

        public override double EndParam => Length;

        /// <summary>
        /// Parameters outside 0 to Length are not checked here and extend the line, while AutoCAD
        /// throws for a parameter off the curve.
        /// </summary>
        public override Point3d GetPointAtParameter(double value) => Length == 0 ? StartPoint : StartPoint + Delta * (value / Length);

        public override double GetDistanceAtParameter(double value) => value;

        public override double GetParameterAtDistance(double dist) => dist;

        public override double GetParameterAtPoint(Point3d point) => Length == 0 ? 0 : StartPoint.GetVectorTo(point).DotProduct(Delta) / Length;

        public override Vector3d GetFirstDerivative(double value) => Length == 0 ? Delta : Delta * (1 / Length);

        public override DBObjectCollection GetOffsetCurves(double offsetDist)
        {
            var right = Delta.CrossProduct(Vector3d.ZAxis).GetNormal() * offsetDist;
            return new DBObjectCollection { new Line(StartPoint + right, EndPoint + right) { Layer = Layer } };
        }

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = StartPoint.TransformBy(transform);
            EndPoint = EndPoint.TransformBy(transform);
        }
    }

    public partial class Spline : Curve
    {
        private readonly List<Point3d> _fitPoints;

        /// <summary>
        /// order and fitTolerance are ignored here, while AutoCAD fits a smooth spline of that
        /// order within the tolerance.
        /// </summary>
        public Spline(Point3dCollection fitPoints, int order, double fitTolerance)
        {
            _fitPoints = fitPoints.Cast<Point3d>().ToList();
            if (_fitPoints.Count < 2)
            {
                throw new ArgumentException("eInvalidInput");
            }
        }

        protected override Point3d CurveStartPoint => _fitPoints[0];

        protected override Point3d CurveEndPoint => _fitPoints[_fitPoints.Count - 1];

        public override double EndParam => _fitPoints.Count - 1;

        private double SpanLength(int span) => _fitPoints[span].DistanceTo(_fitPoints[span + 1]);

        private int Span(double value) => Math.Max(0, Math.Min(_fitPoints.Count - 2, (int)Math.Floor(value)));

        /// <summary>
        /// Out-of-range parameters and distances are not checked here: the first or last span is
        /// extended, while AutoCAD throws for values off the curve.
        /// </summary>
        public override Point3d GetPointAtParameter(double value)
        {
            var span = Span(value);
            return _fitPoints[span] + _fitPoints[span].GetVectorTo(_fitPoints[span + 1]) * (value - span);
        }

        public override double GetDistanceAtParameter(double value)
        {
            var span = Span(value);
            return Enumerable.Range(0, span).Sum(SpanLength) + SpanLength(span) * (value - span);
        }

        public override double GetParameterAtDistance(double dist)
        {
            for (var span = 0; span < _fitPoints.Count - 1; span++)
            {
                var length = SpanLength(span);
                if (dist <= length || span == _fitPoints.Count - 2)
                {
                    return span + (length == 0 ? 0 : dist / length);
                }

                dist -= length;
            }

            return 0;
        }

        public override double GetParameterAtPoint(Point3d point)
        {
            var best = 0d;
            var bestDistance = double.MaxValue;
            for (var span = 0; span < _fitPoints.Count - 1; span++)
            {
                var d = _fitPoints[span].GetVectorTo(_fitPoints[span + 1]);
                var t = d.Length == 0 ? 0 : Math.Max(0, Math.Min(1, _fitPoints[span].GetVectorTo(point).DotProduct(d) / (d.Length * d.Length)));
                var distance = (_fitPoints[span] + d * t).DistanceTo(point);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = span + t;
                }
            }

            return best;
        }

        public override Vector3d GetFirstDerivative(double value)
        {
            var span = Span(value);
            return _fitPoints[span].GetVectorTo(_fitPoints[span + 1]);
        }

        public override void TransformBy(Matrix3d transform)
        {
            for (var i = 0; i < _fitPoints.Count; i++)
            {
                _fitPoints[i] = _fitPoints[i].TransformBy(transform);
            }
        }
    }
}
