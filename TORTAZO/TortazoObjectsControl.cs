/*
 * Lists the model's TortazoObjects in a grid bound through a BindingSource, and forwards clicks,
 * edits and "show all" requests to listeners through three events. The Load handler builds the
 * column descriptors from user settings and binds the grid; the setup dialog works on those
 * descriptors, and SaveColumns writes the grid columns' state back to settings. Formatting and
 * validation handlers grey read-only cells, tint non-numeric price and length text, and reject a
 * non-numeric height. Before export, each object's block position, rotation in degrees and scale
 * are read from the active AutoCAD drawing. _tortazoTableColumns and _selectedStyle stay null
 * until Load has run.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortazoModel;

namespace TORTAZO;

public partial class TortazoObjectsControl : UserControl
{
    /// <summary>
    /// Shared model; its TortazoObjects list feeds the grid, the selection filter and the export
    /// refresh.
    /// </summary>
    private readonly TortazoModel.TortazoModel _tortazoModel;
    public event TortazoObjectHandler TortazoObjectClicked;
    public event TortazoObjectChangeHandler TortazoObjectChanged;
    public event TortazoObjectShowAllHandler TortazoObjectShowAll;
    /// <summary>
    /// Built in PopulateTortazoObjects and handed to the SetupColumns dialog; null until Load has
    /// run.
    /// </summary>
    private SortableBindingList<Column> _tortazoTableColumns;
    /// <summary>
    /// Highlight style for the current row, created in PopulateTortazoObjects.
    /// </summary>
    private DataGridViewCellStyle _selectedStyle;

    /// <summary>
    /// Carries the TortazoObjectId of the row the user clicked.
    /// </summary>
    public class TortazoObjectEventArgs : EventArgs
    {
        public string ObjectId { get; set; }
    }

    /// <summary>
    /// Carries the bound object whose cell value has just changed.
    /// </summary>
    public class TortazoObjectChangeEventArgs : EventArgs
    {
        public TortazoObject m_TortazoObject;
    }


    public delegate void TortazoObjectHandler(object sender, TortazoObjectEventArgs e);
    public delegate void TortazoObjectChangeHandler(object sender, TortazoObjectChangeEventArgs e);
    public delegate void TortazoObjectShowAllHandler(object sender, EventArgs e);



    /// <summary>
    /// Only stores the model; the grid is not bound until the Load event calls
    /// PopulateTortazoObjects.
    /// </summary>
    public TortazoObjectsControl(TortazoModel.TortazoModel tortazoModel)
    {
        InitializeComponent();
        _tortazoModel = tortazoModel;
    }

    /// <summary>
    /// AutoGenerateColumns is turned off so that only the designer columns appear, matched to
    /// properties by DataPropertyName. Wrapping the list in a BindingSource lets
    /// ShowCurrentSelection swap the data later without rebinding the grid.
    /// </summary>
    private void PopulateTortazoObjects()
    {
        gridTortazoObjects.AutoGenerateColumns = false;
        _tortazoTableColumns = PopulateColumns();

        var bindingSource = new BindingSource {DataSource = _tortazoModel.TortazoObjects};
        gridTortazoObjects.DataSource = bindingSource;
        _selectedStyle = new DataGridViewCellStyle {BackColor = System.Drawing.Color.LightBlue};
        gridTortazoObjects.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        UpdateRowCount();
    }

    /// <summary>
    /// Builds one Column per grid column with the header text, display sequence and visibility
    /// saved in settings; the list order differs from the designer order.
    /// </summary>
    private SortableBindingList<Column> PopulateColumns()
    {
        var settings = Properties.Settings.Default;
        return new SortableBindingList<Column>
        {
            new Column(colTortazoBlockName, settings.TortazoTortazoBlockName, settings.TortazoTortazoBlockNameSeq,
                settings.TortazoTortazoBlockNameVisible),
            new Column(colKapittel, settings.TortazoKapittel, settings.TortazoKapittelSeq, settings.TortazoKapittelVisible),
            new Column(colProduktNavn, settings.TortazoProdukt_Navn, settings.TortazoProdukt_NavnSeq,
                settings.TortazoProdukt_NavnVisible),
            new Column(colNSKode, settings.TortazoNS_Kode, settings.TortazoNS_KodeSeq, settings.TortazoNS_KodeVisible),
            new Column(colTilleggskode, settings.TortazoTilleggskode, settings.TortazoTilleggskodeSeq,
                settings.TortazoTilleggskodeVisible),
            new Column(colIdNummer, settings.TortazoId_Nummer, settings.TortazoId_NummerSeq, settings.TortazoId_NummerVisible),
            new Column(colRom, settings.TortazoRom, settings.TortazoRomSeq, settings.TortazoRomVisible),
            new Column(colAltRom, settings.TortazoAlt_Rom, settings.TortazoAlt_RomSeq, settings.TortazoAlt_RomVisible),
            new Column(colKursId, settings.TortazoKurs_Id, settings.TortazoKurs_IdSeq, settings.TortazoKurs_IdVisible),
            new Column(colDiv, settings.TortazoDiv, settings.TortazoDivSeq, settings.TortazoDivVisible),
            new Column(colElNummer, settings.TortazoEl_Nummer, settings.TortazoEl_NummerSeq, settings.TortazoEl_NummerVisible),
            new Column(colPris, settings.TortazoPris, settings.TortazoPrisSeq, settings.TortazoPrisVisible),
            new Column(colMontPris, settings.TortazoMont_Pris, settings.TortazoMont_PrisSeq, settings.TortazoMont_PrisVisible),
            new Column(colLengde, settings.TortazoLengde, settings.TortazoLengdeSeq, settings.TortazoLengdeVisible),
            new Column(colPosZ, settings.TortazoPosZ, settings.TortazoPosZSeq, settings.TortazoPosZVisible),
            new Column(colHyperlinkDescription, settings.TortazoHyperlinkDesc, settings.TortazoHyperlinkDescSeq,
                settings.TortazoHyperlinkDescVisible),
            new Column(colHyperlinkAddress, settings.TortazoHyperlinkAddress, settings.TortazoHyperlinkAddressSeq,
                settings.TortazoHyperlinkAddressVisible)
        };
    }

    /// <summary>
    /// Reads header text, visibility and DisplayIndex from the grid columns themselves, not from
    /// _tortazoTableColumns, for all 17 columns, then persists them with Save.
    /// </summary>
    private void SaveColumns()
    {
        var settings = Properties.Settings.Default;
        settings.TortazoTortazoBlockName = colTortazoBlockName.HeaderText;
        settings.TortazoTortazoBlockNameVisible = colTortazoBlockName.Visible;
        settings.TortazoTortazoBlockNameSeq = colTortazoBlockName.DisplayIndex;
        settings.TortazoKapittel = colKapittel.HeaderText;
        settings.TortazoKapittelVisible = colKapittel.Visible;
        settings.TortazoKapittelSeq = colKapittel.DisplayIndex;
        settings.TortazoNS_Kode = colNSKode.HeaderText;
        settings.TortazoNS_KodeVisible = colNSKode.Visible;
        settings.TortazoNS_KodeSeq = colNSKode.DisplayIndex;
        settings.TortazoTilleggskode = colTilleggskode.HeaderText;
        settings.TortazoTilleggskodeVisible = colTilleggskode.Visible;
        settings.TortazoTilleggskodeSeq = colTilleggskode.DisplayIndex;
        settings.TortazoId_Nummer = colIdNummer.HeaderText;
        settings.TortazoId_NummerVisible = colIdNummer.Visible;
        settings.TortazoId_NummerSeq = colIdNummer.DisplayIndex;
        settings.TortazoKurs_Id = colKursId.HeaderText;
        settings.TortazoKurs_IdVisible = colKursId.Visible;
        settings.TortazoKurs_IdSeq = colKursId.DisplayIndex;
        settings.TortazoAlt_Rom = colAltRom.HeaderText;
        settings.TortazoAlt_RomVisible = colAltRom.Visible;
        settings.TortazoAlt_RomSeq = colAltRom.DisplayIndex;
        settings.TortazoDiv = colDiv.HeaderText;
        settings.TortazoDivVisible = colDiv.Visible;
        settings.TortazoDivSeq = colDiv.DisplayIndex;
        settings.TortazoProdukt_Navn = colProduktNavn.HeaderText;
        settings.TortazoProdukt_NavnVisible = colProduktNavn.Visible;
        settings.TortazoProdukt_NavnSeq = colProduktNavn.DisplayIndex;
        settings.TortazoRom = colRom.HeaderText;
        settings.TortazoRomVisible = colRom.Visible;
        settings.TortazoRomSeq = colRom.DisplayIndex;
        settings.TortazoEl_Nummer = colElNummer.HeaderText;
        settings.TortazoEl_NummerVisible = colElNummer.Visible;
        settings.TortazoEl_NummerSeq = colElNummer.DisplayIndex;
        settings.TortazoPris = colPris.HeaderText;
        settings.TortazoPrisVisible = colPris.Visible;
        settings.TortazoPrisSeq = colPris.DisplayIndex;
        settings.TortazoMont_Pris = colMontPris.HeaderText;
        settings.TortazoMont_PrisVisible = colMontPris.Visible;
        settings.TortazoMont_PrisSeq = colMontPris.DisplayIndex;
        settings.TortazoLengde = colLengde.HeaderText;
        settings.TortazoLengdeVisible = colLengde.Visible;
        settings.TortazoLengdeSeq = colLengde.DisplayIndex;
        settings.TortazoPosZ = colPosZ.HeaderText;
        settings.TortazoPosZVisible = colPosZ.Visible;
        settings.TortazoPosZSeq = colPosZ.DisplayIndex;
        settings.TortazoHyperlinkDesc = colHyperlinkDescription.HeaderText;
        settings.TortazoHyperlinkDescVisible = colHyperlinkDescription.Visible;
        settings.TortazoHyperlinkDescSeq = colHyperlinkDescription.DisplayIndex;
        settings.TortazoHyperlinkAddress = colHyperlinkAddress.HeaderText;
        settings.TortazoHyperlinkAddressVisible = colHyperlinkAddress.Visible;
        settings.TortazoHyperlinkAddressSeq = colHyperlinkAddress.DisplayIndex;
        settings.Save();
    }

    private void UpdateRowCount()
    {
        // "N0" adds culture group separators, so 1000 rows show as "1 000" in a Norwegian culture
        // or "1,000" in en-US.
        lblCount.Text = gridTortazoObjects.Rows.Count.ToString("N0");
    }

    private void TortazoObjectsControl_Load(object sender, EventArgs e)
    {
        PopulateTortazoObjects();
    }

    /// <summary>
    /// Makes the given object's row current while keeping the current column (0 if there is none).
    /// Returns false when the grid is empty or no row matches, and also stops at the first row that
    /// is not bound to a TortazoObject.
    /// </summary>
    internal bool ShowCurrentTortazoObject(TortazoObject tortazoObject)
    {
        if (gridTortazoObjects.Rows.Count <= 0) return false;
        var colInx = gridTortazoObjects.CurrentCell?.ColumnIndex ?? 0;
        foreach (DataGridViewRow row in gridTortazoObjects.Rows)
        {
            if (row.DataBoundItem is not TortazoObject rowTortazoObject) return false;
            if (rowTortazoObject.TortazoObjectId != tortazoObject.TortazoObjectId) continue;

            // Moving CurrentCell also scrolls the row into view; the style is reapplied right away
            // so the highlight follows the new row.
            gridTortazoObjects.CurrentCell = row.Cells[colInx];
            SetCurrentRowStyle();
            return true;
        }

        return false;
    }

    private void gridTortazoObjects_SelectionChanged(object sender, EventArgs e)
    {
        SetCurrentRowStyle();
    }

    private void SetCurrentRowStyle()
    {
        // -1 matches no row index, so without a current row every row loses its highlight.
        var currRowInx = -1;
        if (gridTortazoObjects.CurrentRow != null) currRowInx = gridTortazoObjects.CurrentRow.Index;
        // Resetting every other row to null keeps at most one highlighted row.
        foreach (DataGridViewRow row in gridTortazoObjects.Rows)
            row.DefaultCellStyle = row.Index == currRowInx ? _selectedStyle : null;
    }

    /// <summary>
    /// A null or empty id list restores the full model list; otherwise only matching objects are
    /// shown.
    /// </summary>
    internal void ShowCurrentSelection(List<string> objectIds)
    {
        if (gridTortazoObjects.DataSource is not BindingSource source) return;
        // ToList takes a snapshot, so objects added to the model later do not appear until this
        // runs again; List.Contains is linear, so the cost grows with objects times ids.
        if (objectIds is {Count: > 0})
            source.DataSource = _tortazoModel.TortazoObjects.Where(e => objectIds.Contains(e.TortazoObjectId)).ToList();
        else source.DataSource = _tortazoModel.TortazoObjects;
    }

    private void gridTortazoObjects_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Header clicks arrive with RowIndex -1 and are ignored here.
        if (e.RowIndex < 0 || e.RowIndex > gridTortazoObjects.Rows.Count) return;
        if (gridTortazoObjects.Rows[e.RowIndex].DataBoundItem is not TortazoObject tortazoObject) 
            return;
        var eventArgs = new TortazoObjectEventArgs
        {
            ObjectId = tortazoObject.TortazoObjectId
        };

        TortazoObjectClicked?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Raised after the grid has written an edited value into the bound object, which is passed on
    /// unchanged.
    /// </summary>
    private void gridTortazoObjects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 || e.RowIndex > gridTortazoObjects.Rows.Count) return;
        if (gridTortazoObjects.Rows[e.RowIndex].DataBoundItem is not TortazoObject tortazoObject) 
            return;
        var eventArgs = new TortazoObjectChangeEventArgs
        {
            m_TortazoObject = tortazoObject
        };

        TortazoObjectChanged?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// For the new rows (RowIndex 5 with RowCount 3 covers rows 5, 6 and 7), a row whose object has
    /// an empty Lengde gets a read-only, greyed length cell. Any exception is swallowed, leaving
    /// the remaining rows unstyled.
    /// </summary>
    private void gridTortazoObjects_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
        try
        {
            UpdateRowCount();
            for (var i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                var gridRow = gridTortazoObjects.Rows[i];
                if (gridRow.DataBoundItem is not TortazoObject tortazoObject) continue;

                if (!string.IsNullOrEmpty(tortazoObject.Lengde)) continue;

                var lengdeCell = gridRow.Cells[colLengde.Index];
                lengdeCell.ReadOnly = true;
                lengdeCell.Style.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace);
            }
        }
        catch {}
    }

    private void gridTortazoObjects_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
    {
        UpdateRowCount();
    }

    /// <summary>
    /// Listeners decide what "all" means; the columns are then resized to fit every cell, including
    /// any new content.
    /// </summary>
    private void ShowAll()
    {
        var eventArgs = new EventArgs();
        TortazoObjectShowAll?.Invoke(this, eventArgs);
        gridTortazoObjects.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    private void btnAll_Click(object sender, EventArgs e)
    {
        ShowAll();
    }

    private void btnSetup_Click(object sender, EventArgs e)
    {
        // The dialog receives the column descriptor list; settings are saved only when it returns
        // OK.
        using var setupColumns = new SetupColumns(_tortazoTableColumns);
        if (setupColumns.ShowDialog() != DialogResult.OK) return;
        SaveColumns();
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        // An empty model opens no export dialog.
        if (_tortazoModel.TortazoObjects.Count <= 0) return;
        try
        {
            Cursor = Cursors.WaitCursor;
            PopulateTortazoReportObjects();

            using var form = new TortazoExport.ExportTortazoForm(_tortazoModel);
            // The wait cursor covers only the drawing refresh; it is reset before the modal dialog
            // opens.
            Cursor = Cursors.Default;
            form.ShowDialog();
        }
        catch (Exception ex)
        {
            // On any failure the cursor is restored and the message is shown instead of being
            // rethrown.
            Cursor = Cursors.Default;
            MessageBox.Show("Det oppstod en feil under TORTAZO eksport!\n" + ex.Message, "Feil", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// Holds the document lock for the whole loop and opens one transaction per object. Each
    /// transaction is disposed without a commit, because the objects are only read. Entities that
    /// are not BlockReferences are skipped and keep their earlier values.
    /// </summary>
    private void PopulateTortazoReportObjects()
    {
        using var docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
        foreach (var tortazoObj in _tortazoModel.TortazoObjects)
        {
            var id = new ObjectId(tortazoObj.TortazoIdPtr);
            using var tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction();
            if (tr.GetObject(id, OpenMode.ForRead) is not BlockReference blockRef) continue;
            var pos = blockRef.Position;
            tortazoObj.Position = new Point3D {X = pos.X, Y = pos.Y, Z = pos.Z};
            // AutoCAD rotation is in radians; π/2 becomes 90.
            tortazoObj.Rotation = blockRef.Rotation * 180 / Math.PI;
            var scale = blockRef.ScaleFactors;
            tortazoObj.Scale = new Point3D {X = scale.X, Y = scale.Y, Z = scale.Z};
        }
    }

    /// <summary>
    /// Checks run in order: a read-only object greys and locks the whole row; Kapittel and
    /// block-name cells are greyed; then only Pris, MontPris and Lengde are styled further.
    /// </summary>
    private void gridTortazoObjects_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.RowIndex < 0) return;
        var gridRow = gridTortazoObjects.Rows[e.RowIndex];
        if (gridRow.DataBoundItem is not TortazoObject tortazoObject) return;

        if (tortazoObject.ReadOnly)
        {
            gridRow.ReadOnly = true;
            e.CellStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace);
            return;
        }

        if (e.ColumnIndex == colKapittel.Index || e.ColumnIndex == colTortazoBlockName.Index)
        {
            e.CellStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace);
            return;
        }

        if (e.ColumnIndex != colPris.Index && e.ColumnIndex != colMontPris.Index && e.ColumnIndex != colLengde.Index)
            return;
        // Blank values keep the normal window colour and are left unformatted.
        if (e.Value == null || string.IsNullOrWhiteSpace(e.Value.ToString()))
        {
            e.CellStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
            return; //only change if value not empty
        }

        // Parsing uses the current culture. Only the displayed value changes: in en-US, Lengde
        // "1234.4" shows as "1,234" and Pris "1234.5" as "1,234.50". Text that does not parse is
        // tinted light red.
        if (double.TryParse(e.Value.ToString(), out var dVal))
        {
            e.Value = dVal.ToString(e.ColumnIndex == colLengde.Index ? "N0" : "N2");
            e.CellStyle.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
        }
        else
        {
            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
        }
    }

    /// <summary>
    /// Only the height column (colPosZ) is checked. Cancelling keeps the editor open until the text
    /// parses as a double in the current culture, and because empty text does not parse, a blank
    /// height cannot be committed.
    /// </summary>
    private void gridTortazoObjects_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        if (e.ColumnIndex != colPosZ.Index) return;

        if (double.TryParse(e.FormattedValue.ToString(), out _)) return;
        e.Cancel = true;
    }
}
