/*
 * A layer with an integer colour that holds the collection of features placed on it.
 */
using ValvaVo;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    public class CadLayer : Layer
    {
        public int Color { get; set; }
        public ICollection<Feature> Features { get; set; } = new List<Feature>();
    }
}
