// Stands in for the AutoCAD commands that make input drawings: block definitions with attribute tags, inserts with
// values, layer, selection, erase, attribute edit, listing, pointing at an object, and tool palette navigation.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Hosting
{
    public static partial class CommandLine
    {
        private static string _currentLayer = "0";

        public static void RegisterDrawingCommands()
        {
            Register("BLOCKDEF", BlockDefinition);
            Register("INSERT", Insert);
            // Only remembers a name for later inserts: no layer is created or checked, and none of
            // the -LAYER options are offered.
            Register("LAYER", () => _currentLayer = Prompt("\nGjeldende lag: ") ?? _currentLayer);
            Register("SELECT", Select);
            Register("ERASE", Erase);
            Register("ATTEDIT", AttributeEdit);
            Register("LIST", List);
            Register("HOVER", Hover);
            Register("TPNAVIGATE", ToolPaletteNavigate);
        }

        private static Document Active => ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

        private static string Prompt(string message)
        {
            Output.Write(message);
            var line = ReadLine();
            if (line != null)
            {
                Output.WriteLine(line);
            }

            return line?.Trim();
        }

        private static ObjectId[] PromptObjects(string message)
        {
            var line = Prompt(message) ?? string.Empty;
            return line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(h => Active.Editor.FindEntity(h))
                .Where(e => e != null)
                .Select(e => e.ObjectId)
                .ToArray();
        }

        private static void BlockDefinition()
        {
            var name = Prompt("\nBlokknavn: ");
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            var tags = (Prompt("\nAttributter (tagger skilt med mellomrom): ") ?? string.Empty)
                .Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var db = Active.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                if (blockTable.Has(name))
                {
                    Output.WriteLine("\nBlokken " + name + " finnes allerede.");
                    return;
                }

                var definition = new BlockTableRecord { Name = name };
                blockTable.Add(definition);
                for (var i = 0; i < tags.Length; i++)
                {
                    definition.AppendEntity(new AttributeDefinition { Tag = tags[i], Prompt = tags[i], Position = new Point3d(0d, -3d * i, 0d) });
                }

                trans.Commit();
            }

            Output.WriteLine("\nBlokken " + name + " er definert med " + tags.Length + " attributter.");
        }

        /// <summary>
        /// Asks only for the insertion point, with no scale or rotation, and always adds to model
        /// space rather than the current space. Attribute positions are the definition's positions
        /// moved by the insertion point, so they follow the insert's position only.
        /// </summary>
        private static void Insert()
        {
            var name = Prompt("\nBlokknavn: ");
            var db = Active.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                if (string.IsNullOrEmpty(name) || !blockTable.Has(name))
                {
                    Output.WriteLine("\nFant ikke blokken \"" + name + "\".");
                    return;
                }

                var pointText = Prompt("\nInnsettingspunkt: ");
                if (pointText == null || !EditorInput.Editor.TryParsePoint(pointText, out var position))
                {
                    Output.WriteLine("\nUgyldig punkt.");
                    return;
                }

                var definition = (BlockTableRecord)trans.GetObject(blockTable[name], OpenMode.ForRead);
                var modelSpace = (BlockTableRecord)trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                var blockReference = new BlockReference(position, definition.ObjectId) { Layer = _currentLayer };
                modelSpace.AppendEntity(blockReference);
                trans.AddNewlyCreatedDBObject(blockReference, true);
                foreach (ObjectId id in definition)
                {
                    if (!(trans.GetObject(id, OpenMode.ForRead) is AttributeDefinition attributeDefinition))
                    {
                        continue;
                    }

                    var value = Prompt("\n" + attributeDefinition.Prompt + " <" + attributeDefinition.TextString + ">: ");
                    var attribute = new AttributeReference
                    {
                        Tag = attributeDefinition.Tag,
                        TextString = string.IsNullOrEmpty(value) ? attributeDefinition.TextString : value,
                        Position = attributeDefinition.Position + new Vector3d(position.X, position.Y, position.Z),
                        Layer = _currentLayer
                    };
                    blockReference.AttributeCollection.AppendAttribute(attribute);
                    trans.AddNewlyCreatedDBObject(attribute, true);
                }

                trans.Commit();
                Output.WriteLine("\nBlokkreferanse " + blockReference.Handle + " (" + name + ") er satt inn.");
            }
        }

        /// <summary>
        /// Makes the objects the implied (pickfirst) selection that SelectImplied reads; AutoCAD's
        /// SELECT fills the Previous selection set instead.
        /// </summary>
        private static void Select()
        {
            var ids = PromptObjects("\nVelg objekter (referanser): ");
            Active.Editor.SetImpliedSelection(ids);
            Output.WriteLine("\n" + ids.Length + " funnet");
        }

        private static void Erase()
        {
            var ids = PromptObjects("\nVelg objekter (referanser): ");
            using (var trans = Active.Database.TransactionManager.StartTransaction())
            {
                foreach (var id in ids)
                {
                    trans.GetObject(id, OpenMode.ForWrite).Erase();
                }

                trans.Commit();
            }

            Output.WriteLine("\n" + ids.Length + " slettet");
        }

        /// <summary>
        /// Takes the tag and the value as typed lines rather than through AutoCAD's attribute
        /// dialog, and sets every attribute that has that tag.
        /// </summary>
        private static void AttributeEdit()
        {
            var target = PromptObjects("\nVelg blokkreferanse: ").FirstOrDefault();
            var tag = Prompt("\nAttributt: ");
            var value = Prompt("\nNy verdi: ") ?? string.Empty;
            using (var trans = Active.Database.TransactionManager.StartTransaction())
            {
                if (target.IsNull || !(trans.GetObject(target, OpenMode.ForRead) is BlockReference blockReference))
                {
                    Output.WriteLine("\nIngen blokkreferanse valgt.");
                    return;
                }

                foreach (ObjectId id in blockReference.AttributeCollection)
                {
                    var attribute = (AttributeReference)trans.GetObject(id, OpenMode.ForRead);
                    if (string.Compare(attribute.Tag, tag, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    attribute.UpgradeOpen();
                    attribute.TextString = value;
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// Lists all of model space without asking for objects, where AutoCAD's LIST lists the
        /// selected ones.
        /// </summary>
        private static void List()
        {
            var db = Active.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var modelSpace = (BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                foreach (ObjectId id in modelSpace)
                {
                    var entity = (Entity)trans.GetObject(id, OpenMode.ForRead);
                    Output.Write("\n" + entity.Handle + "  " + entity.GetType().Name + "  lag " + entity.Layer);
                    switch (entity)
                    {
                        case BlockReference blockReference:
                            Output.Write("  " + blockReference.Name + "  " + blockReference.Position);
                            foreach (ObjectId attributeId in blockReference.AttributeCollection)
                            {
                                var attribute = (AttributeReference)trans.GetObject(attributeId, OpenMode.ForRead);
                                Output.Write("\n      " + attribute.Tag + " = " + attribute.TextString);
                            }

                            break;
                        case Table table:
                            Output.Write("  " + table.Position);
                            for (var r = 0; r < table.Rows.Count; r++)
                            {
                                Output.Write("\n      " + string.Join(" | ", Enumerable.Range(0, table.Columns.Count).Select(c => table.Cells[r, c].TextString)));
                            }

                            break;
                        default:
                            WriteEntity(entity);
                            break;
                    }
                }

                trans.Commit();
            }

            Output.WriteLine();
        }

        static partial void WriteEntity(Entity entity);

        private static void Hover()
        {
            var ids = PromptObjects("\nPek på objekt: ");
            var position = ids.Select(id => id.Target).OfType<BlockReference>().Select(b => b.Position).FirstOrDefault();
            Active.Editor.OnPointMonitor(position, ids);
        }

        /// <summary>
        /// Only writes a message: no palette or group is shown, and a third input line is read and
        /// dropped.
        /// </summary>
        private static void ToolPaletteNavigate()
        {
            var option = Prompt("\nNaviger til [Gruppe/Palett] <Gruppe>: ") ?? string.Empty;
            var name = Prompt("\nNavn: ") ?? string.Empty;
            Prompt(string.Empty);
            var kind = option.StartsWith("P", true, CultureInfo.InvariantCulture) ? "paletten" : "gruppen";
            Output.WriteLine("\nVerktøypaletter: " + kind + " \"" + name + "\" vises.");
        }
    }
}
