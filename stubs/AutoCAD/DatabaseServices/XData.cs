// Stands in for AutoCAD's extended data: TypedValue, ResultBuffer, DxfCode and DBObject.XData, kept per registered application.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode
    {
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
        ExtendedDataHandle = 1005,
        ExtendedDataInteger16 = 1070
    }

    public partial struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public TypedValue(int typeCode) : this(typeCode, null)
        {
        }

        public short TypeCode { get; }

        public object Value { get; }

        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public sealed partial class ResultBuffer : IEnumerable, System.IDisposable
    {
        private readonly List<TypedValue> _values = new List<TypedValue>();

        public ResultBuffer()
        {
        }

        public ResultBuffer(params TypedValue[] values)
        {
            _values.AddRange(values);
        }

        public void Add(TypedValue value)
        {
            _values.Add(value);
        }

        public TypedValue[] AsArray() => _values.ToArray();

        public IEnumerator GetEnumerator() => _values.GetEnumerator();

        /// <summary>
        /// Frees nothing; in AutoCAD, Dispose releases the buffer's unmanaged memory.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public abstract partial class DBObject
    {
        private readonly List<KeyValuePair<string, TypedValue[]>> _xdata = new List<KeyValuePair<string, TypedValue[]>>();

        /// <summary>All extended data; setting it replaces the data of each application it names.</summary>
        public ResultBuffer XData
        {
            get => _xdata.Count == 0 ? null : new ResultBuffer(_xdata.SelectMany(x => x.Value).ToArray());
            // Unlike AutoCAD, which needs the object open for write and each application
            // registered in the RegAppTable, this setter checks neither. As in AutoCAD, a group
            // that holds only its application name removes that application's data.
            set
            {
                if (value == null)
                {
                    return;
                }

                var groups = new List<List<TypedValue>>();
                foreach (TypedValue tv in value)
                {
                    if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName || groups.Count == 0)
                    {
                        groups.Add(new List<TypedValue>());
                    }

                    groups[groups.Count - 1].Add(tv);
                }

                foreach (var group in groups)
                {
                    var app = group[0].Value as string ?? string.Empty;
                    _xdata.RemoveAll(x => string.Compare(x.Key, app, System.StringComparison.OrdinalIgnoreCase) == 0);
                    if (group.Count > 1)
                    {
                        _xdata.Add(new KeyValuePair<string, TypedValue[]>(app, group.ToArray()));
                    }
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var found = _xdata.FirstOrDefault(x => string.Compare(x.Key, applicationName, System.StringComparison.OrdinalIgnoreCase) == 0);
            return found.Value == null ? null : new ResultBuffer(found.Value);
        }
    }
}
