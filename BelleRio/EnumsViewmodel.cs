/*
 * Three small wrappers each pair one of FeatureTypeParametric's X, Y and Z insertion-point enum
 * values with a description string, so a list can show readable text beside the stored value.
 */
using ValvaVo;

namespace BelleRio
{
    public class InsertionPointXEnumVm
    {
        public
            FeatureTypeParametric.InsertionPointXEnum
            Value
        { get; set; }

        public string Description { get; set; }
    }

    public class InsertionPointYEnumVm
    {
        public
            FeatureTypeParametric.InsertionPointYEnum
            Value
        { get; set; }

        public string Description { get; set; }
    }

    public class InsertionPointZEnumVm
    {
        public
            FeatureTypeParametric.InsertionPointZEnum
            Value
        { get; set; }

        public string Description { get; set; }
    }
}
