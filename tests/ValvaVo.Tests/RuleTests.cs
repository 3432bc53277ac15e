/*
 * Model rules checked without a database. Point3D scales its coordinates by attribute values along
 * its chain of parent points. UniqueName of a parametric feature is built from its name, numeric
 * values and guid. Properties backed by InheritanceJSonValue read from that JSON and write back
 * into it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ValvaVo;
using Xunit;

namespace ValvaVo.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Point3DScalesEachAxisByItsAttributesThroughParentPoints()
        {
            // Width scales the X axis and height the Z axis; the stored values 100 and 50 serve as
            // the reference sizes.
            var width = new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), X = true };
            var height = new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), Z = true };
            var w = new FeatureTypeAttributeParam(width) { AttributeTypeGuid = width.AttributeTypeGuid, Value = 100 };
            var h = new FeatureTypeAttributeParam(height) { AttributeTypeGuid = height.AttributeTypeGuid, Value = 50 };
            // The parent at 10, 4, 2 depends on width only; the child's distances 5, 3, 4 depend
            // on both and are added to the parent's.
            var parent = new Point3D(10, 4, 2, new List<FeatureTypeAttributeParam> { w });
            var child = new Point3D(5, 3, 4, new List<FeatureTypeAttributeParam> { w, h }) { ParentPoint = parent };

            List<FeatureAttributeParam> Values(double wv, double hv) => new List<FeatureAttributeParam>
            {
                new FeatureAttributeParam { AttributeTypeGuid = width.AttributeTypeGuid, Value = wv },
                new FeatureAttributeParam { AttributeTypeGuid = height.AttributeTypeGuid, Value = hv }
            };

            var values = Values(200, 100);
            // Trace with width 200 and height 100: X is 5·200/100 + 10·200/100 = 30; Y has no
            // attribute, so it is 3 + 4 = 7; Z is 4·100/50 + 2 = 10, since the parent has no
            // height.
            Assert.Equal(30, child.X(values), 6);
            Assert.Equal(7, child.Y(values), 6);
            Assert.Equal(10, child.Z(values), 6);
            Assert.True(child.IsAttributeTypeDependence(height.AttributeTypeGuid));
            // The parent holds only width, so it does not depend on height.
            Assert.False(parent.IsAttributeTypeDependence(height.AttributeTypeGuid));

            // a zero value leaves the stored distance as it is
            Assert.Equal(15, child.X(Values(0, 0)), 6);
            // Here X is 5 + 10 and Z is 4 + 2.
            Assert.Equal(6, child.Z(Values(0, 0)), 6);
        }

        [Fact]
        public void UniqueNameJoinsNameNumericValuesAndGuid()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // nb-NO writes 0,5 with a comma, so the expected 0.5 shows that numbers are formatted
            // the same whatever the culture; finally restores the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
            try
            {
                var guid = Guid.NewGuid();
                var feature = new FeatureParametric { Name = "K60", FeatureGuid = guid };
                feature.Attributes.Add(new FeatureAttributeParam { Value = 200 });
                feature.Attributes.Add(new FeatureAttributeString { Value = "IP44" });
                feature.Attributes.Add(new FeatureAttributeParam { Value = 0.5 });

                // Only the numeric values are joined, with +, in attribute order; the string IP44
                // is left out, and the guid comes last in N form.
                Assert.Equal($"TORTAZO_K60_200+0.5_{guid:N}", feature.UniqueName);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FeatureBlockRotatesUnlessTheJSonSaysOtherwise_AndAValueSetBeforeAnyReadIsKept()
        {
            var block = new FeatureBlock { InheritanceJSonValue = "{\"BlockName\":\"STIKK\"}" };
            // A missing Rotate key reads as true; BlockName is read from the JSON.
            Assert.True(block.Rotate);
            Assert.Equal("STIKK", block.BlockName);

            Assert.False(new FeatureBlock { InheritanceJSonValue = "{\"BlockName\":\"STIKK\",\"Rotate\":false}" }.Rotate);

            // The initializer sets the JSON first and BlockName second, which rewrites BlockName
            // in the JSON and keeps Rotate false.
            var edited = new FeatureBlock { InheritanceJSonValue = "{\"BlockName\":\"STIKK\",\"Rotate\":false}", BlockName = "STIKK2" };
            Assert.Equal("{\"BlockName\":\"STIKK2\",\"Rotate\":false}", edited.InheritanceJSonValue);
            var feature = new FeatureParametric { InsertionPointX = FeatureTypeParametric.InsertionPointXEnum.Right };
            // A value set on a fresh feature is written to its JSON, and a feature built from that
            // JSON reads it back.
            Assert.Equal(FeatureTypeParametric.InsertionPointXEnum.Right, new FeatureParametric { InheritanceJSonValue = feature.InheritanceJSonValue }.InsertionPointX);
            var type = new FeatureTypeParametric { InheritanceJSonValue = "{\"ArrayGap\":25.0}", ArrayDistance = 600 };
            var read = new FeatureTypeParametric { InheritanceJSonValue = type.InheritanceJSonValue };
            // ArrayDistance, set after the JSON, is added to it, and ArrayGap from the JSON stays.
            Assert.Equal(new[] { 600, 25.0 }, new[] { read.ArrayDistance, read.ArrayGap });
        }
    }
}
