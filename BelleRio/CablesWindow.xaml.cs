/*
 * Hosts the cable editor and saves the CablesViewModel in its DataContext only when OK is pressed.
 */
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for CablesWindow.xaml
    /// </summary>
    public partial class CablesWindow
    {
        public CablesWindow()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Closing the window any other way skips Save, so changes not yet committed stay
            // pending in the context.
            if (DataContext is CablesViewModel cablesViewModel)
            {
                cablesViewModel.Save();
            }
            Close();
        }
    }
}
