/*
 * Holds a BIM result list and a command that opens the BIM settings dialog modally, with a view
 * model built on the same context.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValvaVo;

namespace BelleRio;

public class BimResultsViewModel : ObservableValidator
{
    private readonly ModelContext _modelContext;
    public ObservableCollection<BimResultViewModel> BimResults { get; set; } = new();

    /// <summary>
    /// Sets neither the context nor the command, so OpenSettingsDialogCommand stays null.
    /// </summary>
    public BimResultsViewModel()
    {
    }

    public BimResultsViewModel(ModelContext modelContext)
    {
        _modelContext = modelContext;

        OpenSettingsDialogCommand = new RelayCommand(OpenSettingsDialog);
    }

    public ICommand OpenSettingsDialogCommand { get; }

    public void OpenSettingsDialog()
    {
        var vm = new BimViewModel(_modelContext);
        var view = new BimWindow() { DataContext = vm };
        view.ShowDialog();
    }
}
