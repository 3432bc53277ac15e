/*
 * Dialog for a parametric feature type. Its view model is bound to the editing control once the
 * window loads, and OK calls Save on it before closing with a true dialog result.
 */
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for FeatureTypeParamWindow.xaml
    /// </summary>
    public partial class FeatureTypeParamWindow : Window
    {
        private FeatureTypeParamViewModel _vm;
        
        public FeatureTypeParamWindow(FeatureTypeParamViewModel vm)
        {
            _vm = vm;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ControlFeatureTypeParam.DataContext = _vm;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _vm.Save();
            DialogResult = true;
            Close();
        }
    }
}
