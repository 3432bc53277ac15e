/*
 * Abstract base for stored drawing features. Each has a GUID key, a name, a description, links to
 * its CadLayer through LayerGuid and to its FeatureType through FeatureTypeGuid, two image strings
 * and a set of attributes. Settings that belong to one subclass live in the single text column
 * InheritanceJSonValue, which subclasses override to pack and unpack their own fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    public abstract class Feature
    {
        #region Public Properties
        [Key]
        public Guid FeatureGuid { get; set; }
        public string Name { get; set; }

        public string Description { get; set; }

        [Column("LayerGuid")]
        public Guid LayerGuid { get; set; }

        [ForeignKey("LayerGuid")]
        public CadLayer Layer { get; set; }

        public Guid FeatureTypeGuid { get; set; }
        [ForeignKey("FeatureTypeGuid")]
        public FeatureType FeatureType { get; set; }

        public string ImagePlan { get; set; }
        public string Image3D { get; set; }
        #endregion

        #region Virtual Public Properties
        public virtual ICollection<FeatureAttribute> Attributes { get; set; } = new HashSet<FeatureAttribute>();
        #endregion

        #region JSon Column content (Virtual)

        /// <summary>
        /// Virtual so a subclass can replace plain string storage with a getter that serializes its
        /// own fields; the base keeps the text as it is.
        /// </summary>
        [Column("InheritanceJSonValue")]
        public virtual string InheritanceJSonValue { get; set; }
        #endregion

    }
}
