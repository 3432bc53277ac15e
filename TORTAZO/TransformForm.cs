/*
 * A dialog rewrites the values of one attribute. The user picks an attribute name and edits new
 * values in a grid bound to the value list of a ChangeAttributeValue object. Those values may also
 * be filled from a text file, using two chosen columns for the current and new values. Choosing a
 * file parses it into a TextFile and offers its columns, and Import passes the rows and column
 * indexes on. OK commits pending grid edits and calls UpdateAttributes, while Cancel closes
 * without that call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TORTAZO
{
    /// <summary>
    /// TortazoEndre: endrer alle verdier av en attributt, manuelt eller etter en tekstfil med nåværende og ny verdi.
    /// </summary>
    public class TransformForm : Form
    {
        private readonly TortazoObjects.ChangeAttributeValue _changeAttributeValue = new TortazoObjects.ChangeAttributeValue();
        /// <summary>
        /// Null until an existing file with parsed columns is chosen; btnImport_Click checks this
        /// before importing.
        /// </summary>
        private TortazoObjects.TextFile _textFile;
        private Label lblAttribute;
        private ComboBox cmbAttribute;
        private DataGridView grdValues;
        private DataGridViewTextBoxColumn colCurrentValue;
        private DataGridViewTextBoxColumn colNewValue;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Label lblCurrentColumn;
        private ComboBox cmbCurrentColumn;
        private Label lblNewColumn;
        private ComboBox cmbNewColumn;
        private Button btnImport;
        private Button btnOK;
        private Button btnCancel;

        public TransformForm()
        {
            InitializeComponent();
            grdValues.AutoGenerateColumns = false;
            cmbAttribute.DataSource = _changeAttributeValue.AttributeNames.OrderBy(n => n).ToList();
        }

        #region Event Handlers

        private void cmbAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection that is not a string sets AttributeName to null through the as cast.
            _changeAttributeValue.AttributeName = cmbAttribute.SelectedItem as string;
            grdValues.DataSource = _changeAttributeValue.Values;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Tekstfiler (*.txt;*.csv)|*.txt;*.csv|Alle filer (*.*)|*.*", Title = "Velg fil med nåværende og ny verdi" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) { return; }
                txtFile.Text = dialog.FileName;
            }
        }

        private void txtFile_TextChanged(object sender, EventArgs e)
        {
            // Clearing first means a missing path or a file without columns leaves nothing
            // importable. Because this runs on every text change, the state follows whatever is
            // typed.
            _textFile = null;
            cmbCurrentColumn.DataSource = null;
            cmbNewColumn.DataSource = null;
            if (!File.Exists(txtFile.Text)) { return; }

            var textFile = new TortazoObjects.TextFile(File.ReadAllLines(txtFile.Text).ToList());
            if (textFile.Columns == null) { return; }

            _textFile = textFile;
            // Each combo gets its own copy of the list. Controls bound to the same list share one
            // position in the form's binding context, so picking a column in one would move the
            // other.
            cmbCurrentColumn.DataSource = _textFile.Columns.ToList();
            cmbNewColumn.DataSource = _textFile.Columns.ToList();
            // The new-value column defaults to the file's second column and the current-value
            // column to its first.
            if (_textFile.Columns.Count > 1) { cmbNewColumn.SelectedIndex = 1; }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (_textFile == null)
            {
                MessageBox.Show(this, "Velg en fil med minst to kolonner og en overskriftslinje.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _changeAttributeValue.Import(_textFile.ImportRows, cmbCurrentColumn.SelectedIndex, cmbNewColumn.SelectedIndex);
            // Refresh redraws the grid so values changed by Import become visible.
            grdValues.Refresh();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit pushes a cell still being edited into the bound list before UpdateAttributes
            // reads it.
            grdValues.EndEdit();
            _changeAttributeValue.UpdateAttributes();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        private void InitializeComponent()
        {
            lblAttribute = new Label();
            cmbAttribute = new ComboBox();
            grdValues = new DataGridView();
            colCurrentValue = new DataGridViewTextBoxColumn();
            colNewValue = new DataGridViewTextBoxColumn();
            lblFile = new Label();
            txtFile = new TextBox();
            btnBrowse = new Button();
            lblCurrentColumn = new Label();
            cmbCurrentColumn = new ComboBox();
            lblNewColumn = new Label();
            cmbNewColumn = new ComboBox();
            btnImport = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblAttribute.AutoSize = true;
            lblAttribute.Location = new System.Drawing.Point(12, 15);
            lblAttribute.Name = "lblAttribute";
            lblAttribute.Text = "Attributt";
            cmbAttribute.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAttribute.Location = new System.Drawing.Point(110, 12);
            cmbAttribute.Name = "cmbAttribute";
            cmbAttribute.Size = new System.Drawing.Size(240, 21);
            cmbAttribute.SelectedIndexChanged += cmbAttribute_SelectedIndexChanged;

            colCurrentValue.DataPropertyName = "CurrentValue";
            colCurrentValue.HeaderText = "Nåværende verdi";
            colCurrentValue.Name = "colCurrentValue";
            colCurrentValue.ReadOnly = true;
            colCurrentValue.Width = 220;
            colNewValue.DataPropertyName = "NewValue";
            colNewValue.HeaderText = "Ny verdi";
            colNewValue.Name = "colNewValue";
            colNewValue.Width = 220;
            grdValues.AllowUserToAddRows = false;
            grdValues.AllowUserToDeleteRows = false;
            grdValues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdValues.Columns.AddRange(colCurrentValue, colNewValue);
            grdValues.Location = new System.Drawing.Point(12, 42);
            grdValues.Name = "grdValues";
            grdValues.Size = new System.Drawing.Size(560, 280);

            lblFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblFile.AutoSize = true;
            lblFile.Location = new System.Drawing.Point(12, 335);
            lblFile.Name = "lblFile";
            lblFile.Text = "Importfil";
            txtFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtFile.Location = new System.Drawing.Point(110, 332);
            txtFile.Name = "txtFile";
            txtFile.Size = new System.Drawing.Size(425, 20);
            txtFile.TextChanged += txtFile_TextChanged;
            btnBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnBrowse.Location = new System.Drawing.Point(541, 330);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(31, 23);
            btnBrowse.Text = "...";
            btnBrowse.Click += btnBrowse_Click;

            lblCurrentColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblCurrentColumn.AutoSize = true;
            lblCurrentColumn.Location = new System.Drawing.Point(12, 364);
            lblCurrentColumn.Name = "lblCurrentColumn";
            lblCurrentColumn.Text = "Nåværende verdi";
            cmbCurrentColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmbCurrentColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCurrentColumn.Location = new System.Drawing.Point(110, 361);
            cmbCurrentColumn.Name = "cmbCurrentColumn";
            cmbCurrentColumn.Size = new System.Drawing.Size(130, 21);
            lblNewColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblNewColumn.AutoSize = true;
            lblNewColumn.Location = new System.Drawing.Point(250, 364);
            lblNewColumn.Name = "lblNewColumn";
            lblNewColumn.Text = "Ny verdi";
            cmbNewColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmbNewColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNewColumn.Location = new System.Drawing.Point(310, 361);
            cmbNewColumn.Name = "cmbNewColumn";
            cmbNewColumn.Size = new System.Drawing.Size(130, 21);
            btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImport.Location = new System.Drawing.Point(472, 359);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(100, 23);
            btnImport.Text = "Importer";
            btnImport.Click += btnImport_Click;

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(416, 398);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(497, 398);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = "Avbryt";
            btnCancel.Click += btnCancel_Click;

            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(584, 433);
            Controls.AddRange(new Control[] { lblAttribute, cmbAttribute, grdValues, lblFile, txtFile, btnBrowse, lblCurrentColumn, cmbCurrentColumn, lblNewColumn, cmbNewColumn, btnImport, btnOK, btnCancel });
            MinimizeBox = false;
            Name = "TransformForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TORTAZO - Endre attributtverdier";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
