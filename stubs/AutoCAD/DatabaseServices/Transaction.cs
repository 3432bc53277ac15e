// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Transaction and TransactionManager.
// Objects are the drawing's own objects; committing closes them and reports those opened for write as modified.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class TransactionManager
    {
        private readonly Stack<Transaction> _transactions = new Stack<Transaction>();

        internal TransactionManager(Database database)
        {
            Database = database;
        }

        internal Database Database { get; }

        public Transaction TopTransaction => _transactions.Count > 0 ? _transactions.Peek() : null;

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(this);
            _transactions.Push(transaction);
            return transaction;
        }

        internal void End(Transaction transaction)
        {
            if (_transactions.Count > 0 && _transactions.Peek() == transaction)
            {
                _transactions.Pop();
            }
        }
    }

    public partial class Transaction : IDisposable
    {
        private readonly TransactionManager _manager;
        private readonly List<DBObject> _opened = new List<DBObject>();
        private readonly List<DBObject> _written = new List<DBObject>();
        private bool _ended;

        internal Transaction(TransactionManager manager)
        {
            _manager = manager;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        /// <summary>
        /// Failures raise ArgumentException or InvalidOperationException here, where AutoCAD raises
        /// its own Runtime.Exception.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            var target = id.Target;
            if (target == null)
            {
                throw new ArgumentException("eNullObjectId");
            }

            if (target.IsErased && !openErased)
            {
                throw new InvalidOperationException("eWasErased");
            }

            Opened(target, mode);
            return target;
        }

        /// <summary>
        /// The add flag is ignored, so the object always stays in the transaction. In AutoCAD,
        /// false takes it out again.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (!_opened.Contains(obj))
            {
                _opened.Add(obj);
            }
            obj.OpenedBy = this;
        }

        internal void Opened(DBObject obj, OpenMode mode)
        {
            if (!_opened.Contains(obj))
            {
                _opened.Add(obj);
            }

            obj.OpenedBy = this;
            if (mode != OpenMode.ForWrite)
            {
                return;
            }

            obj.IsWriteEnabled = true;
            if (!obj.IsNewObject && !_written.Contains(obj))
            {
                _written.Add(obj);
            }
        }

        public void Commit()
        {
            if (_ended)
            {
                throw new InvalidOperationException("eNotTopTransaction");
            }

            _ended = true;
            _manager.End(this);
            Close();
            foreach (var obj in _written)
            {
                obj.Database?.OnObjectModified(obj);
            }
        }

        /// <summary>
        /// Nothing is rolled back here: objects keep every change made while the transaction was
        /// open. An AutoCAD abort undoes those changes.
        /// </summary>
        public void Abort()
        {
            if (_ended)
            {
                return;
            }

            _ended = true;
            _manager.End(this);
            Close();
        }

        private void Close()
        {
            foreach (var obj in _opened)
            {
                if (obj.OpenedBy != this)
                {
                    continue;
                }

                obj.OpenedBy = _manager.TopTransaction;
                if (obj.OpenedBy == null)
                {
                    obj.IsWriteEnabled = false;
                    obj.IsNewObject = false;
                }
            }
        }

        public void Dispose()
        {
            Abort();
        }
    }
}
