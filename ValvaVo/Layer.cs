/*
 * Abstract base for layers stored in the Layers table, with a required name of up to 255
 * characters and an optional parent layer.
 */
using ValvaVo;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    [Table("Layers")]
    public abstract class Layer
    {
        [Key]
        public Guid LayerGuid { get; set; }

        [Required]
        [StringLength(255)]
        public string Name { get; set; }


        [StringLength(2000)]
        public string Description { get; set; }

        /// <summary>
        /// Null for a top-level layer.
        /// </summary>
        [Column("ParentLayerGuid")]
        public Guid? ParentLayerGuid { get; set; }

        [ForeignKey("ParentLayerGuid")]
        public Layer ParentLayer { get; set; }

    }
}
