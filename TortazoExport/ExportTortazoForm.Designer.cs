namespace TortazoExport
{
    partial class ExportTortazoForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            grpExport = new System.Windows.Forms.GroupBox();
            rbExcelList = new System.Windows.Forms.RadioButton();
            rbExcelTotal = new System.Windows.Forms.RadioButton();
            rbTextFile = new System.Windows.Forms.RadioButton();
            grpColumns = new System.Windows.Forms.GroupBox();
            chkTortazo = new System.Windows.Forms.CheckBox();
            chkUrl = new System.Windows.Forms.CheckBox();
            chkSymbol = new System.Windows.Forms.CheckBox();
            chkPos = new System.Windows.Forms.CheckBox();
            chkRotation = new System.Windows.Forms.CheckBox();
            chkScale = new System.Windows.Forms.CheckBox();
            grpTotal = new System.Windows.Forms.GroupBox();
            chkGroupNsKode = new System.Windows.Forms.CheckBox();
            chkGroupRom = new System.Windows.Forms.CheckBox();
            chkGroupDiv = new System.Windows.Forms.CheckBox();
            chkShowPrice = new System.Windows.Forms.CheckBox();
            grpTextFile = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            txtFileName = new System.Windows.Forms.TextBox();
            btnBrowse = new System.Windows.Forms.Button();
            chkHeader = new System.Windows.Forms.CheckBox();
            label3 = new System.Windows.Forms.Label();
            cmbSeparator = new System.Windows.Forms.ComboBox();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            lblProgress = new System.Windows.Forms.Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            grpExport.SuspendLayout();
            grpColumns.SuspendLayout();
            grpTotal.SuspendLayout();
            grpTextFile.SuspendLayout();
            SuspendLayout();
            // 
            // grpExport
            // 
            grpExport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            grpExport.Controls.Add(rbTextFile);
            grpExport.Controls.Add(rbExcelTotal);
            grpExport.Controls.Add(rbExcelList);
            grpExport.Location = new System.Drawing.Point(12, 12);
            grpExport.Name = "grpExport";
            grpExport.Size = new System.Drawing.Size(429, 45);
            grpExport.TabIndex = 1;
            grpExport.TabStop = false;
            grpExport.Text = "Eksport";
            // 
            // rbExcelList
            // 
            rbExcelList.Checked = true;
            rbExcelList.AutoSize = true;
            rbExcelList.Location = new System.Drawing.Point(10, 19);
            rbExcelList.Name = "rbExcelList";
            rbExcelList.TabIndex = 2;
            rbExcelList.TabStop = true;
            rbExcelList.Text = "Excel liste";
            rbExcelList.UseVisualStyleBackColor = true;
            rbExcelList.CheckedChanged += rbExport_CheckedChanged;
            // 
            // rbExcelTotal
            // 
            rbExcelTotal.AutoSize = true;
            rbExcelTotal.Location = new System.Drawing.Point(150, 19);
            rbExcelTotal.Name = "rbExcelTotal";
            rbExcelTotal.TabIndex = 3;
            rbExcelTotal.TabStop = true;
            rbExcelTotal.Text = "Excel summering";
            rbExcelTotal.UseVisualStyleBackColor = true;
            rbExcelTotal.CheckedChanged += rbExport_CheckedChanged;
            // 
            // rbTextFile
            // 
            rbTextFile.AutoSize = true;
            rbTextFile.Location = new System.Drawing.Point(300, 19);
            rbTextFile.Name = "rbTextFile";
            rbTextFile.TabIndex = 4;
            rbTextFile.TabStop = true;
            rbTextFile.Text = "Tekstfil";
            rbTextFile.UseVisualStyleBackColor = true;
            rbTextFile.CheckedChanged += rbExport_CheckedChanged;
            // 
            // grpColumns
            // 
            grpColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpColumns.Controls.Add(chkScale);
            grpColumns.Controls.Add(chkRotation);
            grpColumns.Controls.Add(chkPos);
            grpColumns.Controls.Add(chkSymbol);
            grpColumns.Controls.Add(chkUrl);
            grpColumns.Controls.Add(chkTortazo);
            grpColumns.Location = new System.Drawing.Point(12, 63);
            grpColumns.Name = "grpColumns";
            grpColumns.Size = new System.Drawing.Size(210, 100);
            grpColumns.TabIndex = 5;
            grpColumns.TabStop = false;
            grpColumns.Text = "Kolonner";
            // 
            // chkTortazo
            // 
            chkTortazo.Checked = true;
            chkTortazo.CheckState = System.Windows.Forms.CheckState.Checked;
            chkTortazo.AutoSize = true;
            chkTortazo.Location = new System.Drawing.Point(10, 20);
            chkTortazo.Name = "chkTortazo";
            chkTortazo.TabIndex = 6;
            chkTortazo.Text = "TORTAZO felt";
            chkTortazo.UseVisualStyleBackColor = true;
            // 
            // chkUrl
            // 
            chkUrl.AutoSize = true;
            chkUrl.Location = new System.Drawing.Point(10, 45);
            chkUrl.Name = "chkUrl";
            chkUrl.TabIndex = 7;
            chkUrl.Text = "URL";
            chkUrl.UseVisualStyleBackColor = true;
            // 
            // chkSymbol
            // 
            chkSymbol.AutoSize = true;
            chkSymbol.Location = new System.Drawing.Point(10, 70);
            chkSymbol.Name = "chkSymbol";
            chkSymbol.TabIndex = 8;
            chkSymbol.Text = "Symbol";
            chkSymbol.UseVisualStyleBackColor = true;
            // 
            // chkPos
            // 
            chkPos.AutoSize = true;
            chkPos.Location = new System.Drawing.Point(110, 20);
            chkPos.Name = "chkPos";
            chkPos.TabIndex = 9;
            chkPos.Text = "Posisjon";
            chkPos.UseVisualStyleBackColor = true;
            // 
            // chkRotation
            // 
            chkRotation.AutoSize = true;
            chkRotation.Location = new System.Drawing.Point(110, 45);
            chkRotation.Name = "chkRotation";
            chkRotation.TabIndex = 10;
            chkRotation.Text = "Rotasjon";
            chkRotation.UseVisualStyleBackColor = true;
            // 
            // chkScale
            // 
            chkScale.AutoSize = true;
            chkScale.Location = new System.Drawing.Point(110, 70);
            chkScale.Name = "chkScale";
            chkScale.TabIndex = 11;
            chkScale.Text = "Skala";
            chkScale.UseVisualStyleBackColor = true;
            // 
            // grpTotal
            // 
            grpTotal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpTotal.Controls.Add(chkShowPrice);
            grpTotal.Controls.Add(chkGroupDiv);
            grpTotal.Controls.Add(chkGroupRom);
            grpTotal.Controls.Add(chkGroupNsKode);
            grpTotal.Location = new System.Drawing.Point(231, 63);
            grpTotal.Name = "grpTotal";
            grpTotal.Size = new System.Drawing.Size(210, 100);
            grpTotal.TabIndex = 12;
            grpTotal.TabStop = false;
            grpTotal.Text = "Summering";
            // 
            // chkGroupNsKode
            // 
            chkGroupNsKode.Checked = true;
            chkGroupNsKode.CheckState = System.Windows.Forms.CheckState.Checked;
            chkGroupNsKode.AutoSize = true;
            chkGroupNsKode.Location = new System.Drawing.Point(10, 20);
            chkGroupNsKode.Name = "chkGroupNsKode";
            chkGroupNsKode.TabIndex = 13;
            chkGroupNsKode.Text = "Grupper på NS kode";
            chkGroupNsKode.UseVisualStyleBackColor = true;
            // 
            // chkGroupRom
            // 
            chkGroupRom.AutoSize = true;
            chkGroupRom.Location = new System.Drawing.Point(10, 40);
            chkGroupRom.Name = "chkGroupRom";
            chkGroupRom.TabIndex = 14;
            chkGroupRom.Text = "Grupper på rom";
            chkGroupRom.UseVisualStyleBackColor = true;
            // 
            // chkGroupDiv
            // 
            chkGroupDiv.AutoSize = true;
            chkGroupDiv.Location = new System.Drawing.Point(10, 60);
            chkGroupDiv.Name = "chkGroupDiv";
            chkGroupDiv.TabIndex = 15;
            chkGroupDiv.Text = "Grupper på div";
            chkGroupDiv.UseVisualStyleBackColor = true;
            // 
            // chkShowPrice
            // 
            chkShowPrice.AutoSize = true;
            chkShowPrice.Location = new System.Drawing.Point(10, 80);
            chkShowPrice.Name = "chkShowPrice";
            chkShowPrice.TabIndex = 16;
            chkShowPrice.Text = "Vis pris";
            chkShowPrice.UseVisualStyleBackColor = true;
            // 
            // grpTextFile
            // 
            grpTextFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            grpTextFile.Controls.Add(cmbSeparator);
            grpTextFile.Controls.Add(label3);
            grpTextFile.Controls.Add(chkHeader);
            grpTextFile.Controls.Add(btnBrowse);
            grpTextFile.Controls.Add(txtFileName);
            grpTextFile.Controls.Add(label2);
            grpTextFile.Location = new System.Drawing.Point(12, 169);
            grpTextFile.Name = "grpTextFile";
            grpTextFile.Size = new System.Drawing.Size(429, 75);
            grpTextFile.TabIndex = 17;
            grpTextFile.TabStop = false;
            grpTextFile.Text = "Tekstfil";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(20, 13);
            label2.TabIndex = 18;
            label2.Text = "Fil";
            // 
            // txtFileName
            // 
            txtFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtFileName.Location = new System.Drawing.Point(40, 19);
            txtFileName.Name = "txtFileName";
            txtFileName.Size = new System.Drawing.Size(346, 20);
            txtFileName.TabIndex = 19;
            // 
            // btnBrowse
            // 
            btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnBrowse.Location = new System.Drawing.Point(392, 17);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(25, 23);
            btnBrowse.TabIndex = 20;
            btnBrowse.Text = "...";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += btnBrowse_Click;
            // 
            // chkHeader
            // 
            chkHeader.Checked = true;
            chkHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            chkHeader.AutoSize = true;
            chkHeader.Location = new System.Drawing.Point(10, 47);
            chkHeader.Name = "chkHeader";
            chkHeader.TabIndex = 21;
            chkHeader.Text = "Med overskrift";
            chkHeader.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(150, 48);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(55, 13);
            label3.TabIndex = 22;
            label3.Text = "Skilletegn";
            // 
            // cmbSeparator
            // 
            cmbSeparator.FormattingEnabled = true;
            cmbSeparator.Items.AddRange(new object[] { ";", ",", "Tab" });
            cmbSeparator.Location = new System.Drawing.Point(215, 45);
            cmbSeparator.Name = "cmbSeparator";
            cmbSeparator.Size = new System.Drawing.Size(60, 21);
            cmbSeparator.TabIndex = 23;
            // 
            // saveFileDialog
            // 
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.Filter = "Tekstfil (*.txt)|*.txt|CSV fil (*.csv)|*.csv|Alle filer (*.*)|*.*";
            saveFileDialog.Title = "Eksport til tekstfil";
            // 
            // lblProgress
            // 
            lblProgress.AutoSize = true;
            lblProgress.Location = new System.Drawing.Point(9, 250);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new System.Drawing.Size(47, 13);
            lblProgress.TabIndex = 24;
            lblProgress.Text = "Framdrift";
            lblProgress.Visible = false;
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.Location = new System.Drawing.Point(12, 268);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(429, 23);
            progressBar.TabIndex = 25;
            progressBar.Visible = false;
            // 
            // btnOK
            // 
            btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(285, 305);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 26;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(366, 305);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 27;
            btnCancel.Text = "Avbryt";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // ExportTortazoForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(453, 340);
            Controls.Add(lblProgress);
            Controls.Add(progressBar);
            Controls.Add(grpTextFile);
            Controls.Add(grpTotal);
            Controls.Add(grpColumns);
            Controls.Add(grpExport);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            MaximumSize = new System.Drawing.Size(1000, 379);
            MinimumSize = new System.Drawing.Size(469, 379);
            Name = "ExportTortazoForm";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Eksport TORTAZO";
            grpExport.ResumeLayout(false);
            grpExport.PerformLayout();
            grpColumns.ResumeLayout(false);
            grpColumns.PerformLayout();
            grpTotal.ResumeLayout(false);
            grpTotal.PerformLayout();
            grpTextFile.ResumeLayout(false);
            grpTextFile.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox grpExport;
        private System.Windows.Forms.RadioButton rbExcelList;
        private System.Windows.Forms.RadioButton rbExcelTotal;
        private System.Windows.Forms.RadioButton rbTextFile;
        private System.Windows.Forms.GroupBox grpColumns;
        private System.Windows.Forms.CheckBox chkTortazo;
        private System.Windows.Forms.CheckBox chkUrl;
        private System.Windows.Forms.CheckBox chkSymbol;
        private System.Windows.Forms.CheckBox chkPos;
        private System.Windows.Forms.CheckBox chkRotation;
        private System.Windows.Forms.CheckBox chkScale;
        private System.Windows.Forms.GroupBox grpTotal;
        private System.Windows.Forms.CheckBox chkGroupNsKode;
        private System.Windows.Forms.CheckBox chkGroupRom;
        private System.Windows.Forms.CheckBox chkGroupDiv;
        private System.Windows.Forms.CheckBox chkShowPrice;
        private System.Windows.Forms.GroupBox grpTextFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.CheckBox chkHeader;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbSeparator;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
