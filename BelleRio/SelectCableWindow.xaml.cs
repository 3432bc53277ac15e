/*
 * Shows a shared CablesViewModel for picking a cable; Select returns true from ShowDialog.
 */
using System.Windows;

namespace BelleRio
{
    public partial class SelectCableWindow
    {
        public SelectCableWindow(CablesViewModel dataContext)
        {
            InitializeComponent();
            DataContext = dataContext;
        }

        private void ButtonSelect_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult true tells the caller to take the view model's CurrentCable.
            DialogResult = true;
            Close();
        }
    }
}
