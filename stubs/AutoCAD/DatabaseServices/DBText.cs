// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.DBText, AttributeDefinition and AttributeReference.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBText : Entity
    {
        public string TextString { get; set; } = string.Empty;

        public Point3d Position { get; set; }

        public double Height { get; set; } = 2.5d;

        /// <summary>
        /// Only Position moves here; AutoCAD also updates rotation, height and alignment point.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            Position = Position.TransformBy(transform);
        }
    }

    public partial class AttributeDefinition : DBText
    {
        public string Tag { get; set; }

        public string Prompt { get; set; }
    }

    public partial class AttributeReference : DBText
    {
        public string Tag { get; set; }
    }
}
