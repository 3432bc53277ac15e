/*
 * Reads and rewrites the CAD program's per-user settings in the Windows registry.
 * GetAutoCadLtVersions scans the machine hive in both the 64-bit and 32-bit views for installed
 * releases and pairs each with its default user profile, giving AutoCadLt records that carry the
 * profile's key path and a registry view. The other methods take such a record and read or write
 * values under that profile's General subkey, splitting and joining path lists on
 * LocationConstants.PathSeparator. ConnectTortazoToAutoCad chains them: read a list, strip marked
 * paths, append new folders, write it back, then launch the program.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

namespace CadSelector
{
    public static class AutoCadLtAdapter
    {
        /// <summary>
        /// Builds one AutoCadLt per installed release and locale whose default profile exists under
        /// the current user. A locale key is skipped when ProductName, Release, Location or
        /// ProductId is missing, or when the matching Profiles key is absent. The result is sorted
        /// by ProductName, descending, with the default string comparer; the list is empty when
        /// nothing is found.
        /// </summary>
        public static List<AutoCadLt> GetAutoCadLtVersions()
        {
            List<AutoCadLt> autoCadLtVersions = new();
            // Pass 0 reads the 64-bit view of the machine hive and pass 1 reads the 32-bit view.
            // The view is stored on each record, and later methods open the current-user hive with
            // it.
            for (var registryIndex = 0; registryIndex < 2; registryIndex++)
            {
                RegistryView registryView = registryIndex == 0 ? RegistryView.Registry64 : RegistryView.Registry32;
                using RegistryKey computerRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                using RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
                using var autoCadLtKey = computerRegistryKey.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD LT");
                if (autoCadLtKey == null) continue;
                foreach (string productKeyName in autoCadLtKey.GetSubKeyNames())
                {
                    using var releaseKey = autoCadLtKey.OpenSubKey(productKeyName);
                    if (releaseKey == null) continue;
                    foreach (var localeKeyName in releaseKey.GetSubKeyNames())
                    {
                        using var localeKey = releaseKey.OpenSubKey(localeKeyName);
                        if (localeKey == null) continue;
                        var productNameObject = localeKey.GetValue("ProductName");
                        if (productNameObject == null) continue;
                        var releaseObject = localeKey.GetValue("Release");
                        if (releaseObject == null) continue;
                        var release = releaseObject.ToString() ?? string.Empty;
                        var locationObject = localeKey.GetValue("Location");
                        if (locationObject == null) continue;
                        // The executable path is the install Location joined with acadlt.exe. Its
                        // existence is not checked here.
                        string exePath = Path.Combine(locationObject.ToString() ?? string.Empty, "acadlt.exe");
                        var productIdObject = localeKey.GetValue("ProductId");
                        if (productIdObject == null) continue;
                        string productId = productIdObject.ToString();

                        // Key.Name starts with the hive name, e.g.
                        // HKEY_LOCAL_MACHINE\SOFTWARE\X\R1\L1. Cutting at the first backslash
                        // leaves SOFTWARE\X\R1\L1, and appending \Profiles gives a relative path
                        // that is then opened under the current user.
                        var autoCadItemPath = localeKey.Name;
                        var hkeyLocalMachineIndex = autoCadItemPath.IndexOf("\\", StringComparison.Ordinal);
                        autoCadItemPath = autoCadItemPath.Substring(hkeyLocalMachineIndex + 1) + "\\Profiles";

                        using var profilesKey = registryKey.OpenSubKey(autoCadItemPath);
                        if (profilesKey == null) continue;
                        foreach (var name in profilesKey.GetSubKeyNames())
                        {
                            // Only the profile named <<Unnamed Profile>> (case-insensitive) makes
                            // a record, so each locale key gives at most one entry per pass.
                            if (string.Compare(name, "<<Unnamed Profile>>", StringComparison.InvariantCultureIgnoreCase) != 0) continue;
                            using var profileKey = profilesKey.OpenSubKey(name);
                            if (profileKey == null) continue;

                            var autoCad = new AutoCadLt
                            {
                                ProductName = productNameObject.ToString(),
                                Release = release,
                                Profile = name,
                                AutoCadKey = autoCadItemPath + "\\" + name,
                                RegistryView = registryView,
                                AutoCadExe = exePath,
                                ProductId = productId
                            };
                            autoCadLtVersions.Add(autoCad);
                        }
                    }
                }
            }
            return autoCadLtVersions
                .OrderByDescending(a => a.ProductName)
                .ToList();
        }

        /// <summary>
        /// Returns the Support value as a list, split on LocationConstants.PathSeparator with empty
        /// pieces dropped. For example, A+sep+sep+B+sep gives [A, B]. Returns null when the
        /// profile's General key is missing.
        /// </summary>
        public static List<string> SupportSearchFilePath(AutoCadLt autoCad)
        {
            var splitSign = new[] { LocationConstants.PathSeparator };
            using var registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, autoCad.RegistryView);
            var supportKeyPath = autoCad.AutoCadKey + "\\General";
            using var supportKey = registryKey.OpenSubKey(supportKeyPath);
            if (supportKey == null)
            {
                return null;
            }

            var supportValue = supportKey.GetValue("Support").ToString();
            return supportValue!.Split(splitSign, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static void SetSupportSearchFilePath(AutoCadLt autoCad, List<string> paths)
        {
            SetPaths(autoCad, paths, "Support");
        }

        public static void SetPrinterStyleSheetDir(AutoCadLt autoCad, List<string> paths)
        {
            SetPaths(autoCad, paths, "PrinterStyleSheetDir");
        }

        public static void SetToolPalettePath(AutoCadLt autoCad, List<string> paths)
        {
            SetPaths(autoCad, paths, "ToolPalettePath");
        }

        /// <summary>
        /// The template setters write one string as it is, with no joining.
        /// </summary>
        public static void SetTemplatePath(AutoCadLt autoCad, string templatePath)
        {
            SetPath(autoCad, templatePath, "TemplatePath");
        }

        public static void SetQTemplatePath(AutoCadLt autoCad, string templatePath)
        {
            SetPath(autoCad, templatePath, "QnewTemplate");
        }

        /// <summary>
        /// Joins the list with the separator and cuts one trailing separator. For example, [A, B,
        /// ""] joins to A+sep+B+sep and is written as A+sep+B. An empty list writes an empty
        /// string.
        /// </summary>
        private static void SetPaths(AutoCadLt autoCad, List<string> paths, string name)
        {
            var stringToSet = string.Join(LocationConstants.PathSeparator, paths);
            if (stringToSet.EndsWith(LocationConstants.PathSeparator))
            {
                stringToSet = stringToSet.Substring(0, stringToSet.Length - LocationConstants.PathSeparator.Length);
            }
            SetPath(autoCad, stringToSet, name);
        }

        /// <summary>
        /// Opens the profile's General key as writable, in the record's view, and stores value as a
        /// string under name. When that key doesn't exist, nothing is written and no error is
        /// raised.
        /// </summary>
        private static void SetPath(AutoCadLt autoCad, string value, string name)
        {
            using var registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, autoCad.RegistryView);
            var generalKeyPath = autoCad.AutoCadKey + "\\General";
            using var generalKey = registryKey.OpenSubKey(generalKeyPath, true);
            if (generalKey == null)
            {
                return;
            }

            generalKey.SetValue(name, value);
        }

        /// <summary>
        /// Removes, in place, each entry that holds LocationConstants.TORTAZO2027 or one of the
        /// TORTAZO2015 to TORTAZO2026 literals at an index above zero, ignoring case.
        /// </summary>
        private static void RemoveTortazoPaths(IList<string> paths)
        {
            // Walking from the last index down means a RemoveAt never shifts an entry that is
            // still waiting to be visited.
            for (var pathIndex = paths.Count - 1; pathIndex >= 0; pathIndex--)
            {
                var path = paths[pathIndex];
                if (path.IndexOf(LocationConstants.TORTAZO2027, StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2026", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2025", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2024", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2023", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2022", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2021", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2020", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2019", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2018", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2017", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2016", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2015", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
            }
        }

        /// <summary>
        /// Reads PrinterStyleSheetDir the same way SupportSearchFilePath reads Support. Returns
        /// null when the General key is missing.
        /// </summary>
        public static List<string> GetPrinterStyleSheetDir(AutoCadLt autoCad)
        {
            var splitSign = new[] { LocationConstants.PathSeparator };
            using var registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, autoCad.RegistryView);
            var generalKeyPath = autoCad.AutoCadKey + "\\General";
            using var generalKey = registryKey.OpenSubKey(generalKeyPath);
            if (generalKey == null)
            {
                return null;
            }

            var value = generalKey.GetValue("PrinterStyleSheetDir").ToString();
            return value!.Split(splitSign, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Applies the same in-place filter as RemoveTortazoPaths. It runs on the printer style
        /// list before the PLOT folder is appended.
        /// </summary>
        public static void RemovePrinterStyleSheetDir(IList<string> paths)
        {
            for (var pathIndex = paths.Count - 1; pathIndex >= 0; pathIndex--)
            {
                var path = paths[pathIndex];
                if (path.IndexOf(LocationConstants.TORTAZO2027, StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2026", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2025", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2024", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2023", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2022", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2021", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2020", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2019", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2018", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2017", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2016", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2015", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
            }
        }

        /// <summary>
        /// Reads ToolPalettePath the same way SupportSearchFilePath reads Support. Returns null
        /// when the General key is missing.
        /// </summary>
        public static List<string> GetToolPalettePaths(AutoCadLt autoCad)
        {
            var splitSign = new[] { LocationConstants.PathSeparator };
            using var registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, autoCad.RegistryView);
            var generalKeyPath = autoCad.AutoCadKey + "\\General";
            using var generalKey = registryKey.OpenSubKey(generalKeyPath);
            if (generalKey == null)
            {
                return null;
            }

            var value = generalKey.GetValue("ToolPalettePath").ToString();
            return value!.Split(splitSign, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Applies the same in-place filter, before the ToolPalette folder is appended.
        /// </summary>
        public static void RemoveTortazoToolPalettePath(IList<string> paths)
        {
            for (var pathIndex = paths.Count - 1; pathIndex >= 0; pathIndex--)
            {
                var path = paths[pathIndex];
                if (path.IndexOf(LocationConstants.TORTAZO2027, StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2026", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2025", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2024", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2023", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2022", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2021", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2020", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2019", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2018", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2017", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2016", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
                if (path.IndexOf("TORTAZO2015", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(pathIndex);
                }
            }
        }

        /// <summary>
        /// Returns true when any support path holds the constant at an index above zero, ignoring
        /// case. Only this one marker is tested here, while the removal filters also match the
        /// older literals.
        /// </summary>
        public static bool IsConnectedToTortazo(AutoCadLt autoCad)
        {
            return SupportSearchFilePath(autoCad).Any(path => path.IndexOf(LocationConstants.TORTAZO2027, StringComparison.InvariantCultureIgnoreCase) > 0);
        }

        /// <summary>
        /// Combines the Program Files folder, as Environment reports it for the running process,
        /// with LocationConstants.TortazoPath. For a 32-bit process on 64-bit Windows, Environment
        /// reports the (x86) folder.
        /// </summary>
        public static string GetTortazoPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), LocationConstants.TortazoPath);
        }

        /// <summary>
        /// Tries four places in order: machine 32-bit, machine 64-bit, user 32-bit, user 64-bit.
        /// Returns the first non-empty result, or an empty string when none gives one.
        /// </summary>
        private static string GetRegistryValue(string path, string name)
        {
            var result = GetRegistryValue(path, name, RegistryHive.LocalMachine, RegistryView.Registry32);
            if (string.IsNullOrEmpty(result))
            {
                result = GetRegistryValue(path, name, RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            if (string.IsNullOrEmpty(result))
            {
                result = GetRegistryValue(path, name, RegistryHive.CurrentUser, RegistryView.Registry32);
            }
            if (string.IsNullOrEmpty(result))
            {
                result = GetRegistryValue(path, name, RegistryHive.CurrentUser, RegistryView.Registry64);
            }

            return result;
        }

        /// <summary>
        /// Returns string.Empty when the key path doesn't exist in that hive and view; otherwise
        /// returns the value's text.
        /// </summary>
        private static string GetRegistryValue(string path, string name, RegistryHive registryHive, RegistryView registryView)
        {
            var registryKey = RegistryKey.OpenBaseKey(registryHive, registryView).OpenSubKey(path);
            var value = string.Empty;
            if (registryKey != null)
            {
                value = registryKey.GetValue(name).ToString();
            }

            return value;
        }

        /// <summary>
        /// Points the profile's support paths, templates, tool palettes and plot styles at the
        /// install folder, then launches the program. Returns false only when GetTortazoPath yields
        /// null or empty. That check comes before any write, so in that case the registry is left
        /// as it was. Otherwise returns true after the launch and the message.
        /// </summary>
        public static bool ConnectTortazoToAutoCad(AutoCadLt autoCad)
        {
            var paths = SupportSearchFilePath(autoCad);
            RemoveTortazoPaths(paths);

            var tortazoPath = GetTortazoPath();
            if (string.IsNullOrEmpty(tortazoPath))
            {
                return false;
            }

            // These are appended after the filter, so the new folders sit at the end of the
            // support list.
            paths.Add(tortazoPath);
            paths.Add(Path.Combine(tortazoPath, "ARX_APP"));
            paths.Add(Path.Combine(tortazoPath, "SYMBOLS"));
            paths.Add(Path.Combine(tortazoPath, "KNX"));
            paths.Add(Path.Combine(tortazoPath, "TORTAZO_LIN"));
            paths.Add(Path.Combine(tortazoPath, "3PART"));
            // Ordinal string compare on the release. For example, R30.1 and R31 compare at or
            // above R30 and get the LSP folder; R24.3 compares below and does not.
            if (string.CompareOrdinal(autoCad.Release, "R30") >= 0)
            {
                paths.Add(Path.Combine(tortazoPath, "LSP"));
            }

            SetSupportSearchFilePath(autoCad, paths);
            // TemplatePath gets the folder, and QnewTemplate gets the full path of the .dwt file
            // inside it.
            SetTemplatePath(autoCad, Path.Combine(tortazoPath, "TEMPLATE"));
            SetQTemplatePath(autoCad, Path.Combine(tortazoPath, "TEMPLATE", "TORTAZO_ISO.dwt"));

            // The tool palette and plot style lists repeat the read, filter, append and write
            // cycle, each with its own folder.
            paths = GetToolPalettePaths(autoCad);
            RemoveTortazoToolPalettePath(paths);
            paths.Add(Path.Combine(tortazoPath, "ToolPalette"));
            SetToolPalettePath(autoCad, paths);

            paths = GetPrinterStyleSheetDir(autoCad);
            RemovePrinterStyleSheetDir(paths);
            paths.Add(Path.Combine(tortazoPath, "PLOT"));
            SetPrinterStyleSheetDir(autoCad, paths);

            // Starts the executable stored on the record with /nologo and /t naming the template
            // file. This happens before the message box, so the program is already starting while
            // the user reads it.
            Process.Start(autoCad.AutoCadExe, "/nologo /t \"TORTAZO_ISO.dwt\"");

            // For releases at or above R30, the message only mentions loading the tool palette
            // groups. Older releases also get the CUILOAD command and the path of the .cuix menu
            // file.
            if (string.CompareOrdinal(autoCad.Release, "R30") >= 0)
            {
                MessageBox.Show("Nå startes Autocad LT opp. Etter oppstart så husk å laste inn gruppene til Tool Paletten. Se veiledning!", "TORTAZO2027", MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }

            var cuixFilePath = Path.Combine(tortazoPath, "MENYER", "ELILT2027.cuix");
            MessageBox.Show($"Nå startes Autocad LT opp. Etter oppstart, last menyen kommandoen:\n   CUILOAD\nVelg filen:\n   {cuixFilePath}\n\nHusk også å laste inn gruppene til Tool Paletten. Se veiledning!", "TORTAZO2027", MessageBoxButton.OK, MessageBoxImage.Information);
            return true;
        }
    }
}
