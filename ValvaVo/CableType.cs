using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    /// <summary>
    /// ประเภทสาย
    /// </summary>
    [Table("CableTypes")]
    public class CableType
    {
        /// <summary>
        /// Guid
        /// </summary>
        [Key]
        [Column("CableTypeGuid")]
        public Guid CableTypeGuid { get; set; }

        /// <summary>
        /// ชื่อประเภทสาย
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CableTypeName { get; set; }

        /// <summary>
        /// รายละเอียด
        /// </summary>
        [StringLength(2000)]
        public string Description { get; set; }

        /// <summary>
        /// รูปภาพที่ใช้แสดง
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// เป็นรายการโปรดหรือไม่
        /// </summary>
        public FavoriteEnum Favorite { get; set; }

        /// <summary>
        /// สาย
        /// </summary>
        public virtual ICollection<Cable> Cables { get; set; } = new HashSet<Cable>();
    }
}
