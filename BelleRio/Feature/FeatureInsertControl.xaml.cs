using System.Windows;
using System.Windows.Controls;

namespace BelleRio.Feature;

public partial class FeatureInsertControl : UserControl
{
    public FeatureInsertControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Clicks are ignored while the DataContext is not a FeaturesViewModel, for example before it
    /// is bound.
    /// </summary>
    private void ButtonInsert_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.Insert();
    }

    private void ButtonInsertLine_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.InsertLine();
    }
}
