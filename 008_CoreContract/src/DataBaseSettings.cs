/*
 * Keeps a database connection string and its user, password and data-source parts in step, for
 * binding, using one SqlConnectionStringBuilder. Setting ConnectionString parses it and refreshes
 * the three part fields. Setting any part writes it into the builder and regenerates the string
 * from it. Choosing a DataBaseType loads a named connection string from the application
 * configuration and passes it through ConnectionString. Each setter returns early on an unchanged
 * value, so notifications fire only on real changes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data.SqlClient;
using PointMap.Wpf;

namespace Core.Contract {
    [Serializable]
    public class DataBaseSettings : ObservableObject {
        /// <summary>
        /// Shared by all four string setters. Changing one part, such as Password, keeps the user
        /// and data source parsed earlier and rewrites only that keyword.
        /// </summary>
        readonly SqlConnectionStringBuilder _connectionStringBuilder;

        string _connectionString;
        DataBaseType _dataBaseType;
        string _instanceName;
        string _password;
        string _username;
        int _bulkCopyChunkSize;

        /// <summary>
        /// Returns the configured string for SQLExpress or LocalDB. It returns null when that named
        /// entry is absent from the configuration, and an empty string for any other type. The
        /// DataBaseType setter treats null and empty alike and keeps the current string.
        /// </summary>
        public static string GetConnectionString(DataBaseType dataBaseType) 
        {
            switch (dataBaseType) {
                case DataBaseType.SQLExpress:
                    return ConfigurationManager.ConnectionStrings["SpitContextSQLExpress"]?.ConnectionString;
                case DataBaseType.LocalDB:
                    return ConfigurationManager.ConnectionStrings["SpitContextLocalDB"]?.ConnectionString;
                default:
                    return string.Empty;
            }
        }

        public DataBaseSettings() {
            // The builder must exist before any string setter runs, since each one reads or writes
            // it.
            _connectionStringBuilder = new SqlConnectionStringBuilder();
            // 1000 is the lowest value the Range attribute allows. The setter itself stores any
            // int, so the range only matters to validators that read the attribute.
            BulkCopyChunkSize = 1000;
        }

        [Required]
        [Range(typeof(int), "1000", "100000")]
        public int BulkCopyChunkSize
        {
            get { return _bulkCopyChunkSize; }
            set {
                if (_bulkCopyChunkSize == value) {
                    return;
                }
                _bulkCopyChunkSize = value;
                OnPropertyChanged(nameof(BulkCopyChunkSize));
            }
        }

        /// <summary>
        /// Gets or sets the data base ConnectionString.
        /// </summary>
        /// <value>The connection string.</value>
        [Required]
        public string ConnectionString {
            get { return _connectionString; }
            set {
                if (string.Equals(_connectionString, value, StringComparison.Ordinal)) {
                    return;
                }
                _connectionString = value;
                OnPropertyChanged(nameof(ConnectionString));

                // Parsing runs after the new string is stored and announced. The part fields are
                // then copied from the builder directly rather than through their setters, which
                // would write back into the builder and rebuild the string.
                _connectionStringBuilder.ConnectionString = value;
                _username = _connectionStringBuilder.UserID;
                _password = _connectionStringBuilder.Password;
                _instanceName = _connectionStringBuilder.DataSource;

                // Raised by hand because the part fields were assigned directly, so their own
                // setters sent no notification.
                RaisePropertyChanged(() => Username);
                RaisePropertyChanged(() => Password);
                RaisePropertyChanged(() => InstanceName);
            }
        }

        /// <summary>
        /// Gets or sets the type of the data base.
        /// </summary>
        /// <value>The type of the data base.</value>
        [Required]
        public DataBaseType DataBaseType {
            get { return _dataBaseType; }
            set {
                if (_dataBaseType == value) {
                    return;
                }
                _dataBaseType = value;
                OnPropertyChanged(nameof(DataBaseType));

                // Going through the ConnectionString property rather than the field makes it
                // parse, so Username, Password and InstanceName follow the configured string.
                // Setting the type to its current value, including the enum's zero value on a new
                // instance, returns early and loads nothing.
                var connectionString = GetConnectionString(value);
                if (!string.IsNullOrEmpty(connectionString)) {
                    ConnectionString = connectionString;
                }
            }
        }

        /// <summary>
        /// Gets or sets DataSource.
        /// </summary>
        /// <value>The DataSource.</value>
        public string InstanceName {
            get { return _instanceName; }
            set {
                if (string.Equals(_instanceName, value, StringComparison.Ordinal)) {
                    return;
                }
                _instanceName = value;
                OnPropertyChanged(nameof(InstanceName));

                _connectionStringBuilder.DataSource = value;
                // The field is written instead of the property, so the ConnectionString setter
                // does not re-parse the builder's own output. Other keywords survive; for example,
                // a User ID parsed earlier stays in the regenerated string when only the data
                // source changes.
                _connectionString = _connectionStringBuilder.ConnectionString;
                RaisePropertyChanged(() => ConnectionString);
            }
        }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        /// <value>The Password.</value>
        public string Password {
            get { return _password; }
            set {
                if (string.Equals(_password, value, StringComparison.Ordinal)) {
                    return;
                }
                _password = value;
                OnPropertyChanged(nameof(Password));

                _connectionStringBuilder.Password = value;
                _connectionString = _connectionStringBuilder.ConnectionString;
                RaisePropertyChanged(() => ConnectionString);
            }
        }

        /// <summary>
        /// Gets or sets Username.
        /// </summary>
        /// <value>The Username.</value>
        public string Username {
            get { return _username; }
            set {
                if (string.Equals(_username, value, StringComparison.Ordinal)) {
                    return;
                }
                _username = value;
                OnPropertyChanged(nameof(Username));

                _connectionStringBuilder.UserID = value;
                // Same regeneration as for InstanceName and Password. All three part setters leave
                // the builder and _connectionString describing the same connection.
                _connectionString = _connectionStringBuilder.ConnectionString;
                RaisePropertyChanged(() => ConnectionString);
            }
        }

    }
}
