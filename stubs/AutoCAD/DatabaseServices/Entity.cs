// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Entity: an object with a place in the drawing.
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity : DBObject
    {
        public string Layer { get; set; } = "0";

        public HyperLinkCollection Hyperlinks { get; } = new HyperLinkCollection();

        /// <summary>
        /// Highlight, Unhighlight and RecordGraphicsModified do nothing in this stub, while AutoCAD
        /// changes the entity's display.
        /// </summary>
        public void Highlight(FullSubentityPath subId, bool highlightAll)
        {
        }

        public void Unhighlight(FullSubentityPath subId, bool highlightAll)
        {
        }

        public void RecordGraphicsModified(bool setModified)
        {
        }

        /// <summary>
        /// An entity type without its own override ignores the transform here, unlike AutoCAD,
        /// where each entity is moved.
        /// </summary>
        public virtual void TransformBy(Matrix3d transform)
        {
        }
    }

    public partial class HyperLink
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public partial class HyperLinkCollection
    {
        private readonly List<HyperLink> _links = new List<HyperLink>();

        public int Count => _links.Count;

        public HyperLink this[int index] => _links[index];

        public void Add(HyperLink value)
        {
            _links.Add(value);
        }

        public void RemoveAt(int index)
        {
            _links.RemoveAt(index);
        }
    }

    public enum SubentityType
    {
        Null = 0,
        Face = 1,
        Edge = 2,
        Vertex = 3
    }

    public partial struct SubentityId
    {
        public SubentityId(SubentityType type, System.IntPtr index)
        {
            Type = type;
            IndexPtr = index;
        }

        public SubentityType Type { get; }
        public System.IntPtr IndexPtr { get; }
    }

    public partial struct FullSubentityPath
    {
        private readonly ObjectId[] _ids;

        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId)
        {
            _ids = objectIds ?? new ObjectId[0];
            SubentId = subentId;
        }

        public SubentityId SubentId { get; }

        public ObjectId[] GetObjectIds()
        {
            return _ids ?? new ObjectId[0];
        }
    }
}
