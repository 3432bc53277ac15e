// Stands in for AutoCAD's jigs (Autodesk.AutoCAD.EditorInput.EntityJig, JigPrompts and their options) and for the
// editor's user coordinate system and SelectAll with a filter. A jig samples one answer per input line.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum SamplerStatus
    {
        OK = 0,
        NoChange = 1,
        Cancel = 2
    }

    [Flags]
    public enum UserInputControls
    {
        Accept3dCoordinates = 0x80,
        NullResponseAccepted = 0x8,
        GovernedByOrthoMode = 0x1
    }

    public abstract partial class JigPromptOptions : PromptOptions
    {
        protected JigPromptOptions(string message) : base(message)
        {
        }

        public UserInputControls UserInputControls { get; set; }

        public Point3d BasePoint { get; set; }

        public bool UseBasePoint { get; set; }
    }

    public partial class JigPromptPointOptions : JigPromptOptions
    {
        public JigPromptPointOptions(string message) : base(message)
        {
        }
    }

    public partial class JigPromptAngleOptions : JigPromptOptions
    {
        public JigPromptAngleOptions(string message) : base(message)
        {
        }
    }

    public partial class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value) : base(status, string.Empty)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public partial class JigPrompts
    {
        private readonly Editor _editor;

        internal JigPrompts(Editor editor)
        {
            _editor = editor;
        }

        internal PromptStatus LastStatus { get; private set; } = PromptStatus.Cancel;

        /// <summary>
        /// UserInputControls, BasePoint and UseBasePoint are not passed on, so Enter gives None
        /// even without NullResponseAccepted, which AutoCAD requires before it accepts a null
        /// response.
        /// </summary>
        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var result = _editor.GetPoint(new PromptPointOptions(options.Message));
            LastStatus = result.Status;
            return result;
        }

        /// <summary>An angle typed in degrees, returned in radians.</summary>
        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            while (true)
            {
                var answer = _editor.DoPrompt(new JigPromptAngleOptions(options.Message));
                LastStatus = answer.Status;
                if (answer.Status != PromptStatus.OK)
                {
                    return new PromptDoubleResult(answer.Status, 0);
                }

                if (double.TryParse(answer.StringResult.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var degrees))
                {
                    return new PromptDoubleResult(PromptStatus.OK, degrees * Math.PI / 180);
                }

                _editor.WriteMessage("\nVinkel kreves.");
            }
        }
    }

    public abstract partial class Jig
    {
    }

    public abstract partial class EntityJig : Jig
    {
        protected EntityJig(Entity entity)
        {
            Entity = entity;
        }

        protected Entity Entity { get; }

        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        protected abstract bool Update();

        internal SamplerStatus RunSampler(JigPrompts prompts) => Sampler(prompts);

        internal bool RunUpdate() => Update();
    }

    public partial class SelectionFilter
    {
        public SelectionFilter(TypedValue[] value)
        {
            Values = value ?? new TypedValue[0];
        }

        internal TypedValue[] Values { get; }

        /// <summary>Entity type (0), layer (8) and block name (2), each a comma separated list of names.</summary>
        internal bool Accepts(Entity entity)
        {
            return Values.All(tv =>
            {
                string actual;
                switch (tv.TypeCode)
                {
                    case 0: actual = DxfName(entity); break;
                    case 8: actual = entity.Layer; break;
                    case 2: actual = (entity as BlockReference)?.Name; break;
                    // Any other group code, including -4 operators, passes every entity, where
                    // AutoCAD applies it.
                    default: return true;
                }

                // Names compare whole and ignore case; wildcards such as * or #, which AutoCAD
                // matches, are taken literally here.
                return actual != null && Convert.ToString(tv.Value, CultureInfo.InvariantCulture).Split(',')
                    .Any(n => string.Compare(n.Trim(), actual, StringComparison.OrdinalIgnoreCase) == 0);
            });
        }

        private static string DxfName(Entity entity)
        {
            switch (entity)
            {
                case BlockReference _: return "INSERT";
                case Polyline _: return "LWPOLYLINE";
                case Face _: return "3DFACE";
                case Solid3d _: return "3DSOLID";
                // Other types give their class name in upper case, which is not the DXF name where
                // the two differ, for example DBText (TEXT) or AttributeDefinition (ATTDEF).
                default: return entity.GetType().Name.ToUpperInvariant();
            }
        }
    }

    public sealed partial class Editor
    {
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        /// <summary>Asks the jig for one answer; the result's status is that of the last prompt (OK, None for Enter, Cancel).</summary>
        public PromptResult Drag(EntityJig jig)
        {
            var prompts = new JigPrompts(this);
            var status = jig.RunSampler(prompts);
            if (status != SamplerStatus.Cancel)
            {
                jig.RunUpdate();
            }

            return new PromptResult(status == SamplerStatus.Cancel && prompts.LastStatus == PromptStatus.OK ? PromptStatus.Cancel : prompts.LastStatus, string.Empty);
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            var db = _document.Database;
            var space = (BlockTableRecord)db.CurrentSpaceId.Target;
            var ids = space.Cast<ObjectId>()
                .Where(id => id.Target is Entity entity && (filter == null || filter.Accepts(entity)))
                .ToArray();
            return ids.Length == 0
                ? new PromptSelectionResult(PromptStatus.Error, null)
                : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }
    }
}
