using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace GarsaTix;

public static class PolylineExtensions
{
    /// <summary>
    /// Runder av alle hjørner mellom to rette segmenter med gitt radius
    /// </summary>
    public static void FilletAll(this Polyline polyline, double radius)
    {
        // On an open polyline the first and last vertices have only one segment, so they are
        // skipped.
        var first = polyline.Closed ? 0 : 1;
        for (var i = first; i < polyline.NumberOfVertices - (polyline.Closed ? 0 : 1); i++)
        {
            // Skips the vertex just inserted. The bound is re-read every pass, so the added
            // vertices are counted.
            if (FilletAt(polyline, i, radius)) i++;
        }
    }

    private static bool FilletAt(Polyline polyline, int index, double radius)
    {
        var count = polyline.NumberOfVertices;
        var prev = index == 0 ? count - 1 : index - 1;
        var next = (index + 1) % count;
        // Only corners between two straight segments are rounded.
        if (polyline.GetBulgeAt(prev) != 0 || polyline.GetBulgeAt(index) != 0) return false;

        Point2d p0 = polyline.GetPoint2dAt(prev), p1 = polyline.GetPoint2dAt(index), p2 = polyline.GetPoint2dAt(next);
        double ux = p0.X - p1.X, uy = p0.Y - p1.Y, vx = p2.X - p1.X, vy = p2.Y - p1.Y;
        double lu = Math.Sqrt(ux * ux + uy * uy), lv = Math.Sqrt(vx * vx + vy * vy);
        if (lu == 0 || lv == 0) return false;

        var theta = Math.Acos(Math.Max(-1, Math.Min(1, (ux * vx + uy * vy) / (lu * lv))));
        // Skipped when the segments are collinear or fold back on themselves.
        if (theta < 1e-9 || Math.PI - theta < 1e-9) return false;

        // Distance from the corner to each tangent point. For a 90° corner with radius 5, tan 45°
        // = 1, so dist = 5. The corner is left alone if either segment is shorter.
        var dist = radius / Math.Tan(theta / 2);
        if (dist > lu || dist > lv) return false;

        // A 90° corner gives tan 22.5° ≈ 0.414, which is a quarter arc.
        var bulge = Math.Tan((Math.PI - theta) / 4);
        // A negative cross product means a clockwise turn, so the arc runs the other way.
        if ((p1.X - p0.X) * (p2.Y - p1.Y) - (p1.Y - p0.Y) * (p2.X - p1.X) < 0) bulge = -bulge;

        polyline.SetPointAt(index, new Point2d(p1.X + ux / lu * dist, p1.Y + uy / lu * dist));
        polyline.SetBulgeAt(index, bulge);
        polyline.AddVertexAt(index + 1, new Point2d(p1.X + vx / lv * dist, p1.Y + vy / lv * dist), 0, 0, 0);
        return true;
    }
}
