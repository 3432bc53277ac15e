/*
 * Editable copy of a parametric attribute type for a dialog. The constructor copies the entity's
 * fields into plain properties, and edits stay on those properties. Save then writes them back
 * onto the same entity object it was given.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;

namespace BelleRio;

public class AttributeTypeParametricViewModel : ObservableValidator
{
    private readonly AttributeTypeParam _attributeTypeParam;

    public AttributeTypeParametricViewModel(AttributeTypeParam attributeTypeParam)
    {
        _attributeTypeParam = attributeTypeParam;
        AttributeTypeGuid = _attributeTypeParam.AttributeTypeGuid;
        Name = _attributeTypeParam.Name;
        ShortName = _attributeTypeParam.ShortName;
        Description = _attributeTypeParam.Description;
        X = _attributeTypeParam.X;
        Y = _attributeTypeParam.Y;
        Z = _attributeTypeParam.Z;
    }

    public Guid AttributeTypeGuid { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string Description { get; set; }
    public bool X { get; set; }
    public bool Y { get; set; }
    public bool Z { get; set; }

    /// <summary>
    /// Writes the edited values onto the wrapped entity but not the GUID, so the entity keeps its
    /// key. Nothing is persisted here; the caller saves the context.
    /// </summary>
    public void Save()
    {
        _attributeTypeParam.Name = Name;
        _attributeTypeParam.ShortName = ShortName;
        _attributeTypeParam.Description = Description;
        _attributeTypeParam.X = X;
        _attributeTypeParam.Y = Y;
        _attributeTypeParam.Z = Z;
    }
}
