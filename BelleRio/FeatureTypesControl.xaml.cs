/*
 * Code-behind that turns the feature-type list's button clicks and row double-clicks into calls on
 * the FeatureTypesViewModel found in DataContext. Each handler does nothing when DataContext is
 * not that view model. The handlers that open dialogs pass the control's hosting window as the
 * dialog owner.
 */
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for FeatureTypesControl.xaml
    /// </summary>
    public partial class FeatureTypesControl : UserControl
    {
        public FeatureTypesControl()
        {
            InitializeComponent();
        }

        private void ButtonEdit_Click(
            object sender,
            RoutedEventArgs e
        )
        {
            var viewModel = DataContext as FeatureTypesViewModel;
            if (viewModel == null) { return; }
            // GetWindow finds the window that contains this control, and that window becomes the
            // owner of the dialog that Edit opens.
            Window parent = Window.GetWindow(this);
            viewModel.Edit(parent);
        }

        private void ButtonAddParametric_Click(
            object sender,
            RoutedEventArgs e
        )
        {
            var viewModel = DataContext as FeatureTypesViewModel;
            if (viewModel == null) { return; }
            Window parent = Window.GetWindow(this);
            viewModel.AddFeatureTypeParametric(parent);
        }

        private void ButtonAddBlock_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as FeatureTypesViewModel;
            if (viewModel == null) { return; }
            Window parent = Window.GetWindow(this);
            viewModel.AddFeatureTypeBlock(parent);
        }

        private void ButtonDelete_Click(
            object sender,
            RoutedEventArgs e
        )
        {
            var viewModel = DataContext as FeatureTypesViewModel;
            if (viewModel == null) { return; }
            // No owner window is passed here because Delete opens no dialog.
            viewModel.Delete();
        }

        /// <summary>
        /// Double-clicking a row behaves exactly like the Edit button.
        /// </summary>
        private void GridFeatureTypes_MouseDoubleClick(
            object sender,
            MouseButtonEventArgs e
        )
        {
            var viewModel = DataContext as FeatureTypesViewModel;
            if (viewModel == null) { return; }
            Window parent = Window.GetWindow(this);
            viewModel.Edit(parent);
        }
    }
}
