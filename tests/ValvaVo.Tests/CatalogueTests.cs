/*
 * Persistence round trips for the catalogue model through ModelContext. Each test saves entities
 * in one context and reads them back in a fresh one. It checks plain values, enums, derived types
 * stored in a shared set, and that navigation properties resolve to the very instances the context
 * tracks. Every test gets its own SQLite file in the temp folder through the static DatabasePath,
 * which is also why parallel runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using ValvaVo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValvaVo.Tests
{
    public class CatalogueTests
    {
        public CatalogueTests()
        {
            // Static and read by each new ModelContext; xUnit runs the constructor once per test,
            // so every test starts on an empty database of its own.
            ModelContext.DatabasePath = Path.Combine(Path.GetTempPath(), $"ValvaVo_{Guid.NewGuid():N}.sqlite");
        }

        /// <summary>
        /// Each object goes to the set of its runtime type, so a derived type is added as itself,
        /// and objects it references are added with it; one SaveChanges writes them all.
        /// </summary>
        private static void Save(params object[] entities)
        {
            using (var ctx = new ModelContext())
            {
                foreach (var e in entities)
                    ctx.Set(e.GetType()).Add(e);
                ctx.SaveChanges();
            }
        }

        private static CadLayer NewCadLayer(string name = "E-KABEL") =>
            new CadLayer { LayerGuid = Guid.NewGuid(), Name = name, Color = 3 };

        /// <summary>
        /// ShortName is the first letter of the name, so the name must not be empty.
        /// </summary>
        private static AttributeTypeParam NewParam(string name, bool x = false, bool y = false, bool z = false) =>
            new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), Name = name, ShortName = name.Substring(0, 1), X = x, Y = y, Z = z };

        [Fact]
        public void CableTypesWithCablesAndFavouritesSurviveANewContext()
        {
            var ct = new CableType { CableTypeGuid = Guid.NewGuid(), CableTypeName = "PFSP", Favorite = FavoriteEnum.True1 };
            ct.Cables.Add(new Cable { CableGuid = Guid.NewGuid(), ProductName = "PFSP 3G1,5", ElNo = "1000123", NsCode = "NS1", Favorite = FavoriteEnum.True1 });
            ct.Cables.Add(new Cable { CableGuid = Guid.NewGuid(), ProductName = "PFSP 3G2,5", Favorite = FavoriteEnum.False0 });
            // Only the cable type is passed; its two cables are saved through its collection.
            Save(ct);

            using (var ctx = new ModelContext())
            {
                var read = ctx.CableTypes.Include("Cables").Single();
                Assert.Equal(FavoriteEnum.True1, read.Favorite);
                Assert.Equal(new[] { "PFSP 3G1,5", "PFSP 3G2,5" }, read.Cables.Select(c => c.ProductName).OrderBy(n => n));
                var fav = ctx.Cables.Single(c => c.Favorite == FavoriteEnum.True1);
                Assert.Equal("1000123", fav.ElNo);
                // A context returns one instance per key, so the cable's CableType is the very
                // object read above.
                Assert.Same(read, fav.CableType);
            }
        }

        [Fact]
        public void NumericAndStringAttributeTypesSurviveANewContext()
        {
            Save(NewParam("Bredde", x: true, z: true),
                new AttributeTypeString { AttributeTypeGuid = Guid.NewGuid(), Name = "Produkt", ShortName = "P", Description = "Produktnavn" });

            using (var ctx = new ModelContext())
            {
                // Both kinds live in the AttributeTypes set and come back as their own types
                // through OfType.
                var p = ctx.AttributeTypes.OfType<AttributeTypeParam>().Single();
                Assert.True(p.X && !p.Y && p.Z);
                Assert.Equal("Produktnavn", ctx.AttributeTypes.OfType<AttributeTypeString>().Single().Description);
            }
        }

        [Fact]
        public void BlockAndParametricFeatureTypesKeepAttributesAndGeometry()
        {
            var width = NewParam("Bredde", x: true);
            var text = new AttributeTypeString { AttributeTypeGuid = Guid.NewGuid(), Name = "Tekst", ShortName = "T" };
            var block = new FeatureTypeBlock { FeatureTypeGuid = Guid.NewGuid(), Name = "Stikk", InheritanceJSonValue = "{}" };
            block.Attributes.Add(new FeatureTypeAttributeString(text) { AttributeGuid = Guid.NewGuid(), Value = "A" });

            var ftp = new FeatureTypeParametric { FeatureTypeGuid = Guid.NewGuid(), Name = "Kanal" };
            var wAttr = new FeatureTypeAttributeParam(width) { AttributeGuid = Guid.NewGuid(), Value = 100 };
            ftp.Attributes.Add(wAttr);
            // Reading the arguments as id, x, y, z, p0 sits at x 10 and p1 at x 5 with p0 as its
            // parent; p1 depends on the width attribute, whose type scales X.
            var p0 = new Point3D(0, 10, 0, 0);
            var p1 = new Point3D(1, 5, 2, 3) { ParentPoint = p0 };
            p1.AttributeParams.Add(wAttr);
            // The points are added out of Id order, and are asserted below to come back sorted by
            // Id.
            ftp.Points.AddRange(new[] { p1, p0 });
            // Vertices refer to the same point objects, so after reading, the test can check
            // object identity and not just equal values.
            ftp.Polylines.Add(new Polyline { Id = 1, IsClosed = true, Vertices = { new Vertex { Point3D = p0 }, new Vertex { Point3D = p1 } } });
            ftp.Surfaces.Add(new Surface(1, p0, p1, p1, p0));
            ftp.ArraySurfaces.Add(new Surface(2, p1, p0, p0, p1));
            ftp.Sections.Add(new Polyline { Id = 2, Vertices = { new Vertex { Point3D = p1, CenterPoint3D = p0 } } });
            ftp.ArrayDistance = 600;
            ftp.ArrayGapFirst = 50;
            ftp.ArrayGap = 25;
            ftp.SectionRadiusInner = 7.5;
            ftp.InsertionPointX = FeatureTypeParametric.InsertionPointXEnum.Right;
            ftp.InsertionPointZ = FeatureTypeParametric.InsertionPointZEnum.Top;
            // The X attribute is the same object as the one in Attributes; no Y attribute is set,
            // so Y must read back as null.
            ftp.FeatureTypeAttributeX = wAttr;
            Save(width, text, block, ftp);

            using (var ctx = new ModelContext())
            {
                // All attribute types are loaded into this context before the feature types are
                // read.
                ctx.AttributeTypes.Load();
                var b = ctx.FeatureTypes.OfType<FeatureTypeBlock>().Include("Attributes").Single();
                Assert.Equal("A", ((FeatureTypeAttributeString)b.Attributes.Single()).Value);

                var read = ctx.FeatureTypes.OfType<FeatureTypeParametric>().Include("Attributes").Single();
                var readAttr = (FeatureTypeAttributeParam)read.Attributes.Single();
                Assert.Same(readAttr, read.FeatureTypeAttributeX);
                Assert.Null(read.FeatureTypeAttributeY);
                Assert.Equal(FeatureTypeParametric.InsertionPointXEnum.Right, read.InsertionPointX);
                Assert.Equal(FeatureTypeParametric.InsertionPointZEnum.Top, read.InsertionPointZ);
                Assert.Equal(new[] { 0, 1 }, read.Points.Select(p => p.Id));
                var child = read.Points[1];
                Assert.Same(read.Points[0], child.ParentPoint);
                Assert.Same(readAttr, child.AttributeParams.Single());
                Assert.Same(child, read.Polylines.Single().Vertices[1].Point3D);
                Assert.True(read.Polylines.Single().IsClosed);
                Assert.Same(read.Points[0], read.Surfaces.Single().P1);
                Assert.Equal(2, read.ArraySurfaces.Single().Id);
                Assert.Same(read.Points[0], read.Sections.Single().Vertices[0].CenterPoint3D);
                // The int values widen to double in the array.
                Assert.Equal(new[] { 600, 50, 25, 7.5 }, new[] { read.ArrayDistance, read.ArrayGapFirst, read.ArrayGap, read.SectionRadiusInner });

                var feature = new List<FeatureAttributeParam> { new FeatureAttributeParam { AttributeTypeGuid = width.AttributeTypeGuid, Value = 200 } };
                // Width 200 over the stored 100 doubles p1's 5 to 10, and p0's unscaled 10 adds to
                // give 20; the comparison uses 6 decimals.
                Assert.Equal(20, child.X(feature), 6);
            }
        }

        [Fact]
        public void BlockAndParametricFeaturesKeepLayerAndAttributeValues()
        {
            var width = NewParam("Bredde", x: true);
            var text = new AttributeTypeString { AttributeTypeGuid = Guid.NewGuid(), Name = "Tekst", ShortName = "T" };
            var layer = NewCadLayer();
            var blockType = new FeatureTypeBlock { FeatureTypeGuid = Guid.NewGuid(), Name = "Stikk" };
            var paramType = new FeatureTypeParametric { FeatureTypeGuid = Guid.NewGuid(), Name = "Kanal" };
            FeatureBlock block;
            using (var ctx = new ModelContext())
                block = ctx.Features.Create<FeatureBlock>();
            block.FeatureGuid = Guid.NewGuid();
            block.Name = "Dobbel";
            block.FeatureType = blockType;
            block.LayerGuid = layer.LayerGuid;
            // The parametric feature gets its type through its constructor; both features refer to
            // the layer only through LayerGuid.
            var param = new FeatureParametric(paramType) { FeatureGuid = Guid.NewGuid(), Name = "K60", LayerGuid = layer.LayerGuid };
            // as the feature windows do: show the stored values, then write the edited ones
            Assert.True(block.BlockName == null && block.Rotate == false && param.InsertionPointY == FeatureTypeParametric.InsertionPointYEnum.Front);
            // BlockName is written after it was read as null, and the saved block must keep the
            // new value.
            block.BlockName = "STIKK2";
            param.InsertionPointY = FeatureTypeParametric.InsertionPointYEnum.Back;
            block.Attributes.Add(new FeatureAttributeString(text) { AttributeGuid = Guid.NewGuid(), Value = "IP44" });
            param.Attributes.Add(new FeatureAttributeParam(width) { AttributeGuid = Guid.NewGuid(), Value = 60 });
            // All of these are new in one context, so foreign keys such as LayerGuid link them on
            // save.
            Save(width, text, layer, blockType, paramType, block, param);

            using (var ctx = new ModelContext())
            {
                var b = ctx.Features.OfType<FeatureBlock>().Include("Attributes").Include("Layer").Single();
                Assert.Equal("STIKK2", b.BlockName);
                Assert.False(b.Rotate);
                Assert.Equal("IP44", b.Attributes.Single().ValueAsString);
                Assert.Equal("E-KABEL", b.Layer.Name);
                Assert.IsType<FeatureTypeBlock>(ctx.FeatureTypes.Find(b.FeatureTypeGuid));

                var p = ctx.Features.OfType<FeatureParametric>().Include("Attributes").Include("FeatureType").Single();
                Assert.Equal(FeatureTypeParametric.InsertionPointYEnum.Back, p.InsertionPointY);
                Assert.Equal(60, ((FeatureAttributeParam)p.Attributes.Single()).Value);
                Assert.IsType<FeatureTypeParametric>(p.FeatureType);
                // Both features were linked by LayerGuid alone, yet the layer's Features holds
                // both of them.
                Assert.Equal(2, ctx.Layers.OfType<CadLayer>().Include("Features").Single().Features.Count);
            }
        }

        [Fact]
        public void LayerTypeHoldsChildLayerTypeAndCadLayer()
        {
            // A parent link is only ParentLayerGuid; the Layers set holds LayerType and CadLayer
            // alike.
            var root = new LayerType { LayerGuid = Guid.NewGuid(), Name = "Elektro" };
            var sub = new LayerType { LayerGuid = Guid.NewGuid(), Name = "Lys", ParentLayerGuid = root.LayerGuid };
            var cad = NewCadLayer();
            cad.ParentLayerGuid = root.LayerGuid;
            Save(root, sub, cad);

            using (var ctx = new ModelContext())
            {
                // The root is the only layer type without a parent; its Layers collects the child
                // layer type and the CAD layer together.
                var top = ctx.Layers.OfType<LayerType>().Where(lt => lt.ParentLayer == null).Single();
                Assert.Equal("Elektro", top.Name);
                Assert.Equal(new[] { "E-KABEL", "Lys" }, top.Layers.Select(l => l.Name).OrderBy(n => n));
                Assert.Equal(3, top.Layers.OfType<CadLayer>().Single().Color);
                // The child's ParentLayer resolves to the same tracked root object.
                Assert.Same(top, ctx.Layers.Single(l => l.Name == "Lys").ParentLayer);
            }
        }

        [Fact]
        public void BimLayersAndBlocksSurviveANewContext()
        {
            // BimLayer and BimBlock have no relations, so only their plain values are checked.
            Save(new BimLayer { BimLayerGuid = Guid.NewGuid(), LayerName = "E-KABEL", ClassificationName = "43" },
                new BimBlock { BimBlockGuid = Guid.NewGuid(), BlockName = "STIKK2", ClassificationName = "44", Description = "Stikkontakt" });

            using (var ctx = new ModelContext())
            {
                Assert.Equal("43", ctx.BimLayers.Single(l => l.LayerName == "E-KABEL").ClassificationName);
                Assert.Equal("Stikkontakt", ctx.BimBlocks.Single().Description);
            }
        }
    }
}
