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

        public ObjectId LayerTableId
        {
            get
            {
                if (_layerTableId.IsNull)
                {
                    var table = new LayerTable();
                    AddObject(table, ObjectId.Null);
                    _layerTableId = table.ObjectId;
                    table.Add(new LayerTableRecord { Name = "0" });
                }

                return _layerTableId;
            }
        }

        public ObjectId TextStyleTableId
        {
            get
            {
                if (_textStyleTableId.IsNull)
                {
                    var table = new TextStyleTable();
                    AddObject(table, ObjectId.Null);
                    _textStyleTableId = table.ObjectId;
                    table.Add(new TextStyleTableRecord { Name = "Standard" });
                }

                return _textStyleTableId;
            }
        }

        public ObjectId RegAppTableId
        {
            get
            {
                if (_regAppTableId.IsNull)
                {
                    var table = new RegAppTable();
                    AddObject(table, ObjectId.Null);
                    _regAppTableId = table.ObjectId;
                    table.Add(new RegAppTableRecord { Name = "ACAD" });
                }

                return _regAppTableId;
            }
        }

        /// <summary>The current layer: new entities are put on it.</summary>
        public ObjectId Clayer
        {
            get => _clayer.IsNull || _clayer.IsErased ? ((LayerTable)LayerTableId.Target)["0"] : _clayer;
            set => _clayer = value;
        }

        internal string CurrentLayerName => (Clayer.Target as LayerTableRecord)?.Name ?? "0";

        public ObjectId CurrentSpaceId => ((BlockTable)BlockTableId.Target)[BlockTableRecord.ModelSpace];

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            return _handles.TryGetValue(handle.Value, out id);
        }
    }
}
