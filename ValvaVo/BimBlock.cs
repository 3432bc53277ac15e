/*
 * Maps a named block to the BimBlock table. It has a required name and classification text of up
 * to 255 characters each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    [Table("BimBlock")]
    public class BimBlock
    {
        [Key] public Guid BimBlockGuid { get; set; }

        [StringLength(255)]
        [Required]
        public string BlockName { get; set; }

        /// <summary>
        /// Optional, unlike BlockName and ClassificationName, and limited to 255 characters.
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
