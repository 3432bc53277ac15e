/*
 * Installs an AppDomain AssemblyResolve handler that retries a failed load using only the
 * requested assembly's simple name, so version, culture and key are ignored.
 */
using System;
using System.Reflection;

namespace GarsaTix
{
	public class FunctionsAssemblyResolver
	{
		public static void RedirectAssembly()
		{
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{ 
			AssemblyName requestedAssembly = new AssemblyName(args.Name);
			Assembly resultAssembly = null;

			// Unhooked during the retry so a failure inside Assembly.Load cannot re-enter this
			// handler, and null is returned if it throws.
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			try
			{
				resultAssembly = Assembly.Load(requestedAssembly.Name);
			}
			catch (Exception)
			{
			}
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

			return resultAssembly;
		}
	}
}
