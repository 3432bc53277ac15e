/*
 * Holds one line record as plain string fields and reads single digits out of the coded strings
 * Kont, Sikr, Typ and Typ1 as integer ids, each from one fixed character position. An id getter
 * returns 0 when its string is null, too short, or holds a non-digit at that position. Each id
 * setter rebuilds the whole coded string through an Update method and passes the other ids as read
 * back from the current string, so changing one id keeps the rest. LineObjectMatrix turns each id
 * into text, and KontType and SikrType join those texts. UpdateTyp1 reads the current Kont, so
 * Kont must be set before the Typ1 ids.
 */
using System;
using System.Text;

namespace TortazoModel
{
    public class LineObject
    {
        /// <summary>
        /// Name strings paired with the properties below, for example FORD with Ford and KONTTYPE
        /// with KontType.
        /// </summary>
        public const string FORD = "Ford";
        public const string KURS = "Kurs";
        public const string SIKR = "Sikr";
        public const string TYP = "Typ";
        public const string KONT = "Kont";
        public const string TYP1 = "Typ1";
        public const string KABEL = "Kabel";
        public const string KABNR = "Kabnr";
        public const string ADR1 = "Adr1";
        public const string LAST = "Last";
        public const string MRK1 = "Mrk1";
        public const string RKLIST = "Rklist";
        public const string RKLEMME = "Rklemme";
        public const string FORLEGN = "Forlegn";

        public const string KONTTYPE = "KontType";
        public const string KONTFASER = "KontFaser";
        public const string KONTAMP = "KontAmp";
        public const string SIKRTYPE = "SikrType";
        public const string SIKRFASER = "SikrFaser";
        public const string SIKRAMP = "SikrAmp";

        public string LineObjectId { get; set; }
        public IntPtr TortazoIdPtr { get; set; }
        public string LineBlockName { get; set; }
        public string Ford { get; set; }
        public string Kurs { get; set; }
        public string Sikr { get; set; }
        public string Typ { get; set; }
        public string Kont { get; set; }
        public string Typ1 { get; set; }
        public string Kabel { get; set; }
        public string Kabnr { get; set; }
        public string Adr1 { get; set; }
        public string Last { get; set; }
        public string Mrk1 { get; set; }
        public string Rklist { get; set; }
        public string Rklemme { get; set; }
        public string Forlegn { get; set; }

        /// <summary>
        /// Reads the digit at index 4 of Kont, the first digit after the four-character prefix that
        /// UpdateKont writes: "WF2.1234" gives 1, while "-" or null gives 0.
        /// </summary>
        public int KontTypeVernId
        {
            get
            {
                if (Kont == null)
                    return 0;
                if (Kont.Length <= 4)
                    return 0;
                if (!int.TryParse(Kont.Substring(4, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                // Setting 0 makes UpdateKont collapse Kont to "-", which drops the other three
                // Kont ids as well.
                UpdateKont(value, KontFunksjonId, KontKapslingId, KontKapslingsgradId);
            }
        }
        public string KontTypeVern => LineObjectMatrix.KontTypeVernValue(KontTypeVernId);
        /// <summary>
        /// Index 5 of Kont: "WF2.1234" gives 2. While the type id is 0, setting this id has no
        /// effect, because UpdateKont writes "-" again.
        /// </summary>
        public int KontFunksjonId
        {
            get
            {
                if (Kont == null)
                    return 0;
                if (Kont.Length <= 5)
                    return 0;
                if (!int.TryParse(Kont.Substring(5, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateKont(KontTypeVernId, value, KontKapslingId, KontKapslingsgradId);
            }
        }
        public string KontFunksjon => LineObjectMatrix.KontFunksjonValue(KontFunksjonId);
        /// <summary>
        /// Index 6 of Kont: "WF2.1234" gives 3.
        /// </summary>
        public int KontKapslingId
        {
            get
            {
                if (Kont == null)
                    return 0;
                if (Kont.Length <= 6)
                    return 0;
                if (!int.TryParse(Kont.Substring(6, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateKont(KontTypeVernId, KontFunksjonId, value, KontKapslingsgradId);
            }
        }
        public string KontKapsling => LineObjectMatrix.KontKapslingValue(KontKapslingId);
        /// <summary>
        /// Index 7 of Kont: "WF2.1234" gives 4.
        /// </summary>
        public int KontKapslingsgradId
        {
            get
            {
                if (Kont == null)
                    return 0;
                if (Kont.Length <= 7)
                    return 0;
                if (!int.TryParse(Kont.Substring(7, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateKont(KontTypeVernId, KontFunksjonId, KontKapslingId, value);
            }
        }
        public string KontKapslingsgradString => LineObjectMatrix.KontKapslingsgradValue(KontKapslingsgradId);
        /// <summary>
        /// Stops after the type text when the type id is 0, which gives "Ingen". Otherwise it
        /// appends the other three texts, each of which starts with a space: "WF2.1234" gives
        /// "Kontaktor med vern Y/D - vender i boks IP55".
        /// </summary>
        public string KontType
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(KontTypeVern);
                if (KontTypeVernId == 0)
                    return sb.ToString();
                sb.Append(KontFunksjon);
                sb.Append(KontKapsling);
                sb.Append(KontKapslingsgradString);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Index 1 of Typ1: "-12" gives 1, and "-" gives 0.
        /// </summary>
        public int KontFaserId
        {
            get
            {
                if (Typ1 == null)
                    return 0;
                if (Typ1.Length <= 1)
                    return 0;
                if (!int.TryParse(Typ1.Substring(1, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                // UpdateTyp1 writes "-" while KontTypeVernId is 0, so this setter only takes
                // effect once Kont holds a type.
                UpdateTyp1(value, KontAmpId);
            }
        }
        public string KontFaser => LineObjectMatrix.KontFaserValue(KontFaserId);
        /// <summary>
        /// Index 2 of Typ1: "-12" gives 2.
        /// </summary>
        public int KontAmpId
        {
            get
            {
                if (Typ1 == null)
                    return 0;
                if (Typ1.Length <= 2)
                    return 0;
                if (!int.TryParse(Typ1.Substring(2, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateTyp1(KontFaserId, value);
            }
        }
        public string KontAmp => LineObjectMatrix.KontAmpValue(KontAmpId);
        /// <summary>
        /// Index 4 of Sikr: "WF1.123" gives 1.
        /// </summary>
        public int SikrTypeVernId
        {
            get
            {
                if (Sikr == null)
                    return 0;
                if (Sikr.Length <= 4)
                    return 0;
                if (!int.TryParse(Sikr.Substring(4, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateSikr(value, SikrKapslingId, SikrKapslingsgradId);
            }
        }
        public string SikrTypeVern => LineObjectMatrix.SikrTypeVernValue(SikrTypeVernId);
        /// <summary>
        /// Index 5 of Sikr: "WF1.123" gives 2.
        /// </summary>
        public int SikrKapslingId
        {
            get
            {
                if (Sikr == null)
                    return 0;
                if (Sikr.Length <= 5)
                    return 0;
                if (!int.TryParse(Sikr.Substring(5, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateSikr(SikrTypeVernId, value, SikrKapslingsgradId);
            }
        }
        public string SikrKapsling => LineObjectMatrix.SikrKapslingValue(SikrKapslingId);
        /// <summary>
        /// Index 6 of Sikr: "WF1.123" gives 3.
        /// </summary>
        public int SikrKapslingsgradId
        {
            get
            {
                if (Sikr == null)
                    return 0;
                if (Sikr.Length <= 6)
                    return 0;
                if (!int.TryParse(Sikr.Substring(6, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateSikr(SikrTypeVernId, SikrKapslingId, value);
            }
        }
        public string SikrKapslingsgradString => LineObjectMatrix.SikrKapslingsgradValue(SikrKapslingsgradId);
        /// <summary>
        /// Unlike KontType, this always appends all three parts. "WF1.123" gives "Elementautomat i
        /// skap IP44", and an empty Sikr gives the fallback texts of the Sikr lookups.
        /// </summary>
        public string SikrType
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(SikrTypeVern);
                sb.Append(SikrKapsling);
                sb.Append(SikrKapslingsgradString);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Index 1 of Typ: "-25" gives 2.
        /// </summary>
        public int SikrFaserId
        {
            get
            {
                if (Typ == null)
                    return 0;
                if (Typ.Length <= 1)
                    return 0;
                if (!int.TryParse(Typ.Substring(1, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateTyp(value, SikrAmpId);
            }
        }
        public string SikrFaser => LineObjectMatrix.SikrFaserValue(SikrFaserId);
        /// <summary>
        /// Index 2 of Typ: "-25" gives 5.
        /// </summary>
        public int SikrAmpId
        {
            get
            {
                if (Typ == null)
                    return 0;
                if (Typ.Length <= 2)
                    return 0;
                if (!int.TryParse(Typ.Substring(2, 1), out var k))
                    return 0;
                return k;
            }
            set
            {
                UpdateTyp(SikrFaserId, value);
            }
        }
        public string SikrAmp => LineObjectMatrix.SikrAmpValue(SikrAmpId);

        public bool ReadOnly { get; set; }

        /// <summary>
        /// An id outside 0–9 is replaced with 9, so each id stays one digit and the getters can
        /// read it back at indexes 4–6. For example, (1, 12, 3) gives "WF1.193".
        /// </summary>
        void UpdateSikr(int sikrTypeVernId, int sikrKapslingId, int sikrKapslingsgradId)
        {
            if (sikrTypeVernId < 0 || sikrTypeVernId > 9)
                sikrTypeVernId = 9;
            if (sikrKapslingId < 0 || sikrKapslingId > 9)
                sikrKapslingId = 9;
            if (sikrKapslingsgradId < 0 || sikrKapslingsgradId > 9)
                sikrKapslingsgradId = 9;
            Sikr = $"WF1.{sikrTypeVernId}{sikrKapslingId}{sikrKapslingsgradId}";
        }

        /// <summary>
        /// An id outside 0–9 becomes 9. A type id of 0 replaces the whole string with "-" and
        /// discards the other ids. Otherwise (1, 2, 3, 4) gives "WF2.1234", which matches indexes
        /// 4–7 in the getters.
        /// </summary>
        void UpdateKont(int kontTypeVernId, int kontFunksjonId, int kontKapslingId, int kontKapslingsgradId)
        {
            if (kontTypeVernId < 0 || kontTypeVernId > 9)
                kontTypeVernId = 9;
            if (kontFunksjonId < 0 || kontFunksjonId > 9)
                kontFunksjonId = 9;
            if (kontKapslingId < 0 || kontKapslingId > 9)
                kontKapslingId = 9;
            if (kontKapslingsgradId < 0 || kontKapslingsgradId > 9)
                kontKapslingsgradId = 9;
            if (kontTypeVernId == 0)
            {
                Kont = "-";
                return;
            }
            Kont = $"WF2.{kontTypeVernId}{kontFunksjonId}{kontKapslingId}{kontKapslingsgradId}";
        }

        /// <summary>
        /// Unlike UpdateSikr and UpdateKont, an out-of-range id falls back to 0 here. For example,
        /// (2, 10) gives "-20".
        /// </summary>
        void UpdateTyp(int sikrFaserId, int sikrAmpId)
        {
            if (sikrFaserId < 0 || sikrFaserId > 9)
                sikrFaserId = 0;
            if (sikrAmpId < 0 || sikrAmpId > 9)
                sikrAmpId = 0;
            Typ = $"-{sikrFaserId}{sikrAmpId}";
        }

        /// <summary>
        /// The check reads the current Kont through KontTypeVernId rather than taking a parameter.
        /// If Kont is "-" or null, any call gives "-", and the faser and amp ids then read back as
        /// 0.
        /// </summary>
        void UpdateTyp1(int kontFaserId, int kontAmpId)
        {
            if (KontTypeVernId == 0)
            {
                Typ1 = "-";
                return;
            }
            if (kontFaserId < 0 || kontFaserId > 9)
                kontFaserId = 0;
            if (kontAmpId < 0 || kontAmpId > 9)
                kontAmpId = 0;
            Typ1 = $"-{kontFaserId}{kontAmpId}";
        }

    }
}
