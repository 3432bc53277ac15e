using System.Drawing;

namespace TORTAZO.Properties
{
    internal static class Resources
    {
        private static Icon _tortazo;

        /// <summary>Paletten sitt ikon (blankt).</summary>
        internal static Icon TORTAZO
        {
            get
            {
                // Built once and cached after that. The icon comes from an empty 16x16 bitmap, so
                // it draws blank.
                if (_tortazo != null) { return _tortazo; }
                using (var bitmap = new Bitmap(16, 16))
                {
                    _tortazo = Icon.FromHandle(bitmap.GetHicon());
                }
                return _tortazo;
            }
        }
    }
}
