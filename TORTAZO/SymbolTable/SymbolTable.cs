/*
 * Builds or refreshes a table in model space listing each block name used by the model's objects,
 * with a product name and a count. Objects are grouped by block name in sorted order. An existing
 * table is found by the title in its top-left cell, and the user is asked for an insertion point
 * only if none exists. The table is then resized and every cell rewritten inside one transaction
 * under a document lock.
 */
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace TORTAZO.SymbolTable
{
    /// <summary>
    /// TortazoSymbolliste: en tabell i tegningen med en rad per symbol i bruk (blokknavn, produktnavn, antall).
    /// </summary>
    public static class SymbolTable
    {
        /// <summary>
        /// Also the key for finding an existing table, so changing it leaves earlier tables
        /// unrecognised and places a new one.
        /// </summary>
        private const string TITLE = "Symbolliste";

        public static void UpdateSymbolTable(TortazoModel.TortazoModel tortazoModel)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Per block name, the product name is the first non-empty one in the group, else an
            // empty string. Three objects with "", "X" and "Y" give "X" and a count of 3.
            var symbols = tortazoModel.TortazoObjects
                .GroupBy(o => o.TortazoBlockName)
                .OrderBy(g => g.Key)
                .Select(g => new
                {
                    BlockName = g.Key,
                    ProduktNavn = g.Select(o => o.ProduktNavn).FirstOrDefault(p => !string.IsNullOrEmpty(p)) ?? string.Empty,
                    Antall = g.Count()
                })
                .ToList();

            using (doc.LockDocument())
            using (var trans = doc.TransactionManager.StartTransaction())
            {
                var modelSpace = (BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(doc.Database), OpenMode.ForRead);
                Table table = null;
                foreach (ObjectId id in modelSpace)
                {
                    if (trans.GetObject(id, OpenMode.ForRead) is not Table candidate) { continue; }
                    // Empty tables are skipped before cell [0, 0] is read. The first matching
                    // table in model space wins.
                    if (candidate.Rows.Count == 0 || candidate.Columns.Count == 0 || candidate.Cells[0, 0].TextString != TITLE) { continue; }
                    table = candidate;
                    break;
                }

                if (table == null)
                {
                    var point = doc.Editor.GetPoint("\nVelg innsettingspunkt for symbollisten: ");
                    // Returning here disposes the transaction without committing, so nothing is
                    // added and no message is written.
                    if (point.Status != PromptStatus.OK) { return; }
                    table = new Table { Position = point.Value };
                    // Model space was opened for read and must be upgraded before an entity is
                    // appended. The same holds for a found table before its cells change.
                    modelSpace.UpgradeOpen();
                    modelSpace.AppendEntity(table);
                    trans.AddNewlyCreatedDBObject(table, true);
                }
                else
                {
                    table.UpgradeOpen();
                }

                // Row 0 holds the title and row 1 the headings, and symbols start at row 2. Two
                // symbols therefore give 4 rows of 3 columns.
                table.SetSize(symbols.Count + 2, 3);
                table.Cells[0, 0].TextString = TITLE;
                table.Cells[1, 0].TextString = "Symbol";
                table.Cells[1, 1].TextString = "Produktnavn";
                table.Cells[1, 2].TextString = "Antall";
                for (var i = 0; i < symbols.Count; i++)
                {
                    table.Cells[i + 2, 0].TextString = symbols[i].BlockName;
                    table.Cells[i + 2, 1].TextString = symbols[i].ProduktNavn;
                    // Invariant culture keeps the count free of locale-specific formatting.
                    table.Cells[i + 2, 2].TextString = symbols[i].Antall.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                trans.Commit();
            }

            doc.Editor.WriteMessage($"\nSymbollisten viser {symbols.Count} symboler.");
        }
    }
}
