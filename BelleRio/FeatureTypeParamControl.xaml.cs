/*
 * Code-behind that forwards grid and button events to the FeatureTypeParamViewModel in
 * DataContext; each handler does nothing when DataContext holds another type.
 */
using ValvaVo;
using System.Windows;
using System.Windows.Controls;

namespace BelleRio
{
    public partial class FeatureTypeParamControl : UserControl
    {
        public FeatureTypeParamControl()
        {
            InitializeComponent();
        }

        private void GridPoints_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(this.DataContext is FeatureTypeParamViewModel vm)) return;

            // Cleared and refilled from the grid's full selection each time, so SelectedPoints
            // mirrors the grid; items that are not point rows are skipped.
            vm.SelectedPoints.Clear();

            foreach (var selectedItem in GridPoints.SelectedItems)
            {
                if (selectedItem is FeatureTypeParamViewModel.PointViewModel pointViewModel)
                {
                    vm.SelectedPoints.Add(pointViewModel);
                }
            }
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is FeatureTypeParamViewModel vm)) return;

            vm.Import();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is FeatureTypeParamViewModel vm)) return;

            vm.Export();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is FeatureTypeParamViewModel vm)) return;

            // The row acted on is the dependent grid's current item, not the sender; without a
            // current attribute row the click is ignored.
            if (!(GridDependent.CurrentItem is PointAttributeViewModel pointAttributeViewModel)) return;

            vm.CheckedPointAttribute(pointAttributeViewModel);
        }
    }
}
