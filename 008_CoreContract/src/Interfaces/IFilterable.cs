/*
 * Contract for a map layer that can be split into sectors by filtering on a column. Its Create
 * methods build value, range, filter and script groups from a Column, a factor, an operator and
 * value, or a script.
 */
using Core.Common.Enumerations;
using Core.Contract.Sector;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Core.Contract.Interfaces
{
    public interface IFilterable : IMapVisual
    {
        FilterType FilterType { get; set; }

        ObservableCollection<Sector.Sector> Sectors { get; set; }

        bool HasSectors { get; }

        string TableName { get; }

        Column Column { get; set; }

        ValueFilter[] CreateValueGroups(Column column);

        RangeFilter[] CreateRangeGroups(Column column, int factor);

        List<FilterFilter> CreateFilterGroups(List<FilterFilter> filterList, Column column, string filterOperator, string value);

        List<ScriptFilter> CreateScriptGroups(List<ScriptFilter> scriptList, string script);
    }
}
