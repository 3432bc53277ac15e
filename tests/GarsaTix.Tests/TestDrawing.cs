/*
 * Sets up drawings for the GarsaTix tests. New points the model's SQLite catalogue at a new
 * temporary file, sends command output to a new StringWriter, opens a drawing and queues the
 * answers to its prompts. The other helpers add entities, define attributed blocks and read
 * objects back, each through a short transaction on the active document. Output and the catalogue
 * path are static, so every call to New replaces what the previous test used. The assembly
 * attribute turns off parallel test runs, so no two tests share these statics at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Hosting;
using ValvaVo;
using Xunit;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarsaTix.Tests
{
    /// <summary>A fresh drawing in the AutoCAD stand-in, its prompts answered by the given lines, and a fresh catalogue.</summary>
    internal static class TestDrawing
    {
        /// <summary>
        /// A static constructor runs once before TestDrawing is first used, so the model commands
        /// are registered only once for the whole test run.
        /// </summary>
        static TestDrawing()
        {
            CommandLine.RegisterModelCommands();
        }

        public static StringWriter Output { get; private set; }

        public static Document New(params string[] input)
        {
            // A GUID in "N" format is 32 hex digits with no dashes, so each drawing gets its own
            // database file and no catalogue rows carry over from one test to the next.
            ModelContext.DatabasePath = Path.Combine(Path.GetTempPath(), "garsatix-" + Guid.NewGuid().ToString("N") + ".sqlite");
            Output = new StringWriter();
            CommandLine.Output = Output;
            // The writer is set before the drawing is created, so anything printed while the
            // drawing opens also ends up in Output.
            var doc = CommandLine.NewDrawing();
            CommandLine.UseInput(input);
            return doc;
        }

        /// <summary>
        /// Queues more prompt answers for the active drawing after New has run, for prompts that
        /// come later in a test.
        /// </summary>
        public static void Input(params string[] lines) => CommandLine.UseInput(lines);

        /// <summary>
        /// Appends the entity to the current space, which is model space or the active layout, and
        /// returns its id.
        /// </summary>
        public static ObjectId Add(Entity entity)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);
                // Registers the new entity with the transaction so it is committed with the
                // drawing.
                tr.AddNewlyCreatedDBObject(entity, true);
                tr.Commit();
            }

            return entity.ObjectId;
        }

        public static void DefineBlock(string name, params string[] tags)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // The record is added to the block table first, and the attribute definitions are
                // then appended to it in the same transaction.
                var btr = new BlockTableRecord { Name = name };
                ((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(btr);
                for (var i = 0; i < tags.Length; i++)
                {
                    // Each tag's prompt is the tag itself and its default text is "-". Each
                    // definition sits 3 units below the one before it, so tags A, B and C are
                    // placed at y = 0, -3 and -6.
                    btr.AppendEntity(new AttributeDefinition { Tag = tags[i], Prompt = tags[i], TextString = "-", Position = new Point3d(0, -3 * i, 0) });
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Reads the numbers as x,y pairs with zero bulge and width. For example, (0,0, 10,0, 10,5)
        /// gives vertices 0, 1 and 2. The polyline is returned unattached, so pass it to Add to put
        /// it in the drawing.
        /// </summary>
        public static Polyline Polyline(params double[] xy)
        {
            var polyline = new Polyline();
            for (var i = 0; i < xy.Length; i += 2)
            {
                polyline.AddVertexAt(i / 2, new Point2d(xy[i], xy[i + 1]), 0, 0, 0);
            }

            return polyline;
        }

        public static T Get<T>(ObjectId id) where T : DBObject
        {
            // Uses the database of the id itself rather than the active document. A T that does
            // not match the object's type throws InvalidCastException.
            using (var tr = id.Database.TransactionManager.StartTransaction())
            {
                return (T)tr.GetObject(id, OpenMode.ForRead);
            }
        }

        /// <summary>The live entities of model space (or of the named block) of the active drawing.</summary>
        public static List<Entity> Entities(string blockName = BlockTableRecord.ModelSpace)
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // Opens every ObjectId in the record, in record order, and casts it to Entity.
                return ((BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
            }
        }

        /// <summary>
        /// Keys are the attribute tags, so if two attributes share a tag, ToDictionary throws
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, string> Attributes(BlockReference br) =>
            br.AttributeCollection.Cast<ObjectId>().Select(Get<AttributeReference>).ToDictionary(a => a.Tag, a => a.TextString);
    }
}
