// Stands in for NetOffice.ExcelApi.Workbook and Worksheet (an Excel book and its sheets), kept in a ClosedXML workbook.
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace NetOffice.ExcelApi
{
    public class Workbook
    {
        private readonly XLWorkbook m_Book;
        private Worksheet m_ActiveSheet;

        internal Workbook(string template)
        {
            if (string.IsNullOrEmpty(template))
            {
                m_Book = new XLWorkbook();
                m_Book.AddWorksheet("Ark1");
                BaseName = "Mappe";
            }
            else
            {
                m_Book = new XLWorkbook(template);
                BaseName = Path.GetFileNameWithoutExtension(template);
            }

            var sheet = m_Book.Worksheets.FirstOrDefault(w => w.TabActive) ?? m_Book.Worksheet(1);
            m_ActiveSheet = new Worksheet(sheet);
            var active = sheet.ActiveCell?.Address ?? sheet.Cell(1, 1).Address;
            ActiveCell = m_ActiveSheet.Cells[active.RowNumber, active.ColumnNumber];
        }

        internal string BaseName { get; }

        /// <summary>
        /// FullName stays null in this stub until SaveShown stores the path, whereas Excel gives an
        /// unsaved workbook its name as FullName.
        /// </summary>
        public string FullName { get; private set; }

        public object ActiveSheet => m_ActiveSheet;

        internal Range ActiveCell { get; private set; }

        internal void Goto(string reference)
        {
            var name = m_Book.DefinedNames.FirstOrDefault(n => string.Equals(n.Name, reference, StringComparison.OrdinalIgnoreCase))
                       ?? m_Book.Worksheets.SelectMany(w => w.DefinedNames)
                           .FirstOrDefault(n => string.Equals(n.Name, reference, StringComparison.OrdinalIgnoreCase));
            IXLRange target = name != null ? name.Ranges.First() : m_ActiveSheet.Sheet.Range(reference);
            m_ActiveSheet = new Worksheet(target.Worksheet);
            var first = target.FirstCell().Address;
            ActiveCell = m_ActiveSheet.Cells[first.RowNumber, first.ColumnNumber];
        }

        internal void SaveShown(string path)
        {
            m_Book.SaveAs(path);
            FullName = path;
            Console.WriteLine(path);
        }
    }

    public class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal IXLWorksheet Sheet { get; }

        public Range Cells => new Range(Sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);

        public Range Range(object cell1)
        {
            return NetOffice.ExcelApi.Range.Parse(Sheet, cell1.ToString());
        }
    }
}
