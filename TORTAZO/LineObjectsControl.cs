/*
 * Shows the model's line objects in a grid and turns grid activity into events for the host. The
 * model's LineObjects list is bound through a BindingSource, which ShowCurrentSelection later
 * points at a filtered copy or back at the full list. The count label is updated when rows are
 * added or removed. The current row is highlighted on each selection change. Clicks and edits on
 * rows that are not read-only raise LineObjectClicked or LineObjectChanged, and clicks on the Kont
 * and Sikr columns open KontForm. Column headers, visibility and order are read from
 * Settings.Default on Load and written back after the setup dialog.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal.PropertyInspector;
using TORTAZO.Properties;
using TortazoModel;
using TortazoObjects = TORTAZO.TortazoObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TortazoExport;



namespace TORTAZO
{
    public partial class LineObjectsControl : UserControl
    {
        /// <summary>
        /// Shared model whose LineObjects list is both the full data source and the source that
        /// ShowCurrentSelection filters.
        /// </summary>
        private readonly TortazoModel.TortazoModel _tortazoModel;
        /// <summary>
        /// Highlight style for the current row. It is created only in PopulateLineObjects, after
        /// the data source is assigned, so a SelectionChanged raised by the binding step still sees
        /// null here.
        /// </summary>
        private DataGridViewCellStyle _selectedStyle;
        /// <summary>
        /// Wrappers pairing each grid column with its saved settings. They are built on Load and
        /// handed to the setup dialog.
        /// </summary>
        private SortableBindingList<Column> _lineTableColumns;

        /// <summary>
        /// Only stores the model. The grid gets no data until the Load event runs
        /// PopulateLineObjects.
        /// </summary>
        public LineObjectsControl(TortazoModel.TortazoModel tortazoModel)
        {
            InitializeComponent();
            _tortazoModel = tortazoModel ;
        }

        private void PopulateLineObjects()
        {
            // Turning auto-generation off keeps the grid to the designer's columns, which bind to
            // LineObject properties by DataPropertyName.
            gridLineObjects.AutoGenerateColumns = false;

            // A BindingSource sits between the grid and the list so ShowCurrentSelection can swap
            // its DataSource without rebinding the grid.
            var bindingSource = new BindingSource()
            {
                DataSource = _tortazoModel.LineObjects
            };

            gridLineObjects.DataSource = bindingSource;
            _selectedStyle = new DataGridViewCellStyle() { BackColor = Color.LightBlue };

            // Sizes the columns once to the loaded data. ShowAll repeats this after the show-all
            // event.
            gridLineObjects.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

            UpdateRowCount();
        }

        /// <summary>
        /// Called after loading and from the RowsAdded and RowsRemoved handlers. "N0" gives a whole
        /// number with culture group separators, e.g. 1234 shows as "1,234" under en-US.
        /// </summary>
        private void UpdateRowCount()
        {
            try
            {
                lblCount.Text = gridLineObjects.Rows.Count.ToString("N0");
            }
            catch
            {
            }
        }

        private void LineObjectsControl_Load(object sender, EventArgs e)
        {
            // The grid is bound before the column list is built. The list only references the
            // grid's column objects and does not depend on the data.
            PopulateLineObjects();
            _lineTableColumns = PopulateColumns();
        }

        /// <summary>
        /// Linear search by LineObjectId that moves the current cell to the match and keeps the
        /// current column. Example: with the current cell in column 3 and the match in row 5,
        /// CurrentCell becomes row 5, column 3. With no current cell, column 0 is used. It returns
        /// false for an empty grid, at the first row not bound to a LineObject, or when no row
        /// matches.
        /// </summary>
        internal bool ShowCurrentLineObject(LineObject lineObject)
        {
            if (gridLineObjects.Rows.Count <= 0) return false;
            int currentColumn = gridLineObjects.CurrentCell?.ColumnIndex ?? 0;

            foreach (DataGridViewRow row in gridLineObjects.Rows)
            {
                var currentLine = row.DataBoundItem as LineObject;
                if (currentLine == null) return false;

                if (currentLine.LineObjectId == lineObject.LineObjectId)
                {
                    gridLineObjects.CurrentCell = row.Cells[currentColumn];
                    // Applies the highlight directly, without relying on the SelectionChanged
                    // event raised by the CurrentCell assignment.
                    SetCurrentRowStyle();
                    return true;
                }
            }
            return false;
        }

        private void gridLineObjects_SelectionChanged(object sender, EventArgs e)
        {
            SetCurrentRowStyle();
        }

        /// <summary>
        /// Visits every row: the current row gets the highlight and all others have their row style
        /// cleared to null. With no current row, the index stays -1 and every row is cleared.
        /// </summary>
        private void SetCurrentRowStyle()
        {
            int currentIndex = -1;
            if (gridLineObjects.CurrentRow != null)
            {
                currentIndex = gridLineObjects.CurrentRow.Index;
            }

            foreach (DataGridViewRow row in gridLineObjects.Rows)
            {
                row.DefaultCellStyle = (row.Index == currentIndex) ? _selectedStyle : null;
            }
        }

        /// <summary>
        /// Filters the grid to the line objects whose LineObjectId appears in objectIds. A null or
        /// empty list restores the full model list. Filtering uses List.Contains per object, so its
        /// cost grows with both counts. The filtered list is a ToList snapshot, so objects added to
        /// the model afterwards do not appear until the source is replaced again.
        /// </summary>
        internal void ShowCurrentSelection(List<string> objectIds)
        {
            var bindingSource = gridLineObjects.DataSource as BindingSource;
            // Returns before Load has bound the grid, since DataSource is not yet a BindingSource.
            if (bindingSource == null) return;
            

            if (objectIds != null && objectIds.Count > 0)
            {
                var selectedLineObjects = _tortazoModel.LineObjects
                    .Where(l => objectIds.Contains(l.LineObjectId)).ToList();
                
                bindingSource.DataSource = selectedLineObjects;
            }
            else
            {
                bindingSource.DataSource = _tortazoModel.LineObjects;
            }
        }

        /// <summary>
        /// Header clicks arrive with RowIndex -1 and are ignored. Rows that are not bound to a
        /// LineObject, or whose object is ReadOnly, raise nothing. Otherwise subscribers receive
        /// only the clicked object's id.
        /// </summary>
        private void gridLineObjects_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex > gridLineObjects.Rows.Count) return;

            var row = gridLineObjects.Rows[e.RowIndex];
            var lineObject = row.DataBoundItem as LineObject;

            if (lineObject == null) return; 
            if (lineObject.ReadOnly) return;

            var arg = new LineObjectEventArgs()
            {
                ObjectId = lineObject.LineObjectId
            };

            LineObjectClicked?.Invoke(this, arg);

        }

        /// <summary>
        /// Runs after an edited value is committed to the bound LineObject. The object itself is
        /// passed to LineObjectChanged, so handlers see its new value. ReadOnly objects raise
        /// nothing.
        /// </summary>
        private void gridLineObjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex > gridLineObjects.Rows.Count) return;

            var row = gridLineObjects.Rows[e.RowIndex];
            var lineObject = row.DataBoundItem as LineObject;

            if (lineObject == null) return;
            if (lineObject.ReadOnly) return;

            var arg = new LineObjectChangeEventArgs()
            {
                m_LineObject = lineObject
            };

            LineObjectChanged?.Invoke(this, arg);
        }

        private void gridLineObjects_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            UpdateRowCount();
        }

        private void gridLineObjects_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateRowCount();
        }

        /// <summary>
        /// Event data for LineObjectClicked, carrying only the id of the clicked object.
        /// </summary>
        public class LineObjectEventArgs : EventArgs
        {
            public string ObjectId { get; set; }
        }

        /// <summary>
        /// Event data for LineObjectChanged, carrying the edited object itself.
        /// </summary>
        public class LineObjectChangeEventArgs : EventArgs
        {
            public LineObject m_LineObject;
        }


        

        public event LineObjectHandler LineObjectClicked;
        public event LineObjectChangeHandler LineObjectChanged;

        public delegate void LineObjectHandler(object sender, LineObjectEventArgs e);
        public delegate void LineObjectChangeHandler(object sender, LineObjectChangeEventArgs e);


        #region SHOWALL
        public delegate void LineObjectShowAllHandler(object sender, EventArgs e);
        public event LineObjectShowAllHandler LineObjectShowAll;


        /// <summary>
        /// Raises LineObjectShowAll and does not reset the BindingSource itself. The handlers run
        /// synchronously, so the resize that follows measures whatever rows they leave in the grid.
        /// </summary>
        private void ShowAll()
        {
            var arg = new EventArgs();
            LineObjectShowAll?.Invoke(this, arg);

            // Autoresize columns to data
            gridLineObjects.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            ShowAll();
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Checks the whole model rather than the visible rows, so a filtered or empty grid
            // still exports when the model has line objects.
            if (_tortazoModel.LineObjects.Count <= 0) return;

            // Holds a lock on the active drawing for as long as the modal export dialog is open.
            // The using block releases the lock when the dialog closes, even on an exception.
            using (var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                var exportForm = new TortazoExport.ExportLineForm(_tortazoModel);
                exportForm.ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// The dialog receives the column wrappers. Settings are written only on OK, and
        /// SaveColumns reads the grid columns' own HeaderText, Visible and DisplayIndex. Changes
        /// therefore persist only if they were applied to those grid columns.
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            using var setup = new SetupColumns(_lineTableColumns);
            if (setup.ShowDialog() != DialogResult.OK) return;

            SaveColumns();
        }


        /// <summary>
        /// Builds one entry for each of the 21 grid columns from its saved header, sequence and
        /// visibility settings. Adding a column means adding it here and in SaveColumns under
        /// matching setting names.
        /// </summary>
        private SortableBindingList<Column> PopulateColumns()
        {
            var columnSettings = Settings.Default;
            return new SortableBindingList<Column>
            {
                new Column(colBlockName, columnSettings.LineBlockName, columnSettings.LineBlockNameSeq, columnSettings.LineBlockNameVisible),
                new Column(colFord, columnSettings.LineFord, columnSettings.LineFordSeq, columnSettings.LineFordVisible),
                new Column(colKurs, columnSettings.LineKurs, columnSettings.LineKursSeq, columnSettings.LineKursVisible),
                new Column(colSikr, columnSettings.LineSikr, columnSettings.LineSikrSeq, columnSettings.LineSikrVisible),
                new Column(colSikrType, columnSettings.LineSikrType, columnSettings.LineSikrTypeSeq, columnSettings.LineSikrTypeVisible),
                new Column(colTyp, columnSettings.LineTyp, columnSettings.LineTypSeq, columnSettings.LineTypVisible),
                new Column(colSikrFaser, columnSettings.LineSikrFaser, columnSettings.LineSikrFaserSeq, columnSettings.LineSikrFaserVisible),
                new Column(colSikrAmp, columnSettings.LineSikrAmp, columnSettings.LineSikrAmpSeq, columnSettings.LineSikrAmpVisible),
                new Column(colKont, columnSettings.LineKont, columnSettings.LineKontSeq, columnSettings.LineKontVisible),
                new Column(colKontType, columnSettings.LineKontType, columnSettings.LineKontTypeSeq, columnSettings.LineKontTypeVisible),
                new Column(colTyp1, columnSettings.LineTyp1, columnSettings.LineTyp1Seq, columnSettings.LineTyp1Visible),
                new Column(colKontFaser, columnSettings.LineKontFaser, columnSettings.LineKontFaserSeq, columnSettings.LineKontFaserVisible),
                new Column(colKontAmp, columnSettings.LineKontAmp, columnSettings.LineKontAmpSeq, columnSettings.LineKontAmpVisible),
                new Column(colKabel, columnSettings.LineKabel, columnSettings.LineKabelSeq, columnSettings.LineKabelVisible),
                new Column(colKabnr, columnSettings.LineKabnr, columnSettings.LineKabnrSeq, columnSettings.LineKabnrVisible),
                new Column(colAdr1, columnSettings.LineAdr1, columnSettings.LineAdr1Seq, columnSettings.LineAdr1Visible),
                new Column(colLast, columnSettings.LineLast, columnSettings.LineLastSeq, columnSettings.LineLastVisible),
                new Column(colMrk1, columnSettings.LineMrk1, columnSettings.LineMrk1Seq, columnSettings.LineMrk1Visible),
                new Column(colRklist, columnSettings.LineRklist, columnSettings.LineRklistSeq, columnSettings.LineRklistVisible),
                new Column(colRklemme, columnSettings.LineRklemme, columnSettings.LineRklemmeSeq, columnSettings.LineRklemmeVisible),
                new Column(colForlegn, columnSettings.LineForlegn, columnSettings.LineForlegnSeq, columnSettings.LineForlegnVisible),
            };
        }


        /// <summary>
        /// Writes three settings per column from the grid's current state, mirroring the keys read
        /// in PopulateColumns, then persists them with Save.
        /// </summary>
        private void SaveColumns()
        {
            var columnSettings = Settings.Default;

            columnSettings.LineBlockName = colBlockName.HeaderText;
            columnSettings.LineBlockNameVisible = colBlockName.Visible;
            columnSettings.LineBlockNameSeq = colBlockName.DisplayIndex;

            columnSettings.LineFord = colFord.HeaderText;
            columnSettings.LineFordVisible = colFord.Visible;
            columnSettings.LineFordSeq = colFord.DisplayIndex;

            columnSettings.LineKurs = colKurs.HeaderText;
            columnSettings.LineKursVisible = colKurs.Visible;
            columnSettings.LineKursSeq = colKurs.DisplayIndex;

            columnSettings.LineSikr = colSikr.HeaderText;
            columnSettings.LineSikrVisible = colSikr.Visible;
            columnSettings.LineSikrSeq = colSikr.DisplayIndex;

            columnSettings.LineSikrType = colSikrType.HeaderText;
            columnSettings.LineSikrTypeVisible = colSikrType.Visible;
            columnSettings.LineSikrTypeSeq = colSikrType.DisplayIndex;

            columnSettings.LineTyp = colTyp.HeaderText;
            columnSettings.LineTypVisible = colTyp.Visible;
            columnSettings.LineTypSeq = colTyp.DisplayIndex;

            columnSettings.LineSikrFaser = colSikrFaser.HeaderText;
            columnSettings.LineSikrFaserVisible = colSikrFaser.Visible;
            columnSettings.LineSikrFaserSeq = colSikrFaser.DisplayIndex;

            columnSettings.LineSikrAmp = colSikrAmp.HeaderText;
            columnSettings.LineSikrAmpVisible = colSikrAmp.Visible;
            columnSettings.LineSikrAmpSeq = colSikrAmp.DisplayIndex;

            columnSettings.LineKont = colKont.HeaderText;
            columnSettings.LineKontVisible = colKont.Visible;
            columnSettings.LineKontSeq = colKont.DisplayIndex;

            columnSettings.LineKontType = colKontType.HeaderText;
            columnSettings.LineKontTypeVisible = colKontType.Visible;
            columnSettings.LineKontTypeSeq = colKontType.DisplayIndex;

            columnSettings.LineTyp1 = colTyp1.HeaderText;
            columnSettings.LineTyp1Visible = colTyp1.Visible;
            columnSettings.LineTyp1Seq = colTyp1.DisplayIndex;

            columnSettings.LineKontFaser = colKontFaser.HeaderText;
            columnSettings.LineKontFaserVisible = colKontFaser.Visible;
            columnSettings.LineKontFaserSeq = colKontFaser.DisplayIndex;

            columnSettings.LineKontAmp = colKontAmp.HeaderText;
            columnSettings.LineKontAmpVisible = colKontAmp.Visible;
            columnSettings.LineKontAmpSeq = colKontAmp.DisplayIndex;

            columnSettings.LineKabel = colKabel.HeaderText;
            columnSettings.LineKabelVisible = colKabel.Visible;
            columnSettings.LineKabelSeq = colKabel.DisplayIndex;

            columnSettings.LineKabnr = colKabnr.HeaderText;
            columnSettings.LineKabnrVisible = colKabnr.Visible;
            columnSettings.LineKabnrSeq = colKabnr.DisplayIndex;

            columnSettings.LineAdr1 = colAdr1.HeaderText;
            columnSettings.LineAdr1Visible = colAdr1.Visible;
            columnSettings.LineAdr1Seq = colAdr1.DisplayIndex;

            columnSettings.LineLast = colLast.HeaderText;
            columnSettings.LineLastVisible = colLast.Visible;
            columnSettings.LineLastSeq = colLast.DisplayIndex;

            columnSettings.LineMrk1 = colMrk1.HeaderText;
            columnSettings.LineMrk1Visible = colMrk1.Visible;
            columnSettings.LineMrk1Seq = colMrk1.DisplayIndex;

            columnSettings.LineRklist = colRklist.HeaderText;
            columnSettings.LineRklistVisible = colRklist.Visible;
            columnSettings.LineRklistSeq = colRklist.DisplayIndex;

            columnSettings.LineRklemme = colRklemme.HeaderText;
            columnSettings.LineRklemmeVisible = colRklemme.Visible;
            columnSettings.LineRklemmeSeq = colRklemme.DisplayIndex;

            columnSettings.LineForlegn = colForlegn.HeaderText;
            columnSettings.LineForlegnVisible = colForlegn.Visible;
            columnSettings.LineForlegnSeq = colForlegn.DisplayIndex;

            columnSettings.Save();
        }



        /// <summary>
        /// Opens KontForm only for the four Kont and four Sikr columns. The object comes from
        /// CurrentRow, not from e.RowIndex.
        /// </summary>
        private void gridLineObjects_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gridLineObjects.CurrentRow == null) return;

            if (e.ColumnIndex != colKont.Index && e.ColumnIndex != colKontType.Index &&
                e.ColumnIndex != colKontFaser.Index && e.ColumnIndex != colKontAmp.Index &&
                e.ColumnIndex != colSikr.Index && e.ColumnIndex != colSikrType.Index &&
                e.ColumnIndex != colSikrFaser.Index && e.ColumnIndex != colSikrAmp.Index
                ) return;

            var lineObject = gridLineObjects.CurrentRow.DataBoundItem as LineObject;
            if (lineObject == null) return;

            var form = new KontForm(lineObject);
            // The dialog is modal and owned by this control. Only an OK result passes the object
            // to TortazoObjects.UpdateLineObject.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                TortazoObjects.UpdateLineObject(lineObject);
            }
            // Both refreshes run whatever the dialog returned, so the grid redraws from the bound
            // object's current values.
            gridLineObjects.RefreshEdit();
            gridLineObjects.Refresh();
        }

        /// <summary>
        /// Runs for every cell as it is painted. For ReadOnly objects it locks the whole row
        /// against editing and paints the cell ButtonFace, matching the designer's read-only
        /// columns. A row locked here is never unlocked by this handler.
        /// </summary>
        private void gridLineObjects_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var row = gridLineObjects.Rows[e.RowIndex];
            var lineObject = row.DataBoundItem as LineObject;
            if (lineObject == null) return;

            if (!lineObject.ReadOnly) return;

            row.ReadOnly = true;
            e.CellStyle.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);

        }

        /// <summary>
        /// Having a handler attached stops the grid's default error dialog. Returning without
        /// setting ThrowException leaves the error unraised.
        /// </summary>
        private void gridLineObjects_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            return;
        }
    }
}
