/*
 * Loads the control's XAML layout; it holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using ValvaVo;

namespace BelleRio;

public partial class AttributeTypeParametricControl : UserControl
{
    public AttributeTypeParametricControl()
    {
        InitializeComponent();
    }
}
