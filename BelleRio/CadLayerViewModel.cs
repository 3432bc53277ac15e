/*
 * Wraps one CAD layer entity for editing. The primary constructor copies the entity's guid, name,
 * description and color into observable fields, and bindings change those fields. Save copies
 * name, description and color back onto the entity and commits through the context given at
 * construction. Until Save runs, edits stay on the view model and the entity is unchanged.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class CadLayerViewModel(
        ModelContext? context,
        CadLayer? cadLayer,
        LayerTypeViewModel? parentLayerTypeViewModel)
        : ObservableValidator
    {
        /// <summary>
        /// With no entity, the guid becomes Guid.Empty and the color 0, and the null-forgiving name
        /// is actually null.
        /// </summary>
        private Guid _layerGuid = cadLayer is null ? Guid.Empty : cadLayer.LayerGuid;
        private string _name = cadLayer?.Name!;
        private string? _description = cadLayer?.Description;
        private int _color = cadLayer?.Color ?? 0;

        /// <summary>
        /// The parent is kept only when an entity was passed; with a null layer it is dropped even
        /// if a parent was given.
        /// </summary>
        public LayerTypeViewModel? ParentLayerTypeViewModel { get; set; } = cadLayer is null ? null : parentLayerTypeViewModel;

        public Guid? ParentLayerGuid { get; set; } = cadLayer?.ParentLayerGuid;

        public bool Save()
        {
            // Save returns false and writes nothing when either the entity or the context is
            // missing. It copies only Name, Description and Color, not LayerGuid or
            // ParentLayerGuid.
            if (cadLayer is null)
            {
                return false;
            }

            if (context is null)
            {
                return false;
            }

            cadLayer.Name = Name;
            cadLayer.Description = Description;
            cadLayer.Color = Color;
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

        public int Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }
    }
}
