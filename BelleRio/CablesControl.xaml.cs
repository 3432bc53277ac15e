/*
 * Code-behind for the cables control; it only loads its XAML-defined content.
 */
using System.Windows.Controls;
namespace BelleRio;

public partial class CablesControl
{
    public CablesControl()
    {
        InitializeComponent();
    }
}
