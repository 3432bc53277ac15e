/*
 * End-to-end tests of the three report entry points. Each test plants the text file its report
 * reads and runs the report under Dialogs.Run, so forms are filled in and message boxes recorded.
 * It then checks the exported text file, or the workbook whose path the report printed. A theory
 * checks that a missing or header-only text file ends in a single message box, with no form and no
 * workbook.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace TortazoReport.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// A header line plus two objects in the quoted comma format the object report reads;
        /// quoted values such as 'Stikkontakt, dobbel' hold commas of their own.
        /// </summary>
        internal static readonly string[] Objects =
        {
            "BL:NAME,BL:X,BL:Y,BL:Z,BL:ORIENT,BL:XSCALE,BL:YSCALE,BL:ZSCALE,BL:LAYER,NS_KODE,PRODUKT_NAVN,ROM,PRIS,MONT_PRIS,LENGDE",
            "'STIKK','100.5','200','1100','90','1','1','1','E-43','43.1','Stikkontakt, dobbel','101','100','50',''",
            "'KABEL','0','0','0','0','2','2','2','E-42','42.2','PFSP 3G1,5','102','10','5','2500'"
        };

        /// <summary>
        /// Builds a minimal template in the temp folder: a title in A1, the given headers along row
        /// 3, the defined name START on A3 and the marker Slutt in A4, so a test can see where the
        /// report puts its rows.
        /// </summary>
        internal static string Template(params string[] headers)
        {
            var path = Path.Combine(Path.GetTempPath(), $"Enlinje_{Guid.NewGuid():N}.xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Enlinje");
                sheet.Cell(1, 1).Value = "Enlinjeskjema";
                for (var i = 0; i < headers.Length; i++)
                    sheet.Cell(3, i + 1).Value = headers[i];
                book.DefinedNames.Add("START", sheet.Range("A3"));
                sheet.Cell(4, 1).Value = "Slutt";
                book.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void Report1_OpensExportTortazoForm_WithTheObjectsOfTheTextFile()
        {
            var target = Path.GetTempFileName();
            using (new DocumentsFile("TortazoObjects.txt", Objects))
            {
                // Chooses text-file output, ticks chkPos, points the form at the temp file and
                // confirms; the report is then expected to show exactly one message box, captioned
                // Eksport.
                var (messages, _) = Dialogs.Run(TortazoObjectReport.Report, form =>
                {
                    form.Check("rbTextFile");
                    form.Check("chkPos");
                    form.Find<TextBox>("txtFileName").Text = target;
                    form.Press("btnOK");
                });
                Assert.Equal(new[] { "Eksport" }, messages);
            }
            // Read after the using block, so the documents file is already restored; the temp file
            // is removed before any assert can fail.
            var lines = File.ReadAllLines(target);
            File.Delete(target);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("Kapittel;NS_Kode;", lines[0]);
            // The first object as ';'-separated quoted columns, with empty ones kept as '', ending
            // in its X, Y and Z from Objects (100.5;200;1100) unquoted.
            Assert.Equal("'E-43';'43.1';'';'';'';'';'';'Stikkontakt, dobbel';'101';'';'100';'50';'';100.5;200;1100", lines[1]);
            Assert.StartsWith("'E-42';'42.2';", lines[2]);
        }

        [Fact]
        public void Report2_FillsTheChosenTemplate_SortedByFordThenKurs()
        {
            var template = Template("Ford", "Kurs", "Sikr", "KontType", "SikrAmp");
            // The input rows are out of order: Ford/Kurs 2/1, then 1/3, then 1/2.
            using (new DocumentsFile("TortazoLines.txt",
                       "BL:NAME,FORD,KURS,SIKR,TYP,KONT,TYP1",
                       "'ENLINJE','2','1','WF1.412','-25','WF2.1234','-21'",
                       "'ENLINJE','1','3','WF1.111','-12','-','-'",
                       "'ENLINJE','1','2','WF1.111','-13','-','-'"))
            {
                var (messages, books) = Dialogs.Run(TortazoLineReport.Report, form =>
                {
                    // Setting Text rather than picking an item lets a path that is not in the list
                    // be used.
                    form.Find<ComboBox>("cmbExcelTemplates").Text = template;
                    form.Press("btnOK");
                });
                Assert.Equal(new[] { "Eksport" }, messages);
                var rows = Book.Rows(books.Single());
                // The rows come out as 1/2, 1/3, 2/1. They fill sheet rows 3 to 5, where the
                // header was, and Slutt moves from row 4 to row 6, so the rows below are pushed
                // down rather than overwritten. The last row's inputs are the ones RuleTests reads
                // as this KontType and SikrAmp 35.
                Assert.Equal(new[] { "1", "2", "WF1.111", "Ingen", "20" }, rows[2]);
                Assert.Equal(new[] { "1", "3", "WF1.111", "Ingen", "16" }, rows[3]);
                Assert.Equal(new[] { "2", "1", "WF1.412", "Kontaktor med vern Y/D - vender i boks IP55", "35" }, rows[4]);
                Assert.Equal("Slutt", rows[5][0]);
            }
            // The report leaves the chosen template in place; the test removes it.
            Assert.True(File.Exists(template));
            File.Delete(template);
        }

        [Fact]
        public void Report3_WritesTheSchemaList_SortedByKomp()
        {
            using (new DocumentsFile("TortazoSkjemaListe.txt",
                       "PRODUKT_NAVN,KOMP,TYPE,REF,KEY_ID",
                       "'Kontaktor','K2','LC1D09','+A1','7'",
                       "'Vern, 10A','F1','C10','+A1','3'"))
            {
                var (messages, books) = Dialogs.Run(TortazoSchemaReport.Report);
                // No answer is given: this report must show no form and no message box, and only
                // print its workbook path.
                Assert.Empty(messages);
                var rows = Book.Rows(books.Single());
                Assert.Equal(new[] { "Produktnavn", "Betegnelse", "Typebetegnelse", "Referanse", "Nøkkel" }, rows[0]);
                // Sorted by KOMP: F1 comes before K2 even though the file lists K2 first.
                Assert.Equal(new[] { "Vern, 10A", "F1", "C10", "+A1", "3" }, rows[1]);
                Assert.Equal(new[] { "Kontaktor", "K2", "LC1D09", "+A1", "7" }, rows[2]);
            }
        }

        /// <summary>
        /// Without lines the file is missing and the caption Rapport is expected; with only a
        /// header line, the caption is TORTAZO.
        /// </summary>
        [Theory]
        [InlineData("TortazoObjects.txt", "Rapport")]
        [InlineData("TortazoLines.txt", "Rapport")]
        [InlineData("TortazoSkjemaListe.txt", "Rapport")]
        [InlineData("TortazoObjects.txt", "TORTAZO", "BL:NAME,NS_KODE")]
        [InlineData("TortazoLines.txt", "TORTAZO", "BL:NAME,FORD")]
        [InlineData("TortazoSkjemaListe.txt", "TORTAZO", "PRODUKT_NAVN,KOMP")]
        public void MissingOrEmptyTextFile_GivesItsMessage(string file, string caption, params string[] lines)
        {
            // The cast gives the conditional expression a type, since method groups alone have
            // none.
            Action report = file == "TortazoObjects.txt" ? TortazoObjectReport.Report
                : file == "TortazoLines.txt" ? TortazoLineReport.Report : (Action)TortazoSchemaReport.Report;
            using (new DocumentsFile(file, lines))
            {
                // Any form other than a message box fails the test.
                var (messages, books) = Dialogs.Run(report, form => Assert.Fail("Ingen skjema ventet: " + form.Text));
                Assert.Equal(new[] { caption }, messages);
                Assert.Empty(books);
            }
        }
    }
}
