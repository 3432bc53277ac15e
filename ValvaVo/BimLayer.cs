/*
 * Maps a named layer to the BimLayer table. It has a required name and classification text of up
 * to 255 characters each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    [Table("BimLayer")]
    public class BimLayer
    {
        [Key] public Guid BimLayerGuid { get; set; }

        [StringLength(255)]
        [Required]
        public string LayerName { get; set; }

        /// <summary>
        /// Optional, unlike LayerName and ClassificationName, and limited to 255 characters.
        /// </summary>
        [StringLength(255)] public string Description { get; set; }

        /// <summary>
        /// รหัสการจัดหมวดหมู่
        /// หมายเหตุ: CLASSIFICATION_NO เป็น string ไม่ใช่ int เพราะเราอาจจะใช้ SfB0 ที่ไม่มีรหัสเป็นตัวเลข
        /// </summary>
        [StringLength(255)]
        [Required]
        public string ClassificationName { get; set; }
    }
}
