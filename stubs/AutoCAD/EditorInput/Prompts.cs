// Stands in for AutoCAD's Autodesk.AutoCAD.EditorInput prompt options and results.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        None = 5000,
        Modeless = 5027,
        Other = 5028,
        OK = 5100,
        Keyword = -5005,
        Cancel = -5002,
        Error = -5001
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public partial class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message)
        {
        }

        public bool AllowSpaces { get; set; }

        public string DefaultValue { get; set; } = string.Empty;
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }

        public bool AllowNone { get; set; }
    }

    public partial class PromptEntityOptions : PromptOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> AllowedClasses = new List<KeyValuePair<Type, bool>>();

        public PromptEntityOptions(string message) : base(message)
        {
        }

        public bool AllowNone { get; set; }

        public string RejectMessage { get; private set; }

        public void SetRejectMessage(string message)
        {
            RejectMessage = message;
        }

        /// <summary>
        /// Adds the class at any time; AutoCAD throws unless SetRejectMessage was called first.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            AllowedClasses.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }
    }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }

        public string StringResult { get; }
    }

    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId, Point3d pickedPoint) : base(status, string.Empty)
        {
            ObjectId = objectId;
            PickedPoint = pickedPoint;
        }

        public ObjectId ObjectId { get; }

        public Point3d PickedPoint { get; }
    }

    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status, string.Empty)
        {
            Value = value;
        }

        public Point3d Value { get; }
    }

    public partial class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }

        public SelectionSet Value { get; }
    }

    public partial class SelectionSet
    {
        private readonly ObjectId[] _ids;

        internal SelectionSet(ObjectId[] ids)
        {
            _ids = ids;
        }

        public int Count => _ids.Length;

        public ObjectId[] GetObjectIds()
        {
            return (ObjectId[])_ids.Clone();
        }
    }

    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);

    public partial class PointMonitorEventArgs : EventArgs
    {
        internal PointMonitorEventArgs(InputPointContext context)
        {
            Context = context;
        }

        public InputPointContext Context { get; }
    }

    public partial class InputPointContext
    {
        private readonly FullSubentityPath[] _picked;

        internal InputPointContext(Point3d point, FullSubentityPath[] picked)
        {
            RawPoint = point;
            _picked = picked;
        }

        public Point3d RawPoint { get; }

        public FullSubentityPath[] GetPickedEntities()
        {
            return _picked;
        }
    }
}
