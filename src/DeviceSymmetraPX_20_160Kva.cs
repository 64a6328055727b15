using System;
using System.Collections.Generic;
using MELSALIO.DataAcquisition.Udf.Plugins;

namespace MELSALIO.DataAcquisition.DeviceDrivers.SymmetraPX_20_160Kva
{
    /// <summary>
    /// Device object for one UPS; holds the alarm table that the event-log tag processor reads and
    /// updates between polls.
    /// </summary>
    public class DeviceSymmetraPX_20_160Kva : Device
    {
        public DeviceSymmetraPX_20_160Kva(int deviceId)
            : base(deviceId)
        {
            // Starts empty so RestorePersistedStates fills it with the built-in alarm table on
            // first use.
            EventInfo = new List<EventInfo>();
        }

        public override void InitializeBatch()
        {
        }

        IList<EventInfo> eventInfo;
        internal IList<EventInfo> EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }

        /// <summary>
        /// Tags starting with "Event Log" (any case) get a TagProcessorEventLog, tags starting with
        /// "Hello World" (any case) a TagProcessorHelloWorld; every other tag yields null.
        /// </summary>
        protected override TagProcessor GetNewTagProcessor(string tag)
        {
            if (tag.StartsWith("Event Log", StringComparison.InvariantCultureIgnoreCase))
                return new TagProcessorEventLog(tag);
            if (tag.StartsWith("Hello World", StringComparison.InvariantCultureIgnoreCase))
                return new TagProcessorHelloWorld(tag);

            // no matching tag type
            return null;
        }
    }
}
