/*
 * Window that hosts the feature-type list. Its only code-behind action is to close when the Close
 * button is clicked.
 */
using System.Windows;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for FeatureTypesWindow.xaml
    /// </summary>
    public partial class FeatureTypesWindow : Window
    {
        public FeatureTypesWindow()
        {
            InitializeComponent();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
