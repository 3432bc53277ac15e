/*
 * Builds the list of installed AutoCAD products by reading the AutoCAD release keys under HKLM in
 * both the 64-bit and the 32-bit registry views. Each product key becomes an entry only if it has
 * ProductNameGlob, Location and ProductId values and a matching Profiles key under HKCU. Only the
 * first readable profile of each product is used. The result is sorted by Version and then by
 * ProductName, both newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace CadSelector;

public static class AutoCadAdapter
{
    public static List<AutoCad> GetAutoCadVersions()
    {
        var autoCads = new List<AutoCad>();
        // Two passes: j = 0 reads the 64-bit view of HKLM and j = 1 reads the 32-bit view. Entries
        // record which view they came from.
        for (var j = 0; j < 2; j++)
        {
            var registryView = j == 0 ? RegistryView.Registry64 : RegistryView.Registry32;
            using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            // HKCU is always opened in the 32-bit view, whatever view HKLM uses in this pass.
            using var currentUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);

            using var autodeskData = localMachine.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD");
            if (autodeskData != null)
            {
                var releaseKeys = autodeskData.GetSubKeyNames();

                foreach (var releaseKey in releaseKeys)
                {
                    using var release = autodeskData.OpenSubKey(releaseKey);
                    if (release == null) continue;

                    // The release subkey name itself is stored as Version. AutoCad.Support and the
                    // final sort compare it.
                    var version = releaseKey;
                    var releaseNames = release.GetSubKeyNames();
                    foreach (var productKeyName in releaseNames)
                    {
                        using var key = release.OpenSubKey(productKeyName);
                        if (key == null) continue;

                        var productName = key.GetValue("ProductNameGlob");
                        if (productName == null) continue;

                        // A missing Release value becomes an empty string and does not skip the
                        // product. A missing name, location or id does skip it.
                        var releaseValue = key.GetValue("Release")?.ToString() ?? string.Empty;
                        var location = key.GetValue("Location");
                        if (location == null) continue;

                        var autoCadExe = System.IO.Path.Combine(location.ToString()!, @"acad.exe");

                        var productId = key.GetValue("ProductId");
                        if (productId == null) continue;

                        var productIdValue = productId.ToString()!;
                        var keyName = key.Name;

                        // key.Name starts with the hive name. Cutting everything up to the first
                        // backslash gives the same path relative to a hive, so the product's
                        // Profiles key can be looked up under HKCU instead.
                        var pos = keyName.IndexOf("\\", StringComparison.Ordinal);

                        keyName = keyName.Substring(pos + 1) + "\\Profiles";
                        using var profilesKey = currentUser.OpenSubKey(keyName);

                        if (profilesKey == null) continue;

                        var profileNames = profilesKey.GetSubKeyNames();

                        foreach (var profileName in profileNames)
                        {
                            using var profile = profilesKey.OpenSubKey(profileName);
                            if (profile == null) continue;

                            var fullKeyName = keyName + "\\" + profileName;

                            var autoCad = new AutoCad
                            {
                                ProductName = productName.ToString(),
                                Release = releaseValue,
                                Version = version,
                                Profile = profileName,
                                AutoCadKey = fullKeyName,
                                RegistryView = registryView,
                                AutoCadExe = autoCadExe,
                                ProductId = productIdValue,
                            };

                            autoCads.Add(autoCad);
                            break; // in case there are more than one profile keys, let's just choose the topmost one
                        }
                    }
                }
            }
        }

        // Both keys are sorted as plain strings with the default comparer, not by their numeric
        // value.
        return autoCads.OrderByDescending(a => a.Version)
                    .ThenByDescending(a => a.ProductName)
                    .ToList();
    }

    /// <summary>
    /// Returns an empty string when the path does not exist. If the key exists, the named value
    /// must exist too.
    /// </summary>
    private static string GetRegistryValue(string path, string name, RegistryHive registryHive,
        RegistryView registryView)
    {
        var key = RegistryKey.OpenBaseKey(registryHive, registryView).OpenSubKey(path);
        var value = string.Empty;
        
        if (key != null)
        {
            value = key.GetValue(name)!.ToString()!;
        }
        return value;
    }
}
