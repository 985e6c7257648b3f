/*
 * Sets up StructureMap's global ObjectFactory container once at startup. Assembly scanning
 * supplies convention-based mappings, explicit registrations cover the rest, and private extension
 * helpers add HttpClient and license registrations. The whole configuration is then checked before
 * the container is used.
 */
using System.Linq.Expressions;
using System.Net.Http;

using Core.Contract.Interfaces.Spitfire;
using Core.Service.LicenseCenter;
using Core.Service.Mvvm;
using Core.Service.Spitfire;
using Core.Service.SqlServer;
using Core.Data;

using Privora.IO.Core.Helper.TXC;
using Privora.IO.Contract.Model.TXC.Interfaces;

using Core.Contract.LicenseCenter;
using Core.Contract.Interfaces.Mvvm;

using StructureMap;



namespace Core.Init
{
    /// <summary>
    /// Defines the <see cref="StructureMapInit" />
    /// </summary>
    public static class StructureMapInit
    {
        /// <summary>
        /// The BootstrapStructureMap
        /// </summary>
        public static void BootstrapStructureMap()
        {
            ObjectFactory.Initialize(x =>
            {
                x.Scan(scanner =>
                     {
                         // Besides the four named assemblies, types in whichever assembly calls
                         // this method are also scanned.
                         scanner.TheCallingAssembly();

                         scanner.Assembly("Core");
                         scanner.Assembly("Core.Service");
                         scanner.Assembly("Core.Contract");
                         scanner.Assembly("Core.Data");

                         // Default conventions map an interface IFoo to a concrete Foo in the
                         // scanned assemblies. The explicit lines below cover pairs this rule
                         // cannot match, such as IProjectCopyService to ProjectService.
                         scanner.WithDefaultConventions();
                     });

                // Open generic registration, so any closed IViewReaderService<T> resolves to
                // ViewReaderService<T> with the same T.
                x.For(typeof(IViewReaderService<>)).Use(typeof(ViewReaderService<>));

                x.For<IOriginHeaderService>().Use<OriginHeaderService>();
                x.For<IProjectCopyService>().Use<ProjectService>();

                x.For<IWorker>().Use<AsyncWorker>();
                x.For<IPTNetworkAccessionImporterService>().Use<PTNetworkImporterService>();
                x.For<IOriginAccessionImporterService>().Use<OriginImporterService>();
                x.For<IDestinationAccessionImporterService>().Use<DestinationImporterService>();
                x.For<ISqlServerBackupRestore>().Use<SqlServerBackupRestore>();
                x.For<ISettingHelper>().Use<SettingHelper>();
                x.For(typeof(IXMLSerializerService<>)).Use(typeof(XMLSerializerService<>));

                x.For<ITxcMetaDataReader>().Use<TxcMetaDataReader>();
                x.For<ITxcReferencesChecker>().Use<TxcReferencesChecker>();

                // These helpers run inside the same Initialize lambda, so their registrations join
                // this configuration.
                x.SetupHttpClient();
                x.InitializeLicenseManager();
                x.InitializeTraccLicenseService();
            });

            // Building every registration here makes an unresolvable mapping throw at startup
            // rather than at first use.
            ObjectFactory.AssertConfigurationIsValid();
        }



        /// <summary>
        /// The SetupHttpClient
        /// </summary>
        /// <param name="initializationExpression">The initializationExpression<see cref="IInitializationExpression"/></param>
        private static void SetupHttpClient(this IInitializationExpression initializationExpression)
        {
            initializationExpression
                .For<HttpClient>()
                .Use<HttpClient>();

            // Makes StructureMap build HttpClient with its parameterless constructor instead of
            // the greediest one.
            initializationExpression
                .SelectConstructor(() => new HttpClient());
        }

        /// <summary>
        /// The InitializeLicenseManager
        /// </summary>
        /// <param name="initializationExpression">The initializationExpression<see cref="IInitializationExpression"/></param>
        private static void InitializeLicenseManager(this IInitializationExpression initializationExpression)
        {
            initializationExpression
                .For<LicenseManager>()
                .Singleton();

            // The instance is fetched from ObjectFactory when this line runs, not when
            // ILicenseManager is requested. That one object is then returned for every
            // ILicenseManager request.
            initializationExpression
                .For<ILicenseManager>()
                .Use(ObjectFactory.GetInstance<LicenseManager>());
        }

        /// <summary>
        /// The InitializeTraccLicenseService
        /// </summary>
        /// <param name="initializationExpression">The initializationExpression<see cref="IInitializationExpression"/></param>
        private static void InitializeTraccLicenseService(this IInitializationExpression initializationExpression)
        {
            // Singleton scope means one TraccLicenseService is shared for the container's
            // lifetime.
            initializationExpression
                .For<TraccLicenseService>()
                .Singleton();
        }
    }
}
