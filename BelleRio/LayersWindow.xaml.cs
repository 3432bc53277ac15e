/*
 * Window hosting the layer tree. It keeps the LayersViewModel passed in, gives it to the tree
 * control as DataContext once loaded, and routes the add-type, add-layer, edit and delete buttons
 * to it. The type and edit dialogs are owned by this window, but the add-layer path passes no
 * owner.
 */
using System.Windows;

namespace BelleRio;

public partial class LayersWindow
{
    private readonly LayersViewModel _layersViewModel;

    public LayersWindow(LayersViewModel layersViewModel)
    {
        InitializeComponent();
        _layersViewModel = layersViewModel;
    }

    private void EditButton_Click(object sender, RoutedEventArgs e)
    {
        // Window.GetWindow on this window returns the window itself, which becomes the dialog
        // owner.
        _layersViewModel.EditLayer(Window.GetWindow(this)!);
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // The tree control's DataContext is set at load, not in the constructor, so its selection
        // handler finds the view model only after the window has loaded.
        LayerListControl.DataContext = _layersViewModel;
    }

    private void AddTypeButton_Click(object sender, RoutedEventArgs e)
    {
        _layersViewModel.NewLayerType(Window.GetWindow(this)!);
    }

    private void AddLayerButton_Click(object sender, RoutedEventArgs e)
    {
        _layersViewModel.NewCadLayer();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    private void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
        _layersViewModel.DeleteLayer();
    }
}
