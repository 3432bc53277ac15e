/*
 * Backs the attribute type list: it loads every attribute type from the context into display rows,
 * tracks the selected row, and opens the string or parametric dialog for edit and add. A dialog
 * edits the entity object itself, so after OK the method copies the dialog's values into the row
 * and calls SaveChanges. Delete removes the row and the entity, but only when no attribute refers
 * to the type. The CurrentAttributeType setter raises the notifications that the enable flags and
 * the description depend on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Validation;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;

namespace BelleRio;

public class AttributeTypesViewModel : ObservableValidator
{
    /// <summary>
    /// Every edit, add and delete saves through this one context.
    /// </summary>
    private readonly ModelContext _context;
    private AttributeTypeViewModel _currentAttributeType;
    public ObservableCollection<AttributeTypeViewModel> AttributeTypes { get; set; } = new();

    /// <summary>
    /// Display row for one attribute type; it holds copies of the entity's text fields plus a type
    /// label, not the entity itself.
    /// </summary>
    public class AttributeTypeViewModel : ObservableValidator
    {
        private string _shortName;
        private string _name;
        private string _description;

        public AttributeTypeViewModel(AttributeType attributeType)
        {
            AttributeTypeGuid = attributeType.AttributeTypeGuid;
            ShortName = attributeType.ShortName;
            Name = attributeType.Name;
            Description = attributeType.Description;
            // The label is chosen by runtime type: an AttributeTypeString gives "String", an
            // AttributeTypeParam gives "Numeric", anything else gives "Other".
            if (attributeType is AttributeTypeString)
            {
                Type = "String";
            }
            else if (attributeType is AttributeTypeParam)
            {
                Type = "Numeric";
            }
            else
            {
                Type = "Other";
            }
        }

        public Guid AttributeTypeGuid { get; set; }

        public string ShortName
        {
            get => _shortName;

            set => SetProperty(ref _shortName, value);
        }

        public string Name
        {
            get => _name;

            set => SetProperty(ref _name, value);
        }

        public string Description
        {
            get => _description;

            set
            {
                SetProperty(ref _description, value);
                OnPropertyChanged("CurrentDescription");
            }
        }

        /// <summary>
        /// Set only in the constructor and raises no change notification.
        /// </summary>
        public string Type { get; set; }
    }

    /// <summary>
    /// Selected row; changing it refreshes CurrentDescription, EditEnable and DeleteEnable, which
    /// are computed and have no setters of their own.
    /// </summary>
    public AttributeTypeViewModel CurrentAttributeType
    {
        get => _currentAttributeType;

        set
        {
            SetProperty(ref _currentAttributeType, value);
            OnPropertyChanged("CurrentDescription");
            OnPropertyChanged("EditEnable");
            OnPropertyChanged("DeleteEnable");
        }
    }

    public bool DeleteEnable => CurrentAttributeType != null;
    public bool EditEnable => CurrentAttributeType != null;

    public string CurrentDescription => CurrentAttributeType?.Description;

    /// <summary>
    /// Looks the entity up again by GUID so the dialog edits the context's tracked object; if no
    /// entity matches, no dialog opens.
    /// </summary>
    public void Edit()
    {
        if (CurrentAttributeType == null)
            return;

        var attributeType = _context.AttributeTypes.FirstOrDefault(at => at.AttributeTypeGuid == CurrentAttributeType.AttributeTypeGuid);

        // Each case pairs the entity type with its dialog; a cancelled dialog never calls Save, so
        // the entity is left unchanged and nothing is saved.
        switch (attributeType)
        {
            case null:
                return;
            case AttributeTypeParam attributeTypeParameter:
            {
                var am = new AttributeTypeParametricViewModel(attributeTypeParameter);
                var attributeTypeWindow = new AttributeTypeParametricWindow()
                {
                    DataContext = am
                };
                var dialogResult = attributeTypeWindow.ShowDialog();
                if (dialogResult == true)
                {
                    // The row is a copy, so it must be updated by hand to show the new values.
                    _currentAttributeType.Name = am.Name;
                    _currentAttributeType.ShortName = am.ShortName;
                    _currentAttributeType.Description = am.Description;
                    _context.SaveChanges();
                }

                break;
            }
            case AttributeTypeString attributeTypeString:
            {
                var am = new AttributeTypeStringViewModel(attributeTypeString);
                var attributeTypeWindow = new AttributeTypeStringWindow()
                {
                    DataContext = am
                };
                var dialogResult = attributeTypeWindow.ShowDialog();
                if (dialogResult == true)
                {
                    _currentAttributeType.Name = am.Name;
                    _currentAttributeType.ShortName = am.ShortName;
                    _currentAttributeType.Description = am.Description;
                    _context.SaveChanges();
                }

                break;
            }
        }
        // Raised on the list view model itself so the shown description follows an edited row.
        OnPropertyChanged("CurrentDescription");
    }

    /// <summary>
    /// Refuses with a message box when any attribute still has this type's GUID. Otherwise it
    /// removes the row from the list and the entity from the context, then saves.
    /// </summary>
    public void Delete()
    {
        if (_currentAttributeType == null)
            return;

        var attributeType = _context.AttributeTypes.FirstOrDefault(a => a.AttributeTypeGuid == _currentAttributeType.AttributeTypeGuid);
        if (attributeType == null)
            return;

        if (_context.Attributes.Any(a => a.AttributeTypeGuid == _currentAttributeType.AttributeTypeGuid))
        {
            System.Windows.MessageBox.Show("Attribute Type is in use and therefore can not be deleted. ", "Delete",
                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            return;
        }

        AttributeTypes.Remove(_currentAttributeType);
        _currentAttributeType = null;
        _context.AttributeTypes.Remove(attributeType);
        _context.SaveChanges();
    }

    /// <summary>
    /// The dialog's Save fills the new entity only on OK. The GUID is assigned afterwards and only
    /// then is the entity added, so a cancelled dialog leaves the context untouched.
    /// </summary>
    public void AddParametric()
    {
        var attributeType = new AttributeTypeParam();

        var am = new AttributeTypeParametricViewModel(attributeType);
        var attributeTypeWindow = new AttributeTypeParametricWindow()
        {
            DataContext = am
        };
        var dialogResult = attributeTypeWindow.ShowDialog();
        if (!(
                dialogResult == true
            ))
            return;

        attributeType.AttributeTypeGuid = Guid.NewGuid();
        _context.AttributeTypes.Add(attributeType);
        _context.SaveChanges();
        // The row is built after the save and then selected, which enables Edit and Delete.
        var attributeTypeVM = new AttributeTypeViewModel(attributeType);
        AttributeTypes.Add(attributeTypeVM);
        CurrentAttributeType = attributeTypeVM;
    }

    /// <summary>
    /// Same flow as AddParametric, using the string dialog.
    /// </summary>
    public void AddString()
    {
        var attributeType = new AttributeTypeString();

        var am = new AttributeTypeStringViewModel(attributeType);
        var attributeTypeWindow = new AttributeTypeStringWindow()
        {
            DataContext = am
        };
        var dialogResult = attributeTypeWindow.ShowDialog();
        if (!(
                dialogResult == true
            ))
            return;

        attributeType.AttributeTypeGuid = Guid.NewGuid();
        _context.AttributeTypes.Add(attributeType);
        _context.SaveChanges();
        var attributeTypeVM = new AttributeTypeViewModel(attributeType);
        AttributeTypes.Add(attributeTypeVM);
        CurrentAttributeType = attributeTypeVM;
    }

    public AttributeTypesViewModel()
    {
    }

    /// <summary>
    /// Enumerating the set queries the database and builds one row per attribute type.
    /// </summary>
    public AttributeTypesViewModel(ModelContext context)
    {
        _context = context;
        foreach (var attributeType in _context.AttributeTypes)
        {
            AttributeTypes.Add(new AttributeTypeViewModel(attributeType));
        }
    }
}
