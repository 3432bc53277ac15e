/*
 * Lists features for a window and drives their create, edit, delete and insert actions. The
 * constructor that takes a context loads every feature as a FeatureViewModel row, sorted by layer
 * name and then by feature name. CurrentFeature marks the selected row, and IsSelected follows it.
 * New and Edit open a dialog chosen by the feature's runtime class (parametric or block), call
 * that dialog view model's Save on OK, and update the list. Delete removes the feature's
 * attributes and the feature from the context before dropping the row, while Insert and InsertLine
 * only raise events carrying the selected row.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio;

public class FeaturesViewModel : ObservableValidator
{
    /// <summary>
    /// Rows shown in the list; adding or removing here updates the bound view.
    /// </summary>
    public ObservableCollection<FeatureViewModel> Features { get; set; } = new();

    private readonly ModelContext? _modelContext;
    private FeatureViewModel? _currentFeature;
    /// <summary>
    /// Leaves the context null and the list empty, so no loading happens.
    /// </summary>
    public FeaturesViewModel()
    {
            
    }

    public FeatureViewModel? CurrentFeature
    {
        get => _currentFeature;
        set
        {
            SetProperty(ref _currentFeature, value);
            // IsSelected is computed from CurrentFeature, so its change must be raised here for
            // bindings to refresh.
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    public FeaturesViewModel(ModelContext? modelContext)
    {
        _modelContext = modelContext;
        if (_modelContext is null)
        {
            return;
        }

        // Features are sorted by layer name first, so every feature on layer "M" comes before any
        // on layer "Z", whatever their own names.
        foreach (var feature in _modelContext.Features
                     .OrderBy(f => f.Layer.Name)
                     .ThenBy(f => f.Name))
        {
            var featureViewModel = new FeatureViewModel(feature);
            Features.Add(featureViewModel);
        }
    }

    public void Delete()
    {
        if (CurrentFeature is null)
        {
            return;
        }

        // The row holds only the guid, so the entity is looked up again by FeatureGuid. A row with
        // no matching entity stays in the list.
        var feature = _modelContext?.Features.FirstOrDefault(f => f.FeatureGuid == CurrentFeature.FeatureGuid);
        if (feature is null)
        {
            return;
        }

        // FeatureAttribute rows linked to this feature are queued for removal with the feature, so
        // both go in the same SaveChanges.
        var attributes = _modelContext?.Attributes.OfType<FeatureAttribute>()
            .Where(a => a.FeatureGuid == feature.FeatureGuid)
            .ToList();
        _modelContext?.Attributes.RemoveRange(attributes);

        _modelContext?.Features.Remove(feature);
        _modelContext?.SaveChanges();
        // The row is removed only after the commit. Setting CurrentFeature to null also raises the
        // IsSelected change.
        Features.Remove(CurrentFeature);
        CurrentFeature = null;
    }

    public void New(Window owner)
    {
        // The user first picks a feature type; cancelling this dialog ends New with nothing
        // created.
        var selectViewModel = new SelectFeatureTypesViewModel(_modelContext);
        var selectWindow = new SelectFeatureTypeWindow(selectViewModel){ Owner = owner };
        var ok = selectWindow.ShowDialog();

        if (ok != true)
        {
            return;
        }

        // The chosen type is read again from the context by guid. Its runtime class picks the
        // parametric or the block path, and any other type creates nothing.
        var featureType = _modelContext?.FeatureTypes.FirstOrDefault(ft => ft.FeatureTypeGuid == selectViewModel.CurrentFeatureType.FeatureTypeGuid);
        if (featureType is FeatureTypeParametric featureTypeParametric)
        {
            // The entity is created by the set but added only after the dialog returns OK, so a
            // cancelled dialog leaves the context untouched.
            FeatureParametric featureParametric = _modelContext!.Features.Create<FeatureParametric>();
            featureParametric.FeatureGuid = Guid.NewGuid();
            featureParametric.FeatureType = featureTypeParametric;
            var featureParamViewModel = new FeatureParamViewModel(featureParametric, _modelContext);
            var featureWindow = new FeatureParamWindow(featureParamViewModel) { Owner = owner };
            ok = featureWindow.ShowDialog();
            if (ok != true)
            {
                return;
            }

            _modelContext.Features.Add(featureParametric);
            // The entity joins the set before the dialog view model's Save runs, and the list row
            // is built from the entity afterwards.
            featureParamViewModel.Save();
            Features.Add(new FeatureViewModel(featureParametric));
        }
        else if (featureType is FeatureTypeBlock featureTypeBlock)
        {
            FeatureBlock featureBlock = _modelContext!.Features.Create<FeatureBlock>();
            featureBlock.FeatureGuid = Guid.NewGuid();
            featureBlock.FeatureType = featureTypeBlock;
            var featureBlockViewModel = new FeatureBlockViewModel(featureBlock, _modelContext);
            var featureWindow = new FeatureBlockWindow(featureBlockViewModel) { Owner = owner };
            ok = featureWindow.ShowDialog();
            if (ok != true)
            {
                return;
            }

            _modelContext.Features.Add(featureBlock);
            featureBlockViewModel.Save();
            Features.Add(new FeatureViewModel(featureBlock));
        }
    }

    public void Edit(Window owner)
    {
        if (CurrentFeature is null)
        {
            return;
        }

        var feature =
            _modelContext!.Features.FirstOrDefault(f => f.FeatureGuid == CurrentFeature.FeatureGuid);
        if (feature is null)
        {
            return;
        }

        // Edit reuses the New dialogs. On OK, name and layer are copied into the selected row so
        // the list shows the change without reloading.
        if (feature is FeatureParametric featureParametric)
        {
            var vm = new FeatureParamViewModel(featureParametric, _modelContext);
            var w = new FeatureParamWindow(vm){Owner = owner};
            var ok = w.ShowDialog();
            if (ok != true)
            {
                return;
            }
            
            vm.Save();
            // Parametric rows take the name from the dialog view model, while block rows take it
            // from the entity after Save.
            CurrentFeature.Name = vm.Name;
            CurrentFeature.Layer = featureParametric.Layer.Name;
        }
        else if (feature is FeatureBlock featureBlock)
        {
            var vm = new FeatureBlockViewModel(featureBlock, _modelContext);
            var w = new FeatureBlockWindow(vm){Owner = owner};
            var ok = w.ShowDialog();
            if (ok == true)
            {
                vm.Save();
                CurrentFeature.Name = featureBlock.Name;
                CurrentFeature.Layer = featureBlock.Layer.Name;
            }
        }
    }

    public event EventHandler<FeatureEventArgs>? InsertVm;
    public void Insert()
    {
        if (CurrentFeature is null)
        {
            return;
        }

        var e = new FeatureEventArgs { FeatureViewModel = CurrentFeature };
        // The event passes a null sender, so handlers get the selected row from the args.
        InsertVm?.Invoke(null, e);
    }

    public event EventHandler<FeatureEventArgs>? InsertLineVm;
    public void InsertLine()
    {
        if (CurrentFeature is null)
        {
            return;
        }

        var e = new FeatureEventArgs { FeatureViewModel = CurrentFeature };
        InsertLineVm?.Invoke(null, e);
    }

    public bool IsSelected => CurrentFeature is not null;

    public class FeatureEventArgs : EventArgs
    {
        public FeatureViewModel? FeatureViewModel { get; set; }
    }

    public class FeatureViewModel : ObservableValidator
    {
        public Guid FeatureGuid { get; set; }

        /// <summary>
        /// The row copies guid, name and layer name once; later entity changes reach it only
        /// through Edit's copy-back. Type prefixes the feature type's name with a kind label chosen
        /// by runtime class.
        /// </summary>
        public FeatureViewModel(ValvaVo.Feature feature)
        {
            // A null feature gives a row with an empty guid and a null name, layer and type.
            if (feature is null)
            {
                return;
            }

            FeatureGuid = feature.FeatureGuid;
            Name = feature.Name;
            Layer = feature.Layer.Name;

            if (feature is FeatureParametric)
            {
                Type = "Parametrisk: " + feature.FeatureType.Name;
            }
            else if (feature is FeatureBlock)
            {
                Type = "Blokk: " + feature.FeatureType.Name;
            }
            else
            {
                Type = "(ukjent): " + feature.FeatureType.Name;
            }
        }

        public string Type { get; set; }

        private string? _name;
        public string? Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private string? _layer;
        public string? Layer
        {
            get => _layer;
            set => SetProperty(ref _layer, value);
        }

        public string? Attribute { get; set; }
    }
}
