/*
 * Contract exposing cached default settings, saving them, and setting a database option from a
 * has-projects flag.
 */
namespace Core.Contract.Interfaces.Spitfire
{
    public interface ISettingHelper
    {
        DefaultSettings DefaultSettingsCache { get; }
        void Save(DefaultSettings settings);
        void SetDatabaseOption(bool hasProjects);
    }
}
