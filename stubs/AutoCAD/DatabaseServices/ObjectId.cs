// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.ObjectId: a session-wide pointer to an object in a drawing.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial struct ObjectId : IEquatable<ObjectId>
    {
        private readonly IntPtr _oldId;

        public ObjectId(IntPtr oldId)
        {
            _oldId = oldId;
        }

        public static ObjectId Null => new ObjectId(IntPtr.Zero);

        public IntPtr OldIdPtr => _oldId;

        public bool IsNull => _oldId == IntPtr.Zero;

        public bool IsErased => Target?.IsErased ?? false;

        public Handle Handle => Target?.Handle ?? new Handle(0);

        public Database Database => Target?.Database;

        internal DBObject Target => DBObject.Find(_oldId);

        public DBObject GetObject(OpenMode mode)
        {
            var trans = Database?.TransactionManager.TopTransaction;
            if (trans == null)
            {
                // With no top transaction this stub throws InvalidOperationException, whereas
                // AutoCAD throws its own Runtime.Exception with the status eNoActiveTransactions.
                throw new InvalidOperationException("eNoActiveTransactions");
            }

            return trans.GetObject(this, mode);
        }

        public bool Equals(ObjectId other) => _oldId == other._oldId;

        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);

        public override int GetHashCode() => _oldId.GetHashCode();

        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);

        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);

        public override string ToString()
        {
            return "(" + _oldId.ToInt64().ToString(CultureInfo.InvariantCulture) + ")";
        }
    }
}
