/*
 * Shared strings: the year marker and the Program Files-relative bundle folder used to add and
 * recognize paths, the registry list separator, and minimum release labels.
 */
namespace CadSelector
{
    public static class LocationConstants
    {
        public const string TORTAZO2027 = "TORTAZO2027";
        public const string TortazoPath = "Autodesk\\ApplicationPlugins\\TORTAZO2027.bundle";
        public const string PathSeparator = ";";
        public const string AutoCadMinimumSupportRelease = "R25.0";
        public const string AutoCadLtMinimumSupportRelease = "R30";
        public const string BricsCadMinimumSupportRelease = "V26";
    }
}
