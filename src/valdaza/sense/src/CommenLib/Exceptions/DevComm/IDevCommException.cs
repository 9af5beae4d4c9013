using Melvitia.Types;

namespace Melvitia.Exceptions.DevComm
{
    public interface IDevCommException
    {
        DevCommErrorEnum Error { get; }
        byte DeviceErrorResponseCode { get; }
        DevType DevTypeForDevErrorResponse { get; }
    }
}
