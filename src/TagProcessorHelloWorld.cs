using System;
using MELSALIO.DataAcquisition.Udf.Plugins;

namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
    /// <summary>
    /// This example demonstrates how to request data from a device and process the 
    /// data value, or process the device's label.
    /// </summary>
    class TagProcessorHelloWorld : TagProcessor
    {

        public TagProcessorHelloWorld(String tag) : base(tag)
        {
        }
        
        /// <summary>
        /// Reads 6 registers from the device (ModbusRead begins at 0), converts them 
        /// to text and appends an "!".
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public override ResultFromPlugin ReadValue(IDevice device)
        {
            // Address 0 here is the first register, unlike the event table, whose register numbers
            // start at 1.
            RequestFromPluginModbusRead request = new RequestFromPluginModbusRead(0, 6);
            ResultToPlugin result = device.Send(request);
            // The read failure status is passed through unchanged, so the uploader sees the
            // device's own error.
            if (!result.IsOkay)
                return new ResultFromPluginJustStatus(result.Status);           // did not receive requested data

            // The six registers hold up to 12 characters, two per register.
            string value = ModbusUtilities.GetAscii(((ResultToPluginRegisters)result).Value, true);
            value += "!";

            return new ResultFromPluginString(CompletionStatus.Okay, value);
        }
        
        /// <summary>
        /// This function defines the device name: a fixed greeting followed by the 
        /// given device name.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="tag"></param>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public override ResultFromPlugin ReadLabel(IDevice device, String tag, String deviceName)
        {
            // Built from the given name only; the device is never queried for the label.
            return new ResultFromPluginString(CompletionStatus.Okay, "Greeting from device " + deviceName);
        }
    }
}
