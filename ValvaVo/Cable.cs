using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    /// <summary>
    /// สาย
    /// </summary>
    [Table("Cables")]
    public class Cable
    {
        /// <summary>
        /// Guid
        /// </summary>
        [Key] public Guid CableGuid { get; set; }

        /// <summary>
        /// ชื่อรุ่น (=ชื่อสาย)
        /// </summary>
        [Required]
        [StringLength(255)]
        public string ProductName { get; set; }

        /// <summary>
        /// รหัส (=รหัสไฟฟ้า)
        /// </summary>
        [StringLength(255)] public string ElNo { get; set; }

        /// <summary>
        /// รหัสราคา
        /// </summary>
        [StringLength(255)] public string NsCode { get; set; }

        /// <summary>
        /// เป็นรายการโปรดหรือไม่
        /// </summary>
        public FavoriteEnum Favorite { get; set; }

        /// <summary>
        /// ประเภทสาย
        /// </summary>
        public Guid CableTypeGuid { get; set; }

        /// <summary>
        /// ประเภทสาย
        /// </summary>
        [ForeignKey("CableTypeGuid")]
        public virtual CableType CableType { get; set; }
    }
}
