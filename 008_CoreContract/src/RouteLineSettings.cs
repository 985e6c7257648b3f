/*
 * Holds route line settings: a connection distance defaulting to 100 and a line color. Each setter
 * returns on an unchanged value, otherwise stores it and calls RaisePropertyChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using Core.Common.Mvvm;
using DataAnnotationsExtensions;

namespace Core.Contract
{
    /// <summary>
    ///     Define Roadline setting.
    /// </summary>
    [Serializable]
    public class RouteLineSettings : DataErrorInfoBase
    {
        #region Privates

        // Distance that routeline will connect.
        private uint _connectionDistance;
        private Color _routeLineColor;

        #endregion

        #region Constructor

        public RouteLineSettings()
        {
            ConnectionDistance = 100;
            // FromRgb sets alpha to 255, so the default color is fully opaque.
            RouteLineColor = Color.FromRgb(3, 169, 244);
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Distance that routeline will connect.
        /// </summary>
        [Required]
        [Min(1, ErrorMessage = "Must be greater than 0.")]
        [Max(10000, ErrorMessage = "Must be lower than 10,000.")]
        public uint ConnectionDistance
        {
            get { return _connectionDistance; }
            set
            {
                // The Min and Max attributes allow 1 to 10000, but this setter does not enforce
                // them. A value such as 0 or 20000 is stored and notified like any other.
                if (_connectionDistance == value)
                    return;
                _connectionDistance = value;
                RaisePropertyChanged(nameof(ConnectionDistance));
            }
        }

        /// <summary>
        ///     Line Color of Roadline.
        /// </summary>
        [Required]
        public Color RouteLineColor
        {
            get { return _routeLineColor; }
            set
            {
                // Color is a value type compared by its channel values, so assigning an equal
                // color built separately raises nothing.
                if (Equals(_routeLineColor, value))
                    return;
                _routeLineColor = value;
                RaisePropertyChanged(nameof(RouteLineColor));
            }
        }

        #endregion
    }
}
