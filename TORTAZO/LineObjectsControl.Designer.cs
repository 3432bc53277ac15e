namespace TORTAZO
{
    partial class LineObjectsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle blockNameStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle sikrTypeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle sikrFaserStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle sikrAmpStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle kontTypeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle kontFaserStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle kontAmpStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridLineObjects = new System.Windows.Forms.DataGridView();
            this.colBlockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFord = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKurs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSikr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSikrType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTyp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSikrFaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSikrAmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKont = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKontType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTyp1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKontFaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKontAmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKabnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAdr1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLast = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMrk1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRklist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRklemme = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colForlegn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAll = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnSetup = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridLineObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLineObjects
            // 
            this.gridLineObjects.AllowUserToAddRows = false;
            this.gridLineObjects.AllowUserToDeleteRows = false;
            this.gridLineObjects.AllowUserToResizeColumns = false;
            this.gridLineObjects.AllowUserToResizeRows = false;
            this.gridLineObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLineObjects.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLineObjects.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.gridLineObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLineObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBlockName,
            this.colFord,
            this.colKurs,
            this.colSikr,
            this.colSikrType,
            this.colTyp,
            this.colSikrFaser,
            this.colSikrAmp,
            this.colKont,
            this.colKontType,
            this.colTyp1,
            this.colKontFaser,
            this.colKontAmp,
            this.colKabel,
            this.colKabnr,
            this.colAdr1,
            this.colLast,
            this.colMrk1,
            this.colRklist,
            this.colRklemme,
            this.colForlegn});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridLineObjects.DefaultCellStyle = defaultCellStyle;
            this.gridLineObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridLineObjects.EnableHeadersVisualStyles = false;
            this.gridLineObjects.Location = new System.Drawing.Point(158, 0);
            this.gridLineObjects.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.gridLineObjects.MultiSelect = false;
            this.gridLineObjects.Name = "gridLineObjects";
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLineObjects.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.gridLineObjects.RowHeadersVisible = false;
            this.gridLineObjects.RowHeadersWidth = 82;
            this.gridLineObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridLineObjects.Size = new System.Drawing.Size(468, 288);
            this.gridLineObjects.TabIndex = 1;
            this.gridLineObjects.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLineObjects_CellClick);
            this.gridLineObjects.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLineObjects_CellContentClick);
            this.gridLineObjects.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridLineObjects_CellFormatting);
            this.gridLineObjects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLineObjects_CellValueChanged);
            this.gridLineObjects.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridLineObjects_DataError);
            this.gridLineObjects.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridLineObjects_RowsAdded);
            this.gridLineObjects.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridLineObjects_RowsRemoved);
            this.gridLineObjects.SelectionChanged += new System.EventHandler(this.gridLineObjects_SelectionChanged);
            // 
            // colBlockName
            // 
            this.colBlockName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colBlockName.DataPropertyName = "LineBlockName";
            blockNameStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colBlockName.DefaultCellStyle = blockNameStyle;
            this.colBlockName.HeaderText = "Name";
            this.colBlockName.MinimumWidth = 70;
            this.colBlockName.Name = "colBlockName";
            this.colBlockName.ReadOnly = true;
            this.colBlockName.Width = 116;
            // 
            // colFord
            // 
            this.colFord.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colFord.DataPropertyName = "Ford";
            this.colFord.HeaderText = "Fordelingsnr./navn";
            this.colFord.MinimumWidth = 70;
            this.colFord.Name = "colFord";
            this.colFord.Width = 236;
            // 
            // colKurs
            // 
            this.colKurs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKurs.DataPropertyName = "Kurs";
            this.colKurs.HeaderText = "Kursnr.";
            this.colKurs.MinimumWidth = 70;
            this.colKurs.Name = "colKurs";
            this.colKurs.Width = 127;
            // 
            // colSikr
            // 
            this.colSikr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSikr.DataPropertyName = "Sikr";
            this.colSikr.HeaderText = "Sikr. DALLELIO.";
            this.colSikr.MinimumWidth = 70;
            this.colSikr.Name = "colSikr";
            this.colSikr.Width = 147;
            // 
            // colSikrType
            // 
            this.colSikrType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSikrType.DataPropertyName = "SikrType";
            sikrTypeStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colSikrType.DefaultCellStyle = sikrTypeStyle;
            this.colSikrType.HeaderText = "SikrType";
            this.colSikrType.MinimumWidth = 70;
            this.colSikrType.Name = "colSikrType";
            this.colSikrType.ReadOnly = true;
            this.colSikrType.Width = 142;
            // 
            // colTyp
            // 
            this.colTyp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colTyp.DataPropertyName = "Typ";
            this.colTyp.HeaderText = "Faser og effekt";
            this.colTyp.MinimumWidth = 70;
            this.colTyp.Name = "colTyp";
            this.colTyp.Width = 185;
            // 
            // colSikrFaser
            // 
            this.colSikrFaser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSikrFaser.DataPropertyName = "SikrFaser";
            sikrFaserStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colSikrFaser.DefaultCellStyle = sikrFaserStyle;
            this.colSikrFaser.HeaderText = "SikrFaser";
            this.colSikrFaser.MinimumWidth = 70;
            this.colSikrFaser.Name = "colSikrFaser";
            this.colSikrFaser.ReadOnly = true;
            this.colSikrFaser.Width = 150;
            // 
            // colSikrAmp
            // 
            this.colSikrAmp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colSikrAmp.DataPropertyName = "SikrAmp";
            sikrAmpStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colSikrAmp.DefaultCellStyle = sikrAmpStyle;
            this.colSikrAmp.HeaderText = "SikrAmp";
            this.colSikrAmp.MinimumWidth = 70;
            this.colSikrAmp.Name = "colSikrAmp";
            this.colSikrAmp.ReadOnly = true;
            this.colSikrAmp.Width = 141;
            // 
            // colKont
            // 
            this.colKont.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKont.DataPropertyName = "Kont";
            this.colKont.HeaderText = "Kont. WF2.";
            this.colKont.MinimumWidth = 70;
            this.colKont.Name = "colKont";
            this.colKont.Width = 153;
            // 
            // colKontType
            // 
            this.colKontType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKontType.DataPropertyName = "KontType";
            kontTypeStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colKontType.DefaultCellStyle = kontTypeStyle;
            this.colKontType.HeaderText = "KontType";
            this.colKontType.MinimumWidth = 70;
            this.colKontType.Name = "colKontType";
            this.colKontType.ReadOnly = true;
            this.colKontType.Width = 149;
            // 
            // colTyp1
            // 
            this.colTyp1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colTyp1.DataPropertyName = "Typ1";
            this.colTyp1.HeaderText = "Faser og effekt";
            this.colTyp1.MinimumWidth = 70;
            this.colTyp1.Name = "colTyp1";
            this.colTyp1.Width = 185;
            // 
            // colKontFaser
            // 
            this.colKontFaser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKontFaser.DataPropertyName = "KontFaser";
            kontFaserStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colKontFaser.DefaultCellStyle = kontFaserStyle;
            this.colKontFaser.HeaderText = "KontFaser";
            this.colKontFaser.MinimumWidth = 70;
            this.colKontFaser.Name = "colKontFaser";
            this.colKontFaser.ReadOnly = true;
            this.colKontFaser.Width = 157;
            // 
            // colKontAmp
            // 
            this.colKontAmp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKontAmp.DataPropertyName = "KontAmp";
            kontAmpStyle.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.colKontAmp.DefaultCellStyle = kontAmpStyle;
            this.colKontAmp.HeaderText = "KontAmp";
            this.colKontAmp.MinimumWidth = 70;
            this.colKontAmp.Name = "colKontAmp";
            this.colKontAmp.ReadOnly = true;
            this.colKontAmp.Width = 148;
            // 
            // colKabel
            // 
            this.colKabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKabel.DataPropertyName = "Kabel";
            this.colKabel.HeaderText = "Kabeltype";
            this.colKabel.MinimumWidth = 70;
            this.colKabel.Name = "colKabel";
            this.colKabel.Width = 154;
            // 
            // colKabnr
            // 
            this.colKabnr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colKabnr.DataPropertyName = "Kabnr";
            this.colKabnr.HeaderText = "Kabelnr.";
            this.colKabnr.MinimumWidth = 70;
            this.colKabnr.Name = "colKabnr";
            this.colKabnr.Width = 138;
            // 
            // colAdr1
            // 
            this.colAdr1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colAdr1.DataPropertyName = "Adr1";
            this.colAdr1.HeaderText = "Adresse";
            this.colAdr1.MinimumWidth = 70;
            this.colAdr1.Name = "colAdr1";
            this.colAdr1.Width = 137;
            // 
            // colLast
            // 
            this.colLast.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colLast.DataPropertyName = "Last";
            this.colLast.HeaderText = "Last (kW)";
            this.colLast.MinimumWidth = 70;
            this.colLast.Name = "colLast";
            this.colLast.Width = 139;
            // 
            // colMrk1
            // 
            this.colMrk1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colMrk1.DataPropertyName = "Mrk1";
            this.colMrk1.HeaderText = "Merknad";
            this.colMrk1.MinimumWidth = 70;
            this.colMrk1.Name = "colMrk1";
            this.colMrk1.Width = 141;
            // 
            // colRklist
            // 
            this.colRklist.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colRklist.DataPropertyName = "Rklist";
            this.colRklist.HeaderText = "Rekkeklemmelistnr.";
            this.colRklist.MinimumWidth = 70;
            this.colRklist.Name = "colRklist";
            this.colRklist.Width = 249;
            // 
            // colRklemme
            // 
            this.colRklemme.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colRklemme.DataPropertyName = "Rklemme";
            this.colRklemme.HeaderText = "Rekkeklemmenr.";
            this.colRklemme.MinimumWidth = 70;
            this.colRklemme.Name = "colRklemme";
            this.colRklemme.Width = 222;
            // 
            // colForlegn
            // 
            this.colForlegn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.colForlegn.DataPropertyName = "Forlegn";
            this.colForlegn.HeaderText = "Forlegningsmåte";
            this.colForlegn.MinimumWidth = 70;
            this.colForlegn.Name = "colForlegn";
            this.colForlegn.Width = 219;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(6, 6);
            this.btnAll.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(140, 44);
            this.btnAll.TabIndex = 7;
            this.btnAll.Text = "Alle";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // lblCount
            // 
            this.lblCount.ForeColor = System.Drawing.Color.Blue;
            this.lblCount.Location = new System.Drawing.Point(6, 92);
            this.lblCount.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(140, 37);
            this.lblCount.TabIndex = 6;
            this.lblCount.Text = "1 000";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 56);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 37);
            this.label1.TabIndex = 5;
            this.label1.Text = "Antall:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(6, 183);
            this.btnExport.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(140, 44);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "Eksport...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetup.Location = new System.Drawing.Point(6, 238);
            this.btnSetup.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(140, 44);
            this.btnSetup.TabIndex = 8;
            this.btnSetup.Text = "Oppsett...";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // LineObjectsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnSetup);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gridLineObjects);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "LineObjectsControl";
            this.Size = new System.Drawing.Size(626, 288);
            this.Load += new System.EventHandler(this.LineObjectsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridLineObjects)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gridLineObjects;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlockName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFord;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKurs;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSikr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSikrType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTyp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSikrFaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSikrAmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKont;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKontType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTyp1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKontFaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKontAmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKabnr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAdr1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLast;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMrk1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRklist;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRklemme;
        private System.Windows.Forms.DataGridViewTextBoxColumn colForlegn;
    }
}
