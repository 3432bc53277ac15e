/*
 * When an assembly fails to resolve, loads it again by simple name alone, ignoring the requested
 * version, culture and key.
 */
using System;
using System.Reflection;

namespace GarsaTix;
public class FunctionsAssemblyResolver
{
    public static void RedirectAssembly()
    {
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
    }

    private static Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args)
    {
        var name = new AssemblyName(args.Name);

        Assembly assembly = null;
        // The handler is unhooked during the attempt so that a failing Load cannot re-enter it. A
        // null result leaves the failure to the runtime.
        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;

        try
        {
            assembly = Assembly.Load(name.Name);
        }
        catch (System.Exception)
        {
        }
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        return assembly;
    }
}
