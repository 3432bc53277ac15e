/*
 * Edits one parametric feature for a dialog. The constructor copies the feature's name, images,
 * insertion points, layer choice, surfaces and attribute values from the entity and the model
 * context into bindable properties. Save writes them back and calls SaveChanges on the context.
 * Attribute rows are built from the feature type's attribute list and filled with the feature's
 * stored values where a matching attribute exists; Save later creates or updates the matching
 * feature attributes. Validation rules on Name and Layer feed the Errors text through the
 * ErrorsChanged event, and UniqueName derives an identifier from the current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio;

public class FeatureParamViewModel : ObservableValidator
{
    /// <summary>
    /// The entity passed to the constructor; Save assigns into this same object before calling
    /// SaveChanges on _modelContext.
    /// </summary>
    private readonly FeatureParametric _featureParametric;
    private readonly ModelContext _modelContext;

    private string _name;
    [Required(ErrorMessage = "Navn må fylles ut")]
    [MinLength(1,ErrorMessage = "Minimum et tegn")]
    [MaxLength(100,ErrorMessage = "Maks 100 tegn")]
    public string Name
    {
        get => _name;
        // Passing true validates on every assignment, so the Required and length rules run at once
        // and the ErrorsChanged handler refreshes Errors.
        set => SetProperty(ref _name, value, true);
    }
    public Guid FeatureGuid { get; set; }
    public String FeatureTypeName { get; set; }
    public String ImagePlan { get; set; }
    public String Image3D { get; set; }

    private LayerViewModel _layer;
    [Required(ErrorMessage = "Please set Layer!")]
    public LayerViewModel Layer
    {
        get => _layer;
        set
        {
            SetProperty(ref _layer, value, true);
            // LayerDescription is computed from Layer, so bindings to it are told to re-read it
            // whenever the layer changes.
            OnPropertyChanged(nameof(LayerDescription));
        } 
    }
    public String LayerDescription => Layer?.Description;
    /// <summary>
    /// Filled once by the constructor with every CadLayer in the model context, sorted by name; the
    /// selected Layer is one of these instances.
    /// </summary>
    public List<LayerViewModel> Layers { get; } = new List<LayerViewModel>();
    public List<AttributeViewModel> Attributes { get; } = new List<AttributeViewModel>();
    public List<Surface> Surfaces { get; } = new List<Surface>();
    public List<Surface> ArraySurfaces { get; } = new List<Surface>();

    public FeatureTypeParametric.InsertionPointXEnum InsertionPointX { get; set; }
    /// <summary>
    /// Each entry pairs an insertion-point value with the label a selector shows, while
    /// InsertionPointX holds the chosen value itself.
    /// </summary>
    public List<InsertionPointXEnumVm> InsertionPointXEnums { get; set; } = new List<InsertionPointXEnumVm>()
    {
        new InsertionPointXEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointXEnum.Left,
            Description = "Venstre"
        },
        new InsertionPointXEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointXEnum.Center,
            Description = "Senter"
        },
        new InsertionPointXEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointXEnum.Right,
            Description = "Høyre"
        },
    };

    public FeatureTypeParametric.InsertionPointYEnum InsertionPointY { get; set; }
    public List<InsertionPointYEnumVm> InsertionPointYEnums { get; set; } = new List<InsertionPointYEnumVm>()
    {
        new InsertionPointYEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointYEnum.Front,
            Description = "Front"
        },
        new InsertionPointYEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointYEnum.Center,
            Description = "Senter"
        },
        new InsertionPointYEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointYEnum.Back,
            Description = "Bak"
        },
    };

    public FeatureTypeParametric.InsertionPointZEnum InsertionPointZ { get; set; }
    public List<InsertionPointZEnumVm> InsertionPointZEnums { get; set; } = new List<InsertionPointZEnumVm>()
    {
        new InsertionPointZEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointZEnum.Bottom,
            Description = "Bunn"
        },
        new InsertionPointZEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointZEnum.Center,
            Description = "Senter"
        },
        new InsertionPointZEnumVm()
        {
            Value = FeatureTypeParametric.InsertionPointZEnum.Top,
            Description = "Topp"
        },
    };

    public FeatureParamViewModel(FeatureParametric featureParametric, ModelContext modelContext)
    {
        //Events handlers init
        this.ErrorsChanged += FeatureParamViewModel_ErrorsChanged;

        _featureParametric = featureParametric;
        _modelContext = modelContext;
        // Each of the three guards below returns before any property is filled, leaving empty
        // lists, null Name and Layer, and default insertion points.
        if (_modelContext == null)
            return;
        if (_featureParametric == null)
            return;

        if (_featureParametric.FeatureType is not FeatureTypeParametric featureTypeParametric)
        {
            return;
        }

        // This assignment runs validation, and the handler hooked above turns any resulting error
        // change into a refresh of Errors.
        Name = _featureParametric.Name;
        FeatureGuid = _featureParametric.FeatureGuid;
        FeatureTypeName = _featureParametric.FeatureType.Name;
        ImagePlan = _featureParametric.ImagePlan;
        Image3D = _featureParametric.Image3D;
        
        InsertionPointX = _featureParametric.InsertionPointX;
        InsertionPointY = _featureParametric.InsertionPointY;
        InsertionPointZ = _featureParametric.InsertionPointZ;
        
        // If no layer's guid matches the feature's LayerGuid, Layer stays null and its Required
        // rule reports an error once validation runs.
        foreach (var layer in _modelContext.Layers.OfType<CadLayer>().OrderBy(l => l.Name))
        {
            var layerVm = new LayerViewModel(layer);
            Layers.Add(layerVm);
            if (layer.LayerGuid == _featureParametric.LayerGuid)
            {
                Layer = layerVm;
            }
        }

        foreach (var surface in featureParametric.GetSurfaces())
        {
            Surfaces.Add(surface);
        }

        foreach (var surface in featureParametric.GetArraySurfaces())
        {
            ArraySurfaces.Add(surface);
        }

        // Rows follow the order of the feature type's attributes, not the feature's own. A type
        // attribute with no stored value still gets a row, with default Value (0 for numbers, null
        // for text) and InitValue taken from the type. Attribute kinds other than param and string
        // get no row.
        foreach (var featureTypeAttribute in _featureParametric.FeatureType.Attributes)
        {
            // Matched by attribute type guid; the null-conditional covers a feature whose
            // Attributes collection is null.
            var featureAttribute = _featureParametric.Attributes?.FirstOrDefault( a => a.AttributeTypeGuid == featureTypeAttribute.AttributeTypeGuid );
            if (featureTypeAttribute is FeatureTypeAttributeParam featureTypeAttributeParam)
            {
                var param = new AttributeParamViewModel()
                {
                    AttributeTypeGuid = featureTypeAttributeParam.AttributeTypeGuid,
                    InitValue =  featureTypeAttributeParam.ValueAsString,
                    AttributeTypeName = featureTypeAttributeParam.AttributeType.Name,
                    ShortName = featureTypeAttributeParam.AttributeType.ShortName,
                };
                if (featureAttribute is FeatureAttributeParam featureAttributeParam)
                {
                    param.Value = featureAttributeParam.Value;
                }
                Attributes.Add(param);

                // X, Y and Z each point at the row whose type guid matches the feature type's
                // designated attribute for that axis; with no match the property stays null.
                if (featureTypeParametric.FeatureTypeAttributeX?.AttributeTypeGuid == param.AttributeTypeGuid)
                {
                    AttributeParamX = param;
                }
                if (featureTypeParametric.FeatureTypeAttributeY?.AttributeTypeGuid == param.AttributeTypeGuid)
                {
                    AttributeParamY = param;
                }
                if (featureTypeParametric.FeatureTypeAttributeZ?.AttributeTypeGuid == param.AttributeTypeGuid)
                {
                    AttributeParamZ = param;
                }

            }
            else if  ( featureTypeAttribute is FeatureTypeAttributeString featureTypeAttributeString )
            {
                var attributeVm = new AttributeStringViewModel()
                {
                    AttributeTypeGuid = featureTypeAttributeString.AttributeTypeGuid,
                    InitValue =  featureTypeAttributeString.ValueAsString,
                    AttributeTypeName = featureTypeAttributeString.AttributeType.Name,
                    ShortName = featureTypeAttributeString.AttributeType.ShortName,
                };
                if (featureAttribute is FeatureAttributeString featureAttributeString)
                {
                    attributeVm.Value = featureAttributeString.Value;
                }
                Attributes.Add(attributeVm);
            }
        }
    }

    /// <summary>
    /// These are the same instances held in Attributes, so an edit through them changes the row
    /// that Save and UniqueName read.
    /// </summary>
    public AttributeParamViewModel AttributeParamX { get; set; }
    public AttributeParamViewModel AttributeParamY { get; set; }
    public AttributeParamViewModel AttributeParamZ { get; set; }
    
    /// <summary>
    /// Requires Layer to be set, since its LayerGuid is read directly; the dialog's OK path checks
    /// the Required rule first.
    /// </summary>
    public void Save()
    {
        _featureParametric.Name = Name;
        _featureParametric.LayerGuid = Layer.LayerGuid;
        _featureParametric.ImagePlan = ImagePlan;
        _featureParametric.Image3D = Image3D;
        _featureParametric.InsertionPointX = InsertionPointX;
        _featureParametric.InsertionPointY = InsertionPointY;
        _featureParametric.InsertionPointZ = InsertionPointZ;
        
        foreach (var attributeVm in Attributes)
        {
            // The attribute type is resolved from the model context, not from the row, so the
            // row's kind must agree with that type for anything to be written.
            var attributeType = _modelContext.AttributeTypes.FirstOrDefault(at => at.AttributeTypeGuid == attributeVm.AttributeTypeGuid);
            if (attributeType == null)
                return;
            var attribute = _featureParametric.Attributes.FirstOrDefault(a => a.AttributeTypeGuid == attributeVm.AttributeTypeGuid);
            
            if (attributeType is AttributeTypeParam attributeTypeParam)
            {
                //Param
                if (attributeVm is AttributeParamViewModel paramVm)
                {
                    // A missing attribute is created with a new guid, linked to the feature and
                    // added to its collection. An existing one is updated in place, and an
                    // existing attribute of a different kind is left unchanged.
                    if ( attribute == null)
                    {
                        attribute = new FeatureAttributeParam()
                        {
                            AttributeGuid = Guid.NewGuid(),
                            AttributeType =  attributeTypeParam,
                            Feature = _featureParametric,
                            Value = paramVm.Value,
                        };
                        _featureParametric.Attributes.Add(attribute);
                    }
                    else if (attribute is FeatureAttributeParam featureAttributeParam)
                    {
                        featureAttributeParam.Value = paramVm.Value;
                    }
                    
                }
            }
            else if (attributeType is AttributeTypeString attributeTypeString)
            {
                if (attributeVm is AttributeStringViewModel stringVm)
                {
                    if ( attribute == null)
                    {
                        attribute = new FeatureAttributeString()
                        {
                            AttributeGuid = Guid.NewGuid(),
                            AttributeType =  attributeTypeString,
                            Feature = _featureParametric,
                            Value = stringVm.Value,
                        };
                        _featureParametric.Attributes.Add(attribute);
                    }
                    else if (attribute is FeatureAttributeString featureAttributeString)
                    {
                        featureAttributeString.Value = stringVm.Value;
                    }
                }
            }
        }
        // Persists the scalar fields and attribute changes made above in one call.
        _modelContext.SaveChanges();
    }

    private void FeatureParamViewModel_ErrorsChanged(object? sender, DataErrorsChangedEventArgs e)
    {
        // Errors is computed, so it is re-announced whenever any property's error set changes.
        OnPropertyChanged(nameof(Errors));
    }

    public void ValidateAllFields()
    {
        // Exposes the protected ValidateAllProperties so the dialog can check every annotated
        // property before accepting, including properties never assigned.
        ValidateAllProperties();
    }

    public String Errors
    {
        get
        {
            // Empty when valid; otherwise each validation message appears on its own line.
            if (HasErrors == false)
                return String.Empty;
            return String.Join(Environment.NewLine,
            GetErrors().Cast<ValidationResult>().Select(e => e.ErrorMessage));            
        }
    }
    
    /// <summary>
    /// Shared fields for one attribute row; only InitValue raises change notifications, and the
    /// other properties are plain.
    /// </summary>
    public abstract class AttributeViewModel : ObservableValidator
    {
        public Guid AttributeGuid { get; set; }
        public Guid AttributeTypeGuid { get; set; }
        public String AttributeTypeName { get; set; }
        public String ShortName { get; set; }
        private string _initValue;
        public String InitValue
        {
            get => _initValue;
            set => SetProperty(ref _initValue, value);
        }
    }
    public class AttributeParamViewModel : AttributeViewModel
    {
        /// <summary>
        /// Accepts zero and any positive value; a negative value fails only when validation runs on
        /// this row object.
        /// </summary>
        [Range(0.0, double.MaxValue,ErrorMessage = "The field {0} must be greater than {1}.")]
        public Double Value { get; set; }
    }
    public class AttributeStringViewModel : AttributeViewModel
    {
        public String Value { get; set; }
    }

    /// <summary>
    /// Builds an identifier from the numeric attribute values and the insertion points. Example:
    /// values 1.5 and 20 with Left, Center, Bottom give "1.5+20-Left-Center-Bottom". Each run of
    /// characters outside letters, digits, underscore and dot then becomes one hyphen, giving
    /// "1.5-20-Left-Center-Bottom", and finally the prefix, Name and the guid as 32 hex digits
    /// without hyphens are added.
    /// </summary>
    public String UniqueName
    {
        get
        {
            // Numbers are formatted with the current culture, so a comma decimal separator is also
            // replaced, turning 1,5 into 1-5.
            var s = string.Join("+", 
                Attributes.OfType<AttributeParamViewModel>().
                Select( v => v.Value));
            s += $"-{InsertionPointX}-{InsertionPointY}-{InsertionPointZ}";
            
            s = System.Text.RegularExpressions.Regex.Replace (s, "[^a-zA-Z0-9_.]+", "-", System.Text.RegularExpressions.RegexOptions.Compiled);
            // Name is inserted after the replacement, so it is not filtered.
            return $"TORTAZO_{Name}_{s}_{FeatureGuid:N}";
        }
    }
    
    public class LayerViewModel
    {
        /// <summary>
        /// Copies the layer's guid, name and description once; later changes to the layer are not
        /// reflected here.
        /// </summary>
        public LayerViewModel(Layer layer)
        {
            LayerGuid = layer.LayerGuid;
            Name = layer.Name;
            Description = layer.Description;
        }
        public Guid LayerGuid { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
    }
}
