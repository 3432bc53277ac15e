/*
 * Builds a parametric 3D feature as an AutoCAD block definition and lets the user place copies of
 * it by dragging. CreateParamObject first computes X, Y and Z offsets from the view model's
 * dimension attributes and insertion choices. Inside one locked document and one transaction it
 * builds the block only when no block of that name exists: a sculpted solid, repeated solid copies
 * united into it, and 2D outlines. It then runs a jig loop that adds one block reference per
 * accepted placement. Every geometry point goes through Cad.Pto3d or Cad.Pto2d with the same
 * attribute list and offsets.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using ValvaVo;
using BelleRio;
using System.Collections.Generic;
using System.Linq;
using Model = ValvaVo;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Surface = Autodesk.AutoCAD.DatabaseServices.Surface;

// AutoCAD .NET API:
// https://help.autodesk.com/view/OARX/2026/ENU/?guid=OARX-RefManDotNet

namespace GarsaTix
{
    /// <summary>
    /// Has no state of its own; every member is static and works only on the arguments and the
    /// active document.
    /// </summary>
    public class CadFeatureParametric
    {
        /// <summary>
        /// The layer argument is created in the drawing and given to each placed reference, while
        /// the block's contents go on other layers. Nothing is returned: errors are reported on the
        /// command line and the transaction is then left uncommitted.
        /// </summary>
        public static void CreateParamObject(FeatureParametric featureParametric, FeatureParamViewModel featureParamViewModel, CadLayer layer)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = doc.Database;

            // The UCS is read once, before the jig starts, and later sets both the reference
            // normal and the placement transform.
            Matrix3d ucs = doc.Editor.CurrentUserCoordinateSystem;
            // A feature whose type is not parametric is ignored without a message, and nothing is
            // drawn or inserted.
            FeatureTypeParametric? featureTypeParametric = featureParametric.FeatureType as FeatureTypeParametric;
            if (featureTypeParametric is null)
                return;

            // UniqueName serves as the block table key, so two calls with the same name share one
            // definition.
            string blockName = featureParamViewModel.UniqueName;

            List<Entity> solids = new List<Entity>();

            List<FeatureAttributeParam> attributes = new List<FeatureAttributeParam>();
            // Only attributes of the AttributeParamViewModel kind are copied, keeping just their
            // type GUID and value for the point conversions.
            foreach (FeatureParamViewModel.AttributeParamViewModel item in featureParamViewModel.Attributes.OfType<FeatureParamViewModel.AttributeParamViewModel>().ToList())
                attributes.Add(new FeatureAttributeParam { AttributeTypeGuid = item.AttributeTypeGuid, Value = item.Value });

            // No insertion point is passed, so each offset uses the view model's own insertion
            // choice. The offsets are computed once and reused for every surface, array copy and
            // polyline.
            double offsetX = OffsetX(featureParamViewModel, featureTypeParametric);
            double offsetY = OffsetY(featureParamViewModel, featureTypeParametric);
            double offsetZ = OffsetZ(featureParamViewModel, featureTypeParametric);

            // The document is locked so the database can be changed while the transaction is open.
            using (doc.LockDocument())
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    // Any exception skips the Commit below. Disposing an uncommitted transaction
                    // aborts it, so a partly built block is discarded.
                    try
                    {
                        // If the block table cannot be read, nothing is built or inserted, yet the
                        // empty transaction is still committed.
                        if (acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) is BlockTable acBlkTbl)
                        {
                            Cad cad = new Cad(acTrans, acCurDb);
                            // The target layer is created in the drawing before any geometry, but
                            // it is assigned only to the references placed later.
                            Cad.CreateLayer(acTrans, acCurDb, layer);

                            ObjectId blkRecId;
                            // The definition is built only the first time. If the name already
                            // exists, the stored block is reused unchanged and this call's
                            // surfaces and attributes are ignored.
                            if (!acBlkTbl.Has(blockName))
                            {
                                using (BlockTableRecord acBlkTblRec = new BlockTableRecord())
                                {
                                    acBlkTblRec.Name = blockName;
                                    acBlkTblRec.Origin = new Point3d(0, 0, 0);

                                    // The table was opened for read, so it must be upgraded before
                                    // a record can be added to it.
                                    acBlkTbl.UpgradeOpen();
                                    acBlkTbl.Add(acBlkTblRec);
                                    // The transaction takes charge of the new record, so the
                                    // record commits or aborts together with everything else.
                                    acTrans.AddNewlyCreatedDBObject(acBlkTblRec, true);

                                    //Surfaces
                                    foreach (Model.Surface surface in featureParamViewModel.Surfaces)
                                    {
                                        // Each quad's four corners are converted with the same
                                        // attributes and offsets, so every surface is shifted by
                                        // the same amount.
                                        Point3d point1 = Cad.Pto3d(surface.P1, attributes, offsetX, offsetY, offsetZ);
                                        Point3d point2 = Cad.Pto3d(surface.P2, attributes, offsetX, offsetY, offsetZ);
                                        Point3d point3 = Cad.Pto3d(surface.P3, attributes, offsetX, offsetY, offsetZ);
                                        Point3d point4 = Cad.Pto3d(surface.P4, attributes, offsetX, offsetY, offsetZ);

                                        // All four edge-visibility flags are true, and the face
                                        // serves only as the source for a surface.
                                        using (Face acFace = new Face(point1, point2, point3, point4, true, true, true, true))
                                        {
                                            acFace.SetDatabaseDefaults();

                                            // These surfaces are never added to the database. They
                                            // live only in the solids list as input to the
                                            // sculpting step.
                                            Surface acSurf = Surface.CreateFrom(acFace);

                                            solids.Add(acSurf);
                                        }
                                    }
                                    // Built even when the view model has no surfaces, in which
                                    // case the sculpt receives an empty array.
                                    using (Solid3d acSol = new Solid3d())
                                    {
                                        acSol.SetDatabaseDefaults();
                                        IntegerCollection intCol = new IntegerCollection();

                                        // The surfaces must enclose a volume for the sculpt to
                                        // succeed. The empty integer collection passes no
                                        // per-surface options.
                                        acSol.CreateSculptedSolid(solids.ToArray(), intCol); //CreateSculptedSolid es compatible para completar la figura
                                        // The temporary surfaces are released once the solid
                                        // exists, because no database object owns them.
                                        foreach (Entity acSurf in solids)
                                            acSurf.Dispose();

                                        acBlkTblRec.AppendEntity(acSol);

                                        // The solid takes its layer from the helper's 3D layer,
                                        // not from the layer argument.
                                        acSol.Layer = cad.LayerTortazo3D.Name;

                                        //Array repetitive
                                        if (featureTypeParametric.ArrayDistance > 0 || featureTypeParametric.ArrayGap > 0)
                                        {
                                            if (featureTypeParametric.FeatureTypeAttributeY is not null)
                                            {
                                                FeatureParamViewModel.AttributeParamViewModel? attributeParamViewModel = featureParamViewModel.AttributeParamY;
                                                if (attributeParamViewModel is not null)
                                                {
                                                    // Example with ArrayGapFirst 5, ArrayDistance 10,
                                                    // ArrayGap 20 and a Y value of 70. At nroGap 0, 15
                                                    // is below 70, so a copy is made; at 30, 45 is below
                                                    // 70, so another; at 60, 75 fails. That gives copies
                                                    // at Y shifts 0 and 30. ArrayGapFirst only tightens
                                                    // the stop test and is not added to the shift.
                                                    for (double nroGap = 0; nroGap + featureTypeParametric.ArrayGapFirst + featureTypeParametric.ArrayDistance < attributeParamViewModel.Value; nroGap += (featureTypeParametric.ArrayGap + featureTypeParametric.ArrayDistance))
                                                    {
                                                        List<Entity> solidsArray = new List<Entity>();
                                                        foreach (Model.Surface surface in featureParamViewModel.ArraySurfaces)
                                                        {
                                                            // The copy repeats the array surfaces with only the
                                                            // Y offset moved by nroGap, while X and Z stay at
                                                            // the computed offsets.
                                                            using (Face acFace = new Face(Cad.Pto3d(surface.P1, attributes, offsetX, offsetY + nroGap, offsetZ),
                                                                                          Cad.Pto3d(surface.P2, attributes, offsetX, offsetY + nroGap, offsetZ),
                                                                                          Cad.Pto3d(surface.P3, attributes, offsetX, offsetY + nroGap, offsetZ),
                                                                                          Cad.Pto3d(surface.P4, attributes, offsetX, offsetY + nroGap, offsetZ),
                                                                                          true, true, true, true))
                                                            {
                                                                acFace.SetDatabaseDefaults();

                                                                Surface acSurf = Surface.CreateFrom(acFace);
                                                                solidsArray.Add(acSurf);
                                                            }
                                                        }

                                                        // If there are no array surfaces, no solid is made
                                                        // for this step, but the array polylines below are
                                                        // still added.
                                                        if (solidsArray.Any())
                                                        {
                                                            using (Solid3d acSolGap = new Solid3d())
                                                            {
                                                                acSolGap.SetDatabaseDefaults();
                                                                IntegerCollection intColGap = new IntegerCollection();

                                                                // Each copy is sculpted from its own surfaces, which
                                                                // are then released just like the main ones.
                                                                acSolGap.CreateSculptedSolid(solidsArray.ToArray(), intColGap); //CreateSculptedSolid es compatible para completar la figura
                                                                foreach (Entity acSurf in solidsArray)
                                                                    acSurf.Dispose();
                                                                // The copy is appended to the block before the
                                                                // union, because a boolean operation works on
                                                                // database-resident solids.
                                                                acBlkTblRec.AppendEntity(acSolGap);

                                                                acSolGap.Layer = cad.LayerTortazo3D.Name;

                                                                // The union folds the copy into the main solid, so
                                                                // the block keeps a single combined solid. The
                                                                // emptied copy is then erased so no leftover entity
                                                                // remains in the block.
                                                                acSol.BooleanOperation(BooleanOperationType.BoolUnite, acSolGap);
                                                                acSolGap.Erase();
                                                            }
                                                        }

                                                        //Polylines
                                                        foreach (Model.Polyline polyline in featureTypeParametric.ArrayPolylines)
                                                        {
                                                            // Every array polyline is redrawn once for each
                                                            // step, shifted in Y by nroGap, so the outlines
                                                            // follow the solid copies.
                                                            using (Polyline polylineArray = new Polyline())
                                                            {
                                                                // Entities on layer 0 inside a block display with
                                                                // the layer of the reference that inserts them.
                                                                polylineArray.Layer = "0";
                                                                polylineArray.Closed = polyline.IsClosed;

                                                                int count = 0;
                                                                foreach (Model.Vertex vertex in polyline.Vertices)
                                                                {
                                                                    // Vertices are added in order with zero bulge and
                                                                    // zero widths, so every segment is a straight line.
                                                                    // Pto2d receives no Z offset.
                                                                    polylineArray.AddVertexAt(count, Cad.Pto2d(vertex.Point3D, attributes, offsetX, offsetY + nroGap), 0, 0, 0);
                                                                    count += 1;
                                                                }

                                                                acBlkTblRec.AppendEntity(polylineArray);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //Polylines
                                    foreach (Model.Polyline polyline in featureTypeParametric.Polylines)
                                    {
                                        using (Polyline polylineArray = new Polyline())
                                        {
                                            polylineArray.Layer = "0";
                                            polylineArray.Closed = polyline.IsClosed;

                                            int count = 0;
                                            foreach (Model.Vertex vertex in polyline.Vertices)
                                            {
                                                polylineArray.AddVertexAt(count, Cad.Pto2d(vertex.Point3D, attributes, offsetX, offsetY), 0, 0, 0);
                                                count += 1;
                                            }

                                            acBlkTblRec.AppendEntity(polylineArray);
                                        }
                                    }

                                    //Attributes
                                    Cad.SetBlockAttributes(featureParamViewModel, acBlkTblRec, acTrans, acCurDb);

                                    // The Id is read while the record is still open, after it has
                                    // been added to the table.
                                    blkRecId = acBlkTblRec.Id;
                                }
                            }
                            else
                            {
                                // The existing definition is used as stored, whatever the current
                                // view model holds.
                                blkRecId = acBlkTbl[blockName];
                            }



                            //Inserto en el modelo
                            if (blkRecId != ObjectId.Null)
                            {
                                // Insert the block into the current space
                                using BlockReference acBlkRef = new BlockReference(new Point3d(0, 0, 0), blkRecId);
                                // The drag preview is aligned with the current UCS Z axis so it
                                // matches how the final references are oriented.
                                acBlkRef.Normal = ucs.CoordinateSystem3d.Zaxis;


                                //https://adndevblog.typepad.com/autocad/2012/08/dragging-a-physical-block-reference-in-autocad-with-net.html
                                Point3d insertionPoint;
                                double rotation;

                                // Each accepted placement adds one more reference, and the loop
                                // repeats until Jig returns false. The preview reference itself is
                                // never added to the drawing.
                                while (BlockMovingRotating.Jig(acBlkRef, out insertionPoint, out rotation))
                                {
                                    //Nuevo block por cada item jigueado
                                    BlockTableRecord acBlkTblRecIns = acTrans.GetObject(blkRecId, OpenMode.ForRead) as BlockTableRecord;
                                    // A new reference is created for each placement, starting at
                                    // the origin of world coordinates.
                                    using (BlockReference acBlkRefIns = new BlockReference(Point3d.Origin, blkRecId)) //Document Coordinate
                                    {
                                        acBlkRefIns.Layer = layer.Name;
                                        // The displacement is applied first and then the UCS
                                        // matrix, so insertionPoint is treated as a UCS position
                                        // and mapped into world coordinates.
                                        acBlkRefIns.TransformBy(ucs * Matrix3d.Displacement(insertionPoint - Point3d.Origin)); //User Coordinate
                                        // The rotation is set after the transform, so the jig's
                                        // angle replaces any rotation the transform produced.
                                        acBlkRefIns.Rotation = rotation;

                                        // The current space is opened for write on each pass, so a
                                        // reference lands in whichever space is active, model or
                                        // paper.
                                        BlockTableRecord acCurSpaceBlkTblRec = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                                        if (acCurSpaceBlkTblRec is not null)
                                            acCurSpaceBlkTblRec.AppendEntity(acBlkRefIns);

                                        acTrans.AddNewlyCreatedDBObject(acBlkRefIns, true);
                                        // Queues a redraw so each placed reference shows before
                                        // the next drag starts.
                                        doc.TransactionManager.QueueForGraphicsFlush();

                                        // Runs after the reference is in the database, together
                                        // with its block definition, so the attribute values can
                                        // be set on it.
                                        Cad.UpdateBlockReferenceAttributes(acBlkRefIns, featureParamViewModel, acBlkTblRecIns, acTrans);
                                    }
                                }
                            }
                        }
                        // Everything is committed at once: the new definition and every reference
                        // placed during the jig.
                        acTrans.Commit();
                    }
                    catch (System.Exception ex)
                    {
                        // The full exception, including its stack trace, goes to the command line
                        // and nothing is rethrown.
                        doc.Editor.WriteMessage("\nError: " + ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the X shift that moves the feature from the reference point its type defines to
        /// the requested one. A null argument falls back to the view model's choice. The shift is
        /// zero with no X attribute, with no choice from either source, or when both points match.
        /// </summary>
        public static double OffsetX(FeatureParamViewModel featureParamViewModel, FeatureTypeParametric featureTypeParametric, FeatureTypeParametric.InsertionPointXEnum? insertionPointX = null)
        {
            double offsetX = 0; //Start point at 0,0,0
            if (featureParamViewModel.AttributeParamX is null)
                return offsetX;

            double attributeX = featureParamViewModel.AttributeParamX.Value;

            if (insertionPointX is null)
                insertionPointX = featureParamViewModel.InsertionPointX;

            // The outer switch picks the type's own reference point and the inner one the
            // requested point. Example with width 100 and a Left type: Center gives -50 and Right
            // gives -100. With a Center type, Left gives +50.
            switch (featureTypeParametric.InsertionPointX)
            {
                case FeatureTypeParametric.InsertionPointXEnum.Center:
                    if (insertionPointX is not null)
                    {
                        switch (insertionPointX)
                        {
                            case FeatureTypeParametric.InsertionPointXEnum.Left:
                                offsetX = attributeX / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointXEnum.Right:
                                offsetX = -attributeX / 2;
                                break;
                        }
                    }
                    break;

                // From a Left reference, moving to Center or Right gives a negative shift of half
                // or all of the width.
                case FeatureTypeParametric.InsertionPointXEnum.Left:
                    if (insertionPointX is not null)
                    {
                        switch (insertionPointX)
                        {
                            case FeatureTypeParametric.InsertionPointXEnum.Center:
                                offsetX = -attributeX / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointXEnum.Right:
                                offsetX = -attributeX;
                                break;
                        }
                    }
                    break;

                // From a Right reference the shifts mirror those from Left: +X to reach Left and
                // +X/2 to reach Center.
                case FeatureTypeParametric.InsertionPointXEnum.Right:
                    if (insertionPointX is not null)
                    {
                        switch (insertionPointX)
                        {
                            case FeatureTypeParametric.InsertionPointXEnum.Left:
                                offsetX = attributeX;
                                break;

                            case FeatureTypeParametric.InsertionPointXEnum.Center:
                                offsetX = attributeX / 2;
                                break;
                        }
                    }
                    break;
            }

            return offsetX;
        }

        /// <summary>
        /// Works the same way as OffsetX, along Y. Back-based types shift positively toward Front
        /// and Front-based types negatively toward Back. With depth 80: Back to Front gives +80,
        /// and Front to Center gives -40.
        /// </summary>
        public static double OffsetY(FeatureParamViewModel featureParamViewModel, FeatureTypeParametric featureTypeParametric, FeatureTypeParametric.InsertionPointYEnum? insertionPointY = null) //Para que use valor de acá, llamando desde el jigueado con solidos que se van generando
        {
            double offsetY = 0; //Start point at 0,0,0
            if (featureParamViewModel.AttributeParamY is null)
                return offsetY;

            double attributeY = featureParamViewModel.AttributeParamY.Value;

            if (insertionPointY is null)
                insertionPointY = featureParamViewModel.InsertionPointY;

            // The type's InsertionPointY selects the branch, and the requested point selects the
            // fraction of attributeY used.
            switch (featureTypeParametric.InsertionPointY)
            {
                case FeatureTypeParametric.InsertionPointYEnum.Center:
                    if (insertionPointY is not null)
                    {
                        switch (insertionPointY)
                        {
                            case FeatureTypeParametric.InsertionPointYEnum.Front:
                                offsetY = attributeY / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointYEnum.Back:
                                offsetY = -attributeY / 2;
                                break;
                        }
                    }
                    break;

                // From a Back reference, Front needs the whole depth and Center needs half, both
                // positive.
                case FeatureTypeParametric.InsertionPointYEnum.Back:
                    if (insertionPointY is not null)
                    {
                        switch (insertionPointY)
                        {
                            case FeatureTypeParametric.InsertionPointYEnum.Front:
                                offsetY = attributeY;
                                break;

                            case FeatureTypeParametric.InsertionPointYEnum.Center:
                                offsetY = attributeY / 2;
                                break;
                        }
                    }
                    break;

                // From a Front reference, Center needs -Y/2 and Back needs -Y.
                case FeatureTypeParametric.InsertionPointYEnum.Front:
                    if (insertionPointY is not null)
                    {
                        switch (insertionPointY)
                        {
                            case FeatureTypeParametric.InsertionPointYEnum.Center:
                                offsetY = -attributeY / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointYEnum.Back:
                                offsetY = -attributeY;
                                break;
                        }
                    }
                    break;
            }

            return offsetY;
        }

        /// <summary>
        /// Computes the vertical shift in the same way, using the Z attribute. With height 60:
        /// Bottom to Top gives -60, Top to Bottom gives +60, and Center to Bottom gives +30.
        /// </summary>
        public static double OffsetZ(FeatureParamViewModel featureParamViewModel, FeatureTypeParametric featureTypeParametric, FeatureTypeParametric.InsertionPointZEnum? insertionPointZ = null)
        {
            double offsetZ = 0; //Start point at 0,0,0
            if (featureParamViewModel.AttributeParamZ is null)
                return offsetZ;

            double attributeZ = featureParamViewModel.AttributeParamZ.Value;

            if (insertionPointZ is null)
                insertionPointZ = featureParamViewModel.InsertionPointZ;

            // As in the X and Y cases, a matching pair of reference points, or any value outside
            // the three listed, leaves the shift at zero.
            switch (featureTypeParametric.InsertionPointZ)
            {
                case FeatureTypeParametric.InsertionPointZEnum.Center:
                    if (insertionPointZ is not null)
                    {
                        switch (insertionPointZ)
                        {
                            case FeatureTypeParametric.InsertionPointZEnum.Bottom:
                                offsetZ = attributeZ / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointZEnum.Top:
                                offsetZ = -attributeZ / 2;
                                break;
                        }
                    }
                    break;

                // From a Bottom reference, moving to Center or Top gives a negative shift of half
                // or all of the height.
                case FeatureTypeParametric.InsertionPointZEnum.Bottom:
                    if (insertionPointZ is not null)
                    {
                        switch (insertionPointZ)
                        {
                            case FeatureTypeParametric.InsertionPointZEnum.Center:
                                offsetZ = -attributeZ / 2;
                                break;

                            case FeatureTypeParametric.InsertionPointZEnum.Top:
                                offsetZ = -attributeZ;
                                break;
                        }
                    }
                    break;

                // From a Top reference, Bottom needs +Z and Center needs +Z/2.
                case FeatureTypeParametric.InsertionPointZEnum.Top:
                    if (insertionPointZ is not null)
                    {
                        switch (insertionPointZ)
                        {
                            case FeatureTypeParametric.InsertionPointZEnum.Bottom:
                                offsetZ = attributeZ;
                                break;

                            case FeatureTypeParametric.InsertionPointZEnum.Center:
                                offsetZ = attributeZ / 2;
                                break;
                        }
                    }
                    break;
            }

            return offsetZ;
        }
    }
}
