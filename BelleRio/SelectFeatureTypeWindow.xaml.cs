/*
 * Dialog for choosing a feature type. The view model becomes the DataContext when the window
 * loads. A row double-click or the Select button closes the dialog with a true result, but only
 * when a feature type is selected, and the caller then reads CurrentFeatureType from the view
 * model it passed in.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for SelectFeatureTypeWindow.xaml
    /// </summary>
    public partial class SelectFeatureTypeWindow : Window
    {
        private SelectFeatureTypesViewModel _vm;

        public SelectFeatureTypeWindow(
            SelectFeatureTypesViewModel vm
        )
        {
            _vm = vm;
            InitializeComponent();
        }

        private void FeatureTypes_MouseDoubleClick(
            object sender,
            MouseButtonEventArgs e
        )
        {
            // Without a selection the double-click is ignored and the dialog stays open.
            if (_vm.CurrentFeatureType == null) { return; }

            DialogResult = true;
            Close();
        }

        private void Window_Loaded(
            object sender,
            RoutedEventArgs e
        )
        {
            DataContext = _vm;
        }

        private void ButtonSelect_Click(
            object sender,
            RoutedEventArgs e
        )
        {
            if (_vm.CurrentFeatureType == null) { return; }

            DialogResult = true;
            Close();
        }
    }
}
