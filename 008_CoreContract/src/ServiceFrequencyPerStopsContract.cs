/*
 * Holds one service frequency row for binding: a code, route header id, number, operator id,
 * average and direction name. Each setter returns on an unchanged value, otherwise stores it and
 * calls OnPropertyChanged inherited from ObservableObject.
 */
using PointMap.Wpf;

namespace Core.Contract
{
    public class ServiceFrequencyPerStopsContract : ObservableObject
    {
        #region Properties

        public string Code
        {
            get { return _code; }
            set
            {
                // String == compares content ordinally, so equal text from a different string
                // instance raises nothing.
                if (_code == value) return;
                _code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        public int RouteHeaderId
        {
            get { return _routeHeaderId; }
            set
            {
                if (_routeHeaderId == value)
                    return;
                _routeHeaderId = value;
                OnPropertyChanged(nameof(RouteHeaderId));
            }
        }

        public string Number
        {
            get { return _number; }
            set
            {
                if (_number == value) return;
                _number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        public string OperatorId
        {
            get { return _operatorId; }
            set
            {
                if (_operatorId == value) return;
                _operatorId = value;
                OnPropertyChanged(nameof(OperatorId));
            }
        }

        public double Average
        {
            get { return _average; }
            set
            {
                // Plain == on a double: NaN never equals itself, so assigning NaN again still
                // raises a notification each time.
                if (_average == value)
                    return;
                _average = value;
                OnPropertyChanged(nameof(Average));
            }
        }

        public string DirectionName
        {
            get { return _directionName; }
            set
            {
                if (_directionName == value) return;
                _directionName = value;
                OnPropertyChanged(nameof(DirectionName));
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// No constructor sets these fields, so the strings start null and the numbers start at
        /// zero.
        /// </summary>
        private string _code;
        private int _routeHeaderId;
        private string _number;
        private string _operatorId;
        private double _average;
        private string _directionName;

        #endregion
    }
}
