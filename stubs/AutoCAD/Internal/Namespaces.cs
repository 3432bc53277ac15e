// Stands in for AutoCAD's Autodesk.AutoCAD.Internal namespaces: the plug-ins import them and call nothing in them yet.
namespace Autodesk.AutoCAD.Internal
{
    public static partial class Utils
    {
    }
}

namespace Autodesk.AutoCAD.Internal.PropertyInspector
{
    public static partial class PropertyInspectorUtils
    {
    }
}
