/*
 * Bootstraps the StructureMap container and resolves three services from its static ObjectFactory:
 * the settings helper, a background worker and an XML serializer. The worker is checked by waiting
 * for its completion callback, and the serializer by a save and load round trip through a
 * temporary file.
 */
using System.ComponentModel;
using System.IO;
using System.Threading;
using Core.Contract.Interfaces.Mvvm;
using Core.Contract.Interfaces.Spitfire;
using Core.Data;
using Core.Init;
using StructureMap;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Public, with a parameterless constructor and settable properties, so the XML serializer can
    /// write and read it.
    /// </summary>
    public class Bookmark
    {
        public string Name { get; set; }
        public int Zoom { get; set; }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so this test never overlaps others
    /// that change process-wide state.
    /// </summary>
    [Collection("Process-wide state")]
    public class ContainerTests
    {
        /// <summary>
        /// The settings themselves (DefaultSettings) hold a WPF Color, so they are only resolved
        /// here, not loaded.
        /// </summary>
        [Fact]
        public void BootstrapResolvesTheSettingsHelperAWorkerAndAnXmlSerializer()
        {
            StructureMapInit.BootstrapStructureMap();

            Assert.IsType<SettingHelper>(ObjectFactory.GetInstance<ISettingHelper>());

            var worker = ObjectFactory.GetInstance<IWorker>();
            var done = new ManualResetEventSlim();
            object result = null;
            worker.Run((s, e) => e.Result = 6 * 7, (s, e) => { result = e.Result; done.Set(); });
            Assert.True(done.Wait(10000));
            Assert.Equal(42, result);

            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var serializer = ObjectFactory.GetInstance<IXMLSerializerService<Bookmark>>();
                serializer.Save(new Bookmark { Name = "Leeds", Zoom = 12 }, file);
                var loaded = serializer.Load(file);
                Assert.Equal(("Leeds", 12), (loaded.Name, loaded.Zoom));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
