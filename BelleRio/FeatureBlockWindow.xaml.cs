/*
 * Dialog bound to a FeatureBlockViewModel that closes with a true result only after full
 * validation passes.
 */
using System.Windows;

namespace BelleRio
{
    public partial class FeatureBlockWindow : Window
    {
        public FeatureBlockWindow(FeatureBlockViewModel vm)
        {
            InitializeComponent();

            DataContext = vm;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as FeatureBlockViewModel;
            if (vm == null)
                return;

            // Forces validation of untouched required fields before OK can succeed.
            vm.ValidateAllFields();

            if (vm.HasErrors)
                return;

            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
