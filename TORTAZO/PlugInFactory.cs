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

        var fInfo = new FileInfo(path);
        if (fInfo.DirectoryName == null)
        {
            return default;
        }

        string dir = fInfo.DirectoryName;
        string platform = "Win64";
        int acadVersion = Application.Version.Major;
        string[] files = Directory.GetFiles(Path.Combine(dir, platform, acadVersion.ToString(CultureInfo.InvariantCulture)), "*.dll");
        for (acadVersion = 0; acadVersion < files.Length; acadVersion++)
        {
            foreach (Type type in System.Reflection.Assembly.LoadFrom(files[acadVersion]).GetTypes())
            {
                if (type.GetInterface(typeof(T).FullName!) != null)
                {
                    return (T?)Activator.CreateInstance(type);
                }
            }
        }

        return default;
    }
}
