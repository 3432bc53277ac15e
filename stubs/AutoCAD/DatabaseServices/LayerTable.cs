// Stands in for AutoCAD's layer, text style and registered application tables (LayerTable, TextStyleTable, RegAppTable
// and their records), and the drawing's current layer and current space.
using System.Linq;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class LayerTable : SymbolTable
    {
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);

        public string Description { get; set; } = string.Empty;

        public bool IsFrozen { get; set; }

        public bool IsHidden { get; set; }

    }

    public partial class TextStyleTable : SymbolTable
    {
    }

    public partial class TextStyleTableRecord : SymbolTableRecord
    {
    }

    public partial class RegAppTable : SymbolTable
    {
    }

    public partial class RegAppTableRecord : SymbolTableRecord
    {
    }

    public abstract partial class SymbolTable
    {
        public bool Has(ObjectId id)
        {
            return !id.IsNull && !id.IsErased && id.Target is SymbolTableRecord record && record.OwnerId == ObjectId;
        }
    }

    public abstract partial class DBObject
    {
        public ObjectId Id => ObjectId;
    }

    public partial class TransactionManager
    {
        /// <summary>
        /// Does nothing in this stub. In AutoCAD it queues the screen update of the changed
        /// entities.
        /// </summary>
        public void QueueForGraphicsFlush()
        {
        }
    }

    public partial class Database
    {
        private ObjectId _layerTableId;
        private ObjectId _textStyleTableId;
        private ObjectId _regAppTableId;
        private ObjectId _clayer;

        public ObjectId LayerTableId => Table<LayerTable, LayerTableRecord>(ref _layerTableId, "0");

        public ObjectId TextStyleTableId => Table<TextStyleTable, TextStyleTableRecord>(ref _textStyleTableId, "Standard");

        public ObjectId RegAppTableId => Table<RegAppTable, RegAppTableRecord>(ref _regAppTableId, "ACAD");

        /// <summary>A table made on first use, holding its one standard record.</summary>
        private ObjectId Table<TTable, TRecord>(ref ObjectId tableId, string firstRecordName)
            where TTable : SymbolTable, new()
            where TRecord : SymbolTableRecord, new()
        {
            if (tableId.IsNull)
            {
                var table = new TTable();
                AddObject(table, ObjectId.Null);
                tableId = table.ObjectId;
                table.Add(new TRecord { Name = firstRecordName });
            }

            return tableId;
        }

        /// <summary>The current layer: new entities are put on it.</summary>
        public ObjectId Clayer
        {
            get => _clayer.IsNull || _clayer.IsErased ? ((LayerTable)LayerTableId.Target)["0"] : _clayer;
            set => _clayer = value;
        }

        internal string CurrentLayerName => (Clayer.Target as LayerTableRecord)?.Name ?? "0";

        /// <summary>
        /// Always gives model space here. AutoCAD gives the paper space block when a layout is
        /// current.
        /// </summary>
        public ObjectId CurrentSpaceId => ((BlockTable)BlockTableId.Target)[BlockTableRecord.ModelSpace];

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            return _handles.TryGetValue(handle.Value, out id);
        }
    }
}
