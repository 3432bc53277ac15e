/*
 * Describes the kinds of attribute. Each kind has a key, a required Name and ShortName of at most
 * 255 characters, and an optional description. There is a numeric kind with three flags and a text
 * kind.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace ValvaVo
{
    public abstract class AttributeType
    {
        [Key] public Guid AttributeTypeGuid { get; set; }

        [Required]
        [StringLength(255)]
        public string Name { get; set; }

        [Required]
        [StringLength(255)]
        public string ShortName { get; set; }

        [StringLength(2000)]
        public string Description { get; set; }
    }

    public class AttributeTypeParam : AttributeType
    {
        /// <summary>
        /// Point3D.X scales an offset by a parameter only when that parameter's type has this flag
        /// set; Y and Z do the same for their axes.
        /// </summary>
        public bool X { get; set; }
        public bool Y { get; set; }
        public bool Z { get; set; }
    }

    public class AttributeTypeString : AttributeType
    {
    }
}
