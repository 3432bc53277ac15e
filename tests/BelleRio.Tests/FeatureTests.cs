/*
 * Tests the feature view models on a catalogue seeded with one feature whose type carries a
 * numeric and a string attribute. The feature sits on layer E-KABEL, and E-LYS is saved beside it.
 * Each test opens a fresh context to drive FeatureParamViewModel or FeaturesViewModel. It then
 * checks saved attribute values and insertion point, which rows a delete removes, and the insert
 * events.
 */
using System;
using System.Linq;
using ValvaVo;
using Xunit;

namespace BelleRio.Tests
{
    public class FeatureTests : CatalogueData
    {
        /// <summary>
        /// These fields are built anew for each test instance, so every test gets new guids to
        /// match its new catalogue file.
        /// </summary>
        private readonly AttributeTypeParam _width = Width();
        private readonly AttributeTypeString _product = Product();
        private readonly CadLayer _kabel = NewCadLayer("E-KABEL");
        private readonly CadLayer _lys = NewCadLayer("E-LYS");

        /// <summary>
        /// Creates a type named name + " type" and a feature of it on _kabel, and saves all six
        /// entities in one Seed; no attribute rows are seeded for the feature here.
        /// </summary>
        private T SeedFeature<T, TType>(string name) where T : ValvaVo.Feature, new() where TType : FeatureType, new()
        {
            var ft = NewFeatureType<TType>(name + " type", _width, _product);
            var f = new T { FeatureGuid = Guid.NewGuid(), Name = name, FeatureType = ft, LayerGuid = _kabel.LayerGuid };
            Seed(_width, _product, _kabel, _lys, ft, f);
            return f;
        }

        /// <summary>
        /// Requires exactly two attributes, one numeric and one string, with the given values.
        /// </summary>
        private static void AssertValues(ValvaVo.Feature feature, double width, string product)
        {
            Assert.Equal(2, feature.Attributes.Count);
            Assert.Equal(width, feature.Attributes.OfType<FeatureAttributeParam>().Single().Value);
            Assert.Equal(product, feature.Attributes.OfType<FeatureAttributeString>().Single().Value);
        }

        [Fact]
        public void ParametricFeatureSavesItsAttributeValuesAndInsertionPoint()
        {
            SeedFeature<FeatureParametric, FeatureTypeParametric>("Kanal");

            using (var ctx = Open())
            {
                var vm = new FeatureParamViewModel(ctx.Features.OfType<FeatureParametric>().Single(), ctx);
                // The description is found through the feature's LayerGuid, which points to
                // _kabel.
                Assert.Equal("E-KABEL beskrivelse", vm.LayerDescription);
                var width = vm.Attributes.OfType<FeatureParamViewModel.AttributeParamViewModel>().Single();
                width.Value = 60;
                vm.Attributes.OfType<FeatureParamViewModel.AttributeStringViewModel>().Single().Value = "Kanal 60";
                vm.InsertionPointX = FeatureTypeParametric.InsertionPointXEnum.Right;
                vm.Save();
            }

            using (var ctx = Open())
            {
                var f = ctx.Features.OfType<FeatureParametric>().Single();
                // No feature attribute rows were seeded, yet two are expected, so Save must write
                // the view model's attribute values as the feature's own rows.
                AssertValues(f, 60, "Kanal 60");
                Assert.Equal(FeatureTypeParametric.InsertionPointXEnum.Right, f.InsertionPointX);
            }
        }

        [Fact]
        public void DeletingAFeatureRemovesItsAttributesButNotItsTypes()
        {
            var f = SeedFeature<FeatureBlock, FeatureTypeBlock>("Stikk");
            // These rows are linked only through guids, AttributeTypeGuid and FeatureGuid, not
            // through navigation properties.
            Seed(new FeatureAttributeParam { AttributeGuid = Guid.NewGuid(), AttributeTypeGuid = _width.AttributeTypeGuid, FeatureGuid = f.FeatureGuid, Value = 16 },
                new FeatureAttributeString { AttributeGuid = Guid.NewGuid(), AttributeTypeGuid = _product.AttributeTypeGuid, FeatureGuid = f.FeatureGuid, Value = "Schuko" });

            using (var ctx = Open())
            {
                // The Attributes set holds both feature and feature type attributes, so OfType
                // picks out the two that belong to the feature.
                Assert.Equal(2, ctx.Attributes.OfType<FeatureAttribute>().Count());
                var vm = new FeaturesViewModel(ctx);
                // The type column is "Blokk: " followed by the type's name.
                Assert.Equal("Blokk: Stikk type", vm.Features.Single().Type);
                vm.CurrentFeature = vm.Features.Single();
                // Delete is not followed by Save, so the test expects it to write the removal
                // itself and to clear the selection.
                vm.Delete();
                Assert.Empty(vm.Features);
                Assert.False(vm.IsSelected);
            }

            using (var ctx = Open())
            {
                Assert.Empty(ctx.Features);
                Assert.Empty(ctx.Attributes.OfType<FeatureAttribute>());
                // The type's two attribute rows survive, while the feature's own two are gone.
                Assert.Equal(2, ctx.Attributes.OfType<FeatureTypeAttribute>().Count());
            }
        }

        [Fact]
        public void InsertRaisesTheCurrentFeatureForTheDrawing()
        {
            SeedFeature<FeatureParametric, FeatureTypeParametric>("Kanal");
            using (var ctx = Open())
            {
                var vm = new FeaturesViewModel(ctx);
                FeaturesViewModel.FeatureViewModel inserted = null, alongLine = null;
                vm.InsertVm += (s, e) => inserted = e.FeatureViewModel;
                vm.InsertLineVm += (s, e) => alongLine = e.FeatureViewModel;

                // With no current feature, Insert raises no event.
                vm.Insert();
                Assert.Null(inserted);
                vm.CurrentFeature = vm.Features.Single();
                // Insert raises InsertVm and InsertLine raises InsertLineVm, and each passes the
                // current feature's view model.
                vm.Insert();
                vm.InsertLine();
                Assert.Same(vm.CurrentFeature, inserted);
                Assert.Same(vm.CurrentFeature, alongLine);
            }
        }
    }
}
