/*
 * Event data for a completed import, carrying the resulting PTNetwork and the path it came from.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    public class CIFImporterCompletedArgs : EventArgs
    {
        public PTNetwork PTNetwork { get; set; }
        public string Path { get; set; }

        public CIFImporterCompletedArgs(PTNetwork network, string path)
        {
            PTNetwork = network;
            Path = path;
        }
    }
}
