using System.Windows.Controls;

namespace BelleRio
{
    /// <summary>
    /// Логика взаимодействия для FeatureBlockControl.xaml
    /// </summary>
    public partial class FeatureBlockControl : UserControl
    {
        public FeatureBlockControl()
        {
            // Builds the control from FeatureBlockControl.xaml. It has no logic of its own.
            InitializeComponent();
        }
    }
}
