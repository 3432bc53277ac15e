/*
 * Modal dialog for a string attribute type; OK saves into the bound view model and returns a true
 * dialog result.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class AttributeTypeStringWindow : Window
{
    public AttributeTypeStringWindow()
    {
        InitializeComponent();
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not AttributeTypeStringViewModel am)
            return;

        am.Save();
        DialogResult = true;
        Close();
    }
}
