/*
 * Wraps one CableType entity for the edit dialog. It copies the name and file name in, validates
 * Name as required with at most three characters, supplies a packaged default picture when no file
 * name is set, and writes both values back to the entity in Save.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using ValvaVo;

namespace BelleRio
{
    public class CableTypeViewModel : ObservableValidator
    {
        /// <summary>
        /// Entity this view model copies from and writes back to. It stays null with the
        /// parameterless constructor or a null argument.
        /// </summary>
        private readonly CableType _cableType;
        private string _name;

        public CableTypeViewModel()
        {
        }

        public CableTypeViewModel(CableType cableType)
        {
            // With a null entity every property keeps its default.
            if (cableType == null) return;
            
            _cableType = cableType;

            Name = _cableType.CableTypeName;
            Filename = _cableType.Filename;
            // CableImage is set only here, so a type that has a file name leaves it null.
            if (string.IsNullOrEmpty(Filename))
            {
                var image = new Image();
                image.Source = new BitmapImage(new Uri("pack://application:,,,/BelleRio;component/kabel.png", UriKind.Absolute));
                CableImage = image;
            }
        }

        public void Save()
        {
            _cableType.CableTypeName = Name;
            _cableType.Filename = Filename;
        }

        [Required]
        [StringLength(3)]
        public string Name { get => _name; set => SetProperty(ref _name, value, true); }

        public string? Filename { get; set; }

        public Image CableImage { get; set; }
    }
}
