/*
 * Exports the model's Tortazo schemas to a new Excel workbook, sorted by Komp and then Type. A
 * fixed header row of five columns is written first and the data follows from row 2, one schema
 * per row. The header row is then made bold, columns A to Z are auto-fitted and Excel is left
 * visible. If the new workbook has no worksheet as its active sheet, the method returns without
 * showing Excel.
 */
using System;
using System.Linq;
using TortazoModel;
using NetOffice.ExcelApi;

namespace TortazoExport
{
    public static class TortazoSchemaReport
    {
        public static void ExportToExcel(TortazoModel.TortazoModel tortazoModel)
        {
            Application excel = new Application();
            if (excel.Workbooks.Add().ActiveSheet is not Worksheet workSheet)
                return;

            ExcelHeaders(workSheet);

            ExportRows(excel, workSheet, tortazoModel);

            workSheet.Range("1:1").Cells.Font.Bold = true;
            workSheet.Range("A:Z").Columns.AutoFit();
            excel.Visible = true;
        }

        private static void ExportRows(Application excel, Worksheet workSheet, TortazoModel.TortazoModel tortazoModel)
        {
            var currentRow = 2;
            // Data starts on row 2 because row 1 holds the headers written by ExcelHeaders.
            foreach (var tortazoSchema in tortazoModel.TortazoSchemas.OrderBy(e => e.Komp)
                         .ThenBy(e => e.Type))
            {
                ExportRow(workSheet, currentRow, 1, tortazoSchema.ProduktNavn);
                ExportRow(workSheet, currentRow, 2, tortazoSchema.Komp);
                ExportRow(workSheet, currentRow, 3, tortazoSchema.Type);
                ExportRow(workSheet, currentRow, 4, tortazoSchema.Ref);
                ExportRow(workSheet, currentRow, 5, tortazoSchema.KeyId);
                currentRow++;
            }
        }

        private static void ExportRow(Worksheet workSheet, int currentRow, int currentCol,
            string value)
        {
            workSheet.Cells[currentRow, currentCol].Value = value;
        }

        /// <summary>
        /// The header order matches the column numbers passed to ExportRow: product name, Komp,
        /// Type, Ref and KeyId.
        /// </summary>
        private static void ExcelHeaders(Worksheet workSheet)
        {
            int currentCol = 1;

            workSheet.Cells[1, currentCol++].Value = "Produktnavn";
            workSheet.Cells[1, currentCol++].Value = "Betegnelse";
            workSheet.Cells[1, currentCol++].Value = "Typebetegnelse";
            workSheet.Cells[1, currentCol++].Value = "Referanse";
            workSheet.Cells[1, currentCol].Value = "Nøkkel";
        }
    }
}
