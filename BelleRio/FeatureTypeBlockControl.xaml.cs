/*
 * Code-behind that only loads the control's XAML layout; its host supplies the data through
 * DataContext.
 */
using ValvaVo;
using System.Windows;
using System.Windows.Controls;

namespace BelleRio
{
    /// <summary>
    /// Interaction logic for FeatureTypeBlockControl.xaml
    /// </summary>
    public partial class FeatureTypeBlockControl : UserControl
    {

        public FeatureTypeBlockControl()
        {
            InitializeComponent();
        }
    }
}
