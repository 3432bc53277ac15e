/*
 * Holds one object record: string fields paired with name constants, a position, rotation, scale
 * and totals. The constructor creates Position so that PosZ can be read and written at once; Scale
 * starts out null. PosZ rounds Z for display but stores values unrounded. KapittelTrimmed and Key
 * derive text from Kapittel and other fields.
 */
using System;

namespace TortazoModel
{
    public class TortazoObject
    {
        public const string KAPITTEL = "Kapittel";
        public const string NSKODE = "NS_Kode";
        public const string TILLEGGSKODE = "Tilleggskode";
        public const string IDNUMMER = "Id-Nummer";
        public const string KURSID = "Kurs-Id";
        public const string ALTROM = "Alt_Rom";
        public const string DIV = "Div";
        public const string PRODUKTNAVN = "Produkt_Navn";
        public const string ROM = "Rom";
        public const string ELNUMMER = "El_Nummer";
        public const string PRIS = "Pris";
        public const string MONTPRIS = "Mont_Pris";
        public const string LENGDE = "Lengde";

        public TortazoObject()
        {
            Position = new Point3D();
        }

        public string TortazoObjectId { get; set; }
        public IntPtr TortazoIdPtr { get; set; }
        public string TortazoBlockName { get; set; }
        public bool ReadOnly { get; set; }
        public string Kapittel { get; set; }
        public string NsKode { get; set; }
        public string Tilleggskode { get; set; }
        public string IdNummer { get; set; }
        public string KursId { get; set; }
        public string AltRom { get; set; }
        public string Div { get; set; }
        public string ProduktNavn { get; set; }
        public string Rom { get; set; }
        public string ElNummer { get; set; }
        public string Pris { get; set; }
        public string MontPris { get; set; }
        public string Lengde { get; set; }
        /// <summary>
        /// Rounds to a whole number with ties going to the even neighbour: 2.5 gives 2 and 3.5
        /// gives 4. The setter stores the exact value in Position.Z.
        /// </summary>
        public double PosZ { get => Math.Round(Position.Z, 0, MidpointRounding.ToEven); set => Position.Z = value; }
        public string HyperlinkDescription { get; set; }
        public string HyperlinkAddress { get; set; }
        public double LengdeTotal { get; set; }
        public int Antall { get; set; }
        public Point3D Position { get; set; }
        public double Rotation { get; set; }
        public Point3D Scale { get; set; }
        /// <summary>
        /// Returns the text before the first '-': "12-3" gives "12". When that part is empty, as in
        /// "-3", it returns the whole Kapittel.
        /// </summary>
        public string KapittelTrimmed
        {
            get
            {
                var k = Kapittel.Split('-');
                if(k.Length > 0 && k[0].Length > 0)
                    return k[0];
                return Kapittel;
            }
        }

        /// <summary>
        /// Joins Kapittel and ProduktNavn, plus each field that is switched on, with '|' in a fixed
        /// order. For example, Kapittel "12", ProduktNavn "Lampe" with only groupRomNr and Rom
        /// "101" gives "12|Lampe|101". A null field adds nothing between its separators.
        /// </summary>
        public string Key(bool groupNsKode, bool groupRomNr, bool groupDiv, bool showPrice)
        {
            var k = Kapittel + "|" + ProduktNavn;
            if (groupNsKode)
                k += "|" + NsKode;
            if (groupRomNr)
                k += "|" + Rom;
            if (groupDiv)
                k += "|" + Div;
            if (showPrice)
                k += "|" + Pris + "|" + MontPris;
            return k;
        }

    }
}
