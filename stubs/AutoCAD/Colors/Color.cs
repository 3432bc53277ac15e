// Stands in for AutoCAD's Autodesk.AutoCAD.Colors.Color: an ACI index or a true colour.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
        None = 200
    }

    public sealed partial class Color
    {
        private Color(ColorMethod method, short colorIndex, System.Drawing.Color value)
        {
            ColorMethod = method;
            ColorIndex = colorIndex;
            ColorValue = value;
        }

        public ColorMethod ColorMethod { get; }

        public short ColorIndex { get; }

        public System.Drawing.Color ColorValue { get; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            // This stub always gives index colours an empty ColorValue, while AutoCAD's ColorValue
            // for a ByAci colour gives that index's RGB.
            return new Color(colorMethod, colorIndex, System.Drawing.Color.Empty);
        }

        public static Color FromColor(System.Drawing.Color value)
        {
            return new Color(ColorMethod.ByColor, -1, value);
        }
    }
}
