/*
 * Forwards the attribute type list's UI events to the AttributeTypesViewModel taken from the
 * DataContext: three edit handlers, delete, and the two add buttons. Each handler does nothing
 * when the DataContext is of another type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelleRio;

public partial class AttributeTypesControl : UserControl
{
    public AttributeTypesControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Mouse, button and double-click events share one Edit path, so every gesture behaves the
    /// same.
    /// </summary>
    private void Edit(object sender, MouseButtonEventArgs e)
    {
        Edit();
    }

    private void Edit(object sender, RoutedEventArgs e)
    {
        Edit();
    }

    private void MouseDoubleClick_Edit(object sender, MouseButtonEventArgs e)
    {
        Edit();
    }

    /// <summary>
    /// The view model itself ignores the call when no row is selected.
    /// </summary>
    private void Edit()
    {
        if (DataContext is not AttributeTypesViewModel am)
            return;

        am.Edit();
    }

    private void ButtonDelete_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not AttributeTypesViewModel am)
            return;

        am.Delete();
    }

    private void ButtonAddString_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not AttributeTypesViewModel am)
            return;

        am.AddString();
    }

    private void ButtonAddParametric_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not AttributeTypesViewModel am)
            return;

        am.AddParametric();
    }
}
