// Stands in for AutoCAD's text justification and the attribute members of AttributeDefinition and AttributeReference:
// visibility, alignment, style, attributes taken from a block definition through the block's transform, fields.
using System;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        MiddleLeft = 4,
        MiddleCenter = 5,
        MiddleRight = 6,
        BottomLeft = 7,
        BottomCenter = 8,
        BottomRight = 9,
        BaseLeft = 33,
        BaseCenter = 34,
        BaseRight = 35
    }

    public partial class DBText
    {
        public double Rotation { get; set; }

        public AttachmentPoint Justify { get; set; } = AttachmentPoint.BaseLeft;

        public Point3d AlignmentPoint { get; set; }

        public ObjectId TextStyleId { get; set; }

        public bool IsDefaultAlignment => Justify == AttachmentPoint.BaseLeft;

        /// <summary>A justified text sits at its alignment point.</summary>
        public void AdjustAlignment(Database alternateDatabaseToUse)
        {
            // This stub copies the alignment point into the position, while AutoCAD computes the
            // position from the alignment point, the justification and the text's extents.
            if (!IsDefaultAlignment)
            {
                Position = AlignmentPoint;
            }
        }
    }

    public partial class AttributeDefinition
    {
        public bool Invisible { get; set; }

        public bool Constant { get; set; }

        public bool Verifiable { get; set; }
    }

    public partial class AttributeReference
    {
        public bool Invisible { get; set; }

        /// <summary>
        /// IsMTextAttribute is always false and UpdateMTextAttribute does nothing in this stub, so
        /// no attribute is multiline text, unlike AutoCAD.
        /// </summary>
        public bool IsMTextAttribute => false;

        public Field Field { get; private set; }

        public void UpdateMTextAttribute()
        {
        }

        public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, Matrix3d blockTransform)
        {
            Tag = attributeDefinition.Tag;
            TextString = attributeDefinition.TextString;
            Height = attributeDefinition.Height;
            Layer = attributeDefinition.Layer;
            Invisible = attributeDefinition.Invisible;
            Justify = attributeDefinition.Justify;
            TextStyleId = attributeDefinition.TextStyleId;
            Position = attributeDefinition.Position.TransformBy(blockTransform);
            AlignmentPoint = attributeDefinition.AlignmentPoint.TransformBy(blockTransform);
            var xAxis = blockTransform.CoordinateSystem3d.Xaxis;
            Rotation = attributeDefinition.Rotation + Math.Atan2(xAxis.Y, xAxis.X);
        }

        /// <summary>The attribute shows the field's value.</summary>
        public void SetField(Field field)
        {
            Field = field;
            TextString = field.Value;
        }
    }

    public partial class BlockReference
    {
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        /// <summary>Block coordinates to world: scale, rotate about the normal, then move to the position.</summary>
        public Matrix3d BlockTransform =>
            Matrix3d.Displacement(Position.GetAsVector())
            * Matrix3d.PlaneToWorld(Normal)
            * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
            * Matrix3d.Scaling(ScaleFactors.X, Point3d.Origin);
    }
}
