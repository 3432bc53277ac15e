namespace TORTAZO
{
    partial class TortazoObjectsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridTortazoObjects = new System.Windows.Forms.DataGridView();
            this.colTortazoBlockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKapittel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNSKode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTilleggskode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIdNummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKursId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAltRom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProduktNavn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colElNummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPris = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMontPris = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLengde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPosZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHyperlinkDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHyperlinkAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridTortazoObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // gridTortazoObjects
            // 
            this.gridTortazoObjects.AllowUserToAddRows = false;
            this.gridTortazoObjects.AllowUserToDeleteRows = false;
            this.gridTortazoObjects.AllowUserToResizeColumns = false;
            this.gridTortazoObjects.AllowUserToResizeRows = false;
            this.gridTortazoObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridTortazoObjects.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTortazoObjects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridTortazoObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridTortazoObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTortazoBlockName,
            this.colKapittel,
            this.colNSKode,
            this.colTilleggskode,
            this.colIdNummer,
            this.colKursId,
            this.colAltRom,
            this.colDiv,
            this.colProduktNavn,
            this.colRom,
            this.colElNummer,
            this.colPris,
            this.colMontPris,
            this.colLengde,
            this.colPosZ,
            this.colHyperlinkDescription,
            this.colHyperlinkAddress});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTortazoObjects.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridTortazoObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridTortazoObjects.EnableHeadersVisualStyles = false;
            this.gridTortazoObjects.Location = new System.Drawing.Point(82, 0);
            this.gridTortazoObjects.MultiSelect = false;
            this.gridTortazoObjects.Name = "gridTortazoObjects";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridTortazoObjects.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridTortazoObjects.RowHeadersVisible = false;
            this.gridTortazoObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridTortazoObjects.Size = new System.Drawing.Size(1302, 153);
            this.gridTortazoObjects.TabIndex = 0;
            this.gridTortazoObjects.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTortazoObjects_CellClick);
            this.gridTortazoObjects.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridTortazoObjects_CellFormatting);
            this.gridTortazoObjects.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridTortazoObjects_CellValidating);
            this.gridTortazoObjects.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridTortazoObjects_CellValueChanged);
            this.gridTortazoObjects.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridTortazoObjects_RowsAdded);
            this.gridTortazoObjects.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gridTortazoObjects_RowsRemoved);
            this.gridTortazoObjects.SelectionChanged += new System.EventHandler(this.gridTortazoObjects_SelectionChanged);
            // 
            // colTortazoBlockName
            // 
            this.colTortazoBlockName.DataPropertyName = "TortazoBlockName";
            this.colTortazoBlockName.HeaderText = "TortazoBlockName";
            this.colTortazoBlockName.Name = "colTortazoBlockName";
            this.colTortazoBlockName.ReadOnly = true;
            // 
            // colKapittel
            // 
            this.colKapittel.DataPropertyName = "Kapittel";
            this.colKapittel.HeaderText = "Kapittel";
            this.colKapittel.Name = "colKapittel";
            this.colKapittel.ReadOnly = true;
            // 
            // colNSKode
            // 
            this.colNSKode.DataPropertyName = "NSKode";
            this.colNSKode.HeaderText = "NS_Kode";
            this.colNSKode.Name = "colNSKode";
            // 
            // colTilleggskode
            // 
            this.colTilleggskode.DataPropertyName = "Tilleggskode";
            this.colTilleggskode.HeaderText = "Tilleggskode";
            this.colTilleggskode.Name = "colTilleggskode";
            // 
            // colIdNummer
            // 
            this.colIdNummer.DataPropertyName = "IdNummer";
            this.colIdNummer.HeaderText = "Id-Nummer";
            this.colIdNummer.Name = "colIdNummer";
            // 
            // colKursId
            // 
            this.colKursId.DataPropertyName = "KursId";
            this.colKursId.HeaderText = "Kurs-Id";
            this.colKursId.Name = "colKursId";
            // 
            // colAltRom
            // 
            this.colAltRom.DataPropertyName = "AltRom";
            this.colAltRom.HeaderText = "Alt_Rom";
            this.colAltRom.Name = "colAltRom";
            // 
            // colDiv
            // 
            this.colDiv.DataPropertyName = "Div";
            this.colDiv.HeaderText = "Div";
            this.colDiv.Name = "colDiv";
            // 
            // colProduktNavn
            // 
            this.colProduktNavn.DataPropertyName = "ProduktNavn";
            this.colProduktNavn.HeaderText = "Produkt_Navn";
            this.colProduktNavn.Name = "colProduktNavn";
            // 
            // colRom
            // 
            this.colRom.DataPropertyName = "Rom";
            this.colRom.HeaderText = "Rom";
            this.colRom.Name = "colRom";
            // 
            // colElNummer
            // 
            this.colElNummer.DataPropertyName = "ElNummer";
            this.colElNummer.HeaderText = "El_Nummer";
            this.colElNummer.Name = "colElNummer";
            // 
            // colPris
            // 
            this.colPris.DataPropertyName = "Pris";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.NullValue = null;
            this.colPris.DefaultCellStyle = dataGridViewCellStyle4;
            this.colPris.HeaderText = "Pris";
            this.colPris.Name = "colPris";
            // 
            // colMontPris
            // 
            this.colMontPris.DataPropertyName = "MontPris";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colMontPris.DefaultCellStyle = dataGridViewCellStyle5;
            this.colMontPris.HeaderText = "Mont_Pris";
            this.colMontPris.Name = "colMontPris";
            // 
            // colLengde
            // 
            this.colLengde.DataPropertyName = "Lengde";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.NullValue = null;
            this.colLengde.DefaultCellStyle = dataGridViewCellStyle6;
            this.colLengde.HeaderText = "Lengde";
            this.colLengde.Name = "colLengde";
            // 
            // colPosZ
            // 
            this.colPosZ.DataPropertyName = "PosZ";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colPosZ.DefaultCellStyle = dataGridViewCellStyle7;
            this.colPosZ.HeaderText = "Høyde";
            this.colPosZ.Name = "colPosZ";
            // 
            // colHyperlinkDescription
            // 
            this.colHyperlinkDescription.DataPropertyName = "HyperlinkDescription";
            this.colHyperlinkDescription.HeaderText = "HyperlinkDescription";
            this.colHyperlinkDescription.Name = "colHyperlinkDescription";
            // 
            // colHyperlinkAddress
            // 
            this.colHyperlinkAddress.DataPropertyName = "HyperlinkAddress";
            this.colHyperlinkAddress.HeaderText = "HyperlinkAddress";
            this.colHyperlinkAddress.Name = "colHyperlinkAddress";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 19);
            this.label1.TabIndex = 3;
            this.label1.Text = "Antall:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCount
            // 
            this.lblCount.ForeColor = System.Drawing.Color.Blue;
            this.lblCount.Location = new System.Drawing.Point(3, 79);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(57, 19);
            this.lblCount.TabIndex = 3;
            this.lblCount.Text = "1 000";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(3, 3);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(73, 23);
            this.btnAll.TabIndex = 4;
            this.btnAll.Text = "Alle";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetup.Location = new System.Drawing.Point(3, 127);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(70, 23);
            this.btnSetup.TabIndex = 5;
            this.btnSetup.Text = "Oppsett...";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(3, 98);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(70, 23);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "Eksport...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(3, 32);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(70, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Gruppere";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // TortazoObjectsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnSetup);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gridTortazoObjects);
            this.MinimumSize = new System.Drawing.Size(0, 153);
            this.Name = "TortazoObjectsControl";
            this.Size = new System.Drawing.Size(1384, 153);
            this.Load += new System.EventHandler(this.TortazoObjectsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridTortazoObjects)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gridTortazoObjects;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTortazoBlockName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKapittel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNSKode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTilleggskode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIdNummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKursId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAltRom;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiv;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProduktNavn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRom;
        private System.Windows.Forms.DataGridViewTextBoxColumn colElNummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPris;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMontPris;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLengde;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPosZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHyperlinkDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHyperlinkAddress;
    }
}
