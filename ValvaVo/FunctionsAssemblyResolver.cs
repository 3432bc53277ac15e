using System;
using System.Linq;

namespace ValvaVo
{
    public class FunctionsAssemblyResolver
    {
        /// <summary>
        /// permet de résoudre les assemblies manquantes en les chargeant par leur nom simple
        /// </summary>
        public static void RedirectAssembly()
        {
            var autocadAssemblies = AppDomain.CurrentDomain.GetAssemblies().OrderByDescending(a => a.FullName).Select(a => a.FullName).ToList();

            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var assemblyName = new System.Reflection.AssemblyName(args.Name);
            System.Reflection.Assembly res = null;
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            try
            {
                res = System.Reflection.Assembly.Load(assemblyName.Name);
            }
            catch
            {
            }
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            return res;
        }

    }
}
