/*
 * Holds the user's backup-or-restore choices as bindable state for a view. That state is a mode, a
 * target address, a project to restore, a projection number, two selection flags and a speed unit.
 * Each setter ignores a value equal to the current one, then stores it and reports the change
 * through the ObservableObject base, so bound controls refresh only on real changes. The
 * constructor fixes the starting mode and speed unit. Every other field starts at its type default
 * (null, zero or false) until a caller sets it.
 */
using System;
using Core.Common.Enumerations;
using PointMap.Wpf;


namespace Core.Contract.ImportingSources
{
    public class BackupRestoreModel : ObservableObject
    {
        private BackupRestoreModes _backupRestoreMode;
        private string _backupSavingAddress;
        private bool _backupVisible;
        private string _projectNameToRestore;
        private bool _restoreVisible;
        private Project _selectedProject;
        private int _projection;
        private bool _settingsSelected;
        private bool _projectionsSelected;
        private SpeedUnit _speedUnit;

        public BackupRestoreModel()
        {
            // These assignments go through the setters, so they notify like later changes. If a
            // value already equals the field's enum default, the early return skips the
            // notification.
            BackupRestoreMode = BackupRestoreModes.BackupOnly;
            SpeedUnit = SpeedUnit.KmPerHr;
        }

        public BackupRestoreModes BackupRestoreMode
        {
            get
            {
                return _backupRestoreMode;
            }
            set
            {
                // Assigning the current value is a no-op. A two-way binding that writes back an
                // unchanged value therefore starts no further round of notifications.
                if (_backupRestoreMode == value) return;
                _backupRestoreMode = value;
                // Reports by name and again through the base's expression overload. Every setter
                // here uses this pair except SpeedUnit.
                OnPropertyChanged(nameof(BackupRestoreMode));
                RaisePropertyChanged(() => BackupRestoreMode);
            }
        }

        public string BackupSavingAddress
        {
            get
            {
                return _backupSavingAddress;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so changing only the letter case counts as
                // a change. string.Equals treats two nulls as equal, so clearing an already null
                // address does nothing.
                if (string.Equals(_backupSavingAddress, value, StringComparison.Ordinal)) return;
                _backupSavingAddress = value;
                OnPropertyChanged(nameof(BackupSavingAddress));
                RaisePropertyChanged(() => BackupSavingAddress);
            }
        }



        public string ProjectNameToRestore
        {
            get
            {
                return _projectNameToRestore;
            }
            set
            {
                if (string.Equals(_projectNameToRestore, value, StringComparison.Ordinal)) return;
                _projectNameToRestore = value;
                OnPropertyChanged(nameof(ProjectNameToRestore));
                RaisePropertyChanged(() => ProjectNameToRestore);
            }
        }



        public Project SelectedProject
        {
            get
            {
                return _selectedProject;
            }
            set
            {
                // Static object.Equals returns true for two nulls and otherwise uses Project's own
                // Equals. A different instance that compares equal is not stored and raises
                // nothing.
                if (Equals(_selectedProject, value)) return;
                _selectedProject = value;
                OnPropertyChanged(nameof(SelectedProject));
                RaisePropertyChanged(() => SelectedProject);
            }
        }

        public int Projection
        {
            get
            {
                return _projection;
            }
            set
            {
                if (_projection == value) return;
                _projection = value;
                OnPropertyChanged(nameof(Projection));
                RaisePropertyChanged(() => Projection);
            }
        }

        public bool SettingsSelected
        {
            get
            {
                return _settingsSelected;
            }
            set
            {
                if (_settingsSelected == value) return;
                _settingsSelected = value;
                OnPropertyChanged(nameof(SettingsSelected));
                RaisePropertyChanged(() => SettingsSelected);
            }
        }
        public bool ProjectionsSelected
        {
            get
            {
                return _projectionsSelected;
            }
            set
            {
                if (_projectionsSelected == value) return;
                _projectionsSelected = value;
                OnPropertyChanged(nameof(ProjectionsSelected));
                RaisePropertyChanged(() => ProjectionsSelected);
            }
        }

        public SpeedUnit SpeedUnit
        {
            get
            {
                return _speedUnit;
            }
            set
            {
                if (_speedUnit == value) return;
                _speedUnit = value;
                // This setter reports only through the string-name overload, with no
                // OnPropertyChanged call. Unlike nameof, the literal does not follow a rename of
                // the property.
                RaisePropertyChanged("SpeedUnit");
            }
        }
    }
}
