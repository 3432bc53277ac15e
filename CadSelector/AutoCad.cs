/*
 * Holds one AutoCAD installation and profile read from the registry, and turns its Version into a
 * supported flag and a green or orange status brush for display.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace CadSelector;

public class AutoCad
{
    public string? ProductName { get; set; }
    public string? Release { get; set; }
    public string? Version { get; set; }
    public string? Profile { get; set; }
    public string? AutoCadKey { get; set; }
    public Microsoft.Win32.RegistryView RegistryView { get; set; }
    public string? AutoCadExe { get; set; }
    public string? ProductId { get; set; }

    /// <summary>
    /// Compares as culture-invariant, case-insensitive text, not as numbers. A null Version sorts
    /// before any string, so it counts as unsupported.
    /// </summary>
    public bool Support => string.Compare(Version, LocationConstants.AutoCadMinimumSupportRelease, StringComparison.InvariantCultureIgnoreCase) >= 0;

    public Brush? BoxColor
    {
        get
        {
            if (!Support)
                return new SolidColorBrush(Colors.Orange);
            return new SolidColorBrush(Colors.Green);
        }
    }
}
