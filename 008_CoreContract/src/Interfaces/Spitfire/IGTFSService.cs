/*
 * Import takes args and an array of paths and returns a sequence of SpitfirePTNetwork, and Export
 * takes its own args. As an IDisposable, it should be disposed after use.
 */
using System;
using System.Collections.Generic;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IGTFSService : IDisposable
    {
        IEnumerable<SpitfirePTNetwork> Import(PTNetworkAddingArgs ptNetworkAddingArgs, string[] paths);

        void Export(GTFSExportArgs gtfsExportArgs);
    }
}
