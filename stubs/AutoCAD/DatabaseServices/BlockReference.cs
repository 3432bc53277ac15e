// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.BlockReference and AttributeCollection: an inserted block with its attributes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public Point3d Position { get; set; }

        public ObjectId BlockTableRecord { get; }

        public string Name => (BlockTableRecord.Target as BlockTableRecord)?.Name;

        public double Rotation { get; set; }

        public Scale3d ScaleFactors { get; set; } = new Scale3d(1d);

        public AttributeCollection AttributeCollection { get; }

        public override void TransformBy(Matrix3d transform)
        {
            // Only the position is transformed here, so rotation and scale in the matrix leave
            // Rotation and ScaleFactors unchanged, unlike AutoCAD, which updates them too.
            Position = Position.TransformBy(transform);
            foreach (ObjectId id in AttributeCollection)
            {
                (id.Target as Entity)?.TransformBy(transform);
            }
        }
    }

    public partial class AttributeCollection : IEnumerable
    {
        private readonly BlockReference _owner;
        private readonly List<ObjectId> _ids = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner)
        {
            _owner = owner;
        }

        public int Count => _ids.Count;

        public ObjectId this[int index] => _ids[index];

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            _owner.Database.AddObject(attribute, _owner.ObjectId, _ids.Add);
            return attribute.ObjectId;
        }

        public IEnumerator GetEnumerator()
        {
            return _ids.Where(id => !id.IsErased).ToList().GetEnumerator();
        }
    }
}
