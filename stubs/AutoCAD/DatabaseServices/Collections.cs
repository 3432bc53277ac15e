// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.DBObjectCollection and IntegerCollection, and
// Autodesk.AutoCAD.Geometry.Point3dCollection.
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBObjectCollection : IEnumerable, System.IDisposable
    {
        private readonly List<DBObject> _items = new List<DBObject>();

        public int Count => _items.Count;

        public DBObject this[int index] => _items[index];

        public int Add(DBObject value)
        {
            _items.Add(value);
            return _items.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public partial class IntegerCollection : IEnumerable
    {
        private readonly List<int> _items = new List<int>();

        public int Count => _items.Count;

        public int Add(int value)
        {
            _items.Add(value);
            return _items.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Point3dCollection : IEnumerable
    {
        private readonly List<Point3d> _items = new List<Point3d>();

        public Point3dCollection()
        {
        }

        public Point3dCollection(Point3d[] points)
        {
            _items.AddRange(points);
        }

        public int Count => _items.Count;

        public Point3d this[int index] => _items[index];

        public int Add(Point3d value)
        {
            _items.Add(value);
            return _items.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
