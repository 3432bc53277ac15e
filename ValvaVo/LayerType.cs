/*
 * A layer that collects the layers whose ParentLayerGuid refers to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    public class LayerType : Layer
    {
        [ForeignKey("ParentLayerGuid")]
        public virtual ICollection<Layer> Layers { get; set; }
    }
}
