// Stand-in for the uploader's connection to one UPS: the UPS's registers and the uploader's
// storage are held in memory.
using System;
using System.Collections.Generic;

namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    /// <summary>
    /// Answers Modbus reads from a register array (address 0 is register 1) and GET/PUT storage
    /// queries from a dictionary the caller hands in.
    /// </summary>
    public class UpsConnection : IDevice
    {
        const string GetStorage = "GET Storage.";
        const string PutStorage = "PUT Storage.";

        readonly ushort[] registers;
        readonly IDictionary<string, string> storage;

        public UpsConnection(Device device, ushort[] registers, IDictionary<string, string> storage)
        {
            Device = device;
            this.registers = registers;
            this.storage = storage;
        }

        public Device Device { get; }

        public ResultToPlugin Send(RequestFromPlugin request)
        {
            RequestFromPluginModbusRead read = request as RequestFromPluginModbusRead;
            if (read != null)
            {
                // A read past the last register is not answered, as by a real device.
                if (read.Address + read.NumberRegisters > registers.Length)
                    return new ResultToPlugin(CompletionStatus.DeviceNoResponse);
                ushort[] value = new ushort[read.NumberRegisters];
                Array.Copy(registers, read.Address, value, 0, value.Length);
                return new ResultToPluginRegisters(value);
            }

            RequestFromPluginInfoQuery query = request as RequestFromPluginInfoQuery;
            if (query == null)
                return new ResultToPlugin(CompletionStatus.NotSupported);

            string[] answers = new string[query.Queries.Length];
            for (int i = 0; i < answers.Length; i++)
            {
                string text = query.Queries[i];
                if (text.StartsWith(GetStorage))
                {
                    if (!storage.TryGetValue(text.Substring(GetStorage.Length), out answers[i]))
                        return new ResultToPlugin(CompletionStatus.NotFound);
                }
                else if (text.StartsWith(PutStorage) && text.Contains('='))
                {
                    string[] keyValue = text.Substring(PutStorage.Length).Split('=', 2);
                    storage[keyValue[0]] = keyValue[1];
                    answers[i] = keyValue[1];
                }
                else
                    return new ResultToPlugin(CompletionStatus.NotSupported);
            }
            return new ResultToPluginStrings(answers);
        }
    }
}
