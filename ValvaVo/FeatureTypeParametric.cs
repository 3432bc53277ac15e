/*
 * A parametric feature type whose geometry and layout settings live in the single inherited JSON
 * column: points, polylines, surfaces, array and section data, insertion point choices and the X,
 * Y and Z attribute links. Each public property calls LoadJSon first, which parses the stored text
 * once into the backing fields; after that, reading InheritanceJSonValue serializes the fields
 * back. Links to attribute objects, the X/Y/Z attributes and each point's AttributeParams, are
 * written as attribute GUIDs and resolved against the type's Attributes when loading. Assigning
 * the column marks the fields stale until the next property access.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace ValvaVo
{
    public class FeatureTypeParametric : FeatureType
    {
        #region JSon field



        [NotMapped]
        private bool JSonIsLoaded
        {
            get;
            set;
        }
        private string _inheritanceJSonValue = null;
        #endregion

        #region Json wrote property

        /// <summary>
        /// These start empty, so the list properties do not return null before loading, and a JSON
        /// without a given list keeps the current one.
        /// </summary>
        private List<Point3D> _points = new List<Point3D>();
        private List<Surface> _surfaces = new List<Surface>();
        private List<Polyline> _polylines = new List<Polyline>();

        private List<Surface> _arraySurfaces = new List<Surface>();
        private List<Polyline> _arrayPolylines = new List<Polyline>();


        private List<Polyline> _sections = new List<Polyline>();
        private List<Polyline> _sectionHoles = new List<Polyline>();





        private FeatureTypeAttributeParam _featureTypeAttributeX;
        private FeatureTypeAttributeParam _featureTypeAttributeY;
        private FeatureTypeAttributeParam _featureTypeAttributeZ;

        private bool _inLoading = false;

        /// <summary>
        /// With the default JSON settings these enums are stored as numbers, so reordering or
        /// inserting members changes what stored rows mean. The first member is the value when
        /// nothing was set or parsed.
        /// </summary>
        public enum InsertionPointXEnum
        {
            Left,
            Center,
            Right
        }

        public enum InsertionPointYEnum
        {
            Front,
            Center,
            Back
        }

        public enum InsertionPointZEnum
        {
            Bottom,
            Center,
            Top
        }

        private InsertionPointXEnum _insertionPointX;
        private InsertionPointYEnum _insertionPointY;
        private InsertionPointZEnum _insertionPointZ;

        /// <summary>
        /// The array and section numbers are 0 when unset or missing from the JSON.
        /// </summary>
        private double _arrayDistance;
        private double _arrayGapFirst;
        private double _arrayGap;

        private double _sectionRadiusInner;
        #endregion

        #region Property Not Mapped
        /// <summary>
        /// Every property below parses the JSON on first use, so reading any one of them switches
        /// InheritanceJSonValue from raw text to re-serialized output.
        /// </summary>
        [NotMapped]
        public InsertionPointXEnum InsertionPointX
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
        public InsertionPointYEnum InsertionPointY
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
        public InsertionPointZEnum InsertionPointZ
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



        [NotMapped]
        public FeatureTypeAttributeParam FeatureTypeAttributeX
        {
            get
            {
                LoadJSon();
                return _featureTypeAttributeX;
            }

            set
            {
                LoadJSon();
                _featureTypeAttributeX = value;
            }
        }

        [NotMapped]
        public FeatureTypeAttributeParam FeatureTypeAttributeY
        {
            get
            {
                LoadJSon();
                return _featureTypeAttributeY;
            }

            set
            {
                LoadJSon();
                _featureTypeAttributeY = value;
            }
        }

        [NotMapped]
        public FeatureTypeAttributeParam FeatureTypeAttributeZ
        {
            get
            {
                LoadJSon();
                return _featureTypeAttributeZ;
            }

            set
            {
                LoadJSon();
                _featureTypeAttributeZ = value;
            }
        }



        [NotMapped]
        public List<Point3D> Points
        {
            get
            {
                LoadJSon();
                return _points;
            }
            set
            {
                LoadJSon();
                _points = value;
            }
        }

        [NotMapped]
        public List<Surface> Surfaces
        {
            get
            {
                LoadJSon();
                return _surfaces;
            }
            set
            {
                LoadJSon();
                _surfaces = value;
            }
        }

        [NotMapped]
        public List<Polyline> Polylines
        {
            get
            {
                LoadJSon();
                return _polylines;
            }
            set
            {
                LoadJSon();
                _polylines = value;
            }
        }

        [NotMapped]
        public List<Polyline> ArrayPolylines
        {
            get
            {
                LoadJSon();
                return _arrayPolylines;
            }
            set
            {
                LoadJSon();
                _arrayPolylines = value;
            }
        }

        [NotMapped]
        public List<Surface> ArraySurfaces
        {
            get
            {
                LoadJSon();
                return _arraySurfaces;
            }
            set
            {
                LoadJSon();
                _arraySurfaces = value;
            }
        }

        [NotMapped]
        public double ArrayGapFirst
        {
            get
            {
                LoadJSon();
                return _arrayGapFirst;
            }
            set
            {
                LoadJSon();
                _arrayGapFirst = value;
            }
        }

        [NotMapped]
        public double ArrayDistance
        {
            get
            {
                LoadJSon();
                return _arrayDistance;
            }
            set
            {
                LoadJSon();
                _arrayDistance = value;
            }
        }

        [NotMapped]
        public double ArrayGap
        {
            get
            {
                LoadJSon();
                return _arrayGap;
            }
            set
            {
                LoadJSon();
                _arrayGap = value;
            }
        }
        [NotMapped]
        public List<Polyline> Sections
        {
            get
            {
                LoadJSon();
                return _sections;
            }
            // Private and without a LoadJSon call, so only the loader replaces this list; callers
            // change it through the list the getter returns.
            private set
            {
                _sections = value;
            }
        }
        [NotMapped]
        public List<Polyline> SectionHoles
        {
            get
            {
                LoadJSon();
                return _sectionHoles;
            }
            private set
            {
                _sectionHoles = value;
            }
        }
        [NotMapped]
        public double SectionRadiusInner
        {
            get
            {
                LoadJSon();
                return _sectionRadiusInner;
            }
            set
            {
                LoadJSon();
                _sectionRadiusInner = value;
            }
        }

        #endregion


        #region Overrides
        [Column("InheritanceJSonValue")]

        public override string InheritanceJSonValue
        {
            get
            {



                if (JSonIsLoaded == false)
                    return _inheritanceJSonValue;

                // Copies each point's linked attribute objects to their GUIDs, since only the
                // GUIDs are written to JSON.
                foreach (var pt in Points)
                {
                    pt.AttributeParamAttributeGuids = (from a in pt.AttributeParams select a.AttributeGuid).ToList();
                }


                // Orders the points so each parent precedes its children, which lets the loader
                // meet a parent before its child. Roots go first, then repeated passes move each
                // point whose parent Id is already listed. Example: A is a root, B a child of A
                // and C a child of B. ptList starts as [A] and pending as [B, C]; the first pass
                // skips C and moves B, the second moves C, giving [A, B, C].
                var ptList = Points.Where(p => p.ParentPoint == null).ToList();
                var pt2Add = Points.Where(p => p.ParentPoint != null).ToList();
                while (pt2Add.Any())
                {
                    // Walks backwards so removing the current entry does not shift the entries
                    // still to visit.
                    for (int x = pt2Add.Count - 1; x >= 0; x--)
                    {
                        var p = pt2Add[x];
                        // Parents are matched by Id, not by object reference.
                        if (ptList.FirstOrDefault(q => q.Id == p.ParentPoint.Id) != null)
                        {
                            ptList.Add(p);
                            pt2Add.Remove(p);
                        }
                    }
                }

                // Points are written in this parent-first order rather than the list's own order.
                // The X, Y and Z attributes are written as their GUIDs, null when unset, and the
                // other values are written as they stand.
                return JsonConvert.SerializeObject
                    (new InheritanceJSonObject
                    {
                        Points = ptList,

                        InsertionPointX = InsertionPointX,
                        InsertionPointY = InsertionPointY,
                        InsertionPointZ = InsertionPointZ,

                        FeatureTypeAttributeXGuid = FeatureTypeAttributeX?.AttributeGuid,
                        FeatureTypeAttributeYGuid = FeatureTypeAttributeY?.AttributeGuid,
                        FeatureTypeAttributeZGuid = FeatureTypeAttributeZ?.AttributeGuid,

                        Surfaces = Surfaces,

                        Polylines = Polylines,



                        ArrayGapFirst = ArrayGapFirst,
                        ArrayDistance = ArrayDistance,
                        ArrayGap = ArrayGap,

                        ArraySurfaces = ArraySurfaces,
                        ArrayPolylines = ArrayPolylines,

                        Sections = Sections,

                        SectionHoles = SectionHoles,
                        SectionRadiusInner = SectionRadiusInner

                    });
            }

            set
            {
                // Only stores the text; the fields are refreshed on the next property access, and
                // until then the getter hands back this text unchanged.
                _inheritanceJSonValue = value;

                JSonIsLoaded = false;
            }
        }
        #endregion

        #region Private Methods


        private void LoadJSon()
        {
            if (JSonIsLoaded == true)
                return;

            if (_inheritanceJSonValue == null)
                _inheritanceJSonValue = string.Empty;

            // Re-entry guard: each setter used below calls LoadJSon again while JSonIsLoaded is
            // still false.
            if (_inLoading == true)
                return;

            _inLoading = true;
            InheritanceJSonObject value = JsonConvert.DeserializeObject<InheritanceJSonObject>(_inheritanceJSonValue);

            if (value != null)
            {
                InsertionPointX = value.InsertionPointX;
                InsertionPointY = value.InsertionPointY;
                InsertionPointZ = value.InsertionPointZ;

                // Each GUID is looked up in Attributes; a null, unknown or non-parameter GUID
                // leaves the link null.
                FeatureTypeAttributeZ = GetFeatureTypeAttribute(value.FeatureTypeAttributeZGuid);

                FeatureTypeAttributeY = GetFeatureTypeAttribute(value.FeatureTypeAttributeYGuid);

                FeatureTypeAttributeX = GetFeatureTypeAttribute(value.FeatureTypeAttributeXGuid);

                // Lists are replaced only when present in the JSON, so a missing key keeps the
                // current list; the numbers and enums in this block are overwritten
                // unconditionally.
                if (value.Points != null)
                    Points = value.Points;

                if (value.Polylines != null)
                    Polylines = value.Polylines;

                if (value.Surfaces != null)
                    Surfaces = value.Surfaces;

                ArrayGapFirst = value.ArrayGapFirst;
                ArrayDistance = value.ArrayDistance;
                ArrayGap = value.ArrayGap;

                if (value.ArrayPolylines != null)
                    ArrayPolylines = value.ArrayPolylines;

                if (value.ArraySurfaces != null)
                    ArraySurfaces = value.ArraySurfaces;

                if (value.Sections != null)
                    Sections = value.Sections;

                if (value.SectionHoles != null)
                    SectionHoles = value.SectionHoles;

                SectionRadiusInner = value.SectionRadiusInner;

                // Rebuilds each point's attribute links from its stored GUIDs; a GUID with no
                // matching attribute, or one matching a non-parameter attribute, is dropped.
                foreach (var p in Points)
                {
                    foreach (var g in p.AttributeParamAttributeGuids)
                    {
                        FeatureTypeAttribute attribute = Attributes.FirstOrDefault(a => a.AttributeGuid == g);
                        if (attribute != null)
                            if (attribute is FeatureTypeAttributeParam attributeParam)
                                p.AttributeParams.Add(attributeParam);
                    }
                }
            }
            _inLoading = false;

            JSonIsLoaded = true;
        }

        /// <summary>
        /// Returns null for a null GUID, for no match, and for a match that is not a
        /// FeatureTypeAttributeParam.
        /// </summary>
        private FeatureTypeAttributeParam GetFeatureTypeAttribute(Guid? attributeGuid)
        {
            if (attributeGuid == null)
                return null;

            return Attributes.FirstOrDefault(f => f.AttributeGuid == attributeGuid) as FeatureTypeAttributeParam;
        }
        #endregion

        #region Json file container class
        /// <summary>
        /// The shape of the stored JSON. Lists here are null when their key is absent, which
        /// LoadJSon checks before replacing its own lists.
        /// </summary>
        private class InheritanceJSonObject
        {
            public Guid? FeatureTypeAttributeXGuid { get; set; }
            public Guid? FeatureTypeAttributeYGuid { get; set; }
            public Guid? FeatureTypeAttributeZGuid { get; set; }
            public List<Point3D> Points { get; set; }
            public List<Surface> Surfaces { get; set; }
            public List<Polyline> Polylines { get; set; }
            public List<Polyline> Sections { get; set; }
            public List<Polyline> SectionHoles { get; set; }
            public double SectionRadiusInner { get; set; }
            public double ArrayDistance { get; set; }
            public double ArrayGapFirst { get; set; }
            public double ArrayGap { get; set; }

            public List<Polyline> ArrayPolylines { get; set; }
            public List<Surface> ArraySurfaces { get; set; }
            public InsertionPointXEnum InsertionPointX { get; set; }

            public InsertionPointYEnum InsertionPointY { get; set; }
            public InsertionPointZEnum InsertionPointZ { get; set; }
        }
        #endregion


    }
}
