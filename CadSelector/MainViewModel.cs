/*
 * Backs the main window. It loads the installed versions of each CAD family once at construction,
 * tracks which family and version the user picked, and exposes connect and cancel commands.
 * SelectedCad is an int cast to SelectedCadEnum, and IsValid is re-announced to bindings whenever
 * any of the four selections changes. Both commands shut the application down, except a connect
 * with an invalid selection, which only shows a message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace CadSelector
{
    public partial class MainViewModel: ObservableValidator
    {
       
        /// <summary>
        /// The three lookups run synchronously during construction; BricsCads is null when
        /// BricsCadAdapter finds no install key.
        /// </summary>
        public MainViewModel()
        {
            AutoCads = AutoCadAdapter.GetAutoCadVersions();
            AutoCadLts = AutoCadLtAdapter.GetAutoCadLtVersions();
            BricsCads = BricsCadAdapter.GetBricsCadVersions();

            ConnectTortazoToCadCommand = new RelayCommand(ConnectTortazoToCad);
            CancelCommand = new RelayCommand(Cancel);
        }

        public ObservableCollection<BricsCad> BricsCads { get; set;}
        public List<AutoCadLt> AutoCadLts { get; set; }
        public List<AutoCad> AutoCads { get; set; }        

        /// <summary>
        /// Only the chosen family's selection matters: it must be non-null and report Support true.
        /// A value of 0 maps to AutoCAD and 1 to AutoCadLt, and any other int, not only 2, falls to
        /// the BricsCad branch.
        /// </summary>
        public bool IsValid => (SelectedCadEnum)SelectedCad switch
        {
            SelectedCadEnum.AutoCAD => SelectedAutoCad is not null and { Support: true }, 
            SelectedCadEnum.AutoCadLt => SelectedAutoCadLt is not null and {Support: true}, 
            _ => SelectedBricsCad is not null and { Support: true }, 
        };


        /// <summary>
        /// The generated SelectedCad property also raises change notification for IsValid, as do
        /// the three version selections below.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsValid))]
        private int _selectedCad;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsValid))]
        private BricsCad _selectedBricsCad;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsValid))]
        private AutoCad _selectedAutoCad;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsValid))]
        private AutoCadLt _selectedAutoCadLt;

        public ICommand ConnectTortazoToCadCommand { get; }
        private void ConnectTortazoToCad()
        {
            if (!IsValid)
            { 
                MessageBox.Show("Please select a CAD version first!", "TORTAZO to Cad", MessageBoxButton.OK, MessageBoxImage.Information); 
                return;
            }

            switch ((SelectedCadEnum)SelectedCad)
            {
                case SelectedCadEnum.AutoCadLt:
                    if ( SelectedAutoCadLt is not null)
                    {
                        AutoCadLtAdapter.ConnectTortazoToAutoCad(SelectedAutoCadLt);
                    }
                    break;
                case SelectedCadEnum.BricsCad:
                    if ( SelectedBricsCad is not null)
                    {
                        BricsCadAdapter.ConnectTortazoToBricsCad(SelectedBricsCad);
                    }
                    break;
                case SelectedCadEnum.AutoCAD:
                    break;
            }
            // Runs for every valid selection once the chosen adapter call has returned.
            Application.Current.Shutdown();
        }

        public ICommand CancelCommand { get; }
        private void Cancel()
        {
            Application.Current.Shutdown(); 
        }

       /// <summary>
       /// Member order fixes the values 0, 1 and 2 that SelectedCad is cast to, so reordering
       /// changes which family a stored int selects.
       /// </summary>
       public enum SelectedCadEnum
        {
            AutoCAD,
            AutoCadLt,
            BricsCad,
        }
    }
}
