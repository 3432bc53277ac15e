/*
 * Builds and maintains the AutoCAD side of a parametric feature, working inside a caller's open
 * Transaction on a given Database. SetBlockAttributes fills a block definition with fixed and
 * feature-driven attribute definitions, creating their layers through CreateLayer.
 * UpdateBlockReferenceAttributes later copies the view model's current values into a block
 * reference, either by editing its existing attribute references or by first creating them from
 * the definition. Helper methods register the application name and attach feature XData to a
 * curve, build regions, derive coordinate systems from a polyline or two points, and turn
 * parametric points into AutoCAD points.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

using ValvaVo;

using BelleRio;

namespace GarsaTix {
    public class Cad {
        /// <summary>
        /// Registered application name written as the first XData entry by AttachXDataToCurve; the
        /// same name is looked up in, and added to, the RegAppTable.
        /// </summary>
        public const string APP_NAME = "TORTAZO_PARAM";

        /// <summary>
        /// Layer description for 3D objects; the constructor creates it in the database if it is
        /// missing.
        /// </summary>
        public CadLayer LayerTortazo3D { get; set; }
        public CadLayer LayerHelp { get; set; }

        /// <summary>
        /// Layer creation goes through the caller's transaction, so the layers exist only if that
        /// transaction is committed.
        /// </summary>
        public Cad(Transaction tr, Database db) {
            LayerTortazo3D = new CadLayer { Name = "TORTAZO3D", Color = 7, Description = "TORTAZO 3D-objekter" };
            LayerHelp = new CadLayer { Name = "E894-", Color = 4, Description = "Hjelpelag elektroteknikk" };
            CreateLayer(tr, db, LayerTortazo3D);
            CreateLayer(tr, db, LayerHelp);
        }

        /// <summary>
        /// Definitions are appended to the record in a fixed order: three hidden catalogue fields,
        /// the visible ID number, three hidden location fields, the visible DIV text, three hidden
        /// electrical and price fields, then one hidden definition per feature attribute. The
        /// record must already be open for write.
        /// </summary>
        public static void SetBlockAttributes(FeatureParamViewModel featureParamViewModel, BlockTableRecord blockTableRecord, Transaction tr, Database db) {
            // Oppsett av attributter
            #region Attributter
            // Layer for legend (attributter ikke synlige)
            CadLayer cadLayerHelp = new CadLayer { Name = "E894-", Color = 4, Description = "Hjelpelag elektroteknikk", };

            CreateLayer(tr, db, cadLayerHelp);

            // Hidden definitions are stacked downwards from 0 in 3.75-unit steps: PRODUKT_NAVN at
            // 0, NS_KODE at -3.75, TILLEGGSKODE at -7.5.
            double yPos = 0.00; // Starting position

            TextStyleTable textStyleTable = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
            TextStyleTableRecord iso;
            // The text style is used only by the two visible definitions; "Standard" is the
            // fallback when "ISOCP" is absent.
            if (textStyleTable.Has("ISOCP")) {
                iso = (TextStyleTableRecord)tr.GetObject(textStyleTable["ISOCP"], OpenMode.ForRead);
            } else {
                iso = (TextStyleTableRecord)tr.GetObject(textStyleTable["Standard"], OpenMode.ForRead);
            }

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "PRODUKT_NAVN", "Produktnavn")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "NS_KODE", "NS-kode")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "TILLEGGSKODE", "Tilleggskode")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            // Layer for ID
            CadLayer cadLayerId = new CadLayer { Name = "E8541", Color = 7, Description = "Attributt ID-nr" };

            CreateLayer(tr, db, cadLayerId);

            // ID-NUMMER sits at a fixed point, but yPos is still decremented, so that slot stays
            // empty. ROM therefore lands at -15 rather than -11.25.
            using (AttributeDefinition attDef = AttributeDefinition(new Point3d(0.00, 238.457, 0.00), iso, cadLayerId, "ID-NUMMER", "ID-nr.")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "ROM", "Romnr.")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "ALT_ROM", "Alternativt romnr.")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "KURS-ID", "Kurs ID")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            // Layer for Diverse
            CadLayer cadLayerDiv = new CadLayer { Name = "E8542", Color = 7, Description = "Attributt Diverse" };

            CreateLayer(tr, db, cadLayerDiv);

            // DIV is also placed at a fixed point while still consuming one 3.75 step of the
            // hidden stack.
            using (AttributeDefinition attDef = AttributeDefinition(new Point3d(243.1132, -61.5077, 0.00), iso, cadLayerDiv, "DIV", "Diverse")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "EL_NUMMER", "EL-nr.")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "PRIS", "Pris produkt")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, "MONT_PRIS", "Pris montasje")) blockTableRecord.AppendEntity(attDef);
            yPos -= 3.75;

            // Each feature attribute becomes a hidden definition tagged with its ShortName and
            // carrying its current value as default text. Numeric values use invariant culture, so
            // 12.5 is written as "12.5" whatever the machine locale. Any other attribute subtype
            // gets empty text.
            foreach (FeatureParamViewModel.AttributeViewModel a in featureParamViewModel.Attributes) {
                string textString = string.Empty;
                if (a is FeatureParamViewModel.AttributeParamViewModel attributeParameterViewModel) textString = attributeParameterViewModel.Value.ToString(CultureInfo.InvariantCulture);
                else if (a is FeatureParamViewModel.AttributeStringViewModel attributeStringViewModel) textString = attributeStringViewModel.Value;

                using (AttributeDefinition attDef = AttributeDefinitionInvisible(yPos, cadLayerHelp, a.ShortName, a.AttributeTypeName, textString)) blockTableRecord.AppendEntity(attDef);
                yPos -= 3.75;
            }
            #endregion
        }

        /// <summary>
        /// Attributt definition for usynlige attributter. Også attributter som ikke skal vises, men brukes i beregninger (f.eks. volum og overflatearealet)
        /// </summary>
        /// <param name="y"></param>
        /// <param name="layerParam"></param>
        /// <param name="tag"></param>
        /// <param name="prompt"></param>
        /// <param name="textString"></param>
        /// <returns></returns>
        private static AttributeDefinition AttributeDefinitionInvisible(double y, CadLayer layerParam, string tag, string prompt, string textString = "") {
            return new AttributeDefinition {
                Position = new Point3d(0.00, y, 0.00),
                Verifiable = false,
                Prompt = prompt,
                Tag = tag,
                TextString = textString,
                Height = 2.5,
                Layer = layerParam.Name,
                Justify = AttachmentPoint.MiddleLeft,
                Invisible = true,
                AlignmentPoint = new Point3d(0.00, y, 0.00),
            };
        }

        /// <summary>
        /// Visible definitions use height 125 with the given style. The alignment point starts at
        /// the origin, which UpdateAttributeReference treats as "not placed yet" for DIV and
        /// ID-NUMMER.
        /// </summary>
        private static AttributeDefinition AttributeDefinition(Point3d position, TextStyleTableRecord textStyle, CadLayer layerParam, string tag, string prompt, string textString = "") {
            return new AttributeDefinition {
                Position = position,
                Verifiable = false,
                Prompt = prompt,
                Tag = tag,
                TextString = textString,
                TextStyleId = textStyle.Id,
                Height = 125,
                Layer = layerParam.Name,
                Justify = AttachmentPoint.MiddleLeft,
                Invisible = false,
                AlignmentPoint = new Point3d(0.00, 0.00, 0.00),
            };
        }

        /// <summary>
        /// Oppdaterer attributter
        /// </summary>
        /// <param name="blockReference"></param>
        /// <param name="featureParamViewModel"></param>
        /// <param name="blockTableRecord"></param>
        /// <param name="tr"></param>
        public static void UpdateBlockReferenceAttributes(BlockReference blockReference, FeatureParamViewModel featureParamViewModel, BlockTableRecord blockTableRecord, Transaction tr) {
            // The attributes are materialised once so every attribute reference searches the same
            // list.
            List<FeatureParamViewModel.AttributeViewModel> attributes = featureParamViewModel.Attributes.ToList();

            // A missing record, or one without attribute definitions, leaves the reference
            // untouched.
            if (blockTableRecord == null || !blockTableRecord.HasAttributeDefinitions) return;


            // Iterate through the AttributeReferences in the BlockReference
            if (blockReference.AttributeCollection.Count > 0) {
                foreach (ObjectId attRefId in blockReference.AttributeCollection) {
                    // References are opened for write because UpdateAttributeReference may change
                    // their text or alignment point.
                    AttributeReference attRef = tr.GetObject(attRefId, OpenMode.ForWrite) as AttributeReference;
                    if (attRef == null) continue;

                    // Loop through the AttributeViewModels to find a match
                    UpdateAttributeReference(featureParamViewModel, attributes, attRef, blockReference.Position);
                }
            } else {
                // If no attribute collection exists, create attribute references from block definition
                foreach (ObjectId id in blockTableRecord) {
                    DBObject dbObj = tr.GetObject(id, OpenMode.ForRead);
                    if (!(dbObj is Autodesk.AutoCAD.DatabaseServices.AttributeDefinition)) continue;
                    AttributeDefinition attDef = dbObj as AttributeDefinition;
                    if (attDef.Constant) continue;

                    using (AttributeReference attRef = new AttributeReference()) {
                        // SetAttributeFromBlock copies the definition's tag, text and placement,
                        // transformed by the reference's insertion transform, before the view
                        // model values are applied.
                        attRef.SetAttributeFromBlock(attDef, blockReference.BlockTransform);
                        UpdateAttributeReference(featureParamViewModel, attributes, attRef, blockReference.Position);
                        blockReference.AttributeCollection.AppendAttribute(attRef);
                        tr.AddNewlyCreatedDBObject(attRef, true);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first list entry that decides the tag is applied, because every branch breaks.
        /// A ShortName match sets the value text. When the first entry checked does not match and
        /// the tag is one of the reserved tags, the reserved handling runs at once. An empty
        /// attribute list changes nothing, not even the reserved tags.
        /// </summary>
        private static void UpdateAttributeReference(FeatureParamViewModel featureParamViewModel, List<FeatureParamViewModel.AttributeViewModel> attributes, AttributeReference attributeReference, Point3d position) {
            foreach (var a in attributes) {
                if (string.Compare(a.ShortName, attributeReference.Tag, StringComparison.OrdinalIgnoreCase) == 0) {
                    if (a is FeatureParamViewModel.AttributeParamViewModel attributeParameterViewModel) attributeReference.TextString = attributeParameterViewModel.Value.ToString(CultureInfo.InvariantCulture);
                    else if (a is FeatureParamViewModel.AttributeStringViewModel attributeStringViewModel) attributeReference.TextString = attributeStringViewModel.Value;
                    break;
                } else if (string.Compare(attributeReference.Tag, "PRODUKT_NAVN", StringComparison.OrdinalIgnoreCase) == 0) {
                    // The product name is rebuilt from the feature's Name template each time, so
                    // earlier substitutions never accumulate.
                    attributeReference.TextString = UpdateTextString(featureParamViewModel.Name, attributes);
                    break;
                } else if (string.Compare(attributeReference.Tag, "DIV", StringComparison.OrdinalIgnoreCase) == 0) {
                    // An alignment point other than the origin is kept, so a DIV text the user has
                    // moved stays where it is. A fresh one is placed 500 units above the insertion
                    // point.
                    if (attributeReference.AlignmentPoint != Point3d.Origin) break;
                    attributeReference.AlignmentPoint = position.Add(new Vector3d(0, 500, 0));
                    break;
                } else if (string.Compare(attributeReference.Tag, "ID-NUMMER", StringComparison.OrdinalIgnoreCase) == 0) {
                    // The same rule applies to the ID number, which is placed 500 units below the
                    // insertion point, e.g. insertion point (1000, 2000, 0) gives (1000, 1500, 0).
                    if (attributeReference.AlignmentPoint != Point3d.Origin) break;
                    attributeReference.AlignmentPoint = position.Add(new Vector3d(0, -500, 0));
                    break;
                }
            }
        }

        /// <summary>
        /// Placeholders are written as the ShortName in square brackets and matched without regard
        /// to case. For example, a name "Boks [L]x[B]" with L = 300.4 and B = 199.6 becomes "Boks
        /// 300x200".
        /// </summary>
        private static string UpdateTextString(string name, List<FeatureParamViewModel.AttributeViewModel> attributes) {
            foreach (var a in attributes.OfType<FeatureParamViewModel.AttributeParamViewModel>()) {
                string key = $@"\[{a.ShortName}\]";
                // "F0" rounds numeric values to whole numbers with invariant culture, so the name
                // never contains decimals.
                string value = a.Value.ToString("F0", CultureInfo.InvariantCulture);
                name = Regex.Replace(name, key, value, RegexOptions.IgnoreCase);
            }

            // String attributes are substituted after numeric ones, so if two attributes share a
            // ShortName, the numeric value wins.
            foreach (var a in attributes.OfType<FeatureParamViewModel.AttributeStringViewModel>()) {
                string key = $@"\[{a.ShortName}\]";
                string value = a.Value;
                name = Regex.Replace(name, key, value, RegexOptions.IgnoreCase);
            }

            return name;
        }

        /// <summary>
        /// Returns a matrix that maps the world axes onto a frame at the polyline's start point.
        /// Its X axis runs along the first segment and its Z axis is the polyline normal. The
        /// polyline therefore needs at least two vertices, and its first segment must have nonzero
        /// length.
        /// </summary>
        public static Matrix3d GetPolylineCoordSystem(Polyline polyline) {
            Point3d st = polyline.StartPoint;
            Vector3d normal = polyline.Normal;
            // vcx is not normalised; AlignCoordinateSystem takes the axis directions from the
            // given vectors.
            Vector3d vcx = st.GetVectorTo(polyline.GetPoint3dAt(1));
            Vector3d vcy = normal.CrossProduct(vcx);
            // Make coordinate system that has origin
            // at start point, normal as Z axis and the
            // X axis pointing along the first line segment.
            return Matrix3d.AlignCoordinateSystem(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, st, vcx, vcy, normal);
        }

        /// <summary>
        /// Sets the active document's UCS so that its origin is pt1 and its X axis points towards
        /// pt2, keeping the current UCS Z axis where possible. The two points must differ for the X
        /// direction to be defined.
        /// </summary>
        public static void SetUcsBy2Points(Point3d pt1, Point3d pt2) {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            CoordinateSystem3d cs = ed.CurrentUserCoordinateSystem.CoordinateSystem3d;

            Vector3d zaxis = cs.Zaxis;

            Vector3d xaxis = pt1.GetVectorTo(pt2).GetNormal();
            Vector3d yaxis;

            // When the new X axis is parallel to the current Z axis, Z x X would be zero. The
            // current Y axis is kept instead and Z is rebuilt as X x Y.
            if (xaxis.IsEqualTo(zaxis) || xaxis.IsEqualTo(-zaxis)) {
                yaxis = cs.Yaxis;

                // The Zaxis will then be the calculated xaxis.
                // Note: we are using the swapped value, since this is the one we will use for the coordinate system.
                zaxis = xaxis.CrossProduct(yaxis).GetNormal();
            } else {
                yaxis = zaxis.CrossProduct(xaxis).GetNormal();
            }

            // The columns of the matrix are the X, Y and Z axes followed by the origin, giving a
            // row-major 4x4 affine transform.
            Matrix3d mat = new Matrix3d(new double[] {
                      xaxis.X, yaxis.X, zaxis.X, pt1.X,
                      xaxis.Y, yaxis.Y, zaxis.Y, pt1.Y,
                      xaxis.Z, yaxis.Z, zaxis.Z, pt1.Z,
                      0.00, 0.00, 0.00, 1.00 });

            ed.CurrentUserCoordinateSystem = mat;
        }

        /// <summary>
        /// Converts one closed curve into exactly one Region. Open curves are rejected before
        /// CreateFromCurves is called, and getting no region or more than one region also throws.
        /// </summary>
        public static Region RegionFromClosedCurve(Curve curve) {
            if (!curve.Closed) {
                throw new ArgumentException("Curve must be closed.");
            }

            // CreateFromCurves takes a collection, so the single curve is wrapped in one.
            DBObjectCollection objs = new DBObjectCollection { curve };

            // Before using the objs, re-assing it to the DBObjectCollection constructed by CreateFromCurves.
            using (objs = Region.CreateFromCurves(objs)) {
                if (objs == null || objs.Count == 0) {
                    throw new InvalidOperationException("Failed to create regions");
                } else if (objs.Count > 1) {
                    throw new InvalidOperationException("Multiple regions created");
                }

                return objs.Cast<Region>().First();
            }
        }

        /// <summary>
        /// Returns the layer's ObjectId, creating it with the given name, ACI colour and
        /// description when it does not exist. An existing layer's colour and description are left
        /// unchanged.
        /// </summary>
        public static ObjectId CreateLayer(Transaction tr, Database db, CadLayer layer, bool? isFrozen = null) {
            using (LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)) {
                // Check and create layer
                if (lt.Has(layer.Name)) {
                    ObjectId layerId = lt[layer.Name];

                    if (tr.GetObject(layerId, OpenMode.ForRead) is LayerTableRecord ltr) {
                        // For an existing frozen or hidden layer, the frozen state is changed only
                        // when isFrozen is given; IsHidden itself is never changed here. All
                        // callers in this class pass no isFrozen value.
                        if (ltr.IsFrozen || ltr.IsHidden) {
                            // Unfreeze/show layer
                            ltr.UpgradeOpen();
                            if (isFrozen != null) ltr.IsFrozen = (bool)isFrozen;
                        }
                        return layerId;
                    }
                    return lt[layer.Name];

                } else {
                    LayerTableRecord ltr = new LayerTableRecord {
                        Name = layer.Name,
                        Color = Color.FromColorIndex(ColorMethod.ByAci, (short)layer.Color),
                    };
                    ltr.Description = layer.Description;

                    // The table is upgraded to write only on this path, so looking up an existing
                    // layer needs only read access.
                    lt.UpgradeOpen();
                    ObjectId layerId = lt.Add(ltr);
                    tr.AddNewlyCreatedDBObject(ltr, true);

                    return layerId;
                }
            }
        }

        /// <summary>
        /// Attaches extended data to the curve: the block reference, the feature and its insertion points.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        public static void AttachXDataToCurve(Database db, Transaction tr, Curve curve, ObjectId blockObjectId, FeatureParamViewModel featureParamViewModel) {
            // Open the Registered Application table for read
            RegAppTable rat = tr.GetObject(db.RegAppTableId, OpenMode.ForRead) as RegAppTable;

            // XData may only use a registered application name, so the name is added to the
            // RegAppTable the first time it is needed.
            if (rat != null && !rat.Has(APP_NAME)) {
                // Check to see if the Registered Application "APP_NAME" is present...
                using (RegAppTableRecord ratr = new RegAppTableRecord()) {
                    // Add the new registered application if not present
                    ratr.Name = APP_NAME;
                    rat.UpgradeOpen();
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }
            }

            // Create xdata for the extended data
            using (ResultBuffer rb = new ResultBuffer()) {
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, APP_NAME));
                // A handle is stored rather than an ObjectId because handles persist in the saved
                // drawing while ObjectIds are valid only for the session.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, blockObjectId.Handle));
                // The "N" format writes the GUID as 32 hex digits without hyphens or braces.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, featureParamViewModel.FeatureGuid.ToString("N")));
                // Insertion coordinates are stored as 16-bit integers, so fractional parts are
                // dropped, e.g. 1234.9 is stored as 1234.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, (short)featureParamViewModel.InsertionPointX));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, (short)featureParamViewModel.InsertionPointY));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, (short)featureParamViewModel.InsertionPointZ));

                // Append the extended data to the curve
                if (tr.GetObject(curve.ObjectId, OpenMode.ForWrite) is Entity entity) {
                    // Assigning XData replaces any earlier XData this application attached to the
                    // curve.
                    entity.XData = rb;
                }
            }
        }


        /// <summary>
        /// The point's X, Y and Z are resolved against the attribute parameters, then the offsets
        /// are added, e.g. X 100 with offsetX 50 gives 150.
        /// </summary>
        public static Point3d Pto3d(Point3D p, List<FeatureAttributeParam> attributeParams, double offsetX, double offsetY, double offsetZ) => new Point3d(p.X(attributeParams) + offsetX, p.Y(attributeParams) + offsetY, p.Z(attributeParams) + offsetZ);
        /// <summary>
        /// Drops Z, giving a plan (XY) point.
        /// </summary>
        public static Point2d Pto2d(Point3D p, List<FeatureAttributeParam> attributeParams, double offsetX, double offsetY) => new Point2d(p.X(attributeParams) + offsetX, p.Y(attributeParams) + offsetY);

        /// <summary>
        /// Maps the parametric Z into the 2D point's Y, for profiles drawn in the XZ plane.
        /// </summary>
        public static Point2d Pto2dXZ(Point3D p, List<FeatureAttributeParam> attributeParams, double offsetX, double offsetZ) => new Point2d(p.X(attributeParams) + offsetX, p.Z(attributeParams) + offsetZ);
        public static Point2d Pto2dXZ(Point3D p, List<FeatureAttributeParam> attributeParams) => new Point2d(p.X(attributeParams), p.Z(attributeParams));
    }
}
