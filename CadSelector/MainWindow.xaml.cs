/*
 * Sets up the main window, removes its minimize and maximize buttons once the native handle
 * exists, and binds a new MainViewModel.
 */
namespace CadSelector
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            
            SourceInitialized += (sender, e) => { this.HideMinimizeAndMaximizeButtons(); };

            DataContext = new MainViewModel();
        }
    }
}
