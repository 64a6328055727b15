// Stand-in for the uploader's plug-in framework: the event records a log poll returns.
using System;

namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    /// <summary>
    /// How the device's clock relates to the uploader's. The stand-in keeps no offset.
    /// </summary>
    public class TimesyncInfo
    {
    }

    public class Timestamp
    {
        public Timestamp(TimesyncInfo timesyncInfo, DateTime utc)
        {
            TimesyncInfo = timesyncInfo;
            Utc = utc;
        }

        public TimesyncInfo TimesyncInfo { get; }

        public DateTime Utc { get; }
    }

    /// <summary>
    /// One logged event: the codes of its state and the cause and effect texts.
    /// </summary>
    public class LogRecordEvent
    {
        public LogRecordEvent(Timestamp timestamp, int eventId, int sourceId, ulong stateCode, uint appCode,
            int subCode, string eventName, string causeH, string causeValue, string effectH, string effectValue)
        {
            Timestamp = timestamp;
            EventId = eventId;
            SourceId = sourceId;
            StateCode = stateCode;
            AppCode = appCode;
            SubCode = subCode;
            EventName = eventName;
            CauseH = causeH;
            CauseValue = causeValue;
            EffectH = effectH;
            EffectValue = effectValue;
        }

        public Timestamp Timestamp { get; }

        public int EventId { get; }

        public int SourceId { get; }

        public ulong StateCode { get; }

        public uint AppCode { get; }

        public int SubCode { get; }

        public string EventName { get; }

        public string CauseH { get; }

        public string CauseValue { get; }

        public string EffectH { get; }

        public string EffectValue { get; }
    }
}
