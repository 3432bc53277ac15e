/*
 * Holds one AutoCAD LT installation and profile, with a support flag and a red or green brush
 * based on Release. It also tracks an editable ConnectedToTortazo flag that AutoCadLtAdapter reads
 * lazily, and it reports whether that flag has been changed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;

namespace CadSelector;

public class AutoCadLt
{
    /// <summary>
    /// Null means the flag has been neither read from AutoCadLtAdapter nor set yet.
    /// </summary>
    private bool? _connectedToTortazo;
    /// <summary>
    /// The value first loaded from the adapter. IsChanged compares the current value against it.
    /// </summary>
    private bool _originalConnectedToTortazo;

    public string? ProductName { get; set; }
    public string? Release { get; set; }
    public string? Profile { get; set; }
    public string? AutoCadKey { get; set; }
    public RegistryView RegistryView { get; set; }
    public string? AutoCadExe { get; set; }
    public string? ProductId { get; set; }

    public bool Support => string.Compare(Release, LocationConstants.AutoCadLtMinimumSupportRelease, StringComparison.InvariantCultureIgnoreCase) >= 0;

    public Brush? BoxColor
    {
        get
        {
            if (!Support)
                return new SolidColorBrush(Colors.Red);
            return new SolidColorBrush(Colors.Green);
        }
    }

    public bool ConnectedToTortazo
    {
        get
        {
            if (!_connectedToTortazo.HasValue)
            {
                // Loaded only on the first get, so the adapter is called at most once per instance
                // unless the setter runs first. A set before any get skips the load, and the
                // original then stays false.
                _connectedToTortazo = AutoCadLtAdapter.IsConnectedToTortazo(this);
                _originalConnectedToTortazo = _connectedToTortazo.Value;
            }
            return _connectedToTortazo.Value;
        }
        set => _connectedToTortazo = value;
    }

    public bool IsChanged
    {
        get
        {
            // False before any get or set, so unloaded entries never count as changed.
            if (!_connectedToTortazo.HasValue)
                return false;
            return _connectedToTortazo != _originalConnectedToTortazo;
        }
    }

    // produkt-id XXX006 from Vault seems to be AutoCad MEP
    public bool IsProductTypeMep => this.ProductId!.EndsWith("006");
}
