// Stands in for AutoCAD's COM preferences (Autodesk.AutoCAD.Interop.AcadApplication): the file paths are kept in memory.
namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadApplication
    {
        public AcadPreferences Preferences { get; } = new AcadPreferences();
    }

    public partial class AcadPreferences
    {
        public AcadPreferencesFiles Files { get; } = new AcadPreferencesFiles();
    }

    public partial class AcadPreferencesFiles
    {
        public string TemplateDwgPath { get; set; } = string.Empty;
        public string QNewTemplateFile { get; set; } = string.Empty;
        public string PrinterStyleSheetPath { get; set; } = string.Empty;
    }
}
