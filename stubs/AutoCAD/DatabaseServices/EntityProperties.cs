// Stands in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Entity: colour and the drawing's defaults (current layer).
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Entity
    {
        private Color _color = Color.FromColorIndex(ColorMethod.ByLayer, 256);

        public Color Color
        {
            get => _color;
            set => _color = value ?? Color.FromColorIndex(ColorMethod.ByLayer, 256);
        }

        public int ColorIndex
        {
            get => _color.ColorIndex;
            set => _color = Color.FromColorIndex(value == 256 ? ColorMethod.ByLayer : value == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, (short)value);
        }

        /// <summary>Takes the working drawing's current layer, as AutoCAD does for a new entity.</summary>
        public void SetDatabaseDefaults()
        {
            var db = Database ?? HostApplicationServices.WorkingDatabase;
            if (db != null)
            {
                Layer = db.CurrentLayerName;
            }
        }
    }
}
