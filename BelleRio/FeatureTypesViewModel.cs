/*
 * Backs the feature-type list by mirroring the context's feature types as FeatureTypeViewModel
 * rows and by adding, editing or deleting the underlying entities through modal dialogs. Rows and
 * entities are linked only by FeatureTypeGuid, so Edit and Delete look the entity up again from
 * the current row's guid. Adding puts the new entity into the context before its dialog opens and
 * takes it out again if the dialog is not confirmed. Import and export requests from parametric
 * dialog view models are passed outward through two events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class FeatureTypesViewModel : ObservableValidator
    {
        private ModelContext _context;
        private FeatureTypeViewModel? _currentFeatureType;

        /// <summary>
        /// The selected row. Edit and Delete return at once when it is null, and Delete clears it
        /// after removing the row.
        /// </summary>
        public FeatureTypeViewModel? CurrentFeatureType
        {
            get { return _currentFeatureType; }
            set { SetProperty(ref _currentFeatureType, value); }
        }

        public ObservableCollection<FeatureTypeViewModel> 
            FeatureTypes { get; set; } = new();

        public FeatureTypesViewModel(ModelContext context)
        {
            // With a null context the list stays empty and _context is left unset.
            if (context is null) { return; }

            _context = context;

            foreach (FeatureType item 
                in context.FeatureTypes)
            {
                FeatureTypes.Add(new FeatureTypeViewModel(item));
            }
        }

        public FeatureTypesViewModel()
        {
        }

        public void AddFeatureTypeParametric(
            Window owner
        )
        {
            FeatureTypeParametric featureType =
                _context.FeatureTypes.Create
                <FeatureTypeParametric>();
            // A fresh guid is needed because Edit and Delete later find the entity by
            // FeatureTypeGuid.
            featureType.FeatureTypeGuid = Guid.NewGuid();
            _context.FeatureTypes.Add(featureType);

            FeatureTypeParamViewModel vm = 
                new(featureType, _context);
            vm.ExportVm +=
                Vm_ExportVm;
            vm.ImportVm +=
                Vm_ImportVm;

            FeatureTypeParamWindow window = 
                new(vm)
                {
                    Owner = owner
                };

            // ShowDialog returns bool?, so a dialog closed without a true result, whether false or
            // null, counts as cancelled and the entity is removed from the context again.
            if (window.ShowDialog() == true)
            {
                var item = new FeatureTypeViewModel(featureType);
                FeatureTypes.Add(item);
                CurrentFeatureType = item;
            }
            else
            {
                _context.FeatureTypes.Remove(featureType);
            }
        }

        /// <summary>
        /// Follows the same flow as the parametric case but uses the block dialog and view model,
        /// with no import or export events to pass on.
        /// </summary>
        public void AddFeatureTypeBlock(
            Window owner
        )
        {
            FeatureTypeBlock featureType =
                _context.FeatureTypes.Create
                <FeatureTypeBlock>();
            featureType.FeatureTypeGuid = Guid.NewGuid();
            _context.FeatureTypes.Add(featureType);

            FeatureTypeBlockViewModel vm =
                new(featureType, _context);

            FeatureTypeBlockWindow window = 
                new(vm)
                {
                    Owner = owner
                };

            if (window.ShowDialog() == true)
            {
                var item = new FeatureTypeViewModel(featureType);
                FeatureTypes.Add(item);
                CurrentFeatureType = item;
            }
            else
            {
                _context.FeatureTypes.Remove(featureType);
            }
        }

        public void Edit(Window owner)
        {
            if (CurrentFeatureType == null) { return; }

            // The row is only a copy, so the entity is fetched again with its Attributes loaded
            // before a dialog edits it.
            FeatureType? featureType = 
                _context.FeatureTypes
                .Include("Attributes")
                .FirstOrDefault
                    (ft =>
                        ft.FeatureTypeGuid 
                        == CurrentFeatureType.FeatureTypeGuid
                    );
            if (featureType is null) { return; }

            if (featureType is FeatureTypeParametric parametric)
            {
                FeatureTypeParamViewModel vm =
                    new(parametric, _context);
                vm.ExportVm +=
                    Vm_ExportVm;
                vm.ImportVm +=
                    Vm_ImportVm;

                FeatureTypeParamWindow window =
                    new(vm)
                    {
                        Owner = owner
                    };

                // Copying the confirmed name and description back to the row updates the list,
                // because those row properties raise change notifications.
                if (window.ShowDialog() == true)
                {
                    CurrentFeatureType.Name = vm.Name;
                    CurrentFeatureType.Description 
                        = vm.Description;
                }
            }
            else if (featureType is FeatureTypeBlock block)
            {
                FeatureTypeBlockViewModel vm =
                    new(block, _context);

                FeatureTypeBlockWindow window =
                    new(vm);

                if (window.ShowDialog() == true)
                {
                    CurrentFeatureType.Name = vm.Name;
                    CurrentFeatureType.Description 
                        = vm.Description;
                }
            }
        }

        public void Delete()
        {
            if (CurrentFeatureType == null) { return; }

            FeatureType? featureType =
                _context.FeatureTypes
                .Include("Features")
                .Include("Attributes")
                .FirstOrDefault
                    (ft =>
                        ft.FeatureTypeGuid
                        == CurrentFeatureType.FeatureTypeGuid
                    );
            if (featureType is null) { return; }

            // A feature type still used by any feature is left untouched, and no message is shown.
            if (featureType.Features.Any())
            {
                return;
            }

            // Attributes are removed explicitly before the type, and one SaveChanges call commits
            // both. The row is removed from the list only after that call returns.
            _context.Attributes.RemoveRange
                (featureType.Attributes);
            _context.FeatureTypes.Remove(featureType);
            _context.SaveChanges();

            FeatureTypes.Remove(CurrentFeatureType);
            CurrentFeatureType = null;
        }

        public event EventHandler
            <FeatureTypeParamViewModel.FeatureTypeParamEventArgs>?
            ImportFeatureTypeParamVm;

        private void Vm_ImportVm
            (object? sender,
            FeatureTypeParamViewModel.FeatureTypeParamEventArgs e
            )
        {
            // The event is raised again with a null sender, so subscribers can rely only on the
            // event arguments.
            ImportFeatureTypeParamVm?.Invoke(null, e);
        }

        public event EventHandler
            <FeatureTypeParamViewModel.FeatureTypeParamEventArgs>?
            ExportFeatureTypeParamVm;

        private void Vm_ExportVm
            (object? sender,
            FeatureTypeParamViewModel.FeatureTypeParamEventArgs e
            )
        {
            ExportFeatureTypeParamVm?.Invoke(null, e);
        }
    }
}
