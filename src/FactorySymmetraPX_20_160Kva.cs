/*
 * Plugin entry point that declares framework version 2 and creates a DeviceSymmetraPX_20_160Kva
 * for each device id it is asked for.
 */
using MELSALIO.DataAcquisition.Udf.Plugins;

namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
    public class FactorySymmetraPX_20_160Kva : DeviceFactory
    {
        protected override int SupportedFrameworkVersion
        {
            get { return 2; }
        }

        public override Device GetNewDeviceObject(int deviceId)
        {
            return new DeviceSymmetraPX_20_160Kva(deviceId);
        }
    }
}
