/*
 * Loads the string attribute type control's XAML layout; holds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using ValvaVo;

namespace BelleRio;

public partial class AttributeTypeStringControl : UserControl
{
    public AttributeTypeStringControl()
    {
        InitializeComponent();
    }
}
