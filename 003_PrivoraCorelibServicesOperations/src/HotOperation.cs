using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using FluentValidation;
using FluentValidation.Results;
using Privora.Corelib.Common.Extensions;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Common;

namespace Privora.Corelib.Services.Operations
{
    /// <summary>
    /// Base of the long-running operations. Each Report* call makes a new OperationProgress, logs
    /// it in the history with the caller's location and pushes it through ProgressChangedCommand.
    /// </summary>
    public class HotOperation : HotService, IHotOperation
    {
        private readonly object _reportLock = new object();
        private IContainer _container;
        private OperationProgress _lastProgress;

        /// <summary>
        /// With canOverrideState false, a final state (Completed or Failed) stays until the next
        /// ReportStarted; with true, a later final report replaces it. A progress report after a
        /// final state never replaces it.
        /// </summary>
        public HotOperation(string name, bool canOverrideState = true) : base(name)
        {
            CanOverrideState = canOverrideState;
            _lastProgress = new OperationProgress(OperationState.None, 0, 0, null);
        }

        protected bool CanOverrideState { get; }

        /// <summary>
        /// A default service is made for operations created with new; the container's property
        /// injection replaces it.
        /// </summary>
        public IDevicesService DevicesService { get; set; } = new DevicesService();

        public IEnvironmentService EnvironmentService { get; set; } = new EnvironmentService();

        public HotCommand<OperationProgress> ProgressChangedCommand { get; set; }

        /// <summary>
        /// Built from RegisterServices on first use, unless a subclass sets its own.
        /// </summary>
        protected IContainer Container
        {
            get
            {
                lock (_reportLock)
                {
                    return _container ?? (_container = RegisterServices().Build());
                }
            }
            set => _container = value;
        }

        /// <summary>
        /// Registers this operation's devices and environment services and the operations of this
        /// library with property injection. Subclasses add their own registrations to the builder
        /// returned.
        /// </summary>
        protected virtual ContainerBuilder RegisterServices()
        {
            var builder = new ContainerBuilder();

            builder.Register(c => DevicesService).As<IDevicesService>().ExternallyOwned();
            builder.Register(c => EnvironmentService).As<IEnvironmentService>().ExternallyOwned();

            builder.RegisterType<CopyFileService>().As<ICopyFileService>().PropertiesAutowired();
            builder.RegisterType<DownloadFileService>().As<IDownloadFileService>().PropertiesAutowired();
            builder.RegisterType<MailFeedbackService>().As<IMailFeedbackService>().PropertiesAutowired();
            builder.RegisterType<SetupInstallerService>().As<ISetupInstallerService>().PropertiesAutowired();
            builder.RegisterType<ZipService>().As<IZipService>().PropertiesAutowired();

            return builder;
        }

        /// <summary>
        /// A null input fails without calling the validator.
        /// </summary>
        protected ValidationResult EnsureInputBeValid<T>(T input, IValidator<T> validator)
        {
            if (validator == null)
                throw new ArgumentNullException(nameof(validator));

            return input == null
                ? new ValidationResult(new[] { new ValidationFailure(nameof(input), "Input should not be null.") })
                : validator.Validate(input);
        }

        protected OperationProgress ReportStarted(double total, string message,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            Report(OperationState.Started, true, total, 0, message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);

        /// <summary>
        /// One step further, up to the total set by ReportStarted.
        /// </summary>
        protected OperationProgress ReportProgress(string message,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            var last = _lastProgress;
            var current = last.Total > 0 ? Math.Min(last.Total, last.Current + 1) : last.Current + 1;
            return Report(OperationState.Started, false, last.Total, current, message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);
        }

        protected OperationProgress ReportProgress(double total, double current, string message,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            Report(OperationState.Started, false, total, current, message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);

        protected OperationProgress ReportCompleted(string message,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            Report(OperationState.Completed, false, _lastProgress.Total, _lastProgress.Total, message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);

        protected OperationProgress ReportCancellationRequested(string message = "Operation cancelled by request.",
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            Report(OperationState.FailedByCancellationRequested, false, _lastProgress.Total, _lastProgress.Current, message, HistoryLogLevel.Warning, callerName, callerFilePath, callerLineNumber);

        protected OperationProgress ReportInternalFailureOccured(string message,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0) =>
            Report(OperationState.FailedByInternalFailure, false, _lastProgress.Total, _lastProgress.Current, message, HistoryLogLevel.Error, callerName, callerFilePath, callerLineNumber);

        /// <summary>
        /// The message is followed by the exception's message; the history gets the full exception
        /// report.
        /// </summary>
        protected OperationProgress ReportException(Exception exception, string message = null,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));

            var rawMessage = string.IsNullOrWhiteSpace(message) ? exception.Message : $"{message} {exception.Message}";
            var progress = Report(OperationState.FailedByExceptionOccured, false, _lastProgress.Total, _lastProgress.Current, rawMessage, HistoryLogLevel.Critical, callerName, callerFilePath, callerLineNumber);
            LogHistory(exception.GetString(), HistoryLogLevel.Critical, callerName, callerFilePath, callerLineNumber);
            return progress;
        }

        /// <summary>
        /// The message lists every validation error, one per line.
        /// </summary>
        protected OperationProgress ReportInvalidInput(ValidationResult validationResult,
            [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            if (validationResult == null)
                throw new ArgumentNullException(nameof(validationResult));

            var message = string.Join(Environment.NewLine, validationResult.Errors.Select(x => x.ErrorMessage));
            return Report(OperationState.FailedByInvalidInput, false, _lastProgress.Total, _lastProgress.Current,
                string.IsNullOrWhiteSpace(message) ? "Input is not valid." : message, HistoryLogLevel.Warning, callerName, callerFilePath, callerLineNumber);
        }

        protected override void DisposeManaged()
        {
            _container?.Dispose();
            base.DisposeManaged();
        }

        protected override async ValueTask DisposeManagedAsync()
        {
            if (_container != null) await _container.DisposeAsync();
            await base.DisposeManagedAsync();
        }

        /// <summary>
        /// A disposed operation reports FailedByServiceDisposed whatever was asked.
        /// </summary>
        private OperationProgress Report(OperationState state, bool startsRun, double total, double current, string message, HistoryLogLevel logLevel,
            string callerName, string callerFilePath, int callerLineNumber)
        {
            OperationProgress progress;
            lock (_reportLock)
            {
                var last = _lastProgress;
                if (Disposed)
                {
                    state = OperationState.FailedByServiceDisposed;
                    message = $"Service '{Name}' is disposed. {message}";
                    logLevel = HistoryLogLevel.Error;
                }
                // A progress report after a final state, or a final report over one that may not
                // be overridden, leaves the final state in place.
                else if (!startsRun && last.Finished && (state == OperationState.Started || !CanOverrideState))
                    return last;

                progress = new OperationProgress(state, total, current, message);
                _lastProgress = progress;
            }

            LogHistory(string.IsNullOrWhiteSpace(message) ? state.ToString() : message, logLevel, callerName, callerFilePath, callerLineNumber);
            ProgressChangedCommand?.Execute(progress);
            return progress;
        }
    }
}
