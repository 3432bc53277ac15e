/*
 * A modal dialog edits the title, visibility and order of Column objects through a grid bound
 * straight to them, so edits change the objects at once. The constructor snapshots each column's
 * Title, Visible and Seq. OK renumbers Seq into a gapless 0-based order and calls Apply on every
 * column. Any other close writes the snapshot back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortazoModel;

namespace TORTAZO
{
    /// <summary>
    /// Oppsett av kolonnene i en tabell: tittel, synlighet og rekkefølge.
    /// </summary>
    public class SetupColumns : Form
    {
        private readonly SortableBindingList<Column> _columns;
        /// <summary>
        /// Keyed by the column instances themselves, so the same Column appearing twice in the list
        /// makes ToDictionary throw.
        /// </summary>
        private readonly Dictionary<Column, (string Title, bool Visible, int Seq)> _original;
        private DataGridView grdColumns;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colTitle;
        private DataGridViewCheckBoxColumn colVisible;
        private DataGridViewTextBoxColumn colSeq;
        private Button btnOK;
        private Button btnCancel;

        public SetupColumns(SortableBindingList<Column> columns)
        {
            _columns = columns;
            _original = columns.ToDictionary(c => c, c => (c.Title, c.Visible, c.Seq));
            InitializeComponent();
            grdColumns.AutoGenerateColumns = false;
            grdColumns.DataSource = new BindingSource { DataSource = _columns };
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell still being edited, so its Seq takes part in the ordering
            // below.
            grdColumns.EndEdit();
            // En endret rekkefølge går foran en uendret med samme verdi.
            var ordered = _columns
                .OrderBy(c => c.Seq)
                .ThenBy(c => c.Seq == _original[c].Seq)
                .ThenBy(c => _original[c].Seq)
                .ToList();
            // Ties put the changed column first. With A, B and C at 0, 1 and 2, setting C to 0
            // sorts as C, A, B, which this loop renumbers as 0, 1 and 2.
            for (var i = 0; i < ordered.Count; i++)
            {
                ordered[i].Seq = i;
            }

            foreach (var column in _columns)
            {
                column.Apply();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Any close other than OK restores the snapshot, including the title-bar close and the
            // Cancel button, because grid edits have already reached the shared Column objects.
            if (DialogResult != DialogResult.OK)
            {
                foreach (var original in _original)
                {
                    (original.Key.Title, original.Key.Visible, original.Key.Seq) = original.Value;
                }
            }

            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            grdColumns = new DataGridView();
            colName = new DataGridViewTextBoxColumn();
            colTitle = new DataGridViewTextBoxColumn();
            colVisible = new DataGridViewCheckBoxColumn();
            colSeq = new DataGridViewTextBoxColumn();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            colName.DataPropertyName = "Name";
            colName.HeaderText = "Felt";
            colName.Name = "colName";
            colName.ReadOnly = true;
            colTitle.DataPropertyName = "Title";
            colTitle.HeaderText = "Tittel";
            colTitle.Name = "colTitle";
            colVisible.DataPropertyName = "Visible";
            colVisible.HeaderText = "Synlig";
            colVisible.Name = "colVisible";
            colSeq.DataPropertyName = "Seq";
            colSeq.HeaderText = "Rekkefølge";
            colSeq.Name = "colSeq";

            grdColumns.AllowUserToAddRows = false;
            grdColumns.AllowUserToDeleteRows = false;
            grdColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdColumns.Columns.AddRange(colName, colTitle, colVisible, colSeq);
            grdColumns.Location = new System.Drawing.Point(12, 12);
            grdColumns.Name = "grdColumns";
            grdColumns.RowHeadersVisible = false;
            grdColumns.Size = new System.Drawing.Size(440, 380);

            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(296, 402);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(377, 402);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = "Avbryt";
            btnCancel.Click += btnCancel_Click;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(464, 437);
            Controls.Add(grdColumns);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "SetupColumns";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TORTAZO - Kolonneoppsett";
            ResumeLayout(false);
        }
    }
}
