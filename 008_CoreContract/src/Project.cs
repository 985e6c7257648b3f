/*
 * Holds one map project's settings as observable properties: name, file path, sources, map and
 * speed units, creation time, country, projection and database version. Each setter returns early
 * when the value is unchanged, and otherwise stores it and raises a notification through the
 * ObservableObject base, so listeners hear only real changes. Project identity rests only on Guid.
 */
using System;
using Core.Common.Enumerations;
using PointMap.Wpf;
using ThinkGeo.Core;

namespace Core.Contract
{
   [Serializable]
   public class Project : ObservableObject, IEquatable<Project>
   {
      private SpeedUnit _speedUnit;
      private string _name;

      /// <summary>
      /// Sets the starting values of a new project. Guid, CreatedOn, Country, Projection and
      /// DatabaseVersion keep their defaults, so Guid stays Guid.Empty until a caller assigns one.
      /// </summary>
      public Project()
      {
         Name = "Project 1";
         Sources = new SourceCollection();
         MapUnit = GeographyUnit.Meter;
         SpeedUnit = SpeedUnit.KPH;
         FilePath = string.Empty;
         FileHasSameProjection = true;
      }

      private string _filePath;

      public string FilePath
      {
         get { return _filePath; }
         set
         {
            // Ordinal comparison is case-sensitive, so a change in letter case alone still counts
            // as a change and notifies.
            if (string.Equals(_filePath, value, StringComparison.Ordinal))
            {
               return;
            }
            _filePath = value;
            OnPropertyChanged(ProjectProperties.FilePath);
         }
      }

      public string Name
      {
         get { return _name; }
         set
         {
            if (string.Equals(_name, value, StringComparison.Ordinal)) return;
            _name = value;
            // Name alone notifies through both base helpers: once by its ProjectProperties key and
            // once by property expression.
            OnPropertyChanged(ProjectProperties.Name);
            RaisePropertyChanged<string>(() => Name);
         }
      }

      private SourceCollection _sources;

      public SourceCollection Sources
      {
         get { return _sources; }
         set
         {
            // With two arguments this resolves to the static object.Equals. SourceCollection does
            // not override Equals, so only assigning the very same instance is skipped.
            if (Equals(_sources, value)) return;
            _sources = value;
            OnPropertyChanged(ProjectProperties.Sources);
         }
      }

      private Guid _guid;

      public Guid Guid
      {
         get { return _guid; }
         set
         {
            if (_guid == value) return;
            _guid = value;
            OnPropertyChanged(ProjectProperties.Guid);
         }
      }

      private GeographyUnit _mapUnit;

      public GeographyUnit MapUnit
      {
         get { return _mapUnit; }
         set
         {
            if (_mapUnit == value) return;
            _mapUnit = value;
            OnPropertyChanged(ProjectProperties.MapUnit);
         }
      }

      public SpeedUnit SpeedUnit
      {
         get { return _speedUnit; }
         set
         {
            if (_speedUnit == value) return;
            _speedUnit = value;
            OnPropertyChanged(ProjectProperties.SpeedUnit);
         }
      }

      private DateTime _createdOn;

      public DateTime CreatedOn
      {
         get { return _createdOn; }
         set
         {
            // DateTime.Equals compares ticks only, so a value that differs just in Kind is treated
            // as unchanged and raises nothing.
            if (DateTime.Equals(_createdOn, value)) return;
            _createdOn = value;
            OnPropertyChanged(ProjectProperties.CreatedOn);
         }
      }

      private string _country;

      public string Country
      {
         get { return _country; }
         set
         {
            if (string.Equals(_country, value, StringComparison.Ordinal)) return;
            _country = value;
            OnPropertyChanged(ProjectProperties.Country);
         }
      }

      private int _projection;

      public int Projection
      {
         get { return _projection; }
         set
         {
            if (_projection == value) return;
            _projection = value;
            OnPropertyChanged(ProjectProperties.Projection);
         }
      }

      private bool _fileHasSameProjection;

      public bool FileHasSameProjection
      {
         get { return _fileHasSameProjection; }
         set
         {
            if (_fileHasSameProjection == value) return;
            _fileHasSameProjection = value;
            OnPropertyChanged(ProjectProperties.FileHasSameProjection);
         }
      }

      private string _databaseVersion;

      public string DatabaseVersion
      {
         get { return _databaseVersion; }
         set
         {
            if (string.Equals(_databaseVersion, value, StringComparison.Ordinal)) return;
            _databaseVersion = value;
            OnPropertyChanged(ProjectProperties.DatabaseVersion);
         }
      }

      /// <summary>
      /// Two projects are equal when their Guids match, whatever their other properties. Two
      /// projects that never had Guid set both hold Guid.Empty and compare equal. A null argument
      /// gives false.
      /// </summary>
      public bool Equals(Project other)
      {
         if (other == null) return false;

         return Guid == other.Guid;
      }
   }
}
