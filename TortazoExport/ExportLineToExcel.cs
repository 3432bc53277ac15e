/*
 * Fills a copy of an Excel template with one row per line object, sorted by Ford and then Kurs.
 * The workbook is created from the template path held in settings. The row holding the cell named
 * START is read into a case-insensitive map from header text to column. Data is then written
 * starting on that same row, and each later object gets a freshly inserted row below the previous
 * one. On success Excel stays open and visible; on any failure Excel is quit and the exception is
 * passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TortazoModel;
using NetOffice.ExcelApi;

namespace TortazoExport
{
    public static class LineObjectsReport
    {
        /// <summary>
        /// Filled by ExcelHeaders and read by ExportRow; it is shared static state, so ExcelHeaders
        /// must run before any row is written.
        /// </summary>
        private static Dictionary<string, int> m_HeaderColumns;

        public static void ExportToExcel(TortazoModel.TortazoModel tortazoModel, System.Windows.Forms.ProgressBar progressBar)
        {
            Application excel = new Application();
            try
            {
                Workbook workBook = excel.Workbooks.Add(Properties.Settings.Default.LineSchemaFile);
                Worksheet workSheet = workBook.ActiveSheet as Worksheet;
                if (workSheet is null)
                {
                    excel.Quit();
                    return;
                }

                ExcelHeaders(excel);

                ExportRows(excel, workSheet, tortazoModel, progressBar);

                excel.Visible = true;
            }
            catch
            {
                // Quits the Excel instance before rethrowing, so a failed export does not leave an
                // invisible Excel process behind.
                excel.Quit();
                throw;
            }
        }

        private static void ExportRows(Application excel, Worksheet workSheet, TortazoModel.TortazoModel tortazoModel, System.Windows.Forms.ProgressBar progressBar)
        {
            bool isFirst = true;
            // The active cell is still START after ExcelHeaders, so the first object is written
            // onto the START row itself.
            int currentRow = excel.ActiveCell.Row;
            var lineObjects = tortazoModel.LineObjects.OrderBy(e => e.Ford)
                .ThenBy(e => e.Kurs);
            foreach (var item in lineObjects)
            {
                progressBar.Increment(1);
                // From the second object on, a whole row is inserted at currentRow with shift
                // down, so template content below the data is pushed down. Example: with START on
                // row 5, the second object inserts at row 6.
                if (!isFirst)
                {
                    var rangeToInsert = $"{currentRow}:{currentRow}";
                    excel.Range(rangeToInsert).Insert(NetOffice.ExcelApi.Enums.XlInsertShiftDirection.xlShiftDown);

                }
                isFirst = false;

                ExportRow(workSheet, currentRow, "Ford", item.Ford);
                ExportRow(workSheet, currentRow, "Kurs", item.Kurs);
                ExportRow(workSheet, currentRow, "Sikr", item.Sikr);
                ExportRow(workSheet, currentRow, "Typ", item.Typ);
                ExportRow(workSheet, currentRow, "Kont", item.Kont);
                ExportRow(workSheet, currentRow, "Typ1", item.Typ1);
                ExportRow(workSheet, currentRow, "Kabel", item.Kabel);
                ExportRow(workSheet, currentRow, "Kabnr", item.Kabnr);
                ExportRow(workSheet, currentRow, "Adr1", item.Adr1);
                ExportRow(workSheet, currentRow, "Last", item.Last);
                ExportRow(workSheet, currentRow, "Mrk1", item.Mrk1);
                ExportRow(workSheet, currentRow, "Rklist", item.Rklist);
                ExportRow(workSheet, currentRow, "Rklemme", item.Rklemme);
                ExportRow(workSheet, currentRow, "Forlegn", item.Forlegn);
                ExportRow(workSheet, currentRow, "KontType", item.KontType);
                ExportRow(workSheet, currentRow, "KontFaser", item.KontFaser);
                ExportRow(workSheet, currentRow, "KontAmp", item.KontAmp);
                ExportRow(workSheet, currentRow, "SikrType", item.SikrType);
                ExportRow(workSheet, currentRow, "SikrFaser", item.SikrFaser);
                ExportRow(workSheet, currentRow, "SikrAmp", item.SikrAmp);

                currentRow++;
            }
        }

        private static void ExportRow(Worksheet workSheet, int currentRow, string header,
            string value)
        {
            // Fields whose header is absent from the template are silently skipped, so a template
            // may carry any subset of columns.
            if (!m_HeaderColumns.ContainsKey(header))
                return;
            workSheet.Cells[currentRow, m_HeaderColumns[header]].Value = value;
        }

        private static void ExcelHeaders(Application excel)
        {
            excel.Goto(@"START");
            m_HeaderColumns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var headerRow = excel.ActiveCell.EntireRow;
            // Walks every cell of the whole row, not just the used range; empty and blank cells
            // are skipped.
            for (int i = 1; i <= headerRow.Cells.Count; i++)
            {
                var cell = headerRow.Cells[i];
                if (cell.Value is null)
                    continue;
                var header = cell.Value.ToString();
                if (string.IsNullOrWhiteSpace(header))
                    continue;
                // For a header that appears twice, the leftmost column wins.
                if (m_HeaderColumns.ContainsKey(header))
                    continue;
                m_HeaderColumns.Add(header, i);
            }
        }
    }
}
