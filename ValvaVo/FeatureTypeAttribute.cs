/*
 * Mirrors the feature attribute classes for feature types. Values are tied to a FeatureType
 * through FeatureTypeGuid and come in a numeric kind and a text kind, stored in ValueDouble and
 * ValueString. Point2D resolves against the numeric kind, and Point3D keeps it as the stored
 * divisor for each offset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace ValvaVo
{
    public abstract class FeatureTypeAttribute : Attribute
    {
        public Guid FeatureTypeGuid { get; set; }

        [ForeignKey("FeatureTypeGuid")] public FeatureType FeatureType { get; set; }
    }

    public class FeatureTypeAttributeParam : FeatureTypeAttribute
    {
        public FeatureTypeAttributeParam()
        {
        }

        public FeatureTypeAttributeParam(AttributeTypeParam attributeTypeParam)
        {
            // Sets only the navigation; AttributeTypeGuid is not assigned here.
            AttributeType = attributeTypeParam;
        }

        public override string ValueAsString
        {
            // Uses the invariant culture, so the text never depends on the current decimal
            // separator.
            get => Value.ToString(CultureInfo.InvariantCulture);
        }

        [Column("ValueDouble")] public double Value { get; set; }
    }

    public class FeatureTypeAttributeString : FeatureTypeAttribute
    {
        public FeatureTypeAttributeString()
        {
        }

        public FeatureTypeAttributeString(AttributeTypeString attributeTypeString)
        {
            AttributeType = attributeTypeString;
        }

        public override string ValueAsString
        {
            get => Value;
        }

        [Column("ValueString")] public string Value { get; set; }
    }
}
