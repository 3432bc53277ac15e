/*
 * Writes the model's Tortazo objects to a delimited text file in Windows-1252 encoding, one line
 * per object, with an optional header line. CustomOptions chooses which groups of fields appear:
 * the descriptive Tortazo fields, the URL pair, the block name, and position, rotation and scale.
 * The header and each data line are built in the same order from the same flags, and the
 * caller-chosen separator joins the fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TortazoModel;

namespace TortazoExport
{
    public static class TextFileReport
    {
        public static void ExportToTextFile(TortazoModel.TortazoModel tortazoModel, string filename, ProgressBar progressBar,
            CustomOptions customOptions, bool header, string separator)
        {
            // The false argument overwrites any existing file rather than appending to it.
            using (TextWriter tw = new StreamWriter(filename, false, Encoding.GetEncoding(1252)))
            {
                if (header)
                {
                    TextFileHeader(tw, customOptions, separator);
                }

                // The bar's range is not set here; the caller must size it to the number of
                // Tortazo objects.
                foreach (TortazoObject tortazoObject in tortazoModel.TortazoObjects)
                {
                    progressBar.Increment(1);
                    TextFileLine(tortazoObject, tw, customOptions, separator);
                }

                tw.Close();
            }
        }

        private static void TextFileLine(TortazoObject tortazoObject, TextWriter tw, CustomOptions customOptions,
            string separator)
        {
            List<String> record = new List<string>();
            if (customOptions.Tortazo)
            {
                // Text fields are wrapped in single quotes; the numeric geometry fields further
                // down are written without quotes.
                record.Add("'" + tortazoObject.Kapittel + "'");
                record.Add("'" + tortazoObject.NsKode + "'");
                record.Add("'" + tortazoObject.Tilleggskode + "'");
                record.Add("'" + tortazoObject.IdNummer + "'");
                record.Add("'" + tortazoObject.KursId + "'");
                record.Add("'" + tortazoObject.AltRom + "'");
                record.Add("'" + tortazoObject.Div + "'");
                record.Add("'" + tortazoObject.ProduktNavn + "'");
                record.Add("'" + tortazoObject.Rom + "'");
                record.Add("'" + tortazoObject.ElNummer + "'");
                record.Add("'" + tortazoObject.Pris + "'");
                record.Add("'" + tortazoObject.MontPris + "'");
                record.Add("'" + tortazoObject.Lengde + "'");
            }

            if (customOptions.Url)
            {
                record.Add("'" + tortazoObject.HyperlinkAddress + "'");
                record.Add("'" + tortazoObject.HyperlinkDescription + "'");
            }

            if (customOptions.Symbol)
            {
                record.Add("'" + tortazoObject.TortazoBlockName + "'");
            }

            if (customOptions.Pos || customOptions.Rotation || customOptions.Scale)
            {
                // When Position is null its three fields are omitted, so that line holds three
                // fields fewer than the header; Scale below behaves the same way.
                if (customOptions.Pos && tortazoObject.Position is not null)
                {
                    record.Add(tortazoObject.Position.X.ToString(CultureInfo.InvariantCulture));
                    record.Add(tortazoObject.Position.Y.ToString(CultureInfo.InvariantCulture));
                    record.Add(tortazoObject.Position.Z.ToString(CultureInfo.InvariantCulture));
                }

                if (customOptions.Rotation)
                {
                    // Rounded to two decimals with a dot separator, so 1.5708 is written as 1.57.
                    record.Add(Math.Round(tortazoObject.Rotation, 2).ToString(CultureInfo.InvariantCulture));
                }

                if (customOptions.Scale && tortazoObject.Scale is not null)
                {
                    var s = tortazoObject.Scale;
                    record.Add(s.X.ToString(CultureInfo.InvariantCulture));
                    record.Add(s.Y.ToString(CultureInfo.InvariantCulture));
                    record.Add(s.Z.ToString(CultureInfo.InvariantCulture));
                }
            }

            // Joins the collected fields; if every option is off, an empty line is written.
            tw.WriteLine(string.Join(separator, record.ToArray()));
        }

        /// <summary>
        /// Column order here matches TextFileLine field for field, so any field added there needs
        /// its header added here in the same place.
        /// </summary>
        private static void TextFileHeader(TextWriter tw, CustomOptions customOptions, string separator)
        {
            List<String> record = new List<string>();
            if (customOptions.Tortazo)
            {
                record.Add("Kapittel");
                record.Add("NS_Kode");
                record.Add("Tilleggskode");
                record.Add("Id-Nummer");
                record.Add("Kurs-Id");
                record.Add("Alt_Rom");
                record.Add("Div");
                record.Add("Produkt_Navn");
                record.Add("Rom");
                record.Add("El_Nummer");
                record.Add("Pris");
                record.Add("Mont_Pris");
                record.Add("Lengde");
            }

            if (customOptions.Url)
            {
                record.Add("URL");
                record.Add("URLDesc");
            }

            if (customOptions.Symbol)
            {
                record.Add("Symbol");
            }

            if (customOptions.Pos)
            {
                record.Add("Block Position X");
                record.Add("Block Position Y");
                record.Add("Block Position Z");
            }

            if (customOptions.Rotation)
            {
                record.Add("Block Rotation");
            }

            if (customOptions.Scale)
            {
                record.Add("Block Scale X");
                record.Add("Block Scale Y");
                record.Add("Block Scale Z");
            }

            tw.WriteLine(string.Join(separator, record.ToArray()));
        }
    }
}
