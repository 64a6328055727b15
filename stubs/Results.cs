// Stand-in for the uploader's plug-in framework: the statuses and results passed between the
// uploader and a plug-in.
namespace MELSALIO.DataAcquisition.Udf.Plugins
{
    public enum CompletionStatus
    {
        Okay,
        /// <summary>The device did not answer the read.</summary>
        DeviceNoResponse,
        /// <summary>The storage key asked for is not stored.</summary>
        NotFound,
        /// <summary>The tag processor does not support the call.</summary>
        NotSupported
    }

    /// <summary>
    /// The uploader's answer to a request.
    /// </summary>
    public class ResultToPlugin
    {
        public ResultToPlugin(CompletionStatus status)
        {
            Status = status;
        }

        public CompletionStatus Status { get; }

        public bool IsOkay
        {
            get { return Status == CompletionStatus.Okay; }
        }
    }

    /// <summary>
    /// The registers a Modbus read returned.
    /// </summary>
    public class ResultToPluginRegisters : ResultToPlugin
    {
        public ResultToPluginRegisters(ushort[] value)
            : base(CompletionStatus.Okay)
        {
            Value = value;
        }

        public ushort[] Value { get; }
    }

    /// <summary>
    /// One answer for each query of a RequestFromPluginInfoQuery.
    /// </summary>
    public class ResultToPluginStrings : ResultToPlugin
    {
        public ResultToPluginStrings(string[] value)
            : base(CompletionStatus.Okay)
        {
            Value = value;
        }

        public string[] Value { get; }
    }

    /// <summary>
    /// What a tag processor hands back to the uploader.
    /// </summary>
    public abstract class ResultFromPlugin
    {
        protected ResultFromPlugin(CompletionStatus status)
        {
            Status = status;
        }

        public CompletionStatus Status { get; }
    }

    public class ResultFromPluginJustStatus : ResultFromPlugin
    {
        public ResultFromPluginJustStatus(CompletionStatus status)
            : base(status)
        {
        }
    }

    public class ResultFromPluginString : ResultFromPlugin
    {
        public ResultFromPluginString(CompletionStatus status, string value)
            : base(status)
        {
            Value = value;
        }

        public string Value { get; }
    }

    /// <summary>
    /// The records of one log poll and the log position reached.
    /// </summary>
    public class ResultFromPluginLogPoll : ResultFromPlugin
    {
        public ResultFromPluginLogPoll(string logPosition, long logPositionNumber, LogRecordEvent[] records)
            : base(CompletionStatus.Okay)
        {
            LogPosition = logPosition;
            LogPositionNumber = logPositionNumber;
            Records = records;
        }

        public string LogPosition { get; }

        public long LogPositionNumber { get; }

        public LogRecordEvent[] Records { get; }
    }
}
