/*
 * Holds one detected installation for display: its identity and registry location, a support flag
 * with a green or red brush to match, and a connection flag that is read on first access and
 * remembered so IsChanged can report edits.
 */
using Microsoft.Win32;
using System;
using System.Windows;

namespace CadSelector
{
    public class BricsCad
    {
        private bool? _connectedToTortazo;
        private bool _originalConnectedToTortazo;

        public string ProductName { get; set; }
        public string Profile { get; set; }
        public string BricsCadKey { get; set; }
        public RegistryView RegistryView { get; set; }
        public string BricsCadExe { get; set; }
        public string ProductId { get; set; }

        public bool Support
        {
            get
            {
                // Compares ProductId with LocationConstants.BricsCadMinimumSupportRelease as
                // strings, ignoring case. Equal or greater counts as supported.
                return string.Compare(ProductId, LocationConstants.BricsCadMinimumSupportRelease, StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        public System.Windows.Media.Brush BoxColor
        {
            get
            {
                if (Support)
                {
                    return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                }
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            }
        }


        public override int GetHashCode()
        {
            return ProductName.GetHashCode() * 17 + ProductId.GetHashCode();
        }

        public bool ConnectedToTortazo
        {
            get
            {
                // The first get asks BricsCadAdapter.IsConnectedToTortazo and stores the answer as
                // both the current and the original value. A set before any get skips that query,
                // and the original stays false.
                if (_connectedToTortazo == null)
                {
                    _connectedToTortazo = BricsCadAdapter.IsConnectedToTortazo(this);
                    _originalConnectedToTortazo = _connectedToTortazo.Value;
                }
                return _connectedToTortazo.Value;
            }
            set
            {
                _connectedToTortazo = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                // Returns false until the flag has been read or set.
                if (_connectedToTortazo == null) return false;
                return _connectedToTortazo != _originalConnectedToTortazo;
            }
        }
    }
}
