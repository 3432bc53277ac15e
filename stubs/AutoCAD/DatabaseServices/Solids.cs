// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Face (3D face), Surface, Region, Solid3d and SweepOptions.
// A 3D face keeps its corners; solid modelling (sculpt, sweep, extrude, boolean) is not computed: each object only records what it was given.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Face : Entity
    {
        private readonly Point3d[] _vertices;

        /// <summary>
        /// The four edge visibility flags are ignored in this stub, while AutoCAD stores them on
        /// the face.
        /// </summary>
        public Face(Point3d pointer1, Point3d pointer2, Point3d pointer3, Point3d pointer4,
                    bool edge1Visibility, bool edge2Visibility, bool edge3Visibility, bool edge4Visibility)
        {
            _vertices = new[] { pointer1, pointer2, pointer3, pointer4 };
        }

        public Point3d GetVertexAt(short index) => _vertices[index];

        public override void TransformBy(Matrix3d transform)
        {
            for (var i = 0; i < _vertices.Length; i++)
            {
                _vertices[i] = _vertices[i].TransformBy(transform);
            }
        }
    }

    public partial class Surface : Entity
    {
        /// <summary>The entity the surface was made from.</summary>
        public Entity Source { get; private set; }

        public static Surface CreateFrom(Entity fromEntity)
        {
            return new Surface { Source = fromEntity, Layer = fromEntity.Layer };
        }
    }

    public partial class Region : Entity
    {
        /// <summary>The closed curve bounding the region.</summary>
        public Curve Boundary { get; private set; }

        /// <summary>
        /// Only curves that are closed on their own give a region here. AutoCAD also joins separate
        /// curves that together form a closed loop.
        /// </summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            var regions = new DBObjectCollection();
            foreach (var curve in curveSegments.OfType<Curve>().Where(c => c.Closed))
            {
                regions.Add(new Region { Boundary = curve, Layer = curve.Layer });
            }

            return regions;
        }

        public override void TransformBy(Matrix3d transform)
        {
            Boundary?.TransformBy(transform);
        }
    }

    public enum BooleanOperationType
    {
        BoolUnite = 0,
        BoolIntersect = 1,
        BoolSubtract = 2
    }

    public partial class SweepOptions
    {
    }

    public partial class SweepOptionsBuilder
    {
        public SweepOptions ToSweepOptions() => new SweepOptions();
    }

    public partial class Solid3d : Entity
    {
        /// <summary>One modelling step as given: its name and its inputs.</summary>
        public sealed class Operation
        {
            internal Operation(string name, params object[] inputs)
            {
                Name = name;
                Inputs = inputs;
            }

            public string Name { get; }

            public object[] Inputs { get; }
        }

        private readonly List<Operation> _history = new List<Operation>();

        public bool RecordHistory { get; set; } = true;

        public IReadOnlyList<Operation> History => _history;

        public void CreateSculptedSolid(Entity[] limitingBodies, IntegerCollection limitingFlags)
        {
            _history.Add(new Operation("Sculpt", limitingBodies.ToArray(), limitingFlags));
        }

        public void CreateSweptSolid(Entity sweepEntity, Entity pathEntity, SweepOptions sweepOptions)
        {
            _history.Add(new Operation("Sweep", sweepEntity, pathEntity, sweepOptions));
        }

        public void ExtrudeAlongPath(Region region, Curve path, double taperAngle)
        {
            _history.Add(new Operation("ExtrudeAlongPath", region, path, taperAngle));
        }

        /// <summary>
        /// The given solid is left unchanged here. AutoCAD merges it into this solid and leaves it
        /// empty.
        /// </summary>
        public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
        {
            _history.Add(new Operation(operation.ToString(), solid));
        }

        public override void TransformBy(Matrix3d transform)
        {
            _history.Add(new Operation("Transform", transform));
        }
    }
}
