/*
 * Builds a parametric feature along a chosen 2D polyline. The feature type's unit lines, swept
 * cross-sections, subtracted hole sections and repeated array units are written into a block
 * definition, and a block reference at the polyline's start shows that block in the drawing.
 * CreateParamLine does all of this inside one document lock and one transaction, so each early
 * return or caught exception leaves the drawing database unchanged. It saves the user's UCS before
 * switching it for the polyline's coordinate system. SectionPolyline turns one cross-section
 * outline into a 2D polyline with arc bulges for the sweep. Geometry is built around the origin
 * and carried onto the path by the reference's position.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Exception = System.Exception;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Surface = Autodesk.AutoCAD.DatabaseServices.Surface;

using ValvaVo;
using System.Collections.Generic;
using System.Linq;
using BelleRio;
using System;

namespace GarsaTix
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, everything flows through the parameters
    /// and the active document.
    /// </summary>
    public class CadFeatureParametricLine
    {
        /// <summary>
        /// Creates the block definition, or rebuilds it when blockReferenceObjectId points at an
        /// existing reference, then places or moves the reference. pathObjectId must be a Polyline,
        /// and the view model's X, Y and Z attribute parameters must be set, because their Value
        /// properties are read without null checks.
        /// </summary>
        public static void CreateParamLine(FeatureParametric featureParametric, FeatureParamViewModel featureParamViewModel, ObjectId pathObjectId, ObjectId blockReferenceObjectId, CadLayer layer)//base can be any end element or container element
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed = doc.Editor;
            // A feature type of any other kind returns before anything is locked or opened, so
            // nothing in the drawing changes.
            if (!(featureParametric.FeatureType is FeatureTypeParametric ftype))
                return;

            //insersionPointY has a fixed value MidY
            featureParamViewModel.InsertionPointY = FeatureTypeParametric.InsertionPointYEnum.Center;

            // Flattens the view model's attribute values into FeatureAttributeParam objects. Every
            // later Pto2d, Pto3d, Pto2dXZ and X call uses this list to resolve vertex coordinates.
            var aps = new List<FeatureAttributeParam>();
            foreach (FeatureParamViewModel.AttributeParamViewModel fa in featureParamViewModel.Attributes.OfType<FeatureParamViewModel.AttributeParamViewModel>().ToList())
            {
                aps.Add(new FeatureAttributeParam
                {
                    AttributeTypeGuid = fa.AttributeTypeGuid,
                    Value = fa.Value,
                });
            }

            // Locking is needed because the method writes to the database from outside a command
            // context.
            using (doc.LockDocument())//works!
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // Saved before any change so the user's UCS can be put back on the later
                    // return paths and in the catch block.
                    var currentCs = ed.CurrentUserCoordinateSystem;
                    try
                    {
                        // Anything other than a Polyline, including other curve types, gets a
                        // message and returns. The transaction is then disposed without a commit,
                        // so nothing is written.
                        if (!(tr.GetObject(pathObjectId, OpenMode.ForRead) is Curve curve) || !(curve is Polyline path))
                        {
                            ed.WriteMessage("\nStøtter ikke denne entiteten.");
                            return;
                        }

                        // Cad gives access to the helper and 3D layers used below; CreateLayer
                        // makes sure the feature's own layer exists before the reference is put on
                        // it.
                        var cad = new Cad(tr, db);
                        Cad.CreateLayer(tr, db, layer);
                        // The source path is moved onto the helper layer, which needs the write
                        // upgrade because it was opened ForRead.
                        if (path.Layer != cad.LayerHelp.Name)
                        {
                            path.UpgradeOpen();
                            path.Layer = cad.LayerHelp.Name;
                        }

                        // Switched to the path's coordinate system while the geometry is built; it
                        // is switched again further on and restored at the end.
                        ed.CurrentUserCoordinateSystem = Cad.GetPolylineCoordSystem(path);

                        ObjectId blockId = ObjectId.Null;
                        BlockReference blockReference = null;

                        // With an existing reference, its block definition is reused, so a second
                        // call rebuilds the same block instead of adding a new one.
                        if (blockReferenceObjectId != ObjectId.Null)
                        {
                            blockReference = tr.GetObject(blockReferenceObjectId, OpenMode.ForWrite) as BlockReference;
                            if (blockReference != null)
                                blockId = blockReference.BlockTableRecord;
                        }

                        //brukes for å flytte ...
                        var polylineStartPoint2d = path.GetPoint2dAt(0);

                        //input curve needs to be in wcs
                        var polylineStartPoint3d = new Point3d(polylineStartPoint2d.X, polylineStartPoint2d.Y, 0);

                        // Opened ForWrite because a new block record may be added.
                        var blockTable = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                        if (blockTable != null)
                        {
                            BlockTableRecord blockTableRecord;

                            //update the block or create it?
                            //hvis blockId eksisterer, fjern alle elementene i blokken
                            if (blockTable.Has(blockId))
                            {
                                // Reached only when the reference's definition is found in the
                                // block table; a null cast restores the UCS and returns without
                                // committing.
                                blockTableRecord = tr.GetObject(blockId, OpenMode.ForWrite) as BlockTableRecord;

                                if (blockTableRecord == null)
                                {
                                    ed.CurrentUserCoordinateSystem = currentCs;
                                    return;
                                }

                                // Empties the existing definition before regeneration. Only
                                // solids, polylines, lines and surfaces are erased; any other
                                // entity type in the record is kept.
                                foreach (var objectId in blockTableRecord)
                                {
                                    var entity = tr.GetObject(objectId, OpenMode.ForWrite);
                                    switch (entity)
                                    {
                                        case Solid3d solid3d:
                                            solid3d.Erase(true);
                                            break;

                                        case Polyline polyline:
                                            polyline.Erase(true);
                                            break;

                                        case Line line:
                                            line.Erase(true);
                                            break;

                                        case Surface surface:
                                            surface.Erase();
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // New definitions get the fixed prefix plus a fresh GUID, so two
                                // features never share a block name.
                                const string blockNamePrefix = "TORTAZO_";
                                var name = blockNamePrefix + Guid.NewGuid().ToString();
                                blockTableRecord = new BlockTableRecord { Name = name };

                                //opprette blokken
                                blockTable.UpgradeOpen();
                                blockTable.Add(blockTableRecord);
                                tr.AddNewlyCreatedDBObject(blockTableRecord, true);

                                // Runs only when the block is first created; a rebuilt block keeps
                                // whatever this added earlier, since the erase loop skips other
                                // entity types.
                                Cad.SetBlockAttributes(featureParamViewModel, blockTableRecord, tr, db);
                            }

                            // Side offset of the path from the insertion choice. Example: X = 200
                            // gives -100 for Left, 100 for Right and 0 for Center.
                            var insertionPointX = 0d;
                            if (featureParamViewModel.InsertionPointX == FeatureTypeParametric.InsertionPointXEnum.Left)
                                insertionPointX = -featureParamViewModel.AttributeParamX.Value / 2;
                            else if (featureParamViewModel.InsertionPointX == FeatureTypeParametric.InsertionPointXEnum.Right)
                                insertionPointX = featureParamViewModel.AttributeParamX.Value / 2;

                            // Read before AttributeParamY.Value is overwritten with the path
                            // length below. Line segments at the far end are therefore shifted by
                            // the old Y value, not the new length.
                            var insertionPointY = -featureParamViewModel.AttributeParamY.Value;

                            // Height of the path above the feature's base. Example: Z = 60 gives
                            // -30 for Bottom, 30 for Top and 0 otherwise.
                            var insertionPointZ = 0d;
                            if (featureParamViewModel.InsertionPointZ == FeatureTypeParametric.InsertionPointZEnum.Bottom) 
                                insertionPointZ = -featureParamViewModel.AttributeParamZ.Value / 2; 
                            else if (featureParamViewModel.InsertionPointZ == FeatureTypeParametric.InsertionPointZEnum.Top)
                                insertionPointZ = featureParamViewModel.AttributeParamZ.Value /2 ;

                            // The sweep path is the source polyline offset sideways by
                            // insertionPointX. These offset curves are never appended to the
                            // database; they are only used as geometry.
                            var offsetCurves = path.GetOffsetCurves(insertionPointX);

                            Polyline innerPath = null;

                            // If the offset yields several polylines, the last one wins as
                            // innerPath.
                            foreach (Entity entity in offsetCurves)
                            {
                                if (entity is Polyline polyline)
                                {
                                    polyline.Normal = new Vector3d(0, 0, 1);
                                    polyline.Elevation = insertionPointZ;
                                    polyline.Color = Color.FromColor(System.Drawing.Color.Red);

                                    // Normal, elevation and colour are set before filleting, so
                                    // the fillets are made on the lifted curve.
                                    innerPath = polyline;

                                    //apply fillets if any
                                    if (ftype.SectionRadiusInner > 0)
                                    {
                                        // Fillet radius is half the width plus the inner section
                                        // radius. Example: X = 200 and SectionRadiusInner = 10
                                        // fillet every corner with 110.
                                        var insetoffset = featureParamViewModel.AttributeParamX.Value/2 + ftype.SectionRadiusInner;
                                        innerPath.FilletAll(insetoffset);
                                    }

                                    // The feature's Y attribute becomes the filleted path length.
                                    // That is why insertionPointY had to be computed earlier.
                                    featureParamViewModel.AttributeParamY.Value = innerPath.Length;
                                    ed.CurrentUserCoordinateSystem = Cad.GetPolylineCoordSystem(innerPath);
                                }
                            }

                            // No polyline came out of the offset, so there is nothing to sweep.
                            // The UCS is restored and the transaction is dropped uncommitted.
                            if (innerPath == null)
                            {
                                ed.CurrentUserCoordinateSystem = currentCs;
                                return;
                            }

                            //move polyline to origo before extrude
                            var toOrigin = polylineStartPoint3d.GetVectorTo(Point3d.Origin);
                            // Shifts the sweep path so the source polyline's start lands on the
                            // origin. Block content is built around the origin, and the reference
                            // later placed at path.StartPoint carries it back onto the path.
                            innerPath.TransformBy(Matrix3d.Displacement(toOrigin));

                            //build the unit lines yyy
                            var arrayAttributeId = featureParamViewModel.AttributeParamY.AttributeTypeGuid;
                            // Each segment of each feature-type polyline is drawn according to
                            // which of its two ends depend on the Y attribute. The wrap-around
                            // segment from the last vertex to the first is drawn only when the
                            // polyline is closed.
                            foreach (ValvaVo.Polyline cadPolyline in ftype.Polylines)
                            {
                                for (var i = 0; i < cadPolyline.Vertices.Count; i++)
                                {
                                    var vertex = cadPolyline.Vertices[i];
                                    var point1FeaturePoint3d = vertex.Point3D;

                                    Point3D point2FeaturePoint3D;
                                    if (i + 1 < cadPolyline.Vertices.Count)
                                        point2FeaturePoint3D = cadPolyline.Vertices[i + 1].Point3D;
                                    else
                                    {
                                        if (!cadPolyline.IsClosed)
                                            continue;

                                        point2FeaturePoint3D = cadPolyline.Vertices.First().Point3D;
                                    }


                                    // Dependence on the Y attribute decides where a segment goes.
                                    // Neither end dependent puts it at the path start, both ends
                                    // dependent put it at the path end, and a mix stretches it
                                    // along the whole path.
                                    var point1isArrayY = point1FeaturePoint3d.IsAttributeTypeDependence(arrayAttributeId);
                                    var point2isArrayY = point2FeaturePoint3D.IsAttributeTypeDependence(arrayAttributeId);

                                    //endpoint is non arrayY, no need to extend polyline

                                    if (!point1isArrayY && !point2isArrayY)
                                    {
                                        // Segment placed at the path start. The rotation comes
                                        // first, by the tangent angle plus 90 degrees, then the
                                        // move to startPoint. Local (0,-1) ends up pointing along
                                        // the path tangent, so the feature's negative Y runs
                                        // forward along the path.
                                        var startPoint = innerPath.StartPoint;
                                        var firstDerivative = innerPath.GetFirstDerivative(innerPath.GetParameterAtPoint(startPoint));
                                        var zPlane = new Plane(Point3d.Origin, Vector3d.ZAxis);
                                        var angle = firstDerivative.AngleOnPlane(zPlane);
                                        angle = angle + Math.PI / 2;
                                        var transform = Matrix3d.Displacement(startPoint.GetAsVector()).PostMultiplyBy(
                                            Matrix3d.Rotation(angle, Vector3d.ZAxis, Point3d.Origin));

                                        //Add parameterized polyline - point1XPm
                                        using (var planPolyline = new Polyline())
                                        {
                                            planPolyline.Layer = "0";//!!!
                                            planPolyline.Closed = false;

                                            // No offsets are passed, so the segment keeps its raw
                                            // feature coordinates before the transform.
                                            var p1Pto2d = Cad.Pto2d(point1FeaturePoint3d, aps, 0, 0);
                                            var p2Pto2d = Cad.Pto2d(point2FeaturePoint3D, aps, 0, 0);
                                            planPolyline.AddVertexAt(0, p1Pto2d, 0, 0, 0);
                                            planPolyline.AddVertexAt(1, p2Pto2d, 0, 0, 0);
                                            planPolyline.TransformBy(transform);
                                            planPolyline.Elevation = 0;
                                            blockTableRecord.AppendEntity(planPolyline);
                                            tr.AddNewlyCreatedDBObject(planPolyline, true);
                                        }
                                    }
                                    else if (point1isArrayY && point2isArrayY)
                                    {
                                        // The same placement as the start case, but at the path's
                                        // end point, using the tangent there.
                                        var endpoint = innerPath.EndPoint;
                                        var firstDerivative = innerPath.GetFirstDerivative(innerPath.GetParameterAtPoint(endpoint));
                                        var zPlane = new Plane(Point3d.Origin, Vector3d.ZAxis);
                                        var angle = firstDerivative.AngleOnPlane(zPlane);
                                        angle = angle + Math.PI / 2;

                                        var transform = Matrix3d.Displacement(endpoint.GetAsVector()).PostMultiplyBy(
                                            Matrix3d.Rotation(angle, Vector3d.ZAxis, Point3d.Origin));

                                        using (var planPolyline = new Polyline())
                                        {
                                            planPolyline.Layer = "0";//!!!
                                            planPolyline.Closed = false;

                                            // The Y offset is the negated former Y value, which
                                            // moves these segments from the feature's far end back
                                            // to its local origin before they are placed at the
                                            // path end.
                                            var p1Pto2d = Cad.Pto2d(point1FeaturePoint3d, aps, 0, insertionPointY);
                                            var p2Pto2d = Cad.Pto2d(point2FeaturePoint3D, aps, 0, insertionPointY);

                                            planPolyline.AddVertexAt(0, p1Pto2d, 0, 0, 0);
                                            planPolyline.AddVertexAt(1, p2Pto2d, 0, 0, 0);
                                            planPolyline.TransformBy(transform);
                                            planPolyline.Elevation = 0;
                                            blockTableRecord.AppendEntity(planPolyline);
                                            tr.AddNewlyCreatedDBObject(planPolyline, true);
                                        }
                                    }
                                    else
                                    {
                                        // Mixed segment: point1's resolved X becomes an offset
                                        // distance, and every polyline offset from innerPath by it
                                        // is added to the block, so the line follows the full,
                                        // filleted path.
                                        var x = point1FeaturePoint3d.X(aps);
                                        var offsetCurvesAtX = innerPath.GetOffsetCurves(x);//offset 

                                        foreach (Entity offsetEntity in offsetCurvesAtX)
                                        {
                                            if (offsetEntity is Polyline polyline)
                                            {
                                                // Flattened to elevation 0 with ByLayer colour
                                                // (index 256) on layer 0, unlike the red, raised
                                                // innerPath it was offset from.
                                                polyline.Elevation = 0; //viktig
                                                polyline.ColorIndex = 256;
                                                polyline.Layer = "0";//!!!
                                                blockTableRecord.AppendEntity(offsetEntity);
                                                tr.AddNewlyCreatedDBObject(offsetEntity, true);
                                            }
                                        }
                                    }
                                }
                            }

                            //create section polyline and extrude

                            Solid3d solid = null;

                            // A sweep path needs at least one segment; GetPoint3dAt(1) below also
                            // depends on a second vertex.
                            if (innerPath.NumberOfVertices > 1)
                            {
                                // Section offsets combine the side offset of the path with the
                                // feature's centre offsets. The Z-derived value is passed as
                                // SectionPolyline's second offset.
                                var offsetX = insertionPointX + CadFeatureParametric.OffsetX(featureParamViewModel, ftype, FeatureTypeParametric.InsertionPointXEnum.Center);
                                var offsetY = insertionPointZ + CadFeatureParametric.OffsetZ(featureParamViewModel, ftype, FeatureTypeParametric.InsertionPointZEnum.Center);

                                foreach (ValvaVo.Polyline section in ftype.Sections)
                                {
                                    // Each outline is built in the X–Z plane, closed and given a
                                    // normal along -X. It is then turned about Z by the direction
                                    // of innerPath's first segment, so it stands across the start
                                    // of the path.
                                    var sectionpo = SectionPolyline(section, aps, offsetX, offsetY);
                                    sectionpo.Closed = true;
                                    sectionpo.Normal = new Vector3d(-1, 0, 0);
    
                                    var p = innerPath.GetPoint3dAt(1);

                                    // Only the first segment's direction is used; later bends are
                                    // followed by the sweep itself.
                                    var angle = innerPath.StartPoint
                                        .GetVectorTo(p).AngleOnPlane(innerPath.GetPlane());

                                    sectionpo.TransformBy(Matrix3d.Rotation(angle, Vector3d.ZAxis, Point3d.Origin));

                                    // An outline that yields no region is skipped without a
                                    // message.
                                    var regions = Cad.RegionFromClosedCurve(sectionpo);
                                    if (regions != null)
                                    {
                                        var extrudedSolid = new Solid3d { Layer = cad.LayerTortazo3D.Name, RecordHistory = false };
                                        var acSweepOptions = new SweepOptionsBuilder().ToSweepOptions();

                                        extrudedSolid.CreateSweptSolid(regions, innerPath, acSweepOptions);

                                        // The first swept section becomes the feature solid and
                                        // the only one appended; later sections are united into
                                        // it.
                                        if (solid == null)
                                        {
                                            solid = extrudedSolid;
                                            blockTableRecord.AppendEntity(extrudedSolid);
                                            tr.AddNewlyCreatedDBObject(extrudedSolid, true);
                                        }
                                        else
                                            solid.BooleanOperation(BooleanOperationType.BoolUnite, extrudedSolid);
                                    }
                                }

                                //add inner polylines - chambers
                                foreach (ValvaVo.Polyline section in ftype.SectionHoles)
                                {
                                    // Hole sections are set up like the outer sections but
                                    // extruded with zero taper instead of swept. Each is
                                    // subtracted from the solid; if no section produced a solid,
                                    // the first hole solid becomes the solid.
                                    var sectionpo = SectionPolyline(section, aps, offsetX, offsetY);
                                    sectionpo.Closed = true;
                                    sectionpo.Normal = new Vector3d(-1, 0, 0);

                                    var p = innerPath.GetPoint3dAt(1);

                                    var angle = innerPath.StartPoint.GetVectorTo(p).AngleOnPlane(innerPath.GetPlane());
                                    sectionpo.TransformBy(Matrix3d.Rotation(angle, Vector3d.ZAxis, Point3d.Origin));

                                    var regions = Cad.RegionFromClosedCurve(sectionpo);
                                    if (regions != null)
                                    {
                                        var extrudedSolid = new Solid3d { Layer = cad.LayerTortazo3D.Name, RecordHistory = false };

                                        extrudedSolid.ExtrudeAlongPath(regions, innerPath, 0);

                                        if (solid == null)
                                        {
                                            solid = extrudedSolid;
                                            blockTableRecord.AppendEntity(extrudedSolid);
                                            tr.AddNewlyCreatedDBObject(extrudedSolid, true);
                                        }
                                        else
                                            solid.BooleanOperation(BooleanOperationType.BoolSubtract, extrudedSolid);
                                    }
                                }

                                // Repeated units are generated only when the type has a spacing, a
                                // Y attribute, and a solid was produced.
                                if (ftype.ArrayDistance > 0 || ftype.ArrayGap > 0)
                                {
                                    if (ftype.FeatureTypeAttributeY != null && solid != null)
                                    {
                                        // The earlier insertion offsets are replaced by the centre
                                        // offsets for the array units.
                                        insertionPointZ = CadFeatureParametric.OffsetZ(featureParamViewModel, ftype,
                                            FeatureTypeParametric.InsertionPointZEnum.Center);
                                        insertionPointX = CadFeatureParametric.OffsetX(featureParamViewModel, ftype,
                                            FeatureTypeParametric.InsertionPointXEnum.Center);

                                        var currentPos = 0.0;
                                        // hMove is the distance from a unit's start to its middle.
                                        // Example: ArrayGapFirst 20 and ArrayDistance 100 give
                                        // hMove 70.
                                        var hMove = ftype.ArrayGapFirst + (ftype.ArrayDistance / 2);

                                        // Units are placed while the next whole unit still fits.
                                        // Example: length 1000, gap first 20, distance 100, gap 50
                                        // gives positions 0, 150 … 750 (870 < 1000 stops at 900),
                                        // so there are six units with centres 70, 220 … 820.
                                        while (currentPos + ftype.ArrayGapFirst + ftype.ArrayDistance < innerPath.Length)
                                        {
                                            var unitList = new List<Entity>();

                                            // The unit's centre point on the path; the tangent
                                            // there sets its rotation, as in the unit-line cases.
                                            var moveSection = innerPath.GetPointAtDist(currentPos + hMove);

                                            var firstDerivative = innerPath.GetFirstDerivative(innerPath.GetParameterAtPoint(moveSection));
                                            var zPlane = new Plane(Point3d.Origin, Vector3d.ZAxis);

                                            var angle = firstDerivative.AngleOnPlane(zPlane);
                                            angle = angle + Math.PI / 2;
                                            var transform = Matrix3d.Displacement(moveSection.GetAsVector()).PostMultiplyBy(
                                                Matrix3d.Rotation(angle, Vector3d.ZAxis, Point3d.Origin));

                                            // Each four-point array surface becomes a Face. All
                                            // corners are resolved with the same X, -hMove and Z
                                            // offsets, then turned into a surface for the sculpt.
                                            foreach (ValvaVo.Surface faceSurface in featureParamViewModel.ArraySurfaces)
                                            {
                                                using (var face = new Face(
                                                    Cad.Pto3d(faceSurface.P1, aps, insertionPointX, -hMove, insertionPointZ),
                                                    Cad.Pto3d(faceSurface.P2, aps, insertionPointX, -hMove, insertionPointZ),
                                                    Cad.Pto3d(faceSurface.P3, aps, insertionPointX, -hMove, insertionPointZ),
                                                    Cad.Pto3d(faceSurface.P4, aps, insertionPointX, -hMove, insertionPointZ), true, true, true, true))
                                                {
                                                    face.SetDatabaseDefaults();

                                                    unitList.Add(Autodesk.AutoCAD.DatabaseServices.Surface.CreateFrom(face));
                                                }
                                            }

                                            if (unitList.Any())
                                            {
                                                // The collected surfaces are sculpted into one
                                                // solid, which goes on the 3D layer, is moved to the
                                                // unit's place on the path and is appended to the
                                                // block.
                                                using (var unitSolid3D = new Solid3d())
                                                {
                                                    unitSolid3D.SetDatabaseDefaults();

                                                    var intCol = new IntegerCollection();
                                                    // The empty IntegerCollection is passed as the
                                                    // second argument of CreateSculptedSolid.
                                                    unitSolid3D.CreateSculptedSolid(unitList.ToArray(), intCol);

                                                    unitSolid3D.Layer = cad.LayerTortazo3D.Name;
                                                    unitSolid3D.TransformBy(transform);
                                                    blockTableRecord.AppendEntity(unitSolid3D);
                                                }
                                            }

                                            //add array extra elements
                                            foreach (ValvaVo.Polyline arrayPolyline in ftype.ArrayPolylines)
                                            {
                                                // Extra array polylines keep their own closed flag
                                                // and are placed with the same offsets and transform
                                                // as the unit solid.
                                                using (var planPolyline = new Polyline())
                                                {
                                                    planPolyline.Layer = "0"; //!!!
                                                    planPolyline.Closed = arrayPolyline.IsClosed;
                                                    var index = 0;
                                                    foreach (ValvaVo.Vertex vertex in arrayPolyline.Vertices)
                                                    {
                                                        planPolyline.AddVertexAt(index, Cad.Pto2d(vertex.Point3D, aps, insertionPointX, -hMove), 0, 0, 0);
                                                        index++;
                                                    }

                                                    planPolyline.TransformBy(transform);
                                                    planPolyline.Elevation = 0;
                                                    blockTableRecord.AppendEntity(planPolyline);
                                                }
                                            }

                                            // Advances by gap plus distance. ArrayGapFirst only
                                            // enters through hMove and the loop test.
                                            currentPos += ftype.ArrayGap + ftype.ArrayDistance;
                                        }
                                    }
                                }
                            }

                            // Switched back to the source path's coordinate system before the
                            // reference is placed, since its start point is used as the insertion
                            // point.
                            ed.CurrentUserCoordinateSystem = Cad.GetPolylineCoordSystem(path);


                            //Move block - position is in UCS...
                            var blockInsertPoint = path.StartPoint;

                            // No existing reference was given, so a new one is made in the current
                            // space. Its Position is set in the initializer before the attribute
                            // update runs.
                            if (blockReference == null)
                            {
                                using (blockReference = new BlockReference(Point3d.Origin, blockTableRecord.Id)
                                {
                                    Layer = layer.Name,
                                    Normal = path.Normal,
                                    Position = blockInsertPoint
                                })
                                {
                                    // If the current space does not open as a block table record,
                                    // the reference is still registered with the transaction but
                                    // not appended.
                                    if (tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) is BlockTableRecord currentSpaceRecord)
                                        currentSpaceRecord.AppendEntity(blockReference);
                                    
                                    tr.AddNewlyCreatedDBObject(blockReference, true);

                                    // Links the path to the new reference through XData; this
                                    // needs the ObjectId that only exists after the reference has
                                    // been added.
                                    Cad.AttachXDataToCurve(db, tr, path, blockReference.ObjectId, featureParamViewModel);
                                    Cad.UpdateBlockReferenceAttributes(blockReference, featureParamViewModel, blockTableRecord, tr); //må sette pos først!
                                }
                            }
                            else
                            {
                                // An existing reference is moved to the path start and gets its
                                // XData and attributes refreshed, in the same order as a new one.
                                blockReference.Position = blockInsertPoint;
                                Cad.AttachXDataToCurve(db, tr, path, blockReference.ObjectId, featureParamViewModel);
                                Cad.UpdateBlockReferenceAttributes(blockReference, featureParamViewModel, blockTableRecord, tr); //må sette pos først!
                            }

                            // Restores the user's UCS before the commit on the normal path.
                            ed.CurrentUserCoordinateSystem = currentCs;
                        }

                        // The single commit: every change above, including the path's layer
                        // change, becomes permanent only here.
                        tr.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any exception restores the UCS and prints the error. The transaction is
                        // left uncommitted and disposed, so its changes are rolled back.
                        ed.CurrentUserCoordinateSystem = currentCs;
                        ed.WriteMessage("\nError: " + ex);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a polyline representing a section with optional arcs defined by points and centerPoint3Ds.
        /// </summary>
        /// <param name="section">The original section data</param>
        /// <param name="attributeParams">Attribute values used to resolve the vertex coordinates</param>
        /// <param name="offsetX">Offset to adjust the x-coordinates of the vertices</param>
        /// <param name="offsetZ">Offset to adjust the z-coordinates of the vertices</param>
        private static Polyline SectionPolyline(ValvaVo.Polyline section, List<FeatureAttributeParam> attributeParams, double offsetX, double offsetZ)
        {
            // Builds an open 2D polyline with one vertex per section vertex. The caller closes it,
            // sets its normal and turns it into a region; it is never added to the database here.
            var po = new Polyline();
            po.SetDatabaseDefaults();

            // Each vertex is mapped to 2D from its X and Z after the given offsets are applied.
            for (var j = 0; j < section.Vertices.Count; j++)
            {
                var vertex = section.Vertices[j];
                Point2d startPoint2D = Cad.Pto2dXZ(vertex.Point3D, attributeParams, offsetX, offsetZ);

                double bulge = 0.0;
                // A vertex with a centre point starts an arc that ends at the next vertex. Without
                // a centre point the bulge stays 0 and the segment is straight.
                if (vertex.CenterPoint3D != null) // Check for arc segment
                {
                    var centerPoint2D = Cad.Pto2dXZ(vertex.CenterPoint3D, attributeParams, offsetX, offsetZ);

                    ValvaVo.Vertex nextVertex;
                    // The last vertex wraps to the first, so an arc can also close the outline.
                    if (j >= section.Vertices.Count - 1)
                        nextVertex = section.Vertices.First();
                    else
                        nextVertex = section.Vertices[j + 1];

                    var endPoint2D = Cad.Pto2dXZ(nextVertex.Point3D, attributeParams, offsetX, offsetZ);

                    // Angles of the start and end points measured from the arc centre, each in the
                    // range 0 to 2π.
                    double startAngle = centerPoint2D.GetVectorTo(startPoint2D).Angle;
                    double endAngle = centerPoint2D.GetVectorTo(endPoint2D).Angle;

                    // Normalize the angle arc
                    var arcAngle = endAngle - startAngle;
                    // Keeps the sweep between -π and π, so the shorter arc is used. Example: start
                    // 350° and end 10° give -340°, which becomes +20°, a counter-clockwise arc.
                    if (arcAngle < -Math.PI)
                        arcAngle += 2 * Math.PI;
                    else if (arcAngle > Math.PI)
                        arcAngle -= 2 * Math.PI;

                    // Bulge is tan(angle/4). Example: a counter-clockwise quarter arc (π/2) gives
                    // tan(π/8) ≈ 0.414; a clockwise one gives a negative bulge.
                    bulge = Math.Tan(arcAngle / 4);
                }

                // Vertices are appended in order, so index j matches the section's own vertex
                // order.
                po.AddVertexAt(j, startPoint2D, bulge, 0, 0);
            }

            // The caller owns the returned polyline.
            return po;
        }
    }
}
