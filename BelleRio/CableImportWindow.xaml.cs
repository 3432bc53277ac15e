/*
 * Dialog that shows a caller-supplied CableImportViewModel and, on OK, sets DialogResult to true
 * so ShowDialog returns true.
 */
using System.Windows;
namespace BelleRio
{
    public partial class CableImportWindow
    {
        public CableImportWindow(CableImportViewModel cableImportViewModel)
        {
            InitializeComponent();
            DataContext = cableImportViewModel;
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
