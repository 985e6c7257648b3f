/*
 * Holds the settings passed to the OS Highways readers; the link readers shown write their output
 * through ExportLink.
 */
using System;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public struct OSHighwayReaderSetting
    {
        public Action<string, long> Notifier { get; set; }
        public IExportLink ExportLink { get; set; }
        public string TempFolder { get; set; }
        public string RootAddress { get; set; }
    }
}
