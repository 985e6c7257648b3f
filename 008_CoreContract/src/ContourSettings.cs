/*
 * Holds two contour parameters, a signed grid size and an unsigned level, for serialization and
 * binding. Each setter returns early on an equal value, otherwise stores it and calls
 * RaisePropertyChanged with the property's name. The constructor assigns the defaults of level 6
 * and grid size 100 through these setters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Core.Common.Mvvm;

namespace Core.Contract
{
    /// <summary>
    ///     Contour Settings
    /// </summary>
    [Serializable]
    public class ContourSettings : DataErrorInfoBase
    {
        #region Privates

        private int _gridSize;
        private uint _level;

        #endregion

        #region Constructor

        public ContourSettings()
        {
            // The fields start at zero, so both defaults differ from them and each one raises a
            // change notification during construction.
            Level = 6;
            GridSize = 100;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Grid size of Contours.
        /// </summary>
        [Required]
        public int GridSize
        {
            get { return _gridSize; }
            set
            {
                if (_gridSize == value)
                    return;
                _gridSize = value;
                RaisePropertyChanged(nameof(GridSize));
            }
        }

        /// <summary>
        ///     Level of Contours.
        /// </summary>
        [Required]
        public uint Level
        {
            get { return _level; }
            set
            {
                if (_level == value)
                    return;
                _level = value;
                RaisePropertyChanged(nameof(Level));
            }
        }

        #endregion
    }
}
