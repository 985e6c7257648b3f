using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PointMap.Delegates;
using Privora.IO.Contract.GMLRoad;

namespace Privora.IO.Contract.ITN
{
    /// <summary>
    /// Base of the OS ITN GML readers: walks the matching files of a folder, unpacking .gz files
    /// into the temp folder, and lets the subclass read each one into RoadImportResult.
    /// </summary>
    public abstract class ITNReader<T> where T : Link
    {
        protected readonly ProgressNotifier Notifier;
        protected readonly string RootPath;
        protected readonly string TempFolder;
        protected readonly RoadImportResult<T> RoadImportResult = new RoadImportResult<T>();

        protected ITNReader(ProgressNotifier notifier, string path, string tempFolder)
        {
            Notifier = notifier;
            RootPath = path;
            TempFolder = tempFolder;
        }

        /// <summary>
        /// Progress climbs from baseProgress to baseProgress + slice as the files are read. A file
        /// that fails is recorded in the result's exceptions and the next one is read.
        /// </summary>
        public virtual RoadImportResult<T> Process(string searchPattern, int baseProgress, int slice)
        {
            var files = Directory.GetFiles(RootPath, searchPattern).OrderBy(f => f).ToList();

            for (var i = 0; i < files.Count; i++)
            {
                Notifier(new ProgressNotifierParams { PercentProgress = baseProgress + i * slice / files.Count });

                var filename = files[i];
                var gzUnzip = Path.GetExtension(filename).ToLower() == ".gz";
                if (gzUnzip)
                    filename = Path.Combine(TempFolder, Path.GetFileNameWithoutExtension(files[i]));

                try
                {
                    if (gzUnzip)
                        ITNHelper.GzUnzipper(files[i], filename);

                    ReadData(filename);
                }
                catch (Exception e)
                {
                    RoadImportResult.Exceptions.Add(new RoadImporterException(string.Empty, files[i], e.Message));
                }
                finally
                {
                    if (gzUnzip && File.Exists(filename))
                        File.Delete(filename);
                }
            }

            Notifier(new ProgressNotifierParams { PercentProgress = baseProgress + slice });
            return RoadImportResult;
        }

        protected abstract void ReadData(string filename);

        /// <summary>
        /// Reads an ITN directedNode: the href (without "#") gives the node id, orientation "-"
        /// marks the start node (A) and "+" the end node (B), and a missing gradeSeparation gives -1.
        /// </summary>
        protected DirectedNode ReadDirectedNode(IEnumerable<XAttribute> attributes)
        {
            var directedNode = new DirectedNode { GradeSeparation = -1 };

            foreach (var attribute in attributes)
            {
                switch (attribute.Name.LocalName)
                {
                    case "href":
                        directedNode.LinkId = attribute.Value.Replace("#", "");
                        break;
                    case "orientation":
                        directedNode.Orientation = attribute.Value.Trim() == "+" ? Orientation.B : Orientation.A;
                        break;
                    case "gradeSeparation":
                        int gradeSeparation;
                        if (int.TryParse(attribute.Value, out gradeSeparation))
                            directedNode.GradeSeparation = gradeSeparation;
                        break;
                }
            }

            return directedNode;
        }
    }
}
