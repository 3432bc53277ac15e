using System.Windows;

namespace BelleRio;

public partial class CadLayerWindow
{
    public CadLayerWindow(CadLayerViewModel cadLayerViewModel)
    {
        InitializeComponent();
        DataContext = cadLayerViewModel;
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        // ShowDialog returns true to the caller only through this button.
        DialogResult = true;
        Close();
    }
}
