/*
 * Installs a fallback for failed assembly loads that retries by simple name only, ignoring
 * version, culture and public key.
 */
using System;

namespace ValvaVo
{
    public class FunctionsAssemblyResolver
    {
        /// <summary>
        /// permet de résoudre les assemblies manquantes en les chargeant par leur nom simple
        /// </summary>
        public static void RedirectAssembly()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var assemblyName = new System.Reflection.AssemblyName(args.Name);
            System.Reflection.Assembly assembly = null;
            // Unhooks itself around the retry so a failed Load cannot re-enter this handler; it is
            // hooked again afterwards.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            // Any load error is swallowed and null is returned, which tells the runtime that the
            // name stays unresolved.
            try
            {
                assembly = System.Reflection.Assembly.Load(assemblyName.Name);
            }
            catch
            {
            }
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            return assembly;
        }

    }
}
