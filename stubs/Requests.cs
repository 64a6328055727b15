// Stand-in for the uploader's plug-in framework: the requests a plug-in sends through IDevice.
namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    /// <summary>
    /// Base of every request a tag processor sends to the uploader.
    /// </summary>
    public abstract class RequestFromPlugin
    {
    }

    /// <summary>
    /// Reads holding registers from the device. Address 0 is the first register.
    /// </summary>
    public class RequestFromPluginModbusRead : RequestFromPlugin
    {
        public RequestFromPluginModbusRead(ushort address, ushort numberRegisters)
        {
            Address = address;
            NumberRegisters = numberRegisters;
        }

        public ushort Address { get; }

        public ushort NumberRegisters { get; }
    }

    /// <summary>
    /// Queries to the uploader, such as "GET Storage.10080" or "PUT Storage.10080=Active".
    /// </summary>
    public class RequestFromPluginInfoQuery : RequestFromPlugin
    {
        public RequestFromPluginInfoQuery(string[] queries)
        {
            Queries = queries;
        }

        public string[] Queries { get; }
    }
}
