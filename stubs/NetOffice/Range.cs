// Stands in for NetOffice.ExcelApi.Range and Font (Excel cells, rows and columns), reading and writing the ClosedXML sheet.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using NetOffice.ExcelApi.Enums;

namespace NetOffice.ExcelApi
{
    public class Range
    {
        private static readonly Regex AddressPattern =
            new Regex(@"^\$?([A-Za-z]*)\$?(\d*)(?::\$?([A-Za-z]*)\$?(\d*))?$", RegexOptions.Compiled);

        private readonly IXLWorksheet m_Sheet;
        private readonly int m_FirstRow;
        private readonly int m_FirstColumn;
        private readonly int m_LastRow;
        private readonly int m_LastColumn;

        internal Range(IXLWorksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            m_Sheet = sheet;
            m_FirstRow = firstRow;
            m_FirstColumn = firstColumn;
            m_LastRow = lastRow;
            m_LastColumn = lastColumn;
        }

        internal static Range Parse(IXLWorksheet sheet, string address)
        {
            var match = AddressPattern.Match(address.Trim());
            if (!match.Success)
                throw new ArgumentException($"Ugyldig celleadresse: {address}", nameof(address));

            string firstColumn = match.Groups[1].Value, firstRow = match.Groups[2].Value;
            string lastColumn = match.Groups[3].Success ? match.Groups[3].Value : firstColumn;
            string lastRow = match.Groups[4].Success ? match.Groups[4].Value : firstRow;
            return new Range(sheet,
                firstRow.Length > 0 ? int.Parse(firstRow, CultureInfo.InvariantCulture) : 1,
                firstColumn.Length > 0 ? XLHelper.GetColumnNumberFromLetter(firstColumn) : 1,
                lastRow.Length > 0 ? int.Parse(lastRow, CultureInfo.InvariantCulture) : XLHelper.MaxRowNumber,
                lastColumn.Length > 0 ? XLHelper.GetColumnNumberFromLetter(lastColumn) : XLHelper.MaxColumnNumber);
        }

        private bool IsEntireRows => m_FirstColumn == 1 && m_LastColumn == XLHelper.MaxColumnNumber;

        private bool IsEntireColumns => m_FirstRow == 1 && m_LastRow == XLHelper.MaxRowNumber;

        private int ColumnCount => m_LastColumn - m_FirstColumn + 1;

        private IXLStyle Style
        {
            get
            {
                if (IsEntireRows)
                    return m_Sheet.Rows(m_FirstRow, m_LastRow).Style;
                if (IsEntireColumns)
                    return m_Sheet.Columns(m_FirstColumn, m_LastColumn).Style;
                return m_Sheet.Range(m_FirstRow, m_FirstColumn, m_LastRow, m_LastColumn).Style;
            }
        }

        public int Row => m_FirstRow;

        public int Count => (m_LastRow - m_FirstRow + 1) * ColumnCount;

        public Range Cells => this;

        /// <summary>
        /// Columns is this same range, so Columns.Count and Columns[i] count and index cells,
        /// whereas in Excel they count and index whole columns.
        /// </summary>
        public Range Columns => this;

        public Range EntireRow => new Range(m_Sheet, m_FirstRow, 1, m_LastRow, XLHelper.MaxColumnNumber);

        public Range this[int index]
        {
            get
            {
                var row = m_FirstRow + (index - 1) / ColumnCount;
                var column = m_FirstColumn + (index - 1) % ColumnCount;
                return new Range(m_Sheet, row, column, row, column);
            }
        }

        public Range this[int rowIndex, int columnIndex]
        {
            get
            {
                var row = m_FirstRow + rowIndex - 1;
                var column = m_FirstColumn + columnIndex - 1;
                return new Range(m_Sheet, row, column, row, column);
            }
        }

        public object Value
        {
            // Only the top-left cell is read, where Excel returns a two-dimensional array for a
            // range of more than one cell.
            get
            {
                var value = m_Sheet.Cell(m_FirstRow, m_FirstColumn).Value;
                switch (value.Type)
                {
                    case XLDataType.Blank: return null;
                    case XLDataType.Boolean: return value.GetBoolean();
                    case XLDataType.Number: return value.GetNumber();
                    case XLDataType.DateTime: return value.GetDateTime();
                    case XLDataType.TimeSpan: return value.GetTimeSpan();
                    default: return value.ToString();
                }
            }
            set
            {
                for (var row = m_FirstRow; row <= m_LastRow; row++)
                for (var column = m_FirstColumn; column <= m_LastColumn; column++)
                    SetCell(m_Sheet.Cell(row, column), value);
            }
        }

        public string NumberFormat
        {
            get => Style.NumberFormat.Format;
            set => Style.NumberFormat.Format = value;
        }

        public Font Font => new Font(Style.Font);

        // Excel reads a text as if typed: a formula, a number, or else text.
        private static void SetCell(IXLCell cell, object value)
        {
            switch (value)
            {
                case null:
                    cell.Value = Blank.Value;
                    break;
                case string text when text.StartsWith("=", StringComparison.Ordinal) && text.Length > 1:
                    cell.FormulaA1 = text.Substring(1);
                    break;
                case string text when double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var number):
                    cell.Value = number;
                    break;
                case string text:
                    cell.Value = text;
                    break;
                case bool flag:
                    cell.Value = flag;
                    break;
                case DateTime date:
                    cell.Value = date;
                    break;
                default:
                    cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
            }
        }

        /// <summary>
        /// The shift argument is ignored and rows are always inserted above, pushing cells down;
        /// for a range of whole columns this inserts rows rather than columns, unlike Excel.
        /// </summary>
        public void Insert(XlInsertShiftDirection shift)
        {
            var rows = m_LastRow - m_FirstRow + 1;
            if (IsEntireRows)
                m_Sheet.Row(m_FirstRow).InsertRowsAbove(rows);
            else
                m_Sheet.Range(m_FirstRow, m_FirstColumn, m_LastRow, m_LastColumn).InsertRowsAbove(rows);
        }

        public void AutoFit()
        {
            m_Sheet.Columns(m_FirstColumn, m_LastColumn).AdjustToContents();
        }

        // Like Excel, a filter set on the header row covers the rows below it.
        public void AutoFilter()
        {
            var lastRow = Math.Max(m_LastRow, m_Sheet.LastRowUsed()?.RowNumber() ?? m_LastRow);
            m_Sheet.Range(m_FirstRow, m_FirstColumn, lastRow, m_LastColumn).SetAutoFilter();
        }
    }

    public class Font
    {
        private readonly IXLFont m_Font;

        internal Font(IXLFont font)
        {
            m_Font = font;
        }

        public bool Bold
        {
            get => m_Font.Bold;
            set => m_Font.Bold = value;
        }
    }
}
