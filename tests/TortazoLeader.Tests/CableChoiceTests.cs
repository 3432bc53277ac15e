/*
 * Checks that CablesViewModel, opened on a new SQLite catalogue with one cable type's GUID,
 * selects a cable of that type with its product name, NS code and El-number, and that it reports
 * errors once the current cable is set to null.
 */
using System;
using System.IO;
using BelleRio;
using ValvaVo;
using Xunit;

namespace TortazoLeader.Tests
{
    public class CableChoiceTests
    {
        private static CableType NewCableType(string name, params string[] products)
        {
            var cableType = new CableType { CableTypeGuid = Guid.NewGuid(), CableTypeName = name };
            foreach (var product in products)
                cableType.Cables.Add(new Cable { CableGuid = Guid.NewGuid(), ProductName = product, NsCode = "NS " + product, ElNo = "10" + product.Length });
            return cableType;
        }

        [Fact]
        public void StartedWithCableTypeGuid_ChoosesFirstCableOfThatType_AndOkIsRefusedWithoutCable()
        {
            // A new database file per run, so only the two cable types saved below exist.
            ModelContext.DatabasePath = Path.Combine(Path.GetTempPath(), $"TortazoLeader_{Guid.NewGuid():N}.sqlite");
            var pfsp = NewCableType("PFSP", "PFSP 3G10", "PFSP 3G2,5");
            using (var context = new ModelContext())
            {
                context.CableTypes.Add(NewCableType("EXQ", "EXQ 5G16"));
                context.CableTypes.Add(pfsp);
                context.SaveChanges();
            }

            // A second context reads the saved data back rather than reusing the objects tracked
            // by the first one.
            using (var context = new ModelContext())
            {
                var vm = new CablesViewModel(context, pfsp.CableTypeGuid);
                Assert.Equal("PFSP 3G2,5", vm.CurrentCable.ProductName);
                Assert.Equal("NS PFSP 3G2,5", vm.CurrentCable.NsCode);
                Assert.Equal("1010", vm.CurrentCable.ElNo);
                Assert.False(vm.HasAnyErrors());

                vm.CurrentCable = null;
                Assert.True(vm.HasAnyErrors());
            }
        }
    }
}
