using System.Linq;
using System.Windows.Forms;

namespace TORTAZO
{
    /// <summary>
    /// En kolonne i TORTAZO- eller Enlinje-tabellen med tittel, rekkefølge og synlighet.
    /// </summary>
    public class Column
    {
        #region Constructors

        public Column(DataGridViewColumn gridColumn, string title, int seq, bool visible)
        {
            GridColumn = gridColumn;
            Title = title;
            Seq = seq;
            Visible = visible;
            // This back-reference lets Apply find every Column attached to the same grid.
            GridColumn.Tag = this;
            Apply();
        }

        #endregion

        #region Properties

        public string Name => GridColumn.DataPropertyName;
        public string Title { get; set; }
        public int Seq { get; set; }
        public bool Visible { get; set; }

        internal DataGridViewColumn GridColumn { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Setter tittel og synlighet på kolonnen, og rekkefølgen på alle kolonnene i tabellen som er satt opp.
        /// </summary>
        internal void Apply()
        {
            // An empty title keeps the grid's existing header text.
            if (!string.IsNullOrEmpty(Title)) { GridColumn.HeaderText = Title; }
            GridColumn.Visible = Visible;

            var grid = GridColumn.DataGridView;
            // Before the column is added to a grid, only the title and visibility can be applied.
            if (grid == null) { return; }
            var columns = grid.Columns.Cast<DataGridViewColumn>()
                .Select(c => c.Tag as Column)
                .Where(c => c != null)
                .OrderBy(c => c.Seq)
                .ToList();
            foreach (var column in columns)
            {
                // Columns are applied in ascending Seq order. A Seq outside 0..Count-1 leaves that
                // column's display index unchanged.
                if (column.Seq < 0 || column.Seq >= grid.Columns.Count) { continue; }
                column.GridColumn.DisplayIndex = column.Seq;
            }
        }

        #endregion
    }
}
