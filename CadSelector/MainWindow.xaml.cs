namespace CadSelector
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            
            SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };

            DataContext = new MainViewModel();
        }
    }
}
