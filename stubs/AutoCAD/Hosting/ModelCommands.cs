// Stands in for the AutoCAD commands that draw and edit curves and faces (LINE, PLINE, SPLINE, 3DFACE, MOVE, GRIP_STRETCH as a grip drag) and for
// -INSERT as plug-ins call it through Editor.Command, where "\" pauses for the user's input; their listing in LIST.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Hosting
{
    public static partial class CommandLine
    {
        /// <summary>Set when a command ends by Escape; Editor.Command then throws as AutoCAD does.</summary>
        internal static bool CommandCancelled { get; set; }

        public static void RegisterModelCommands()
        {
            Register("-INSERT", DashInsert);
            Register("LINE", DrawLine);
            Register("PLINE", DrawPolyline);
            Register("SPLINE", DrawSpline);
            Register("3DFACE", DrawFace);
            Register("MOVE", Move);
            Register("GRIP_STRETCH", GripStretch);
        }

        /// <summary>Takes the answers to the coming prompts from these lines; when they run out, a prompt gets Escape.</summary>
        public static void UseInput(IEnumerable<string> lines)
        {
            var pending = new BlockingCollection<string>();
            foreach (var line in lines)
            {
                pending.Add(line);
            }

            pending.CompleteAdding();
            _pending = pending;
        }

        /// <summary>A line typed by the user, passing over the answers a plug-in gave with its command.</summary>
        private static string ReadUserLine()
        {
            try
            {
                return _pending.Take();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static string PromptPause(string message)
        {
            Output.Write(message);
            var line = ReadLine();
            if (line == "\\")
            {
                line = ReadUserLine();
            }

            if (line == null)
            {
                CommandCancelled = true;
                Output.WriteLine("*Avbryt*");
                lock (Pushed)
                {
                    Pushed.Clear();
                }

                return null;
            }

            Output.WriteLine(line);
            return line.Trim();
        }

        private static double Number(string text, double defaultValue)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        private static void Append(Entity entity)
        {
            var db = Active.Database;
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                entity.Layer = _currentLayer;
                space.AppendEntity(entity);
                trans.AddNewlyCreatedDBObject(entity, true);
                trans.Commit();
            }

            Output.WriteLine("\n" + entity.GetType().Name + " " + entity.Handle + " er tegnet.");
        }

        private static List<Point3d> Points(string message, int maximum)
        {
            var points = new List<Point3d>();
            while (points.Count < maximum)
            {
                var text = Prompt(message);
                if (string.IsNullOrEmpty(text) || !EditorInput.Editor.TryParsePoint(text, out var point))
                {
                    break;
                }

                points.Add(point);
            }

            return points;
        }

        private static void DashInsert()
        {
            var db = Active.Database;
            var name = PromptPause("\nAngi blokknavn: ");
            if (name == null)
            {
                return;
            }

            var pointText = PromptPause("\nAngi innsettingspunkt: ");
            if (pointText == null)
            {
                return;
            }

            // A point that cannot be read ends the command as cancelled here, where AutoCAD
            // reports the bad input and asks for the point again.
            if (!EditorInput.Editor.TryParsePoint(pointText, out var position))
            {
                CommandCancelled = true;
                Output.WriteLine("\nUgyldig punkt.");
                return;
            }

            var xScale = PromptPause("\nAngi X-skalafaktor <1>: ");
            var yScale = xScale == null ? null : PromptPause("\nAngi Y-skalafaktor <bruk X-skalafaktor>: ");
            var rotation = yScale == null ? null : PromptPause("\nAngi rotasjonsvinkel <0>: ");
            if (rotation == null)
            {
                return;
            }

            using (var trans = db.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                // The block name is only checked after every prompt has been answered, while
                // AutoCAD checks it right after the name is entered and, for an unknown name,
                // looks for a drawing file of that name.
                if (!blockTable.Has(name))
                {
                    CommandCancelled = true;
                    Output.WriteLine("\nFant ikke blokken \"" + name + "\".");
                    return;
                }

                var definition = (BlockTableRecord)trans.GetObject(blockTable[name], OpenMode.ForRead);
                var x = Number(xScale, 1d);
                var blockReference = new BlockReference(position, definition.ObjectId)
                {
                    ScaleFactors = new Scale3d(x, Number(yScale, x), x),
                    Rotation = Number(rotation, 0d) * Math.PI / 180
                };
                blockReference.SetDatabaseDefaults();
                var space = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                space.AppendEntity(blockReference);
                trans.AddNewlyCreatedDBObject(blockReference, true);

                var askValues = Convert.ToInt16(ApplicationServices.Core.Application.GetSystemVariable("ATTREQ")) != 0;
                foreach (ObjectId id in definition)
                {
                    if (!(trans.GetObject(id, OpenMode.ForRead) is AttributeDefinition attributeDefinition) || attributeDefinition.Constant)
                    {
                        continue;
                    }

                    var attribute = new AttributeReference();
                    attribute.SetAttributeFromBlock(attributeDefinition, blockReference.BlockTransform);
                    if (askValues)
                    {
                        var value = PromptPause("\n" + attributeDefinition.Prompt + " <" + attributeDefinition.TextString + ">: ");
                        if (!string.IsNullOrEmpty(value))
                        {
                            attribute.TextString = value;
                        }
                    }

                    blockReference.AttributeCollection.AppendAttribute(attribute);
                    trans.AddNewlyCreatedDBObject(attribute, true);
                }

                trans.Commit();
                Output.WriteLine("\nBlokkreferanse " + blockReference.Handle + " (" + name + ") er satt inn.");
            }
        }

        private static void DrawLine()
        {
            // Only one segment is drawn, from the first two points, while AutoCAD's LINE keeps
            // asking for further points and chains segments until Enter.
            var points = Points("\nAngi punkt: ", 2);
            if (points.Count == 2)
            {
                Append(new Line(points[0], points[1]));
            }
        }

        /// <summary>Vertices as x,y with an optional bulge after a space (x,y b); "C" closes the polyline.</summary>
        private static void DrawPolyline()
        {
            var polyline = new Polyline();
            while (true)
            {
                var text = Prompt("\nAngi punkt [Lukk] (x,y bue): ");
                if (string.IsNullOrEmpty(text))
                {
                    break;
                }

                if (text.Equals("C", StringComparison.OrdinalIgnoreCase) || text.Equals("L", StringComparison.OrdinalIgnoreCase))
                {
                    polyline.Closed = true;
                    break;
                }

                // A bulge typed after the point is this stub's own input form; AutoCAD's PLINE
                // takes no bulge this way and draws arcs through its Arc option instead.
                var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (!EditorInput.Editor.TryParsePoint(parts[0], out var point))
                {
                    break;
                }

                polyline.AddVertexAt(polyline.NumberOfVertices, new Point2d(point.X, point.Y), parts.Length > 1 ? Number(parts[1], 0d) : 0d, 0, 0);
            }

            if (polyline.NumberOfVertices > 1)
            {
                Append(polyline);
            }
        }

        private static void DrawSpline()
        {
            var points = Points("\nAngi tilpasningspunkt: ", int.MaxValue);
            if (points.Count > 1)
            {
                Append(new Spline(new Point3dCollection(points.ToArray()), 4, 0d));
            }
        }

        private static void DrawFace()
        {
            // Only one face is drawn, while AutoCAD's 3DFACE goes on asking for third and fourth
            // points to add more faces until Enter.
            var points = Points("\nAngi hjørne: ", 4);
            if (points.Count == 3)
            {
                points.Add(points[2]);
            }

            if (points.Count == 4)
            {
                Append(new Face(points[0], points[1], points[2], points[3], true, true, true, true));
            }
        }

        private static void Move()
        {
            var ids = PromptObjects("\nVelg objekter (referanser): ");
            var from = Prompt("\nAngi basispunkt: ");
            var to = Prompt("\nAngi andre punkt: ");
            if (from == null || to == null || !EditorInput.Editor.TryParsePoint(from, out var p0) || !EditorInput.Editor.TryParsePoint(to, out var p1))
            {
                return;
            }

            using (var trans = Active.Database.TransactionManager.StartTransaction())
            {
                foreach (var id in ids)
                {
                    ((Entity)trans.GetObject(id, OpenMode.ForWrite)).TransformBy(Matrix3d.Displacement(p0.GetVectorTo(p1)));
                }

                trans.Commit();
            }

            Output.WriteLine("\n" + ids.Length + " flyttet");
        }

        /// <summary>Drags a grip: the vertex of a polyline or the end of a line at the first point goes to the second.</summary>
        private static void GripStretch()
        {
            var id = PromptObjects("\nVelg objekt (referanse): ").FirstOrDefault();
            var from = Prompt("\nAngi grep: ");
            var to = Prompt("\nAngi strekkpunkt: ");
            if (id.IsNull || from == null || to == null || !EditorInput.Editor.TryParsePoint(from, out var p0) || !EditorInput.Editor.TryParsePoint(to, out var p1))
            {
                return;
            }

            using (var trans = Active.Database.TransactionManager.StartTransaction())
            {
                switch (trans.GetObject(id, OpenMode.ForWrite))
                {
                    case Polyline polyline:
                        for (var i = 0; i < polyline.NumberOfVertices; i++)
                        {
                            if (polyline.GetPoint3dAt(i).IsEqualTo(p0))
                            {
                                polyline.SetPointAt(i, new Point2d(p1.X, p1.Y));
                            }
                        }

                        break;
                    case Line line:
                        if (line.StartPoint.IsEqualTo(p0))
                        {
                            line.StartPoint = p1;
                        }
                        else if (line.EndPoint.IsEqualTo(p0))
                        {
                            line.EndPoint = p1;
                        }

                        break;
                }

                trans.Commit();
            }
        }

        static partial void WriteEntity(Entity entity)
        {
            switch (entity)
            {
                case Line line:
                    Output.Write("  fra " + line.StartPoint + " til " + line.EndPoint + "  lengde " + Format(line.Length));
                    break;
                case Polyline polyline:
                    Output.Write("  " + (polyline.Closed ? "lukket" : "åpen") + "  lengde " + Format(polyline.Length));
                    for (var i = 0; i < polyline.NumberOfVertices; i++)
                    {
                        Output.Write("\n      " + polyline.GetPoint3dAt(i) + (polyline.GetBulgeAt(i) != 0 ? "  bue " + Format(polyline.GetBulgeAt(i)) : string.Empty));
                    }

                    break;
                case Spline spline:
                    Output.Write("  lengde " + Format(spline.GetDistanceAtParameter(spline.EndParam)));
                    break;
                case Face face:
                    Output.Write("  " + string.Join(" ", Enumerable.Range(0, 4).Select(i => face.GetVertexAt((short)i).ToString())));
                    break;
                case Solid3d solid:
                    Output.Write("  " + string.Join(", ", solid.History.Select(o => o.Name)));
                    break;
            }

            var xdata = entity.XData;
            if (xdata != null)
            {
                Output.Write("\n      xdata " + string.Join(" ", xdata.AsArray().Select(tv => tv.Value)));
            }
        }

        private static string Format(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
