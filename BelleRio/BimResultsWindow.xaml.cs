/*
 * Result window that closes on OK and, once loaded, hands its own data context down to the
 * embedded results control.
 */
using System.Windows;
namespace BelleRio
{
    public partial class BimResultsWindow
    {
        public BimResultsWindow()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BimResultsControl.DataContext = DataContext;
        }
    }
}
