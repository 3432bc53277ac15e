/*
 * Modal dialog for editing a parametric attribute type; OK commits the bound view model and closes
 * with a true result.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class AttributeTypeParametricWindow : Window
{
    public AttributeTypeParametricWindow()
    {
        InitializeComponent();
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not AttributeTypeParametricViewModel am)
            return;

        am.Save();
        DialogResult = true;
        Close();
    }
}
