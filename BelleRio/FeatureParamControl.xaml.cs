/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace BelleRio
{
    public partial class FeatureParamControl : UserControl
    {
        public FeatureParamControl()
        {
            InitializeComponent();
        }
    }
}
