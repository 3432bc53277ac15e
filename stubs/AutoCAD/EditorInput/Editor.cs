// Stands in for AutoCAD's Autodesk.AutoCAD.EditorInput.Editor: the command line of one drawing.
// Prompts are answered by the next input line: an entity by its handle, a point as x,y[,z], a string as typed;
// an empty line is Enter and the end of input is Escape.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Hosting;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed partial class Editor
    {
        private readonly Document _document;
        private ObjectId[] _impliedSelection = new ObjectId[0];

        internal Editor(Document document)
        {
            _document = document;
        }

        public event PointMonitorEventHandler PointMonitor;

        public Document Document => _document;

        public void WriteMessage(string message)
        {
            CommandLine.Output.Write(message);
        }

        public void WriteMessage(string format, params object[] args)
        {
            CommandLine.Output.Write(format, args);
        }

        /// <summary>
        /// Does nothing; AutoCAD's UpdateScreen redraws the display.
        /// </summary>
        public void UpdateScreen()
        {
        }

        public PromptSelectionResult SelectImplied()
        {
            var ids = _impliedSelection.Where(id => !id.IsErased).ToArray();
            return ids.Length == 0
                ? new PromptSelectionResult(PromptStatus.Error, null)
                : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            _impliedSelection = selectedObjects ?? new ObjectId[0];
            _document.OnImpliedSelectionChanged();
        }

        public PromptResult DoPrompt(PromptOptions options)
        {
            var line = Ask(options.Message);
            if (line == null)
            {
                return new PromptResult(PromptStatus.Cancel, string.Empty);
            }

            if (options is PromptStringOptions stringOptions)
            {
                if (!stringOptions.AllowSpaces)
                {
                    line = line.Trim().Split(' ')[0];
                }

                if (line.Length == 0 && string.IsNullOrEmpty(stringOptions.DefaultValue))
                {
                    return new PromptResult(PromptStatus.OK, string.Empty);
                }

                return new PromptResult(PromptStatus.OK, line.Length == 0 ? stringOptions.DefaultValue : line);
            }

            return new PromptResult(line.Length == 0 ? PromptStatus.None : PromptStatus.OK, line);
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            return DoPrompt(options);
        }

        public PromptPointResult GetPoint(string message)
        {
            return GetPoint(new PromptPointOptions(message));
        }

        /// <summary>
        /// PromptPointOptions.AllowNone is not read, so an empty line always gives None, where
        /// AutoCAD repeats the prompt while AllowNone is false.
        /// </summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                var line = Ask(options.Message);
                if (line == null)
                {
                    return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                }

                if (line.Trim().Length == 0)
                {
                    return new PromptPointResult(PromptStatus.None, Point3d.Origin);
                }

                if (TryParsePoint(line, out var point))
                {
                    return new PromptPointResult(PromptStatus.OK, point);
                }

                WriteMessage("\nPunkt eller alternativ nøkkelord kreves.");
            }
        }

        public PromptEntityResult GetEntity(string message)
        {
            return GetEntity(new PromptEntityOptions(message));
        }

        /// <summary>
        /// AllowNone is not read here either, so Enter always gives None. The picked point comes
        /// from the input line or, without one, from a block reference's insertion point or the
        /// origin, where AutoCAD reports the point the user clicked.
        /// </summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                var line = Ask(options.Message);
                if (line == null)
                {
                    return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, Point3d.Origin);
                }

                line = line.Trim();
                if (line.Length == 0)
                {
                    return new PromptEntityResult(PromptStatus.None, ObjectId.Null, Point3d.Origin);
                }

                // "handle" or "handle x,y[,z]": the object and where it was picked
                var pick = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var entity = FindEntity(pick[0]);
                if (entity == null)
                {
                    WriteMessage("\nIngen objekter funnet.");
                    continue;
                }

                if (options.AllowedClasses.Count > 0 && !options.AllowedClasses.Any(a => a.Value ? entity.GetType() == a.Key : a.Key.IsInstanceOfType(entity)))
                {
                    WriteMessage(options.RejectMessage ?? "\nObjektet er av feil type.");
                    continue;
                }

                var position = pick.Length > 1 && TryParsePoint(pick[1], out var picked) ? picked
                    : entity is BlockReference blockReference ? blockReference.Position : Point3d.Origin;
                return new PromptEntityResult(PromptStatus.OK, entity.ObjectId, position);
            }
        }

        public void Command(params object[] parameters)
        {
            if (parameters == null || parameters.Length == 0)
            {
                return;
            }

            var inputs = parameters.Skip(1).Select(p => Convert.ToString(p, CultureInfo.InvariantCulture) ?? string.Empty).ToList();
            CommandLine.CommandCancelled = false;
            CommandLine.PushInput(inputs);
            CommandLine.Run(Convert.ToString(parameters[0], CultureInfo.InvariantCulture));
            if (CommandLine.CommandCancelled)
            {
                throw new Runtime.Exception("eUserBreak");
            }
        }

        /// <summary>
        /// AutoCAD raises PointMonitor as the cursor moves; here only this method raises it, and
        /// the HOVER command calls it.
        /// </summary>
        internal void OnPointMonitor(Point3d point, ObjectId[] picked)
        {
            var paths = picked.Select(id => new FullSubentityPath(new[] { id }, new SubentityId(SubentityType.Null, IntPtr.Zero))).ToArray();
            PointMonitor?.Invoke(this, new PointMonitorEventArgs(new InputPointContext(point, paths)));
        }

        private string Ask(string message)
        {
            WriteMessage(message ?? string.Empty);
            var line = CommandLine.ReadLine();
            if (line != null)
            {
                CommandLine.Output.WriteLine(line);
            }

            return line;
        }

        internal Entity FindEntity(string handleText)
        {
            if (!long.TryParse(handleText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return null;
            }

            try
            {
                var id = _document.Database.GetObjectId(false, new Handle(value), 0);
                return id.IsErased ? null : id.Target as Entity;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        internal static bool TryParsePoint(string text, out Point3d point)
        {
            point = Point3d.Origin;
            var parts = text.Trim().Split(',');
            if (parts.Length < 2 || parts.Length > 3)
            {
                return false;
            }

            var values = new double[3];
            for (var i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return false;
                }
            }

            point = new Point3d(values[0], values[1], values[2]);
            return true;
        }
    }
}
