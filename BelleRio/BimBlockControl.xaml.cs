/*
 * Loads the BIM block control's XAML layout; contains no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class BimBlockControl : UserControl
{
    public BimBlockControl()
    {
        InitializeComponent();
    }
}
