/*
 * Hosts the feature parameter dialog. It binds the given view model, and on OK validates every
 * field, keeping the window open while errors remain and otherwise closing with a true result.
 */
using System.Windows;

namespace BelleRio;

public partial class FeatureParamWindow : Window
{
    public FeatureParamWindow(FeatureParamViewModel featureParamViewModel)
    {
        InitializeComponent();
        this.DataContext = featureParamViewModel;
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not FeatureParamViewModel viewModel)
            return;
        
        viewModel.ValidateAllFields();
        if( viewModel.HasErrors )
            return;
        
        // Setting DialogResult requires the window to have been shown with ShowDialog.
        this.DialogResult = true;
        Close();
    }
}
