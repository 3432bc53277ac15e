// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.DBObject: every object of a drawing.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject : IDisposable
    {
        private static readonly Dictionary<IntPtr, DBObject> Objects = new Dictionary<IntPtr, DBObject>();
        private static long _nextOldId = 0x7ff6a0000000;

        public ObjectId ObjectId { get; private set; }
        public ObjectId OwnerId { get; internal set; }
        public Handle Handle { get; private set; }
        public Database Database { get; private set; }
        public bool IsErased { get; private set; }
        public bool IsWriteEnabled { get; internal set; }
        public bool IsNewObject { get; internal set; }

        internal Transaction OpenedBy { get; set; }

        internal static DBObject Find(IntPtr oldId)
        {
            lock (Objects)
            {
                return Objects.TryGetValue(oldId, out var found) ? found : null;
            }
        }

        internal void Register(Database database, ObjectId ownerId, long handle)
        {
            IntPtr oldId;
            lock (Objects)
            {
                _nextOldId += 0x10;
                oldId = new IntPtr(_nextOldId);
                Objects.Add(oldId, this);
            }

            ObjectId = new ObjectId(oldId);
            OwnerId = ownerId;
            Handle = new Handle(handle);
            Database = database;
            IsWriteEnabled = true;
            IsNewObject = true;
        }

        public void UpgradeOpen()
        {
            IsWriteEnabled = true;
            OpenedBy?.Opened(this, OpenMode.ForWrite);
        }

        /// <summary>
        /// Erase does not check IsWriteEnabled here, while AutoCAD throws when the object is not
        /// open for write.
        /// </summary>
        public void Erase()
        {
            Erase(true);
        }

        public void Erase(bool erasing)
        {
            if (IsErased == erasing)
            {
                return;
            }

            IsErased = erasing;
            Database?.OnObjectErased(this, erasing);
        }

        /// <summary>
        /// Dispose does nothing in this stub; in AutoCAD it releases the object's native side.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
