/*
 * Finds installed profiles of the CAD program in the registry and rewrites their per-user path
 * settings so they point at the add-in bundle under Program Files. GetBricsCadVersions walks the
 * machine-wide install keys and maps each version to its per-user Profiles key. It then yields one
 * BricsCad entry per profile, carrying that profile's HKEY_CURRENT_USER-relative key and the
 * executable path. The getters and setters all work on that profile's Config subkey, where each
 * path list is stored as one string joined by LocationConstants.PathSeparator.
 * ConnectTortazoToBricsCad chains them: for each list it reads the value, strips entries holding a
 * TORTAZO year marker, appends the new folders and writes it back, then launches the program.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
 
namespace CadSelector
{
    public class BricsCadAdapter 
    {      
        /// <summary>
        /// Builds the selectable list of installed profiles. It returns null when the machine-wide
        /// install key is absent. It returns an empty collection when that key exists but no
        /// version has both an InstallDir value and a per-user Profiles key. Each profile under a
        /// qualifying version yields its own entry, so a version with three profiles appears three
        /// times with the same ProductName and executable.
        /// </summary>
        public static ObservableCollection<BricsCad> GetBricsCadVersions()
        {
            var bricsCadVersions = new List<BricsCad>();
            
            // Stored on every entry as RegistryView; later reads and writes in this class reopen
            // HKEY_CURRENT_USER with that stored view.
            RegistryView registryView = RegistryView.Registry64;           
            using RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            using RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
 
            // Install data sits two levels below this key: a first-level subkey whose name goes
            // into the product name, then version subkeys that hold InstallDir.
            using var bricsCadVersionsKey = localKey.OpenSubKey(@"SOFTWARE\Bricsys\Bricscad");
            if (bricsCadVersionsKey is null)
            {
                return  null;
            }
            
            foreach (var titledNumberKeyName in bricsCadVersionsKey.GetSubKeyNames())
            {
                // OpenSubKey returns null when the subkey no longer exists, so that name is simply
                // skipped.
                using var titledNumberKey = bricsCadVersionsKey.OpenSubKey(titledNumberKeyName);
                if (titledNumberKey is null)
                {
                    continue;
                }

                foreach (var bricsCadVersionKeyName in titledNumberKey.GetSubKeyNames())
                {
                    using var bricsCadVersionKey = titledNumberKey.OpenSubKey(bricsCadVersionKeyName);
                    if (bricsCadVersionKey is null)
                    {
                        continue;
                    }
                    
                    // Only the first-level name goes into the display name, so entries from
                    // different version subkeys under one first-level key share the same
                    // ProductName.
                    var bricsCadProduct = $"BricsCAD {titledNumberKeyName}";                    
                    // A version without an InstallDir value is skipped along with all of its
                    // profiles.
                    var installDir = bricsCadVersionKey.GetValue("InstallDir");
                    if (installDir != null)
                    {
                        // The executable name is appended to the install folder without checking
                        // that the file exists.
                        var bricsCadPath = Path.Combine(installDir.ToString(), "bricscad.exe");
                        var productId = titledNumberKeyName;
                        string key = bricsCadVersionKey.Name;
                        // The full key name begins with the hive, e.g.
                        // HKEY_LOCAL_MACHINE\SOFTWARE\...\X\Y. Dropping everything through the
                        // first backslash leaves SOFTWARE\...\X\Y, and appending \Profiles gives
                        // the matching per-user path that is opened under HKEY_CURRENT_USER.
                        var indexOf = key.IndexOf(@"\", System.StringComparison.Ordinal);
                        key = $@"{key.Substring(indexOf + 1)}\Profiles";
                        using var profileKey = userKey.OpenSubKey(key);
                        // Without a per-user Profiles key this version contributes no entries.
                        if (profileKey is null)
                        {
                            continue;
                        }
 
                        foreach (var profile in profileKey.GetSubKeyNames())
                        {
                            using var profileSubKey = profileKey.OpenSubKey(profile);
                            if (profileSubKey is not null)
                            {
                                // BricsCadKey is relative to HKEY_CURRENT_USER and names one
                                // profile; every later Config read and write appends \Config to
                                // it.
                                BricsCad bricsCad = new()
                                {
                                    ProductName = bricsCadProduct,
                                    Profile = profile,
                                    BricsCadKey = $@"{key}\{profile}",
                                    RegistryView = registryView,
                                    BricsCadExe = bricsCadPath,
                                    ProductId = productId
                                };
                                bricsCadVersions.Add(bricsCad);
                            }
                        }
                    }
                }
            }
            // OrderByDescending is a stable sort, so a name ending V26 precedes one ending V25,
            // and profiles of one product keep their registry enumeration order.
            return new ObservableCollection<BricsCad>(bricsCadVersions.OrderByDescending(a => a.ProductName));
        }
        
        /// <summary>
        /// Reads the profile's support search path list, or returns null when the profile has no
        /// Config subkey.
        /// </summary>
        public static List<string> SupportSearchFilePath(BricsCad bricsCad)
        {
            string[] separators = [LocationConstants.PathSeparator];
 
            using RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, bricsCad.RegistryView);
            string subKeyName = $@"{bricsCad.BricsCadKey}\Config";
            using var configKey = userKey.OpenSubKey(subKeyName);
            if (configKey is null)
            {
                return null;
            }
            // RemoveEmptyEntries drops blanks from doubled or trailing separators, so
            // "C:\a;;C:\b;" yields two entries.
            return configKey.GetValue("SRCHPATH").ToString().Split(separators, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
 
        /// <summary>
        /// The public setters only pick the registry value name under Config: list setters go
        /// through SetPaths, and single-path setters go straight to SetPath.
        /// </summary>
        public static void SetSupportSearchFilePath(BricsCad bricsCad, List<string> paths)
        {
            SetPaths(bricsCad, paths, "SRCHPATH");
        }
 
        public static void SetPrinterStyleSheetDir(BricsCad bricsCad, List<string> paths)
        {
            SetPaths(bricsCad, paths, "PlotStylePath");
        }
 
        public static void SetToolPalettePath(BricsCad bricsCad, List<string> paths)
        {
            SetPaths(bricsCad, paths, "ToolPalettePath");
        }
 
        public static void SetTemplatePath(BricsCad bricsCad, string templatePath)
        {
            SetPath(bricsCad, templatePath, "TemplatePath");
        }
 
        public static void SetBaseFile(BricsCad bricsCad, string baseFile)
        {
            SetPath(bricsCad, baseFile, "BASEFILE");
        }
 
        private static void SetPaths(BricsCad bricsCad, List<string> paths, string name)
        {
            // Rebuilds the single-string form that the getters split. A trailing separator appears
            // only when the last element is empty, and one copy is trimmed: ["a", "b", ""] joins
            // to "a;b;" and is stored as "a;b". An empty list stores an empty string.
            var value = string.Join(LocationConstants.PathSeparator, paths);
            if (value.EndsWith(LocationConstants.PathSeparator))
            {
                value = value.Substring(0, value.Length - LocationConstants.PathSeparator.Length);
            }
            SetPath(bricsCad, value, name);
        }
 
        /// <summary>
        /// Writes one string value under the profile's Config key in HKEY_CURRENT_USER, opened
        /// writable. When Config does not exist the call returns without writing and without
        /// reporting it.
        /// </summary>
        private static void SetPath(BricsCad bricsCad, string value, string name)
        {
            using RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, bricsCad.RegistryView);
            string subKeyName = $@"{bricsCad.BricsCadKey}\Config";
            using var configKey = userKey.OpenSubKey(subKeyName,true);
            if (configKey is null) { return; }
            // SetValue with a string stores a REG_SZ value and replaces any existing value of that
            // name.
            configKey.SetValue(name, value);
        }
 
        /// <summary>
        /// Removes, in place, every entry containing one of the markers TORTAZO2020 through
        /// TORTAZO2027, ignoring case, before new folders are appended.
        /// </summary>
        private static void RemoveTortazoPaths(IList<string> paths)
        {
            // Walking from the end keeps the indexes of entries not yet visited valid after
            // RemoveAt shifts later items down.
            for (var index = paths.Count - 1; index >= 0; index--)
            {
                var path = paths[index];                
                // A match must start after the first character (result > 0):
                // C:\X\tortazo2025.bundle is removed, while an entry that is exactly "TORTAZO2025"
                // is kept.
                if (path.IndexOf(LocationConstants.TORTAZO2027, System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2026", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2025", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2024", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2023", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2022", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2021", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2020", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
            }
        }
 
        /// <summary>
        /// Same read pattern as SupportSearchFilePath, for the PlotStylePath value: null without a
        /// Config key, otherwise the split list with blanks removed.
        /// </summary>
        public static List<string> GetPrinterStyleSheetDir(BricsCad bricsCad)
        {
            string[] separators = [LocationConstants.PathSeparator];
            using RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, bricsCad.RegistryView);
            string subKeyName = $@"{bricsCad.BricsCadKey}\Config";
 
            using var configKey = userKey.OpenSubKey(subKeyName);
            if (configKey is null) { return null; }
            return configKey.GetValue("PlotStylePath").ToString().Split(separators, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
        
        /// <summary>
        /// Applies the same marker filter as RemoveTortazoPaths, here to the plot style folder
        /// list.
        /// </summary>
        public static void RemovePrinterStyleSheetDir( IList<string> paths)
        {
            for (var index = paths.Count - 1; index >= 0; index--)
            {
                var path = paths[index];               
                if (path.IndexOf(LocationConstants.TORTAZO2027, System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2026", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2025", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2024", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2023", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2022", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2021", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2020", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
            }
        }
 
        /// <summary>
        /// Same read pattern, for the ToolPalettePath value.
        /// </summary>
        public static List<string> GetToolPalettePaths(BricsCad bricsCad)
        {
            string[] separators = [LocationConstants.PathSeparator];
            using RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, bricsCad.RegistryView);
            string subKeyName = $@"{bricsCad.BricsCadKey}\Config";
 
            using var configKey = userKey.OpenSubKey(subKeyName);
            if (configKey is null) { return null; }
            return configKey.GetValue("ToolPalettePath").ToString().Split(separators, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
 
        /// <summary>
        /// Same marker filter, applied to the tool palette list before the new folder is added.
        /// </summary>
        public static void RemoveTortazoToolPalettePath(IList<string> paths)
        {
            for (var index = paths.Count - 1; index >= 0; index--)
            {
                var path = paths[index];
                
                if (path.IndexOf(LocationConstants.TORTAZO2027, System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2026", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2025", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2024", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
                if (path.IndexOf("TORTAZO2023", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
 
                if (path.IndexOf("TORTAZO2022", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
 
                if (path.IndexOf("TORTAZO2021", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
 
                if (path.IndexOf("TORTAZO2020", System.StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(index);
                }
            }
        }
        
        /// <summary>
        /// Counts as connected only when some support search path contains
        /// LocationConstants.TORTAZO2027 after its first character; folders carrying earlier year
        /// markers do not count.
        /// </summary>
        public static bool IsConnectedToTortazo (BricsCad bricsCad)
        {
            var paths = SupportSearchFilePath(bricsCad);
            return (paths.Any(path => path.IndexOf(LocationConstants.TORTAZO2027, System.StringComparison.InvariantCultureIgnoreCase) > 0));
        }
 
        /// <summary>
        /// Joins the current process's Program Files folder with LocationConstants.TortazoPath to
        /// give the bundle folder from which every added path is built.
        /// </summary>
        private static string GetTortazoPath()
        {
            var programFilesFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            return Path.Combine(programFilesFolder, LocationConstants.TortazoPath);
        }
 
        /// <summary>
        /// Rewrites the profile's settings in a fixed order: support search path, template folder
        /// and base file, tool palette path, plot style path. It then launches the program and
        /// shows a notice. Each list is read, filtered, extended and written back whole, so other
        /// entries keep their relative order. It returns false only when the bundle path is empty,
        /// before anything is written.
        /// </summary>
        public static bool ConnectTortazoToBricsCad(BricsCad bricsCad)
        {
            var paths = SupportSearchFilePath(bricsCad);
            // Stripping marker entries first means that running the connect twice leaves one copy
            // of each new folder. Every added folder contains TORTAZO2027 past its first
            // character, so the next run removes it before adding it again.
            RemoveTortazoPaths(paths);
            var tortazoPath = GetTortazoPath();
 
            if (string.IsNullOrEmpty(tortazoPath)) { return false; }
 
            // The seven folders are appended after the surviving entries, in the order listed
            // here.
            paths.Add(tortazoPath);
            paths.Add(Path.Combine(tortazoPath, "BRX_APP"));
            paths.Add(Path.Combine(tortazoPath, "SYMBOLS"));
            paths.Add(Path.Combine(tortazoPath, "KNX"));
            paths.Add(Path.Combine(tortazoPath, "TORTAZO_LIN"));
            paths.Add(Path.Combine(tortazoPath, "3PART"));
            paths.Add(Path.Combine(tortazoPath, "LSP"));
            SetSupportSearchFilePath(bricsCad, paths);
 
            // Both single values are overwritten outright; the base file sits inside the Template
            // folder set just above it.
            SetTemplatePath(bricsCad, Path.Combine(tortazoPath, "Template"));
            SetBaseFile(bricsCad, Path.Combine(tortazoPath, "Template", "TORTAZO_ISO.dwt"));
 
            // Reread from the registry rather than reusing the search list, because each setting
            // is a separate registry value.
            paths = GetToolPalettePaths(bricsCad);
            RemoveTortazoToolPalettePath(paths);
            paths.Add(Path.Combine(tortazoPath, "ToolPalette"));
            SetToolPalettePath(bricsCad, paths);
 
            // Same read, filter, append and write cycle, for the plot style folders.
            paths = GetPrinterStyleSheetDir(bricsCad);
            RemovePrinterStyleSheetDir(paths);
            paths.Add(Path.Combine(tortazoPath, "PLOT"));
            SetPrinterStyleSheetDir(bricsCad, paths);
 
            // Process.Start does not wait for the program to exit; the argument passes the same
            // template file name that was just stored as BASEFILE.
            System.Diagnostics.Process.Start(bricsCad.BricsCadExe, "/t \"TORTAZO_ISO.dwt\"");
            // The modal notice blocks until closed, and only then is true returned.
            MessageBox.Show("Nå startes BricsCAD opp. Etter oppstart så husk å laste inn gruppene til Tool Paletten. Se veiledning!", "TORTAZO2027", MessageBoxButton.OK, MessageBoxImage.Information);
            return true;
        }
 
    }
}
