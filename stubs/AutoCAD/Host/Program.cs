// Stands in for AutoCAD: loads the plug-in assemblies named on the command line (as NETLOAD does), opens an empty
// drawing and reads commands from standard input as AutoCAD's command line does; prompts take the next lines.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Hosting;

namespace AcadHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Bruk: mono AcadHost.exe <plug-in.dll> [...] < kommandoer.txt");
            }

            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var name = new AssemblyName(e.Name).Name;
                return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            };

            System.Windows.Forms.Application.EnableVisualStyles();
            CommandLine.RegisterDrawingCommands();
            CommandLine.RegisterFormCommands();
            CommandLine.RegisterModelCommands();
            foreach (var file in args)
            {
                var assembly = Assembly.LoadFrom(Path.GetFullPath(file));
                CommandLine.Load(assembly);
                Console.WriteLine("Lastet " + assembly.GetName().Name + ".");
            }

            CommandLine.NewDrawing();
            CommandLine.RunScript(ReadInput());
            CommandLine.Quit();
            Console.WriteLine();
            return 0;
        }

        private static System.Collections.Generic.IEnumerable<string> ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                yield return line;
            }
        }
    }
}
