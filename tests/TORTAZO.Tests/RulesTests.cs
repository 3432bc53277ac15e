/*
 * Tests the rules under the TORTAZO commands. These are which blocks count as TORTAZO objects or
 * line objects by their attribute tags, how SequenceForm builds a numbering string, and how
 * ChangeAttributeValue imports old-to-new value pairs from a text file and writes them to block
 * attributes. Each test starts from reset settings and a new drawing made through Cad.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TORTAZO.Properties;
using TortazoModel;
using Xunit;

namespace TORTAZO.Tests
{
    /// <summary>The rules the TORTAZO commands rest on.</summary>
    public class RulesTests
    {
        public RulesTests()
        {
            // Reset clears settings saved by earlier tests so they cannot change the results here.
            Settings.Default.Reset();
            Cad.NewDrawing();
        }

        [Fact]
        public void TORTAZO_objects_need_NS_Kode_and_Produkt_Navn_and_Enlinje_objects_Ford_Kurs_and_Sikr()
        {
            // A and B carry NS_Kode and Produkt_Navn, with B differing only in case. C lacks
            // Produkt_Navn, D has Ford, Kurs and Sikr, and E lacks Sikr. F has both sets and is
            // expected only among the TORTAZO objects.
            var blocks = new Dictionary<string, string[]>
            {
                ["A"] = new[] { "NS_Kode", "Produkt_Navn" },
                ["B"] = new[] { "ns_kode", "PRODUKT_NAVN" },
                ["C"] = new[] { "NS_Kode", "Rom" },
                ["D"] = new[] { "Ford", "Kurs", "Sikr" },
                ["E"] = new[] { "Ford", "Kurs", "Kont" },
                ["F"] = new[] { "NS_Kode", "Produkt_Navn", "Ford", "Kurs", "Sikr" }
            };
            // Each block is defined and inserted at the origin with its first tag set to "1" and
            // every other tag left empty.
            var lines = blocks.SelectMany(b => Cad.BlockDef(b.Key, b.Value).Concat(Cad.Insert(b.Key, "0,0", b.Value, b.Value[0] + "=1")));
            Cad.Run(lines.Concat(new[] { "TortazoTabell", "UITAB PaletteSet Enlinje" }).ToArray());

            // The last PaletteSet form is the one opened by this test's TortazoTabell.
            var palette = Application.OpenForms.Cast<Form>().Last(f => f.Name == "PaletteSet");
            // Returns the bound objects of the named grid, which is found anywhere in the
            // palette's control tree.
            IEnumerable<object> Rows(string grid) => ((DataGridView)palette.Controls.Find(grid, true).Single()).Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem);
            Assert.Equal(new[] { "A", "B", "F" }, Rows("gridTortazoObjects").Cast<TortazoObject>().Select(o => o.TortazoBlockName));
            Assert.Equal(new[] { "D" }, Rows("gridLineObjects").Cast<LineObject>().Select(o => o.LineBlockName));
        }

        /// <summary>
        /// With a step of 5 and showStep set, start 10 gives "K10..14", the range from 10 to 14.
        /// Leader 3 pads 7 to "007", leader 2 pads 3 to "03", and leaders 0 and 12 leave the number
        /// unpadded.
        /// </summary>
        [Theory]
        [InlineData("E-", "", "3", "1", false, 7, "E-007")]
        [InlineData("", "/A", "0", "1", false, 12, "12/A")]
        [InlineData("K", "", "2", "5", true, 10, "K10..14")]
        [InlineData("K", "", "2", "5", false, 10, "K10")]
        [InlineData("", "", "2", "1", true, 3, "03")]
        [InlineData("", "", "12", "1", false, 3, "3")]
        public void Sequence_string_has_prefix_suffix_leading_zeros_and_from_to_with_a_step(string prefix, string suffix, string leader, string step, bool showStep, int start, string expected)
        {
            using (var form = new SequenceForm())
            {
                // Finds the control by name at any depth. Single throws unless exactly one control
                // has that name.
                T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
                Find<TextBox>("txtPrefix").Text = prefix;
                Find<TextBox>("txtSufix").Text = suffix;
                Find<TextBox>("txtLeader").Text = leader;
                Find<TextBox>("txtStep").Text = step;
                // The range separator is ".." in every case, as the expected "K10..14" shows.
                Find<TextBox>("txtStepSeparator").Text = "..";
                Find<CheckBox>("chkStepShow").Checked = showStep;

                Assert.Equal(expected, form.GetSequenceString(start));
            }
        }

        [Theory]
        [InlineData(';')]
        [InlineData('\t')]
        [InlineData(',')]
        [InlineData(' ')]
        public void TortazoEndre_import_splits_on_the_header_rows_separator(char separator)
        {
            var change = Drawing("Kontor", "Gang");
            // The header row and data row are joined with the separator under test, which shows
            // that the file's columns are split on whichever of ';', tab, ',' or space the header
            // uses.
            var file = new TortazoObjects.TextFile(new List<string> { "Nr" + separator + "Gammel" + separator + "Ny", "1" + separator + "Gang" + separator + "Korridor" });

            // The column indexes come from the header names, which here are 1 for Gammel and 2 for
            // Ny.
            change.Import(file.ImportRows, file.Columns.IndexOf("Gammel"), file.Columns.IndexOf("Ny"));

            // Kontor has no row in the file, so its new value stays empty. Current values are
            // expected in alphabetical order, not in insertion order.
            Assert.Equal(new[] { "Gang=Korridor", "Kontor=" }, change.Values.Select(v => v.CurrentValue + "=" + v.NewValue));
        }

        [Fact]
        public void TortazoEndre_import_matches_without_case_and_skips_empty_and_short_rows()
        {
            var change = Drawing("Kontor", "Gang", "Bad", "Lager");
            // "kontor" should match Kontor ignoring case. "Gang;" has an empty new value and "Bad"
            // has only one column. ";Lager" has an empty old value, so only "Lager;Lager 2" sets
            // Lager.
            var file = new TortazoObjects.TextFile(new List<string> { "Gammel;Ny", "kontor;Kontor 101", "Gang;", "Bad", ";Lager", "Lager;Lager 2" });

            // With -1 as the new-value column, the import must leave every new value empty.
            change.Import(file.ImportRows, 0, -1);
            Assert.All(change.Values, v => Assert.Equal(string.Empty, v.NewValue));
            change.Import(file.ImportRows, 0, 1);
            change.UpdateAttributes();

            Assert.Equal(new[] { "Bad=", "Gang=", "Kontor=Kontor 101", "Lager=Lager 2" }, change.Values.Select(v => v.CurrentValue + "=" + v.NewValue));
            // LIST shows the drawing itself: only Kontor and Lager blocks changed, and Gang kept
            // its room because its new value was empty.
            var rooms = Cad.Run("LIST");
            Assert.Contains("Rom = Kontor 101", rooms);
            Assert.Contains("Rom = Gang", rooms);
            Assert.Contains("Rom = Lager 2", rooms);
        }

        /// <summary>
        /// Defines STIKK with three tags and inserts one block per room at the origin. It then
        /// returns a changer for the Rom attribute.
        /// </summary>
        private static TortazoObjects.ChangeAttributeValue Drawing(params string[] rooms)
        {
            var tags = new[] { "NS_Kode", "Produkt_Navn", "Rom" };
            Cad.Run(Cad.BlockDef("STIKK", tags).Concat(rooms.SelectMany(r => Cad.Insert("STIKK", "0,0", tags, "Rom=" + r))).ToArray());
            return new TortazoObjects.ChangeAttributeValue { AttributeName = "Rom" };
        }
    }
}
