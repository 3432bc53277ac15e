// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Table: a grid of text cells placed in the drawing.
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Table : Entity
    {
        private readonly List<string[]> _cells = new List<string[]>();
        private int _columns;

        public Table()
        {
            Rows = new RowsCollection(this);
            Columns = new ColumnsCollection(this);
            Cells = new CellRange(this);
        }

        public Point3d Position { get; set; }

        public RowsCollection Rows { get; }

        public ColumnsCollection Columns { get; }

        public CellRange Cells { get; }

        public void SetSize(int rows, int columns)
        {
            while (_cells.Count > rows)
            {
                _cells.RemoveAt(_cells.Count - 1);
            }

            for (var r = 0; r < _cells.Count; r++)
            {
                var row = _cells[r];
                System.Array.Resize(ref row, columns);
                _cells[r] = row;
            }

            while (_cells.Count < rows)
            {
                _cells.Add(new string[columns]);
            }

            _columns = columns;
        }

        public partial class RowsCollection
        {
            private readonly Table _table;

            internal RowsCollection(Table table)
            {
                _table = table;
            }

            public int Count => _table._cells.Count;
        }

        public partial class ColumnsCollection
        {
            private readonly Table _table;

            internal ColumnsCollection(Table table)
            {
                _table = table;
            }

            public int Count => _table._columns;
        }

        public partial class CellRange
        {
            private readonly Table _table;

            internal CellRange(Table table)
            {
                _table = table;
            }

            public Cell this[int row, int column] => new Cell(_table, row, column);
        }

        public partial class Cell
        {
            private readonly Table _table;
            private readonly int _row;
            private readonly int _column;

            internal Cell(Table table, int row, int column)
            {
                _table = table;
                _row = row;
                _column = column;
            }

            public string TextString
            {
                get => _table._cells[_row][_column] ?? string.Empty;
                set => _table._cells[_row][_column] = value;
            }
        }
    }
}
