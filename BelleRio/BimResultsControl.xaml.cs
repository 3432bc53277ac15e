/*
 * Loads the BIM results control's XAML layout; contains no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class BimResultsControl : UserControl
{
    public BimResultsControl()
    {
        InitializeComponent();
    }
}
