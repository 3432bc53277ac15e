/*
 * Abstract base for feature types, keyed by FeatureTypeGuid. It owns attribute values and the
 * features of that type. Both collections start empty, so items can be added at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    public abstract class FeatureType
    {
        [Key] public Guid FeatureTypeGuid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Virtual so that subclasses such as FeatureTypeBlock can override it.
        /// </summary>
        [Column("InheritanceJSonValue")]
        public virtual string InheritanceJSonValue { get; set; }

        public ICollection<FeatureTypeAttribute> Attributes { get; set; } = new List<FeatureTypeAttribute>();

        public ICollection<Feature> Features { get; set; } = new List<Feature>();
    }
}
