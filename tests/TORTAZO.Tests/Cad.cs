/*
 * Runs the AutoCAD host with the TORTAZO plug-in loaded, using script lines typed as at its
 * command line. NewDrawing registers the commands and loads the plug-in once per process, hides
 * forms left open, and opens a new drawing. BlockDef and Insert build script lines, and Run feeds
 * them to CommandLine.RunScript and captures what it prints. Inserted and Grid read results from
 * that printed text, while Get, Attribute, Tables and Row read the active database. A test calls
 * NewDrawing first, then Run, then the readers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORTAZO.Tests
{
    /// <summary>Drives the AutoCAD stand-in with the TORTAZO plug-in loaded, as typed at its command line.</summary>
    internal static class Cad
    {
        /// <summary>
        /// Tags of a TORTAZO object block, in the order Insert answers their prompts.
        /// </summary>
        public static readonly string[] TortazoTags = { "NS_Kode", "Produkt_Navn", "Id-Nummer", "Rom", "El_Nummer", "Pris" };
        /// <summary>
        /// Tags of an Enlinje line block, in prompt order.
        /// </summary>
        public static readonly string[] LineTags = { "Ford", "Kurs", "Sikr", "Kont", "Typ", "Typ1", "Kabel" };
        /// <summary>
        /// Set after the first NewDrawing, so registering the commands and loading the assembly
        /// happen only once.
        /// </summary>
        private static bool _loaded;

        public static void NewDrawing()
        {
            if (!_loaded)
            {
                CommandLine.RegisterDrawingCommands();
                CommandLine.RegisterFormCommands();
                CommandLine.Load(typeof(TortazoObjects).Assembly);
                _loaded = true;
            }

            // Forms from an earlier test are hidden, not closed. Lookups that want the current
            // palette therefore filter on Visible or take the last one.
            foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
            {
                form.Hide();
            }

            CommandLine.NewDrawing();
        }

        public static string Run(params string[] lines)
        {
            // A new writer for each Run, so the returned text holds only this script's output.
            var output = new StringWriter();
            CommandLine.Output = output;
            CommandLine.RunScript(lines);
            return output.ToString();
        }

        public static IEnumerable<string> BlockDef(string name, params string[] tags)
        {
            // Yields two script lines. For example, BlockDef("NOTAT", "Tekst") gives "BLOCKDEF
            // NOTAT" and "Tekst"; more than one tag is joined with single spaces.
            return new[] { "BLOCKDEF " + name, string.Join(" ", tags) };
        }

        public static IEnumerable<string> Insert(string name, string point, string[] tags, params string[] tagValues)
        {
            // Each "Tag=Value" is split on '=' into a map whose tag lookup ignores case. A tag
            // given twice makes ToDictionary throw.
            var values = tagValues.Select(v => v.Split('=')).ToDictionary(p => p[0], p => p[1], StringComparer.OrdinalIgnoreCase);
            // Yields "INSERT name", the point, then one answer per tag in tags order, with an
            // empty line where no value was given. For example, Insert("NOTAT", "0,0", {"Tekst"},
            // "Tekst=Hei") gives "INSERT NOTAT", "0,0", "Hei".
            return new[] { "INSERT " + name, point }.Concat(tags.Select(t => values.TryGetValue(t, out var v) ? v : string.Empty));
        }

        /// <summary>The handles of the block references inserted, in order.</summary>
        public static string[] Inserted(string output)
        {
            // Takes the word characters between "Blokkreferanse " and " (" in each match, in the
            // order they were printed.
            return Regex.Matches(output, @"Blokkreferanse (\w+) \(").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        public static T Get<T>(string handle, Func<BlockReference, Transaction, T> read)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                // The handle text is parsed as hexadecimal. Passing false means a handle not found
                // in the database is not created.
                var id = db.GetObjectId(false, new Handle(long.Parse(handle, NumberStyles.HexNumber)), 0);
                var result = read((BlockReference)trans.GetObject(id, OpenMode.ForRead), trans);
                trans.Commit();
                return result;
            }
        }

        public static string Attribute(string handle, string tag)
        {
            // Single throws unless exactly one attribute has this tag, and the tag is compared
            // with case.
            return Get(handle, (blockRef, trans) => blockRef.AttributeCollection.Cast<ObjectId>()
                .Select(id => (AttributeReference)trans.GetObject(id, OpenMode.ForRead))
                .Single(a => a.Tag == tag).TextString);
        }

        public static List<Table> Tables()
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var modelSpace = (BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                // Keeps only the Table entities of model space, in record order.
                var tables = modelSpace.Cast<ObjectId>().Select(id => trans.GetObject(id, OpenMode.ForRead)).OfType<Table>().ToList();
                trans.Commit();
                return tables;
            }
        }

        public static string[] Row(Table table, int row)
        {
            // One cell text for each column of the given row index.
            return Enumerable.Range(0, table.Columns.Count).Select(c => table.Cells[row, c].TextString).ToArray();
        }

        /// <summary>The rows a grid of the last palette or dialog shows, as printed by UIGRID (header first).</summary>
        public static string[] Grid(string output)
        {
            // Starts at the last UIGRID command in the output. Skip(2) drops the command line and
            // the line after it, and rows are read until a line starting with "(". If there is no
            // UIGRID, LastIndexOf returns -1 and Substring throws.
            var last = output.LastIndexOf("Kommando: UIGRID", StringComparison.Ordinal);
            return output.Substring(last).Split('\n').Skip(2).TakeWhile(l => !l.StartsWith("(", StringComparison.Ordinal)).Select(l => l.TrimEnd('\r')).ToArray();
        }
    }
}
