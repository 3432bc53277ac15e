/*
 * A dialog for picking one entry from each of eleven lookup lists: five under a "Sikring" heading
 * and six under "Kontaktor". Each grid is bound to a list from LineObjectMatrix. On load, each
 * grid's current row is moved to the id already stored on the LineObject passed to the
 * constructor. OK copies every grid's selected id back onto that same object and returns
 * DialogResult.OK, while Avbryt closes without writing anything.
 */
using System;
using System.Windows.Forms;
using TortazoModel;

namespace TORTAZO;

public class KontForm : Form
{
    /// <summary>
    /// This is the caller's object, edited in place. Its id properties are read in PopulateGrids
    /// and overwritten only in btnOK_Click.
    /// </summary>
    private readonly LineObject _lineObject;
    private System.ComponentModel.IContainer components;
    private DataGridView grdSikrVern;
    private DataGridView grdSikrKapsling;
    private DataGridView grdSikrKapslingsgrad;
    private DataGridView grdSikrFaser;
    private DataGridView grdSikrAmp;
    private Button btnCancel;
    private Button btnOK;
    private TableLayoutPanel tableLayoutPanel1;
    private DataGridViewTextBoxColumn colVernId;
    private DataGridViewTextBoxColumn colVern;
    private DataGridViewTextBoxColumn colKapslingId;
    private DataGridViewTextBoxColumn colKapsling;
    private DataGridViewTextBoxColumn colKapslingsGradId;
    private DataGridViewTextBoxColumn colKapslingsGrad;
    private DataGridViewTextBoxColumn colFaserId;
    private DataGridViewTextBoxColumn colFaser;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;
    private DataGridView grdKontKapslingsgrad;
    private DataGridView grdKontFaser;
    private DataGridView grdKontAmp;
    private DataGridView grdKontKapsling;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private DataGridView grdKontFunksjon;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private DataGridView grdKontType;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private Label label2;
    private Label label1;
    
    private DataGridViewTextBoxColumn colAmpId;
    private DataGridViewTextBoxColumn colAmp;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;

    public KontForm(LineObject lineObject)
    {
        _lineObject = lineObject;
        InitializeComponent();
    }
    
    /// <summary>
    /// The grids are filled before base.OnLoad raises the Load event, so any Load handler already
    /// sees bound grids with their rows selected.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        PopulateGrids();
        base.OnLoad(e);
    }

    private void PopulateGrids()
    {
        // Turning off auto-generation keeps just the two designer columns per grid, which bind to
        // Id and Value. Without it, every public property of the bound items would get its own
        // column.
        grdSikrVern.AutoGenerateColumns = false;
        grdSikrKapsling.AutoGenerateColumns = false;
        grdSikrKapslingsgrad.AutoGenerateColumns = false;
        grdSikrFaser.AutoGenerateColumns = false;
        grdSikrAmp.AutoGenerateColumns = false;
        
        grdKontType.AutoGenerateColumns = false;
        grdKontFunksjon.AutoGenerateColumns = false;
        grdKontKapsling.AutoGenerateColumns = false;
        grdKontKapslingsgrad.AutoGenerateColumns = false;
        grdKontFaser.AutoGenerateColumns = false;
        grdKontAmp.AutoGenerateColumns = false;
        
        grdSikrVern.DataSource = LineObjectMatrix.SikrTypeVernValues();
        grdSikrKapsling.DataSource = LineObjectMatrix.SikrKapslingValues();
        grdSikrKapslingsgrad.DataSource = LineObjectMatrix.SikrKapslingsgradValues();
        grdSikrFaser.DataSource = LineObjectMatrix.SikrFaserValues();
        grdSikrAmp.DataSource = LineObjectMatrix.SikrAmpValues();


        grdKontType.DataSource = LineObjectMatrix.KontTypeVernValues();
        grdKontFunksjon.DataSource = LineObjectMatrix.KontFunksjonValues();
        grdKontKapsling.DataSource = LineObjectMatrix.KontKapslingValues();
        grdKontKapslingsgrad.DataSource = LineObjectMatrix.KontKapslingsgradValues();
        grdKontFaser.DataSource = LineObjectMatrix.KontFaserValues();
        grdKontAmp.DataSource = LineObjectMatrix.KontAmpValues();

        // Selection has to come after the DataSource assignments above, because a grid has no rows
        // to match until it is bound.
        SetGridValueId(grdSikrVern, _lineObject.SikrTypeVernId);
        SetGridValueId(grdSikrKapsling, _lineObject.SikrKapslingId);
        SetGridValueId(grdSikrKapslingsgrad, _lineObject.SikrKapslingsgradId);
        SetGridValueId(grdSikrFaser, _lineObject.SikrFaserId);
        SetGridValueId(grdSikrAmp, _lineObject.SikrAmpId);
        
        SetGridValueId(grdKontType, _lineObject.KontTypeVernId);
        SetGridValueId(grdKontFunksjon, _lineObject.KontFunksjonId);
        SetGridValueId(grdKontKapsling, _lineObject.KontKapslingId);
        SetGridValueId(grdKontKapslingsgrad, _lineObject.KontKapslingsgradId);
        SetGridValueId(grdKontFaser, _lineObject.KontFaserId);
        SetGridValueId(grdKontAmp, _lineObject.KontAmpId);
    }

    /// <summary>
    /// Scans the rows in order and moves CurrentCell to the first cell of each row whose Id equals
    /// valueId, so with duplicate ids the last match stays selected. If nothing matches, the
    /// selection binding gave the grid is left as it is. The scan stops at the first row whose
    /// bound item is not an IdValue.
    /// </summary>
    private static void SetGridValueId(DataGridView grid, int valueId)
    {
        foreach (DataGridViewRow row in grid.Rows)
        {
            if (row.DataBoundItem is not LineObjectMatrix.IdValue idValue) return;
            if (idValue.Id == valueId) grid.CurrentCell = row.Cells[0];
        }
    }

    /// <summary>
    /// Reads the id from the bound item rather than from the cell text. It returns 0 when the grid
    /// has no current row, for example an empty list. For instance, if the selected row's item has
    /// Id 3, it returns 3.
    /// </summary>
    private static int GetGridValueId(DataGridView grid)
    {
        if (grid.CurrentRow == null) return 0;
        return grid.CurrentRow.DataBoundItem is LineObjectMatrix.IdValue idValue ? idValue.Id : 0;
    }
    
    /// <summary>
    /// Closes without touching _lineObject, so edits made in the grids are discarded.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// All eleven ids are written, whether or not the user changed them. A grid with no current row
    /// writes 0.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        _lineObject.SikrTypeVernId = GetGridValueId(grdSikrVern);
        _lineObject.SikrKapslingId = GetGridValueId(grdSikrKapsling);
        _lineObject.SikrKapslingsgradId = GetGridValueId(grdSikrKapslingsgrad);
        _lineObject.SikrFaserId = GetGridValueId(grdSikrFaser);
        _lineObject.SikrAmpId = GetGridValueId(grdSikrAmp);
        
        _lineObject.KontTypeVernId = GetGridValueId(grdKontType);
        _lineObject.KontFunksjonId = GetGridValueId(grdKontFunksjon);
        _lineObject.KontKapslingId = GetGridValueId(grdKontKapsling);
        _lineObject.KontKapslingsgradId = GetGridValueId(grdKontKapslingsgrad);
        _lineObject.KontFaserId = GetGridValueId(grdKontFaser);
        _lineObject.KontAmpId = GetGridValueId(grdKontAmp);
        
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Disposes the designer component container when it exists, then lets the base form release
    /// the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: an outer table holds the two headings and two inner tables, one per row
    /// of grids. Every grid is read-only and uses single, full-row selection, so CurrentRow is the
    /// user's one choice. Each grid has a narrow highlighted Id column and a Value column that
    /// fills the remaining width.
    /// </summary>
    private void InitializeComponent()
    {
        var dataGridViewCellStyle1 = new DataGridViewCellStyle();
        var dataGridViewCellStyle2 = new DataGridViewCellStyle();
        var dataGridViewCellStyle3 = new DataGridViewCellStyle();
        var dataGridViewCellStyle4 = new DataGridViewCellStyle();
        var dataGridViewCellStyle5 = new DataGridViewCellStyle();
        var dataGridViewCellStyle6 = new DataGridViewCellStyle();
        var dataGridViewCellStyle7 = new DataGridViewCellStyle();
        var dataGridViewCellStyle8 = new DataGridViewCellStyle();
        var dataGridViewCellStyle9 = new DataGridViewCellStyle();
        var dataGridViewCellStyle10 = new DataGridViewCellStyle();
        var dataGridViewCellStyle11 = new DataGridViewCellStyle();
        this.grdSikrVern = new System.Windows.Forms.DataGridView();
        this.colVernId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colVern = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdSikrKapsling = new System.Windows.Forms.DataGridView();
        this.colKapslingId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colKapsling = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdSikrKapslingsgrad = new System.Windows.Forms.DataGridView();
        this.colKapslingsGradId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colKapslingsGrad = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdSikrFaser = new System.Windows.Forms.DataGridView();
        this.colFaserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colFaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdSikrAmp = new System.Windows.Forms.DataGridView();
        this.colAmpId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colAmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOK = new System.Windows.Forms.Button();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
        this.grdKontAmp = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdKontType = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdKontKapslingsgrad = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdKontKapsling = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdKontFunksjon = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grdKontFaser = new System.Windows.Forms.DataGridView();
        this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrVern)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrKapsling)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrKapslingsgrad)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrFaser)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrAmp)).BeginInit();
        this.tableLayoutPanel1.SuspendLayout();
        this.tableLayoutPanel2.SuspendLayout();
        this.tableLayoutPanel3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontAmp)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontType)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontKapslingsgrad)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontKapsling)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontFunksjon)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontFaser)).BeginInit();
        this.SuspendLayout();
        // 
        // grdSikrVern
        // 
        this.grdSikrVern.AllowUserToAddRows = false;
        this.grdSikrVern.AllowUserToDeleteRows = false;
        this.grdSikrVern.AllowUserToResizeColumns = false;
        this.grdSikrVern.AllowUserToResizeRows = false;
        this.grdSikrVern.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdSikrVern.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdSikrVern.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdSikrVern.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdSikrVern.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdSikrVern.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colVernId,
            this.colVern});
        this.grdSikrVern.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdSikrVern.Location = new System.Drawing.Point(3, 3);
        this.grdSikrVern.MultiSelect = false;
        this.grdSikrVern.Name = "grdSikrVern";
        this.grdSikrVern.RowHeadersVisible = false;
        this.grdSikrVern.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdSikrVern.Size = new System.Drawing.Size(245, 250);
        this.grdSikrVern.TabIndex = 0;
        // 
        // colVernId
        // 
        this.colVernId.DataPropertyName = "Id";
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.colVernId.DefaultCellStyle = dataGridViewCellStyle1;
        this.colVernId.HeaderText = "";
        this.colVernId.Name = "colVernId";
        this.colVernId.ReadOnly = true;
        this.colVernId.Width = 20;
        // 
        // colVern
        // 
        this.colVern.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colVern.DataPropertyName = "Value";
        this.colVern.HeaderText = "Type vern";
        this.colVern.Name = "colVern";
        this.colVern.ReadOnly = true;
        // 
        // grdSikrKapsling
        // 
        this.grdSikrKapsling.AllowUserToAddRows = false;
        this.grdSikrKapsling.AllowUserToDeleteRows = false;
        this.grdSikrKapsling.AllowUserToResizeColumns = false;
        this.grdSikrKapsling.AllowUserToResizeRows = false;
        this.grdSikrKapsling.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdSikrKapsling.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdSikrKapsling.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdSikrKapsling.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdSikrKapsling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdSikrKapsling.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKapslingId,
            this.colKapsling});
        this.grdSikrKapsling.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdSikrKapsling.Location = new System.Drawing.Point(254, 3);
        this.grdSikrKapsling.MultiSelect = false;
        this.grdSikrKapsling.Name = "grdSikrKapsling";
        this.grdSikrKapsling.RowHeadersVisible = false;
        this.grdSikrKapsling.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdSikrKapsling.Size = new System.Drawing.Size(245, 250);
        this.grdSikrKapsling.TabIndex = 0;
        // 
        // colKapslingId
        // 
        this.colKapslingId.DataPropertyName = "Id";
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.colKapslingId.DefaultCellStyle = dataGridViewCellStyle2;
        this.colKapslingId.HeaderText = "";
        this.colKapslingId.Name = "colKapslingId";
        this.colKapslingId.ReadOnly = true;
        this.colKapslingId.Width = 20;
        // 
        // colKapsling
        // 
        this.colKapsling.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colKapsling.DataPropertyName = "Value";
        this.colKapsling.HeaderText = "Kapsling";
        this.colKapsling.Name = "colKapsling";
        this.colKapsling.ReadOnly = true;
        // 
        // grdSikrKapslingsgrad
        // 
        this.grdSikrKapslingsgrad.AllowUserToAddRows = false;
        this.grdSikrKapslingsgrad.AllowUserToDeleteRows = false;
        this.grdSikrKapslingsgrad.AllowUserToResizeColumns = false;
        this.grdSikrKapslingsgrad.AllowUserToResizeRows = false;
        this.grdSikrKapslingsgrad.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdSikrKapslingsgrad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdSikrKapslingsgrad.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdSikrKapslingsgrad.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdSikrKapslingsgrad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdSikrKapslingsgrad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKapslingsGradId,
            this.colKapslingsGrad});
        this.grdSikrKapslingsgrad.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdSikrKapslingsgrad.Location = new System.Drawing.Point(505, 3);
        this.grdSikrKapslingsgrad.MultiSelect = false;
        this.grdSikrKapslingsgrad.Name = "grdSikrKapslingsgrad";
        this.grdSikrKapslingsgrad.RowHeadersVisible = false;
        this.grdSikrKapslingsgrad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdSikrKapslingsgrad.Size = new System.Drawing.Size(245, 250);
        this.grdSikrKapslingsgrad.TabIndex = 0;
        // 
        // colKapslingsGradId
        // 
        this.colKapslingsGradId.DataPropertyName = "Id";
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.colKapslingsGradId.DefaultCellStyle = dataGridViewCellStyle3;
        this.colKapslingsGradId.HeaderText = "";
        this.colKapslingsGradId.Name = "colKapslingsGradId";
        this.colKapslingsGradId.ReadOnly = true;
        this.colKapslingsGradId.Width = 20;
        // 
        // colKapslingsGrad
        // 
        this.colKapslingsGrad.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colKapslingsGrad.DataPropertyName = "Value";
        this.colKapslingsGrad.HeaderText = "Kapslingsgrad";
        this.colKapslingsGrad.Name = "colKapslingsGrad";
        this.colKapslingsGrad.ReadOnly = true;
        // 
        // grdSikrFaser
        // 
        this.grdSikrFaser.AllowUserToAddRows = false;
        this.grdSikrFaser.AllowUserToDeleteRows = false;
        this.grdSikrFaser.AllowUserToResizeColumns = false;
        this.grdSikrFaser.AllowUserToResizeRows = false;
        this.grdSikrFaser.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdSikrFaser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdSikrFaser.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdSikrFaser.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdSikrFaser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdSikrFaser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFaserId,
            this.colFaser});
        this.grdSikrFaser.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdSikrFaser.Location = new System.Drawing.Point(756, 3);
        this.grdSikrFaser.MultiSelect = false;
        this.grdSikrFaser.Name = "grdSikrFaser";
        this.grdSikrFaser.RowHeadersVisible = false;
        this.grdSikrFaser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdSikrFaser.Size = new System.Drawing.Size(175, 250);
        this.grdSikrFaser.TabIndex = 0;
        // 
        // colFaserId
        // 
        this.colFaserId.DataPropertyName = "Id";
        dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.colFaserId.DefaultCellStyle = dataGridViewCellStyle4;
        this.colFaserId.HeaderText = "";
        this.colFaserId.Name = "colFaserId";
        this.colFaserId.ReadOnly = true;
        this.colFaserId.Width = 20;
        // 
        // colFaser
        // 
        this.colFaser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colFaser.DataPropertyName = "Value";
        this.colFaser.HeaderText = "Faser";
        this.colFaser.Name = "colFaser";
        this.colFaser.ReadOnly = true;
        // 
        // grdSikrAmp
        // 
        this.grdSikrAmp.AllowUserToAddRows = false;
        this.grdSikrAmp.AllowUserToDeleteRows = false;
        this.grdSikrAmp.AllowUserToResizeColumns = false;
        this.grdSikrAmp.AllowUserToResizeRows = false;
        this.grdSikrAmp.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdSikrAmp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdSikrAmp.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdSikrAmp.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdSikrAmp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdSikrAmp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAmpId,
            this.colAmp});
        this.grdSikrAmp.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdSikrAmp.Location = new System.Drawing.Point(937, 3);
        this.grdSikrAmp.MultiSelect = false;
        this.grdSikrAmp.Name = "grdSikrAmp";
        this.grdSikrAmp.RowHeadersVisible = false;
        this.grdSikrAmp.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdSikrAmp.Size = new System.Drawing.Size(88, 250);
        this.grdSikrAmp.TabIndex = 0;
        // 
        // colAmpId
        // 
        this.colAmpId.DataPropertyName = "Id";
        dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.colAmpId.DefaultCellStyle = dataGridViewCellStyle5;
        this.colAmpId.HeaderText = "";
        this.colAmpId.Name = "colAmpId";
        this.colAmpId.ReadOnly = true;
        this.colAmpId.Width = 20;
        // 
        // colAmp
        // 
        this.colAmp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colAmp.DataPropertyName = "Value";
        this.colAmp.HeaderText = "Effekt";
        this.colAmp.Name = "colAmp";
        this.colAmp.ReadOnly = true;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.Location = new System.Drawing.Point(971, 582);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = "Avbryt";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOK
        // 
        this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOK.Location = new System.Drawing.Point(889, 582);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tableLayoutPanel1.ColumnCount = 5;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.50639F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.50639F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.50639F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.65389F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.826945F));
        this.tableLayoutPanel1.Controls.Add(this.grdSikrVern, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.grdSikrKapsling, 1, 0);
        this.tableLayoutPanel1.Controls.Add(this.grdSikrKapslingsgrad, 2, 0);
        this.tableLayoutPanel1.Controls.Add(this.grdSikrAmp, 4, 0);
        this.tableLayoutPanel1.Controls.Add(this.grdSikrFaser, 3, 0);
        this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 23);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 256F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 256F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 256F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(1028, 256);
        this.tableLayoutPanel1.TabIndex = 2;
        // 
        // tableLayoutPanel2
        // 
        this.tableLayoutPanel2.ColumnCount = 1;
        this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 3);
        this.tableLayoutPanel2.Controls.Add(this.label2, 0, 2);
        this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
        this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
        this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 12);
        this.tableLayoutPanel2.Name = "tableLayoutPanel2";
        this.tableLayoutPanel2.RowCount = 4;
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel2.Size = new System.Drawing.Size(1034, 564);
        this.tableLayoutPanel2.TabIndex = 3;
        // 
        // tableLayoutPanel3
        // 
        this.tableLayoutPanel3.ColumnCount = 6;
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.68284F));
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.68284F));
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.68284F));
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.68284F));
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.1791F));
        this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.089552F));
        this.tableLayoutPanel3.Controls.Add(this.grdKontAmp, 5, 0);
        this.tableLayoutPanel3.Controls.Add(this.grdKontType, 0, 0);
        this.tableLayoutPanel3.Controls.Add(this.grdKontKapslingsgrad, 3, 0);
        this.tableLayoutPanel3.Controls.Add(this.grdKontKapsling, 2, 0);
        this.tableLayoutPanel3.Controls.Add(this.grdKontFunksjon, 1, 0);
        this.tableLayoutPanel3.Controls.Add(this.grdKontFaser, 4, 0);
        this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 305);
        this.tableLayoutPanel3.Name = "tableLayoutPanel3";
        this.tableLayoutPanel3.RowCount = 1;
        this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel3.Size = new System.Drawing.Size(1028, 256);
        this.tableLayoutPanel3.TabIndex = 4;
        // 
        // grdKontAmp
        // 
        this.grdKontAmp.AllowUserToAddRows = false;
        this.grdKontAmp.AllowUserToDeleteRows = false;
        this.grdKontAmp.AllowUserToResizeColumns = false;
        this.grdKontAmp.AllowUserToResizeRows = false;
        this.grdKontAmp.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontAmp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontAmp.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontAmp.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontAmp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontAmp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8});
        this.grdKontAmp.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontAmp.Location = new System.Drawing.Point(956, 3);
        this.grdKontAmp.MultiSelect = false;
        this.grdKontAmp.Name = "grdKontAmp";
        this.grdKontAmp.RowHeadersVisible = false;
        this.grdKontAmp.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontAmp.Size = new System.Drawing.Size(69, 250);
        this.grdKontAmp.TabIndex = 5;
        // 
        // dataGridViewTextBoxColumn7
        // 
        this.dataGridViewTextBoxColumn7.DataPropertyName = "Id";
        dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle6;
        this.dataGridViewTextBoxColumn7.HeaderText = "";
        this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
        this.dataGridViewTextBoxColumn7.ReadOnly = true;
        this.dataGridViewTextBoxColumn7.Width = 20;
        // 
        // dataGridViewTextBoxColumn8
        // 
        this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn8.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn8.HeaderText = "Effekt";
        this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
        this.dataGridViewTextBoxColumn8.ReadOnly = true;
        // 
        // grdKontType
        // 
        this.grdKontType.AllowUserToAddRows = false;
        this.grdKontType.AllowUserToDeleteRows = false;
        this.grdKontType.AllowUserToResizeColumns = false;
        this.grdKontType.AllowUserToResizeRows = false;
        this.grdKontType.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontType.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontType.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
        this.grdKontType.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontType.Location = new System.Drawing.Point(3, 3);
        this.grdKontType.MultiSelect = false;
        this.grdKontType.Name = "grdKontType";
        this.grdKontType.RowHeadersVisible = false;
        this.grdKontType.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontType.Size = new System.Drawing.Size(196, 250);
        this.grdKontType.TabIndex = 2;
        // 
        // dataGridViewTextBoxColumn1
        // 
        this.dataGridViewTextBoxColumn1.DataPropertyName = "Id";
        dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
        this.dataGridViewTextBoxColumn1.HeaderText = "";
        this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
        this.dataGridViewTextBoxColumn1.ReadOnly = true;
        this.dataGridViewTextBoxColumn1.Width = 20;
        // 
        // dataGridViewTextBoxColumn2
        // 
        this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn2.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn2.HeaderText = "Type";
        this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
        this.dataGridViewTextBoxColumn2.ReadOnly = true;
        // 
        // grdKontKapslingsgrad
        // 
        this.grdKontKapslingsgrad.AllowUserToAddRows = false;
        this.grdKontKapslingsgrad.AllowUserToDeleteRows = false;
        this.grdKontKapslingsgrad.AllowUserToResizeColumns = false;
        this.grdKontKapslingsgrad.AllowUserToResizeRows = false;
        this.grdKontKapslingsgrad.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontKapslingsgrad.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontKapslingsgrad.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontKapslingsgrad.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontKapslingsgrad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontKapslingsgrad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewTextBoxColumn12});
        this.grdKontKapslingsgrad.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontKapslingsgrad.Location = new System.Drawing.Point(609, 3);
        this.grdKontKapslingsgrad.MultiSelect = false;
        this.grdKontKapslingsgrad.Name = "grdKontKapslingsgrad";
        this.grdKontKapslingsgrad.RowHeadersVisible = false;
        this.grdKontKapslingsgrad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontKapslingsgrad.Size = new System.Drawing.Size(196, 250);
        this.grdKontKapslingsgrad.TabIndex = 7;
        // 
        // dataGridViewTextBoxColumn11
        // 
        this.dataGridViewTextBoxColumn11.DataPropertyName = "Id";
        dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle8;
        this.dataGridViewTextBoxColumn11.HeaderText = "";
        this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
        this.dataGridViewTextBoxColumn11.ReadOnly = true;
        this.dataGridViewTextBoxColumn11.Width = 20;
        // 
        // dataGridViewTextBoxColumn12
        // 
        this.dataGridViewTextBoxColumn12.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn12.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn12.HeaderText = "Kapslingsgrad";
        this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
        this.dataGridViewTextBoxColumn12.ReadOnly = true;
        // 
        // grdKontKapsling
        // 
        this.grdKontKapsling.AllowUserToAddRows = false;
        this.grdKontKapsling.AllowUserToDeleteRows = false;
        this.grdKontKapsling.AllowUserToResizeColumns = false;
        this.grdKontKapsling.AllowUserToResizeRows = false;
        this.grdKontKapsling.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontKapsling.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontKapsling.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontKapsling.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontKapsling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontKapsling.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
        this.grdKontKapsling.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontKapsling.Location = new System.Drawing.Point(407, 3);
        this.grdKontKapsling.MultiSelect = false;
        this.grdKontKapsling.Name = "grdKontKapsling";
        this.grdKontKapsling.RowHeadersVisible = false;
        this.grdKontKapsling.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontKapsling.Size = new System.Drawing.Size(196, 250);
        this.grdKontKapsling.TabIndex = 4;
        // 
        // dataGridViewTextBoxColumn5
        // 
        this.dataGridViewTextBoxColumn5.DataPropertyName = "Id";
        dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle9;
        this.dataGridViewTextBoxColumn5.HeaderText = "";
        this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
        this.dataGridViewTextBoxColumn5.ReadOnly = true;
        this.dataGridViewTextBoxColumn5.Width = 20;
        // 
        // dataGridViewTextBoxColumn6
        // 
        this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn6.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn6.HeaderText = "Kapsling";
        this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
        this.dataGridViewTextBoxColumn6.ReadOnly = true;
        // 
        // grdKontFunksjon
        // 
        this.grdKontFunksjon.AllowUserToAddRows = false;
        this.grdKontFunksjon.AllowUserToDeleteRows = false;
        this.grdKontFunksjon.AllowUserToResizeColumns = false;
        this.grdKontFunksjon.AllowUserToResizeRows = false;
        this.grdKontFunksjon.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontFunksjon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontFunksjon.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontFunksjon.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontFunksjon.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontFunksjon.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
        this.grdKontFunksjon.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontFunksjon.Location = new System.Drawing.Point(205, 3);
        this.grdKontFunksjon.MultiSelect = false;
        this.grdKontFunksjon.Name = "grdKontFunksjon";
        this.grdKontFunksjon.RowHeadersVisible = false;
        this.grdKontFunksjon.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontFunksjon.Size = new System.Drawing.Size(196, 250);
        this.grdKontFunksjon.TabIndex = 3;
        // 
        // dataGridViewTextBoxColumn3
        // 
        this.dataGridViewTextBoxColumn3.DataPropertyName = "Id";
        dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle10;
        this.dataGridViewTextBoxColumn3.HeaderText = "";
        this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
        this.dataGridViewTextBoxColumn3.ReadOnly = true;
        this.dataGridViewTextBoxColumn3.Width = 20;
        // 
        // dataGridViewTextBoxColumn4
        // 
        this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn4.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn4.HeaderText = "Funksjon";
        this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
        this.dataGridViewTextBoxColumn4.ReadOnly = true;
        // 
        // grdKontFaser
        // 
        this.grdKontFaser.AllowUserToAddRows = false;
        this.grdKontFaser.AllowUserToDeleteRows = false;
        this.grdKontFaser.AllowUserToResizeColumns = false;
        this.grdKontFaser.AllowUserToResizeRows = false;
        this.grdKontFaser.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
        this.grdKontFaser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.grdKontFaser.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.grdKontFaser.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.grdKontFaser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdKontFaser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10});
        this.grdKontFaser.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grdKontFaser.Location = new System.Drawing.Point(811, 3);
        this.grdKontFaser.MultiSelect = false;
        this.grdKontFaser.Name = "grdKontFaser";
        this.grdKontFaser.RowHeadersVisible = false;
        this.grdKontFaser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.grdKontFaser.Size = new System.Drawing.Size(139, 250);
        this.grdKontFaser.TabIndex = 6;
        // 
        // dataGridViewTextBoxColumn9
        // 
        this.dataGridViewTextBoxColumn9.DataPropertyName = "Id";
        dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle11;
        this.dataGridViewTextBoxColumn9.HeaderText = "";
        this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
        this.dataGridViewTextBoxColumn9.ReadOnly = true;
        this.dataGridViewTextBoxColumn9.Width = 20;
        // 
        // dataGridViewTextBoxColumn10
        // 
        this.dataGridViewTextBoxColumn10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.dataGridViewTextBoxColumn10.DataPropertyName = "Value";
        this.dataGridViewTextBoxColumn10.HeaderText = "Faser";
        this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
        this.dataGridViewTextBoxColumn10.ReadOnly = true;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.label2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(3, 282);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(1028, 20);
        this.label2.TabIndex = 10;
        this.label2.Text = "Kontaktor";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.tableLayoutPanel2.SetColumnSpan(this.label1, 5);
        this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(3, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(1028, 20);
        this.label1.TabIndex = 7;
        this.label1.Text = "Sikring";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // KontForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1053, 617);
        this.Controls.Add(this.tableLayoutPanel2);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.MinimumSize = new System.Drawing.Size(858, 330);
        this.Name = "KontForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Kontaktor og sikring";
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrVern)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrKapsling)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrKapslingsgrad)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrFaser)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdSikrAmp)).EndInit();
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel2.ResumeLayout(false);
        this.tableLayoutPanel2.PerformLayout();
        this.tableLayoutPanel3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.grdKontAmp)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontType)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontKapslingsgrad)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontKapsling)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontFunksjon)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdKontFaser)).EndInit();
        this.ResumeLayout(false);
    }
}
