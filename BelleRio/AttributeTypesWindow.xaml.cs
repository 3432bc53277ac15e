/*
 * Window hosting the attribute type list; its Close button just closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class AttributeTypesWindow : Window
{
    public AttributeTypesWindow()
    {
        InitializeComponent();
    }

    private void ButtonClose_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
