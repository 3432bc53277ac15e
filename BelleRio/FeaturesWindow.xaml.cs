/*
 * Code-behind that forwards the edit, add and delete buttons and a double-click on the list to the
 * FeaturesViewModel found in DataContext. It passes this window as the owner of the dialogs those
 * actions open. Each handler does nothing when DataContext is not that type.
 */
using System.Windows;

namespace BelleRio;

public partial class FeaturesWindow
{
    public FeaturesWindow()
    {
        InitializeComponent();
    }

    private void ButtonEdit_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.Edit(this);
    }

    private void ButtonAdd_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.New(this);
    }

    private void ButtonDelete_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.Delete();
    }

    /// <summary>
    /// Double-clicking the list edits the selected row, the same as the edit button.
    /// </summary>
    private void Features_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (DataContext is not FeaturesViewModel vm)
        {
            return;
        }

        vm.Edit(this);
    }
}
