/*
 * Builds the in-memory test data for the GarsaTix tests. Channel links the type and its attributes
 * in both directions, by object and by GUID, so the graph works without a context. Save then adds
 * the layer, the attribute types, the type and the feature to a fresh ModelContext before a single
 * SaveChanges.
 */
using System;
using System.Linq;
using ValvaVo;
using X = ValvaVo.FeatureTypeParametric.InsertionPointXEnum;
using Y = ValvaVo.FeatureTypeParametric.InsertionPointYEnum;
using Z = ValvaVo.FeatureTypeParametric.InsertionPointZEnum;

namespace GarsaTix.Tests
{
    /// <summary>A box-shaped parametric feature type (BREDDE x LENGDE x HOYDE, drawn 100 x 100 x 100 from its left, front, bottom corner) and a feature of it.</summary>
    internal static class Catalogue
    {
        public static FeatureParametric Channel(double width, double length, double height)
        {
            // Each attribute type drives one axis: BREDDE X, LENGDE Y, HOYDE Z.
            var types = new[] { Axis("BREDDE", true, false, false), Axis("LENGDE", false, true, false), Axis("HOYDE", false, false, true) };
            // The base values of 100 match the size of the drawn geometry. A feature value of 200
            // therefore doubles that axis, so a box 200 wide and centred spans x from -100 to 100.
            var bases = types.Select(t => new FeatureTypeAttributeParam(t) { AttributeGuid = Guid.NewGuid(), AttributeTypeGuid = t.AttributeTypeGuid, Value = 100 }).ToArray();
            var ft = new FeatureTypeParametric
            {
                FeatureTypeGuid = Guid.NewGuid(), Name = "Kanal",
                InsertionPointX = X.Left, InsertionPointY = Y.Front, InsertionPointZ = Z.Bottom,
                FeatureTypeAttributeX = bases[0], FeatureTypeAttributeY = bases[1], FeatureTypeAttributeZ = bases[2]
            };
            // Each base attribute points back to the type both by reference and by GUID.
            foreach (var b in bases)
            {
                b.FeatureType = ft;
                b.FeatureTypeGuid = ft.FeatureTypeGuid;
                ft.Attributes.Add(b);
            }

            // Every point is given a new list holding all three base attributes.
            Point3D P(double x, double y, double z) => new Point3D(x, y, z, bases.ToList());
            ft.Surfaces.Add(new Surface(1, P(0, 0, 0), P(100, 0, 0), P(100, 100, 0), P(0, 100, 0)));
            // Surface 1 is the bottom face at z 0 and surface 2 the top face at z 100.
            ft.Surfaces.Add(new Surface(2, P(0, 0, 100), P(100, 0, 100), P(100, 100, 100), P(0, 100, 100)));
            ft.Polylines.Add(Rectangle(P(0, 0, 0), P(100, 0, 0), P(100, 100, 0), P(0, 100, 0)));
            // The outline lies in the XY plane, while the section lies in the XZ plane at y 0; the
            // sweep test measures its edges as width and height.
            ft.Sections.Add(Rectangle(P(0, 0, 0), P(100, 0, 0), P(100, 0, 100), P(0, 0, 100)));

            var layer = new CadLayer { LayerGuid = Guid.NewGuid(), Name = "E-KANAL", Color = 3, Description = "Kanaler" };
            // The type is drawn from its left, front, bottom corner, but the feature is inserted
            // at the centre on every axis, so placed geometry is centred on the insertion point.
            var feature = new FeatureParametric(ft)
            {
                FeatureGuid = Guid.NewGuid(), Name = "Kanal [BREDDE]x[HOYDE]", FeatureTypeGuid = ft.FeatureTypeGuid,
                Layer = layer, LayerGuid = layer.LayerGuid,
                InsertionPointX = X.Center, InsertionPointY = Y.Center, InsertionPointZ = Z.Center
            };
            var values = new[] { width, length, height };
            for (var i = 0; i < 3; i++)
            {
                // Feature attributes refer to the attribute types, not to the type's base
                // FeatureTypeAttributeParam objects. Their order follows types, so values[i] lands
                // on the matching axis.
                feature.Attributes.Add(new FeatureAttributeParam(types[i])
                {
                    AttributeGuid = Guid.NewGuid(), AttributeTypeGuid = types[i].AttributeTypeGuid, Value = values[i],
                    Feature = feature, FeatureGuid = feature.FeatureGuid
                });
            }

            return feature;
        }

        /// <summary>Stores the feature with its type, attribute types and layer.</summary>
        public static ModelContext Save(FeatureParametric feature)
        {
            // The context is returned open, and the caller owns it.
            var context = new ModelContext();
            context.Layers.Add(feature.Layer);
            // Only the type's attribute types are added, because the feature's attributes use the
            // same type objects.
            foreach (var attribute in feature.FeatureType.Attributes)
            {
                context.AttributeTypes.Add(attribute.AttributeType);
            }

            context.FeatureTypes.Add(feature.FeatureType);
            context.Features.Add(feature);
            context.SaveChanges();
            return context;
        }

        private static AttributeTypeParam Axis(string name, bool x, bool y, bool z) =>
            new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), Name = name, ShortName = name, X = x, Y = y, Z = z };

        private static Polyline Rectangle(params Point3D[] corners)
        {
            var polyline = new Polyline { IsClosed = true };
            foreach (var corner in corners)
            {
                polyline.Vertices.Add(new Vertex { Point3D = corner });
            }

            return polyline;
        }
    }
}
