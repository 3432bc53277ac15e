/*
 * Provides a dockable AutoCAD palette and commands that insert catalog features. These are block
 * features, parametric objects, and parametric solids swept along a picked curve, and the solids
 * are rebuilt when their path curve is edited. One ModelContext, opened in the constructor, is
 * shared by every command and handler. Line inserts detach the database ObjectModified and
 * document CommandEnded handlers while they build geometry, then reattach them. ObjectModified
 * only records the last edited curve that carries xdata for Cad.APP_NAME. CommandEnded then passes
 * that curve to UpdateSolid, and _busy blocks re-entry while it runs.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using ValvaVo;
using BelleRio;
using BelleRio.Feature;
using System;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using Window = System.Windows.Window;
using Task = System.Threading.Tasks.Task;

namespace GarsaTix
{
    public class FeaturesPalette : PaletteSet
    {
        /// <summary>
        /// Opened once per palette and reused by every command, view-model and rebuild, so entity
        /// changes tracked by one command stay in it until some later SaveChanges call.
        /// </summary>
        private readonly ModelContext _context;
        /// <summary>
        /// True while CommandEnded rebuilds a solid, so that modifications made by the rebuild
        /// itself are neither recorded by Db_ObjectModified nor start a second rebuild.
        /// </summary>
        private bool _busy;
        /// <summary>
        /// Cable chosen in the last confirmed TortazoLeader run; TortazoCurrent reuses it without
        /// showing the selection window again.
        /// </summary>
        private CablesViewModel.CableViewModel _currentCable;
        /// <summary>
        /// Most recently modified tagged path curve, or Null when no rebuild is pending. Only one
        /// id is kept, so when several tagged curves change in one command, only the last one is
        /// rebuilt.
        /// </summary>
        private ObjectId _modifiedPathId = ObjectId.Null;

        /// <summary>
        /// Builds the view-model over the shared context and binds it as the insert control's data
        /// context. It then subscribes to the view-model's two insert events and adds the control
        /// as the palette's visual.
        /// </summary>
        public FeaturesPalette() : base("TORTAZO Features", "TortazoFeatures", new Guid("554DE732-36B3-4849-97E9-5B3C04759AB8"))
        {
            FunctionsAssemblyResolver.RedirectAssembly();
            _context = CatalogCommands.OpenContext();

            // ViewModel
            var featuresViewModel = new FeaturesViewModel(_context);

            // Attach View
            var control = new FeatureInsertControl();
            control.DataContext = featuresViewModel;

            // Events
            featuresViewModel.InsertVm += Vm_InsertVm;
            featuresViewModel.InsertLineVm += Vm_InsertLineVm;

            // Palette
            Style = PaletteSetStyles.ShowAutoHideButton
                    | PaletteSetStyles.ShowCloseButton
                    | PaletteSetStyles.ShowPropertiesMenu;
            MinimumSize = new Size(250, 150);
            AddVisual("TORTAZO Features", control);
        }

        [CommandMethod("TORTAZOFeatures")]
        public void ShowPalette()
        {
            Visible = true;
        }
        
        /// <summary>
        /// Shows the cable selection window, modal and owned by the main window, with Guid.Empty in
        /// the position where TortazoLeaderByType passes a typed cable type guid. A confirmed
        /// choice is remembered and a leader is created for it.
        /// </summary>
        [CommandMethod("TortazoLeader")]
        public void TortazoLeader()
        {
            try
            {
                var vm = new CablesViewModel(_context, Guid.Empty);
                var select = new SelectCableWindow(vm);
                if (Application.ShowModalWindow(Application.MainWindow.Handle, select, true) == true)
                {
                    // A confirmed dialog without a selected cable returns before SaveChanges and
                    // leaves the remembered cable unchanged; a cancelled dialog still reaches
                    // SaveChanges.
                    if (vm.CurrentCable == null) return;
                    _currentCable = vm.CurrentCable;
                    CadFeatureBlock.CreateTortazoLeader(_currentCable);
                }
                _context.SaveChanges();
            }
            catch (System.Exception ex)
            {
                // Exceptions are only written to the command line, so they do not propagate out of
                // the command.
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nError: " + ex);
            }
        }

        [CommandMethod("TortazoCurrent")]
        public void TortazoLeaderCurrent()
        {
            try
            {
                // On first use, before any cable has been chosen, this falls through to the full
                // selection flow so the user picks one.
                if (_currentCable == null)
                {
                    TortazoLeader();
                    return;
                }
                CadFeatureBlock.CreateTortazoLeader(_currentCable);
            }
            catch (System.Exception ex)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nError: " + ex);
            }
        }

        /// <summary>
        /// Works like TortazoLeader, but the user first types a cable type guid. A cancelled
        /// prompt, empty text or text that is not a guid ends the command silently. Here the window
        /// has no owner handle, the cable is not remembered, and exceptions are not caught.
        /// </summary>
        [CommandMethod("TortazoLeaderByType")]
        public async void TortazoLeaderByType()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            var result = ed.GetString(new PromptStringOptions($"\nAngi CableTypeGuid:") { AllowSpaces = false });
            if (result.Status != PromptStatus.OK) return;
            if (string.IsNullOrEmpty(result.StringResult)) return;
            if (!Guid.TryParse(result.StringResult, out var cableTypeGuid)) return;

            var vm = new CablesViewModel(_context, cableTypeGuid);
            var select = new SelectCableWindow(vm);
            if (Application.ShowModalWindow(select) == true)
            {
                if (vm.CurrentCable == null) return;
                CadFeatureBlock.CreateTortazoLeader(vm.CurrentCable);
            }
            _context.SaveChanges();
        }

        /// <summary>
        /// Inserts a feature whose guid is typed at the prompt. Block features are created
        /// directly, and parametric features are created only after the parameter dialog is
        /// confirmed. InitEvents runs only on paths that reach the end, not after an unknown guid
        /// or a cancelled dialog.
        /// </summary>
        [CommandMethod("TORTAZOBlokk")]
        public async void InsertBlockAsync()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            var result = ed.GetString(new PromptStringOptions($"\nAngi FeatureGuid:") { AllowSpaces = false });
            if (result.Status != PromptStatus.OK) return;
            if (string.IsNullOrEmpty(result.StringResult)) return;
            if (!Guid.TryParse(result.StringResult, out var featureGuid)) return;

            // Finn feature fra Db
            var feature = await _context.Features.FirstOrDefaultAsync(f => f.FeatureGuid == featureGuid);
            if (feature == null)
            {
                ed.WriteMessage("\nTORTAZO blokk ble ikke funnet!");
                return;
            }
            // A feature of any other type matches neither case and only reattaches the handlers.
            switch (feature)
            {
                case FeatureBlock fblk:
                    CadFeatureBlock.CreateBlock(fblk);
                    break;

                case FeatureParametric fpar:
                    {
                        var featureParamViewModel = new FeatureParamViewModel(fpar, _context);
                        var window = new FeatureParamWindow(featureParamViewModel) { };
                        if (window.ShowDialog() != true) return;
                        // The chosen layer is matched by LayerGuid, and the pattern also requires
                        // a CadLayer. When nothing matches, no object is created and no message is
                        // shown.
                        if (_context.Layers.FirstOrDefault(l => l.LayerGuid == featureParamViewModel.Layer.LayerGuid) is CadLayer cadLayer)
                        {
                            CadFeatureParametric.CreateParamObject(fpar, featureParamViewModel, cadLayer);
                        }
                        break;
                    }
            }
            InitEvents();
        }

        /// <summary>
        /// Starts tracking edits to tagged path curves in the active document without inserting
        /// anything; repeated runs still leave one subscription per handler.
        /// </summary>
        [CommandMethod("TORTAZOSync")]
        public void TortazoLineUpdate()
        {
            InitEvents();
        }

        /// <summary>
        /// Uses the same guid prompt as TORTAZOBlokk, but detaches the handlers before creating
        /// anything, so building the swept solid does not queue a rebuild. Each early return, and
        /// the exception path around CreateParamLine, reattaches them before leaving.
        /// </summary>
        [CommandMethod("TORTAZOLine")]
        public async void InsertLineAsync()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;
            var result = ed.GetString(new PromptStringOptions($"\nAngi FeatureGuid:") { AllowSpaces = false });
            if (result.Status != PromptStatus.OK) return;
            if (string.IsNullOrEmpty(result.StringResult)) return;
            if (!Guid.TryParse(result.StringResult, out var featureGuid)) return;

            // Stop events
            StopEvents();

            var feature = await _context.Features.FirstOrDefaultAsync(f => f.FeatureGuid == featureGuid);
            if (feature == null)
            {
                ed.WriteMessage("\nTORTAZO blokk ble ikke funnet!");
                InitEvents();
                return;
            }
            switch (feature)
            {
                case FeatureBlock fblk:
                    CadFeatureBlock.CreateBlock(fblk);
                    break;

                case FeatureParametric fpar:
                    {
                        var featureParamViewModel = new FeatureParamViewModel(fpar, _context);
                        var window = new FeatureParamWindow(featureParamViewModel) { };
                        if (window.ShowDialog() != true)
                        {
                            InitEvents();
                            return;
                        }

                        // Select line to sweep along
                        var pe = new PromptEntityOptions("\nSelect path along which to sweep: ");
                        pe.SetRejectMessage("\nEntity must be a curve.");
                        pe.AddAllowedClass(typeof(Curve), false);
                        var pr = ed.GetEntity(pe);
                        if (pr.Status != PromptStatus.OK)
                        {
                            InitEvents();
                            return;
                        }
                        var lineId = pr.ObjectId;

                        if (_context.Layers.FirstOrDefault(l => l.LayerGuid == featureParamViewModel.Layer.LayerGuid) is CadLayer cadLayer)
                        {
                            try
                            {
                                // ObjectId.Null is passed for a fresh insert; UpdateSolid passes
                                // the existing block reference id in this position instead.
                                CadFeatureParametricLine.CreateParamLine(fpar, featureParamViewModel, lineId, ObjectId.Null, cadLayer);
                            }
                            catch
                            {
                                // Handlers are reattached before the exception is rethrown, so a
                                // failed sweep does not leave path edits untracked.
                                InitEvents();
                                throw;
                            }
                        }
                        break;
                    }
            }
            InitEvents();
        }

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls never stack duplicate
        /// subscriptions. Only the document active at the time of the call is affected.
        /// </summary>
        private void InitEvents()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            db.ObjectModified -= Db_ObjectModified;
            db.ObjectModified += Db_ObjectModified;
            doc.CommandEnded -= Doc_CommandEnded;
            doc.CommandEnded += Doc_CommandEnded;
        }
        /// <summary>
        /// Detaches both handlers from the active document; removing a handler that was never added
        /// does nothing.
        /// </summary>
        private void StopEvents()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            db.ObjectModified -= Db_ObjectModified;
            doc.CommandEnded -= Doc_CommandEnded;
        }

        /// <summary>
        /// The rebuild is deferred to the end of the command, and ObjectModified only records the
        /// id. The pending id is cleared in finally, so a failing rebuild is not retried on the
        /// next command.
        /// </summary>
        private void Doc_CommandEnded(object sender, CommandEventArgs e)
        {
            if (_modifiedPathId == ObjectId.Null || _busy) return;
            _busy = true;
            try
            {
                UpdateSolid(_modifiedPathId);
            }
            finally
            {
                _modifiedPathId = ObjectId.Null;
                _busy = false;
            }
        }

        /// <summary>
        /// Records a curve only if it carries xdata for Cad.APP_NAME. Dragging a grip on a tagged
        /// polyline sets the pending id to that polyline, while edits to untagged curves or
        /// non-curves are ignored. Nothing is recorded while a rebuild runs.
        /// </summary>
        private void Db_ObjectModified(object sender, ObjectEventArgs e)
        {
            if (_busy) return;
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            if (e.DBObject is not Curve) return;
            using var xdata = e.DBObject.GetXDataForApplication(Cad.APP_NAME);
            if (xdata == null) return;

            _modifiedPathId = e.DBObject.ObjectId;
            ed.WriteMessage("\nTORTAZO line modified");
        }

        /// <summary>
        /// Handles the palette's insert request by looking the feature up by the view-model's guid;
        /// an unknown guid yields null, which matches no case. Parametric features go through the
        /// dialog and layer check as in TORTAZOBlokk. Block creation runs through
        /// ExecuteInCommandContextAsync, so it executes in a command context even though it is
        /// started from a palette event.
        /// </summary>
        async void Vm_InsertVm(object sender, FeaturesViewModel.FeatureEventArgs e)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            var featureVm = e.FeatureViewModel;
            if (featureVm == null) return;
            ed.WriteMessage("TORTAZO insert " + featureVm.Name + "\n");

            // Finn feature fra Db
            var feature = _context.Features.FirstOrDefault(f => f.FeatureGuid == featureVm.FeatureGuid);

            switch (feature)
            {
                case FeatureParametric fpar:
                    {
                        var featureParamViewModel = new FeatureParamViewModel(fpar, _context);
                        var window = new FeatureParamWindow(featureParamViewModel) { };
                        if (window.ShowDialog() != true) return;

                        if (_context.Layers.FirstOrDefault(l => l.LayerGuid == featureParamViewModel.Layer.LayerGuid) is CadLayer cadLayer)
                        {
                            CadFeatureParametric.CreateParamObject(fpar, featureParamViewModel, cadLayer);
                        }
                        break;
                    }
                case FeatureBlock fblk:
                    try
                    {
                        // Exceptions from block creation are caught and written to the command
                        // line; the parametric branch above has no such handling.
                        await Application.DocumentManager.ExecuteInCommandContextAsync(async obj =>
                        {
                            CadFeatureBlock.CreateBlock(fblk);
                        }, null);
                    }
                    catch (System.Exception ex)
                    {
                        ed.WriteMessage("\nError: " + ex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Palette counterpart of TORTAZOLine for parametric features only; block features and
        /// unknown guids do nothing. Handlers are detached just around CreateParamLine and
        /// reattached in finally. A cancelled path pick also calls InitEvents.
        /// </summary>
        async void Vm_InsertLineVm(object sender, FeaturesViewModel.FeatureEventArgs e)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            var featureVm = e.FeatureViewModel;
            if (featureVm == null) return;
            ed.WriteMessage("TORTAZO insert " + featureVm.Name + "\n");

            // Finn feature fra Db
            var feature = _context.Features.FirstOrDefault(f => f.FeatureGuid == featureVm.FeatureGuid);

            switch (feature)
            {
                case FeatureParametric featP:
                    {
                        var featureParamViewModel = new FeatureParamViewModel(featP, _context);
                        var window = new FeatureParamWindow(featureParamViewModel) { };
                        if (window.ShowDialog() != true) return;

                        if (_context.Layers.FirstOrDefault(l => l.LayerGuid == featureParamViewModel.Layer.LayerGuid) is CadLayer cadLayer)
                        {
                            // Select line to sweep along
                            var pe = new PromptEntityOptions("\nSelect path along which to sweep: ");
                            pe.SetRejectMessage("\nEntity must be a curve.");
                            pe.AddAllowedClass(typeof(Curve), false);
                            var pr = ed.GetEntity(pe);
                            if (pr.Status != PromptStatus.OK)
                            {
                                InitEvents();
                                return;
                            }
                            var lineId = pr.ObjectId;
                            StopEvents();
                            try
                            {
                                CadFeatureParametricLine.CreateParamLine(featP, featureParamViewModel, lineId, ObjectId.Null, cadLayer);
                            }
                            finally
                            {
                                InitEvents();
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the solid for a modified path curve from the xdata stored on it. At least six
        /// values are required: index 1 holds the block reference handle in hexadecimal, index 2
        /// the feature guid, and indexes 3 to 5 integer codes for insertion point X, Y and Z. Index
        /// 0 is not read. The block reference's current attribute values become the parameters, and
        /// CreateParamLine rebuilds along the curve using the existing block reference id. Any
        /// missing or mismatched piece ends the method quietly.
        /// </summary>
        private void UpdateSolid(ObjectId objectId)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;

            if (_context == null) return;
            TypedValue[] values;
            // A curve without xdata for the app ends here, and the transaction is disposed without
            // a commit.
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var obj = tr.GetObject(objectId, OpenMode.ForWrite);
                using var resbuf = obj.GetXDataForApplication(Cad.APP_NAME);
                if (resbuf == null) return;
                values = resbuf.AsArray();
                tr.Commit();
            }
            // Fewer than six values cannot describe a solid, so nothing is rebuilt.
            if (values.Length < 6) return;
            var tv = values[1];
            // The handle text is read as base 16; for example "2A3F" becomes 10815. Text that is
            // not hexadecimal makes Convert.ToInt64 throw out of the rebuild.
            long handleValue = Convert.ToInt64(tv.Value.ToString(), 16);
            var blockHandle = new Handle(handleValue);
            tv = values[2];
            if (!Guid.TryParse((string)tv.Value, out var featureGuid)) return;

            var feature = _context.Features.FirstOrDefault(f => f.FeatureGuid == featureGuid);
            if (feature == null) return;

            var fPar = feature as FeatureParametric;
            if (fPar == null) return;

            // If the handle is unknown in this database or its object is erased, there are no
            // attributes to read, so the rebuild is skipped.
            if (!doc.Database.TryGetObjectId(blockHandle, out ObjectId blockReferenceId)) return;
            if (blockReferenceId.IsErased) return;


            var featureParamViewModel = new FeatureParamViewModel(fPar, _context);

            tv = values[3];
            // Each code is applied only when its value parses as an integer. Otherwise the
            // view-model keeps whatever value it had after construction.
            if (int.TryParse(tv.Value.ToString(), out int v)) featureParamViewModel.InsertionPointX = (FeatureTypeParametric.InsertionPointXEnum)v;

            tv = values[4];
            if (int.TryParse(tv.Value.ToString(), out v)) featureParamViewModel.InsertionPointY = (FeatureTypeParametric.InsertionPointYEnum)v;

            tv = values[5];
            if (int.TryParse(tv.Value.ToString(), out v)) featureParamViewModel.InsertionPointZ = (FeatureTypeParametric.InsertionPointZEnum)v;

            // Update attribute values
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var obj = tr.GetObject(blockReferenceId, OpenMode.ForWrite);
                if (obj == null) return;
                if (obj is not BlockReference blkRef) return;
                foreach (ObjectId id in blkRef.AttributeCollection)
                {
                    var entity = tr.GetObject(id, OpenMode.ForRead) as AttributeReference;
                    if (entity != null)
                    {
                        foreach (var attrVm in featureParamViewModel.Attributes)
                        {
                            if (string.Compare(attrVm.ShortName, entity.Tag, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                if (attrVm is FeatureParamViewModel.AttributeParamViewModel attrParamVm)
                                {
                                    if (double.TryParse(entity.TextString, out var vt))
                                    {
                                        attrParamVm.Value = vt;
                                    }
                                }
                                else
                                {
                                    if (attrVm is FeatureParamViewModel.AttributeStringViewModel attrStringVm)
                                    {
                                        attrStringVm.Value = entity.TextString;
                                    }
                                }
                            }
                        }
                    }
                }
                tr.Commit();
            }

            // Uses the same layer rule as the inserts: if no CadLayer has the view-model's layer
            // guid, nothing is rebuilt.
            if (_context.Layers.FirstOrDefault(l => l.LayerGuid == featureParamViewModel.Layer.LayerGuid) is CadLayer cadLayer)
            {
                CadFeatureParametricLine.CreateParamLine(fPar, featureParamViewModel, objectId, blockReferenceId, cadLayer);
            }
            // Because InitEvents removes each handler before adding it, calling it here leaves
            // exactly one subscription per handler.
            InitEvents();
        }
    }
}
