/*
 * Places cable and feature blocks into the active AutoCAD drawing. CreateTortazoLeader repeatedly
 * asks the user to pick a polyline or spline, loads the TORTAZO_LEADER block definition from a DWG
 * on the support path when the drawing lacks it, inserts it at the pick point and fills its
 * attributes from the cable, including the picked curve's length. CreateBlock makes the feature's
 * layer current, turns off attribute prompting, then runs -INSERT in a loop and after each insert
 * aligns the TALL attribute and syncs NS_KODE, EL_NUMMER and PRODUKT_NAVN with the feature's
 * values. Both methods report errors on the command line instead of throwing.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using acaddocman = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Table = Autodesk.AutoCAD.DatabaseServices.Table;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Windows;

using ValvaVo;
using BelleRio;

using System.Linq;

namespace GarsaTix
{
    /// <summary>
    /// Only static entry points; nothing is kept between calls, and each call takes the document
    /// that is active at that moment.
    /// </summary>
    public class CadFeatureBlock
    {
    
        /// <summary>
        /// Inserts one labelled leader per pick until the user cancels, each in its own
        /// transaction, so earlier leaders stay in the drawing when a later pick fails.
        /// </summary>
        public static void CreateTortazoLeader(CablesViewModel.CableViewModel cable)
        {
            // TORTAZO_LEADER
            if(cable == null) return;
            // The product name fills both TALL and PRODUKT_NAVN, so without it there is nothing
            // meaningful to label and no prompt is shown.
            if (string.IsNullOrEmpty(cable.ProductName)) return;

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;

            try
            {
                // Description
                PromptEntityOptions peo = new PromptEntityOptions("Velg kabel: ");
                peo.SetRejectMessage("Dette er ikke en kabel. Prøv igjen!");
                peo.AllowNone = false;
                // The second argument asks for an exact type match, so only these two entity
                // classes pass the pick filter; anything else shows the reject message and prompts
                // again.
                peo.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline), true);
                peo.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Spline), true);

                ObjectId id;
                // Runs until the user cancels or the pick result carries a null object id, which
                // ends the do-while at its condition.
                do
                {
                    // Result
                    PromptEntityResult per = ed.GetEntity(peo);
                    if (per == null) return;
                    if (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.Cancel) return;
                    id = per.ObjectId;

                    Point3d pickedPoint = per.PickedPoint;

                    // The picked entity id and point are kept outside this transaction, so each
                    // pass only needs them and the cable data.
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {

                        try
                        {
                            BlockTable? bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                            // The definition is loaded only once per drawing; later picks reuse
                            // the existing block table record.
                            if (!bt.Has("TORTAZO_LEADER"))
                            {
                                // FindFile searches the support paths; the DWG is read into a
                                // separate database without a document and then inserted as a
                                // block definition under the given name.
                                string filename = HostApplicationServices.Current.FindFile("TORTAZO_LEADER.dwg", db, FindFileHint.Default);
                                using (var blockDb = new Database(false, true))
                                {
                                    blockDb.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                                    db.Insert("TORTAZO_LEADER", blockDb, true);
                                }
                            }

                            // Looked up after the possible Insert, so the freshly loaded
                            // definition is found on the first pick as well.
                            BlockTableRecord? btr = bt["TORTAZO_LEADER"].GetObject(OpenMode.ForRead) as BlockTableRecord;

                            using (BlockReference bref = new BlockReference(pickedPoint, btr.ObjectId))
                            {
                                bref.SetDatabaseDefaults();
                                // The reference must be appended to the owning space and
                                // registered with the transaction before attribute references can
                                // be added to it.
                                BlockTableRecord? curSpace = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                                curSpace.AppendEntity(bref);
                                trans.AddNewlyCreatedDBObject(bref, true);

                                // Attribute references are not created automatically for a new
                                // BlockReference, so each definition entry is checked and one
                                // reference is built per non-constant attribute definition;
                                // constant ones display from the definition itself.
                                foreach(var defId in btr)
                                {
                                    var attributeDefinition = trans.GetObject(defId, OpenMode.ForRead) as AttributeDefinition;
                                    if(attributeDefinition != null && !attributeDefinition.Constant)
                                    {
                                        using (var attributeReference = new AttributeReference())
                                        {
                                            // Copies the definition's text properties transformed
                                            // into the reference's position, scale and rotation;
                                            // the position is then set explicitly from the same
                                            // transform.
                                            attributeReference.SetAttributeFromBlock(attributeDefinition, bref.BlockTransform);
                                            attributeReference.Position = attributeDefinition.Position.TransformBy(bref.BlockTransform);

                                            if (attributeReference.Tag.Equals("TALL", System.StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                // The prefix is the AutoCAD text control code for
                                                // underline, so this tag shows the product name
                                                // underlined.
                                                attributeReference.TextString = "%%u" + cable.ProductName;
                                            }
                                            else if (attributeReference.Tag.Equals("PRODUKT_NAVN", System.StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                attributeReference.TextString = cable.ProductName;
                                            }
                                            else if (attributeReference.Tag.Equals("NS_KODE", System.StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                attributeReference.TextString = cable.NsCode;
                                            }
                                            else if (attributeReference.Tag.Equals("EL_NUMMER", System.StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                attributeReference.TextString = cable.ElNo;
                                            }
                                            else if (attributeReference.Tag.Equals("LENGDE", System.StringComparison.InvariantCultureIgnoreCase))
                                            {

                                                // Re-opens the picked curve by the id saved before
                                                // the transaction, because only its id and pick
                                                // point were kept from the prompt.
                                                Entity? e = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                                if (e is Spline spline)
                                                {
                                                    double startParam = spline.StartParam;
                                                    double endParam = spline.EndParam;
                                                    double distAtEndParam = spline.GetDistanceAtParameter(endParam);
                                                    double distAtStartParam = spline.GetDistanceAtParameter(startParam);
                                                    // Length is the arc distance from start to end
                                                    // parameter, for example 0 at start and 1234.6 at
                                                    // end gives 1234.6, written as "1235" by the F0
                                                    // format.
                                                    double length = distAtEndParam - distAtStartParam;
                                                    attributeReference.TextString = length.ToString("F0");
                                                }
                                                else
                                                {
                                                    string fieldCode;
                                                    // The field code refers to the polyline by its raw
                                                    // object pointer, so the label reads the live Length
                                                    // property and can update when the polyline changes.
                                                    var objectIdPtr = id.OldIdPtr;
                                                    fieldCode = "%<\\AcObjProp Object(%<\\_ObjId " + objectIdPtr.ToString() + ">%).Length \\f \"%lu2%pr0\">%";
                                                    var field = new Field(fieldCode, true)
                                                    {
                                                        EvaluationOption = FieldEvaluationOptions.Automatic
                                                    };
                                                    field.Evaluate();
                                                    var fieldEvaluationResult = field.EvaluationStatus;
                                                    // When the field cannot be evaluated the field is
                                                    // released and this attribute definition is skipped;
                                                    // the using block disposes the unappended attribute
                                                    // reference, so the leader gets no LENGDE attribute.
                                                    if (fieldEvaluationResult.Status != FieldEvaluationStatus.Success)
                                                    {
                                                        field.Dispose();
                                                        continue;
                                                    }
                                                    attributeReference.SetField(field);
                                                }

                                            }
                                            else
                                            {
                                                // Tags not handled above keep the default text from
                                                // the block definition.
                                                attributeReference.TextString = attributeDefinition.TextString;
                                            }
                                            bref.AttributeCollection.AppendAttribute(attributeReference);
                                            trans.AddNewlyCreatedDBObject(attributeReference, true);
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            ed.WriteMessage("\nError: " + ex);
                        }

                        // Commit runs even after a caught error, so whatever was appended before
                        // the failure stays in the drawing.
                        trans.Commit();
                    }

                } while (id.IsNull == false);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\nError: " + ex);
            }
        }

        /// <summary>
        /// Inserts the feature block repeatedly with the -INSERT command until no further reference
        /// is produced, then restores ATTREQ when it had a nonzero value.
        /// </summary>
        public static async void CreateBlock(FeatureBlock featureBlock)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;

            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // The layer id returned for the feature's layer becomes the current layer,
                        // so every inserted reference lands on it; this is committed before any
                        // command runs.
                        ObjectId layerId = Cad.CreateLayer(trans, db, featureBlock.Layer);
                        db.Clayer = layerId;
                    }
                    catch (System.Exception ex)
                    {
                        ed.WriteMessage("\nError: " + ex);
                    }

                    trans.Commit();
                }

                // Stays 0 when the variable does not come back as a short, which also means no
                // restore happens later.
                short sysvarOrgvalue = 0;
                object attreqConfig = acaddocman.GetSystemVariable("ATTREQ");
                if (attreqConfig is short)
                {
                    sysvarOrgvalue = (short)attreqConfig;
                }
                // With ATTREQ at 0 the INSERT command uses default attribute values instead of
                // prompting, and the attributes are set from the feature data afterwards.
                acaddocman.SetSystemVariable("ATTREQ", 0);
                ObjectId brefId;
                try
                {
                    do
                    {
                        // In the command arguments a backslash pauses for user input: the
                        // insertion point is always picked, scales are fixed at 1 and 1, and
                        // rotation is picked only when Rotate is set, otherwise the empty string
                        // accepts the default.
                        if (featureBlock.Rotate)
                        {
                            ed.Command("-INSERT", featureBlock.BlockName, @"\", 1, 1, @"\");

                        }
                        else
                        {

                            ed.Command("-INSERT", featureBlock.BlockName, @"\", 1, 1, "");
                        }
                        // The id from Utils.EntLast is taken as the reference just inserted; when
                        // it is null the loop condition ends the insert cycle.
                        brefId = Utils.EntLast();

                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {

                            try
                            {
                                // update field if dynamic block does't update it internaly
                                BlockReference? bref = trans.GetObject(brefId, OpenMode.ForRead) as BlockReference;
                                foreach (ObjectId attId in bref.AttributeCollection)
                                {
                                    AttributeReference? attRef = trans.GetObject(attId, OpenMode.ForRead) as AttributeReference;
                                    if (attRef.Tag.Equals("TALL", System.StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Only a rotated TALL attribute is turned, to the angle
                                        // between world X and the current UCS X axis; for example
                                        // a UCS turned 90 degrees gives about 1.5708 radians, so
                                        // the text follows the UCS.
                                        if (attRef.Rotation != 0)
                                        {
                                            attRef.UpgradeOpen();
                                            Vector3d currUInPlan = ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Xaxis;
                                            double rad = Vector3d.XAxis.GetAngleTo(currUInPlan);
                                            attRef.Rotation = rad;
                                        }
                                    }
                                    else if (attRef.Tag.Equals("NS_KODE", System.StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Values come from the first feature attribute whose short
                                        // name matches the tag; when none matches, the attribute
                                        // keeps the text INSERT gave it.
                                        FeatureAttribute? nsKode = featureBlock.Attributes.FirstOrDefault(a => a.AttributeType.ShortName.Equals("NS_KODE"));
                                        if (nsKode != null)
                                        {
                                            // Opening for write only when the text differs keeps
                                            // unchanged attributes untouched.
                                            if (attRef.TextString != nsKode.ValueAsString)
                                            {
                                                attRef.UpgradeOpen();
                                                attRef.TextString = nsKode.ValueAsString;
                                            }
                                        }
                                    }
                                    else if (attRef.Tag.Equals("EL_NUMMER", System.StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        FeatureAttribute? elNr = featureBlock.Attributes.FirstOrDefault(a => a.AttributeType.ShortName.Equals("EL_NUMMER"));
                                        if (elNr != null)
                                        {
                                            // A null value counts as empty here, so an empty
                                            // attribute is not rewritten when the feature has no
                                            // value.
                                            if (attRef.TextString != (elNr.ValueAsString ?? ""))
                                            {
                                                attRef.UpgradeOpen();
                                                attRef.TextString = elNr.ValueAsString;
                                            }
                                        }
                                    }
                                    else if (attRef.Tag.Equals("PRODUKT_NAVN", System.StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        FeatureAttribute? prodNavn = featureBlock.Attributes.FirstOrDefault(a => a.AttributeType.ShortName.Equals("PRODUKT_NAVN"));
                                        if (prodNavn != null)
                                        {
                                            if (attRef.TextString != (prodNavn.ValueAsString ?? ""))
                                            {
                                                attRef.UpgradeOpen();
                                                attRef.TextString = prodNavn.ValueAsString;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                ed.WriteMessage("\nError: " + ex);
                                // Any failure during the update, for instance when the last entity
                                // is not a block reference, clears the id and so ends the insert
                                // loop after this commit.
                                brefId = ObjectId.Null;
                            }
                            trans.Commit();
                        }

                    } while (brefId.IsNull == false);
                }
                finally
                {
                    // An original value of 0 already equals what was set, so restoring is only
                    // needed for nonzero values; the finally block restores it even when an insert
                    // fails.
                    if (sysvarOrgvalue != 0)
                    {
                        acaddocman.SetSystemVariable("ATTREQ", sysvarOrgvalue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\nError: " + ex);
            }


        }
    }
}
