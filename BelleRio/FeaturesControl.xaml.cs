/*
 * User control that only loads its markup; its Loaded handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class FeaturesControl : UserControl
{
    public FeaturesControl()
    {
        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        
    }
}
