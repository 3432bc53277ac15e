/*
 * Window for editing layers and blocks: OK saves the BimViewModel and closes, but stays open while
 * any validation error remains; any other data context just closes the window.
 */
using System.Windows;
using ValvaVo;

namespace BelleRio
{
    public partial class BimWindow
    {
        public BimWindow()
        {
            InitializeComponent();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is BimViewModel bimViewModel)
            {
                if (bimViewModel.HasAnyErrors())
                {
                    return;
                }
                bimViewModel.Save();
            }
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both editor controls get the window's single view model, so their edits land in the
            // same context.
            BimBlockControl.DataContext = DataContext;
            BimLayerControl.DataContext = DataContext;
        }
    }
}
