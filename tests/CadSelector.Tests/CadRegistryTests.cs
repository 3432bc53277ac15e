/*
 * Tests the CAD selector's registry discovery and path editing against the real registry. The
 * constructor writes install keys under LocalMachine and profile keys under CurrentUser for two
 * AutoCAD releases, one AutoCAD LT and one BricsCAD, and Dispose deletes the same trees, so each
 * test starts from the same state. Every profile path list starts as OldPaths, so one helper,
 * AssertOnlyTortazo2027, can judge any list after connecting. The connect tests run each adapter's
 * get, remove, add and set sequence for support, tool palette and plot-style paths, then read the
 * registry again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace CadSelector.Tests
{
    public class CadRegistryTests : IDisposable
    {
        private const string Bundle = @"C:\Program Files\Autodesk\ApplicationPlugins\";
        private const string LtProfile = @"SOFTWARE\Autodesk\AutoCAD LT\R30\ACADLT-8102:409\Profiles\";
        private const string BricsProfile = @"SOFTWARE\Bricsys\Bricscad\V26x64\26.1_en_US\Profiles\";

        // user folder first, then an older TORTAZO, the current one and a folder of the user's own
        private static readonly string OldPaths =
            $@"C:\Users\u\Support;{Bundle}TORTAZO2025.bundle;{Bundle}TORTAZO2025.bundle\SYMBOLS;D:\Egne;{Bundle}TORTAZO2027.bundle\PLOT";

        public CadRegistryTests()
        {
            // Cleaning first removes keys left by a run that stopped before Dispose. Writing under
            // LocalMachine needs a process allowed to create keys there.
            Clean();
            // The 2025 install is reported as supported and the 2021 one is not; the two differ in
            // release, name, location and product id.
            Machine(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8101:409", ("ProductNameGlob", "AutoCAD 2025"), ("Release", "25.0.58.0"),
                ("Location", @"C:\Program Files\Autodesk\AutoCAD 2025"), ("ProductId", "ACAD-8101"));
            Machine(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-7101:409", ("ProductNameGlob", "AutoCAD 2021"), ("Release", "24.0.47.0"),
                ("Location", @"C:\Program Files\Autodesk\AutoCAD 2021"), ("ProductId", "ACAD-7101"));
            // The full AutoCAD profiles are created as empty keys, with no path values.
            User(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8101:409\Profiles\<<Unnamed Profile>>");
            User(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-7101:409\Profiles\<<Unnamed Profile>>");

            Machine(@"SOFTWARE\Autodesk\AutoCAD LT\R30\ACADLT-8102:409", ("ProductName", "AutoCAD LT 2025"), ("Release", "R30"),
                ("Location", @"C:\Program Files\Autodesk\AutoCAD LT 2025"), ("ProductId", "ACADLT-8102"));
            User(LtProfile + @"<<Unnamed Profile>>\General", ("Support", OldPaths), ("ToolPalettePath", OldPaths), ("PrinterStyleSheetDir", OldPaths));
            // A second LT profile gets only a Support list, and MainViewModel does not offer it.
            User(LtProfile + @"Egen profil\General", ("Support", OldPaths));

            // BricsCAD keeps its lists under Config with its own value names, SRCHPATH and
            // PlotStylePath, instead of Support and PrinterStyleSheetDir.
            Machine(@"SOFTWARE\Bricsys\Bricscad\V26x64\26.1_en_US", ("InstallDir", @"C:\Program Files\Bricsys\BricsCAD V26 en_US"));
            User(BricsProfile + @"Default\Config", ("SRCHPATH", OldPaths), ("ToolPalettePath", OldPaths), ("PlotStylePath", OldPaths));
        }

        public void Dispose() => Clean();

        [Fact]
        public void MainViewModel_ListsInstalledCadsAndTellsWhetherTortazoIsConnected()
        {
            var vm = new MainViewModel();

            var autoCad = vm.AutoCads.First(a => a.ProductName == "AutoCAD 2025");
            Assert.True(autoCad.Support);
            // The executable path is reported from the install, ending in acad.exe here and
            // acadlt.exe for LT.
            Assert.EndsWith("acad.exe", autoCad.AutoCadExe);
            Assert.False(vm.AutoCads.First(a => a.ProductName == "AutoCAD 2021").Support);

            // only the unnamed profile of AutoCAD LT is offered (Mono's registry gives key names in lower case)
            var lt = Assert.Single(vm.AutoCadLts.Select(a => a.Profile).Distinct());
            Assert.Equal("<<Unnamed Profile>>", lt, ignoreCase: true);
            var autoCadLt = vm.AutoCadLts[0];
            Assert.True(autoCadLt.Support);
            Assert.EndsWith("acadlt.exe", autoCadLt.AutoCadExe);

            var bricsCad = Assert.Single(vm.BricsCads);
            Assert.Equal("BricsCAD V26x64", bricsCad.ProductName, ignoreCase: true);
            Assert.Equal("Default", bricsCad.Profile, ignoreCase: true);
            Assert.True(bricsCad.Support);

            // the old paths hold a TORTAZO2027 folder after the first entry
            Assert.True(autoCadLt.ConnectedToTortazo);
            Assert.True(bricsCad.ConnectedToTortazo);
            // Overwriting Support with only a TORTAZO2025 folder makes IsConnectedToTortazo report
            // false, because it reads the registry again rather than the value cached in
            // autoCadLt.
            Registry.CurrentUser.OpenSubKey(LtProfile + @"<<Unnamed Profile>>\General", true).SetValue("Support", $@"C:\Users\u\Support;{Bundle}TORTAZO2025.bundle");
            Assert.False(AutoCadLtAdapter.IsConnectedToTortazo(autoCadLt));

            // the tab index chooses which list the OK button connects
            vm.SelectedAutoCadLt = autoCadLt;
            // The selection alone is not enough; it only counts once SelectedCad names the LT tab.
            Assert.False(vm.IsValid);
            vm.SelectedCad = (int)MainViewModel.SelectedCadEnum.AutoCadLt;
            Assert.True(vm.IsValid);
            vm.SelectedCad = (int)MainViewModel.SelectedCadEnum.BricsCad;
            Assert.False(vm.IsValid);
            // A separately built BricsCad with ProductId V25x64 is not accepted, while the listed
            // one is.
            vm.SelectedBricsCad = new BricsCad { ProductId = "V25x64" };
            Assert.False(vm.IsValid);
            vm.SelectedBricsCad = bricsCad;
            Assert.True(vm.IsValid);
        }

        [Fact]
        public void AutoCadLt_ConnectingKeepsOnlyTortazo2027Folders()
        {
            // Index 0 is the unnamed profile, the only LT profile offered.
            var lt = AutoCadLtAdapter.GetAutoCadLtVersions()[0];
            var tortazo = AutoCadLtAdapter.GetTortazoPath();

            var support = AutoCadLtAdapter.SupportSearchFilePath(lt);
            // The private helper edits the list in place; its result is never used, and the same
            // list is written back.
            RemoveTortazoPaths(typeof(AutoCadLtAdapter), support);
            support.Add(tortazo);
            AutoCadLtAdapter.SetSupportSearchFilePath(lt, support);

            var tools = AutoCadLtAdapter.GetToolPalettePaths(lt);
            AutoCadLtAdapter.RemoveTortazoToolPalettePath(tools);
            tools.Add(tortazo + @"\ToolPalette");
            AutoCadLtAdapter.SetToolPalettePath(lt, tools);

            var plot = AutoCadLtAdapter.GetPrinterStyleSheetDir(lt);
            AutoCadLtAdapter.RemovePrinterStyleSheetDir(plot);
            plot.Add(tortazo + @"\PLOT");
            AutoCadLtAdapter.SetPrinterStyleSheetDir(lt, plot);

            AssertOnlyTortazo2027(AutoCadLtAdapter.SupportSearchFilePath(lt));
            AssertOnlyTortazo2027(AutoCadLtAdapter.GetToolPalettePaths(lt));
            AssertOnlyTortazo2027(AutoCadLtAdapter.GetPrinterStyleSheetDir(lt));
            Assert.True(AutoCadLtAdapter.IsConnectedToTortazo(lt));
        }

        [Fact]
        public void BricsCad_ConnectingKeepsOnlyTortazo2027Folders()
        {
            var bricsCad = BricsCadAdapter.GetBricsCadVersions()[0];
            // The BricsCAD bundle path is built here from Bundle and the constant rather than
            // taken from the adapter.
            var tortazo = Bundle + LocationConstants.TORTAZO2027 + ".bundle";

            var support = BricsCadAdapter.SupportSearchFilePath(bricsCad);
            RemoveTortazoPaths(typeof(BricsCadAdapter), support);
            support.Add(tortazo);
            BricsCadAdapter.SetSupportSearchFilePath(bricsCad, support);

            var tools = BricsCadAdapter.GetToolPalettePaths(bricsCad);
            BricsCadAdapter.RemoveTortazoToolPalettePath(tools);
            tools.Add(tortazo + @"\ToolPalette");
            BricsCadAdapter.SetToolPalettePath(bricsCad, tools);

            var plot = BricsCadAdapter.GetPrinterStyleSheetDir(bricsCad);
            BricsCadAdapter.RemovePrinterStyleSheetDir(plot);
            plot.Add(tortazo + @"\PLOT");
            BricsCadAdapter.SetPrinterStyleSheetDir(bricsCad, plot);

            AssertOnlyTortazo2027(BricsCadAdapter.SupportSearchFilePath(bricsCad));
            AssertOnlyTortazo2027(BricsCadAdapter.GetToolPalettePaths(bricsCad));
            AssertOnlyTortazo2027(BricsCadAdapter.GetPrinterStyleSheetDir(bricsCad));
            Assert.True(BricsCadAdapter.IsConnectedToTortazo(bricsCad));
        }

        private static void AssertOnlyTortazo2027(List<string> paths)
        {
            // Connecting must keep the user's first entry and own folder, leave exactly one
            // TORTAZO2027 entry and drop every TORTAZO2025 one.
            Assert.Equal(@"C:\Users\u\Support", paths[0]);
            Assert.Contains(@"D:\Egne", paths);
            Assert.Single(paths, p => p.Contains("TORTAZO2027"));
            Assert.DoesNotContain(paths, p => p.Contains("TORTAZO2025"));
        }

        /// <summary>
        /// GetMethod looks up a static non-public method by name, and Invoke gets a null target
        /// because the method is static, with the list as its single argument.
        /// </summary>
        private static void RemoveTortazoPaths(Type adapter, List<string> paths) =>
            adapter.GetMethod("RemoveTortazoPaths", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { paths });

        private static void Machine(string key, params (string Name, string Value)[] values) => Write(Registry.LocalMachine, key, values);

        private static void User(string key, params (string Name, string Value)[] values) => Write(Registry.CurrentUser, key, values);

        /// <summary>
        /// CreateSubKey opens the key or creates it, including any missing parent keys; every value
        /// is written as a string, and the key is closed when the method ends.
        /// </summary>
        private static void Write(RegistryKey hive, string key, (string Name, string Value)[] values)
        {
            using var subKey = hive.CreateSubKey(key);
            foreach (var (name, value) in values) subKey.SetValue(name, value);
        }

        private static void Clean()
        {
            foreach (var hive in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                // The false argument makes a missing tree no error. The whole Autodesk and Bricsys
                // trees are removed in both hives, whatever they hold.
                hive.DeleteSubKeyTree(@"SOFTWARE\Autodesk", false);
                hive.DeleteSubKeyTree(@"SOFTWARE\Bricsys", false);
            }
        }
    }
}
