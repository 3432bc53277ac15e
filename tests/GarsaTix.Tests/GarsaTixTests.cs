/*
 * Drives the GarsaTix drawing commands inside the test drawing provided by TestDrawing. Each test
 * starts a new drawing with New, queues the user's picks or typed input, calls one command, then
 * reads back entities, block attributes, solid history and xdata to check what was drawn. The
 * Channel feature from Catalogue supplies the parametric cases. The Offsets theory checks the
 * offset arithmetic alone, without a drawing.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Hosting;
using BelleRio;
using ValvaVo;
using Xunit;
using static GarsaTix.Tests.TestDrawing;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace GarsaTix.Tests
{
    public class GarsaTixTests
    {
        /// <summary>
        /// The attribute type's Name and ShortName are both the given tag, which is how values are
        /// matched to block attribute tags.
        /// </summary>
        private static FeatureAttributeString Text(string shortName, string value) =>
            new FeatureAttributeString(new AttributeTypeString { AttributeTypeGuid = Guid.NewGuid(), Name = shortName, ShortName = shortName }) { Value = value };

        [Fact]
        public void CreateBlock_InsertsAtEachPickedPoint_OnTheFeatureLayer_WithTheFeaturesAttributes()
        {
            // The two strings are the picked insertion points, and one block reference is expected
            // for each.
            New("100,200", "300,400");
            // TALL has no matching feature attribute, so it is expected to show "-".
            DefineBlock("STIKK", "TALL", "NS_KODE", "EL_NUMMER", "PRODUKT_NAVN");
            var feature = new FeatureBlock
            {
                BlockName = "STIKK",
                Layer = new CadLayer { Name = "E-STIKK", Color = 2 },
                Attributes = { Text("NS_KODE", "43.1"), Text("EL_NUMMER", "1234567"), Text("PRODUKT_NAVN", "Stikkontakt 2-veis") }
            };

            CadFeatureBlock.CreateBlock(feature);

            var refs = Entities().OfType<BlockReference>().ToList();
            Assert.Equal(new[] { new Point3d(100, 200, 0), new Point3d(300, 400, 0) }, refs.Select(r => r.Position));
            Assert.All(refs, r =>
            {
                Assert.Equal("E-STIKK", r.Layer);
                var values = Attributes(r);
                Assert.Equal("43.1", values["NS_KODE"]);
                Assert.Equal("1234567", values["EL_NUMMER"]);
                Assert.Equal("Stikkontakt 2-veis", values["PRODUKT_NAVN"]);
                Assert.Equal("-", values["TALL"]);
            });
            // After the command ATTREQ is 1.
            Assert.Equal((short)1, Application.GetSystemVariable("ATTREQ"));
        }

        [Fact]
        public void CreateTortazoLeader_WritesTheCable_AndTheLengthOfEachPickedCable()
        {
            New();
            DefineBlock("TORTAZO_LEADER", "TALL", "PRODUKT_NAVN", "NS_KODE", "EL_NUMMER", "LENGDE");
            // The polyline runs 3000 and then 1500, giving 4500. The spline's fit points are 400
            // and then 500 apart, which matches the expected 900.
            var polyline = Polyline(0, 0, 3000, 0, 3000, 1500);
            var spline = new Spline(new Point3dCollection(new[] { new Point3d(0, 0, 0), new Point3d(0, 400, 0), new Point3d(300, 800, 0) }), 4, 0);
            var polylineId = Add(polyline);
            var splineId = Add(spline);
            // The two handles are queued as the picked cables, in order, and each pick gives one
            // leader.
            Input(polyline.Handle.ToString(), spline.Handle.ToString());
            var cable = new CablesViewModel.CableViewModel(new Cable { ProductName = "PFSP 3x2.5", NsCode = "73.1", ElNo = "1012345" });

            CadFeatureBlock.CreateTortazoLeader(cable);

            var leaders = Entities().OfType<BlockReference>().Select(Attributes).ToList();
            Assert.Equal(new[] { "4500", "900" }, leaders.Select(a => a["LENGDE"]));
            Assert.All(leaders, a =>
            {
                // TALL holds the product name behind the "%%u" text code.
                Assert.Equal("%%uPFSP 3x2.5", a["TALL"]);
                Assert.Equal("PFSP 3x2.5", a["PRODUKT_NAVN"]);
                Assert.Equal("73.1", a["NS_KODE"]);
                Assert.Equal("1012345", a["EL_NUMMER"]);
            });
        }

        [Fact]
        public void CreateParamObject_PlacesTheTypesSurfacesAndOutlines_ByInsertionPointAndValues()
        {
            // The rotation answer is in degrees, and 90 becomes π/2 radians on the block
            // reference.
            New("1000,2000", "90");
            var feature = Catalogue.Channel(200, 300, 50);
            var vm = new FeatureParamViewModel(feature, new ModelContext());

            CadFeatureParametric.CreateParamObject(feature, vm, feature.Layer);

            var blockRef = Entities().OfType<BlockReference>().Single();
            Assert.Equal(new Point3d(1000, 2000, 0), blockRef.Position);
            Assert.Equal(Math.PI / 2, blockRef.Rotation, 9);
            Assert.Equal("E-KANAL", blockRef.Layer);
            Assert.Equal(vm.UniqueName, blockRef.Name);
            var values = Attributes(blockRef);
            Assert.Equal("200", values["BREDDE"]);
            // The name template "Kanal [BREDDE]x[HOYDE]" has each bracketed attribute name
            // replaced by its value: 200 and 50.
            Assert.Equal("Kanal 200x50", values["PRODUKT_NAVN"]);

            var block = Entities(vm.UniqueName);
            // The solid's first history entry takes the type's surfaces as input, and each
            // surface's Source is its Face, listed in the type's order.
            var faces = ((Entity[])block.OfType<Solid3d>().Single().History[0].Inputs[0]).Cast<Autodesk.AutoCAD.DatabaseServices.Surface>()
                .Select(s => (Face)s.Source).ToList();
            // Bottom corner (0,0,0) scales to (0,0,0) and shifts by half of 200, 300 and 50 to
            // (-100,-150,-25). Top corner (100,100,100) becomes (200,300,50) and then
            // (100,150,25).
            Assert.Equal(new Point3d(-100, -150, -25), faces[0].GetVertexAt(0));
            Assert.Equal(new Point3d(100, 150, 25), faces[1].GetVertexAt(2));
            var outline = block.OfType<Polyline>().Single();
            Assert.True(outline.Closed);
            Assert.Equal(new[] { new Point2d(-100, -150), new Point2d(100, -150), new Point2d(100, 150), new Point2d(-100, 150) },
                Enumerable.Range(0, outline.NumberOfVertices).Select(outline.GetPoint2dAt));
        }

        [Fact]
        public void CreateParamLine_SweepsTheSectionAlongThePickedLine_AndTagsThePath()
        {
            New();
            // The path is 1000 plus 500, so 1500 long, which is expected in LENGDE and as the
            // sweep path length.
            var pathId = Add(Polyline(0, 0, 1000, 0, 1000, 500));
            var feature = Catalogue.Channel(200, 100, 50);

            CadFeatureParametricLine.CreateParamLine(feature, new FeatureParamViewModel(feature, new ModelContext()), pathId, ObjectId.Null, feature.Layer);

            var blockRef = Entities().OfType<BlockReference>().Single();
            // The block reference stays at the origin, and the geometry follows the path inside
            // the block.
            Assert.Equal(Point3d.Origin, blockRef.Position);
            Assert.Equal("1500", Attributes(blockRef)["LENGDE"]);
            var sweep = Entities(blockRef.Name).OfType<Solid3d>().Single().History.Single(o => o.Name == "Sweep");
            var section = (Polyline)((Region)sweep.Inputs[0]).Boundary;
            // The section edges measure 200 and 50, the width and the height, because the section
            // is drawn in the XZ plane.
            Assert.Equal(new[] { 200.0, 50.0 }, new[] { section.GetPoint3dAt(0).DistanceTo(section.GetPoint3dAt(1)), section.GetPoint3dAt(1).DistanceTo(section.GetPoint3dAt(2)) });
            Assert.Equal(1500, ((Polyline)sweep.Inputs[1]).Length, 6);

            var path = Get<Polyline>(pathId);
            // The path itself is moved to layer "E894-".
            Assert.Equal("E894-", path.Layer);
            // Entry 1 of the xdata holds the block reference's handle, entry 2 the feature GUID in
            // "N" format (32 digits without hyphens), and every later entry is a short.
            var xdata = path.GetXDataForApplication(Cad.APP_NAME).AsArray();
            Assert.Equal(blockRef.Handle.ToString(), xdata[1].Value.ToString());
            Assert.Equal(feature.FeatureGuid.ToString("N"), xdata[2].Value);
            Assert.All(xdata.Skip(3), v => Assert.IsType<short>(v.Value));

            // a type without a height attribute can't be placed at its bottom: the user is told, and keeps the coordinate system
            var flat = Catalogue.Channel(200, 100, 50);
            ((FeatureTypeParametric)flat.FeatureType).FeatureTypeAttributeZ = null;
            // Bottom is chosen for a type that no longer has a height attribute.
            flat.InsertionPointZ = FeatureTypeParametric.InsertionPointZEnum.Bottom;
            CadFeatureParametricLine.CreateParamLine(flat, new FeatureParamViewModel(flat, new ModelContext()), Add(Polyline(100, 100, 1000, 500)), ObjectId.Null, flat.Layer);
            Assert.Equal(Matrix3d.Identity, Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem);
            Assert.Contains("Error: System.NullReferenceException", Output.ToString());
        }

        [Fact]
        public void TortazoSync_RebuildsTheSweptObject_WhenItsPathIsStretched()
        {
            New();
            var feature = Catalogue.Channel(200, 100, 50);
            // The feature is stored first so the palette's context can find it when the path
            // changes.
            var context = Catalogue.Save(feature);
            var pathId = Add(Polyline(0, 0, 1000, 0));
            CadFeatureParametricLine.CreateParamLine(feature, new FeatureParamViewModel(feature, context), pathId, ObjectId.Null, feature.Layer);
            // No constructor runs, so every field other than _context, which is set by reflection
            // next, keeps its default value.
            var palette = (FeaturesPalette)FormatterServices.GetUninitializedObject(typeof(FeaturesPalette));
            typeof(FeaturesPalette).GetField("_context", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(palette, context);
            palette.TortazoLineUpdate();

            // The queued input picks the path, then its end grip at 1000,0, then the new location
            // 1800,0, giving a path 1800 long.
            Input(Get<Polyline>(pathId).Handle.ToString(), "1000,0", "1800,0");
            CommandLine.Execute("GRIP_STRETCH");

            var blockRef = Entities().OfType<BlockReference>().Single();
            Assert.Equal("1800", Attributes(blockRef)["LENGDE"]);
            var sweep = Entities(blockRef.Name).OfType<Solid3d>().Single().History.Single(o => o.Name == "Sweep");
            Assert.Equal(1800, ((Polyline)sweep.Inputs[1]).Length, 6);
        }

        [Fact]
        public void BimResults_ClassifyBlocksByBimBlock_AndEntitiesByBimLayer()
        {
            New();
            var context = new ModelContext();
            context.BimBlocks.Add(new BimBlock { BimBlockGuid = Guid.NewGuid(), BlockName = "STIKK", ClassificationName = "63.1 Stikkontakter" });
            context.BimLayers.Add(new BimLayer { BimLayerGuid = Guid.NewGuid(), LayerName = "E-KABEL", ClassificationName = "61.2 Kabler" });
            context.SaveChanges();
            DefineBlock("STIKK");
            DefineBlock("LAMPE");
            var blocks = Get<BlockTable>(Application.DocumentManager.MdiActiveDocument.Database.BlockTableId);
            Add(new BlockReference(Point3d.Origin, blocks["STIKK"]));
            // LAMPE has no BimBlock but sits on a classified layer. The last line's layer E-ANNET
            // has no BimLayer, so it gives no result.
            Add(new BlockReference(Point3d.Origin, blocks["LAMPE"]) { Layer = "E-KABEL" });
            Add(new Line(Point3d.Origin, new Point3d(10, 0, 0)) { Layer = "E-KABEL" });
            Add(new Line(Point3d.Origin, new Point3d(10, 0, 0)) { Layer = "E-ANNET" });
            var vm = new BimResultsViewModel(context);

            CatalogCommands.FillBimResults(vm, context);

            // The block reference found by its block comes first, followed by the two entities on
            // E-KABEL. The LAMPE block is listed under its layer name.
            Assert.Equal(new[] { "STIKK: 63.1 Stikkontakter", "E-KABEL: 61.2 Kabler", "E-KABEL: 61.2 Kabler" },
                vm.BimResults.Select(r => r.ProductName + ": " + r.ClassificationName));
        }

        [Theory]
        [InlineData(1, 0, 100)]
        [InlineData(1, 1, 0)]
        [InlineData(1, 2, -100)]
        [InlineData(0, 0, 0)]
        [InlineData(0, 1, -100)]
        [InlineData(0, 2, -200)]
        [InlineData(2, 0, 200)]
        [InlineData(2, 1, 100)]
        [InlineData(2, 2, 0)]
        public void Offsets_MoveTheTypesInsertionPointToTheChosenOne(int typePoint, int chosenPoint, double expected)
        {
            var type = new FeatureTypeParametric
            {
                InsertionPointX = (FeatureTypeParametric.InsertionPointXEnum)typePoint,
                InsertionPointY = (FeatureTypeParametric.InsertionPointYEnum)typePoint,
                InsertionPointZ = (FeatureTypeParametric.InsertionPointZEnum)typePoint
            };
            // A null feature and context are enough, because the offsets read only the view
            // model's values and the type's insertion points.
            var vm = new FeatureParamViewModel(null, null);

            // Without attribute values every offset is 0, whatever the insertion points.
            Assert.Equal(new double[] { 0, 0, 0 }, new[] { CadFeatureParametric.OffsetX(vm, type), CadFeatureParametric.OffsetY(vm, type), CadFeatureParametric.OffsetZ(vm, type) });

            vm.AttributeParamX = new FeatureParamViewModel.AttributeParamViewModel { Value = 200 };
            vm.AttributeParamY = new FeatureParamViewModel.AttributeParamViewModel { Value = 200 };
            vm.AttributeParamZ = new FeatureParamViewModel.AttributeParamViewModel { Value = 200 };
            vm.InsertionPointX = (FeatureTypeParametric.InsertionPointXEnum)chosenPoint;
            vm.InsertionPointY = (FeatureTypeParametric.InsertionPointYEnum)chosenPoint;
            vm.InsertionPointZ = (FeatureTypeParametric.InsertionPointZEnum)chosenPoint;

            // Each offset is (typePoint − chosenPoint) × Value / 2. With Value 200, type 0 and
            // chosen 2 give (0 − 2) × 100 = -200.
            Assert.Equal(new[] { expected, expected, expected }, new[] { CadFeatureParametric.OffsetX(vm, type), CadFeatureParametric.OffsetY(vm, type), CadFeatureParametric.OffsetZ(vm, type) });
        }
    }
}
