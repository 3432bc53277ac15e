// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Handle: an object's number within its drawing, shown in hex.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial struct Handle : IEquatable<Handle>
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public bool Equals(Handle other) => Value == other.Value;

        public override bool Equals(object obj) => obj is Handle other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString()
        {
            return Value.ToString("X", CultureInfo.InvariantCulture);
        }
    }
}
