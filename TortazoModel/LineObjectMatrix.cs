/*
 * Maps single-digit ids to display text for each coded part of LineObject, with one Value method
 * per part. Each Values method pairs its chosen ids with their texts as IdValue entries, built as
 * a new list on every call. The Kont lookups return an empty string for any id without a case. The
 * Sikr type, kapsling and kapslingsgrad lookups instead fall back to a "må spesifiseres" text, so
 * every id gives non-empty text there. Texts used after the first part of KontType or SikrType
 * start with a space, so those properties can join them without separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortazoModel
{
    public static class LineObjectMatrix
    {
        /// <summary>
        /// Calls func on each id in argument order: (f, 1, 2) gives [(1, f(1)), (2, f(2))].
        /// </summary>
        static List<IdValue> GetList(Func<int, string> func, params int[] values)
        {
            return values.Select(value => new IdValue(value, func(value))).ToList();
        }
        /// <summary>
        /// Ids 0 and 6–8 give an empty string, so KontType adds nothing for them.
        /// </summary>
        public static string KontKapslingsgradValue(int key)
        {
            switch (key)
            {
                case 1: return " IP20";
                case 2: return " IP40";
                case 3: return " IP44";
                case 4: return " IP55";
                case 5: return " IP67";
                case 9: return " annen kapslingsgrad, må spesifiseres.";
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Leaves out 0, which has no text, and includes 9, the value UpdateKont uses for
        /// out-of-range ids.
        /// </summary>
        public static List<IdValue> KontKapslingsgradValues()
        {
            return GetList(KontKapslingsgradValue, 1, 2, 3, 4, 5, 9);
        }
        /// <summary>
        /// Ids 4–8 give an empty string.
        /// </summary>
        public static string KontKapslingValue(int key)
        {
            switch (key)
            {
                case 0: return " valgfri kapsling";
                case 1: return " uten kapsling";
                case 2: return " i skap";
                case 3: return " i boks";
                case 9: return " annen kapsling, må spesifiseres,";
                default: return string.Empty;
            }
        }
        public static List<IdValue> KontKapslingValues()
        {
            return GetList(KontKapslingValue, 0, 1, 2, 3, 9);
        }
        /// <summary>
        /// Ids 5–8 give an empty string.
        /// </summary>
        public static string KontFunksjonValue(int key)
        {
            switch (key)
            {
                case 0: return " uspesifisert";
                case 1: return " effektbryter";
                case 2: return " Y/D - vender";
                case 3: return " dreieretningsvender";
                case 4: return " polomkobler";
                case 9: return " annen funksjon, må spesifiseres,";
                default: return string.Empty;
            }
        }
        public static List<IdValue> KontFunksjonValues()
        {
            return GetList(KontFunksjonValue, 0, 1, 2, 3, 4, 9);
        }
        /// <summary>
        /// Has no leading space because it is the first part of KontType. Id 0, "Ingen", is also
        /// the case where KontType stops.
        /// </summary>
        public static string KontTypeVernValue(int key)
        {
            switch (key)
            {
                case 0: return "Ingen";
                case 1: return "Kontaktor med vern";
                case 2: return "Kontaktor uten vern";
                case 3: return "Kontaktorkombinasjon";
                case 4: return "Hjelperele";
                case 5: return "Tidrele";
                case 6: return "Strømrele";
                case 7: return "Spenningsrele";
                case 8: return "Effektrele";
                case 9: return "Annen type, må spesifiseres,";
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Lists 0 as well; choosing it through the KontTypeVernId setter turns Kont into "-".
        /// </summary>
        public static List<IdValue> KontTypeVernValues()
        {
            return GetList(KontTypeVernValue, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        }
        /// <summary>
        /// Only 0–2 have text. UpdateTyp1 can still store digits 3–9, which then display as empty.
        /// </summary>
        public static string KontFaserValue(int key)
        {
            switch (key)
            {
                case 0: return "Uspes";
                case 1: return "1 fas";
                case 2: return "3 fas";
                default: return string.Empty;
            }
        }
        public static List<IdValue> KontFaserValues()
        {
            return GetList(KontFaserValue, 0, 1, 2);
        }
        /// <summary>
        /// Digit 9 can be stored by UpdateTyp1 but has no case here, so it displays as empty.
        /// </summary>
        public static string KontAmpValue(int key)
        {
            switch (key)
            {
                case 0: return "Uspes";
                case 1: return "0,01 mA";
                case 2: return "0,03 mA";
                case 3: return "0,3 mA";
                case 4: return "10";
                case 5: return "16";
                case 6: return "20";
                case 7: return "25";
                case 8: return "35";
                default: return string.Empty;
            }
        }
        public static List<IdValue> KontAmpValues()
        {
            return GetList(KontAmpValue, 0, 1, 2, 3, 4, 5, 6, 7, 8);
        }
        /// <summary>
        /// The default covers 0, 6–9 and any other value, so this never returns an empty string,
        /// unlike KontKapslingsgradValue.
        /// </summary>
        public static string SikrKapslingsgradValue(int key)
        {
            switch (key)
            {
                case 1: return " IP20";
                case 2: return " IP40";
                case 3: return " IP44";
                case 4: return " IP55";
                case 5: return " IP67";
                default: return " annen kapslingsgrad, må spesifiseres,";
            }
        }
        /// <summary>
        /// Lists 9 as the single entry for the fallback text.
        /// </summary>
        public static List<IdValue> SikrKapslingsgradValues()
        {
            return GetList(SikrKapslingsgradValue, 1, 2, 3, 4, 5, 9);
        }
        /// <summary>
        /// Ids 4–9 and any other value fall through to the "annen kapsling" text.
        /// </summary>
        public static string SikrKapslingValue(int key)
        {
            switch (key)
            {
                case 0: return " valgfri kapsling";
                case 1: return " uten kapsling";
                case 2: return " i skap";
                case 3: return " i boks";
                default: return " annen kapsling, må spesifiseres,";
            }
        }
        public static List<IdValue> SikrKapslingValues()
        {
            return GetList(SikrKapslingValue, 0, 1, 2, 3, 9);
        }
        /// <summary>
        /// There is no case 0, so a Sikr with no readable digit (SikrTypeVernId 0) shows "Annet
        /// vern, må spesifiseres,".
        /// </summary>
        public static string SikrTypeVernValue(int key)
        {
            switch (key)
            {
                case 1: return "Elementautomat";
                case 2: return "Sikringselement";
                case 3: return "Sikringsskillebryter";
                case 4: return "Jordfeilbryter";
                case 5: return "Overspenningsavleder";
                case 6: return "Gnistgap";
                case 7: return "Komfyrvern";
                case 8: return "Elementautomat med utløsning for jordfeil";
                default: return "Annet vern, må spesifiseres,";
            }
        }
        /// <summary>
        /// Starts at 1; 9 stands for the fallback text.
        /// </summary>
        public static List<IdValue> SikrTypeVernValues()
        {
            return GetList(SikrTypeVernValue, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        }
        /// <summary>
        /// Every digit 0–9 has its own text; only values outside that range give an empty string.
        /// </summary>
        public static string SikrFaserValue(int key)
        {
            switch (key)
            {
                case 0: return "Uspes";
                case 1: return "1 fas";
                case 2: return "3 fas";
                case 3: return "Enkel aut.";
                case 4: return "1 polt + PE";
                case 5: return "2 polt + PE";
                case 6: return "3 polt + PE";
                case 7: return "1 polt+PE+N";
                case 8: return "2 polt+PE+N";
                case 9: return "3 polt+PE+N";
                default: return string.Empty;
            }
        }
        public static List<IdValue> SikrFaserValues()
        {
            return GetList(SikrFaserValue, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        }
        /// <summary>
        /// Every digit 0–9 has text, which matches the one-digit range that UpdateTyp enforces.
        /// </summary>
        public static string SikrAmpValue(int key)
        {
            switch (key)
            {
                case 0: return "Uspes";
                case 1: return "10";
                case 2: return "16";
                case 3: return "20";
                case 4: return "25";
                case 5: return "35";
                case 6: return "63";
                case 7: return "80";
                case 8: return "100";
                case 9: return "125";
                default: return string.Empty;
            }
        }
        public static List<IdValue> SikrAmpValues()
        {
            return GetList(SikrAmpValue, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
        }

        /// <summary>
        /// Pairs an id with its text as one entry of a Values list.
        /// </summary>
        public class IdValue
        {
            public IdValue(int id, string value)
            {
                Id = id;
                Value = value;
            }
            public int Id { get; set; }
            public string Value { get; set; }
        }
    }
}
