/*
 * Plain view model holding the product name and classification name of one result, both nullable.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class BimResultViewModel : ObservableValidator
    {
        public string? ProductName { get; set; }
        public string? ClassificationName { get; set; }
    }
    
}
