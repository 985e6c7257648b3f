/*
 * Bindable record of a service's descriptive fields: head sign, vehicle name and number, route,
 * directions, description, vehicle type, wheelchair flag, plus facility and equipment ids and two
 * timestamps. Each setter returns early on an equal value, and otherwise stores it and raises a
 * notification through the base class's OnPropertyChanged with a PropName key. The constructor
 * stamps both dates with the current local time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using DataAnnotationsExtensions;
using GalaSoft.MvvmLight.CommandWpf;
using PointMap.Helpers;

namespace Core.Contract.Spitfire
{
    public class ServiceContract : ServiceBaseContract
    {
        private string _headSign;
        private DateTime _importedDate;
        private DateTime _lastUpdatedDate;
        private string _nameOnVehicle;
        private string _numberOnVehicle;
        private string _route;
        private string _directions;
        private int _serviceAssistanceServiceId;
        private int _serviceServiceFacilitySetId;
        private string _description;
        private string _vehicleTypeCode;
        private string _wheelchairAccessible;
        private int _accessVehicleEquipmentId;
        private int _vehiclePassengerInfoEquipmentId;
        private int _wheelchairVehicleEquipmentId;

        /// <summary>
        /// Both dates are set through their properties, so notifications fire during construction.
        /// DateTime.Now is read twice, so the two values can differ slightly.
        /// </summary>
        public ServiceContract()
        {
            ImportedDate = DateTime.Now;
            LastUpdatedDate = DateTime.Now;
        }

        public string HeadSign
        {
            get { return _headSign; }
            set
            {
                // Ordinal, case-sensitive check: "A1" to "a1" counts as a change, and two nulls
                // count as equal.
                if (string.Equals(_headSign, value, StringComparison.Ordinal))
                    return;
                // Store and notify share one line; the notification follows the assignment, so
                // listeners read the new value.
                _headSign = value; OnPropertyChanged(PropName.HeadSign);
            }
        }

        public DateTime ImportedDate
        {
            get { return _importedDate; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so a UTC and a local value
                // with the same ticks are equal and raise nothing.
                if (DateTime.Equals(_importedDate, value)) return;
                _importedDate = value;
                OnPropertyChanged(PropName.ImportedDate);
            }
        }

        public DateTime LastUpdatedDate
        {
            get { return _lastUpdatedDate; }
            set
            {
                if (DateTime.Equals(_lastUpdatedDate, value)) return;
                _lastUpdatedDate = value;
                OnPropertyChanged(PropName.LastUpdatedDate);
            }
        }

        public string NameOnVehicle
        {
            get { return _nameOnVehicle; }
            set
            {
                if (string.Equals(_nameOnVehicle, value, StringComparison.Ordinal)) return;
                _nameOnVehicle = value;
                OnPropertyChanged(PropName.NameOnVehicle);
            }
        }

        public string NumberOnVehicle
        {
            get { return _numberOnVehicle; }
            set
            {
                if (string.Equals(_numberOnVehicle, value, StringComparison.Ordinal)) return;
                _numberOnVehicle = value;
                OnPropertyChanged(PropName.NumberOnVehicle);
            }
        }

        public string Route
        {
            get { return _route; }
            set
            {
                if (string.Equals(_route, value, StringComparison.Ordinal)) return;
                _route = value;
                OnPropertyChanged(PropName.Route);
            }
        }

        public string Directions
        {
            get { return _directions; }
            set
            {
                if (string.Equals(_directions, value, StringComparison.Ordinal)) return;
                _directions = value;
                OnPropertyChanged(PropName.Directions);
            }
        }

        /// <summary>
        /// Ids are plain ints compared by value; zero, the default, is stored like any other value.
        /// </summary>
        public int ServiceAssistanceServiceId
        {
            get { return _serviceAssistanceServiceId; }
            set
            {
                if (_serviceAssistanceServiceId == value) return;
                _serviceAssistanceServiceId = value;
                OnPropertyChanged(PropName.ServiceAssistanceServiceId);
            }
        }

        public int ServiceServiceFacilitySetId
        {
            get { return _serviceServiceFacilitySetId; }
            set
            {
                if (_serviceServiceFacilitySetId == value) return;
                _serviceServiceFacilitySetId = value;
                OnPropertyChanged(PropName.ServiceServiceFacilitySetId);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
                OnPropertyChanged(PropName.Description);
            }
        }

        /// <summary>
        /// Compared ordinally, so codes that differ only in case count as different.
        /// </summary>
        public string VehicleTypeCode
        {
            get { return _vehicleTypeCode; }
            set
            {
                if (string.Equals(_vehicleTypeCode, value, StringComparison.Ordinal)) return;
                _vehicleTypeCode = value;
                OnPropertyChanged(PropName.VehicleTypeCode);
            }
        }

        /// <summary>
        /// Stored as text rather than a bool, so "Yes" and "yes" count as different values and each
        /// change notifies.
        /// </summary>
        public string WheelchairAccessible
        {
            get { return _wheelchairAccessible; }
            set
            {
                if (string.Equals(_wheelchairAccessible, value, StringComparison.Ordinal)) return;
                _wheelchairAccessible = value;
                OnPropertyChanged(PropName.WheelchairAccessible);
            }
        }

        /// <summary>
        /// The three equipment ids follow the same rule: equal values are ignored, and any other
        /// value is stored and notified under its own PropName key.
        /// </summary>
        public int AccessVehicleEquipmentId
        {
            get { return _accessVehicleEquipmentId; }
            set
            {
                if (_accessVehicleEquipmentId == value) return;
                _accessVehicleEquipmentId = value;
                OnPropertyChanged(PropName.AccessVehicleEquipmentId);
            }
        }

        public int VehiclePassengerInfoEquipmentId
        {
            get { return _vehiclePassengerInfoEquipmentId; }
            set
            {
                if (_vehiclePassengerInfoEquipmentId == value) return;
                _vehiclePassengerInfoEquipmentId = value;
                OnPropertyChanged(PropName.VehiclePassengerInfoEquipmentId);
            }
        }

        public int WheelchairVehicleEquipmentId
        {
            get { return _wheelchairVehicleEquipmentId; }
            set
            {
                if (_wheelchairVehicleEquipmentId == value) return;
                _wheelchairVehicleEquipmentId = value;
                OnPropertyChanged(PropName.WheelchairVehicleEquipmentId);
            }
        }

    }
}
