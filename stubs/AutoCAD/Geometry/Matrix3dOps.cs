// Stands in for AutoCAD's Autodesk.AutoCAD.Geometry.Matrix3d: rotations, coordinate system changes and their inverse.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Matrix3d
    {
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new[]
            {
                t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y, 0d,
                t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X, 0d,
                t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c, 0d,
                0d, 0d, 0d, 1d
            };
            var rotation = FromValues(r);
            return Displacement(center.GetAsVector()) * rotation * Displacement(-center.GetAsVector());
        }

        public static Matrix3d Scaling(double factor, Point3d center)
        {
            var scale = FromValues(new[] { factor, 0, 0, 0, 0, factor, 0, 0, 0, 0, factor, 0, 0, 0, 0, 1d });
            return Displacement(center.GetAsVector()) * scale * Displacement(-center.GetAsVector());
        }

        /// <summary>The transform taking the first coordinate system onto the second.</summary>
        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
                                                     Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis)
        {
            return Frame(toOrigin, toXAxis, toYAxis, toZAxis) * Frame(fromOrigin, fromXAxis, fromYAxis, fromZAxis).Inverse();
        }

        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            var x = Plane.ArbitraryXAxis(normal);
            var z = normal.GetNormal();
            return Frame(Point3d.Origin, x, z.CrossProduct(x), z);
        }

        public static Matrix3d WorldToPlane(Vector3d normal)
        {
            return PlaneToWorld(normal).Inverse();
        }

        public CoordinateSystem3d CoordinateSystem3d
        {
            get
            {
                var m = Values;
                return new CoordinateSystem3d(new Point3d(m[3], m[7], m[11]), new Vector3d(m[0], m[4], m[8]), new Vector3d(m[1], m[5], m[9]));
            }
        }

        public Matrix3d PostMultiplyBy(Matrix3d rightSide)
        {
            return this * rightSide;
        }

        /// <summary>
        /// This stub inverts only the affine part and takes the last row as 0 0 0 1, while
        /// AutoCAD's Inverse works on the whole 4x4 matrix.
        /// </summary>
        public Matrix3d Inverse()
        {
            var m = Values;
            double a = m[0], b = m[1], c = m[2], d = m[4], e = m[5], f = m[6], g = m[8], h = m[9], i = m[10];
            var det = a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
            if (Math.Abs(det) < 1e-300)
            {
                throw new InvalidOperationException("eNotInvertible");
            }

            var inv = new[]
            {
                (e * i - f * h) / det, (c * h - b * i) / det, (b * f - c * e) / det,
                (f * g - d * i) / det, (a * i - c * g) / det, (c * d - a * f) / det,
                (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det
            };
            double tx = m[3], ty = m[7], tz = m[11];
            return FromValues(new[]
            {
                inv[0], inv[1], inv[2], -(inv[0] * tx + inv[1] * ty + inv[2] * tz),
                inv[3], inv[4], inv[5], -(inv[3] * tx + inv[4] * ty + inv[5] * tz),
                inv[6], inv[7], inv[8], -(inv[6] * tx + inv[7] * ty + inv[8] * tz),
                0d, 0d, 0d, 1d
            });
        }

        private static Matrix3d Frame(Point3d origin, Vector3d x, Vector3d y, Vector3d z)
        {
            return FromValues(new[] { x.X, y.X, z.X, origin.X, x.Y, y.Y, z.Y, origin.Y, x.Z, y.Z, z.Z, origin.Z, 0d, 0d, 0d, 1d });
        }

        private static Matrix3d FromValues(double[] values)
        {
            return new Matrix3d(values);
        }
    }
}
