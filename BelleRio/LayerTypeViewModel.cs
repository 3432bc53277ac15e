using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    /// <summary>
    /// Wraps a LayerType for editing. Name and Description stay in the view model until Save copies
    /// them back onto the entity.
    /// </summary>
    public class LayerTypeViewModel(
        ModelContext? context,
        LayerType? layerType,
        LayerTypeViewModel? parentLayerTypeViewModel)
        : ObservableValidator
    {
        private Guid _layerGuid = layerType is null ? Guid.Empty : layerType.LayerGuid;
        private string _name = layerType?.Name!;
        private string? _description = layerType?.Description;

        /// <summary>
        /// Underliggende lagtyper (LayerTypeViewModel) og CAD-lag (CadLayerViewModel)
        /// </summary>
        public ObservableCollection<object> Layers { get; } = new();

        /// <summary>
        /// Without a layer type, the parent link is dropped and stays null.
        /// </summary>
        public LayerTypeViewModel? ParentLayerTypeViewModel { get; set; } = layerType is null ? null : parentLayerTypeViewModel;

        /// <summary>
        /// Returns false and writes nothing when either the entity or the context is missing.
        /// Otherwise SaveChanges commits every pending change in the context, not only this layer.
        /// </summary>
        public bool Save()
        {
            if (layerType is null)
            {
                return false;
            }

            if (context is null)
            {
                return false;
            }

            layerType.Name = Name;
            layerType.Description = Description;
            context.SaveChanges();

            return true;
        }

        public Guid LayerGuid
        {
            get => _layerGuid;
            set => SetProperty(ref _layerGuid, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string? Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }
    }
}
