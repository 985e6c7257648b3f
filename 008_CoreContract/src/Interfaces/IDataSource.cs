/*
 * Combines IMapVisual, IProjectable, ILegend and IDisposable with an initialisation step and its
 * IsInitialized flag.
 */
using System;

namespace Core.Contract.Interfaces
{
    public interface IDataSource : IMapVisual, IProjectable, IDisposable, ILegend
    {
        void Initialise();

        void NotifyExtentChange();

        bool IsInitialized { get; set; }
    }
}
