using Autofac;
using Privora.Corelib.Services.Operations;
using Privora.TRACC.Services.SqlServer;

namespace Privora.TRACC.Services.RequirementsChecker
{
    /// <summary>
    /// Base of the requirement checkers and installers: a named operation whose reports are kept
    /// in CheckerProgress, and whose container hands out the operation and SQL Server services.
    /// </summary>
    public class CheckerService : HotOperation, ICheckerService
    {
        private OperationProgress _checkerProgress;
        private string _currentVersion;

        public CheckerService(string name)
            : base(name)
        {
            Description = name;
        }

        /// <summary>
        /// The last report of the check. Setting it also raises the change of CheckerStatus.
        /// </summary>
        public OperationProgress CheckerProgress
        {
            get => _checkerProgress;
            protected set => SetProperty(ref _checkerProgress, value, () => RaisePropertyChanged(nameof(CheckerStatus)));
        }

        /// <summary>
        /// Follows the state of CheckerProgress: Running once started, then Completed or Failed.
        /// </summary>
        public CheckerStatus CheckerStatus
        {
            get
            {
                switch (CheckerProgress?.State)
                {
                    case null:
                    case OperationState.None:
                        return CheckerStatus.None;
                    case OperationState.Started:
                        return CheckerStatus.Running;
                    case OperationState.Completed:
                        return CheckerStatus.Completed;
                    default:
                        return CheckerStatus.Failed;
                }
            }
        }

        public string Description { get; protected set; }

        public string CurrentVersion
        {
            get => _currentVersion;
            set => SetProperty(ref _currentVersion, value);
        }

        /// <summary>
        /// The base has nothing to check, so nothing is confirmed. Checkers override it.
        /// </summary>
        public virtual bool Check()
        {
            return false;
        }

        /// <summary>
        /// Adds the SQL Server services to the operations registered by HotOperation.
        /// </summary>
        protected override ContainerBuilder RegisterServices()
        {
            var builder = base.RegisterServices();

            builder.RegisterType<SqlServerLocalDbService>().As<ISqlServerLocalDbService>();
            builder.RegisterType<SqlServerService>().As<ISqlServerService>();

            return builder;
        }
    }
}
