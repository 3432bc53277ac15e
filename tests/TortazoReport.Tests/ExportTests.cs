/*
 * Tests ExportTortazoForm and ExportLineForm. Export builds a TortazoModel from Item objects and
 * shows the form through Dialogs.Run. A callback sets checkboxes and fields, then btnOK is
 * pressed, and Export returns the message captions shown and the workbooks produced. Book.Rows
 * reads a workbook back as rows of strings, header first, so tests compare headers, grouped rows
 * and totals cell by cell.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TortazoExport;
using TortazoModel;
using Xunit;

namespace TortazoReport.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Every item shares chapter, NS code, mounting price 50, block name, position and
        /// rotation. Product, room, price, length and div vary.
        /// </summary>
        static TortazoObject Item(string produkt, string rom, string pris, string lengde = "", string div = "A") =>
            new TortazoObject
            {
                Kapittel = "E-43", NsKode = "43.1", ProduktNavn = produkt, Rom = rom, Div = div, Pris = pris,
                MontPris = "50", Lengde = lengde, TortazoBlockName = "STIKK", HyperlinkAddress = "http://el/" + produkt,
                Position = new Point3D { X = 1.5, Y = 2, Z = 1100 }, Rotation = 1.23456, Scale = new Point3D { X = 1, Y = 1, Z = 1 }
            };

        static (System.Collections.Generic.List<string> Messages, System.Collections.Generic.List<string> Books) Export(
            params TortazoObject[] items) => Export(null, items);

        static (System.Collections.Generic.List<string> Messages, System.Collections.Generic.List<string> Books) Export(
            System.Action<Form> answer, params TortazoObject[] items)
        {
            var model = new TortazoModel.TortazoModel();
            foreach (var item in items)
                model.TortazoObjects.Add(item);
            // The form is disposed after Dialogs.Run returns its captions and workbooks.
            using (var form = new ExportTortazoForm(model))
                return Dialogs.Run(() => form.ShowDialog(), f => { answer(f); f.Press("btnOK"); });
        }

        [Fact]
        public void ExcelList_WritesTheCheckedColumns()
        {
            var (messages, books) = Export(form =>
            {
                // The default TORTAZO columns are unchecked and four optional ones are checked, so
                // the header lists just those four.
                form.Check("chkTortazo", false);
                form.Check("chkUrl");
                form.Check("chkSymbol");
                form.Check("chkRotation");
            }, Item("Stikk", "101", "100"));

            Assert.Equal(new[] { "Eksport" }, messages);
            var rows = Book.Rows(books.Single());
            Assert.Equal(new[] { "URL", "URLDesc", "Symbol", "Block Rotation" }, rows[0]);
            // Rotation 1.23456 is written as "1.23", and URLDesc is empty.
            Assert.Equal(new[] { "http://el/Stikk", "", "STIKK", "1.23" }, rows[1]);
        }

        [Fact]
        public void ExcelTotals_GroupsCountsAndSumsPrices()
        {
            var (messages, books) = Export(form =>
                {
                    form.Check("rbExcelTotal");
                    form.Check("chkGroupNsKode", false);
                    form.Check("chkGroupRom");
                    form.Check("chkShowPrice");
                },
                Item("Stikk", "101", "100"), Item("Stikk", "101", "100", div: "B"), Item("Stikk", "102", "100"),
                Item("Stikk", "101", "120"), Item("Kabel", "101", "10", "2500"), Item("Kabel", "101", "10", "1500"));

            Assert.Equal(new[] { "Eksport" }, messages);
            var rows = Book.Rows(books.Single());
            Assert.Equal(new[] { "Kapittel", "Produkt_Navn", "Rom", "Mengde", "Pris", "Mont_Pris", "Sum" }, rows[0]);
            // grouped by room and price, not by div; cables counted in metres, the rest in pieces
            Assert.Equal(new[] { "E-43", "Kabel", "101", "4", "10", "50", "240" }, rows[1]);
            Assert.Equal(new[] { "E-43", "Stikk", "101", "2", "100", "50", "300" }, rows[2]);
            Assert.Equal(new[] { "E-43", "Stikk", "101", "1", "120", "50", "170" }, rows[3]);
            Assert.Equal(new[] { "E-43", "Stikk", "102", "1", "100", "50", "150" }, rows[4]);
            // Skip(5) keeps the last two cells, the label and the grand total.
            Assert.Equal(new[] { "Sum totalt:", "860" }, rows[5].Skip(5));
            Assert.Equal(6, rows.Count);
        }

        [Fact]
        public void TextFile_WithoutHeader_TabSeparated()
        {
            var target = Path.GetTempFileName();
            var (messages, books) = Export(form =>
            {
                form.Check("rbTextFile");
                form.Check("chkTortazo", false);
                form.Check("chkHeader", false);
                form.Check("chkUrl");
                form.Check("chkSymbol");
                form.Check("chkScale");
                // Fields are tab-separated. Text is wrapped in single quotes and scale numbers are
                // not, and with no header the file holds one line per item.
                form.Find<ComboBox>("cmbSeparator").Text = "Tab";
                form.Find<TextBox>("txtFileName").Text = target;
            }, Item("Stikk", "101", "100"), Item("Kabel", "102", "10"));

            Assert.Equal(new[] { "Eksport" }, messages);
            // Writing a text file produces no workbook, only the file at target.
            Assert.Empty(books);
            Assert.Equal(new[] { "'http://el/Stikk'\t''\t'STIKK'\t1\t1\t1", "'http://el/Kabel'\t''\t'STIKK'\t1\t1\t1" },
                File.ReadAllLines(target));
            File.Delete(target);
        }

        [Fact]
        public void LineForm_RefusesAMissingTemplate_ThenFillsColumnsByHeaderName()
        {
            // The template headers differ in case and "Kurs" appears twice, so matching by header
            // name is tested.
            var template = ReportTests.Template("kurs", "Merknad", "FORD", "Kurs", "kontamp");
            var model = new TortazoModel.TortazoModel();
            model.LineObjects.Add(new LineObject { Ford = "1", Kurs = "4", Typ1 = "-24", Kont = "WF2.1000" });
            using (var form = new ExportLineForm(model))
            {
                var (messages, books) = Dialogs.Run(() => form.ShowDialog(), f =>
                {
                    // A missing template first gives the "Excel mal" message and keeps the dialog
                    // open. The real template then gives "Eksport".
                    f.Find<ComboBox>("cmbExcelTemplates").Text = template + ".mangler";
                    f.Press("btnOK");
                    f.Find<ComboBox>("cmbExcelTemplates").Text = template;
                    f.Press("btnOK");
                });
                Assert.Equal(new[] { "Excel mal", "Eksport" }, messages);
                var rows = Book.Rows(books.Single());
                // Expected third row: the first kurs column gets 4, FORD gets 1 and kontamp gets
                // 10, while Merknad and the second Kurs column keep their header text.
                Assert.Equal(new[] { "4", "Merknad", "1", "Kurs", "10" }, rows[2]);
            }
            File.Delete(template);
        }
    }
}
