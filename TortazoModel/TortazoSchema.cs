/*
 * Holds one schema row of five string properties, each paired with a name constant, for example
 * KOMP "Betegnelse" for Komp and KEY_ID "Nøkkel" for KeyId.
 */
using System;

namespace TortazoModel
{
    public class TortazoSchema
    {
        public const string PRODUKTNAVN = "Produktnavn";
        public string ProduktNavn { get; set; }
        public const string KOMP = "Betegnelse";
        public string Komp { get; set; }
        public const string TYPE = "Typebetegnelse";
        public string Type { get; set; }
        public const string REF = "Referanse";
        public string Ref { get; set; }
        public const string KEY_ID = "Nøkkel";
        public string KeyId { get; set; }
    }
}
