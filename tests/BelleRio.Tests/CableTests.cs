/*
 * Tests the cable catalogue view models against the fresh catalogue file that CatalogueData gives
 * each test. Each test seeds cable types, opens a context, drives CablesViewModel or
 * CableImportViewModel and then opens a new context to check what reached the file. The checks
 * cover adding and deleting cables, the favourites entry and its ordering, the rule for deleting a
 * cable type, and CSV headers written and read under the nb-NO culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ValvaVo;
using Xunit;

namespace BelleRio.Tests
{
    public class CableTests : CatalogueData
    {
        /// <summary>
        /// Builds an unsaved type with one cable per product name, each with new guids; ElNo is
        /// "10" plus the name's length, so "PFSP 3G2,5" (10 characters) gets "1010".
        /// </summary>
        private static CableType NewCableType(string name, params string[] products)
        {
            var ct = new CableType { CableTypeGuid = Guid.NewGuid(), CableTypeName = name };
            foreach (var p in products)
                ct.Cables.Add(new Cable { CableGuid = Guid.NewGuid(), ProductName = p, ElNo = "10" + p.Length, NsCode = "NS" });
            return ct;
        }

        [Fact]
        public void NewCableIsStoredUnderTheCurrentTypeAndDeleteRemovesIt()
        {
            var pfsp = NewCableType("PFSP", "PFSP 3G2,5");
            Seed(pfsp);

            using (var ctx = Open())
            {
                // Opening on this type's guid makes it the current type, so a cable can be added;
                // with Guid.Empty, as in the favourites test, CanCableNew is false.
                var vm = new CablesViewModel(ctx, pfsp.CableTypeGuid);
                Assert.Equal("PFSP", vm.CurrentCableType.Name);
                Assert.True(vm.CanCableNew);

                // The new cable becomes current with the placeholder name "Ny kabel"; it is
                // renamed before Save so the next context can find it by name.
                vm.CableNewCommand.Execute(null);
                Assert.Equal("Ny kabel", vm.CurrentCable.ProductName);
                vm.CurrentCable.ProductName = "PFSP 3G1,5";
                vm.Save();
            }

            using (var ctx = Open())
            {
                var cable = ctx.Cables.Single(c => c.ProductName == "PFSP 3G1,5");
                Assert.Equal(pfsp.CableTypeGuid, cable.CableTypeGuid);

                // The test expects the new "PFSP 3G1,5" as the current cable here; once it is
                // deleted, the remaining "PFSP 3G2,5" takes its place.
                var vm = new CablesViewModel(ctx, pfsp.CableTypeGuid);
                Assert.Equal(cable.CableGuid, vm.CurrentCable.CableGuid);
                vm.CableDeleteCommand.Execute(null);
                Assert.Equal("PFSP 3G2,5", vm.CurrentCable.ProductName);
            }

            // No Save follows the delete, so the test expects CableDeleteCommand to write the
            // removal itself.
            using (var ctx = Open())
                Assert.Equal("PFSP 3G2,5", ctx.Cables.Single().ProductName);
        }

        [Fact]
        public void FavouritesAreListedFirstInNaturalOrderAndFollowTheFlag()
        {
            // The names are seeded out of order. Natural order gives 3G1,5, 3G2,5, 3G10, while
            // plain ordinal order would put 3G10 before 3G2,5.
            var pfsp = NewCableType("PFSP", "PFSP 3G10", "PFSP 3G2,5", "PFSP 3G1,5");
            pfsp.Cables.First(c => c.ProductName == "PFSP 3G10").Favorite = FavoriteEnum.True1;
            Seed(pfsp);

            using (var ctx = Open())
            {
                // With Guid.Empty no type is chosen, so the favourites entry, which is first in
                // CableTypes, is current, and creating, editing and deleting are all off for it.
                var vm = new CablesViewModel(ctx, Guid.Empty);
                var favourites = vm.CableTypes.First();
                Assert.IsType<CablesViewModel.CableTypeFavoriteViewModel>(favourites);
                Assert.Same(favourites, vm.CurrentCableType);
                Assert.False(vm.CanCableNew);
                Assert.False(vm.CanCableTypeEdit);
                Assert.False(vm.CanCableTypeDelete);
                Assert.Equal(new[] { "PFSP 3G10" }, favourites.Cables.Select(c => c.ProductName));

                var type = vm.CableTypes[1];
                Assert.Equal(new[] { "PFSP 3G1,5", "PFSP 3G2,5", "PFSP 3G10" }, type.Cables.Select(c => c.ProductName));

                // Changing the Favorite flag updates the favourites entry at once, before any
                // Save: 3G1,5 joins it and 3G10 leaves.
                type.Cables[0].Favorite = true;
                type.Cables[2].Favorite = false;
                Assert.Equal(new[] { "PFSP 3G1,5" }, favourites.Cables.Select(c => c.ProductName));

                // a favourite deleted while the favourites are shown leaves its own type too
                type.Cables[1].Favorite = true;
                // After 3G2,5 is marked, the favourites hold 3G1,5 and 3G2,5 in natural order, so
                // index 1 is 3G2,5.
                vm.CurrentCableType = favourites;
                vm.CurrentCable = favourites.Cables[1];
                vm.CableDeleteCommand.Execute(null);
                Assert.Equal(new[] { "PFSP 3G1,5", "PFSP 3G10" }, type.Cables.Select(c => c.ProductName));
                Assert.Equal(new[] { "PFSP 3G1,5" }, favourites.Cables.Select(c => c.ProductName));
                vm.Save();
            }

            // Single proves that only one stored cable still carries True1: 3G10's cleared flag
            // was saved and 3G2,5 is gone.
            using (var ctx = Open())
                Assert.Equal("PFSP 3G1,5", ctx.Cables.Single(c => c.Favorite == FavoriteEnum.True1).ProductName);
        }

        [Fact]
        public void CableTypeIsDeletedOnlyWhenItHoldsNoCables()
        {
            var pfsp = NewCableType("PFSP", "PFSP 3G1,5");
            Seed(pfsp);

            using (var ctx = Open())
            {
                var vm = new CablesViewModel(ctx, pfsp.CableTypeGuid);
                // The command is run even though CanCableTypeDelete is false. The count of 2
                // (favourites plus PFSP) shows the command itself refuses while the type holds a
                // cable.
                Assert.False(vm.CanCableTypeDelete);
                vm.CableTypeDeleteCommand.Execute(null);
                Assert.Equal(2, vm.CableTypes.Count);

                // The type's only cable is current because the view model was opened on this type;
                // deleting it lets the type go, which leaves just the favourites entry and no
                // current type.
                vm.CableDeleteCommand.Execute(null);
                Assert.True(vm.CanCableTypeDelete);
                vm.CableTypeDeleteCommand.Execute(null);
                Assert.Single(vm.CableTypes);
                Assert.Null(vm.CurrentCableType);
            }

            // Again there is no Save, so the type deletion must be written by the command.
            using (var ctx = Open())
                Assert.Empty(ctx.CableTypes);
        }

        [Fact]
        public void CsvCarriesTheNorwegianHeadersBothWays()
        {
            // The separator comes from CurrentCulture's ListSeparator, so the culture is fixed to
            // nb-NO and restored in finally for the tests that run after this one.
            var old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
            var file = Path.Combine(Path.GetTempPath(), $"kabler_{Guid.NewGuid():N}.csv");
            try
            {
                var export = new CableImportViewModel();
                export.CsvRows.Add(new CableImportViewModel.CsvRow { ProductName = "PFSP 3G1,5", ElNo = "1000123", NsCode = "NS1" });
                export.CsvRows.Add(new CableImportViewModel.CsvRow { ProductName = "PN 5G16", ElNo = "", NsCode = "NS2" });
                export.Save(file);

                var sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                var lines = File.ReadAllLines(file);
                Assert.Equal(string.Join(sep, "Produktnavn", "ElNummer", "NS-Kode"), lines[0]);
                // The header plus one line per row gives 3 lines; the row with an empty ElNo still
                // writes a line.
                Assert.Equal(3, lines.Length);

                // The columns are rewritten in another order, so the import must map them by
                // header name: NS-Kode comes first in the file yet fills NsCode.
                File.WriteAllText(file, string.Join(sep, "NS-Kode", "Produktnavn", "ElNummer") + "\r\n" + string.Join(sep, "NS9", "PR 2x2x0,8", "1400") + "\r\n");
                var import = new CableImportViewModel(file);
                Assert.Equal(Path.GetFullPath(file), import.FileName);
                var row = Assert.Single(import.CsvRows);
                Assert.Equal(("PR 2x2x0,8", "1400", "NS9"), (row.ProductName, row.ElNo, row.NsCode));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
                File.Delete(file);
            }
        }
    }
}
