/*
 * Hosts the feature-type catalog editor as an AutoCAD palette and fills a feature-type parameter
 * view model from geometry drawn in the active drawing. The constructor opens a catalog context,
 * hands it to the view model shown by the WPF control, and subscribes to the view model's import
 * and export events. On import, the handler empties every geometry collection of the target
 * parameter model. It then reads entities from fixed layer names inside one transaction and turns
 * them into points, polylines and four-corner surfaces, whose vertices and corners refer to point
 * ids returned by PointAdd. Export only reports on the command line.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Windows;
using BelleRio;
using System.Drawing;
using System;
using ValvaVo;
using System.Data.Entity;
using Autodesk.AutoCAD.Geometry;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Database = Autodesk.AutoCAD.DatabaseServices.Database;
using Autodesk.AutoCAD.Runtime;

namespace GarsaTix;

public class FeatureTypesPalette : PaletteSet
{
    /// <summary>
    /// The fixed GUID lets AutoCAD recognise this palette set from one session to the next.
    /// </summary>
    public FeatureTypesPalette() :
        base("TORTAZO Feature Types", "TortazoFeatureTypes",
             System.Guid.Parse("{ECA0F589-23DC-46B6-9B46-E368E2E2AC3A}"))
    {
        // The context goes to the view model and is not disposed anywhere in this class.
        var ctx = CatalogCommands.OpenContext();

        var vm = new FeatureTypesViewModel(ctx);
        // Import and export requests raised by the view model are routed to the drawing-side
        // handlers below.
        vm.ExportFeatureTypeParamVm += Vm_ExportFeatureTypeParamVm;
        vm.ImportFeatureTypeParamVm += Vm_ImportFeatureTypeParamVm;
        var featureTypesControl = new FeatureTypesControl { DataContext = vm };

        // Define how the FeatureTypesControl is loaded in the Palettet
        Style = PaletteSetStyles.ShowPropertiesMenu
                | PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton;
        MinimumSize = new Size(250, 150);

        // Add the FeatureTypesControl (This is the main right pane)
        AddVisual("TORTAZO Feature Types", featureTypesControl);
    }

    [CommandMethod("TORTAZOFeatureTypes")]
    public void ShowPalette()
    {
        Visible = true;
    }

    /// <summary>
    /// Collects, without prompting the user, the ids of entities anywhere in the active drawing
    /// whose layer matches the given name. DXF group code 8 is the layer name.
    /// </summary>
    private static ObjectIdCollection GetEntitiesOnLayer(string layerName)
    {
        Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
        SelectionFilter filter = new SelectionFilter(
            [
                new TypedValue(8, layerName)
            ]);
        PromptSelectionResult selectionResult = ed.SelectAll(filter);
        // When nothing matches or the selection fails, an empty collection comes back, so the
        // import loops run zero times.
        if (selectionResult.Status != PromptStatus.OK)
        {
            return [];
        }

        return [.. selectionResult.Value.GetObjectIds()];
    }

    /// <summary>
    /// Rebuilds the parameter model's geometry from the drawing on every call. It returns at once
    /// if the event carries no model.
    /// </summary>
    private void Vm_ImportFeatureTypeParamVm(object? sender, FeatureTypeParamViewModel.FeatureTypeParamEventArgs e)
    {
        Document dwg = Application.DocumentManager.MdiActiveDocument;
        Database db = dwg.Database;

        if (e.FeatureTypeParamViewModel == null)
        {
            return;
        }

        var vm = e.FeatureTypeParamViewModel;
        // Clearing first makes a repeated import replace earlier results rather than append to
        // them.
        vm.Polylines.Clear();
        vm.Surfaces.Clear();
        vm.Points.Clear();
        vm.ArrayPolylines.Clear();
        vm.ArraySurfaces.Clear();
        vm.Sections.Clear();
        vm.SectionHoles.Clear();

        using Transaction trans = db.TransactionManager.StartTransaction();
        ImportPlanLines(trans, vm);
        Import3D(trans, vm);
        ImportArraySurface(trans, vm);
        ImportArrayPolylines(trans, vm);
        ImportSections(trans, vm);
        ImportSectionHoles(trans, vm);
        ImportDependentPoints(trans, vm);

        trans.Commit();
    }

    /// <summary>
    /// Each line on the Dependent layer adds its start and end as points, then makes the start a
    /// child of the end. The start's Delta values are reduced by the end's coordinates, and its
    /// Parent is set to the end. For example, a DeltaX of 5 with an end X of 3 becomes 2.
    /// </summary>
    private static void ImportDependentPoints(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("Dependent");
        foreach (ObjectId objId in objIdsOnLayer)
        {
            if (trans.GetObject(objId, OpenMode.ForRead) is Line line)
            {
                var startPoint = line.StartPoint;
                var startPointVm = vm.PointAdd(startPoint.X, startPoint.Y, startPoint.Z);

                var endPoint = line.EndPoint;
                var endPointVm = vm.PointAdd(endPoint.X, endPoint.Y, endPoint.Z);

                startPointVm.DeltaX -= endPointVm.X;
                startPointVm.DeltaY -= endPointVm.Y;
                startPointVm.DeltaZ -= endPointVm.Z;
                startPointVm.Parent = endPointVm;
            }
        }
    }

    /// <summary>
    /// Reads 3D faces from the TORTAZO3D layer. Each face becomes a surface whose corners P1 to P4
    /// are point ids added in vertex order 0 to 3.
    /// </summary>
    private static void Import3D(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("TORTAZO3D");
        // Ids count from 1 and advance only when a face is found, so other entity types leave no
        // gaps. For example, a line between two faces still yields ids 1 and 2.
        var id = 1;
        foreach (ObjectId objId in objIdsOnLayer)
        {
            if (trans.GetObject(objId, OpenMode.ForRead) is Face face)
            {
                SurfaceViewModel srfVm = new() { Id = id };

                var p1 = face.GetVertexAt(0);
                var p1Vm = vm.PointAdd(p1.X, p1.Y, p1.Z);
                srfVm.P1 = p1Vm.Id;

                var p2 = face.GetVertexAt(1);
                var p2Vm = vm.PointAdd(p2.X, p2.Y, p2.Z);
                srfVm.P2 = p2Vm.Id;

                var p3 = face.GetVertexAt(2);
                var p3Vm = vm.PointAdd(p3.X, p3.Y, p3.Z);
                srfVm.P3 = p3Vm.Id;

                var p4 = face.GetVertexAt(3);
                var p4Vm = vm.PointAdd(p4.X, p4.Y, p4.Z);
                srfVm.P4 = p4Vm.Id;

                vm.Surfaces.Add(srfVm);

                id += 1;
            }
        }
    }

    /// <summary>
    /// Does the same as Import3D for the TORTAZO3DArray layer. It keeps its own counter, so array
    /// surfaces are numbered from 1 independently of the plain ones.
    /// </summary>
    private static void ImportArraySurface(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("TORTAZO3DArray");
        var id = 1;
        foreach (ObjectId objId in objIdsOnLayer)
        {
            if (trans.GetObject(objId, OpenMode.ForRead) is Face face)
            {
                SurfaceViewModel srfVm = new() { Id = id };

                var p1 = face.GetVertexAt(0);
                var p1Vm = vm.PointAdd(p1.X, p1.Y, p1.Z);
                srfVm.P1 = p1Vm.Id;

                var p2 = face.GetVertexAt(1);
                var p2Vm = vm.PointAdd(p2.X, p2.Y, p2.Z);
                srfVm.P2 = p2Vm.Id;

                var p3 = face.GetVertexAt(2);
                var p3Vm = vm.PointAdd(p3.X, p3.Y, p3.Z);
                srfVm.P3 = p3Vm.Id;

                var p4 = face.GetVertexAt(3);
                var p4Vm = vm.PointAdd(p4.X, p4.Y, p4.Z);
                srfVm.P4 = p4Vm.Id;

                vm.ArraySurfaces.Add(srfVm);

                id += 1;
            }
        }
    }

    /// <summary>
    /// Converts lightweight polylines and lines on the Plan layer into polyline view models and
    /// skips every other entity type.
    /// </summary>
    private static void ImportPlanLines(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("Plan");
        foreach (ObjectId objId in objIdsOnLayer)
        {
            Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
            if (ent is Polyline polyline)
            {
                var newPolyline = PolylineViewModel(polyline, vm);
                vm.Polylines.Add(newPolyline);
            }
            else if (ent is Line line)
            {
                var startPoint = line.StartPoint;
                var startPointVm = vm.PointAdd(startPoint.X, startPoint.Y, startPoint.Z);

                var endPoint = line.EndPoint;
                var endPointVm = vm.PointAdd(endPoint.X, endPoint.Y, endPoint.Z);

                // A line becomes an open two-vertex polyline with no arc centres, start vertex
                // first.
                var newPolyline = new PolylineViewModel { IsClosed = false };
                newPolyline.Vertices.Add(new VertexViewModel { PointId = startPointVm.Id });
                newPolyline.Vertices.Add(new VertexViewModel { PointId = endPointVm.Id });

                vm.Polylines.Add(newPolyline);
            }
        }
    }

    /// <summary>
    /// Builds a polyline view model whose vertices refer to points added through PointAdd in the
    /// polyline's vertex order. It copies the closed flag.
    /// </summary>
    private static PolylineViewModel PolylineViewModel(Polyline polyline, FeatureTypeParamViewModel vm)
    {
        var newPolyline = new PolylineViewModel { IsClosed = polyline.Closed };

        for (int i = 0; i < polyline.NumberOfVertices; i++)
        {
            var point = polyline.GetPoint3dAt(i);
            var pointVm = vm.PointAdd(point.X, point.Y, point.Z);

            VertexViewModel vertexVm = new()
            {
                PointId = pointVm.Id
            };

            // When the segment starting at vertex i is an arc, its centre is added as an extra
            // point and recorded on this vertex. No bulge value is set here.
            if (polyline.GetSegmentType(i) == SegmentType.Arc)
            {
                var center = polyline.GetArcSegmentAt(i).Center;
                pointVm = vm.PointAdd(center.X, center.Y, center.Z);

                vertexVm.CenterPointId = pointVm.Id;
            }

            newPolyline.Vertices.Add(vertexVm);
        }

        return newPolyline;
    }

    /// <summary>
    /// Section outlines come only from polylines on the Section layer. They are marked closed
    /// whatever their flag in the drawing, and lines are ignored.
    /// </summary>
    private static void ImportSections(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("Section");
        foreach (ObjectId objId in objIdsOnLayer)
        {
            Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
            if (ent is Polyline polyline)
            {
                var newPolyline = PolylineViewModel(polyline, vm);
                newPolyline.IsClosed = true;
                vm.Sections.Add(newPolyline);
            }
        }
    }

    /// <summary>
    /// Works like ImportSections for hole outlines on the SectionHole layer, which are also forced
    /// closed.
    /// </summary>
    private static void ImportSectionHoles(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("SectionHole");
        foreach (ObjectId objId in objIdsOnLayer)
        {
            Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
            if (ent is Polyline polyline)
            {
                var newPolyline = PolylineViewModel(polyline, vm);
                newPolyline.IsClosed = true;
                vm.SectionHoles.Add(newPolyline);
            }
        }
    }

    /// <summary>
    /// Mirrors ImportPlanLines for the PlanArray layer, filling ArrayPolylines instead.
    /// </summary>
    private static void ImportArrayPolylines(Transaction trans, FeatureTypeParamViewModel vm)
    {
        ObjectIdCollection objIdsOnLayer = GetEntitiesOnLayer("PlanArray");
        foreach (ObjectId objId in objIdsOnLayer)
        {
            Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
            if (ent is Polyline polyline)
            {
                var newPolyline = PolylineViewModel(polyline, vm);
                vm.ArrayPolylines.Add(newPolyline);
            }
            else if (ent is Line line)
            {
                var startPoint = line.StartPoint;
                var startPointVm = vm.PointAdd(startPoint.X, startPoint.Y, startPoint.Z);

                var endPoint = line.EndPoint;
                var endPointVm = vm.PointAdd(endPoint.X, endPoint.Y, endPoint.Z);

                var newPolyline = new PolylineViewModel { IsClosed = false };
                newPolyline.Vertices.Add(new VertexViewModel { PointId = startPointVm.Id });
                newPolyline.Vertices.Add(new VertexViewModel { PointId = endPointVm.Id });

                vm.ArrayPolylines.Add(newPolyline);
            }
        }
    }

    /// <summary>
    /// Writes a message naming the feature type to the command line. Nothing in the drawing is read
    /// or changed.
    /// </summary>
    private void Vm_ExportFeatureTypeParamVm(object? sender, FeatureTypeParamViewModel.FeatureTypeParamEventArgs e)
    {
        Document dwg = Application.DocumentManager.MdiActiveDocument;
        Database db = dwg.Database;
        Editor ed = dwg.Editor;

        ed.WriteMessage($"Export {e.FeatureTypeParamViewModel.Name} Feature Type Param!\n");
    }
}
