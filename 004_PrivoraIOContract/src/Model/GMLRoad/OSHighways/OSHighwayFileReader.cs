/*
 * Reads highways GML files through a three-stage pipeline. The calling thread reads each file's
 * bytes, one background thread deserializes them into T with XmlSerializer, and another passes
 * each result to the subclass's PostProcessing. Two concurrent queues link the stages, and each
 * producer sleeps in 100 ms steps to keep the next queue short. Shutdown is chained: Process sets
 * _finish after the last file, the deserializer drains its queue and sets _finishDeserialize, the
 * post-processor drains its own, and Process then joins both threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Privora.IO.Contract.GMLRoad;
using Privora.IO.Contract.ITN;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    public abstract class OSHighwayFileReader<T> where T : class, new()
    {
        /// <summary>
        /// Receives entries from the reading loop, the deserializer thread and the post-processing
        /// thread; a failing file or batch is recorded here and the run goes on.
        /// </summary>
        public List<RoadImporterException> Exceptions = new List<RoadImporterException>();
        /// <summary>
        /// Ids already written during one Process run, shared across every feature collection of
        /// that run and cleared when post-processing finishes.
        /// </summary>
        public HashSet<string> LinkExported = new HashSet<string>();
        private readonly ConcurrentQueue<byte[]> _queueFile = new ConcurrentQueue<byte[]>();
        private readonly ConcurrentQueue<PostProcessingQueueItem<T>> _queuePostProcessing = new ConcurrentQueue<PostProcessingQueueItem<T>>();

        protected readonly OSHighwayReaderSetting Setting;

        private Thread _threadInitDeserialize;
        private Thread _threadInitPostProcessing;
        private bool _finish;
        private bool _finishDeserialize;

        protected OSHighwayFileReader(OSHighwayReaderSetting setting)
        {
            Setting = setting;
        }

        public void Process(string searchPattern)
        {
            // Both worker threads must exist before the loop: ReadData blocks while two files are
            // queued, so without a running deserializer it would wait forever, and the joins below
            // need the thread objects.
            InitDeserialize();
            InitPostProcessing();

            var rootDi = new DirectoryInfo(Setting.RootAddress);
            foreach (var file in rootDi.GetFiles(searchPattern).Where(f => 
                Path.GetExtension(f.FullName).ToLower() == ".gz" || Path.GetExtension(f.FullName).ToLower() == ".gml"))
            {
                try
                {
                    var filename = file.FullName;
                    var gzUnzip = Path.GetExtension(file.FullName).ToLower() == ".gz";
                    if (gzUnzip)
                    {
                        // A compressed file is unpacked into TempFolder under its name without the
                        // last extension plus ".GML", e.g. roads.gml.gz becomes roads.gml.GML. It
                        // is deleted once ReadData has taken its bytes into memory.
                        filename = Path.Combine(Setting.TempFolder, Path.GetFileNameWithoutExtension(file.FullName)) + ".GML";
                        ITNHelper.GzUnzipper(file.FullName, filename);
                    }

                    ReadData(filename);

                    if (gzUnzip)
                    {
                        File.Delete(filename);
                    }
                }
                catch (Exception e)
                {
                    Exceptions.Add(new RoadImporterException(string.Empty, file.Name, e.Message));
                    // On failure the file's size on disk goes to the notifier, so overall progress
                    // still advances for the skipped file.
                    Setting.Notifier(file.Name, file.Length);
                }
            }

            _finish = true;

            _threadInitDeserialize.Join();
            _threadInitPostProcessing.Join();
        }

        //Override for other file formats
        protected virtual void ReadData(string filename)
        {
            // Back-pressure: waits until at most one file's bytes are queued, so this queue never
            // holds more than two whole files.
            while (_queueFile.Count > 1)
            {
                Thread.Sleep(100);
            }

            var data = File.ReadAllBytes(filename);
            _queueFile.Enqueue(data);

            // Progress is reported as a third of the byte length at each of the three stages, so
            // one file adds up to about its full length; a 9,000-byte file reports 3,000 here,
            // after deserializing and after post-processing.
            Setting.Notifier($"Reading {filename}", data.Length / 3L);
        }

        public abstract void PostProcessing(T featureCollection);

        public void InitDeserialize()
        {
            _threadInitDeserialize = new Thread(() =>
            {
                while (!_finish || _queueFile.Count > 0)
                {
                    // Also holds off while more than one deserialized collection awaits
                    // post-processing, which bounds the memory held between the two threads.
                    if (_queueFile.Count == 0 || _queuePostProcessing.Count > 1)
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        byte[] content;
                        _queueFile.TryDequeue(out content);

                        // A collection that fails to deserialize comes back as a new empty T and
                        // is still passed on to post-processing.
                        var featureCollection = ReadFeatureCollection(content, string.Empty);

                        _queuePostProcessing.Enqueue(new PostProcessingQueueItem<T>
                        {
                            FeatureCollection = featureCollection,
                            TotalByteLength = content.Length
                        });

                        Setting.Notifier("Deserializing", content.Length / 3L);
                    }
                }

                _finishDeserialize = true;
            })
            { IsBackground = true };

            _threadInitDeserialize.Start();
        }

        private void InitPostProcessing()
        {
            _threadInitPostProcessing = new Thread(() =>
            {
                while (!_finishDeserialize || _queuePostProcessing.Count > 0)
                {
                    if(_queuePostProcessing.Count == 0)
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        PostProcessingQueueItem<T> item;
                        _queuePostProcessing.TryDequeue(out item);

                        try
                        {
                            PostProcessing(item.FeatureCollection);
                        }
                        catch (Exception e)
                        {
                            // An exception from the subclass's PostProcessing drops only that
                            // collection; its progress is still reported below.
                            Exceptions.Add(new RoadImporterException("Post processing failure", string.Empty, e.Message));
                        }

                        Setting.Notifier("Post Processing", item.TotalByteLength / 3L);
                    }
                }
                LinkExported.Clear();
            })
            { IsBackground = true };

            _threadInitPostProcessing.Start();
        }

        private T ReadFeatureCollection(byte[] bytes, string filename)
        {
            var featureCollection = new T();

            var settings = new XmlReaderSettings()
            {
                CheckCharacters = false,
                IgnoreComments = true
            };

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

            using (var stream = new MemoryStream(bytes))
            {
                stream.Position = 0;

                using (var reader = XmlReader.Create(stream, settings))
                {
                    try
                    {
                        featureCollection = (T)serializer.Deserialize(reader);
                    }
                    catch (Exception e)
                    {
                        // Records the outer exception and then each inner one in turn, because
                        // XmlSerializer wraps the underlying parse error; the file name is
                        // whatever the caller passed, which here is always empty.
                        Exceptions.Add(new RoadImporterException("Deserialize failure", filename, e.Message));
                        while (e.InnerException != null)
                        {
                            e = e.InnerException;
                            Exceptions.Add(new RoadImporterException("Deserialize failure", filename, e.Message));
                        }
                    }
                }
            }

            return featureCollection;
        }
    }
}
