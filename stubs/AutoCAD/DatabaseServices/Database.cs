// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Database: one drawing held in memory.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);

    public partial class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject)
        {
            DBObject = dbObject;
        }

        public DBObject DBObject { get; }
    }

    public partial class ObjectErasedEventArgs : ObjectEventArgs
    {
        public ObjectErasedEventArgs(DBObject dbObject, bool erased) : base(dbObject)
        {
            Erased = erased;
        }

        public bool Erased { get; }
    }

    public partial class Database : IDisposable
    {
        private readonly Dictionary<long, ObjectId> _handles = new Dictionary<long, ObjectId>();
        private long _nextHandle = 1;

        public Database() : this(true, true)
        {
        }

        /// <summary>
        /// Only a block table with model and paper space is built here, while AutoCAD's default
        /// drawing also holds the other symbol tables and dictionaries.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            var blockTable = new BlockTable();
            AddObject(blockTable, ObjectId.Null);
            BlockTableId = blockTable.ObjectId;
            if (buildDefaultDrawing)
            {
                blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
                blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            }
            CloseAll();
        }

        public event ObjectEventHandler ObjectAppended;
        public event ObjectErasedEventHandler ObjectErased;
        public event ObjectEventHandler ObjectModified;
        public event ObjectEventHandler ObjectReappended;
        public event ObjectEventHandler ObjectUnappended;

        public TransactionManager TransactionManager { get; }

        public ObjectId BlockTableId { get; }

        /// <summary>
        /// createIfNotFound and identifier are ignored: an unknown handle always throws here, where
        /// AutoCAD with createIfNotFound true returns a new id for it.
        /// </summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            if (TryGetObjectId(objHandle, out var id))
            {
                return id;
            }

            throw new ArgumentException("eUnknownHandle");
        }

        internal void AddObject(DBObject dbObject, ObjectId ownerId, Action<ObjectId> added = null)
        {
            dbObject.Register(this, ownerId, _nextHandle++);
            _handles.Add(dbObject.Handle.Value, dbObject.ObjectId);
            if (TransactionManager.TopTransaction != null)
            {
                TransactionManager.TopTransaction.AddNewlyCreatedDBObject(dbObject, true);
            }
            else
            {
                dbObject.IsNewObject = false;
                dbObject.IsWriteEnabled = false;
            }
            added?.Invoke(dbObject.ObjectId);
            ObjectAppended?.Invoke(this, new ObjectEventArgs(dbObject));
        }

        internal void OnObjectErased(DBObject dbObject, bool erased)
        {
            ObjectErased?.Invoke(this, new ObjectErasedEventArgs(dbObject, erased));
        }

        internal void OnObjectModified(DBObject dbObject)
        {
            ObjectModified?.Invoke(this, new ObjectEventArgs(dbObject));
        }

        private void CloseAll()
        {
            foreach (var id in _handles.Values)
            {
                var target = id.Target;
                target.IsWriteEnabled = false;
                target.IsNewObject = false;
            }
        }

        public void Dispose()
        {
        }
    }
}
