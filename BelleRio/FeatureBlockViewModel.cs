/*
 * Edits one FeatureBlock through a validating view model. The constructor copies the block's
 * fields and builds a name-sorted list of CAD layers, selecting the one whose guid matches the
 * block. It also creates one row for each parameter or string attribute of the block's feature
 * type, filled from the block's stored attribute with the same type guid. Save writes the fields
 * back, updates or adds attributes matched by type guid, then calls SaveChanges on the context.
 * Name, BlockName and Layer validate on every set, and ErrorsChanged refreshes the bound Errors
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.IO;
using System.Windows.Media.Imaging;
using ValvaVo;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;


namespace BelleRio
{
    public class FeatureBlockViewModel : ObservableValidator
    {
        /// <summary>
        /// Folder under the application base directory where the files named by ImagePlan and
        /// Image3D are looked up.
        /// </summary>
        private const string IMAGE_PATH = "Image";
        /// <summary>
        /// The edited entity; nothing is written to it until Save.
        /// </summary>
        private readonly FeatureBlock _featureBlock;
        /// <summary>
        /// Source of layers and attribute types, and the object whose SaveChanges persists the
        /// edits.
        /// </summary>
        private readonly ModelContext _modelContext;

        private string _name;
        [Required(ErrorMessage = "Navn må fylles ut")]
        [MinLength(1, ErrorMessage = "Minimum et tegn")]
        [MaxLength(100, ErrorMessage = "Maks 100 tegn")]
        public string Name
        {
            get => _name;
            // Passing true validates the new value against the attributes above on every set, so
            // errors update as the user types.
            set => SetProperty(ref _name, value, true);
        }

        /// <summary>
        /// Plain auto-properties like this one are neither validated nor change-notifying.
        /// </summary>
        public string Description { get; set; }

        private string _blockName;
        [Required(ErrorMessage = "Blokk må fylles ut")]
        [MinLength(1, ErrorMessage = "Minimum et tegn")]
        [MaxLength(100, ErrorMessage = "Maks 100 tegn")]
        public string BlockName
        {
            get => _blockName;
            set => SetProperty(ref _blockName, value, true);
        }

        public bool Rotate { get; set; }

        public Guid FeatureGuid { get; set; }

        public string FeatureTypeName { get; set; }

        public string ImagePlan { get; set; }
        public string Image3D { get; set; }

        /// <summary>
        /// Snapshot of a layer for the selection list; Save uses only LayerGuid.
        /// </summary>
        public class LayerViewModel
        {
            public LayerViewModel(Layer layer)
            {
                LayerGuid = layer.LayerGuid;
                Name = layer.Name;
                Description = layer.Description;
            }

            public Guid LayerGuid { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        private LayerViewModel _layer;
        /// <summary>
        /// Stays null when no CAD layer matches the block's LayerGuid, which Required then reports
        /// as an error.
        /// </summary>
        [Required(ErrorMessage = "Please set Layer!")]
        public LayerViewModel Layer
        {
            get => _layer;
            set => SetProperty(ref _layer, value, true);
        }

        /// <summary>
        /// Filled once in the constructor, ordered by layer name.
        /// </summary>
        public List<LayerViewModel> Layers { get; } = new List<LayerViewModel>();


        /// <summary>
        /// Base for attribute rows: InitValue carries the feature type's value as text, while each
        /// subclass's Value holds the block's own value.
        /// </summary>
        public abstract class AttributeViewModel : ObservableValidator
        {
            public Guid AttributeGuid { get; set; }
            public Guid AttributeTypeGuid { get; set; }

            public string AttributeTypeName { get; set; }

            private string _initValue;
            public string InitValue
            {
                get => _initValue;
                set => SetProperty(ref _initValue, value);
            }
        }

        public class AttributeParamViewModel : AttributeViewModel
        {
            /// <summary>
            /// Stays 0 when the block has no attribute of this type.
            /// </summary>
            public double Value { get; set; }
        }

        public class AttributeStringViewModel : AttributeViewModel
        {
            public string Value { get; set; }
        }

        /// <summary>
        /// One row per parameter or string attribute of the feature type, in the type's order.
        /// </summary>
        public List<AttributeViewModel> Attributes { get; } = new List<AttributeViewModel>();


        /// <summary>
        /// Returns null for an empty name or a missing file, so the bound image is simply blank;
        /// for example "plan.png" resolves to BaseDirectory\Image\plan.png.
        /// </summary>
        private static BitmapSource GetBitmapImage(string image)
        {
            if (string.IsNullOrEmpty(image))
                return null;

            var fiImageFullPath = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, IMAGE_PATH, image));
            if (!fiImageFullPath.Exists)
                return null;

            return new BitmapImage(new Uri(fiImageFullPath.FullName, UriKind.Absolute));
        }

        /// <summary>
        /// Recomputed on each read; no change notification is raised when ImagePlan changes.
        /// </summary>
        public BitmapSource ImagePlanBitmap => GetBitmapImage(ImagePlan);
        public BitmapSource Image3DBitmap => GetBitmapImage(Image3D);

        public FeatureBlockViewModel(FeatureBlock featureBlock, ModelContext modelContext)
            : base()
        {
            _featureBlock = featureBlock;
            _modelContext = modelContext;

            // With a null context or block, the constructor stops here, leaving the lists empty,
            // the properties unset and no ErrorsChanged handler attached.
            if (_modelContext == null)
                return;

            if (_featureBlock == null)
                return;

            // Subscribed before the assignments below, so the validation their setters run already
            // refreshes Errors.
            this.ErrorsChanged += FeatureBlockViewModel_ErrorsChanged;

            Name = _featureBlock.Name;
            Description = _featureBlock.Description;
            BlockName = _featureBlock.BlockName;
            Rotate = _featureBlock.Rotate;

            FeatureGuid = _featureBlock.FeatureGuid;
            FeatureTypeName = _featureBlock.FeatureType.Name;

            ImagePlan = _featureBlock.ImagePlan;
            Image3D = _featureBlock.Image3D;

            // Only CadLayer instances from the context are offered.
            foreach (var layer in _modelContext.Layers.OfType<CadLayer>().OrderBy(l => l.Name))
            {
                var layerVm = new LayerViewModel(layer);
                Layers.Add(layerVm);

                if (_featureBlock.LayerGuid == layerVm.LayerGuid)
                    Layer = layerVm;
            }

            foreach (var featureTypeAttribute in _featureBlock.FeatureType.Attributes)
            {
                // A null attribute collection on the block yields null here, leaving the row's
                // Value at its default.
                var featureAttribute = _featureBlock.Attributes?.FirstOrDefault(a => a.AttributeTypeGuid == featureTypeAttribute.AttributeTypeGuid);

                // Feature type attributes that are neither parameter nor string get no row, so
                // Save never touches them.
                if (featureTypeAttribute is FeatureTypeAttributeParam)
                {
                    var attrVm = new AttributeParamViewModel()
                    {
                        AttributeTypeGuid = featureTypeAttribute.AttributeTypeGuid,
                        InitValue = featureTypeAttribute.ValueAsString,
                        AttributeTypeName = featureTypeAttribute.AttributeType.Name,
                    };

                    // The type check also covers a stored attribute of another kind, which
                    // likewise leaves Value at its default.
                    if (featureAttribute is ValvaVo.FeatureAttributeParam featureAttributeParam)
                        attrVm.Value = featureAttributeParam.Value;

                    Attributes.Add(attrVm);
                }
                else if (featureTypeAttribute is FeatureTypeAttributeString)
                {
                    var attrVm = new AttributeStringViewModel()
                    {
                        AttributeTypeGuid = featureTypeAttribute.AttributeTypeGuid,
                        InitValue = featureTypeAttribute.ValueAsString,
                        AttributeTypeName = featureTypeAttribute.AttributeType.Name,
                    };

                    if (featureAttribute is ValvaVo.FeatureAttributeString featureAttributeString)
                        attrVm.Value = featureAttributeString.Value;

                    Attributes.Add(attrVm);
                }
            }
        }

        /// <summary>
        /// Expects the constructor to have run with a non-null block and context, and validation to
        /// have passed so Layer is set.
        /// </summary>
        public void Save()
        {
            _featureBlock.Name = this.Name;
            _featureBlock.BlockName = this.BlockName;
            _featureBlock.Description = this.Description;
            _featureBlock.Rotate = this.Rotate;

            _featureBlock.LayerGuid = this.Layer.LayerGuid;

            _featureBlock.ImagePlan = this.ImagePlan;
            _featureBlock.Image3D = this.Image3D;

            foreach (var attributeVm in Attributes)
            {
                // Rows whose attribute type is not found in the context are skipped and not saved.
                var attributeType = _modelContext.AttributeTypes.FirstOrDefault(at => at.AttributeTypeGuid == attributeVm.AttributeTypeGuid);
                if (attributeType == null)
                    continue;

                // Only the first stored attribute with this type guid is updated.
                var attribute = _featureBlock.Attributes.FirstOrDefault(a => a.AttributeTypeGuid == attributeVm.AttributeTypeGuid);

                // The row kind must match the attribute type kind; a mismatch changes nothing for
                // that row.
                if (attributeType is ValvaVo.AttributeTypeParam attributeTypeParam)
                {
                    if (attributeVm is AttributeParamViewModel attributeParamVm)
                    {

                        if (attribute == null)
                        {
                            // A missing attribute is created with a fresh guid and linked to the
                            // block both through Feature and by adding it to the collection.
                            attribute = new FeatureAttributeParam()
                            {
                                AttributeGuid = Guid.NewGuid(),
                                AttributeType = attributeTypeParam,
                                Feature = _featureBlock,
                                Value = attributeParamVm.Value
                            };

                            _featureBlock.Attributes.Add(attribute);
                        }
                        else if (attribute is FeatureAttributeParam featureAttributeParam)
                        {
                            featureAttributeParam.Value = attributeParamVm.Value;
                        }
                    }
                }
                else if (attributeType is AttributeTypeString attributeTypeString)
                {
                    if (attributeVm is AttributeStringViewModel attributeStringVm)
                    {
                        if (attribute == null)
                        {
                            attribute = new FeatureAttributeString()
                            {
                                AttributeGuid = Guid.NewGuid(),
                                AttributeType = attributeTypeString,
                                Feature = _featureBlock,
                                Value = attributeStringVm.Value
                            };

                            _featureBlock.Attributes.Add(attribute);
                        }
                        else if (attribute is FeatureAttributeString featureAttributeString)
                        {
                            featureAttributeString.Value = attributeStringVm.Value;
                        }
                    }
                }
            }

            // Changes persist only here, after every field and attribute has been applied.
            _modelContext.SaveChanges();
        }

        public string Errors
        {
            get
            {
                // Joins every current validation message with newlines, or returns an empty string
                // when there are no errors.
                return HasErrors
                    ? string.Join(Environment.NewLine, GetErrors().Cast<ValidationResult>().Select(e => e.ErrorMessage))
                    : string.Empty;
            }
        }

        private void FeatureBlockViewModel_ErrorsChanged(object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
        {
            // Errors is computed, so its binding is told to re-read it whenever any property's
            // error set changes.
            OnPropertyChanged(nameof(Errors));
        }

        public void ValidateAllFields()
        {
            // Validates every annotated property, including ones never assigned (such as a Layer
            // left null), which setter validation alone would miss.
            ValidateAllProperties();
        }

        public string UniqueName
        {
            get
            {
                // Parameter values use invariant culture and are joined with "+", so 1.5 and 2
                // become "1.5+2"; the guid is formatted as 32 digits without hyphens.
                var paramString = string.Join("+", Attributes.OfType<AttributeParamViewModel>().Select(v => v.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                return $"TORTAZO_{Name}_{paramString}_{FeatureGuid:N}";
            }
        }
    }
}
