/*
 * Defines attribute values: an abstract base keyed by AttributeGuid that links to its
 * AttributeType, a layer that ties a value to a Feature, and two concrete kinds that hold either a
 * double or a string. Callers can read either kind as text through ValueAsString without casting.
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
    public abstract class Attribute
    {
        /// <summary>
        /// Gives a text form of the stored value, so any attribute can be shown without knowing its
        /// subclass.
        /// </summary>
        public abstract string ValueAsString { get; }

        [Key] public Guid AttributeGuid { get; set; }

        /// <summary>
        /// Guidของ AttributeType ที่ Attribute นี้ อ้างอิง
        /// </summary>
        public Guid AttributeTypeGuid { get; set; }

        /// <summary>
        /// AttributeType ที่ Attribute นี้ อ้างอิง
        /// </summary>
        [ForeignKey("AttributeTypeGuid")]
        public AttributeType AttributeType { get; set; }
    }

    public abstract class FeatureAttribute : Attribute
    {
        /// <summary>
        /// Guid ของ Feature ที่ Attribute นี้เป็นของ
        /// </summary>
        [Column("FeatureGuid")]
        public Guid FeatureGuid { get; set; }

        /// <summary>
        /// Feature ที่ Attribute นี้เป็นของ
        /// </summary>
        [ForeignKey("FeatureGuid")]
        public Feature Feature { get; set; }
    }

    public class FeatureAttributeParam : FeatureAttribute
    {
        public FeatureAttributeParam()
        {
        }

        /// <summary>
        /// Sets only the AttributeType navigation; AttributeTypeGuid is not assigned here.
        /// </summary>
        public FeatureAttributeParam(AttributeTypeParam attributeTypeParam)
        {
            AttributeType = attributeTypeParam;
        }

        public override string ValueAsString
        {
            // Uses the invariant culture, so 1.5 reads "1.5", never "1,5", whatever the current
            // culture.
            get => Value.ToString(CultureInfo.InvariantCulture);
        }

        [Column("ValueDouble")] public double Value { get; set; }
    }

    public class FeatureAttributeString : FeatureAttribute
    {
        public FeatureAttributeString()
        {
        }

        public FeatureAttributeString(AttributeTypeString attributeTypeString)
        {
            AttributeType = attributeTypeString;
        }

        public override string ValueAsString
        {
            // Returns the value as stored, so a null Value yields null.
            get => Value;
        }

        [Column("ValueString")] public string Value { get; set; }
    }
}
