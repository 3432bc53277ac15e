/*
 * Tree of layers whose selection is pushed into the LayersViewModel held in DataContext as
 * CurrentLayer. Both layer-type nodes and CAD layer nodes are accepted.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelleRio;

public partial class LayersControl : UserControl
{
    public LayersControl()
    {
        InitializeComponent();
    }

    private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (DataContext is not LayersViewModel vm)
        {
            return;
        }

        var layer = e.NewValue;

        // Any other object, including null when the selection clears, leaves CurrentLayer
        // unchanged.
        if (layer is LayerTypeViewModel layerTypeVm)
        {
            vm.CurrentLayer = layerTypeVm;
        }
        else if (layer is CadLayerViewModel cadLayerVm)
        {
            vm.CurrentLayer = cadLayerVm;
        }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
    }
}
