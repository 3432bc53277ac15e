using System.Windows;

namespace BelleRio;

public partial class LayerTypeWindow
{
    public LayerTypeWindow(LayerTypeViewModel layerTypeViewModel)
    {
        InitializeComponent();
        DataContext = layerTypeViewModel;
    }

    /// <summary>
    /// Only OK sets DialogResult to true, so closing any other way makes ShowDialog return false.
    /// </summary>
    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }
}
