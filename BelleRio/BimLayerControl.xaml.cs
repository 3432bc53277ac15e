/*
 * Loads the BIM layer control's XAML layout; contains no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class BimLayerControl : UserControl
{
    public BimLayerControl()
    {
        InitializeComponent();
    }
}
