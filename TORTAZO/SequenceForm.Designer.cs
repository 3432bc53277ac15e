namespace TORTAZO
{
    partial class SequenceForm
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

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStartNo = new System.Windows.Forms.Label();
            this.txtStartNo = new System.Windows.Forms.TextBox();
            this.lblStep = new System.Windows.Forms.Label();
            this.txtStep = new System.Windows.Forms.TextBox();
            this.chkStepShow = new System.Windows.Forms.CheckBox();
            this.lblStepSeparator = new System.Windows.Forms.Label();
            this.txtStepSeparator = new System.Windows.Forms.TextBox();
            this.lblLeader = new System.Windows.Forms.Label();
            this.txtLeader = new System.Windows.Forms.TextBox();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblSufix = new System.Windows.Forms.Label();
            this.txtSufix = new System.Windows.Forms.TextBox();
            this.chkEnlinje = new System.Windows.Forms.CheckBox();
            this.lblTORTAZO = new System.Windows.Forms.Label();
            this.cmbTORTAZO = new System.Windows.Forms.ComboBox();
            this.lblPreview = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblPreviewText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(320, 546);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 35);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStartNo
            // 
            this.lblStartNo.AutoSize = true;
            this.lblStartNo.Location = new System.Drawing.Point(18, 14);
            this.lblStartNo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStartNo.Name = "lblStartNo";
            this.lblStartNo.Size = new System.Drawing.Size(102, 20);
            this.lblStartNo.TabIndex = 0;
            this.lblStartNo.Text = "Startnummer";
            // 
            // txtStartNo
            // 
            this.txtStartNo.Location = new System.Drawing.Point(194, 9);
            this.txtStartNo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtStartNo.Name = "txtStartNo";
            this.txtStartNo.Size = new System.Drawing.Size(148, 26);
            this.txtStartNo.TabIndex = 1;
            this.txtStartNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStartNo.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblStep
            // 
            this.lblStep.AutoSize = true;
            this.lblStep.Location = new System.Drawing.Point(18, 54);
            this.lblStep.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(59, 20);
            this.lblStep.TabIndex = 2;
            this.lblStep.Text = "Økning";
            // 
            // txtStep
            // 
            this.txtStep.Location = new System.Drawing.Point(194, 49);
            this.txtStep.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtStep.Name = "txtStep";
            this.txtStep.Size = new System.Drawing.Size(148, 26);
            this.txtStep.TabIndex = 3;
            this.txtStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStep.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // chkStepShow
            // 
            this.chkStepShow.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStepShow.Location = new System.Drawing.Point(18, 89);
            this.chkStepShow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkStepShow.Name = "chkStepShow";
            this.chkStepShow.Size = new System.Drawing.Size(195, 26);
            this.chkStepShow.TabIndex = 4;
            this.chkStepShow.Text = "Vis fra - til ved økning";
            this.chkStepShow.UseVisualStyleBackColor = true;
            this.chkStepShow.CheckedChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblStepSeparator
            // 
            this.lblStepSeparator.AutoSize = true;
            this.lblStepSeparator.Location = new System.Drawing.Point(18, 129);
            this.lblStepSeparator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStepSeparator.Name = "lblStepSeparator";
            this.lblStepSeparator.Size = new System.Drawing.Size(146, 20);
            this.lblStepSeparator.TabIndex = 5;
            this.lblStepSeparator.Text = "Skilletegn ved fra-til";
            // 
            // txtStepSeparator
            // 
            this.txtStepSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStepSeparator.Location = new System.Drawing.Point(194, 125);
            this.txtStepSeparator.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtStepSeparator.Name = "txtStepSeparator";
            this.txtStepSeparator.Size = new System.Drawing.Size(236, 26);
            this.txtStepSeparator.TabIndex = 6;
            this.txtStepSeparator.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblLeader
            // 
            this.lblLeader.AutoSize = true;
            this.lblLeader.Location = new System.Drawing.Point(18, 169);
            this.lblLeader.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLeader.Name = "lblLeader";
            this.lblLeader.Size = new System.Drawing.Size(73, 20);
            this.lblLeader.TabIndex = 7;
            this.lblLeader.Text = "Antall tall";
            // 
            // txtLeader
            // 
            this.txtLeader.Location = new System.Drawing.Point(194, 165);
            this.txtLeader.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtLeader.Name = "txtLeader";
            this.txtLeader.Size = new System.Drawing.Size(148, 26);
            this.txtLeader.TabIndex = 8;
            this.txtLeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtLeader.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new System.Drawing.Point(18, 209);
            this.lblPrefix.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(57, 20);
            this.lblPrefix.TabIndex = 9;
            this.lblPrefix.Text = "Prefiks";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrefix.Location = new System.Drawing.Point(194, 205);
            this.txtPrefix.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(236, 26);
            this.txtPrefix.TabIndex = 10;
            this.txtPrefix.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // lblSufix
            // 
            this.lblSufix.AutoSize = true;
            this.lblSufix.Location = new System.Drawing.Point(18, 249);
            this.lblSufix.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSufix.Name = "lblSufix";
            this.lblSufix.Size = new System.Drawing.Size(58, 20);
            this.lblSufix.TabIndex = 11;
            this.lblSufix.Text = "Suffiks";
            // 
            // txtSufix
            // 
            this.txtSufix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSufix.Location = new System.Drawing.Point(194, 245);
            this.txtSufix.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtSufix.Name = "txtSufix";
            this.txtSufix.Size = new System.Drawing.Size(236, 26);
            this.txtSufix.TabIndex = 12;
            this.txtSufix.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // chkEnlinje
            // 
            this.chkEnlinje.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkEnlinje.Location = new System.Drawing.Point(18, 285);
            this.chkEnlinje.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkEnlinje.Name = "chkEnlinje";
            this.chkEnlinje.Size = new System.Drawing.Size(195, 32);
            this.chkEnlinje.TabIndex = 13;
            this.chkEnlinje.Text = "Enlinjeskjema";
            this.chkEnlinje.UseVisualStyleBackColor = true;
            this.chkEnlinje.CheckedChanged += new System.EventHandler(this.chkEnlinje_CheckedChanged);
            // 
            // lblTORTAZO
            // 
            this.lblTORTAZO.AutoSize = true;
            this.lblTORTAZO.Location = new System.Drawing.Point(18, 331);
            this.lblTORTAZO.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTORTAZO.Name = "lblTORTAZO";
            this.lblTORTAZO.Size = new System.Drawing.Size(60, 20);
            this.lblTORTAZO.TabIndex = 14;
            this.lblTORTAZO.Text = "TORTAZO felt";
            // 
            // cmbTORTAZO
            // 
            this.cmbTORTAZO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTORTAZO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTORTAZO.FormattingEnabled = true;
            this.cmbTORTAZO.Location = new System.Drawing.Point(194, 326);
            this.cmbTORTAZO.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmbTORTAZO.Name = "cmbTORTAZO";
            this.cmbTORTAZO.Size = new System.Drawing.Size(236, 28);
            this.cmbTORTAZO.TabIndex = 15;
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(18, 372);
            this.lblPreview.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(125, 20);
            this.lblPreview.TabIndex = 16;
            this.lblPreview.Text = "Forhåndsvisning";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(198, 546);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 35);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblPreviewText
            // 
            this.lblPreviewText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPreviewText.Enabled = false;
            this.lblPreviewText.Location = new System.Drawing.Point(18, 402);
            this.lblPreviewText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPreviewText.Name = "lblPreviewText";
            this.lblPreviewText.Size = new System.Drawing.Size(414, 140);
            this.lblPreviewText.TabIndex = 16;
            this.lblPreviewText.Text = "Forhåndsvisning";
            // 
            // SequenceForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(450, 600);
            this.Controls.Add(this.cmbTORTAZO);
            this.Controls.Add(this.chkEnlinje);
            this.Controls.Add(this.chkStepShow);
            this.Controls.Add(this.txtSufix);
            this.Controls.Add(this.lblPreviewText);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.lblTORTAZO);
            this.Controls.Add(this.lblSufix);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.lblPrefix);
            this.Controls.Add(this.txtLeader);
            this.Controls.Add(this.lblLeader);
            this.Controls.Add(this.txtStepSeparator);
            this.Controls.Add(this.lblStepSeparator);
            this.Controls.Add(this.txtStep);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.txtStartNo);
            this.Controls.Add(this.lblStartNo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "SequenceForm";
            this.Text = "TORTAZO - Nummerering";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStartNo;
        private System.Windows.Forms.TextBox txtStartNo;
        private System.Windows.Forms.Label lblStep;
        private System.Windows.Forms.TextBox txtStep;
        private System.Windows.Forms.CheckBox chkStepShow;
        private System.Windows.Forms.Label lblStepSeparator;
        private System.Windows.Forms.TextBox txtStepSeparator;
        private System.Windows.Forms.Label lblLeader;
        private System.Windows.Forms.TextBox txtLeader;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Label lblSufix;
        private System.Windows.Forms.TextBox txtSufix;
        private System.Windows.Forms.CheckBox chkEnlinje;
        private System.Windows.Forms.Label lblTORTAZO;
        private System.Windows.Forms.ComboBox cmbTORTAZO;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblPreviewText;
    }
}
