using System.Windows;

namespace CadSelector;

public partial class App : Application
{
}
