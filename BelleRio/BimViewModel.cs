/*
 * Edits the layer and block tables of a ModelContext. The constructor wraps each stored layer and
 * block, sorted by name, in its own view model and collection. The new and delete commands change
 * the context and the matching collection together and move the current selection, so the lists
 * and the pending context changes stay in step. Nothing is written until Save calls SaveChanges,
 * and HasAnyErrors lets a caller check validation across both lists and this object first.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ValvaVo;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace BelleRio
{
    public class BimViewModel : ObservableValidator
    {
        private BimLayerViewModel _currentBimLayerViewModel;
        private BimBlockViewModel _currentBimBlockViewModel;

        /// <summary>
        /// Leaves the context, both collections and all four commands unset.
        /// </summary>
        public BimViewModel()
        {
        }

        private readonly ModelContext _context;

        public BimViewModel(ModelContext context)
        {
            // A null context returns here, leaving the same members unset as the parameterless
            // constructor.
            if (context is null) return;
            _context = context;

            // Bim Layers
            BimLayers = new ObservableCollection<BimLayerViewModel>();
            // ToArray materialises the sorted query before the loop starts, so layers named "B"
            // and "A" are added as A, then B.
            foreach (var bimLayer in context.BimLayers.OrderBy(l => l.LayerName).ToArray())
            {
                BimLayerViewModel bimLayerViewModel = new BimLayerViewModel(bimLayer);
                BimLayers.Add(bimLayerViewModel);
                
            }
            BimLayerNewCommand = new RelayCommand(BimLayerNew);
            BimLayerDeleteCommand = new RelayCommand(BimLayerDelete);

            // Bim Blocks
            BimBlocks = new ObservableCollection<BimBlockViewModel>();
            foreach (var bimBlock in context.BimBlocks.OrderBy(b => b.BlockName).ToArray())
            {
                BimBlockViewModel bimBlockViewModel = new BimBlockViewModel(bimBlock);
                BimBlocks.Add(bimBlockViewModel);
                
            }
            BimBlockNewCommand = new RelayCommand(BimBlockNew);
            BimBlockDeleteCommand = new RelayCommand(BimBlockDelete);
        }

        public bool HasAnyErrors()
        {
            // True if any layer or block view model, or this object itself, reports validation
            // errors; each Any stops at its first match.
            return BimLayers.Any(l => l.HasErrors) || BimBlocks.Any(b => b.HasErrors) || HasErrors;
        }

        public void Save()
        {
            _context.SaveChanges();
        }

        public BimLayerViewModel? CurrentBimLayerViewModel
        {
            get => _currentBimLayerViewModel;
            set
            {
                // The true argument validates the new value; CanBimLayerDelete is raised by hand
                // because it is derived from this property and has no notification of its own.
                SetProperty(ref _currentBimLayerViewModel, value, true);
                OnPropertyChanged(nameof(CanBimLayerDelete));
            }
        }

        public bool CanBimLayerDelete => CurrentBimLayerViewModel != null;
        public BimBlockViewModel? CurrentBimBlockViewModel
        {
            get => _currentBimBlockViewModel;
            set
            {
                SetProperty(ref _currentBimBlockViewModel, value, true);
                OnPropertyChanged(nameof(CanBimBlockDelete));
            }
        }

        public bool CanBimBlockDelete => CurrentBimBlockViewModel != null;

        public ObservableCollection<BimLayerViewModel> BimLayers { get; set; }
        public ObservableCollection<BimBlockViewModel> BimBlocks { get; set; }

        public ICommand BimLayerNewCommand { get; }

        public void BimLayerNew()
        {
            // Creates a layer with a fresh Guid key and placeholder name and classification, adds
            // it to the context so the next SaveChanges inserts it, then wraps and selects it for
            // editing.
            var bimLayer = _context.BimLayers.Create();
            bimLayer.BimLayerGuid = Guid.NewGuid();
            bimLayer.LayerName = @"0";
            bimLayer.ClassificationName = @"BIM_???";
            _context.BimLayers.Add(bimLayer);

            BimLayerViewModel bimLayerViewModel = new BimLayerViewModel(bimLayer);
            BimLayers.Add(bimLayerViewModel);
            CurrentBimLayerViewModel = bimLayerViewModel;
        }

        public ICommand BimLayerDeleteCommand { get; }

        public void BimLayerDelete()
        {
            // Looks up the layer by the selected view model's Guid; if the context no longer has
            // it, neither the context nor the list is changed.
            if (CurrentBimLayerViewModel is null) return;
            var bimLayer  = _context.BimLayers.Find(CurrentBimLayerViewModel.BimLayerGuid);
            if (bimLayer is null) return;
            // Removal from the context is only pending until Save runs; clearing the selection
            // afterwards turns CanBimLayerDelete false.
            _context.BimLayers.Remove(bimLayer);
            BimLayers.Remove(CurrentBimLayerViewModel);
            CurrentBimLayerViewModel = null;
        }

        public ICommand BimBlockNewCommand { get; }

        public void BimBlockNew()
        {
            // Same steps as BimLayerNew for blocks, with "-" as the placeholder block name.
            var bimBlock = _context.BimBlocks.Create();
            bimBlock.BimBlockGuid = Guid.NewGuid();
            bimBlock.BlockName = @"-";
            bimBlock.ClassificationName = @"BIM_???";
            _context.BimBlocks.Add(bimBlock);

            BimBlockViewModel bimBlockViewModel = new BimBlockViewModel(bimBlock);
            BimBlocks.Add(bimBlockViewModel);
            CurrentBimBlockViewModel = bimBlockViewModel;
        }

        public ICommand BimBlockDeleteCommand { get; }

        public void BimBlockDelete()
        {
            // Same guard, lookup and removal sequence as BimLayerDelete, keyed by BimBlockGuid.
            if (CurrentBimBlockViewModel is null) return;
            var bimBlock  = _context.BimBlocks.Find(CurrentBimBlockViewModel.BimBlockGuid);
            if (bimBlock is null) return;
            _context.BimBlocks.Remove(bimBlock);
            BimBlocks.Remove(CurrentBimBlockViewModel);
            CurrentBimBlockViewModel = null;
        }

    }
}
