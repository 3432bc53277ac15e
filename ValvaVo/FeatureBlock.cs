/*
 * A block-insertion feature whose two settings, BlockName and Rotate, are kept in the inherited
 * JSON column rather than in columns of their own. The raw column text is held until a property is
 * first read or written. LoadJSon then parses it once into the backing fields, and from then on
 * the column getter rebuilds the JSON from those fields. Assigning the column again marks the
 * fields stale, so the next property access parses the new text.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace ValvaVo
{
    public class FeatureBlock : Feature
    {
        #region JSon Informations
        [NotMapped]
        private bool JSonIsLoaded
        {
            get;
            set;
        }
        private string _inheritanceJSonValue = null;

        private string _blockName;
        private bool _rotate;
        private bool _inLoading = false;

        [NotMapped]
        public string BlockName
        {
            get
            {
                LoadJSon();
                return _blockName;
            }
            set
            {
                LoadJSon();
                _blockName = value;
            }
        }

        [NotMapped]
        public bool Rotate
        {
            get
            {
                LoadJSon();
                return _rotate;
            }
            set
            {
                LoadJSon();
                _rotate = value;
            }
        }


        private void LoadJSon()
        {
            if (JSonIsLoaded == true)
                return;

            if (_inheritanceJSonValue == null)
                _inheritanceJSonValue = string.Empty;

            // Guards against re-entry: the property setters called below run LoadJSon again while
            // JSonIsLoaded is still false, and this check returns them at once.
            if (_inLoading == true)
                return;

            _inLoading = true;
            InheritanceJSonObject value = JsonConvert.DeserializeObject<InheritanceJSonObject>(_inheritanceJSonValue);
            if (value != null)
            {
                BlockName = value.BlockName;
                Rotate = value.Rotate;
            }
            _inLoading = false;

            JSonIsLoaded = true;
        }
        #endregion

        #region Overrides
        [Column("InheritanceJSonValue")]
        public override string InheritanceJSonValue
        {
            get
            {
                // Until a property has been touched, the stored text is returned unchanged, null
                // included.
                if (JSonIsLoaded == false)
                    return _inheritanceJSonValue;

                InheritanceJSonObject jsonObject = new InheritanceJSonObject
                {
                    BlockName = BlockName,
                    Rotate = Rotate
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
            public string BlockName { get; set; }
            /// <summary>
            /// JSON that lacks a Rotate key loads as true, whereas a block where no object is
            /// parsed at all keeps the field's false.
            /// </summary>
            public bool Rotate { get; set; } = true;
        }

        #endregion


    }
}
