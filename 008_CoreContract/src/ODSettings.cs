/*
 * Serializable OD settings holding an area name and a required default grid spacing, which the
 * constructor sets to 500.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Core.Contract
{
    [Serializable]
    public class ODSettings : INotifyPropertyChanged
    {
        public ODSettings()
        {
            DefaultGridSpacing = 500;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string AreaName { get; set; }

        [Required]
        public int DefaultGridSpacing { get; set; }
    }
}
