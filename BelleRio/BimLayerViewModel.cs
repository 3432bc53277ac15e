/*
 * Wraps a BimLayer and reads and writes straight through to it, so edits change the entity at
 * once, with no copy and no save step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio;

public class BimLayerViewModel : ObservableValidator
{
    private BimLayer _bimLayer;

    public BimLayerViewModel(BimLayer bimLayer)
    {
        _bimLayer = bimLayer;
    }

    [Key]
    [Required]
    public Guid BimLayerGuid {
        get => _bimLayer.BimLayerGuid; 
        set => _bimLayer.BimLayerGuid = value;
    }

    /// <summary>
    /// Required properties validate after each set. The value validated is read back from the
    /// entity, and the property name comes from the calling setter. Description and the GUID raise
    /// no notification.
    /// </summary>
    [Required]
    public string LayerName {
        get => _bimLayer.LayerName; 
        set
        {
            _bimLayer.LayerName = value;
            ValidateProperty(LayerName);
            OnPropertyChanged(nameof(LayerName));
        }
    }
    public string Description {
        get => _bimLayer.Description; 
        set => _bimLayer.Description = value;
    }

    [Required]
    public string ClassificationName {
        get => _bimLayer.ClassificationName; 
        set
        {
            _bimLayer.ClassificationName = value;
            ValidateProperty(ClassificationName);
            OnPropertyChanged(nameof(ClassificationName));
        }
    }
}
