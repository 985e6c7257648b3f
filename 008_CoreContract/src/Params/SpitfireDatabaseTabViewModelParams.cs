/*
 * Bundles the dialog, message and worker services that a Spitfire database tab view model needs.
 * They are read-only after construction.
 */
using Core.Contract.Interfaces.Mvvm;
using StructureMap;

namespace Core.Contract.Params
{
    public class SpitfireDatabaseTabViewModelParams
    {
        private readonly IDialogService _dialogService;
        private readonly IDisplayMessageService _displayMessageService;
        private readonly IWorker _worker;

        public SpitfireDatabaseTabViewModelParams(IDialogService dialogService, IDisplayMessageService displayMessageService, IWorker worker)
        {
            _dialogService = dialogService;
            _displayMessageService = displayMessageService;
            _worker = worker;
        }


        public IDialogService DialogService
        {
            get { return _dialogService; }
        }

        public IDisplayMessageService DisplayMessageService
        {
            get { return _displayMessageService; }
        }

        public IWorker Worker
        {
            get { return _worker; }
        }
        /// <summary>
        /// Resolves the three services from the StructureMap ObjectFactory container at call time,
        /// and each call builds a new params object. Whether the services themselves are shared
        /// instances depends on how the container is configured.
        /// </summary>
        public static SpitfireDatabaseTabViewModelParams GetInstance()
        {
            return new SpitfireDatabaseTabViewModelParams(ObjectFactory.GetInstance<IDialogService>(),
                ObjectFactory.GetInstance<IDisplayMessageService>(), ObjectFactory.GetInstance<IWorker>());
        }
    }
}
