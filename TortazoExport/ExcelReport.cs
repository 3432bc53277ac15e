/*
 * Writes the objects of a model into a new Excel workbook through NetOffice automation and then
 * shows the Excel window. ExportToExcel creates the application and workbook and writes a header
 * row from the option flags. It then writes one data row per object starting at row 2, bolds row 1
 * and autofits columns A to Z. Headers and rows each walk a column counter from 1 through the same
 * option groups in the same order. A change to one method's group order or column count must be
 * mirrored in the other.
 */
using NetOffice.ExcelApi;
using Application = NetOffice.ExcelApi.Application;
using System;
using System.Windows.Forms;
using TortazoModel;

namespace TortazoExport
{
    public static class ExcelReport
    {
        /// <summary>
        /// Returns false when the new workbook's active sheet cannot be used as a Worksheet, before
        /// anything is written. Otherwise it fills the sheet, shows Excel and returns true.
        /// </summary>
        public static bool ExportToExcel(TortazoModel.TortazoModel tortazoModel, ProgressBar progressBar, CustomOptions customOptions)
        {
            Application application = new Application();
            Worksheet workSheet = application.Workbooks.Add().ActiveSheet as Worksheet;

            if (workSheet == null)
                return false;

            ExcelHeaders(workSheet, customOptions);
            ExportRows(workSheet, tortazoModel, progressBar, customOptions);

            // Row 1 holds the labels written by ExcelHeaders, so bolding the whole first row
            // styles just the headers.
            workSheet.Range("1:1").Cells.Font.Bold = true;
            // AutoFit runs after all values are written, so widths fit the longest header or
            // value. With every option on, 13 + 2 + 1 + 3 + 1 + 3 = 23 columns are used, ending at
            // column W, inside A:Z.
            workSheet.Range("A:Z").Columns.AutoFit();
            // Excel starts hidden under automation, so the sheet is filled out of view and shown
            // only once complete.
            application.Visible = true;
            return true;
        }

        private static void ExportRows(Worksheet workSheet, TortazoModel.TortazoModel tortazoModel, ProgressBar progressBar, CustomOptions customOptions)
        {
            // Row 1 is reserved for headers, so data starts on row 2.
            var row = 2;

            // rows
            foreach (var tortazoObject in tortazoModel.TortazoObjects)
            {
                // reset column counter for each row
                var column = 1;

                // progress
                progressBar.Increment(1);

                // Each group is written in the same order as in ExcelHeaders, and column++ uses
                // the counter and then advances it. With only Tortazo and Url set, the URL lands
                // in column 14 and its description in column 15.
                if (customOptions.Tortazo)
                {
                    workSheet.Cells[row, column++].Value = tortazoObject.Kapittel;
                    workSheet.Cells[row, column++].Value = tortazoObject.NsKode;
                    workSheet.Cells[row, column++].Value = tortazoObject.Tilleggskode;
                    workSheet.Cells[row, column++].Value = tortazoObject.IdNummer;
                    workSheet.Cells[row, column++].Value = tortazoObject.KursId;
                    workSheet.Cells[row, column++].Value = tortazoObject.AltRom;
                    workSheet.Cells[row, column++].Value = tortazoObject.Div;
                    workSheet.Cells[row, column++].Value = tortazoObject.ProduktNavn;
                    workSheet.Cells[row, column++].Value = tortazoObject.Rom;
                    workSheet.Cells[row, column++].Value = tortazoObject.ElNummer;
                    workSheet.Cells[row, column++].Value = tortazoObject.Pris;
                    workSheet.Cells[row, column++].Value = tortazoObject.MontPris;
                    workSheet.Cells[row, column++].Value = tortazoObject.Lengde;
                }

                if (customOptions.Url)
                {
                    workSheet.Cells[row, column++].Value = tortazoObject.HyperlinkAddress;
                    workSheet.Cells[row, column++].Value = tortazoObject.HyperlinkDescription;
                }

                if (customOptions.Symbol)
                {
                    workSheet.Cells[row, column++].Value = tortazoObject.TortazoBlockName;
                }

                // The outer check only groups the three geometric options; each inner check
                // decides on its own whether its columns are written.
                if (customOptions.Pos || customOptions.Rotation || customOptions.Scale)
                {
                    // For an object whose Position is null, no position cells are written and the
                    // counter does not advance.
                    if (customOptions.Pos == true && tortazoObject.Position != null)
                    {
                        var position = tortazoObject.Position;
                        // TortazoObject X
                        workSheet.Cells[row, column++].Value = position.X;
                        // TortazoObject Y
                        workSheet.Cells[row, column++].Value = position.Y;
                        // TortazoObject Z
                        workSheet.Cells[row, column++].Value = position.Z;
                    }

                    if (customOptions.Rotation == true)
                    {
                        // TortazoObject Rotation
                        workSheet.Cells[row, column++].Value = Math.Round(tortazoObject.Rotation, 2);
                    }

                    if (customOptions.Scale == true && tortazoObject.Scale != null)
                    {
                        var scale = tortazoObject.Scale;
                        // TortazoObject Scale X
                        workSheet.Cells[row, column++].Value = scale.X;
                        // TortazoObject Scale Y
                        workSheet.Cells[row, column++].Value = scale.Y;
                        // TortazoObject Scale Z
                        workSheet.Cells[row, column].Value = scale.Z;
                    }
                }

                // next excel file row
                row++;
            }
        }

        /// <summary>
        /// Writes the labels to row 1 with the same flags and group order as ExportRows, advancing
        /// a counter from column 1 in the same way.
        /// </summary>
        private static void ExcelHeaders(Worksheet workSheet, CustomOptions customOptions)
        {
            // headers always sync with rows colmn order
            var column = 1;

            if (customOptions.Tortazo)
            {
                // kolonner
                workSheet.Cells[1, column++].Value = "Kapittel";
                workSheet.Cells[1, column++].Value = "NS_Kode";
                workSheet.Cells[1, column++].Value = "Tilleggskode";
                workSheet.Cells[1, column++].Value = "Id-Nummer";
                workSheet.Cells[1, column++].Value = "Kurs-Id";
                workSheet.Cells[1, column++].Value = "Alt_Rom";
                workSheet.Cells[1, column++].Value = "Div";
                workSheet.Cells[1, column++].Value = "Produkt_Navn";
                workSheet.Cells[1, column++].Value = "Rom";
                workSheet.Cells[1, column++].Value = "El_Nummer";
                workSheet.Cells[1, column++].Value = "Pris";
                workSheet.Cells[1, column++].Value = "Mont_Pris";
                workSheet.Cells[1, column++].Value = "Lengde";
            }

            if (customOptions.Url)
            {
                // URL
                workSheet.Cells[1, column++].Value = "URL";
                workSheet.Cells[1, column++].Value = "URLDesc";
            }

            if (customOptions.Symbol)
            { 
                // Symbol
                workSheet.Cells[1, column++].Value = "Symbol";
            }

            if (customOptions.Pos)
            {
                // TortazoObject X
                workSheet.Cells[1, column++].Value = "Block Position X";
                // TortazoObject Y
                workSheet.Cells[1, column++].Value = "Block Position Y";
                // TortazoObject Z
                workSheet.Cells[1, column++].Value = "Block Position Z";
            }

            if (customOptions.Rotation)
            { 
                // TortazoObject Rotation
                workSheet.Cells[1, column++].Value = "Block Rotation";
            }

            if (customOptions.Scale)
            {
                // TortazoObject Scale X
                workSheet.Cells[1, column++].Value = "Block Scale X";
                // TortazoObject Scale Y
                workSheet.Cells[1, column++].Value = "Block Scale Y";
                // TortazoObject Scale Z
                workSheet.Cells[1, column].Value = "Block Scale Z";
            }
        }
    }
}
