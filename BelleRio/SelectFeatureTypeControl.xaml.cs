/*
 * User control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace BelleRio
{
    public partial class SelectFeatureTypeControl : UserControl
    {
        public SelectFeatureTypeControl()
        {
            InitializeComponent();
        }
    }
}
