/*
 * Hosts a cable editor: once the native handle exists, the window hides its minimize and maximize
 * buttons, loads cable types and cables into one Entity Framework context, and binds a view model.
 * The close button saves, writes the current cable's fields to the registry, then closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarsaTix;
using ValvaVo;
using System.Data.Entity;
using BelleRio;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Microsoft.Win32;

namespace TortazoLeader
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		ModelContext _context;
		public MainWindow()
		{
			InitializeComponent();
		}


		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
			// Without a CablesViewModel, or while it reports errors, the button does nothing and
			// the window stays open.
			CablesViewModel vm = this.DataContext as CablesViewModel;
			if (vm != null)
			{
				if (vm.HasAnyErrors())
					return;
			}
			else
			{
				return;
			}
			vm.Save();
			_context.SaveChanges();
			RegistryKey currentUserX32 =
			RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);

			RegistryKey key = currentUserX32.OpenSubKey(@"Software\TALVONIX\TORTAZO2027", true);
			if (key == null)
			{
				currentUserX32.CreateSubKey(@"Software\TALVONIX\TORTAZO2027");
				key = currentUserX32.OpenSubKey(@"Software\TALVONIX\TORTAZO2027", true);
				// If the subkey still cannot be opened, nothing is written and the window stays
				// open, though the data is already saved.
				if (key == null)
				{
					return;
				}
			}
			key.SetValue("TORTAZO_L_PRODUCTNAME", vm.CurrentCable.ProductName);
			key.SetValue("TORTAZO_L_NS_CODE", vm.CurrentCable.NsCode ?? string.Empty);
			key.SetValue("TORTAZO_L_EL_NO", vm.CurrentCable.ElNo ?? string.Empty);
			this.Close();
		}

		/// <summary>
		/// The window handle that HideMinimizeAndMaximizeButtons needs exists only from
		/// SourceInitialized onward.
		/// </summary>
		private void Window_SourceInitialized(object sender, EventArgs e)
		{
			GarsaTix.FunctionsAssemblyResolver.RedirectAssembly();
			this.HideMinimizeAndMaximizeButtons();
			_context = new ModelContext();
			_context.CableTypes.Load();
			_context.Cables.Load();
			Guid cableTypeGuid = Guid.Empty;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			if(commandLineArgs.Length > 1)
			{
				// A missing or unparseable argument leaves Guid.Empty, which is passed to the view
				// model unchanged.
				Guid.TryParse(commandLineArgs[1], out cableTypeGuid);
			}
			CablesViewModel viewModel = new CablesViewModel(_context, cableTypeGuid);
			this.DataContext = viewModel;
		}
	}

	static class WindowExtensions
	{
		// from winuser.h
		private const int GWL_STYLE = -16,
		  WS_MAXIMIZEBOX = 0x10000, WS_MINIMIZEBOX = 0x20000;

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

		internal static void HideMinimizeAndMaximizeButtons(this Window window)
		{
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			var currentStyle = GetWindowLong(hwnd, GWL_STYLE);

			// Only the two button bits are cleared and all other style bits are kept, so a style
			// holding 0x30000 loses both.
			SetWindowLong(hwnd, GWL_STYLE, (currentStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
		}
	}
}
