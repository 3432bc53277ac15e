/*
 * Loads cable types and their cables from a ModelContext into view-model lists and edits them. A
 * synthetic Favorite type at the head of the list holds the same cable view-model instances that
 * are flagged as favorite. Commands edit, create and delete types, add and delete cables, and
 * import or export one type's cables as CSV; each one changes the context entities and the
 * displayed lists together. All of them except export end with SaveChanges. The CurrentCableType
 * and CurrentCable setters raise change notices for the Can* flags computed from them. The static
 * FavoriteType is shared with CableViewModel.Favorite, which keeps its list in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;
using Microsoft.Win32;

namespace BelleRio
{
	public class CablesViewModel : ObservableValidator
    {
        private CableTypeViewModel _currentCableType;
        private CableViewModel _currentCable;
        /// <summary>
        /// Null when the parameterless constructor or a null context is used. The commands then run
        /// against a null context.
        /// </summary>
        private readonly ModelContext _context;

        public ObservableCollection<CableTypeViewModel> CableTypes { get; set; }
        /// <summary>
        /// Static, so each constructor replaces it for every instance, and CableViewModel reaches
        /// it without a reference to its owner.
        /// </summary>
        public static CableTypeFavoriteViewModel FavoriteType { get; set; }

        public bool HasAnyErrors()
        {
            // True when any cable in any list, the Favorite list included, has validation errors,
            // or when this object has errors of its own, such as a missing CurrentCable.
            return CableTypes.Any(
                cableTypeViewModel => cableTypeViewModel.Cables.Any(cableViewModel => cableViewModel.HasErrors)) ||
                   HasErrors;
        }

        public CablesViewModel()
        {
            CableTypes = new ObservableCollection<CableTypeViewModel>();
            // Its CableTypeGuid is freshly generated, so it never matches a stored type, and a
            // lookup by that guid in the context finds nothing.
            FavoriteType = new CableTypeFavoriteViewModel
            {
                Name = "Favorite",
                CableTypeGuid = Guid.NewGuid(),
                Filename = "Favorite.png"
            };
        }

        public CablesViewModel(ModelContext? context, Guid cableTypeGuid)
        {
            CableTypes = new ObservableCollection<CableTypeViewModel>();
            FavoriteType = new CableTypeFavoriteViewModel
            {
                Name = "Favorite",
                CableTypeGuid = Guid.NewGuid(),
                Filename = "Favorite.png"
            };
            // The commands are created before the null-context return, so bindings still find
            // them.
            CableTypeEditCommand = new RelayCommand(CableTypeEdit);
            CableTypeDeleteCommand = new RelayCommand(CableTypeDelete);
            CableTypeNewCommand = new RelayCommand(CableTypeNew);
            CableNewCommand = new RelayCommand(CableNew);
            CableDeleteCommand = new RelayCommand(CableDelete);
            CableImportCommand = new RelayCommand(CableImport);
            CableExportCommand = new RelayCommand(CableExport);
            if (context == null) return;

            _context = context;
            // The Favorite entry is added first, ahead of the stored types sorted by name, so it
            // is the first entry in the list.
            CableTypes.Add(FavoriteType);
            foreach (var cableType in _context.CableTypes.Include("Cables").OrderBy(ct => ct.CableTypeName))
            {
                var cableTypeViewModel = new CableTypeViewModel(cableType);
                CableTypes.Add(cableTypeViewModel);
                // Favorites are shared instances rather than copies, so edits made through either
                // list show in both.
                foreach (var cableViewModel in cableTypeViewModel.Cables.Where(cableViewModel => cableViewModel.Favorite))
                    FavoriteType.Cables.Add(cableViewModel);
            }

            if (cableTypeGuid != Guid.Empty)
            {
                // if we have a guid, then select it
                foreach (var cableTypeViewModel in CableTypes)
                {
                    // A match selects that type and its first cable, if it has any.
                    if (cableTypeViewModel.CableTypeGuid != cableTypeGuid) continue;

                    if (cableTypeViewModel.Cables.Any())
                        CurrentCable = cableTypeViewModel.Cables.First();
                    CurrentCableType = cableTypeViewModel;
                    break;
                }
            }

            // if noe cable selected, then takw first value
            if (CurrentCable == null && CableTypes.Any())
            {
                // After a successful load this is the Favorite entry. For example, a guid that
                // matches a type with no cables leaves CurrentCable null, so CurrentCableType is
                // then replaced by Favorite.
                var cableTypeViewModel = CableTypes.FirstOrDefault();
                if (cableTypeViewModel != null) CurrentCableType = cableTypeViewModel;
            }
        }

        public ICommand CableTypeEditCommand { get; }
        public ICommand CableTypeDeleteCommand { get; }
        public ICommand CableTypeNewCommand { get; }

        public ICommand CableNewCommand { get; }
        public ICommand CableDeleteCommand { get; }
        public ICommand CableImportCommand { get; }
        public ICommand CableExportCommand { get; }

        public CableTypeViewModel CurrentCableType
        {
            get => _currentCableType;
            set
            {
                // Every Can* flag is a computed property with no change event of its own, so each
                // one is re-announced here.
                SetProperty(ref _currentCableType, value);
                OnPropertyChanged(nameof(CanCableTypeEdit));
                OnPropertyChanged(nameof(CanCableTypeDelete));
                OnPropertyChanged(nameof(CanCableNew));
                OnPropertyChanged(nameof(CanCableImport));
                OnPropertyChanged(nameof(CanCableExport));
            }
        }

        [Required(ErrorMessage = "Please select a cable!")]
        public CableViewModel CurrentCable
        {
            get => _currentCable;
            set
            {
                // Passing true validates the Required rule, so clearing the selection adds an
                // error that HasAnyErrors reports.
                SetProperty(ref _currentCable, value, true);
                OnPropertyChanged(nameof(CanCableDelete));
                OnPropertyChanged(nameof(CanSelectEnabled));
                OnPropertyChanged(nameof(CanCableTypeDelete));
            }
        }

        public bool CanCableDelete => CurrentCable != null;
        public bool CanSelectEnabled => CurrentCable != null;
        /// <summary>
        /// Favorite is excluded because its guid is not a stored type, so a cable created under it
        /// would point at no type.
        /// </summary>
        public bool CanCableNew => CurrentCableType is { } and not CableTypeFavoriteViewModel;
        public bool CanCableImport => CurrentCableType != null;
        public bool CanCableExport => CurrentCableType != null && CurrentCableType.Cables.Any();
        /// <summary>
        /// The pattern "is not" also yields true when nothing is selected; CableTypeEdit guards
        /// against that case.
        /// </summary>
        public bool CanCableTypeEdit => CurrentCableType is not CableTypeFavoriteViewModel;

        public bool CanCableTypeDelete
        {
            get
            {
                if (CurrentCableType == null) return false;
                if (CurrentCableType is CableTypeFavoriteViewModel) return false;
                // Types that still hold cables cannot be deleted. The same rule is checked again
                // in CableTypeDelete.
                if (CurrentCableType.Cables.Any()) return false;
                return true;
            }
        }

        private void CableTypeEdit()
        {
            if (CableTypes == null) return;
            if (CurrentCableType == null) return;

            // BelleRio.CableTypeViewModel names the top-level class with validation, not the
            // nested one, which the simple name would resolve to here. The dialog edits a fresh
            // copy built from the stored entity, so cancelling leaves the listed entry unchanged.
            var cableType = new BelleRio.CableTypeViewModel(_context.CableTypes.FirstOrDefault(ct =>
                ct.CableTypeGuid == CurrentCableType.CableTypeGuid));
            var dlg = new CableTypeWindow(cableType);
            if (Application.Current?.MainWindow != null) dlg.Owner = Application.Current.MainWindow;
            if (dlg.ShowDialog() != true) return;
            // Save writes to the context entity, and the next two lines copy the same values into
            // the entry shown in the list.
            cableType.Save();
            CurrentCableType.Name = cableType.Name;
            CurrentCableType.Filename = cableType.Filename;
            _context.SaveChanges();
        }

        private void CableTypeDelete()
        {
            if (CurrentCableType == null) return;
            if (CurrentCableType.Cables.Any()) return; //if the type has any cables, then do not allow delete

            // Lookup is by guid, so the Favorite entry finds nothing and returns here.
            var cableType = _context.CableTypes.FirstOrDefault(ct => ct.CableTypeGuid == CurrentCableType.CableTypeGuid);
            if (cableType == null) return;

            _context.CableTypes.Remove(cableType);
            CableTypes.Remove(CurrentCableType);
            // Clearing the selection sets every Can* flag for types to false until a new choice is
            // made.
            CurrentCableType = null;
            _context.SaveChanges();
        }

        private void CableTypeNew()
        {
            if (CableTypes == null) return;
            // The new entity is added to the set only after the dialog returns true, so cancelling
            // leaves nothing pending in the context.
            var cableType = _context.CableTypes.Create();
            cableType.CableTypeGuid = Guid.NewGuid();
            var cableTypeViewModel = new BelleRio.CableTypeViewModel(cableType);

            var dlg = new CableTypeWindow(cableTypeViewModel);
            if (Application.Current?.MainWindow != null) dlg.Owner = Application.Current.MainWindow;
            if (dlg.ShowDialog() != true) return;
            cableTypeViewModel.Save();
            _context.CableTypes.Add(cableType);

            // The list uses the nested view model, which also carries CableTypeGuid and a Cables
            // collection; the dialog's validating one does not.
            var listedCableType = new CableTypeViewModel(cableType);
            CableTypes.Add(listedCableType);
            CurrentCableType = listedCableType;

            _context.SaveChanges();
        }

        private void CableNew()
        {
            if (CurrentCableType == null) return;
            var cable = _context.Cables.Create();
            cable.CableGuid = Guid.NewGuid();
            cable.CableTypeGuid = CurrentCableType.CableTypeGuid;
            // Placeholder name that the user is expected to replace; ProductName validation starts
            // from this value.
            cable.ProductName = "Ny kabel";

            _context.Cables.Add(cable);
            var cvm = new CableViewModel(cable);

            CurrentCableType.Cables.Add(cvm);
            CurrentCable = cvm;
            // Saved at once, so even a cable that is never edited is stored.
            _context.SaveChanges();
        }

        private void CableDelete()
        {
            if (CurrentCableType == null) return;
            if (CurrentCable == null) return;

            var cable = _context.Cables.FirstOrDefault(c => c.CableGuid == CurrentCable.CableGuid);
            if (cable == null) return;

            _context.Cables.Remove(cable);
            // the other lists first: removing it from the list shown clears CurrentCable through the selection
            foreach (var cableTypeViewModel in CableTypes.Where(t => t != CurrentCableType))
                cableTypeViewModel.Cables.Remove(CurrentCable);
            CurrentCableType.Cables.Remove(CurrentCable);
            // Selects the first remaining cable of the type, or null when none is left, which
            // triggers the Required error.
            CurrentCable = CurrentCableType.Cables.FirstOrDefault();
            _context.SaveChanges();
        }

        private void CableExport()
        {
            if (CurrentCableType == null) return;

            if (!CurrentCableType.Cables.Any())
            {
                MessageBox.Show("Ingen kabler å eksportere!", "Eksport", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Remove invalid characters from the filename
            var invalidChars = System.IO.Path.GetInvalidFileNameChars();
            var csvFile = CurrentCableType.Name + ".csv";
            // Split cuts at each invalid character and Join rejoins the pieces with underscores,
            // so a type named "A/B" gives "A_B.csv".
            csvFile = string.Join("_", csvFile.Split(invalidChars));

            var dlg = new SaveFileDialog
            {
                Filter = "Kommaseparet fil (*.csv)|*.csv|Alle filer (*.*)|*.*",
                Title = "Eksport",
                DefaultExt = ".csv",
                OverwritePrompt = true,
                FileName = csvFile
            };
            if (dlg.ShowDialog() != true) return;

            var cableImportViewModel = new CableImportViewModel();
            foreach (var cable in CurrentCableType.Cables)
            {
                // Only the product name, El number and NS code are exported; the favorite flag is
                // not.
                var csvRow = new CableImportViewModel.CsvRow
                {
                    ProductName = cable.ProductName,
                    ElNo = cable.ElNo,
                    NsCode = cable.NsCode
                };
                cableImportViewModel.CsvRows.Add(csvRow);
            }
            cableImportViewModel.Save(dlg.FileName);
        }

        private void CableImport()
        {
            if (CurrentCableType == null) return;
            var dlg = new OpenFileDialog
            {
                Filter = "Kommaseparert fil (*.csv)|*.csv|Alle filer (*.*)|*.*",
                Title = "File med kabeltyper",
                CheckFileExists = true,
                DefaultExt = ".csv"
            };
            if (dlg.ShowDialog() != true) return;
            try
            {
                // Reading the file, the preview dialog and SaveChanges all run inside the try, so
                // any failure ends in the message below.
                var cableImportViewModel = new CableImportViewModel(dlg.FileName);
                var cableImportWindow = new CableImportWindow(cableImportViewModel);
                if (Application.Current?.MainWindow != null) cableImportWindow.Owner = Application.Current.MainWindow;
                if (cableImportWindow.ShowDialog() != true) return;

                // Each cable is removed from the context and from every other list, such as
                // Favorite. The current list is emptied only after the loop, because removing
                // items from it inside the foreach would invalidate its enumerator.
                if (cableImportViewModel.ClearList)
                {
                    foreach (var cableViewModel in CurrentCableType.Cables)
                    {
                        var cable = _context.Cables.FirstOrDefault(c => c.CableGuid == cableViewModel.CableGuid);
                        if (cable != null) _context.Cables.Remove(cable);
                        foreach (var cableTypeViewModel in CableTypes.Where(t => t != CurrentCableType))
                            cableTypeViewModel.Cables.Remove(cableViewModel);
                    }
                    CurrentCableType.Cables.Clear();
                }

                foreach (var csvRow in cableImportViewModel.CsvRows)
                {
                    // Rows merge by product name, ignoring case. Example: an existing "Kabel A"
                    // and a row "KABEL a" match, so the stored cable takes the row's spelling and
                    // codes instead of being duplicated.
                    var cableViewModel = CurrentCableType.Cables.FirstOrDefault(c =>
                        string.Compare(c.ProductName, csvRow.ProductName, StringComparison.OrdinalIgnoreCase) == 0);
                    if (cableViewModel != null)
                    {
                        cableViewModel.ProductName = csvRow.ProductName;
                        cableViewModel.NsCode = csvRow.NsCode;
                        cableViewModel.ElNo = csvRow.ElNo;
                    }
                    else
                    {
                        // The cable is built directly, not through Create, and starts with the
                        // Favorite enum's default value.
                        var cable = new Cable
                        {
                            CableGuid = Guid.NewGuid(),
                            CableTypeGuid = CurrentCableType.CableTypeGuid,
                            ProductName = csvRow.ProductName,
                            NsCode = csvRow.NsCode,
                            ElNo = csvRow.ElNo
                        };
                        _context.Cables.Add(cable);
                        CurrentCableType.Cables.Add(new CableViewModel(cable));
                    }
                }
                _context.SaveChanges();
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is appended to the message.
                MessageBox.Show("Feil oppstod under import av kabeltyper.\n" + ex,
                    "Import", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void Save()
        {
            // Commits any pending context changes; CablesWindow calls it when OK is pressed.
            _context.SaveChanges();
        }

        /// <summary>
        /// List entry for a type. Unlike the top-level class of the same name, it holds its cables
        /// and its guid, and it does not validate Name.
        /// </summary>
        public class CableTypeViewModel : ObservableValidator
        {
            private string _name;
            private readonly CableType _cableType;
            public ObservableCollection<CableViewModel> Cables { get; set; } = new ObservableCollection<CableViewModel>();

            public CableTypeViewModel() { }
            public CableTypeViewModel(CableType cableType)
            {
                _cableType = cableType;

                Name = _cableType.CableTypeName;
                Filename = _cableType.Filename;
                CableTypeGuid = _cableType.CableTypeGuid;
                // Cables are ordered by product name using AlphanumComparatorFast when the entry
                // is built. Cables added later are appended at the end.
                foreach (var cable in cableType.Cables.OrderBy(c => c.ProductName, new AlphanumComparatorFast()))
                {
                    var cvm = new CableViewModel(cable);
                    Cables.Add(cvm);
                }
            }

            public string Name
            {
                get => _name;
                set => SetProperty(ref _name, value);
            }

            public string Filename { get; set; }

            /// <summary>
            /// Only valid for entries built from an entity; the Favorite entry has no entity behind
            /// it.
            /// </summary>
            public void Save()
            {
                _cableType.CableTypeName = Name;
                _cableType.Filename = Filename;
            }

            public Guid CableTypeGuid { get; set; }
        }

        public class CableTypeFavoriteViewModel : CableTypeViewModel
        {
            public CableTypeFavoriteViewModel() { }
        }

        public class CableViewModel : ObservableValidator
        {
            /// <summary>
            /// Every property reads from and writes to this entity directly, so the view model
            /// holds no copy of the values.
            /// </summary>
            private readonly Cable _cable;
            
            public CableViewModel(Cable cable)
            {
                _cable = cable;
            }

            public Guid CableGuid => _cable.CableGuid;
            public bool Favorite
            {
                get => _cable.Favorite == FavoriteEnum.True1;
                set
                {
                    // The entity is updated first, because the Favorite getter reads it back to
                    // decide whether to add or remove.
                    _cable.Favorite = value ? FavoriteEnum.True1 : FavoriteEnum.False0;
                    // The entry is found by guid but removed by reference, which works because the
                    // Favorite list holds the same instances.
                    var cvm = FavoriteType.Cables.FirstOrDefault(c => c.CableGuid == CableGuid);
                    if (cvm == null)
                    {
                        if (Favorite)
                            FavoriteType.Cables.Add(this);
                    }
                    else if (!Favorite)
                        FavoriteType.Cables.Remove(this);
                }
            }

            [Required]
            [StringLength(255)]
            public string ProductName
            {
                get => _cable.ProductName;
                set
                {
                    _cable.ProductName = value;
                    // ValidateProperty runs after the entity is written, so HasErrors reflects the
                    // value just stored.
                    ValidateProperty(ProductName, nameof(ProductName));
                    OnPropertyChanged(nameof(ProductName));
                }
            }

            public string? ElNo
            {
                get => _cable.ElNo;
                // ElNo and NsCode raise no change notice, so bound views are not refreshed when
                // import changes them.
                set => _cable.ElNo = value;
            }

            public string NsCode
            {
                get => _cable.NsCode;
                set => _cable.NsCode = value;
            }
        }
    }
}
