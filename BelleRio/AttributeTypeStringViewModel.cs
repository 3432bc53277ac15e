/*
 * Dialog view model for a string attribute type. It copies the entity's fields in and lets the
 * dialog edit them, and Save copies the three text fields back onto the same entity.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;

namespace BelleRio;

public class AttributeTypeStringViewModel : ObservableValidator
{
    private readonly AttributeTypeString _attributeTypeString;

    public AttributeTypeStringViewModel(AttributeTypeString attributeTypeString)
    {
        _attributeTypeString = attributeTypeString;
        // With a null entity the properties keep their defaults.
        if (_attributeTypeString != null)
        {
            AttributeTypeGuid = _attributeTypeString.AttributeTypeGuid;
            Name = _attributeTypeString.Name;
            ShortName = _attributeTypeString.ShortName;
            Description = _attributeTypeString.Description;
        }
    }

    public Guid AttributeTypeGuid { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// Changes only the in-memory entity; persisting is left to the caller.
    /// </summary>
    public void Save()
    {
        _attributeTypeString.Name = Name;
        _attributeTypeString.ShortName = ShortName;
        _attributeTypeString.Description = Description;
    }
}
