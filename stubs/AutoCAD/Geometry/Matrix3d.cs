// Stands in for AutoCAD's Autodesk.AutoCAD.Geometry.Matrix3d: a 4x4 affine transform, row-major.
namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Matrix3d
    {
        private readonly double[] _m;

        public Matrix3d(double[] values)
        {
            _m = values;
        }

        private double[] Values => _m ?? new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        public static Matrix3d Identity => new Matrix3d(null);

        public static Matrix3d Displacement(Vector3d vector)
        {
            return new Matrix3d(new[] { 1d, 0, 0, vector.X, 0, 1d, 0, vector.Y, 0, 0, 1d, vector.Z, 0, 0, 0, 1d });
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var x = a.Values;
            var y = b.Values;
            var r = new double[16];
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    for (var k = 0; k < 4; k++)
                    {
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
                    }
                }
            }
            return new Matrix3d(r);
        }

        internal Point3d Apply(double x, double y, double z, double w)
        {
            var m = Values;
            return new Point3d(
                m[0] * x + m[1] * y + m[2] * z + m[3] * w,
                m[4] * x + m[5] * y + m[6] * z + m[7] * w,
                m[8] * x + m[9] * y + m[10] * z + m[11] * w);
        }
    }
}
