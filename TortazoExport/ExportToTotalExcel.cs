/*
 * Builds a summary Excel sheet that groups Tortazo objects and shows their count or total length,
 * with optional price columns and a grand total. ExportToSet merges objects that share a grouping
 * key built from the four flags, summing lengths and counts into the first object found for each
 * key. ExcelHeaders and ExportRows then lay out the same variable columns: Kapittel, Produkt_Navn,
 * the optional grouping columns, Mengde and, with prices, Pris, Mont_Pris and a Sum formula. Excel
 * is left open and visible for the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortazoModel;
using NetOffice.ExcelApi;
using Application = NetOffice.ExcelApi.Application;

namespace TortazoExport
{
    public static class TotalExcelReport
    {
        public static bool ExcelReport(TortazoModel.TortazoModel tortazoModel, ProgressBar progressBar, bool groupNsKode,
            bool groupRomNr,
            bool groupDiv, bool showPrice)
        {
            // Grouping runs before Excel starts, and it writes LengdeTotal and Antall into the
            // model's own objects.
            List<TortazoObject> tortazoObjectsLst = ExportToSet(tortazoModel, groupNsKode, groupRomNr, groupDiv, showPrice);

            Application excel = new Application();
            excel.DisplayAlerts = false;
            // Returns false without showing anything when the new workbook's active sheet is not a
            // worksheet.
            if (excel.Workbooks.Add().ActiveSheet is not Worksheet workSheet)
                return false;

            ExcelHeaders(workSheet, groupNsKode, groupRomNr, groupDiv, showPrice);

            ExportRows(workSheet, tortazoObjectsLst, progressBar, groupNsKode, groupRomNr, groupDiv, showPrice);

            workSheet.Range("1:1").Cells.Font.Bold = true;
            // The filter range is fixed at A through J, which covers the widest layout of nine
            // columns.
            workSheet.Range("A1:J1").AutoFilter();
            workSheet.Range("A:Z").Columns.AutoFit();

            excel.Visible = true;
            return true;
        }

        private static List<TortazoObject> ExportToSet(TortazoModel.TortazoModel tortazoModel, bool groupNsKode, bool groupRomNr,
            bool groupDiv, bool showPrice)
        {
            Dictionary<string, TortazoObject> tortazoObjectsSet = new Dictionary<string, TortazoObject>();

            foreach (var tortazoObject in tortazoModel.TortazoObjects)
            {
                double lengde = 0;
                // Parses with the current culture first, then retries with dots turned into
                // commas; a value that still fails leaves lengde at 0, so the object is counted in
                // pieces rather than metres.
                if (!string.IsNullOrWhiteSpace(tortazoObject.Lengde))
                {
                    var strLengde = tortazoObject.Lengde;
                    if (!double.TryParse(strLengde, out lengde))
                    {
                        strLengde = strLengde.Replace('.', ',');
                        double.TryParse(strLengde, out lengde);
                    }
                }

                var key = tortazoObject.Key(groupNsKode, groupRomNr, groupDiv, showPrice);
                if (tortazoObjectsSet.ContainsKey(key))
                {
                    TortazoObject origin = tortazoObjectsSet[key];
                    // The first object seen for each key is kept as the group's representative and
                    // accumulates length and count for the later ones.
                    origin.LengdeTotal += lengde;
                    origin.Antall++;
                }
                else
                {
                    tortazoObject.LengdeTotal = lengde;
                    tortazoObject.Antall = 1;
                    tortazoObjectsSet.Add(key, tortazoObject);
                }
            }

            // Rows come out sorted by the same key used for grouping.
            return tortazoObjectsSet.Values
                .OrderBy(x => x.Key(groupNsKode, groupRomNr, groupDiv, showPrice)).ToList();
        }

        private static void ExportRows(Worksheet workSheet, ICollection<TortazoObject> tortazoObjects, ProgressBar progressBar,
            bool groupNsKode, bool groupRomNr, bool groupDiv, bool showPrice)
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = tortazoObjects.Count;
            int currentCol = 1;
            int currentRow = 2;
            // Starts as I, the Sum column when all three grouping columns are shown; it is
            // overwritten with the actual column for each row once prices are on.
            string priceColIdSum = "I";
            foreach (var tortazoObject in tortazoObjects)
            {
                currentCol = 1;
                progressBar.Increment(1);

                workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.Kapittel;
                workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.ProduktNavn;
                if (groupNsKode)
                {
                    workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.NsKode;
                }

                if (groupRomNr)
                {
                    workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.Rom;
                }

                if (groupDiv)
                {
                    workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.Div;
                }

                var colLengdeId = GetExcelColumnName(currentCol);

                // A zero total length shows the piece count with a "stk." format; otherwise the
                // total is divided by 1000 and shown with "m", so 2500 appears as 2.50 m.
                if (Math.Abs(tortazoObject.LengdeTotal - 0) < 0.001)
                {
                    workSheet.Cells[currentRow, currentCol].Value = tortazoObject.Antall;
                    workSheet.Cells[currentRow, currentCol++].NumberFormat = "#,##0\" stk.\"";
                }
                else
                {
                    workSheet.Cells[currentRow, currentCol].Value = tortazoObject.LengdeTotal / 1000;
                    workSheet.Cells[currentRow, currentCol++].NumberFormat = "#,##0.00\" m\"";
                }

                if (showPrice)
                {
                    var colPrisId = GetExcelColumnName(currentCol);
                    workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.Pris;
                    var colMontPrisId = GetExcelColumnName(currentCol);
                    workSheet.Cells[currentRow, currentCol++].Value = tortazoObject.MontPris;
                    priceColIdSum = GetExcelColumnName(currentCol);
                    workSheet.Cells[currentRow, currentCol].Value =
                        $"={colLengdeId}{currentRow}*({colPrisId}{currentRow}+{colMontPrisId}{currentRow})";
                }

                currentRow++;
            }

            // After the loop currentCol still points at the Sum column, so the total goes below it
            // with its label one column to the left. Example: three rows give =SUM(I2:I4) in row
            // 5.
            if (showPrice && tortazoObjects.Count > 0)
            {
                workSheet.Cells[currentRow, currentCol].Value = $"=SUM({priceColIdSum}2:{priceColIdSum}{currentRow - 1})";
                workSheet.Cells[currentRow, currentCol - 1].Value = $"Sum totalt:";
            }
        }

        // 1 <= columnNumber.
        private static string GetExcelColumnName(int columnNumber)
        {
            // Converts a 1-based column number to Excel letters in base 26 without a zero digit.
            // Example: 28 gives modulo 1 (B) and dividend 1, then modulo 0 (A), giving AB. Zero or
            // less yields an empty string.
            int dividend = columnNumber;
            string columnName = String.Empty;
            while (dividend > 0)
            {
                var modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar('A' + modulo) + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// Must list the same optional columns in the same order as ExportRows, or the headers will
        /// not line up with the data.
        /// </summary>
        private static void ExcelHeaders(Worksheet workSheet, bool groupNsKode, bool groupRomNr, bool groupDiv,
            bool showPrice)
        {
            int currentCol = 1;
            workSheet.Cells[1, currentCol++].Value = "Kapittel";
            workSheet.Cells[1, currentCol++].Value = "Produkt_Navn";
            if (groupNsKode)
            {
                workSheet.Cells[1, currentCol++].Value = "NS_Kode";
            }

            if (groupRomNr)
            {
                workSheet.Cells[1, currentCol++].Value = "Rom";
            }

            if (groupDiv)
            {
                workSheet.Cells[1, currentCol++].Value = "Div";
            }

            workSheet.Cells[1, currentCol++].Value = "Mengde";

            if (!showPrice)
                return;

            workSheet.Cells[1, currentCol++].Value = "Pris";
            workSheet.Cells[1, currentCol++].Value = "Mont_Pris";
            workSheet.Cells[1, currentCol].Value = "Sum";
        }
    }
}
