/*
 * Block feature type that overrides InheritanceJSonValue without adding behavior.
 */
namespace ValvaVo
{
    public class FeatureTypeBlock : FeatureType
    {
        public override string InheritanceJSonValue { get; set; }
    }
}
