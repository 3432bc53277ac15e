/*
 * Gives each test an empty catalogue file and helpers to fill and read it. xUnit builds a new test
 * class instance per test, so the constructor points the static ModelContext.DatabasePath at a new
 * temp file each time. Because that path is static, tests running in parallel would share it,
 * which is why the assembly attribute turns parallel runs off. Seed writes entities through its
 * own short-lived context, and Open then gives a separate context with every set already loaded.
 */
using System;
using System.Data.Entity;
using System.IO;
using ValvaVo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelleRio.Tests
{
    /// <summary>
    /// A fresh catalogue file for each test, opened as the palettes open it (every set loaded).
    /// </summary>
    public abstract class CatalogueData
    {
        protected CatalogueData()
        {
            // The "N" format gives 32 hex digits with no dashes, so each test gets a unique file
            // name; this code never deletes the file.
            ModelContext.DatabasePath = Path.Combine(Path.GetTempPath(), $"BelleRio_{Guid.NewGuid():N}.sqlite");
        }

        /// <summary>
        /// Each Load fills the context's tracked entities before any view model is built on it; the
        /// caller owns and disposes the context.
        /// </summary>
        protected static ModelContext Open()
        {
            var ctx = new ModelContext();
            ctx.Layers.Load();
            ctx.AttributeTypes.Load();
            ctx.Attributes.Load();
            ctx.FeatureTypes.Load();
            ctx.Features.Load();
            ctx.CableTypes.Load();
            ctx.Cables.Load();
            return ctx;
        }

        /// <summary>
        /// Set(e.GetType()) picks the set by runtime type, so derived entities such as CadLayer or
        /// FeatureParametric can be passed as object; everything is saved at once and the context
        /// is disposed.
        /// </summary>
        protected static void Seed(params object[] entities)
        {
            using (var ctx = new ModelContext())
            {
                foreach (var e in entities)
                    ctx.Set(e.GetType()).Add(e);
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// The description is the name plus " beskrivelse", which FeatureTests expects back as
        /// "E-KABEL beskrivelse"; ParentLayerGuid stays null without a parent.
        /// </summary>
        protected static CadLayer NewCadLayer(string name, LayerType parent = null) =>
            new CadLayer { LayerGuid = Guid.NewGuid(), Name = name, Description = name + " beskrivelse", Color = 3, ParentLayerGuid = parent?.LayerGuid };

        protected static AttributeTypeParam Width() =>
            new AttributeTypeParam { AttributeTypeGuid = Guid.NewGuid(), Name = "Bredde", ShortName = "B", X = true };

        protected static AttributeTypeString Product() =>
            new AttributeTypeString { AttributeTypeGuid = Guid.NewGuid(), Name = "Produkt", ShortName = "P" };

        /// <summary>
        /// A feature type with a numeric (init 100) and a string attribute.
        /// </summary>
        protected static T NewFeatureType<T>(string name, AttributeTypeParam width, AttributeTypeString product) where T : FeatureType, new()
        {
            // Both attributes point back to ft and reuse the given attribute types, so feature
            // types built from the same width and product share those two rows.
            var ft = new T { FeatureTypeGuid = Guid.NewGuid(), Name = name };
            ft.Attributes.Add(new FeatureTypeAttributeParam(width) { AttributeGuid = Guid.NewGuid(), Value = 100, FeatureType = ft });
            ft.Attributes.Add(new FeatureTypeAttributeString(product) { AttributeGuid = Guid.NewGuid(), Value = "-", FeatureType = ft });
            return ft;
        }
    }
}
