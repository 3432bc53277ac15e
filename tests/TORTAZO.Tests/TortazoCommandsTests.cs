/*
 * Runs the TORTAZO commands on a drawing the constructor builds and checks what reaches the blocks
 * and the palette. The drawing has two STIKK TORTAZO objects, one KURS line block and one NOTAT
 * block. Tests drive the palette, the column setup dialog, KontForm, SequenceForm and
 * TransformForm through UI script lines. They then read back attributes, positions, tables, grid
 * rows and saved Settings. Each test begins with reset settings and a new drawing, so no state
 * carries between tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORTAZO.Properties;
using TortazoModel;
using Xunit;

namespace TORTAZO.Tests
{
    /// <summary>The TORTAZO commands run at the stand-in's command line on a drawing the test builds.</summary>
    public class TortazoCommandsTests
    {
        /// <summary>
        /// Handles in insert order: [0] is the Kontor STIKK, [1] the Gang STIKK, [2] the KURS line
        /// block and [3] the NOTAT block.
        /// </summary>
        private readonly string[] _h;

        public TortazoCommandsTests()
        {
            Settings.Default.Reset();
            Cad.NewDrawing();
            // The STIKK blocks get a Z of 1000, which the grid edit test later changes. NOTAT has
            // no TORTAZO or line tags, so it stands for a block that is neither kind.
            var lines = Cad.BlockDef("STIKK", Cad.TortazoTags)
                .Concat(Cad.BlockDef("KURS", Cad.LineTags))
                .Concat(Cad.BlockDef("NOTAT", "Tekst"))
                .Concat(new[] { "LAYER 433-Stikk" })
                .Concat(Cad.Insert("STIKK", "10,20,1000", Cad.TortazoTags, "NS_Kode=433.2", "Produkt_Navn=Stikk dobbel", "Rom=Kontor"))
                .Concat(Cad.Insert("STIKK", "30,20,1000", Cad.TortazoTags, "NS_Kode=433.2", "Produkt_Navn=Stikk dobbel", "Rom=Gang"))
                .Concat(Cad.Insert("KURS", "0,-100", Cad.LineTags, "Ford=F1", "Kurs=2", "Sikr=B16", "Typ=1F"))
                .Concat(Cad.Insert("NOTAT", "0,0", new[] { "Tekst" }, "Tekst=Hei"));
            // Cad.Inserted pulls the handles from the script output in the order the blocks were
            // inserted.
            _h = Cad.Inserted(Cad.Run(lines.ToArray()));
        }

        private static Control PaletteControl(string name)
        {
            // Visible skips palettes that Cad.NewDrawing hid for earlier tests, and Last takes the
            // newest visible one.
            var palette = Application.OpenForms.Cast<Form>().Last(f => f.Name == "PaletteSet" && f.Visible);
            return palette.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TortazoTabell_lists_the_objects_and_a_grid_edit_reaches_the_block()
        {
            // Grid row 1 is the Gang block, whose room becomes "Møterom". Row 0 is the Kontor
            // block, whose Z goes from 1000 to 2600. The Enlinje tab is then printed.
            var output = Cad.Run("TortazoTabell", "UIGRID PaletteSet gridTortazoObjects",
                "UICELL PaletteSet gridTortazoObjects 1 colRom Møterom",
                "UICELL PaletteSet gridTortazoObjects 0 colPosZ 2600",
                "UITAB PaletteSet Enlinje", "UIGRID PaletteSet gridLineObjects");

            // Skip(1) drops the header. The first three '|' cells of each row are block name, Ford
            // and Kurs, and only the KURS block is listed.
            Assert.Equal(new[] { "KURS | F1 | 2" }, Cad.Grid(output).Skip(1).Select(r => string.Join(" | ", r.Split('|').Take(3).Select(c => c.Trim()))));
            Assert.Equal("Møterom", Cad.Attribute(_h[1], "Rom"));
            Assert.Equal(2600d, Cad.Get(_h[0], (b, t) => b.Position.Z));
            var rows = ((DataGridView)PaletteControl("gridTortazoObjects")).Rows.Cast<DataGridViewRow>().Select(r => (TortazoObject)r.DataBoundItem).ToList();
            Assert.Equal(new[] { _h[0], _h[1] }, rows.Select(r => r.TortazoObjectId));
            // The row's stored pointer must equal the OldIdPtr of the ObjectId looked up from the
            // row's handle.
            Assert.Equal(rows[0].TortazoIdPtr, TortazoObjects.GetObjectId(rows[0].TortazoObjectId).OldIdPtr);
        }

        [Fact]
        public void TortazoTabell_follows_attribute_edits_inserts_erases_and_selections_in_the_drawing()
        {
            Cad.Run("TortazoTabell");
            var grid = (DataGridView)PaletteControl("gridTortazoObjects");
            // Joins the Rom of each bound row with commas, in grid order.
            string Rooms() => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => ((TortazoObject)r.DataBoundItem).Rom));

            // ATTEDIT answers the tag and new value prompts with "Rom" and "Lager", so the Kontor
            // row should read Lager.
            Cad.Run("ATTEDIT " + _h[0], "Rom", "Lager");
            Assert.Equal("Lager,Gang", Rooms());
            Cad.Run(Cad.Insert("STIKK", "50,20", Cad.TortazoTags, "NS_Kode=433.2", "Produkt_Navn=Stikk", "Id-Nummer=S3", "Rom=Bad", "El_Nummer=E-3", "Pris=99").ToArray());
            Assert.Equal("Lager,Gang,Bad", Rooms());
            var added = (TortazoObject)grid.Rows[2].DataBoundItem;
            Assert.Equal(new[] { "433.2", "Stikk", "S3", "Bad", "E-3", "99" }, new[] { added.NsKode, added.ProduktNavn, added.IdNummer, added.Rom, added.ElNummer, added.Pris });
            Cad.Run("ERASE " + _h[1]);
            Assert.Equal("Lager,Bad", Rooms());
            // The selection holds the Kontor STIKK and the KURS line block, so the only TORTAZO
            // row left is Lager.
            Cad.Run("SELECT " + _h[0] + " " + _h[2]);
            Assert.Equal("Lager", Rooms());
            // An empty selection followed by btnAll should bring back every remaining TORTAZO
            // object.
            Cad.Run("SELECT", string.Empty, "UICLICK PaletteSet btnAll");
            Assert.Equal("Lager,Bad", Rooms());

            // another drawing made current: the palette lists that drawing and follows it
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Add("acad.dwt");
            // The new drawing has no blocks yet, so the grid is empty.
            Assert.Equal(string.Empty, Rooms());
            Cad.Run(Cad.BlockDef("STIKK", Cad.TortazoTags).Concat(Cad.Insert("STIKK", "0,0", Cad.TortazoTags, "NS_Kode=433.2", "Produkt_Navn=Stikk", "Rom=Loft")).ToArray());
            Assert.Equal("Loft", Rooms());
        }

        [Fact]
        public void TortazoTabell_setup_renames_hides_and_orders_columns_and_keeps_them_but_not_when_cancelled()
        {
            // The OK pass retitles row 0 to "Blokk", hides row 1 and gives row 6 sequence 0. The
            // second pass retitles row 0 to "Feil" and is cancelled, so that title must not stick.
            Cad.Run("TortazoTabell", "UICLICK PaletteSet btnSetup",
                "UICELL SetupColumns grdColumns 0 colTitle Blokk",
                "UICELL SetupColumns grdColumns 1 colVisible False",
                "UICELL SetupColumns grdColumns 6 colSeq 0",
                "UICLICK SetupColumns btnOK",
                "UICLICK PaletteSet btnSetup", "UICELL SetupColumns grdColumns 0 colTitle Feil", "UICLICK SetupColumns btnCancel");
            var output = Cad.Run("UICLICK PaletteSet btnSetup", "UIGRID SetupColumns grdColumns", "UICLICK SetupColumns btnOK");

            // Rom (row 6) first, the others behind it in their old order.
            Assert.Equal(new[] { 1, 2, 9, 3, 4, 5, 0, 7, 6, 8, 10, 11, 12, 13, 14, 15, 16 }, Cad.Grid(output).Skip(1).Select(r => int.Parse(r.Split('|').Last())));
            var grid = (DataGridView)PaletteControl("gridTortazoObjects");
            Assert.Equal("Blokk", grid.Columns["colTortazoBlockName"].HeaderText);
            Assert.False(grid.Columns["colKapittel"].Visible);
            // The title and visibility are also saved to Settings, not only shown in the grid.
            Assert.Equal("Blokk", Settings.Default.TortazoTortazoBlockName);
            Assert.False(Settings.Default.TortazoKapittelVisible);

            // sorted by a column, then cancelled: every column keeps its own title, visibility and order
            Cad.Run("UICLICK PaletteSet btnSetup", "UISORT SetupColumns grdColumns colName", "UICLICK SetupColumns btnCancel",
                "UICLICK PaletteSet btnSetup", "UICLICK SetupColumns btnOK");
            Assert.Equal("Blokk", grid.Columns["colTortazoBlockName"].HeaderText);
            Assert.False(grid.Columns["colKapittel"].Visible);
        }

        [Fact]
        public void KontForm_choice_is_written_to_the_Enlinje_block()
        {
            // Clicking the Kont cell of line row 0 opens KontForm. Row 2 of grdKontType and row 4
            // of grdSikrAmp are chosen before OK.
            Cad.Run("TortazoTabell", "UITAB PaletteSet Enlinje", "UICELLCLICK PaletteSet gridLineObjects 0 colKont",
                "UICELL KontForm grdKontType 2 0", "UICELL KontForm grdSikrAmp 4 0", "UICLICK KontForm btnOK");
            // Kont is read before the Kabel cell click, and the asserts check the attribute still
            // matches the row afterwards.
            var kont = Cad.Attribute(_h[2], "Kont");
            Cad.Run("UICELLCLICK PaletteSet gridLineObjects 0 colKabel");

            var row = (LineObject)((DataGridView)PaletteControl("gridLineObjects")).Rows[0].DataBoundItem;
            // The row's ids must be those of the chosen matrix rows, at indexes 2 and 4.
            Assert.Equal(LineObjectMatrix.KontTypeVernValues()[2].Id, row.KontTypeVernId);
            Assert.Equal(LineObjectMatrix.SikrAmpValues()[4].Id, row.SikrAmpId);
            // Sikr must differ from the inserted "B16", so the choice replaced it in both the row
            // and the block.
            Assert.NotEqual("B16", row.Sikr);
            Assert.Equal(row.Sikr, Cad.Attribute(_h[2], "Sikr"));
            Assert.NotEmpty(kont);
            Assert.Equal(kont, row.Kont);
            Assert.Equal(kont, Cad.Attribute(_h[2], "Kont"));
            Assert.Equal(row.Typ1, Cad.Attribute(_h[2], "Typ1"));
        }

        [Fact]
        public void TortazoNum_numbers_the_picked_blocks_with_the_form_settings()
        {
            // The prefix is "E-", the leader 3, the start 7 and the field El_Nummer. The picks are
            // Gang, NOTAT, then Kontor, and an empty line ends picking. NOTAT is rejected with a
            // message and uses no number, so the start goes 7 to 8 to 9.
            var output = Cad.Run("TortazoNum",
                "UITEXT SequenceForm txtPrefix E-", "UITEXT SequenceForm txtLeader 3", "UITEXT SequenceForm txtStartNo 7",
                "UICOMBO SequenceForm cmbTORTAZO El_Nummer", "UICLICK SequenceForm btnOK",
                _h[1], _h[3], _h[0], string.Empty);

            Assert.Equal("E-007", Cad.Attribute(_h[1], "El_Nummer"));
            Assert.Equal("E-008", Cad.Attribute(_h[0], "El_Nummer"));
            Assert.Contains("Dette er ikke et TORTAZO object!", output);
            Assert.Equal(9, Settings.Default.Sequence_StartNo);

            // the field chosen is kept even when no block is picked
            Cad.Run("TortazoNum", "UICOMBO SequenceForm cmbTORTAZO Rom", "UICLICK SequenceForm btnOK", string.Empty);
            // Reload rereads the stored settings, which shows the field was saved, not just held
            // in memory.
            Settings.Default.Reload();
            Assert.Equal("Rom", Settings.Default.Sequence_TortazoField);
        }

        [Fact]
        public void TortazoEndre_maps_values_from_a_text_file()
        {
            var file = Path.GetTempFileName();
            // "kontor" matches the Kontor block without case, and "Gang;" has an empty new value,
            // so Gang must keep its room.
            File.WriteAllLines(file, new[] { "Nr;Gammel;Ny", "1;kontor;Kontor 101", "2;Gang;" });

            Cad.Run("TortazoEndre", "UICOMBO TransformForm cmbAttribute Rom", "UITEXT TransformForm txtFile " + file,
                "UICOMBO TransformForm cmbCurrentColumn Gammel", "UICOMBO TransformForm cmbNewColumn Ny",
                "UICLICK TransformForm btnImport", "UICLICK TransformForm btnOK");

            Assert.Equal("Kontor 101", Cad.Attribute(_h[0], "Rom"));
            Assert.Equal("Gang", Cad.Attribute(_h[1], "Rom"));
        }

        [Fact]
        public void TortazoSymbolliste_makes_one_table_and_updates_it_in_place()
        {
            // The first run places the list at 100,100. The second run, after adding a LAMPE
            // block, gives no point, and exactly one table is expected with its X still 100.
            Cad.Run("TortazoSymbolliste", "100,100");
            Cad.Run(Cad.BlockDef("LAMPE", Cad.TortazoTags)
                .Concat(Cad.Insert("LAMPE", "5,5", Cad.TortazoTags, "NS_Kode=442", "Produkt_Navn=Downlight"))
                .Concat(new[] { "TortazoSymbolliste" }).ToArray());

            var table = Assert.Single(Cad.Tables());
            Assert.Equal(100d, table.Position.X);
            // Four rows: rows 2 and 3 list each block name with its product name and count, LAMPE
            // 1 and STIKK 2.
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal(new[] { "LAMPE", "Downlight", "1" }, Cad.Row(table, 2));
            Assert.Equal(new[] { "STIKK", "Stikk dobbel", "2" }, Cad.Row(table, 3));
        }

        [Fact]
        public void TortazoTPG_sets_up_the_TORTAZO_groups_and_paths_when_missing_then_navigates()
        {
            // TortazoTpgAll runs before InitTortazoToolPaletteGroup. The two TortazoTPG runs then
            // answer with a group and then a group|subgroup path.
            var wrapper = ToolPaletteWrapper.MyUtilities.GetInstance();
            Cad.Run("TortazoTpgAll");
            wrapper.InitTortazoToolPaletteGroup();

            var output = Cad.Run("TortazoTPG", "4 Elkraft", "TortazoTPG", "4 Elkraft|4332 Stikk");

            Assert.True(wrapper.SetActivePaletteGroup("Skjema", "Enlinje KNX"));
            Assert.Contains("Verktøypaletter: gruppen \"4332 Stikk\" vises.", output);
            // The template and plot style paths must end in the bundle's TEMPLATE\TORTAZO_ISO.dwt
            // and PLOT folder.
            var files = ((Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).Preferences.Files;
            Assert.EndsWith(Path.Combine("TORTAZO2027.bundle", "TEMPLATE", "TORTAZO_ISO.dwt"), files.QNewTemplateFile);
            Assert.EndsWith(Path.Combine("TORTAZO2027.bundle", "PLOT"), files.PrinterStyleSheetPath);
        }
    }
}
