// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.BlockTableRecord: a block definition, model space or paper space.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        private readonly List<ObjectId> _entities = new List<ObjectId>();
        internal readonly List<ObjectId> References = new List<ObjectId>();

        public Point3d Origin { get; set; }

        public bool IsLayout => Name != null && Name.StartsWith("*", StringComparison.Ordinal) &&
                                (Name.StartsWith(ModelSpace, StringComparison.OrdinalIgnoreCase) || Name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase));

        public bool IsFromExternalReference { get; set; }

        public bool IsResolved => IsFromExternalReference;

        public bool HasAttributeDefinitions => _entities.Any(id => id.Target is AttributeDefinition);

        /// <summary>
        /// With no database this stub throws InvalidOperationException, where AutoCAD throws its
        /// own runtime exception.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            if (Database == null)
            {
                throw new InvalidOperationException("eNoDatabase");
            }

            Database.AddObject(entity, ObjectId, _entities.Add);
            if (entity is BlockReference blockReference && blockReference.BlockTableRecord.Target is BlockTableRecord definition)
            {
                definition.References.Add(entity.ObjectId);
            }

            return entity.ObjectId;
        }

        /// <summary>
        /// Both flags are ignored and only direct references are returned, whereas AutoCAD with
        /// directOnly false also returns references held inside other blocks.
        /// </summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            return new ObjectIdCollection(References.Where(id => !id.IsErased).ToArray());
        }

        public BlockTableRecordEnumerator GetEnumerator()
        {
            return new BlockTableRecordEnumerator(_entities.Where(id => !id.IsErased).ToList());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed partial class BlockTableRecordEnumerator : IEnumerator
    {
        private readonly List<ObjectId> _ids;
        private int _index = -1;

        internal BlockTableRecordEnumerator(List<ObjectId> ids)
        {
            _ids = ids;
        }

        public ObjectId Current => _ids[_index];

        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            _index++;
            return _index < _ids.Count;
        }

        public void Reset()
        {
            _index = -1;
        }
    }

    public partial class ObjectIdCollection : IEnumerable
    {
        private readonly List<ObjectId> _ids;

        public ObjectIdCollection()
        {
            _ids = new List<ObjectId>();
        }

        public ObjectIdCollection(ObjectId[] ids)
        {
            _ids = new List<ObjectId>(ids);
        }

        public int Count => _ids.Count;

        public ObjectId this[int index] => _ids[index];

        public int Add(ObjectId id)
        {
            _ids.Add(id);
            return _ids.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return _ids.GetEnumerator();
        }
    }
}
