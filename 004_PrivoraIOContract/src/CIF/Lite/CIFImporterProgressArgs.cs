/*
 * Event data for import progress, carrying only the path currently being handled.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    public class CIFImporterProgressArgs : EventArgs
    {
        public string Path { get; set; }

        public CIFImporterProgressArgs(string path)
        {
            Path = path;
        }
    }
}
