/*
 * Supplies a pick list of feature types. Each entity in the context becomes a
 * SelectFeatureTypeViewModel row, the chosen row is held in CurrentFeatureType, and IsSelected
 * tells whether a row is chosen.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class SelectFeatureTypesViewModel : ObservableValidator
    {
        private ModelContext _context;
        private SelectFeatureTypeViewModel? _currentFeatureType;

        public List<SelectFeatureTypeViewModel>
            FeatureTypes
        { get; } = new();

        public SelectFeatureTypesViewModel()
        {
        }

        public SelectFeatureTypeViewModel? CurrentFeatureType
        {
            get { return _currentFeatureType; }
            set
            {
                SetProperty(ref _currentFeatureType, value);
                // IsSelected is computed from the field, so it needs its own notification whenever
                // the selection changes.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsSelected => (_currentFeatureType != null);

        public SelectFeatureTypesViewModel(ModelContext context)
        {
            // A null context leaves the list empty.
            if (context is null) { return; }

            _context = context;

            foreach (FeatureType item
                in context.FeatureTypes)
            {
                FeatureTypes.Add(new SelectFeatureTypeViewModel(item));
            }
        }
    }

    /// <summary>
    /// Read-only snapshot of one feature type's guid, name and description. A null input leaves all
    /// three unset.
    /// </summary>
    public class SelectFeatureTypeViewModel
    {
        public Guid FeatureTypeGuid { get; set; }

        public string? Name { get; set; }

        public string? Description { get; set; }

        public SelectFeatureTypeViewModel(FeatureType featureType)
        {
            if (featureType is null) { return; }

            FeatureTypeGuid = featureType.FeatureTypeGuid;
            Name = featureType.Name;
            Description = featureType.Description;
        }
    }
}
