/*
 * A parametric feature instance that takes its geometry from a FeatureTypeParametric type and
 * stores only its own insertion point choice for X, Y and Z in the inherited JSON column. The
 * three insertion properties parse the column lazily through LoadJSon on first access. Once
 * loaded, the column getter re-serializes them, and assigning the column marks them stale.
 * UniqueName builds an identifier from the name, the parameter values and the key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace ValvaVo
{
    public class FeatureParametric : Feature
    {
        public FeatureParametric()
        {

        }

        /// <summary>
        /// The type is assigned through the navigation property only; this constructor does not set
        /// FeatureTypeGuid.
        /// </summary>
        public FeatureParametric(FeatureTypeParametric featureTypeParametric)
        {
            FeatureType = featureTypeParametric;
        }

        public string UniqueName
        {
            get
            {
                // Joins every FeatureAttributeParam value with '+', in the order the Attributes
                // collection yields them; other attribute kinds are skipped. Example: Name 'V1'
                // with values '50' and '20' gives 'TORTAZO_V1_50+20_' followed by the key as 32
                // hex digits without hyphens. With no parameters the middle part is empty, as in
                // 'TORTAZO_V1__…'.
                string attribs = string.Join("+",Attributes.OfType<FeatureAttributeParam>().Select(v => v.ValueAsString));

                return $"TORTAZO_{Name}_{attribs}_{FeatureGuid.ToString("N")}";
            }
        }

        #region JSon Informations

        private FeatureTypeParametric.InsertionPointXEnum _insertionPointX;
        private FeatureTypeParametric.InsertionPointYEnum _insertionPointY;
        private FeatureTypeParametric.InsertionPointZEnum _insertionPointZ;

        private string _inheritanceJSonValue = null;
        private bool _inLoading = false;

        [NotMapped]
        public FeatureTypeParametric.InsertionPointXEnum InsertionPointX
        {
            get
            {
                LoadJSon();
                return _insertionPointX;
            }
            set
            {
                LoadJSon();
                _insertionPointX = value;
            }
        }

        [NotMapped]
        public FeatureTypeParametric.InsertionPointYEnum InsertionPointY
        {
            get
            {
                LoadJSon();
                return _insertionPointY;
            }
            set
            {
                LoadJSon();
                _insertionPointY = value;
            }
        }

        [NotMapped]
        public FeatureTypeParametric.InsertionPointZEnum InsertionPointZ
        {
            get
            {
                LoadJSon();
                return _insertionPointZ;
            }
            set
            {
                LoadJSon();
                _insertionPointZ = value;
            }
        }



        private void LoadJSon()
        {
            if (JSonIsLoaded == true)
                return;

            if (_inheritanceJSonValue == null)
                _inheritanceJSonValue = string.Empty;

            // Stops recursion: the property setters below call LoadJSon while JSonIsLoaded is
            // still false.
            if (_inLoading == true)
                return;

            _inLoading = true;
            InheritanceJSonObject value = JsonConvert.DeserializeObject<InheritanceJSonObject>(_inheritanceJSonValue);

            // If nothing is parsed, the three fields keep whatever they held, which on a new
            // object is the first member of each enum.
            if (value != null)
            {
                InsertionPointX = value.InsertionPointX;
                InsertionPointY = value.InsertionPointY;
                InsertionPointZ = value.InsertionPointZ;
            }

            _inLoading = false;

            JSonIsLoaded = true;
        }

        private bool _jSonIsLoaded = false;
        [NotMapped]
        private bool JSonIsLoaded
        {
            get
            {
                return _jSonIsLoaded;
            }
            set
            {
                _jSonIsLoaded = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns null when the type is missing or not parametric. Otherwise it returns a new
        /// list, so adding or removing entries does not change the type's list, though the Surface
        /// objects themselves are shared.
        /// </summary>
        public IEnumerable<Surface> GetSurfaces()
        {
            if (!(FeatureType is FeatureTypeParametric featureTypeParametric))
                return null;

            return featureTypeParametric.Surfaces.ToList();
        }

        /// <summary>
        /// Follows the same rules as GetSurfaces, applied to the type's array surfaces.
        /// </summary>
        public IEnumerable<Surface> GetArraySurfaces()
        {
            if (!(FeatureType is FeatureTypeParametric featureTypeParametric))
                return null;

            return featureTypeParametric.ArraySurfaces.ToList();
        }

        #region Overrides
        public override string InheritanceJSonValue
        {
            get
            {
                // Once loaded, the JSON is rebuilt from the fields, so edits to the insertion
                // properties reach the column on its next read.
                if (JSonIsLoaded == false)
                    return _inheritanceJSonValue;

                InheritanceJSonObject jsonObject = new InheritanceJSonObject
                {
                    InsertionPointX = InsertionPointX,
                    InsertionPointY = InsertionPointY,
                    InsertionPointZ = InsertionPointZ
                };
                return JsonConvert.SerializeObject(jsonObject);
            }

            set
            {
                _inheritanceJSonValue = value;

                JSonIsLoaded = false;
            }
        }
        #endregion

        #region JSon file container class
        private class InheritanceJSonObject
        {
            public FeatureTypeParametric.InsertionPointXEnum InsertionPointX { get; set; }

            public FeatureTypeParametric.InsertionPointYEnum InsertionPointY { get; set; }
            public FeatureTypeParametric.InsertionPointZEnum InsertionPointZ { get; set; }
        }

        #endregion


    }
}
