/*
 * Edits a feature type block: its name, its description and which attribute types it carries. The
 * constructor copies the block's name and description. It then builds one row per attribute type
 * in the model context, marking the types the block already has and taking the value of any
 * parameter attribute. The user edits these rows, and Save writes them back: it updates the
 * block's text, then adds, updates or removes attribute entities to match the rows. Everything is
 * committed in one SaveChanges call. The block and context come from the caller and are changed in
 * place.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Data.Entity;

namespace BelleRio
{
    public class FeatureTypeBlockViewModel : ObservableValidator
    {
        private const double TOLERANCE = 0.0001;

        /// <summary>
        /// The entity being edited; Save writes into it directly rather than into a copy.
        /// </summary>
        private ValvaVo.FeatureTypeBlock _featureTypeBlock;

        private string _name;
        private string _description;

        /// <summary>
        /// Supplies the attribute type catalogue and the attribute set; Save adds and removes
        /// attributes through it and commits through it.
        /// </summary>
        private ValvaVo.ModelContext _modelContext;

        /// <summary>
        /// Save reads Selected and InitValue back from these rows and matches each row to its type
        /// by Guid.
        /// </summary>
        public List<AttributeViewModel> AttributeTypes { get; set; } = new List<AttributeViewModel>();

        public FeatureTypeBlockViewModel(ValvaVo.FeatureTypeBlock featureTypeBlock, ValvaVo.ModelContext modelContext)
        {
            _featureTypeBlock = featureTypeBlock;
            _modelContext = modelContext;

            Name = _featureTypeBlock.Name;
            Description = _featureTypeBlock.Description;

            AttributeTypes = new List<AttributeViewModel>();
            // Every type in the context gets a row, whether or not the block uses it, so unused
            // types can be switched on.
            foreach (var attributeType in _modelContext.AttributeTypes)
            {
                var attributeTypeViewModel = new AttributeViewModel { Name = attributeType.Name, Guid = attributeType.AttributeTypeGuid };

                // Only the first attribute of this type counts; the row starts Selected when the
                // block already has one.
                var featureTypeAttribute = _featureTypeBlock.Attributes.FirstOrDefault(a => a.AttributeType.AttributeTypeGuid == attributeType.AttributeTypeGuid);
                if (featureTypeAttribute != null)
                {
                    attributeTypeViewModel.Selected = true;

                    // Only parameter attributes carry a numeric value; for other kinds InitValue
                    // stays at its default of 0.
                    if (featureTypeAttribute is FeatureTypeAttributeParam fap)
                    {
                        attributeTypeViewModel.InitValue = fap.Value;
                    }
                }

                AttributeTypes.Add(attributeTypeViewModel);
            }
        }

        /// <summary>
        /// Applies the rows to the entities and commits them. Example: a checked row for a
        /// parameter type with InitValue 3 and no attribute yet gets a new
        /// FeatureTypeAttributeParam with value 3. An unchecked row whose attribute exists has that
        /// attribute removed from the block and the context.
        /// </summary>
        public void Save()
        {
            // Name is trimmed; Description falls back to an empty string when null or empty, so it
            // is never stored as null.
            _featureTypeBlock.Name = Name.Trim();
            _featureTypeBlock.Description = string.IsNullOrEmpty(Description) ? string.Empty : Description.Trim();

            foreach (var attributeViewModel in AttributeTypes)
            {
                // A row whose Guid matches no type in the context is ignored.
                var at = _modelContext.AttributeTypes.FirstOrDefault(at => at.AttributeTypeGuid == attributeViewModel.Guid);
                if (at != null)
                {
                    // Existing attribute of this type on the block, or null; it decides between
                    // add, update and remove below.
                    var fba = _featureTypeBlock.Attributes.FirstOrDefault(a => a.AttributeTypeGuid == attributeViewModel.Guid);

                    if (attributeViewModel.Selected)
                    {
                        // Parameter types are created with the row's value, or have their value
                        // overwritten. String types are only created, with a fixed placeholder
                        // value, and an existing string attribute is left as is. Any other type is
                        // ignored.
                        if (at is AttributeTypeParam atp)
                        {
                            if (fba == null)
                            {
                                fba = new FeatureTypeAttributeParam()
                                {
                                    AttributeGuid = Guid.NewGuid(),
                                    AttributeType = at,
                                    FeatureType = _featureTypeBlock,
                                    Value = attributeViewModel.InitValue
                                };
                                // The new attribute is linked to the block through FeatureType and
                                // added to the context, so the later SaveChanges inserts it.
                                _modelContext.Attributes.Add(fba);
                            }
                            else
                            {
                                if (fba is FeatureTypeAttributeParam fap)
                                {
                                    fap.Value = attributeViewModel.InitValue;
                                }
                            }
                        }
                        else if (at is AttributeTypeString ats)
                        {
                            if (fba == null)
                            {
                                fba = new FeatureTypeAttributeString()
                                {
                                    AttributeGuid = Guid.NewGuid(),
                                    AttributeType = at,
                                    FeatureType = _featureTypeBlock,
                                    Value = "StringValue?"
                                };
                                _modelContext.Attributes.Add(fba);
                            }
                        }
                    }
                    else
                    {
                        if (fba != null)
                        {
                            // Removed from both the block's collection and the context, so
                            // SaveChanges deletes it rather than only detaching it from the block.
                            _featureTypeBlock.Attributes.Remove(fba);
                            _modelContext.Attributes.Remove(fba);
                        }
                    }
                }
            }

            // A single commit at the end makes all the row changes land together.
            _modelContext.SaveChanges();
        }



        [Required]
        public string Name
        {
            get { return _name; }
            set
            {
                // Passing true validates against Required on every set, so an empty name raises an
                // error the view can show.
                SetProperty(ref _name, value, true);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                // Description is not validated; null is allowed here and is handled in Save.
                SetProperty(ref _description, value);
            }
        }

        public Guid AttributeTypeHeightGuid { get; set; }
        public Guid AttributeTypeWidthGuid { get; set; }
        public Guid AttributeTypeLengthGuid { get; set; }

        /// <summary>
        /// One row per attribute type: Selected and InitValue notify the view on change, while Name
        /// and Guid are set once when the row is built.
        /// </summary>
        public class AttributeViewModel : ObservableValidator
        {
            private double _initValue;
            private bool _selected;

            public bool Selected { get => _selected; set => SetProperty(ref _selected, value); }
            public string Name { get; set; }
            public double InitValue { get => _initValue; set => SetProperty(ref _initValue, value); }
            public Guid Guid { get; set; }
        }
    }
}
