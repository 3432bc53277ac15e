/*
 * Exercises the layer tree and BIM classification view models against a store that is seeded and
 * reopened through CatalogueData helpers. The first test seeds two top-level layer types, one
 * nested type and three CAD layers, checks how LayersViewModel nests and orders them, and checks
 * that a renamed layer and an edited description save. The second adds and deletes BIM layers and
 * blocks through BimViewModel's commands, checks its validation, and reads the result back in
 * fresh contexts.
 */
using System;
using System.Linq;
using ValvaVo;
using Xunit;

namespace BelleRio.Tests
{
    public class LayerAndBimTests : CatalogueData
    {
        [Fact]
        public void LayerTreeNestsTypesAndCadLayersByName()
        {
            var elkraft = new LayerType { LayerGuid = Guid.NewGuid(), Name = "Elkraft" };
            var kabler = new LayerType { LayerGuid = Guid.NewGuid(), Name = "Kabler", ParentLayerGuid = elkraft.LayerGuid };
            var tele = new LayerType { LayerGuid = Guid.NewGuid(), Name = "Tele" };
            // Tele is seeded before Elkraft, so the expected order at the root differs from the
            // seeding order.
            Seed(tele, elkraft, kabler, NewCadLayer("E-LYS", elkraft), NewCadLayer("E-KABEL", kabler), NewCadLayer("T-DATA", tele));

            using (var ctx = Open())
            {
                var vm = LayersViewModel.GetLayersViewModel(ctx);
                Assert.Equal(new[] { "Elkraft", "Tele" }, vm.Layers.Select(l => l.Name));
                var root = vm.Layers[0];
                Assert.Null(root.ParentLayerTypeViewModel);
                // CAD layers and layer types share one child list, sorted across both kinds, so
                // E-LYS comes before Kabler.
                Assert.Equal(new[] { "E-LYS", "Kabler" }, root.Layers.Select(l => l is CadLayerViewModel c ? c.Name : ((LayerTypeViewModel)l).Name));
                var sub = Assert.IsType<LayerTypeViewModel>(root.Layers[1]);
                Assert.Same(root, sub.ParentLayerTypeViewModel);
                var cad = Assert.IsType<CadLayerViewModel>(Assert.Single(sub.Layers));
                Assert.Same(sub, cad.ParentLayerTypeViewModel);
                // The color is not set in this test; 3 is the value the layer gets from
                // NewCadLayer.
                Assert.Equal(3, cad.Color);

                cad.Name = "E-KABEL-2";
                sub.Description = "Kabelføringer";
                // Each item saves itself and returns true on success.
                Assert.True(cad.Save());
                Assert.True(sub.Save());
            }

            using (var ctx = Open())
            {
                Assert.Single(ctx.Layers.OfType<CadLayer>(), l => l.Name == "E-KABEL-2");
                Assert.Equal("Kabelføringer", ctx.Layers.Single(l => l.Name == "Kabler").Description);
            }
        }

        [Fact]
        public void BimLayersAndBlocksAreAddedAndDeleted()
        {
            using (var ctx = Open())
            {
                var vm = new BimViewModel(ctx);
                // The new-layer command creates a layer and makes it current, so the next lines
                // edit it.
                vm.BimLayerNewCommand.Execute(null);
                vm.CurrentBimLayerViewModel.LayerName = "E-KABEL";
                vm.CurrentBimLayerViewModel.ClassificationName = "IfcCableSegment";
                vm.BimBlockNewCommand.Execute(null);
                vm.CurrentBimBlockViewModel.BlockName = "STIKK";
                // The second block is left without a name; deleting it clears the current block,
                // which turns CanBimBlockDelete false and removes the only source of errors.
                vm.BimBlockNewCommand.Execute(null);
                Assert.True(vm.CanBimBlockDelete);
                vm.BimBlockDeleteCommand.Execute(null);
                Assert.False(vm.CanBimBlockDelete);
                Assert.False(vm.HasAnyErrors());
                vm.Save();
            }

            using (var ctx = Open())
            {
                Assert.Equal(("E-KABEL", "IfcCableSegment"), ctx.BimLayers.Select(l => new { l.LayerName, l.ClassificationName }).AsEnumerable().Select(l => (l.LayerName, l.ClassificationName)).Single());
                // The block was saved without a classification and reads back with "BIM_???".
                Assert.Equal(("STIKK", "BIM_???"), ctx.BimBlocks.AsEnumerable().Select(b => (b.BlockName, b.ClassificationName)).Single());

                var vm = new BimViewModel(ctx);
                vm.CurrentBimLayerViewModel = vm.BimLayers.Single();
                // An empty classification is an error, and deleting the layer removes it; a blank
                // block name is a separate error.
                vm.CurrentBimLayerViewModel.ClassificationName = "";
                Assert.True(vm.HasAnyErrors());
                vm.BimLayerDeleteCommand.Execute(null);
                vm.BimBlocks.Single().BlockName = "";
                Assert.True(vm.HasAnyErrors());
                vm.BimBlocks.Single().BlockName = "STIKK";
                vm.Save();
            }

            // The layer deletion from the second context was persisted.
            using (var ctx = Open())
                Assert.Empty(ctx.BimLayers);
        }
    }
}
