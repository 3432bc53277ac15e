namespace TortazoReport.Properties;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
internal sealed class Settings : System.Configuration.ApplicationSettingsBase
{
    private static Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default
    {
        get
        {
            return defaultInstance;
        }
    }

    public Settings()
    {
    }
}
