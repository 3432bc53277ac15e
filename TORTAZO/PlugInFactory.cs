/*
 * Creates the first type implementing interface T found in DLLs under a folder chosen by the
 * running AutoCAD major version, or returns default.
 */
using System;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace TORTAZO;

public class PlugInFactory<T>
{
    public T? CreatePlugin()
    {
        string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        if (path == null)
        {
            return default;
        }

        // Treating the assembly's folder as a file makes DirectoryName its parent, so an assembly
        // in App\bin searches App\Win64\<major>, for example App\Win64\24.
        var fInfo = new FileInfo(path);
        if (fInfo.DirectoryName == null)
        {
            return default;
        }

        string dir = fInfo.DirectoryName;
        string platform = "Win64";
        int acadVersion = Application.Version.Major;
        string[] files = Directory.GetFiles(Path.Combine(dir, platform, acadVersion.ToString(CultureInfo.InvariantCulture)), "*.dll");
        for (int i = 0; i < files.Length; i++)
        {
            foreach (Type type in System.Reflection.Assembly.LoadFrom(files[i]).GetTypes())
            {
                // The interface is matched by full name, and the first matching type is
                // instantiated through its parameterless constructor.
                if (type.GetInterface(typeof(T).FullName!) != null)
                {
                    return (T?)Activator.CreateInstance(type);
                }
            }
        }

        return default;
    }
}
