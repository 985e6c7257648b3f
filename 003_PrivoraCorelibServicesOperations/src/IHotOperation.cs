/*
 * Shared contract for the operation services: settable devices and environment services, plus a
 * command that carries OperationProgress updates.
 */
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Services.Common;

namespace Privora.Corelib.Services.Operations
{
    public interface IHotOperation : IHotService
    {
        IDevicesService DevicesService { get; set; }
        IEnvironmentService EnvironmentService { get; set; }
        HotCommand<OperationProgress> ProgressChangedCommand { get; set; }
    }
}
