/*
 * Dialog that hosts the block editor: it hands the view model to the inner control once loaded,
 * and on OK it saves and closes with a true DialogResult.
 */
using CommunityToolkit.Mvvm.Input;
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for FeatureTypeBlockWindow.xaml
    /// </summary>
    public partial class FeatureTypeBlockWindow : Window
    {
        private FeatureTypeBlockViewModel _vm;

        public FeatureTypeBlockWindow(FeatureTypeBlockViewModel vm)
        {
            _vm = vm;

            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _vm.Save();

            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Set on Loaded, after InitializeComponent has created the named control.
            ControlFeatureTypeBlock.DataContext = _vm;
        }
    }
}
