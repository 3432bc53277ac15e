// Stands in for AutoCAD's Autodesk.AutoCAD.ApplicationServices.Document, DocumentCollection and DocumentLock.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public partial class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public partial class Document
    {
        internal Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }

        public event EventHandler ImpliedSelectionChanged;

        public Database Database { get; }

        public Editor Editor { get; }

        public string Name { get; }

        public TransactionManager TransactionManager => Database.TransactionManager;

        /// <summary>
        /// No lock is taken in this stub: the returned lock's Dispose does nothing, while AutoCAD
        /// locks the document until the lock is disposed.
        /// </summary>
        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        internal void OnImpliedSelectionChanged()
        {
            ImpliedSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed partial class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public partial class DocumentCollection : IEnumerable<Document>
    {
        private readonly List<Document> _documents = new List<Document>();

        public event DocumentCollectionEventHandler DocumentToBeDestroyed;
        public event DocumentCollectionEventHandler DocumentBecameCurrent;

        public Document MdiActiveDocument { get; private set; }

        public int Count => _documents.Count;

        /// <summary>
        /// templateFileName is ignored here; AutoCAD builds the new drawing from that template.
        /// </summary>
        public Document Add(string templateFileName)
        {
            var document = new Document(new Database(true, false), "Drawing" + (_documents.Count + 1) + ".dwg");
            _documents.Add(document);
            MdiActiveDocument = document;
            DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(document));
            return document;
        }

        internal void Close(Document document)
        {
            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(document));
            _documents.Remove(document);
            if (MdiActiveDocument == document)
            {
                MdiActiveDocument = _documents.Count > 0 ? _documents[_documents.Count - 1] : null;
            }
        }

        public IEnumerator<Document> GetEnumerator()
        {
            return _documents.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
