/*
 * Builds and edits a tree of layers. GetLayersViewModel loads top-level layer types sorted by name
 * and recursively adds their children: layer types as nested LayerTypeViewModel nodes, CAD layers
 * as leaf CadLayerViewModel nodes. CurrentLayer, set from the tree selection, decides where new
 * layers go and which node edit and delete act on. The context sits in a static field set by the
 * factory, so all instances share the one most recently passed in. New layers join the tree and
 * the context only after their dialog returns OK, and are then saved through their view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;
using Attribute = ValvaVo.Attribute;

namespace BelleRio;

public class LayersViewModel : ObservableValidator
{
    public ObservableCollection<LayerTypeViewModel> Layers { get; set; } = new();

    /// <summary>
    /// The context is stored statically before the null check, so passing null clears it for every
    /// instance.
    /// </summary>
    public static LayersViewModel GetLayersViewModel(ModelContext? context)
    {
        var layersVm = new LayersViewModel();
        _context = context;
        if (context is null)
        {
            return layersVm;
        }

        // Only layer types without a parent start the tree; deeper levels come from AddSubLayers.
        foreach (var layerTypeMod in context.Layers
                     .OfType<LayerType>()
                     .Where(lt => lt.ParentLayer == null)
                     .OrderBy(lt => lt.Name))
        {
            var layerTypeVm = new LayerTypeViewModel(context, layerTypeMod, null);
            AddSubLayers(context, layerTypeMod, layerTypeVm);
            layersVm.Layers.Add(layerTypeVm);
        }

        return layersVm;
    }

    /// <summary>
    /// Recursion follows the nesting of layer types, and each level's children are sorted by name.
    /// CAD layers end a branch, and layers of any other class are skipped.
    /// </summary>
    private static void AddSubLayers(ModelContext model, LayerType layerParent, LayerTypeViewModel layerParentViewModel)
    {
        if (layerParent.Layers is null)
        {
            return;
        }

        foreach (var layer in layerParent.Layers.OrderBy(l => l.Name))
        {
            if (layer is LayerType layerType)
            {
                var layerTypeVm = new LayerTypeViewModel(model, layerType, layerParentViewModel);
                layerParentViewModel.Layers.Add(layerTypeVm);
                AddSubLayers(model, layerType, layerTypeVm);
            }
            else if (layer is CadLayer cadLayer)
            {
                var cadLayerVm = new CadLayerViewModel(model, cadLayer, layerParentViewModel);
                layerParentViewModel.Layers.Add(cadLayerVm);

            }
        }
    }

    private object? _currentLayer;
    private static ModelContext? _context;


    public void NewLayerType(Window owner)
    {
        var newLayer = new LayerType
        {
            LayerGuid = Guid.NewGuid(),
        };

        LayerTypeViewModel? parentLayerTypeViewModel = null;
        // With a CAD layer selected, the new type becomes its sibling under the same parent. With
        // a layer type selected, it becomes that type's child, and with nothing selected it
        // becomes a top-level entry.
        if (_currentLayer is CadLayerViewModel cadLayerViewModel)
        {
            parentLayerTypeViewModel = cadLayerViewModel.ParentLayerTypeViewModel;
            newLayer.ParentLayerGuid = cadLayerViewModel.ParentLayerGuid;
        }
        else if (_currentLayer is LayerTypeViewModel currentLayerType)
        {
            parentLayerTypeViewModel = currentLayerType;
            newLayer.ParentLayerGuid = parentLayerTypeViewModel.LayerGuid;
        }

        var layerTypeViewModel = new LayerTypeViewModel(_context, newLayer, parentLayerTypeViewModel);

        var w = new LayerTypeWindow(layerTypeViewModel) { Owner = owner };
        var ok = w.ShowDialog();
        if (ok != true)
        {
            return;
        }

        // The tree node is added before the entity is added to the context and saved.
        if (parentLayerTypeViewModel is null)
        {
            Layers.Add(layerTypeViewModel);
        }
        else
        {
            parentLayerTypeViewModel.Layers.Add(layerTypeViewModel);
        }

        _context.Layers.Add(newLayer);
        layerTypeViewModel.Save();
    }

    public ICommand NewCadLayerCommand { get; }

    /// <summary>
    /// The command runs NewCadLayer with no owner window. The factory uses this constructor as
    /// well.
    /// </summary>
    public LayersViewModel() => NewCadLayerCommand = new RelayCommand(NewCadLayer);

    /// <summary>
    /// Unlike NewLayerType, this needs a selection: the layer goes under the selected type or
    /// beside the selected CAD layer. If that parent view model is null, the layer is added to the
    /// context but not to the tree.
    /// </summary>
    public void NewCadLayer()
    {
        if (_currentLayer is null)
        {
            return;
        }

        var newLayer = new CadLayer
        {
            LayerGuid = Guid.NewGuid(),
        };

        LayerTypeViewModel? parentLayerTypeViewModel = null;
        if (_currentLayer is CadLayerViewModel cadLayerViewModel)
        {
            parentLayerTypeViewModel = cadLayerViewModel.ParentLayerTypeViewModel;
            newLayer.ParentLayerGuid = cadLayerViewModel.ParentLayerGuid;
        }
        else if (_currentLayer is LayerTypeViewModel currentLayerType)
        {
            parentLayerTypeViewModel = currentLayerType;
            newLayer.ParentLayerGuid = currentLayerType.LayerGuid;
        }

        var newLayerViewModel = new CadLayerViewModel(_context, newLayer, parentLayerTypeViewModel);

        var w = new CadLayerWindow(newLayerViewModel);
        var ok = w.ShowDialog();
        if (ok != true)
        {
            return;
        }

        parentLayerTypeViewModel?.Layers.Add(newLayerViewModel);

        _context.Layers.Add(newLayer);
        newLayerViewModel.Save();
    }

    /// <summary>
    /// The dialog edits the selected view model itself, whose Save then writes the values back to
    /// the entity.
    /// </summary>
    public void EditLayer(Window owner)
    {
        if (_currentLayer is null)
        {
            return;
        }

        if (_currentLayer is LayerTypeViewModel layerTypeViewModel)
        {
            var w = new LayerTypeWindow(layerTypeViewModel) { Owner = owner };
            var ok = w.ShowDialog();
            if (ok != true)
            {
                return;
            }

            layerTypeViewModel.Save();
        }
        else if (_currentLayer is CadLayerViewModel cadLayerViewModel)
        {
            var w = new CadLayerWindow(cadLayerViewModel);
            var ok = w.ShowDialog();
            if (ok == true)
            {
                cadLayerViewModel.Save();
            }
        }
    }

    public void DeleteLayer()
    {
        if (_currentLayer is null)
        {
            return;
        }

        // A CAD layer is deleted only when no features reference it. Its features are loaded with
        // Include so the Any check sees them.
        if (_currentLayer is CadLayerViewModel cadLayerViewModel)
        {
            var layer = _context?.Layers.OfType<CadLayer>().Include("Features")
                .FirstOrDefault(l => l.LayerGuid == cadLayerViewModel.LayerGuid);
            if (layer is null)
            {
                return;
            }

            if (layer.Features.Any())
            {
                return;
            }

            cadLayerViewModel.ParentLayerTypeViewModel?.Layers.Remove(_currentLayer);

            _context?.Layers.Remove(layer);
            _context?.SaveChanges();
            _currentLayer = null;
        }
        else if (_currentLayer is LayerTypeViewModel layerTypeViewModel)
        {
            // A layer type that still has child nodes in the tree is refused without a message; an
            // empty one asks for confirmation first.
            if (layerTypeViewModel.Layers.Any())
            {
                return;
            }

            var layer = _context?.Layers.FirstOrDefault(l => l.LayerGuid == layerTypeViewModel.LayerGuid);
            if (layer is null)
            {
                return;
            }

            var answer = MessageBox.Show("Are you sure you want to delete all layers?", "Delete", MessageBoxButton.YesNo,
                MessageBoxImage.Warning);
            if (answer != MessageBoxResult.Yes)
            {
                return;
            }

            // Top-level types live in Layers and nested ones in their parent's collection, so
            // removal must use the matching list.
            if (layerTypeViewModel.ParentLayerTypeViewModel is null)
            {
                Layers.Remove(layerTypeViewModel);
            }
            else
            {
                layerTypeViewModel.ParentLayerTypeViewModel.Layers.Remove(_currentLayer);
            }

            _context?.Layers.Remove(layer);
            _context?.SaveChanges();
            _currentLayer = null;
        }
    }

    public object? CurrentLayer
    {
        get => _currentLayer;
        set => SetProperty(ref _currentLayer, value);
    }
}
