/*
 * Copies a FeatureType's guid, name and description into a list row. Name and Description raise
 * change notifications, so values written back after an edit dialog show up in bound views.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class FeatureTypeViewModel : ObservableValidator
    {
        private string _name;
        private string _description;

        public Guid FeatureTypeGuid { get; set; }

        public FeatureTypeViewModel(FeatureType featureType)
        {
            // A null input leaves every property at its default.
            if (featureType is null) { return; }

            FeatureTypeGuid = featureType.FeatureTypeGuid;
            Name = featureType.Name;
            Description = featureType.Description;
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }
    }
}
