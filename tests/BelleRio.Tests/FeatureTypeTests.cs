/*
 * Checks the parametric and block feature-type view models against a store. Each test seeds
 * entities through helpers inherited from CatalogueData, then opens a separate context for each
 * phase, so every assertion after Save reads back what was persisted rather than the state held in
 * memory. The first test builds points, a polyline, a surface and point-to-attribute links through
 * FeatureTypeParamViewModel, then saves, reloads, edits and saves twice. The second deletes
 * feature types through FeatureTypesViewModel and checks which of them survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValvaVo;
using Xunit;

namespace BelleRio.Tests
{
    public class FeatureTypeTests : CatalogueData
    {
        private readonly AttributeTypeParam _width = Width();
        private readonly AttributeTypeString _product = Product();
        /// <summary>
        /// The height type is not given to NewFeatureType, so the type starts without it; the
        /// second phase adds it by selecting it in the view model.
        /// </summary>
        private readonly AttributeTypeParam _height = new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), Name = "Høyde", ShortName = "H", Z = true };

        [Fact]
        public void ParametricTypeSavesPointsPolylinesSurfacesAndPointAttributes()
        {
            var ft = NewFeatureType<FeatureTypeParametric>("Kanal", _width, _product);
            Seed(_width, _product, _height, ft);

            using (var ctx = Open())
            {
                var vm = new FeatureTypeParamViewModel(ctx.FeatureTypes.OfType<FeatureTypeParametric>().Single(), ctx);
                // PointAdd returns the point's view model, and the first four points get ids 1 to
                // 4 in the order they are added.
                var p1 = vm.PointAdd(0, 0, 0);
                var p2 = vm.PointAdd(100, 0, 0);
                var p3 = vm.PointAdd(100, 50, 0);
                var p4 = vm.PointAdd(0, 50, 0);
                // A point only 0.00001 away from p2 returns p2 itself instead of a fifth point, so
                // the ids stay 1, 2, 3, 4 as the next assert shows.
                Assert.Same(p2, vm.PointAdd(100, 0.00001, 0));
                Assert.Equal(new[] { 1, 2, 3, 4 }, vm.Points.Select(p => p.Id));

                var outline = new PolylineViewModel { IsClosed = true };
                foreach (var p in new[] { p1, p2, p3, p4 })
                    outline.Vertices.Add(new VertexViewModel { PointId = p.Id });
                // The third vertex gets a centre point id, which reads back after reload as "3
                // (4)" in the Points string.
                outline.Vertices[2].CenterPointId = p4.Id;
                vm.Polylines.Add(outline);
                // Surface corners are given as point ids, not as view models.
                vm.Surfaces.Add(new SurfaceViewModel { P1 = 1, P2 = 2, P3 = 3, P4 = 4 });

                // the width moves the right-hand points
                vm.SelectedPoints.Add(p2);
                vm.SelectedPoints.Add(p3);
                // With p2 and p3 selected, only the width is offered; the product string attribute
                // is never listed. Depended false means neither selected point is linked yet.
                var dependent = Assert.Single(vm.PointAttributes);
                Assert.Equal(("Bredde", false), (dependent.Name, dependent.Depended));
                var changed = new List<string>();
                dependent.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                // One assignment raises two notifications, Depended then DependedText, in that
                // order.
                dependent.Depended = true;
                Assert.Equal(new[] { "Depended", "DependedText" }, changed);
                // CheckedPointAttribute applies the checked state to the selected points; the
                // reload below finds the width on p2 and p3 only.
                vm.CheckedPointAttribute(dependent);
                vm.SelectedPoints.Clear();
                vm.SelectedPoints.Add(p1);
                vm.SelectedPoints.Add(p2);
                // p1 is unlinked and p2 is linked, so the mixed selection reads as null rather
                // than true or false.
                Assert.Null(dependent.Depended);
                vm.Save();
            }

            using (var ctx = Open())
            {
                var read = ctx.FeatureTypes.OfType<FeatureTypeParametric>().Single();
                var widthGuid = read.Attributes.OfType<FeatureTypeAttributeParam>().Single().AttributeGuid;
                // Ordered by id, the pattern false, true, true, false means only points 2 and 3
                // carry the width.
                Assert.Equal(new[] { false, true, true, false }, read.Points.OrderBy(p => p.Id).Select(p => p.AttributeParams.Any(a => a.AttributeGuid == widthGuid)));
                var polyline = Assert.Single(read.Polylines);
                Assert.True(polyline.IsClosed);
                Assert.Equal("1, 2, 3 (4), 4", new PolylineViewModel(polyline).Points);
                var surface = Assert.Single(read.Surfaces);
                Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { surface.P1, surface.P2, surface.P3, surface.P4 }.Select(p => p.Id));

                var vm = new FeatureTypeParamViewModel(read, ctx);
                Assert.Equal(4, vm.Points.Count);
                Assert.Single(vm.Polylines);
                Assert.Single(vm.Surfaces);
                // Index 2 is point id 3, one of the two linked points.
                Assert.Equal(new[] { widthGuid }, vm.Points[2].AttributeGuids);

                // a point added, the highest before it deleted; a new attribute linked to it; saved twice
                var height = vm.Attributes.Single(a => a.Name == "Høyde");
                height.Selected = true;
                height.InitValue = 50;
                // p5 gets id 5 because point 4 still exists when it is added; point 4 is removed
                // on the next line.
                var p5 = vm.PointAdd(50, 100, 0);
                vm.Points.Remove(vm.Points.Single(p => p.Id == 4));
                vm.SelectedPoints.Add(p5);
                var linked = vm.PointAttributes.Single(a => a.Name == "Høyde");
                linked.Depended = true;
                vm.CheckedPointAttribute(linked);
                vm.Save();
                // After the first Save the tracked entity read already shows point 5 linked to the
                // height attribute, so Save writes into the same instance.
                Assert.Equal(new[] { "Høyde" }, read.Points.Single(p => p.Id == 5).AttributeParams.Select(a => a.AttributeType.Name));
                // The second Save must not duplicate anything; the next context finds four points
                // and one height link.
                vm.Save();
            }

            using (var ctx = Open())
            {
                var read = ctx.FeatureTypes.OfType<FeatureTypeParametric>().Single();
                var height = read.Attributes.Single(a => a.AttributeTypeGuid == _height.AttributeTypeGuid);
                // Ids are not renumbered after the deletion: 1, 2, 3, 5.
                Assert.Equal(new[] { 1, 2, 3, 5 }, read.Points.Select(p => p.Id));
                Assert.Equal(new[] { height }, read.Points[3].AttributeParams);
                // The y coordinate given to PointAdd for p5 is stored as DeltaY.
                Assert.Equal(100, read.Points[3].DeltaY);
                Assert.Equal("-", read.Attributes.OfType<FeatureTypeAttributeString>().Single().Value);
            }
        }

        [Fact]
        public void TypeIsDeletedWithItsAttributesOnlyWhenNoFeatureUsesIt()
        {
            // Both types share the width and product attribute types, and only "Stikk" has a
            // FeatureBlock on the seeded layer.
            var used = NewFeatureType<FeatureTypeBlock>("Stikk", _width, _product);
            var free = NewFeatureType<FeatureTypeBlock>("Bryter", _width, _product);
            var layer = NewCadLayer("E-LYS");
            Seed(_width, _product, layer, used, free,
                new FeatureBlock { FeatureGuid = Guid.NewGuid(), Name = "Stikk 1", FeatureTypeGuid = used.FeatureTypeGuid, LayerGuid = layer.LayerGuid });

            using (var ctx = Open())
            {
                new FeatureTypeBlockViewModel(ctx.FeatureTypes.OfType<FeatureTypeBlock>().Single(t => t.Name == "Stikk"), ctx).Save();
                var vm = new FeatureTypesViewModel(ctx);
                vm.CurrentFeatureType = vm.FeatureTypes.Single(t => t.Name == "Stikk");
                // Stikk is used by a feature, so Delete leaves all types in the list.
                vm.Delete();
                Assert.Equal(2, vm.FeatureTypes.Count);

                vm.CurrentFeatureType = vm.FeatureTypes.Single(t => t.Name == "Bryter");
                // Bryter has no feature, so this Delete removes it.
                vm.Delete();
                Assert.Equal("Stikk", vm.FeatureTypes.Single().Name);
            }

            using (var ctx = Open())
            {
                Assert.Equal("Stikk", ctx.FeatureTypes.Single().Name);
                // Only Stikk's two attributes remain, so Bryter's were deleted together with it.
                Assert.Equal(2, ctx.Attributes.OfType<FeatureTypeAttribute>().Count());
                Assert.Equal("-", ctx.Attributes.OfType<FeatureTypeAttributeString>().Single().Value);
            }
        }
    }
}
