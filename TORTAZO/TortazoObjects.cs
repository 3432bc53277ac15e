/*
 * Mirrors the attributed block references of the active AutoCAD drawing into a shared
 * TortazoModel, shows them in a bottom-docked palette with two tabs, and writes edits made in the
 * palette back to the blocks. TortazoTabell builds the palette and its controls, then subscribes
 * application, document-manager and per-document events. Each switch of the current document
 * clears the model and rebuilds it from model space, and database events keep it in step after
 * that. Blocks with NS_Kode and Produkt_Navn tags are Tortazo objects, and that test runs first;
 * blocks with Ford, Kurs and Sikr are line objects. Other commands set up tool palettes and plot
 * paths, number attributes in sequence, and replace attribute values in bulk from a delimited
 * file.
 */
#pragma warning disable IDE0010
#pragma warning disable IDE0060
#pragma warning disable IDE1006
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Internal;
using System.IO;
using TortazoExport;
using TortazoModel;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Collections.Generic;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Matrix = Autodesk.AutoCAD.Geometry.Matrix3d;
using Vector = Autodesk.AutoCAD.Geometry.Vector3d;
using Exception = System.Exception;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
#pragma warning restore IDE0060
using TORTAZO.Properties;




namespace TORTAZO
{
    /// <summary>
    /// Holds the palette, its two tab controls and the model they share. The event subscriptions
    /// point at this instance's methods, so they can only be removed through the same instance.
    /// </summary>
    public class TortazoObjects
    {
        /// <summary>
        /// Created on the first TortazoTabell call and reused after that; while it is null, neither
        /// the palette nor any of its event wiring exists.
        /// </summary>
        private PaletteSet _paletteSet;
        /// <summary>
        /// Both tab controls are built with the same _tortazoModel instance, so a change to the
        /// model's lists is seen by both tabs.
        /// </summary>
        private TortazoObjectsControl _tortazoObjectsControl;
        private LineObjectsControl _lineObjectsControl;
        /// <summary>
        /// Set once ImpliedSelectionChanged has been attached to _eventsDocument;
        /// UnloadDocumentEvents removes that handler only while this is true, then resets it.
        /// </summary>
        private bool _addedImpliedSelectionChanged;
        /// <summary>
        /// The document whose database and editor events are currently attached. It is kept
        /// separately because, by the time DocumentBecameCurrent runs, MdiActiveDocument already
        /// points at the new document, and the handlers still have to be removed from the old one.
        /// </summary>
        private Document _eventsDocument;
        /// <summary>
        /// Difference in Z, in drawing units, below which UpdateTortazoObject leaves a block's
        /// elevation alone, so tiny floating-point differences do not move the block.
        /// </summary>
        private const double TOLERANCE = 0.001;
        /// <summary>
        /// Folder-name marker that RemovePrinterStyleSheetDir looks for in printer style sheet path
        /// entries.
        /// </summary>
        private const string TORTAZO2027 = "TORTAZO2027";
        /// <summary>
        /// Bundle folder relative to Program Files; GetTortazoPath joins the two, and
        /// SetTortazoPath adds the TEMPLATE and PLOT subfolders below it.
        /// </summary>
        private const string TORTAZO_PATH = "Autodesk\\ApplicationPlugins\\TORTAZO2027.bundle";
        /// <summary>
        /// Separator of AutoCAD's multi-entry path strings, used to split and rejoin
        /// PrinterStyleSheetPath.
        /// </summary>
        private const string PATH_SEPARATOR = ";";
        /// <summary>
        /// Set after TortazoToolPaletteGroup has run the one-time path setup and palette
        /// initialization, so a later failed lookup does not repeat that work.
        /// </summary>
        private bool _tortazoToolPaletteInit;
        /// <summary>
        /// Shared model of Tortazo and line objects. TortazoTabell replaces this instance before it
        /// creates the controls, and the lists are cleared and refilled on each document switch.
        /// Every lookup into the lists matches on handle text produced by Handle.ToString().
        /// </summary>
        private TortazoModel.TortazoModel _tortazoModel = new TortazoModel.TortazoModel();
		
		#region Constructors

        /// <summary>
        /// Loads ToolPaletteWrapper.dll from a Win64 subfolder, named after AutoCAD's major
        /// version, next to this assembly. This happens before the tool-palette commands use
        /// ToolPaletteWrapper.MyUtilities.
        /// </summary>
        public TortazoObjects()
        {
            var currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // GetDirectoryName returns null for a root or empty location; in that case the wrapper
            // assembly is not loaded here.
            if (currentLocation == null)
            {
                return;
            }

            // The version part of the path is formatted with the invariant culture, so the folder
            // name does not depend on regional settings. LoadFrom throws when the file is missing,
            // and that exception leaves the constructor.
            var asm = Assembly.LoadFrom(Path.Combine(currentLocation, "Win64",
                Autodesk.AutoCAD.ApplicationServices.Core.Application.Version.Major.ToString(System.Globalization.CultureInfo.InvariantCulture),
                "ToolPaletteWrapper.dll"));

            AppDomain.CurrentDomain.Load(asm.GetName());
            asm.GetType("ToolPaletteWrapper.MyUtilities");
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// Opens the palette. The first call builds the palette set, the model, both controls and
        /// all event wiring; later calls only make the existing palette visible again. Exceptions
        /// during creation are swallowed.
        /// </summary>
        [CommandMethod("TortazoTabell")]
        public void TortazoTabell()
        {
            try
            {
                if (_paletteSet == null)
                {
                    // The fixed Guid is the identity AutoCAD uses to save and restore this palette
                    // set's size, docking and visibility between sessions.
                    _paletteSet = new PaletteSet("Tortazo", new Guid("14668EA7-D275-41CA-BE89-9ECC34357141")) { Dock = DockSides.Bottom };
                    // A fresh model is created before the controls, because both controls receive
                    // this instance and share it with the event handlers.
                    _tortazoModel = new TortazoModel.TortazoModel();
                    LoadDocumentEvents();
                    _tortazoObjectsControl = new TortazoObjectsControl(_tortazoModel);
                    _lineObjectsControl = new LineObjectsControl(_tortazoModel);
                    _paletteSet.Add("Tortazo", _tortazoObjectsControl);
                    _paletteSet.Add("Enlinje", _lineObjectsControl);
                    // With ShowCloseButton, closing only hides the set, which is why later calls
                    // just set Visible instead of rebuilding.
                    _paletteSet.Style =
                        PaletteSetStyles.Snappable |
                        PaletteSetStyles.ShowCloseButton |
                        PaletteSetStyles.ShowPropertiesMenu;

                    _paletteSet.Icon = Resources.TORTAZO;
                    // A width of 0 leaves the width unconstrained, while the bottom-docked palette
                    // keeps at least 153 pixels of height.
                    _paletteSet.MinimumSize = new Size(0, 153);

                    // Control and manager events are wired only here, because this block runs only
                    // while _paletteSet is null; repeated TortazoTabell calls therefore never add
                    // them twice.
                    LoadAppAndDocManagerEvents();
                    // Both controls now exist, so this call gets past its null guards, fills the
                    // model from the current drawing and attaches the document events.
                    LoadDocumentEvents();
                }

                // Runs on every call, so reissuing the command reopens a palette the user closed.
                _paletteSet.Visible = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Rebuilds the model from the current drawing before passing it to
        /// SymbolTable.UpdateSymbolTable, so the list reflects model space even when the palette
        /// has never been opened.
        /// </summary>
        [CommandMethod("TortazoSymbolliste")]
        public void UpdateSymbolTable()
        {
            PopulateTortazoDatabase();
            SymbolTable.SymbolTable.UpdateSymbolTable(_tortazoModel);
        }


        /// <summary>
        /// Needs both controls to exist, since their events are attached here; TortazoTabell calls
        /// it only after creating them.
        /// </summary>
        private void LoadAppAndDocManagerEvents()
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.QuitWillStart += Application_QuitWillStart;
            var documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            documentManager.DocumentToBeDestroyed += DocumentManager_DocumentToBeDestroyed;
            documentManager.DocumentBecameCurrent += DocumentManager_DocumentBecameCurrent;
            _tortazoObjectsControl.TortazoObjectClicked += TortazoObjectsControl_TortazoObjectClicked;
            _tortazoObjectsControl.TortazoObjectChanged += TortazoObjectsControl_TortazoObjectChanged;
            _tortazoObjectsControl.TortazoObjectShowAll += TortazoObjectsControl_TortazoObjectShowAll;

            _lineObjectsControl.LineObjectClicked += LineObjectsControl_LineObjectClicked;
            _lineObjectsControl.LineObjectChanged += LineObjectsControl_LineObjectChanged;
            _lineObjectsControl.LineObjectShowAll += LineObjectsControl_LineObjectShowAll;
        }

        /// <summary>
        /// Runs when the application starts quitting. It first detaches the current document's
        /// events, then the document-manager and control events; any failure is swallowed.
        /// </summary>
        private void UnloadDocManagerEvents()
        {
            try
            {
                UnloadDocumentEvents();
                var documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
                documentManager.DocumentToBeDestroyed -= DocumentManager_DocumentToBeDestroyed;
                documentManager.DocumentBecameCurrent -= DocumentManager_DocumentBecameCurrent;
                _tortazoObjectsControl.TortazoObjectClicked -= TortazoObjectsControl_TortazoObjectClicked;
                _tortazoObjectsControl.TortazoObjectChanged -= TortazoObjectsControl_TortazoObjectChanged;
                _tortazoObjectsControl.TortazoObjectShowAll -= TortazoObjectsControl_TortazoObjectShowAll;

                _lineObjectsControl.LineObjectClicked -= LineObjectsControl_LineObjectClicked;
                _lineObjectsControl.LineObjectChanged -= LineObjectsControl_LineObjectChanged;
                _lineObjectsControl.LineObjectShowAll -= LineObjectsControl_LineObjectShowAll;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Rebuilds the model from the current drawing, calls ShowCurrentSelection(null) on both
        /// tabs, and attaches database, editor and document handlers. Each subscription is removed
        /// before it is added, so repeated calls (from ShowAll or document switches) leave at most
        /// one copy of each handler on the document. Returns without doing anything while either
        /// control or the active document is missing.
        /// </summary>
        private void LoadDocumentEvents()
        {
            try
            {
                // The controls exist only after TortazoTabell, so document switches that happen
                // before the palette has been opened do nothing here.
                if (_tortazoObjectsControl == null) {return;}
                if (_lineObjectsControl == null) {return;}

                var documentManager = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
                var activeDocument = documentManager.MdiActiveDocument;
                // With no active document, for example when every drawing is closed, nothing is
                // attached and _eventsDocument keeps its previous value.
                if (activeDocument == null) { return; }

                PopulateTortazoDatabase();
                _tortazoObjectsControl.ShowCurrentSelection(null);
                _lineObjectsControl.ShowCurrentSelection(null);

                // Remembered so that UnloadDocumentEvents can detach from this document even after
                // another one has become current.
                _eventsDocument = activeDocument;
                var db = activeDocument.Database;
                db.ObjectAppended -= Database_ObjectAppended;
                db.ObjectAppended += Database_ObjectAppended;
                db.ObjectErased -= Database_ObjectErased;
                db.ObjectErased += Database_ObjectErased;
                db.ObjectReappended -= Database_ObjectReappended;
                db.ObjectReappended += Database_ObjectReappended;
                db.ObjectUnappended -= Database_ObjectUnappended;
                db.ObjectUnappended += Database_ObjectUnappended;
                db.ObjectModified -= database_ObjectModified;
                db.ObjectModified += database_ObjectModified;
                activeDocument.Editor.PointMonitor -= editor_PointMonitor;
                activeDocument.Editor.PointMonitor += editor_PointMonitor;
                activeDocument.ImpliedSelectionChanged -= MdiActiveDocument_ImpliedSelectionChanged;
                activeDocument.ImpliedSelectionChanged += MdiActiveDocument_ImpliedSelectionChanged;
                if (!_addedImpliedSelectionChanged)
                {
                    _addedImpliedSelectionChanged = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Clears both model lists first, even when no events are attached, so objects of a drawing
        /// that is closing or being left do not stay in the model. It then detaches from
        /// _eventsDocument, the document recorded when attaching, not the one that is current now.
        /// </summary>
        private void UnloadDocumentEvents()
        {
            try
            {
                _tortazoModel.TortazoObjects.Clear();
                _tortazoModel.LineObjects.Clear();

                if (_tortazoObjectsControl == null) {return;}

                var activeDocument = _eventsDocument;
                if (activeDocument == null) { return; }

                var db = activeDocument.Database;
                db.ObjectAppended -= Database_ObjectAppended;
                db.ObjectErased -= Database_ObjectErased;
                db.ObjectReappended -= Database_ObjectReappended;
                db.ObjectUnappended -= Database_ObjectUnappended;
                db.ObjectModified -= database_ObjectModified;
                activeDocument.Editor.PointMonitor -= editor_PointMonitor;
                // ImpliedSelectionChanged is removed only when the flag says it was added, and the
                // flag is reset for the next LoadDocumentEvents.
                if (_addedImpliedSelectionChanged)
                {
                    activeDocument.ImpliedSelectionChanged -= MdiActiveDocument_ImpliedSelectionChanged;
                    _addedImpliedSelectionChanged = false;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region Event Handlers

        /// <summary>
        /// The order matters: unloading clears the model and removes the handlers from the previous
        /// document, and loading then refills the model from the newly current drawing and attaches
        /// to it.
        /// </summary>
        private void DocumentManager_DocumentBecameCurrent(object sender, DocumentCollectionEventArgs e)
        {
            UnloadDocumentEvents();
            LoadDocumentEvents();
        }

        /// <summary>
        /// Empties the model and detaches from the remembered document; if another document then
        /// becomes current, DocumentBecameCurrent loads it.
        /// </summary>
        private void DocumentManager_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            UnloadDocumentEvents();
        }

        private void Application_QuitWillStart(object sender, EventArgs e)
        {
            UnloadDocManagerEvents();
        }

        /// <summary>
        /// Show-all rebuilds the model from model space and calls ShowCurrentSelection(null) again.
        /// Re-attaching the handlers along the way adds no duplicates, because each one is removed
        /// before it is added.
        /// </summary>
        private void TortazoObjectsControl_TortazoObjectShowAll(object sender, EventArgs e)
        {
            LoadDocumentEvents();
        }

        /// <summary>
        /// Edits on read-only objects, such as blocks inside external references, are dropped here,
        /// so nothing is written back for them.
        /// </summary>
        private void TortazoObjectsControl_TortazoObjectChanged(object sender, TortazoObjectsControl.TortazoObjectChangeEventArgs e)
        {
            if (e.m_TortazoObject.ReadOnly) { return;}
            UpdateTortazoObject(e.m_TortazoObject);
        }

        /// <summary>
        /// The control reports the object by its handle text. The handle is resolved in the active
        /// drawing, and the entity is flashed three times (100 ms lit, 50 ms dark). Any failure,
        /// such as a handle that does not exist in this drawing or an entity that cannot be opened
        /// for write, is ignored.
        /// </summary>
        private void TortazoObjectsControl_TortazoObjectClicked(object sender, TortazoObjectsControl.TortazoObjectEventArgs e)
        {
            try
            {
                FlickObject(GetObjectId(e.ObjectId), 3, 100, 50);
            }
            catch
            {
                // ignored
            }
        }

        private void LineObjectsControl_LineObjectShowAll(object sender, EventArgs e)
        {
            LoadDocumentEvents();
        }

        /// <summary>
        /// UpdateLineObject checks ReadOnly itself, so this handler passes every change through.
        /// </summary>
        private void LineObjectsControl_LineObjectChanged(object sender, LineObjectsControl.LineObjectChangeEventArgs e)
        {
            UpdateLineObject(e.m_LineObject);
        }

        /// <summary>
        /// Flashes the entity the same way as a Tortazo object, using the line object's handle
        /// text.
        /// </summary>
        private void LineObjectsControl_LineObjectClicked(object sender, LineObjectsControl.LineObjectEventArgs e)
        {
            try
            {
                FlickObject(GetObjectId(e.ObjectId), 3, 100, 50);
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region Tortazo Objects methods

        /// <summary>
        /// Turns handle text produced by Handle.ToString() back into an ObjectId in the current
        /// drawing. Handles print as hexadecimal, so "2F1" parses to 753. Text that is not hex
        /// makes Int64.Parse throw; the click handlers here catch that.
        /// </summary>
        internal static ObjectId GetObjectId(string stringObjectId)
        {

            // Resolves against the current document only, so a handle that came from another open
            // drawing will not point at that drawing's object.
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var hexadecimalValue = Int64.Parse(stringObjectId, System.Globalization.NumberStyles.HexNumber);
            var handle = new Handle(hexadecimalValue);
            return db.GetObjectId(false, handle, 0);

        }
        /// <summary>
        /// Blinks an entity. In each of flashCount rounds it highlights the entity, refreshes the
        /// screen, sleeps highlightDelay ms, unhighlights it, refreshes and sleeps unhighlightDelay
        /// ms. With 3, 100 and 50 the call blocks the UI thread for about 3 × 150 = 450 ms. Each
        /// half commits before calling UpdateScreen, so the refresh shows the committed state.
        /// </summary>
        private static void FlickObject(ObjectId id, int flashCount, int highlightDelay, int unhighlightDelay)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            for (int i = 0; i < flashCount; i++)
            {
                // A document lock is needed because the call starts from a palette event in
                // application context, not from inside a command.
                using (doc.LockDocument())
                {
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        Entity ent = (Entity)trans.GetObject(id, OpenMode.ForWrite);
                        ObjectId[] idArray = { id };
                        // A null subentity with the entity's own id as the only path element
                        // addresses the whole entity rather than one of its edges or faces.
                        SubentityId subentId = new SubentityId(SubentityType.Null, IntPtr.Zero);
                        FullSubentityPath fullPath = new FullSubentityPath(idArray, subentId);
                        ent.Highlight(fullPath, true);
                        trans.Commit();
                    }
                }

                doc.Editor.UpdateScreen();
                System.Threading.Thread.Sleep(highlightDelay);

                using (doc.LockDocument())
                {
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        Entity ent = (Entity)trans.GetObject(id, OpenMode.ForWrite);
                        ObjectId[] idArray = { id };
                        SubentityId subentId = new SubentityId(SubentityType.Null, IntPtr.Zero);
                        FullSubentityPath fullPath = new FullSubentityPath(idArray, subentId);
                        ent.Unhighlight(fullPath, true);
                        // Marking the graphics as modified makes AutoCAD redraw the entity, so the
                        // unhighlighted state appears on screen.
                        ent.RecordGraphicsModified(true);
                        trans.Commit();
                    }
                }

                doc.Editor.UpdateScreen();
                System.Threading.Thread.Sleep(unhighlightDelay);
            }
        }

        /// <summary>
        /// Passes the current pickfirst selection to both tabs as a list of handle texts. Only
        /// block references are kept; a selection containing no blocks produces an empty list, not
        /// null. When nothing is selected, SelectImplied gives no Value and the tabs are left
        /// unchanged.
        /// </summary>
        private void MdiActiveDocument_ImpliedSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var document = sender as Document;
                if (document == null) { return;}

                var selectionResult = document.Editor.SelectImplied();
                if (selectionResult == null) {return;}
                if (selectionResult.Value == null) {return;}

                // The transaction is used only for reading; the commit just ends it.
                using (var trans = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    var objectIds = selectionResult.Value.GetObjectIds();
                    var currentSelection = new List<string>();
                    // Count and the array from GetObjectIds have the same length, so indexing by i
                    // visits each selected entity once.
                    for (var i = 0; i < selectionResult.Value.Count; i++)
                    {
                        var autocadObjectId = objectIds[i];
                        var blockReference = trans.GetObject(autocadObjectId, OpenMode.ForRead);
                        if (blockReference is not BlockReference)
                        {
                            continue;
                        }

                        currentSelection.Add(blockReference.Handle.ToString());
                    }

                    _tortazoObjectsControl.ShowCurrentSelection(currentSelection);
                    _lineObjectsControl.ShowCurrentSelection(currentSelection);
                    trans.Commit();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        
        /// <summary>
        /// Runs on every cursor move. For each entity path under the cursor it opens the first id
        /// of the path, the outermost object. If that object is a block reference whose handle is
        /// in the model, the matching tab is asked to show it; Tortazo objects are looked up before
        /// line objects. The loop stops at the first path for which a tab's Show method returns
        /// true. Exceptions are swallowed so they do not propagate into AutoCAD's point monitoring.
        /// </summary>
        void editor_PointMonitor(object sender, PointMonitorEventArgs e)
        {
            try
            {
                var found = false;
                var pickedEntities = e.Context.GetPickedEntities();
                foreach (FullSubentityPath path in pickedEntities)
                {
                    ObjectId[] ids = path.GetObjectIds();
                    // A path with no object ids has nothing to open, so it is skipped.
                    if (ids.Length == 0)
                    {
                        continue;
                    }

                    using (var transaction = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                    {
                        if (transaction.GetObject(ids[0], OpenMode.ForRead) is BlockReference pickedBlockReference)
                        {
                            // Handle text is the key shared with AddTortazoObject and
                            // AddLineObject, which store blockRef.Handle.ToString().
                            var pickedHandle = pickedBlockReference.Handle.ToString();

                            var pickedTortazoObject = _tortazoModel.TortazoObjects.FirstOrDefault(tortazo => tortazo.TortazoObjectId == pickedHandle);
                            if (pickedTortazoObject != null)
                                found = _tortazoObjectsControl.ShowCurrentTortazoObject(pickedTortazoObject);
                            else
                            {
                                var pickedLineObject = _tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == pickedHandle);
                                if (pickedLineObject != null)
                                    found = _lineObjectsControl.ShowCurrentLineObject(pickedLineObject);
                            }
                        }

                        transaction.Commit();
                    }

                    // found stays false when the block is not in the model or the tab declines to
                    // show it; the next picked path is then tried.
                    if (found)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Copies one attribute value into the line-object field named by its tag, compared
        /// case-insensitively, so "KURS" and "kurs" both set Kurs. Unknown tags are ignored. The
        /// same tag list appears in IsAttributeLineObject, AddLineObject and UpdateLineObject, so a
        /// new field has to be added in all four places.
        /// </summary>
        private static void UpdateLineObjectField(AttributeReference attributeReference, TortazoModel.LineObject lineObject)
        {
            // ReSharper disable once SpecifyACultureInStringConversionExplicitly
            var tag = attributeReference.Tag;
            if (string.Compare(tag, "Ford", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Ford = attributeReference.TextString; }
            else if (string.Compare(tag, "Kurs", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kurs = attributeReference.TextString; }
            else if (string.Compare(tag, "Sikr", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Sikr = attributeReference.TextString; }
            else if (string.Compare(tag, "Typ", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Typ = attributeReference.TextString; }
            else if (string.Compare(tag, "Kont", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kont = attributeReference.TextString; }
            else if (string.Compare(tag, "Typ1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Typ1 = attributeReference.TextString; }
            else if (string.Compare(tag, "Kabel", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kabel = attributeReference.TextString; }
            else if (string.Compare(tag, "Kabnr", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kabnr = attributeReference.TextString; }
            else if (string.Compare(tag, "Adr1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Adr1 = attributeReference.TextString; }
            else if (string.Compare(tag, "Last", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Last = attributeReference.TextString; }
            else if (string.Compare(tag, "Mrk1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Mrk1 = attributeReference.TextString; }
            else if (string.Compare(tag, "Rklist", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Rklist = attributeReference.TextString; }
            else if (string.Compare(tag, "Rklemme", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Rklemme = attributeReference.TextString; }
            else if (string.Compare(tag, "Forlegn", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Forlegn = attributeReference.TextString; }
        }

        /// <summary>
        /// Keeps the model in step with attribute edits made in the drawing. The attribute's owner
        /// is its block reference, whose handle text locates the model object, and the tag decides
        /// which list is searched. Attributes of blocks that are not in the model are ignored, so
        /// an edit that makes a block newly qualify does not add it here. Writes made by
        /// UpdateTortazoObject and UpdateLineObject also arrive through this handler and set the
        /// same values again.
        /// </summary>
        private void database_ObjectModified(object sender, ObjectEventArgs e)
        {
            try
            {
                if ((e.DBObject is not AttributeReference attributeReference))
                {
                    return;
                }

                var id = attributeReference.OwnerId.Handle.ToString();

                // The Tortazo and line tag sets share no tag, so at most one branch can match.
                if (IsAttributeTortazoObject(attributeReference.Tag))
                {
                    var tortazo = _tortazoModel.TortazoObjects.FirstOrDefault(o => o.TortazoObjectId == id);
                    if (tortazo != null)
                    {
                        UpdateTortazoObjectField(attributeReference, tortazo);
                    }
                }
                else if (IsAttributeLineObject(attributeReference.Tag))
                {
                    var line = _tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == id);
                    if (line != null)
                    {
                        UpdateLineObjectField(attributeReference, line);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Appends and reappends are both routed to ObjectAppended, which acts only on attribute
        /// references.
        /// </summary>
        private void Database_ObjectAppended(object sender, ObjectEventArgs e)
        {
            ObjectAppended(e);
        }

        /// <summary>
        /// When Erased is true, the block is removed from whichever list holds its handle. When it
        /// is false, the block has been restored, and it is added again if its attributes still
        /// qualify. Objects other than block references are ignored.
        /// </summary>
        private void Database_ObjectErased(object sender, ObjectErasedEventArgs e)
        {
            try
            {
                if ((e.DBObject is not BlockReference blockReference))
                {
                    return;
                }

                if (e.Erased)
                {
                    var id = blockReference.Handle.ToString();
                    // The Tortazo list is searched first; since classification always tries the
                    // Tortazo test first, a handle sits in at most one list.
                    var tortazo = _tortazoModel.TortazoObjects.FirstOrDefault(tortazo => tortazo.TortazoObjectId == id);
                    if (tortazo != null)
                    {
                        _tortazoModel.TortazoObjects.Remove(tortazo);
                    }
                    else
                    {
                        var line = _tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == id);
                        if (line != null)
                        {
                            _tortazoModel.LineObjects.Remove(line);
                        }
                    }
                }
                else
                {
                    // The restored block is read inside a transaction because IsTortazoObject,
                    // IsLineObject and the Add methods open each attribute through it.
                    using (var trans = e.DBObject.Database.TransactionManager.StartTransaction())
                    {
                        if (IsTortazoObject(trans, blockReference))
                        {
                            AddTortazoObject(trans, blockReference);
                        }
                        else if (IsLineObject(trans, blockReference))
                        {
                            AddLineObject(trans, blockReference);
                        }

                        trans.Commit();
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void Database_ObjectReappended(object sender, ObjectEventArgs e)
        {
            ObjectAppended(e);
        }

        /// <summary>
        /// Removes the block from the model just as erasure does, matching by handle text and
        /// searching the Tortazo list first.
        /// </summary>
        private void Database_ObjectUnappended(object sender, ObjectEventArgs e)
        {
            try
            {
                if ((e.DBObject is not BlockReference blockReference))
                {
                    return;
                }

                var id = blockReference.Handle.ToString();
                var tortazo = _tortazoModel.TortazoObjects.FirstOrDefault(tortazo => tortazo.TortazoObjectId == id);
                if (tortazo != null)
                {
                    _tortazoModel.TortazoObjects.Remove(tortazo);
                }
                else
                {
                    var line = _tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == id);
                    if (line != null)
                    {
                        _tortazoModel.LineObjects.Remove(line);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Called for appended and reappended objects, but acts only on attribute references. If
        /// the owning block is already in the model, the new attribute's value is copied into the
        /// field for its tag. Otherwise the owner is opened and added as a new model object if it
        /// passes the key-tag test, so it is added at the first append for which that test
        /// succeeds. Tags outside both sets are ignored.
        /// </summary>
        private void ObjectAppended(ObjectEventArgs e)
        {
            try
            {
                if (( e.DBObject is not AttributeReference attributeReference))
                {
                    return;
                }

                var id = attributeReference.OwnerId.Handle.ToString();
                if (IsAttributeTortazoObject(attributeReference.Tag))
                {
                    var tortazo = _tortazoModel.TortazoObjects.FirstOrDefault(tortazo => tortazo.TortazoObjectId == id);
                    if (tortazo != null)
                    {
                        UpdateTortazoObjectField(attributeReference, tortazo);
                    }
                    else
                    {
                        using (var trans = e.DBObject.Database.TransactionManager.StartTransaction())
                        {
                            // The owner may be something other than a block reference; in that
                            // case nothing is added.
                            var blockReference = trans.GetObject(attributeReference.OwnerId, OpenMode.ForRead) as BlockReference;
                            if (blockReference != null && IsTortazoObject(trans, blockReference))
                            {
                                AddTortazoObject(trans, blockReference);
                            }

                            trans.Commit();
                        }
                    }
                }
                else if (IsAttributeLineObject(attributeReference.Tag))
                {
                    var line = _tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == id);
                    if (line != null)
                    {
                        UpdateLineObjectField(attributeReference, line);
                    }
                    else
                    {
                        using (var trans = e.DBObject.Database.TransactionManager.StartTransaction())
                        {
                            var blockReference = trans.GetObject(attributeReference.OwnerId, OpenMode.ForRead) as BlockReference;
                            if (blockReference != null && IsLineObject(trans, blockReference))
                            {
                                AddLineObject(trans, blockReference);
                            }

                            trans.Commit();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch from the current drawing's model space, including
        /// blocks one level inside resolved external references. Clearing first means repeated
        /// calls do not duplicate entries.
        /// </summary>
        private void PopulateTortazoDatabase()
        {
            _tortazoModel.TortazoObjects.Clear();
            _tortazoModel.LineObjects.Clear();
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                // GetBlockModelSpaceId goes straight to model space, so blocks placed only on
                // paper-space layouts are not collected.
                if (trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead) is BlockTableRecord btr)
                {
                    AddBlocks(btr, trans);
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// Visits every entity of the given block record; entities that are not block references
        /// fail the type test. A block is added as a Tortazo object if it passes that test,
        /// otherwise as a line object, and otherwise it is checked as a possible external
        /// reference. The handle checks keep a block that is already listed from being added twice.
        /// </summary>
        private void AddBlocks(BlockTableRecord btr, Transaction trans)
        {
            foreach (ObjectId blockRefId in btr)
            {
                if (trans.GetObject(blockRefId, OpenMode.ForRead) is BlockReference blockRef)
                {
                    var id = blockRef.Handle.ToString();
                    
                    if (IsTortazoObject(trans, blockRef))
                    {
                        if (_tortazoModel.TortazoObjects.FirstOrDefault(e => e.TortazoObjectId == id) == null)
                        {
                            AddTortazoObject(trans, blockRef);
                        }
                    }
                    else if (IsLineObject(trans, blockRef))
                    {
                        if (_tortazoModel.LineObjects.FirstOrDefault(l => l.LineObjectId == id) == null)
                        {
                            AddLineObject(trans, blockRef);
                        }
                    }
                    else
                    {
                        // Only blocks that match neither test are inspected further as external
                        // references.
                        GetSubReference(trans, blockRefId);
                    }
                }
            }
        }

        /// <summary>
        /// Expands a block reference only when its definition comes from an external reference that
        /// is currently resolved; unresolved or unloaded references are left out.
        /// </summary>
        private void GetSubReference(Transaction trans, ObjectId blockId)
        {
            if (trans.GetObject(blockId, OpenMode.ForRead) is not BlockReference blockRef)
            {
                return;
            }

            if (trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) is not BlockTableRecord blockTable)
            {
                return;
            }
            
            if (blockTable.IsFromExternalReference && blockTable.IsResolved)
                AddSubReferenceBlocks(trans, blockTable.ObjectId);
        }

        /// <summary>
        /// Adds the Tortazo and line blocks found directly inside an external reference definition,
        /// marking each one read-only so palette edits are not written back to them. Blocks nested
        /// deeper are not searched, and other entities in the definition are skipped.
        /// </summary>
        private void AddSubReferenceBlocks(Transaction trans, ObjectId blockId)
        {
            if (trans.GetObject(blockId, OpenMode.ForRead) is not BlockTableRecord blockTable)
            {
                return;
            }

            BlockTableRecordEnumerator blockEnumerable = blockTable.GetEnumerator();
            while (blockEnumerable.MoveNext())
            {
                if (blockEnumerable.Current.GetObject(OpenMode.ForRead) is not BlockReference blockRef)
                {
                    continue;
                }

                if (trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) is not BlockTableRecord)
                {
                    return;
                }

                if (IsTortazoObject(trans, blockRef))
                {
                    AddTortazoObject(trans, blockRef, true);
                }
                else if (IsLineObject(trans, blockRef))
                {
                    AddLineObject(trans, blockRef, true);
                }
            }
        }

        /// <summary>
        /// A block is a Tortazo object when its attributes include both NS_Kode and Produkt_Navn,
        /// compared case-insensitively; other tags and all values are irrelevant. Tags NS_Kode, Rom
        /// and Produkt_Navn give true; NS_Kode and Rom alone give false, as does a block with no
        /// attributes.
        /// </summary>
        private bool IsTortazoObject(Transaction trans, BlockReference blockRef)
        {
            var hasTagNsKode = false;
            var hasTagProduktNavn = false;
            foreach (ObjectId attributeId in blockRef.AttributeCollection)
            {
                if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                {
                    continue;
                }

                if (string.Compare(attributeReference.Tag, "NS_Kode", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTagNsKode = true;
                }
                else if (string.Compare(attributeReference.Tag, "Produkt_Navn", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTagProduktNavn = true;
                }
            }
            return hasTagNsKode && hasTagProduktNavn;
        }

        /// <summary>
        /// A line object needs all three of Ford, Kurs and Sikr, compared case-insensitively.
        /// Callers test IsTortazoObject first, so a block that carries both sets of key tags is
        /// treated as a Tortazo object.
        /// </summary>
        private bool IsLineObject(Transaction trans, BlockReference blockRef)
        {
            var hasTagFord = false;
            var hasTagKurs = false;
            var hasTagSikr = false;
            foreach (ObjectId attributeId in blockRef.AttributeCollection)
            {
                if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                {
                    continue;
                }

                if (string.Compare(attributeReference.Tag, "Ford", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTagFord = true;
                }
                else if (string.Compare(attributeReference.Tag, "Kurs", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTagKurs = true;
                }
                else if (string.Compare(attributeReference.Tag, "Sikr", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    hasTagSikr = true;
                }
            }

            return hasTagFord && hasTagKurs && hasTagSikr;
        }

        /// <summary>
        /// Recognizes the twelve tags that map to TortazoObject fields; the attribute handlers use
        /// it to choose which list to search. It must stay in step with the tag chains in
        /// AddTortazoObject, UpdateTortazoObject and UpdateTortazoObjectField.
        /// </summary>
        private bool IsAttributeTortazoObject(string attributeTag)
        {
            if ((string.Compare(attributeTag, "NS_Kode", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Tilleggskode", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Id-Nummer", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Kurs-Id", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Alt_Rom", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Div", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Produkt_Navn", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Rom", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "El_Nummer", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Pris", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Mont_Pris", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Lengde", StringComparison.OrdinalIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recognizes the fourteen line-object tags. None of them is also a Tortazo tag, so any tag
        /// is routed to at most one list.
        /// </summary>
        private bool IsAttributeLineObject(string attributeTag)
        {
            if ((string.Compare(attributeTag, "Ford", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Kurs", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Sikr", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Typ", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Kont", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Typ1", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Kabel", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Kabnr", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Adr1", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Last", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Mrk1", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Rklist", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Rklemme", StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(attributeTag, "Forlegn", StringComparison.OrdinalIgnoreCase) == 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes an edited Tortazo object back to its block reference. The block is found through
        /// the native pointer stored at load time, not through the handle, so that pointer must
        /// still be valid in the current session and drawing. The Z coordinate is moved to the
        /// model's value when the two differ by more than TOLERANCE. Attributes whose tag maps to a
        /// field are rewritten only when their text differs, and the first hyperlink is added,
        /// replaced or removed to match the model. Exceptions are reported on the command line
        /// instead of being raised.
        /// </summary>
        private void UpdateTortazoObject(TortazoModel.TortazoObject tortazoObject)
        {
            try
            {
                var anyModified = false;
                // A document lock is needed because the change comes from a palette event, outside
                // any command.
                using (var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    var tortazoId = new ObjectId(tortazoObject.TortazoIdPtr);
                    using (var trans = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                    {
                        // If the pointer no longer leads to a block reference, leaving the using
                        // block disposes the uncommitted transaction, and nothing has been changed
                        // yet.
                        if (trans.GetObject(tortazoId, OpenMode.ForRead) is not BlockReference blockRef)
                        {
                            return;
                        }

                        // Example: a block at Z = 2.5 and a model Z of 2.5004 differ by 0.0004,
                        // which is below 0.001, so nothing moves. A model Z of 3.0 produces a
                        // displacement of (0, 0, 0.5). Only Z is compared, so X and Y are not
                        // applied by this method.
                        if (Math.Abs(blockRef.Position.Z - tortazoObject.Position.Z) > TOLERANCE)
                        {
                            // UpgradeOpen switches the object from read to write only when
                            // something has to change, so blocks left untouched are not marked as
                            // modified.
                            blockRef.UpgradeOpen();
                            var displacement = Matrix.Displacement(new Vector(0d, 0d, tortazoObject.Position.Z - blockRef.Position.Z));
                            blockRef.TransformBy(displacement);
                        }

                        foreach (ObjectId attributeId in blockRef.AttributeCollection)
                        {
                            if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                            {
                                continue;
                            }

                            String value;
                            if (string.Compare(attributeReference.Tag, "NS_Kode", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.NsKode; }
                            else if (string.Compare(attributeReference.Tag, "Tilleggskode", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.Tilleggskode; }
                            else if (string.Compare(attributeReference.Tag, "Id-Nummer", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.IdNummer; }
                            else if (string.Compare(attributeReference.Tag, "Kurs-Id", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.KursId; }
                            else if (string.Compare(attributeReference.Tag, "Alt_Rom", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.AltRom; }
                            else if (string.Compare(attributeReference.Tag, "Div", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.Div; }
                            else if (string.Compare(attributeReference.Tag, "Produkt_Navn", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.ProduktNavn; }
                            else if (string.Compare(attributeReference.Tag, "Rom", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.Rom; }
                            else if (string.Compare(attributeReference.Tag, "El_Nummer", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.ElNummer; }
                            else if (string.Compare(attributeReference.Tag, "Pris", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.Pris; }
                            else if (string.Compare(attributeReference.Tag, "Mont_Pris", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.MontPris; }
                            else if (string.Compare(attributeReference.Tag, "Lengde", StringComparison.OrdinalIgnoreCase) == 0) { value = tortazoObject.Lengde; }
                            else { continue; }

                            // Equal text skips the write, which avoids an ObjectModified event and
                            // an undo entry for values that did not change.
                            if (value == attributeReference.TextString) { continue; }
                            attributeReference.UpgradeOpen();
                            // A null model field becomes an empty attribute text.
                            attributeReference.TextString = value ?? string.Empty;
                            anyModified = true;
                        }

                        // Only the first hyperlink is managed. If both model fields are empty, it
                        // is removed. If its name or description differs from the model, it is
                        // replaced by a new one. If the block has no hyperlink, one is added when
                        // either model field has text.
                        if (blockRef.Hyperlinks.Count > 0)
                        {
                            if (string.IsNullOrEmpty(tortazoObject.HyperlinkAddress) && string.IsNullOrEmpty(tortazoObject.HyperlinkDescription))
                            {
                                blockRef.UpgradeOpen();
                                blockRef.Hyperlinks.RemoveAt(0);
                            }
                            else
                            {
                                var hyperlink = blockRef.Hyperlinks[0];
                                if (hyperlink.Description != tortazoObject.HyperlinkDescription || hyperlink.Name != tortazoObject.HyperlinkAddress)
                                {
                                    blockRef.UpgradeOpen();
                                    blockRef.Hyperlinks.RemoveAt(0);
                                    hyperlink = new HyperLink {Description = tortazoObject.HyperlinkDescription, Name = tortazoObject.HyperlinkAddress};
                                    blockRef.Hyperlinks.Add(hyperlink);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(tortazoObject.HyperlinkAddress) || !string.IsNullOrEmpty(tortazoObject.HyperlinkDescription))
                        {
                            var hl = new HyperLink
                            {
                                Description = tortazoObject.HyperlinkDescription,
                                Name = tortazoObject.HyperlinkAddress
                            };
                            blockRef.UpgradeOpen();
                            blockRef.Hyperlinks.Add(hl);
                        }

                        // Committing before UpdateScreen means the refresh shows the new attribute
                        // texts; changes to elevation or hyperlink alone do not trigger a refresh.
                        trans.Commit();
                        if (anyModified)
                        {
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception message on the command line of the active document.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\nEndringen ble ikke lagret: {ex.Message}\n");
            }
        }

        /// <summary>
        /// Line-object counterpart of UpdateTortazoObject, without elevation or hyperlink handling.
        /// It returns at once for read-only objects, and because it is public and static it can be
        /// called without a palette instance.
        /// </summary>
        public static void UpdateLineObject(TortazoModel.LineObject lineObject)
        {
            try
            {
                if (lineObject.ReadOnly) { return; }

                var anyModified = false;
                using (var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    // The block is located through the pointer stored in TortazoIdPtr by
                    // AddLineObject.
                    var tortazoId = new ObjectId(lineObject.TortazoIdPtr);
                    using (var trans = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                    {
                        if (trans.GetObject(tortazoId, OpenMode.ForRead) is not BlockReference blockRef)
                        {
                            return;
                        }

                        foreach (ObjectId attributeId in blockRef.AttributeCollection)
                        {
                            if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                            {
                                continue;
                            }

                            String value;
                            if (string.Compare(attributeReference.Tag, "Ford", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Ford; }
                            else if (string.Compare(attributeReference.Tag, "Kurs", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Kurs; }
                            else if (string.Compare(attributeReference.Tag, "Sikr", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Sikr; }
                            else if (string.Compare(attributeReference.Tag, "Typ", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Typ; }
                            else if (string.Compare(attributeReference.Tag, "Kont", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Kont; }
                            else if (string.Compare(attributeReference.Tag, "Typ1", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Typ1; }
                            else if (string.Compare(attributeReference.Tag, "Kabel", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Kabel; }
                            else if (string.Compare(attributeReference.Tag, "Kabnr", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Kabnr; }
                            else if (string.Compare(attributeReference.Tag, "Adr1", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Adr1; }
                            else if (string.Compare(attributeReference.Tag, "Last", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Last; }
                            else if (string.Compare(attributeReference.Tag, "Mrk1", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Mrk1; }
                            else if (string.Compare(attributeReference.Tag, "Rklist", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Rklist; }
                            else if (string.Compare(attributeReference.Tag, "Rklemme", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Rklemme; }
                            else if (string.Compare(attributeReference.Tag, "Forlegn", StringComparison.OrdinalIgnoreCase) == 0) { value = lineObject.Forlegn; }
                            else { continue; }

                            if (value == attributeReference.TextString) { continue; }
                            attributeReference.UpgradeOpen();
                            attributeReference.TextString = value;
                            anyModified = true;
                        }

                        trans.Commit();
                        if (anyModified)
                        {
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\nEndringen ble ikke lagret: {ex.Message}\n");
            }
        }

        /// <summary>
        /// Builds a TortazoObject from a block reference and appends it to the model without
        /// checking for duplicates; callers that need uniqueness test the handle first. readOnly is
        /// forced on when the block's definition comes from, or depends on, an external reference,
        /// regardless of the argument.
        /// </summary>
        private void AddTortazoObject(Transaction trans, BlockReference blockRef, bool readOnly = false)
        {
            if (trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead, false) is BlockTableRecord btr)
            {
                readOnly |= btr.IsFromExternalReference || btr.IsDependent;
            }

            // TortazoObjectId is the handle text used for every later lookup; TortazoIdPtr keeps
            // the native pointer that UpdateTortazoObject turns back into an ObjectId; Kapittel
            // takes the block's layer name. The nested Position initializer sets X, Y and Z on the
            // Position object the new TortazoObject already holds instead of assigning a new one.
            var tortazoObject = new TortazoModel.TortazoObject
            {
                TortazoBlockName = blockRef.Name,
                TortazoObjectId = blockRef.Handle.ToString(),
                TortazoIdPtr = blockRef.ObjectId.OldIdPtr,
                ReadOnly = readOnly,
                Position =
                {
                    X = blockRef.Position.X, 
                    Y = blockRef.Position.Y,
                    Z = blockRef.Position.Z
                },
                Kapittel = blockRef.Layer
            };
            // Tags are matched case-insensitively; attributes with other tags are ignored, and the
            // fields they would have filled keep their defaults.
            foreach (ObjectId attributeId in blockRef.AttributeCollection)
            {
                if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                {
                    continue;
                }

                if (string.Compare(attributeReference.Tag, "NS_Kode", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.NsKode = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Tilleggskode", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Tilleggskode = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Id-Nummer", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.IdNummer = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Kurs-Id", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.KursId = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Alt_Rom", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.AltRom = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Div", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Div = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Produkt_Navn", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.ProduktNavn = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Rom", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Rom = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "El_Nummer", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.ElNummer = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Pris", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Pris = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Mont_Pris", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.MontPris = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Lengde", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Lengde = attributeReference.TextString; }
            }

            // Only the first hyperlink is read, which matches what UpdateTortazoObject writes
            // back.
            if (blockRef.Hyperlinks.Count > 0)
            {
                var hl = blockRef.Hyperlinks[0];
                tortazoObject.HyperlinkDescription = hl.Description;
                tortazoObject.HyperlinkAddress = hl.Name;
            }

            _tortazoModel.TortazoObjects.Add(tortazoObject);
        }

        /// <summary>
        /// Builds a LineObject from a block reference. Unlike AddTortazoObject, it does not look at
        /// the block's definition, so read-only comes only from the argument, which
        /// AddSubReferenceBlocks sets for blocks inside external references. No position, layer or
        /// hyperlink is stored.
        /// </summary>
        private void AddLineObject(Transaction trans, BlockReference blockRef, bool readOnly = false)
        {
            var lineObject = new TortazoModel.LineObject
            {
                LineBlockName = blockRef.Name,
                LineObjectId = blockRef.Handle.ToString(),
                    TortazoIdPtr = blockRef.ObjectId.OldIdPtr,
                ReadOnly = readOnly
            };
            // The same case-insensitive tag mapping as UpdateLineObjectField; unknown tags are
            // skipped.
            foreach (ObjectId attributeId in blockRef.AttributeCollection)
            {
                if (trans.GetObject(attributeId, OpenMode.ForRead) is not AttributeReference attributeReference)
                {
                    continue;
                }

                if (string.Compare(attributeReference.Tag, "Ford", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Ford = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Kurs", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kurs = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Sikr", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Sikr = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Typ", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Typ = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Kont", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kont = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Typ1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Typ1 = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Kabel", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kabel = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Kabnr", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Kabnr = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Adr1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Adr1 = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Last", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Last = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Mrk1", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Mrk1 = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Rklist", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Rklist = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Rklemme", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Rklemme = attributeReference.TextString; }
                else if (string.Compare(attributeReference.Tag, "Forlegn", StringComparison.OrdinalIgnoreCase) == 0) { lineObject.Forlegn = attributeReference.TextString; }
            }

            _tortazoModel.LineObjects.Add(lineObject);
        }

        /// <summary>
        /// Asks for a tool palette group, or a group and a palette separated by '|', and makes it
        /// active; on success TPNAVIGATE is sent to show it. For example, "4 Elkraft|44 Lys" calls
        /// SetActivePaletteGroup("4 Elkraft", "44 Lys") and navigates to "44 Lys", while plain "4
        /// Elkraft" uses the one-argument form. The first time the wrapper reports failure, the
        /// Tortazo paths are set and all palette groups are initialized; the entered name is not
        /// tried again in that call.
        /// </summary>
        [CommandMethod("TortazoTPG", CommandFlags.NoHistory)]
        public void TortazoToolPaletteGroup()
        {
            var editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            var opts = new PromptStringOptions("Set aktiv TORTAZO meny:")
            {
                AllowSpaces = true
            };

            var enteredName = editor.DoPrompt(opts);
            if (enteredName.Status != PromptStatus.OK)
            {
                return;
            }

            bool done = true;
            string nav;
            if (enteredName.StringResult.Contains('|')) // Separate group|palette
            {
                // Anything after a second '|' is ignored: "A|B|C" uses only A and B.
                var parts = enteredName.StringResult.Split('|');

                if (parts.Length <= 1)
                    return;

                done = ToolPaletteWrapper.MyUtilities.GetInstance().SetActivePaletteGroup(parts[0], parts[1]);
                nav = parts[1];
            }
            else // Group (the first)
            {
                done = ToolPaletteWrapper.MyUtilities.GetInstance().SetActivePaletteGroup(enteredName.StringResult);
                nav = enteredName.StringResult;
            }

            if (done == false) // not found, we probably are in the wrong folder (not TORTAZO version)
            {
                if (_tortazoToolPaletteInit) { return; } // again, means that the group does not exists

                SetTortazoPath(); // set the new tortazo toolpalette wich contains the omitted group
                TortazoToolPaletteInit();
                _tortazoToolPaletteInit = true;
            }
            else
            {
                // The trailing empty string ends the TPNAVIGATE prompt sequence, like pressing
                // Enter.
                editor.Command("TPNAVIGATE", "G", nav, "");
            }
        }

        /// <summary>
        /// Points AutoCAD's preferences at the bundle under Program Files. The template folder and
        /// quick-new template become TEMPLATE and TEMPLATE\TORTAZO_ISO.dwt, and the bundle's PLOT
        /// folder is added to the printer style sheet path after older Tortazo entries are removed.
        /// Nothing changes when the COM application object is not available.
        /// </summary>
        private static void SetTortazoPath()
        {
            var acApp = AcApp.AcadApplication as Autodesk.AutoCAD.Interop.AcadApplication;
            if (acApp == null) {return;}

            var acPref = acApp.Preferences;
            var programFilesTortazoPath = GetTortazoPath();
            acPref.Files.TemplateDwgPath = System.IO.Path.Combine(programFilesTortazoPath, "TEMPLATE");
            acPref.Files.QNewTemplateFile = System.IO.Path.Combine(programFilesTortazoPath, "TEMPLATE", "TORTAZO_ISO.dwt");
            var path = acPref.Files.PrinterStyleSheetPath;
            // Empty segments, such as those from ";;", are dropped while splitting. Example:
            // "C:\Styles;C:\Old\TORTAZO2026.bundle\PLOT" splits into two entries, the second is
            // removed, and the bundle's PLOT folder is appended, giving "C:\Styles;<bundle>\PLOT".
            List<string> paths = path.Split(new[] { PATH_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).ToList();
            RemovePrinterStyleSheetDir(paths);
            paths.Add(System.IO.Path.Combine(programFilesTortazoPath, "PLOT"));
            path = string.Join(PATH_SEPARATOR, paths);
            if (path.EndsWith(PATH_SEPARATOR))
            {
                path = path.Substring(0, path.Length - PATH_SEPARATOR.Length);
            }
            // Assigning the property writes the rebuilt list back into AutoCAD's preferences.
            acPref.Files.PrinterStyleSheetPath = path;
        }

        /// <summary>
        /// Combines the Program Files folder of the running process with the bundle path; the
        /// result does not depend on where this assembly was loaded from.
        /// </summary>
        private static string GetTortazoPath()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), TORTAZO_PATH);
        }

        /// <summary>
        /// Removes path entries that contain any of the listed Tortazo version markers, ignoring
        /// case. The list is walked from the end so that a removal does not shift entries that are
        /// still to be visited.
        /// </summary>
        private static void RemovePrinterStyleSheetDir(IList<string> paths)
        {
            for (var i = paths.Count - 1; i > 0; i--)
            {
                var str = paths[i];
                if (str.IndexOf(TORTAZO2027, StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2026", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2025", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2024", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2023", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2022", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2021", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2020", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2019", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2018", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2017", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2016", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
                if (str.IndexOf("TORTAZO2015", StringComparison.InvariantCultureIgnoreCase) > 0)
                {
                    paths.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Calls SetAllPaletteGroup on the shared wrapper instance, the same first step
        /// TortazoToolPaletteInit takes.
        /// </summary>
        [CommandMethod("TortazoTpgAll", CommandFlags.NoHistory)]
        public void TortazoAllToolPaletteGroup()
        {
            ToolPaletteWrapper.MyUtilities.GetInstance().SetAllPaletteGroup();
        }

        /// <summary>
        /// Calls the wrapper's SetAllPaletteGroup and then InitTortazoToolPaletteGroup, and after
        /// that registers each palette under its group and subgroup. A failed entry prints a
        /// message and the following entries still run, so one missing palette does not stop the
        /// rest. Some palettes appear under several groups; "88 Revisjon elkraft papirrom", for
        /// example, is listed under the revision subgroup and under each of the three schema
        /// subgroups.
        /// </summary>
        [CommandMethod("TortazoTPI", CommandFlags.NoHistory)]
        public void TortazoToolPaletteInit()
        {
            var wrapper = ToolPaletteWrapper.MyUtilities.GetInstance();
            wrapper.SetAllPaletteGroup();
            wrapper.InitTortazoToolPaletteGroup();

            // The arguments are group, subgroup and palette name, passed on to the wrapper's
            // three-argument SetupToolPaletteGroup.
            SetupToolPaletteGroup(@"2 Bygning", @"Lag", @"2 Lag");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Arkitekt", @"20 Arkitekt vegg");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Arkitekt", @"20 Arkitekt inventar");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Arkitekt", @"20 Arkitekt fomat");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Bokser og rør", @"20 Rør og bokser 3D");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Bokser og rør", @"20 Rør og bend 2D");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Bokser og rør", @"20 Rør og kummer i grunn");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Utsparing", @"20 Utsparing");
            SetupToolPaletteGroup(@"2 Bygning", @"20 Innstøpt", @"20 Innstøpt");
            SetupToolPaletteGroup(@"3 VVS-installasjon", @"3 Sprinkel", @"3 Sprinkler Rør");
            SetupToolPaletteGroup(@"3 VVS-installasjon", @"3 Sprinkel", @"3 Rør opp/ned");
            SetupToolPaletteGroup(@"3 VVS-installasjon", @"3 Sprinkel", @"3 Sprinklerhoder og ventiler");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 Generell Elkraft", @"4 Kursmerking");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 Generell Elkraft", @"4 Aktuatorer");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 Punkt for", @"4 Punkt åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 Punkt for", @"4 Punkt skjult");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Trådpar åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Trådpar innfelt");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX IR åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX IR innfelt");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Radio åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Radio innfelt");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Fiber åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Fiber innfelt");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Elnett åpen");
            SetupToolPaletteGroup(@"4 Elkraft", @"4 KNX", @"4 KNX Elnett innfelt");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"4111 Armaturskinner");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"4111 Kabelstige");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"4111 Kabelrenner");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"4112 Kabelkanal");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"412 Jording");
            SetupToolPaletteGroup(@"4 Elkraft", @"41 Basisinstallasjon", @"411 Verktøy");
            SetupToolPaletteGroup(@"4 Elkraft", @"43 Fordelinger", @"43 Fordelinger");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Stikk");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Brytere");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Trådløst");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Vendere");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Pluggbare kablingssystemer");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Pluggbare kablingssystemer DALI");
            SetupToolPaletteGroup(@"4 Elkraft", @"433 Alminnelig forbruk", @"4332 Tegn kabel");
            SetupToolPaletteGroup(@"4 Elkraft", @"434 Driftstekninske installasjoner", @"4342 Stikk");
            SetupToolPaletteGroup(@"4 Elkraft", @"434 Driftstekninske installasjoner", @"4342 Brytere");
            SetupToolPaletteGroup(@"4 Elkraft", @"434 Driftstekninske installasjoner", @"4342 Tegn kabel");
            SetupToolPaletteGroup(@"4 Elkraft", @"435 Virksomhet", @"4352 Stikk");
            SetupToolPaletteGroup(@"4 Elkraft", @"435 Virksomhet", @"4352 Brytere");
            SetupToolPaletteGroup(@"4 Elkraft", @"435 Virksomhet", @"4352 Strømskinner");
            SetupToolPaletteGroup(@"4 Elkraft", @"435 Virksomhet", @"4352 Tegn kabel");
            SetupToolPaletteGroup(@"4 Elkraft", @"44 Lys", @"442 Generelle armaturer");
            SetupToolPaletteGroup(@"4 Elkraft", @"44 Lys", @"443 Lede og markeringslys");
            SetupToolPaletteGroup(@"4 Elkraft", @"44 Lys", @"4332 Tegn kabel");
            SetupToolPaletteGroup(@"4 Elkraft", @"45 Elvarme", @"452 Varme");
            SetupToolPaletteGroup(@"4 Elkraft", @"45 Elvarme", @"452 Varmeovner");
            SetupToolPaletteGroup(@"4 Elkraft", @"46 Reservekraft", @"46 Reservekraft");
            SetupToolPaletteGroup(@"4 Elkraft", @"47 Lokal elkraftproduksjon", @"47 Lokal elkraftproduksjon");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult A-C");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult D-E");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult F-I");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult K-M");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult N-P");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult R-S");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Fagerhult", @"Fagerhult T-Z");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Dekorativ Belysning");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Skrivebordsbelysning");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Downlights");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Interiørbelysning");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Interiørbelysning nedhengt");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Industribelysning");
            SetupToolPaletteGroup(@"4 Elkraft", @"442 Glamox", @"Glamox Utendørsbelysning");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"5 Generell teleanlegg", @"5 Teleanlegg");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"51 Basisinstallasjon", @"515 Telefordelinger");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"52 Integrert kom.", @"52 Integrert kom.");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"53 Telefoni og personsøkning", @"532 Telefon");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"53 Telefoni og personsøkning", @"534 Porttelefon");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"54 Alarm- og signalsystemer", @"542 Brannalarmanlegg");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"54 Alarm- og signalsystemer", @"543 Adgangskontroll");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"54 Alarm- og signalsystemer", @"543 Innbruddsalarm");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"54 Alarm- og signalsystemer", @"544 Pasientsignal");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"54 Alarm- og signalsystemer", @"545 Uranlegg og tidsregistrering");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"55 Lyd- og bildesystemer", @"552 Fellesantenne");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"55 Lyd- og bildesystemer", @"553 Internfjernsyn");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"55 Lyd- og bildesystemer", @"554 Lyddistribusjonsanlegg");
            SetupToolPaletteGroup(@"5 Teleanlegg", @"55 Lyd- og bildesystemer", @"555 Lydanlegg");
            SetupToolPaletteGroup(@"7 Utendørs", @"74 Flyplassbelysning", @"74 Flyplassbelysning");
            SetupToolPaletteGroup(@"7 Utendørs", @"744 Park og veilysmast", @"744 Park og veilysmast");
            SetupToolPaletteGroup(@"7 Utendørs", @"744 Utendørs armaturer", @"744 Utendørs armaturer");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"8 Tekster og ledeteksthøyder", @"8 Tekster og ledeteksthøyder");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"81 Modell og papirrom", @"81 Modellrom / papirrom");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"85 Branndokumentasjon", @"85 Orienteringsplan");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"85 Branndokumentasjon", @"85 Rømningsplaner");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"85 Brannklassifisering", @"85 Brannklassifisering");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"88 Revisjon", @"88 Revisjon elkraft modellrom");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"88 Revisjon", @"88 Revisjon elkraft papirrom");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"88 Revisjon", @"88 Revisjon tele modellrom");
            SetupToolPaletteGroup(@"8 Tegningsdeler", @"88 Revisjon", @"88 Revisjon tele papirrom");
            SetupToolPaletteGroup(@"Skjema", @"Enlinjeskjema", @"Enlinje oppsett");
            SetupToolPaletteGroup(@"Skjema", @"Enlinjeskjema", @"Enlinje symboler");
            SetupToolPaletteGroup(@"Skjema", @"Enlinjeskjema", @"Enlinje KNX");
            SetupToolPaletteGroup(@"Skjema", @"Enlinjeskjema", @"88 Revisjon elkraft papirrom");
            SetupToolPaletteGroup(@"Skjema", @"Høyspentskjema", @"Høyspent");
            SetupToolPaletteGroup(@"Skjema", @"Høyspentskjema", @"88 Revisjon elkraft papirrom");
            SetupToolPaletteGroup(@"Skjema", @"Strømveiskjema", @"Strømvei oppsett");
            SetupToolPaletteGroup(@"Skjema", @"Strømveiskjema", @"Strømvei symboler");
            SetupToolPaletteGroup(@"Skjema", @"Strømveiskjema", @"88 Revisjon elkraft papirrom");
        }

        /// <summary>
        /// Two-level variant: returns silently on success and reports a false result from the
        /// wrapper on the command line.
        /// </summary>
        private static void SetupToolPaletteGroup(string groupName, string paletteName)
        {
            if (ToolPaletteWrapper.MyUtilities.GetInstance().SetupToolPaletteGroup(groupName, paletteName))
            {
                return;
            }
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\nGruppe {groupName} med palett {paletteName} ble ikke opprettet.\n");
        }

        /// <summary>
        /// Three-level variant: a false result from the wrapper is reported on the command line
        /// with the group and palette names.
        /// </summary>
        private static void SetupToolPaletteGroup(string groupName, string subGroupName, string paletteName)
        {
            if (ToolPaletteWrapper.MyUtilities.GetInstance().SetupToolPaletteGroup(groupName, subGroupName, paletteName))
            {
                return;
            }
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\nGruppe {groupName} med palett {paletteName} ble ikke opprettet.\n");
        }

        /// <summary>
        /// Numbers attributes in sequence. After the SequenceForm dialog is confirmed, the user
        /// picks block references one at a time until the prompt ends. Each picked block's
        /// attribute with the configured tag receives the form's sequence text for the current
        /// start number. The tag comes from Sequence_EnLinjeField when Sequence_EnLinje is set, and
        /// from Sequence_TortazoField otherwise.
        /// </summary>
        [CommandMethod("TortazoNum")]
        public void TortazoNum()
        {
            if (_tortazoModel == null)
            {
                _tortazoModel = new TortazoModel.TortazoModel();
            }
            var sequenceForm = new SequenceForm();
            // ShowModalDialog parents the form to the AutoCAD window; any result other than OK
            // ends the command before the first prompt.
            if (AcApp.ShowModalDialog(null, sequenceForm, true) != DialogResult.OK)
            {
                return;
            }
            var tag = Settings.Default.Sequence_EnLinje
                ? Settings.Default.Sequence_EnLinjeField
                : Settings.Default.Sequence_TortazoField;
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var peo = new PromptEntityOptions("\nVelg et TORTAZO objekt: ")
            {
                AllowNone = false
            };
            peo.SetRejectMessage("\nDette er ikke et TORTAZO objekt!");
            // The true argument requires an exact class match, so only BlockReference itself is
            // accepted, and other entities get the reject message set above.
            peo.AddAllowedClass(typeof(BlockReference), true);
            var entityResult = ed.GetEntity(peo);
            // Picking repeats until GetEntity returns any status other than OK, such as after Esc.
            while (entityResult.Status == PromptStatus.OK)
            {
                using (var trans = doc.TransactionManager.StartTransaction())
                {
                    var blockRef = trans.GetObject(entityResult.ObjectId, OpenMode.ForRead) as BlockReference;
                    if (blockRef == null)
                    {
                        continue;
                    }

                    var attOk = false;
                    foreach (ObjectId attrId in blockRef.AttributeCollection)
                    {
                        if (!(trans.GetObject(attrId, OpenMode.ForRead) is AttributeReference attRef))
                        {
                            continue;
                        }

                        // Only the first attribute whose tag matches the configured tag, ignoring
                        // case, is written.
                        if (string.Compare(attRef.Tag, tag, StringComparison.OrdinalIgnoreCase) != 0) { continue; }
                        attRef.UpgradeOpen();
                        // Example with start 10 and step 5: the first matched block gets the text
                        // for 10, the setting becomes 15 and is saved, the next block gets 15,
                        // then 20. Saving after each assignment keeps the counter if the command
                        // is cancelled part way; blocks without the tag do not advance it.
                        attRef.TextString = sequenceForm.GetSequenceString(Settings.Default.Sequence_StartNo);
                        Settings.Default.Sequence_StartNo = Settings.Default.Sequence_StartNo + Settings.Default.Sequence_Step;
                        Settings.Default.Save();
                        attOk = true;
                        break;
                    }
                    if (!attOk)
                    {
                        // Printed for blocks that lack the tag; the transaction still commits,
                        // with nothing changed.
                        ed.WriteMessage("\nDette er ikke et TORTAZO object!");
                    }

                    trans.Commit();
                }
                entityResult = ed.GetEntity(peo);
            }
        }

        /// <summary>
        /// Tortazo counterpart of UpdateLineObjectField. Its twelve tags must match
        /// IsAttributeTortazoObject, AddTortazoObject and UpdateTortazoObject, and unknown tags are
        /// ignored.
        /// </summary>
        private static void UpdateTortazoObjectField(AttributeReference attributeReference, TortazoModel.TortazoObject tortazoObject)
        {
            // ReSharper disable once SpecifyACultureInStringConversionExplicitly
            var tag = attributeReference.Tag;
            if (string.Compare(tag, "NS_Kode", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.NsKode = attributeReference.TextString; }
            else if (string.Compare(tag, "Tilleggskode", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Tilleggskode = attributeReference.TextString; }
            else if (string.Compare(tag, "Id-Nummer", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.IdNummer = attributeReference.TextString; }
            else if (string.Compare(tag, "Kurs-Id", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.KursId = attributeReference.TextString; }
            else if (string.Compare(tag, "Alt_Rom", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.AltRom = attributeReference.TextString; }
            else if (string.Compare(tag, "Div", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Div = attributeReference.TextString; }
            else if (string.Compare(tag, "Produkt_Navn", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.ProduktNavn = attributeReference.TextString; }
            else if (string.Compare(tag, "Rom", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Rom = attributeReference.TextString; }
            else if (string.Compare(tag, "El_Nummer", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.ElNummer = attributeReference.TextString; }
            else if (string.Compare(tag, "Pris", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Pris = attributeReference.TextString; }
            else if (string.Compare(tag, "Mont_Pris", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.MontPris = attributeReference.TextString; }
            else if (string.Compare(tag, "Lengde", StringComparison.OrdinalIgnoreCase) == 0) { tortazoObject.Lengde = attributeReference.TextString; }
        }

        /// <summary>
        /// Opens TransformForm modally; ShowDialog blocks until the form is closed.
        /// </summary>
        [CommandMethod("TortazoEndre")]
        public void TortazoTransform()
        {
            var transformForm = new TransformForm();
            transformForm.ShowDialog();
        }

        #endregion

        #endregion

        #region classes used to transform attribute values.

        #region ChangeAttributeValue

        /// <summary>
        /// Supports bulk replacement of attribute values. AttributeNames lists the available tags;
        /// once AttributeName is set, Values lists each distinct current text of that tag with an
        /// empty new value. Import, or direct edits, fill in new values, and UpdateAttributes
        /// writes them into every matching attribute. Only direct references of ordinary block
        /// definitions are scanned; external reference and layout records are skipped.
        /// </summary>
        public class ChangeAttributeValue
        {
            #region Properties

            #region Public

            /// <summary>
            /// Collected on first read and cached: the tags of all attributes on direct references
            /// of block definitions that are neither external references nor layouts. Keys compare
            /// case-sensitively, so "ROM" and "Rom" both appear. Later changes to the drawing are
            /// not picked up by the same instance.
            /// </summary>
            public string[] AttributeNames
            {
                get
                {
                    if (_attributeNames != null) { return _attributeNames; }
                    var allNames = new Dictionary<string, string>();
                    var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                    using (var trans = db.TransactionManager.StartTransaction())
                    {
                        if (trans.GetObject(db.BlockTableId, OpenMode.ForRead) is BlockTable blockTable)
                        {
                            foreach (ObjectId id in blockTable)
                            {
                                var blockTabRecord = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                                if (blockTabRecord == null || blockTabRecord.IsFromExternalReference || blockTabRecord.IsLayout) { continue; }
                                // The arguments request direct references only and force the
                                // reference list to be valid.
                                var blockReferenceIds = blockTabRecord.GetBlockReferenceIds(true, true);
                                foreach (ObjectId blockReferenceId in blockReferenceIds)
                                {
                                    var blockRef = trans.GetObject(blockReferenceId, OpenMode.ForRead) as BlockReference;
                                    if (blockRef == null) { continue; }
                                    foreach (ObjectId attributeId in blockRef.AttributeCollection)
                                    {
                                        if (!(trans.GetObject(attributeId, OpenMode.ForRead) is AttributeReference attributeReference)) { continue; }
                                        if (allNames.ContainsKey(attributeReference.Tag)) { continue; }
                                        allNames.Add(attributeReference.Tag, attributeReference.Tag);
                                    }
                                }
                            }
                        }
                        trans.Commit();
                    }
                    _attributeNames = allNames.Values.ToArray();
                    return _attributeNames;
                }
            }

            /// <summary>
            /// Each read goes through PopulateValues, which returns the cached list when it has
            /// entries and scans the drawing otherwise.
            /// </summary>
            public BindingList<Value> Values
            {
                get { return PopulateValues(); }
            }

            /// <summary>
            /// Changing the tag empties the cached list and refills it for the new tag; setting the
            /// same value again keeps the NewValue entries already entered.
            /// </summary>
            public string AttributeName
            {
                get { return _attributeName; }
                set
                {
                    if (_attributeName == value) { return; }
                    _attributeName = value;
                    _values?.Clear();
                    PopulateValues();
                }
            }

            #endregion

            #endregion

            #region Methods

            #region Public

            /// <summary>
            /// Copies new values from imported rows. For each row, the field at indexCurrentValue
            /// is matched case-insensitively against the listed current values, and the field at
            /// indexNewValue becomes that entry's NewValue. Rows that are too short or have either
            /// field empty are skipped, and a negative index skips the whole import. Example:
            /// fields ["a1", "B2"] with indexes 0 and 1 set NewValue "B2" on the entry whose
            /// current value is "A1"; a later row with the same current value overwrites it.
            /// </summary>
            public void Import(IEnumerable<ImportRow> importRows, int indexCurrentValue, int indexNewValue)
            {
                if (indexCurrentValue < 0) { return;}
                if (indexNewValue < 0) { return; }

                foreach (var importRow in importRows)
                {
                    if (importRow.Fields.Count() <= indexCurrentValue) { continue;}
                    if (importRow.Fields.Count() <= indexNewValue) { continue; }

                    var currentValue = importRow.Fields[indexCurrentValue];
                    if (string.IsNullOrEmpty(currentValue)) { continue; }
                    var newValue = importRow.Fields[indexNewValue];
                    if (string.IsNullOrEmpty(newValue)) { continue; }

                    // Only the first matching entry is updated. Entries can differ only in case,
                    // and then only the first in sorted order receives the value.
                    foreach (var value in Values)
                    {
                        if (string.Compare(value.CurrentValue, currentValue, StringComparison.OrdinalIgnoreCase) != 0) { continue; }
                        value.NewValue = newValue;
                        break;
                    }
                }
            }

            /// <summary>
            /// Writes the prepared replacements in one transaction. An attribute changes when its
            /// tag equals AttributeName exactly (case-sensitive), its text is not empty, and an
            /// entry with non-empty current and new values matches its text ignoring case; the
            /// first such entry wins. Entries whose NewValue is still empty change nothing.
            /// </summary>
            public void UpdateAttributes()
            {
                var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                using (var trans = db.TransactionManager.StartTransaction())
                {
                    if (trans.GetObject(db.BlockTableId, OpenMode.ForRead) is BlockTable blockTable)
                    {
                        foreach (ObjectId id in blockTable)
                        {
                            var blockTabRecord = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                            if (blockTabRecord == null || blockTabRecord.IsFromExternalReference || blockTabRecord.IsLayout) { continue; }
                            var blockReferenceIds = blockTabRecord.GetBlockReferenceIds(true, true);
                            foreach (ObjectId blockReferenceId in blockReferenceIds)
                            {
                                var blockRef = trans.GetObject(blockReferenceId, OpenMode.ForRead) as BlockReference;
                                if (blockRef == null) { continue; }
                                foreach (ObjectId attributeId in blockRef.AttributeCollection)
                                {
                                    if (!(trans.GetObject(attributeId, OpenMode.ForRead) is AttributeReference attributeReference)) { continue; }
                                    if (attributeReference.Tag != AttributeName) { continue;}
                                    if (string.IsNullOrEmpty(attributeReference.TextString)) { continue; }
                                    foreach (var value in Values)
                                    {
                                        if (string.IsNullOrEmpty(value.CurrentValue)) { continue; }
                                        if (string.IsNullOrEmpty(value.NewValue)) { continue; }
                                        if (string.Compare(value.CurrentValue, attributeReference.TextString, StringComparison.OrdinalIgnoreCase) != 0) { continue; }
                                        attributeReference.UpgradeOpen();
                                        attributeReference.TextString = value.NewValue;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    trans.Commit();
                }
            }

            #endregion

            #region Private

            /// <summary>
            /// Fills the list only when it is empty and a tag is set. Distinct non-empty texts of
            /// that tag are collected in a SortedList, so entries come out sorted by the default
            /// string comparer, each with an empty NewValue. If the tag has no values, the list
            /// stays empty and the next read scans again.
            /// </summary>
            private BindingList<Value> PopulateValues()
            {
                if (_values == null)
                {
                    _values = new BindingList<Value>();
                }

                if (_values.Any())
                {
                    return _values;
                }

                if (string.IsNullOrEmpty(AttributeName))
                {
                    return _values;
                }

                var allValues = new SortedList<string, Value>();
                var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                using (var trans = db.TransactionManager.StartTransaction())
                {
                    if (trans.GetObject(db.BlockTableId, OpenMode.ForRead) is BlockTable blockTable)
                    {
                        foreach (ObjectId id in blockTable)
                        {
                            var blockTabRecord = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                            if (blockTabRecord == null || blockTabRecord.IsFromExternalReference || blockTabRecord.IsLayout) { continue; }
                            var blockReferenceIds = blockTabRecord.GetBlockReferenceIds(true, true);
                            foreach (ObjectId blockReferenceId in blockReferenceIds)
                            {
                                var blockRef = trans.GetObject(blockReferenceId, OpenMode.ForRead) as BlockReference;
                                if (blockRef == null) { continue; }
                                foreach (ObjectId attributeId in blockRef.AttributeCollection)
                                {
                                    if (!(trans.GetObject(attributeId, OpenMode.ForRead) is AttributeReference attributeReference)) { continue; }
                                    if (attributeReference.Tag != AttributeName) { continue; }
                                    if (string.IsNullOrEmpty(attributeReference.TextString)) { continue; }
                                    // Each exact text is kept once; keys compare with case, so
                                    // "A1" and "a1" become separate entries.
                                    if (allValues.ContainsKey(attributeReference.TextString)) { continue; }
                                    allValues.Add(attributeReference.TextString, new Value(attributeReference.TextString, string.Empty));
                                }
                            }
                        }
                    }
                    trans.Commit();
                }

                foreach (var value in allValues.Values)
                {
                    _values.Add(value);
                }

                return _values;
            }

            #endregion

            #endregion

            #region Fields

            /// <summary>
            /// Cache filled on the first read of AttributeNames.
            /// </summary>
            private string[] _attributeNames;
            /// <summary>
            /// Created on first use and cleared whenever AttributeName changes.
            /// </summary>
            private BindingList<Value> _values;
            /// <summary>
            /// Tag whose values are listed and replaced; scans compare it to attribute tags
            /// exactly.
            /// </summary>
            private string _attributeName;

            #endregion

        }

        #endregion

        #region Value

        /// <summary>
        /// One replacement pair: CurrentValue is text found in the drawing, and NewValue is what
        /// UpdateAttributes writes in its place; an empty NewValue means no change.
        /// </summary>
        public class Value
        {
            public Value(string currentValue, string newValue)
            {
                CurrentValue = currentValue;
                NewValue = newValue;
            }

            #region Properties

            public string CurrentValue { get; set; }
            public string NewValue { get; set; }

            #endregion
        }

        #endregion

        #region TextFile

        // ReSharper disable once ClassNeverInstantiated.Global
        public class TextFile
        {
            #region Constructors

            /// <summary>
            /// Parses a delimited text that has already been split into lines. The first line is
            /// the header, and it decides the separator for every line: ';' if present, otherwise
            /// tab, otherwise ',', otherwise a space. A header of "Old,New" gives ','; "Old;New,x"
            /// gives ';' because ';' is tested first. With one line or none, the constructor
            /// returns early and Columns and ImportRows stay null.
            /// </summary>
            public TextFile(List<string> rawRows)
            {
                if (rawRows.Count() <= 1) { return; }
                var columnText = rawRows[0];
                var sepChar = ' ';
                if (columnText.Contains(';')) { sepChar = ';'; }
                else if (columnText.Contains('\t')) { sepChar = '\t'; }
                else if (columnText.Contains(',')) { sepChar = ','; }

                Columns = columnText.Split(sepChar).ToList();
                ImportRows = new List<ImportRow>();
                var columnRow = true;
                foreach (var rawRow in rawRows)
                {
                    // The flag skips the header, so ImportRows holds only data lines; an empty
                    // data line still becomes a row with one empty field.
                    if (columnRow) { columnRow = false; continue; }
                    ImportRows.Add(new ImportRow(rawRow, sepChar));
                }
            }

            #endregion

            #region Properties

            public List<ImportRow> ImportRows { get; set; }
            // ReSharper disable once UnassignedGetOnlyAutoProperty
            public List<string> Columns { get; set; }

            #endregion

        }

        #endregion

        #region ImportRow

        /// <summary>
        /// One data line split on the given separator with no quoting, so a separator inside a
        /// value splits that value; "a;b;c" with ';' gives three fields.
        /// </summary>
        public class ImportRow
        {
            #region Constructors

            public ImportRow(string rawText, char postDelimiter)
            {
                Fields = rawText.Split(postDelimiter).ToList();
            }

            #endregion

            #region Properties

            // ReSharper disable once MemberCanBePrivate.Global
            // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
            public List<string> Fields { get; set; }

            /// <summary>
            /// Column1 to Column10 return the field at that position, or an empty string when the
            /// line has fewer fields; fields past the tenth are reachable only through Fields. With
            /// fields ["a", "b"], Column2 is "b" and Column3 is "".
            /// </summary>
            public string Column1 { get { if (Fields.Count() <= 0) { return string.Empty; } return Fields[0]; } }
            public string Column2 { get { if (Fields.Count() <= 1) { return string.Empty; } return Fields[1]; } }
            public string Column3 { get { if (Fields.Count() <= 2) { return string.Empty; } return Fields[2]; } }
            public string Column4 { get { if (Fields.Count() <= 3) { return string.Empty; } return Fields[3]; } }
            public string Column5 { get { if (Fields.Count() <= 4) { return string.Empty; } return Fields[4]; } }
            public string Column6 { get { if (Fields.Count() <= 5) { return string.Empty; } return Fields[5]; } }
            public string Column7 { get { if (Fields.Count() <= 6) { return string.Empty; } return Fields[6]; } }
            public string Column8 { get { if (Fields.Count() <= 7) { return string.Empty; } return Fields[7]; } }
            public string Column9 { get { if (Fields.Count() <= 8) { return string.Empty; } return Fields[8]; } }
            public string Column10 { get { if (Fields.Count() <= 9) { return string.Empty; } return Fields[9]; } }

            #endregion
        }

        #endregion

        #endregion
    }

}
