using System.Windows.Controls;

namespace BelleRio
{
	/// <summary>
	///     Interaction logic for CableTypeControl.xaml
	/// </summary>
	public partial class CableTypeControl : UserControl
	{
		/// <summary>
		/// Named XAML elements are null until InitializeComponent below runs.
		/// </summary>
		public CableTypeControl()
		{
			this.InitializeComponent();
		}
	}
}
