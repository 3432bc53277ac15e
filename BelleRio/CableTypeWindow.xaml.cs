/*
 * Modal editor for one cable type that binds to the view model it is given and reports acceptance
 * through DialogResult.
 */
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for CableTypeWindow.xaml
    /// </summary>
    public partial class CableTypeWindow
    {
        private readonly CableTypeViewModel _cableTypeViewModel;

        public CableTypeWindow(CableTypeViewModel cableTypeViewModel)
        {
            InitializeComponent();
            // The view model is held until Loaded assigns it as DataContext.
            _cableTypeViewModel = cableTypeViewModel;
            
        }
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Callers compare ShowDialog with true before saving, so only this button leads to the
            // edit being kept.
            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = _cableTypeViewModel;
        }
    }
}
