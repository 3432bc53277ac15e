// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.SymbolTable and SymbolTableRecord: named records of a drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class SymbolTable : DBObject, IEnumerable
    {
        private readonly List<ObjectId> _records = new List<ObjectId>();

        public ObjectId this[string key]
        {
            get
            {
                // A missing name raises ArgumentException here, and so does a duplicate in Add.
                // AutoCAD raises its own Runtime.Exception for both.
                var found = Records().FirstOrDefault(r => string.Compare(r.Name, key, StringComparison.OrdinalIgnoreCase) == 0);
                if (found == null)
                {
                    throw new ArgumentException("eKeyNotFound");
                }

                return found.ObjectId;
            }
        }

        public bool Has(string key)
        {
            return Records().Any(r => string.Compare(r.Name, key, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public ObjectId Add(SymbolTableRecord value)
        {
            if (Has(value.Name))
            {
                throw new ArgumentException("eDuplicateRecordName");
            }

            Database.AddObject(value, ObjectId, _records.Add);
            return value.ObjectId;
        }

        private IEnumerable<SymbolTableRecord> Records()
        {
            return _records.Select(id => id.Target).OfType<SymbolTableRecord>().Where(r => !r.IsErased);
        }

        public IEnumerator GetEnumerator()
        {
            return Records().Select(r => r.ObjectId).ToList().GetEnumerator();
        }
    }

    public abstract partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }

        public bool IsDependent => Name != null && Name.Contains("|");
    }

    public partial class BlockTable : SymbolTable
    {
    }

    public static partial class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db)
        {
            using (var trans = db.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                var id = blockTable[BlockTableRecord.ModelSpace];
                trans.Commit();
                return id;
            }
        }
    }
}
