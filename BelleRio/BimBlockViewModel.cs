/*
 * Wraps a BimBlock and reads and writes straight through to it, so edits change the entity at
 * once, with no copy and no save step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio;

public class BimBlockViewModel : ObservableValidator
{
    private BimBlock _bimBlock;

    public BimBlockViewModel(BimBlock bimBlock)
    {
        _bimBlock = bimBlock;
    }

    [Key]
    [Required]
    public Guid BimBlockGuid {
        get => _bimBlock.BimBlockGuid; 
        set => _bimBlock.BimBlockGuid = value;
    }

    /// <summary>
    /// Required properties validate after each set. The value validated is read back from the
    /// entity, and the property name comes from the calling setter. Description and the GUID raise
    /// no notification.
    /// </summary>
    [Required]
    public string BlockName {
        get => _bimBlock.BlockName; 
        set
        {
            _bimBlock.BlockName = value;
            ValidateProperty(BlockName);
            OnPropertyChanged(nameof(BlockName));
        }
    }
    public string Description {
        get => _bimBlock.Description; 
        set => _bimBlock.Description = value;
    }
    
    [Required]
    public string ClassificationName {
        get => _bimBlock.ClassificationName; 
        set
        {
            _bimBlock.ClassificationName = value;
            ValidateProperty(ClassificationName);
            OnPropertyChanged(nameof(ClassificationName));
        }
    }
}
