/*
 * Unit tests of LineObject's digit codes, both read and written, and of the SplitWithQualifier
 * extension.
 */
using System.Linq;
using TortazoModel;
using Xunit;

namespace TortazoReport.Tests
{
    public class RuleTests
    {
        [Fact]
        public void LineObject_ReadsKontSikrTypTyp1Digits()
        {
            // Digits after WF2. and after the dash of Typ1 feed the Kont ids; digits after WF1.
            // and in Typ feed the Sikr ids. WF2.1234 reads as 1, 2, 3, 4 and WF1.412 as 4, 1, 2.
            var line = new LineObject { Kont = "WF2.1234", Typ1 = "-21", Sikr = "WF1.412", Typ = "-25" };

            Assert.Equal((1, 2, 3, 4), (line.KontTypeVernId, line.KontFunksjonId, line.KontKapslingId, line.KontKapslingsgradId));
            Assert.Equal("Kontaktor med vern Y/D - vender i boks IP55", line.KontType);
            Assert.Equal(("3 fas", "0,01 mA"), (line.KontFaser, line.KontAmp));
            Assert.Equal((4, 1, 2), (line.SikrTypeVernId, line.SikrKapslingId, line.SikrKapslingsgradId));
            Assert.Equal("Jordfeilbryter uten kapsling IP40", line.SikrType);
            Assert.Equal(("3 fas", "35"), (line.SikrFaser, line.SikrAmp));
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("-", "-")]
        [InlineData("WF2.", "-2")]
        [InlineData("WF2.x1", "-1x")]
        public void LineObject_ShortOrForeignKont_ReadsAsNone(string kont, string typ1)
        {
            // Null, a dash, too few digits or a non-digit all read as id 0 and the text Ingen.
            var line = new LineObject { Kont = kont, Typ1 = typ1 };

            Assert.Equal(0, line.KontTypeVernId);
            Assert.Equal(0, line.KontAmpId);
            Assert.Equal("Ingen", line.KontType);
        }

        [Fact]
        public void LineObject_WritesDigitsBack_OutOfRangeAsNine()
        {
            var line = new LineObject { Kont = "WF2.1234", Typ1 = "-21", Sikr = "WF1.412", Typ = "-25" };

            line.KontFunksjonId = 12;
            line.KontKapslingsgradId = 5;
            line.KontAmpId = 8;
            line.SikrKapslingId = -1;
            line.SikrFaserId = 7;
            line.SikrAmpId = 10;

            // Trace: KontFunksjonId 12 writes 9 and KontKapslingsgradId 5 writes 5, giving
            // WF2.1935; KontAmpId 8 turns -21 into -28; SikrKapslingId -1 writes 9, giving
            // WF1.492; SikrFaserId 7 and SikrAmpId 10 turn -25 into -70.
            Assert.Equal(("WF2.1935", "-28"), (line.Kont, line.Typ1));
            Assert.Equal(("WF1.492", "-70"), (line.Sikr, line.Typ));
        }

        [Fact]
        public void LineObject_KontTypeVernNone_GivesDashes()
        {
            var line = new LineObject { Kont = "WF2.1234", Typ1 = "-21" };

            line.KontTypeVernId = 0;
            line.KontFaserId = 2;

            // Setting the type-vern id to 0 clears both strings to dashes, and the later
            // KontFaserId does not bring the digits back.
            Assert.Equal(("-", "-"), (line.Kont, line.Typ1));
            Assert.Equal("Ingen", line.KontType);
        }

        [Fact]
        public void SplitWithQualifier_KeepsQuotedCommas()
        {
            var line = "'PFSP 3G1,5', 'a,b,c' ,'',12.5";

            // Quoted commas never split. With true, the quotes and the spaces around a quoted
            // value are dropped; with false, each piece is kept exactly as written, spaces
            // included.
            Assert.Equal(new[] { "PFSP 3G1,5", "a,b,c", "", "12.5" }, line.SplitWithQualifier(',', '\'', true).ToArray());
            Assert.Equal(new[] { "'PFSP 3G1,5'", " 'a,b,c' ", "''", "12.5" }, line.SplitWithQualifier(',', '\'', false).ToArray());
        }
    }
}
